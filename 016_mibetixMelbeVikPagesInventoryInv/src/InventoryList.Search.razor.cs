/*
 * Runs the search, paging, filtering and toolbar side of the inventory list page. The paging
 * buttons, the sort handler and the filter apply action all set the page or sort values, read the
 * stored quick-view number from local storage and pass it to quickViewUpdateAsync. SearchCurrent
 * turns the selected filter values into a getStockData request, posts it to /GetStock, and refills
 * entityData, the page-number list and GridData from the reply. Grid and list-box lifecycle
 * handlers share the flags butdis, loaded, newDisabled, InitialRender and IsFiltered with the
 * paging methods, which set butdis before a reload. Row selection switches the toolbar between the
 * batch item and the Excel and print items. The dialog openers set a render flag and re-render
 * before opening their dialog.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Popups;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Net.Http.Json;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    public partial class InventoryList : ComponentBase, IDisposable, IAsyncDisposable
    {
        public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args)
        {
        }

        /// <summary>
        /// Jumps straight to PageN. The quick view is read from storage on each call; a missing
        /// value gives a null string, which Convert.ToInt32 turns into 0.
        /// </summary>
        public async void pageClick(int PageN)
        {
            currentPage = PageN;
            string s1 = await localStorage.GetItemAsync<string>("QuickViewInv");
            await quickViewUpdateAsync(Convert.ToInt32(s1));
        }

        private async void MoveFirst()
        {
            // butdis is set before the reload starts; DataBoundHandler and listBoxRender clear it
            // again.
            butdis = true;
            currentPage = 1;
            string s1 = await localStorage.GetItemAsync<string>("QuickViewInv");
            await quickViewUpdateAsync(Convert.ToInt32(s1));
        }

        private async void MoveBack()
        {
            butdis = true;
            // Steps back one page with no lower bound in this method, so callers or the markup
            // decide when it may run.
            currentPage = currentPage - 1;
            string s1 = await localStorage.GetItemAsync<string>("QuickViewInv");
            await quickViewUpdateAsync(Convert.ToInt32(s1));
        }

        private async void MoveNext()
        {
            butdis = true;
            currentPage = currentPage + 1;
            string s1 = await localStorage.GetItemAsync<string>("QuickViewInv");
            await quickViewUpdateAsync(Convert.ToInt32(s1));
        }

        private async void MoveLast()
        {
            butdis = true;
            // noPages is the decimal page count already rounded up by SearchCurrent, so the
            // conversion is exact, for example 3m gives page 3.
            currentPage = Convert.ToInt32(noPages);
            string s1 = await localStorage.GetItemAsync<string>("QuickViewInv");
            await quickViewUpdateAsync(Convert.ToInt32(s1));
        }

        /// <summary>
        /// This is the search method that calls the external api
        /// </summary>
        /// <returns></returns>
        private async Task SearchCurrent(int mode, string coln="", bool? direction=null)
        {
            // pages is rebuilt on every search. arefiltersOn starts false and becomes true when
            // any filter below is set, except PriceListVal.
            pages = new();
            arefiltersOn = false;

            StockTypeL stockType = null;
            if (InventoryTypeVal != null)
            {
                // FirstOrDefault returns null when the ID is not in the loaded list. The request
                // then carries no stock type, even though arefiltersOn is already true.
                stockType = _stockTypes.FirstOrDefault(x => x.ID == InventoryTypeVal);
                arefiltersOn = true;
            }

            StockCategory stockCategory = null;
            StockListCategory stockListCategory = null;
            StockListSubCategory stockListSubCategory = null;
            StockPriceList stockPriceList = null;
            if (InventoryCategoryVal != null)
            {
                // The category-style values are converted with Convert.ToInt32 before comparing.
                // InventoryTypeVal and HierarchyVal are compared as they are.
                stockCategory = _stockCategory.FirstOrDefault(x => x.StockCategoryID == Convert.ToInt32(InventoryCategoryVal));
                arefiltersOn = true;
            }
            if (InventoryListCategoryVal != null)
            {
                stockListCategory = _StockListCategory.FirstOrDefault(x => x.StockCategoryID == Convert.ToInt32(InventoryListCategoryVal));
                arefiltersOn = true;
            }
            if (InventoryListSubCategoryVal != null)
            {
                stockListSubCategory = _StockListSubCategory.FirstOrDefault(x => x.StockCategoryID == Convert.ToInt32(InventoryListSubCategoryVal));
                arefiltersOn = true;
            }
            if (InventoryPriceListsVal != null)
            {
                stockPriceList = _stockPriceLists.FirstOrDefault(x => x.StockPriceListID == Convert.ToInt32(InventoryPriceListsVal));
                arefiltersOn = true;
            }

            MiniCustomer minicust = null; //Manufacturer only
            if (ManufacturerVal != null)
            {
                minicust = _stockManufacturer.FirstOrDefault(x => x.CustomerID == Convert.ToInt32(ManufacturerVal));
                arefiltersOn = true;
            }

            // The price-list customer is sent with the request but does not mark filters as on.
            MiniCustomer minicust2 = null; //Pricelist only
            if (PriceListVal != null)
            {
                minicust2 = _stockPriceList.FirstOrDefault(x => x.CustomerID == Convert.ToInt32(PriceListVal));
            }

            Warehouses warehouse = null;
            if (WarehouseVal != null)
            {
                warehouse = _stockWarehouses.FirstOrDefault(x => x.WarehouseID == Convert.ToInt32(WarehouseVal));
                arefiltersOn = true;
            }

            HierarchyDefinitions hd = null;
            if (HierarchyVal != null)
            {
                hd = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }

            // coln and direction come from the sort path. When the caller gives none, they stay as
            // an empty string and null. pageNumber carries the page chosen by the paging methods.
            getStockData gd = new()
            {
                searchText = searchText,
                hd = hd,
                searchMode = mode,
                MaxResults = maxResults,
                wh = warehouse,
                stockTypeL = stockType,
                cat = stockCategory,
                minicust = minicust,
                minicust2 = minicust2,
                updatedDateFilterFrom = StartValue,
                updatedDateFilterTo = EndValue,
                bundleID = null,
                stockListCat = stockListCategory,
                stockListSubCat = stockListSubCategory,
                stockPriceList = stockPriceList,
                pageNumber = currentPage,
                coln = coln,
                direction = direction
            };

            // The token call is awaited, so the post below only starts after it finishes.
            await httpService.setToken();
            CancellationToken cc = default;
            // The same options are used to write the request and to read the reply.
            // ReferenceHandler.Preserve writes and reads $id/$ref metadata, so shared or cyclic
            // objects round-trip. MaxDepth 128 allows nesting deeper than the default limit of 64.
            // Case-sensitive names mean reply properties must match the model's casing exactly.
            System.Text.Json.JsonSerializerOptions option = new System.Text.Json.JsonSerializerOptions();
            option.PropertyNameCaseInsensitive = false;
            option.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            option.MaxDepth = 128;
            var response = await _httpClient.PostAsJsonAsync("/GetStock", gd, option, cc);
            getStockDataRet retDa = await response.Content.ReadFromJsonAsync<getStockDataRet>(option);

            // retDa.pageN is used as the total record count, not as a page number.
            entityData = retDa.stocksl;
            //count stuff
            totalCount = Convert.ToDecimal(retDa.pageN);
            // Worked example: pageN 45 and maxResults 20 give 2.25, which rounds toward positive
            // infinity to 3, so pages becomes {1, 2, 3}. A count of 0 gives 0 pages and an empty
            // list. A maxResults of 0 makes the decimal division throw DivideByZeroException.
            var rawVal = (totalCount / Convert.ToDecimal(maxResults));
            //pages
            noPages = Math.Round(rawVal, 0, System.MidpointRounding.ToPositiveInfinity);
            for (int i = 1; i <= noPages; i++) //Must be an Int for the control
            {
                pages.Add(i);
            }

            //render it in the Grid
            GridData = new();
            // GridData is rebuilt from entityData after each search. Paging, sorting and filtering
            // all reach the grid through this assignment.
            GridData = new(entityData);
        }

        /// <summary>
        /// Shows the grid spinner and marks the first render. DataBoundHandler clears InitialRender
        /// and hides the spinner once data is bound.
        /// </summary>
        public async void Created()
        {
            await mainDataGrid.ShowSpinnerAsync();

            try
            {
                InitialRender = true;
            }
            catch
            { //swallow
            }
        }

        public async void searchBoxCreated()
        {
        }

        /// <summary>
        /// Hides the batch toolbar item as the toolbar is created, before any row can be selected.
        /// </summary>
        public async void batchCreated()
        {
            await initialHideBatch();
        }

        public int pager { get; set; }

        /// <summary>
        /// Runs after every grid data bind. It sets the column chooser limit, clears the one-shot
        /// render flags, re-enables the buttons and hides the spinner that Created or the export
        /// handlers showed.
        /// </summary>
        private async void DataBoundHandler()
        {
            //Columns
            int value = 10;

            if (_isEnterprise) //960 limit
            {
                value = 20;
            }
            else
            {
                value = 10; //500 limit
            }

            // The column limit is passed to JS interop along with the chooser dialog id, built as
            // the grid ID plus "_ccdlg". Interop errors are ignored so the flag resets and spinner
            // hiding below still run.
            try
            {
                JSscreen = new ScreenSizeJSInterop(JS);
                await JSscreen.Columnchooser(value, mainDataGrid.ID + "_ccdlg");
            }
            catch (Exception ex)
            {
                _ = ex;
            }

            if (InitialRender == true || IsFiltered == true)
            {
                InitialRender = false;
                IsFiltered = false;
            }

            // Only the first bind enables the New button. butdis is cleared on every bind whatever
            // the loaded state.
            if (loaded == false)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
            }
            butdis = false;
            hasRendered = true;
            StateHasChanged();
            await mainDataGrid.HideSpinnerAsync();
        }

        /// <summary>
        /// Only Sorting requests reload. Ascending passes true and any other direction passes
        /// false, along with the column name. This path reads the storage key "QuickView", not
        /// "QuickViewInv".
        /// </summary>
        public async void SortEvent(ActionEventArgs<Stock> args)
        {
            if (args.RequestType == Syncfusion.Blazor.Grids.Action.Sorting)
            {
                var wheere = mainDataGrid.Columns.Where(x => x.Field == args.ColumnName);

                string col = args.ColumnName;
                if (args.Direction == Syncfusion.Blazor.Grids.SortDirection.Ascending)
                {
                    butdis = true;
                    string s1 = await localStorage.GetItemAsync<string>("QuickView");
                    await quickViewUpdateAsync(Convert.ToInt32(s1), col, true);
                }
                else
                {
                    butdis = true;
                    string s1 = await localStorage.GetItemAsync<string>("QuickView");
                    await quickViewUpdateAsync(Convert.ToInt32(s1), col, false);
                }
            }
        }

        /// <summary>
        /// newDisabled blocks repeat clicks while the dialog opens. CanRenderCreate plus a
        /// re-render puts the dialog component on the page before openDialog is called on it.
        /// </summary>
        public async void newEntity()
        {
            newDisabled = true;
            CanRenderCreate = true;
            await InvokeAsync(StateHasChanged);
            // A one-second wait is added on every platform except Android and iOS, where the
            // dialog is opened at once.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            CreateDialog.openDialog(null, true);
            newDisabled = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Uses the same render-then-open pattern as newEntity for the movement dialog and always
        /// returns true.
        /// </summary>
        public async Task<bool> movEntity()
        {
            CanRenderMovement = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            IMDialog.openDialog();
            return true;
        }

        /// <summary>
        /// For each filter, reloads its option list, then nulls both the stored key and the bound
        /// value. The stored date keys are nulled, while the bound dates reset to four years either
        /// side of now. No search is run, so the grid keeps its rows until the next reload.
        /// </summary>
        public async void clearFilters()
        {
            await setHierarchy();
            await localStorage.SetItemAsync("rowUserHierarchyFiltersInv", (int?)null);
            HierarchyVal = null;

            await setStockTypes();
            await localStorage.SetItemAsync("rowStockTypeFiltersInv", (int?)null);
            InventoryTypeVal = null;

            await setStockCategories();
            await localStorage.SetItemAsync("rowStockCategoryFiltersInv", (string)null);
            InventoryCategoryVal = null;

            await setStockListCategories();
            await localStorage.SetItemAsync("rowStockListCategoryFiltersInv", (string)null);
            InventoryListCategoryVal = null;

            await setStockListSubCategories();
            await localStorage.SetItemAsync("rowStockListSubCategoryFiltersInv", (string)null);
            InventoryListSubCategoryVal = null;

            await setStockPriceLists();
            await localStorage.SetItemAsync("rowStockListPriceListsFiltersInv", (string)null);
            InventoryPriceListsVal = null;

            await setStockManufacturers();
            await localStorage.SetItemAsync("rowStockManufacturersFiltersInv", (int?)null);
            ManufacturerVal = null;

            await setStockWarehouses();
            await localStorage.SetItemAsync("rowStockWarehousesFiltersInv", (string)null);
            WarehouseVal = null;

            await localStorage.SetItemAsync("searchInvListStartValue", (DateTime?)null);
            StartValue = DateTime.Now.AddYears(-4);
            await localStorage.SetItemAsync("searchInvListEndValue", (DateTime?)null);
            EndValue = DateTime.Now.AddYears(4);
            await localStorage.SetItemAsync("searchTextInv", (string)null);
            searchText = "";
            searchName = searchText;
            arefiltersOn = false;
            StateHasChanged();
        }

        /// <summary>
        /// IsFiltered lets DataBoundHandler know a filtered bind is expected; it clears the flag
        /// after binding. Toggle errors are ignored so the reload below still happens.
        /// </summary>
        public async void applyFilters()
        {
            IsFiltered = true;
            // Close dropdown
            shouldClose = true;
            // Close dropdown
            try { DDfilter.Toggle(); } catch (Exception ex) { _ = ex; }
            StateHasChanged();
            string s1 = await localStorage.GetItemAsync<string>("QuickViewInv");
            await quickViewUpdateAsync(Convert.ToInt32(s1));
        }

        /// <summary>
        /// Hides the subscription wrapper that columnSelection shows when a subscription is
        /// required.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }

        public async void closeFilters()
        {
            // Close dropdown
            shouldClose = true;
            // Close dropdown
            try { DDfilter.Toggle(); } catch (Exception ex) { _ = ex; }
        }

        /// <summary>
        /// When the subscription status is not S_Sub_Required, opens the column chooser at position
        /// (50, 100). Otherwise it renders the subscription wrapper, waits on non-mobile platforms,
        /// then opens it with the message.
        /// </summary>
        public async void columnSelection(ClickEventArgs args)
        {
            if (company.SubscriptionStatus != SubscriptionStatus.S_Sub_Required)
            {
                if (mainDataGrid != null)
                {
                    await mainDataGrid.OpenColumnChooserAsync(50, 100);
                }
            }
            else
            {
                canshowSub = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }
        }

        /// <summary>
        /// The spinner wraps the export, so it stays visible until ExcelExport's task completes.
        /// </summary>
        public async void excelEx(ClickEventArgs args)
        {
            if (mainDataGrid != null) { await mainDataGrid.ShowSpinnerAsync(); await mainDataGrid.ExcelExport(); await mainDataGrid.HideSpinnerAsync(); }
        }

        public async void printEx(ClickEventArgs args)
        {
            if (mainDataGrid != null) { await mainDataGrid.ShowSpinnerAsync(); await mainDataGrid.Print(); await mainDataGrid.HideSpinnerAsync(); }
        }

        /// <summary>
        /// A null url becomes an empty string, which is then passed to NavigateTo.
        /// </summary>
        protected void onOpen(string url)
        {
            uriHelper.NavigateTo(url ?? "");
        }

        /// <summary>
        /// A mouse-down recorded by Down or DownL cancels the next row-selecting event. The flag is
        /// then cleared, so only that one selection is blocked.
        /// </summary>
        private async void TriggerOpenB(RowSelectingEventArgs<Stock> args)
        {
            if (Clicked)
            {
                args.Cancel = true;
                Clicked = false;
            }
        }

        /// <summary>
        /// Keeps the selected records and switches the toolbar to batch mode. Events with no row
        /// data are ignored.
        /// </summary>
        private async void RowSel(RowSelectEventArgs<Stock> args)
        {
            if (args.Data != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
                await showBatch();
            }
        }

        /// <summary>
        /// The batch item is hidden only when the last selected row is deselected; while any row
        /// stays selected the toolbar is left as it is.
        /// </summary>
        private async void RowDeSel(RowDeselectEventArgs<Stock> args)
        {
            TotalValue = (await this.mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();
            if (TotalValue.Count() == 0)
            {
                await hideBatch();
            }
        }

        public async void listBoxRender() //Important!!!
        {
            butdis = false;
        }

        /// <summary>
        /// Marks the first render, hides the page spinner and, on the first call only, enables the
        /// New button.
        /// </summary>
        public async void listBoxCreated()
        {
            InitialRender = true;

            butdis = false;
            StateHasChanged();
            await SpinnerObj.HideAsync();

            if (loaded == false)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// isDisQB blocks a second edit while one is in progress, and isOpening guards the
        /// dialog-opening block. If isDisQB is already true, only the page spinner is shown and
        /// nothing else runs.
        /// </summary>
        protected async Task EditClicked(MouseEventArgs args, long inventoryID, string stockName, string StockTypeT, int StockType)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            if (isDisQB == false)
            {
                newDisabled = true;
                isDisQB = true;

                try
                {
                    if (isOpening == false)
                    {
                        if (mainDataGrid != null)
                        {
                            await mainDataGrid.ShowSpinnerAsync();
                        }
                        // CanRenderDetails plus a re-render puts the details dialog on the page.
                        // Non-mobile platforms then wait two seconds before it is used.
                        CanRenderDetails = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(2000);
                        }
                        isOpening = true;

                        if (mainDataGrid != null)
                        {
                            // Deselect everything
                            await mainDataGrid.ClearSelection();
                            await mainDataGrid.ShowSpinnerAsync();
                        }

                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.ShowAsync();
                        }
                        await DetailsDialog.openDialog(inventoryID, stockName, StockTypeT, StockType);

                        if (mainDataGrid != null)
                        {
                            await mainDataGrid.HideSpinnerAsync();
                        }
                        else if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }

                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        isOpening = false;
                    }
                }
                catch (Exception ex)
                {
                    _ = ex;

                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    newDisabled = false;
                    isDisQB = false;
                    isOpening = false;
                    AlertDialogs.openDialog("Error", "Please try to open again.");
                }
                newDisabled = false;
                isDisQB = false;
            }
        }

        public async void DownL(MouseEventArgs args)
        {
            Clicked = true;
        }

        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// hideBatch and showBatch keep the batch item and the Excel and print items mutually
        /// exclusive. initialHideBatch only hides the batch item and leaves the other two as they
        /// are.
        /// </summary>
        public bool IsBatchVisible { get; set; }
        public bool IsExcelVisible { get; set; }
        public bool IsPrintVisible { get; set; }
        private async Task initialHideBatch()
        {
            IsBatchVisible = false;
            StateHasChanged();
        }

        private async Task hideBatch()
        {
            IsBatchVisible = false;
            IsExcelVisible = true;
            IsPrintVisible = true;
            StateHasChanged();
        }

        private async Task showBatch()
        {
            IsBatchVisible = true;
            IsExcelVisible = false;
            IsPrintVisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// Disposes ObjectReference only when it is set.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
