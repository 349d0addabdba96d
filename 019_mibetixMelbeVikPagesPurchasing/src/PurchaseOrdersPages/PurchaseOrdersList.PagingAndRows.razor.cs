/*
 * Drives the purchase-order list's paging, filter panel, grid lifecycle and toolbar state. Every
 * paging action sets currentPage, reads the "QuickViewPO" key from local storage and hands it to
 * quickViewUpdateAsync. SearchCurrent turns the current filter fields into a getPurchaseOrdersData
 * request and rebuilds GridData and the page-number list from the reply. Flags shared with the
 * markup pass control between handlers: butdis is set by the Move methods and cleared once the
 * grid binds, InitialRender and IsFiltered are set before a load and reset in DataBoundHandler,
 * and Clicked lets a mouse-down cancel the next row selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages;
using mibetix.MelbeVik.Pages.Purchasing.SupplierPages;

namespace mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages
{
    public partial class PurchaseOrdersList : ComponentBase, IDisposable, IAsyncDisposable
    {

        public async Task setLeadSources()
        {
            // Each lookup loader refreshes the token, fetches its list with case-sensitive
            // property names and Preserve reference handling (so "$id"/"$ref" metadata in the JSON
            // is resolved), and replaces the whole collection rather than merging into it.
            await httpService.setToken();
            CancellationTokenSource source = new CancellationTokenSource();
            CancellationToken Token = source.Token;
            JsonSerializerOptions options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            var sites = await _httpClient.GetFromJsonAsync<List<LeadSource>>($"/GetLeadSources", options, Token);
            _leadsources = new ObservableCollection<LeadSource>(sites);

        }
        public async Task setLeadStatuses()
        {
            await httpService.setToken();
            CancellationTokenSource source = new CancellationTokenSource();
            CancellationToken Token = source.Token;
            JsonSerializerOptions options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            var sites = await _httpClient.GetFromJsonAsync<List<LeadStatus>>($"/GetLeadStatuses", options, Token);
            _leadstatuses = new ObservableCollection<LeadStatus>(sites);

        }

        public async Task setPotentialStatuses()
        {
            await httpService.setToken();
            CancellationTokenSource source = new CancellationTokenSource();
            CancellationToken Token = source.Token;
            JsonSerializerOptions options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            var sites = await _httpClient.GetFromJsonAsync<List<PotentialStatus>>($"/GetPotentialStatuses", options, Token);
            _potentialstatuses = new ObservableCollection<PotentialStatus>(sites);

        }
        public async Task setCustomerTypes()
        {
           
        }

        private async void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter> args)
        {
            // Each selection inside a filter control clears shouldClose; applyFilters and
            // closeFilters set it back to true just before toggling DDfilter.
            shouldClose = false;
        }
        private async void rowsSelectH(Syncfusion.Blazor.DropDowns.SelectEventArgs<HierarchyDefinitions> args)
        {
            shouldClose = false;
        }
        private async void regionsSelect(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {

            shouldClose = false;
        }
       
       
        private async void DatePickerSel(Syncfusion.Blazor.Calendars.RangePickerEventArgs<Nullable<DateTime>> args)
        {

            shouldClose = false;
        }
       

        public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args) { }

        public async void pageClick(int PageN)
        {
            // Convert.ToInt32 on a null string gives 0, so when no quick view has been stored,
            // quick view 0 is requested for the chosen page.
            currentPage = PageN;
            string key = await localStorage.GetItemAsync<string>("QuickViewPO");
            await quickViewUpdateAsync(Convert.ToInt32(key));

        }
        private async void MoveFirst()
        {
            // butdis stays true until DataBoundHandler or listBoxRender clears it after the new
            // rows arrive.
            butdis = true;
            currentPage = 1;
            string key = await localStorage.GetItemAsync<string>("QuickViewPO");
            await quickViewUpdateAsync(Convert.ToInt32(key));
        }
        private async void MoveBack()
        {
            butdis = true;
            // No range check is made here; the new page number goes straight into the request.
            currentPage = currentPage - 1;
            string key = await localStorage.GetItemAsync<string>("QuickViewPO");
            await quickViewUpdateAsync(Convert.ToInt32(key));
        }
        private async void MoveNext()
        {
            butdis = true;
            currentPage = currentPage + 1;
            string key = await localStorage.GetItemAsync<string>("QuickViewPO");
            await quickViewUpdateAsync(Convert.ToInt32(key));
        }
        private async void MoveLast()
        {
            butdis = true;

            // noPages is the decimal page count from SearchCurrent, so the last page is that count
            // as an int.
            currentPage = Convert.ToInt32(noPages);
            string key = await localStorage.GetItemAsync<string>("QuickViewPO");
            await quickViewUpdateAsync(Convert.ToInt32(key));
        }
        public int pager { get; set; }

        private async Task SearchCurrent(int type)
        {

            // The page list is recreated on every search so that buttons from an earlier result
            // are not kept.
            pages = new List<int>();
            arefiltersOn = false;
            
            if (rowUserVal != null)
            {
                // A user filter only counts as active when its ID is non-zero; a stored 0 leaves
                // arefiltersOn false.
                arefiltersOn = rowUserVal != 0;
                await httpService.setToken();
                CancellationTokenSource source = new CancellationTokenSource();
                CancellationToken Token = source.Token;
                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The user ID is posted as the request body, and the reply is read as ProfileData
                // with the same serializer options.
                var quote = await (await _httpClient.PostAsJsonAsync<int>($"/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), options, Token)).Content.ReadFromJsonAsync<ProfileData>(options);

            }

            List<Regions> RegionsModels = new List<Regions>();
            if (rowRegionVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowRegionVal)
                {
                    // A region ID with no match in _regions adds a null entry to RegionsModels.
                    RegionsModels.Add(_regions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
                }
            }


            HierarchyDefinitions hd = null;
            if (HierarchyVal != null)
            {
                hd = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }
            
            bool whatsMob = false;

            // Widths under 768 pixels count as mobile, and that flag is sent to the server as
            // showGross.
            if (windowWidth < 768)
            {
                whatsMob = true;
            }


            // The request carries the search text, hierarchy, mode from the caller, date range,
            // page size and current page; parentSupplierID is always null here.
            var args = new getPurchaseOrdersData() { searchText = searchText, hd = hd, mode = type, from = StartValue, to = EndValue, MaxResults = maxResults, parentSupplierID = null, regions = RegionsModels, pageNumber = currentPage, showGross = whatsMob };

            await httpService.setToken();
            CancellationTokenSource source2 = new CancellationTokenSource();
            CancellationToken Token2 = source2.Token;
            var options2 = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var responseMessage2 = await _httpClient.PostAsJsonAsync<getPurchaseOrdersData>($"/GetPurchaseOrders", args, options2, Token2);
            var suppData = await responseMessage2.Content.ReadFromJsonAsync<getPurchaseOrdersDataRet>(options2);

            // A reply without a purchase-order list is treated as an empty page, so the grid binds
            // an empty collection instead of null.
            if (suppData.pos == null)
            {
                suppData.pos = new List<PurchaseOrdersSimplified>();
            }
            entityData = suppData.pos;

            totalCount = suppData.pageN;
            // totalCount holds the server's pageN value; the quotient is rounded toward positive
            // infinity, so a fractional result such as 2.1 becomes 3 pages.
            decimal temp = totalCount / maxResults;
            noPages = Math.Round(temp, 0, System.MidpointRounding.ToPositiveInfinity);

            // Page buttons are numbered from 1 to noPages; a page count of 0 leaves the list
            // empty.
            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            GridData = new ObservableCollection<PurchaseOrdersSimplified>(entityData);

        }
        public async void Created()
        {
            // The spinner shown here is hidden at the end of DataBoundHandler, and InitialRender
            // is cleared there too.
            await mainDataGrid.ShowSpinnerAsync();
            try
            {

                InitialRender = true;

            }
            catch (Exception ex)
            {

            }
        }
        public async void searchBoxCreated() { }
        public async void batchCreated()
        {

            // The batch toolbar starts hidden; the Excel and print flags are left as they are.
            await initialHideBatch();
        }
        private async void DataBoundHandler()
        {
            // Column-chooser size passed to the script is 20 for enterprise accounts and 10
            // otherwise.
            int mobilecounter = 10;
            if (_isEnterprise == true)
            {
                mobilecounter = 20;
            } else
            {
                mobilecounter = 10;
            }
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                // The dialog element is addressed by the grid ID plus "_ccdlg"; an interop failure
                // is ignored so the flag resets and spinner hide below still run.
                await JSscreen.Columnchooser(mobilecounter, this.mainDataGrid.ID + "_ccdlg");
            } catch (Exception ex)
            {

            }
            if (InitialRender || IsFiltered)
            {
                InitialRender = false;
                IsFiltered = false;
            }


            // The first data bind marks the page as loaded and enables the New button.
            if (!loaded)
            {

                loaded = true;
                newDisabled = false;
                butdis = false;

            }
            // Cleared on every bind, so the paging buttons turned off by the Move methods come
            // back once rows are shown.
            butdis = false;
            StateHasChanged();
            await mainDataGrid.HideSpinnerAsync();
        }
        public async void listBoxRender()
        {
            butdis = false;
        }
        public async void listBoxCreated()
        {
            InitialRender = true;
            butdis = false;
            StateHasChanged();

            // listBoxCreated hides the page spinner and does the same first-load enabling as
            // DataBoundHandler.
            await SpinnerObj.HideAsync();
            if (!loaded)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;

                StateHasChanged();
            }

        
        }
        public void newEntity()
        {

        }
        public async void clearFilters()
        {
            // Each filter is reset in the same order: its options are reloaded, the stored value
            // in local storage is nulled, then the bound field is cleared.
            await setUsers();
            await localStorage.SetItemAsync("rowUserFiltersPO", (Nullable<int>)(null));
            rowUserVal = null;

            await setHierarchy();
            await localStorage.SetItemAsync("rowUserHierarchyFiltersPO", (Nullable<int>)(null));
            HierarchyVal = null;


            await setRegions();
            await localStorage.SetItemAsync("rowRegionFiltersPO", (Nullable<int>[])(null));
            rowRegionVal = null;

            await setStages();
            await localStorage.SetItemAsync("rowStageFiltersPO", (Nullable<int>[])(null));
            rowStageVal = null;

            await setLeadSources();
            await localStorage.SetItemAsync("rowLeadSourceFiltersPO", (Nullable<int>[])(null));
            rowLeadSourceVal = null;

            await setLeadStatuses();
            await localStorage.SetItemAsync("rowLeadStatusFiltersPO", (Nullable<int>[])(null));
            rowLeadStatusVal = null;

            await setPotentialStatuses();
            await localStorage.SetItemAsync("rowPotentialStatusFiltersPO", (Nullable<int>[])(null));
            rowPotentialStatusVal = null;

            await setCustomerTypes();
            await localStorage.SetItemAsync("rowPOTypeFilters", (Nullable<int>[])(null));
            rowCustomerTypesVal = null;


            await localStorage.SetItemAsync("searchPOListStartValue", (Nullable<DateTime>)(null));
            // Dates go back to a window from four years before now to four years after, not to
            // null, while their stored values are nulled.
            StartValue = DateTime.Now.AddYears(-4);

            await localStorage.SetItemAsync("searchPOListEndValue", (Nullable<DateTime>)(null));
            EndValue = DateTime.Now.AddYears(4);

            await localStorage.SetItemAsync("searchTextPO", (string)(null));
            searchText = "";
            searchName = searchText;
            arefiltersOn = false;
            // Only the UI is refreshed; no search is run until applyFilters or a paging action.
            StateHasChanged();

        }
        public async void applyFilters()
        {
           
            // IsFiltered is cleared again in DataBoundHandler after the filtered data binds.
            IsFiltered = true;
            shouldClose = true;

            try
            {
 
                // Failures from toggling the filter dropdown are ignored so the reload below still
                // runs.
                DDfilter.Toggle();
            }
            catch (Exception e) { }
           
            StateHasChanged();

            // The reload reads the stored quick view key the same way the paging methods do, with
            // a missing key becoming 0.
            string key = await localStorage.GetItemAsync<string>("QuickViewPO");
            await quickViewUpdateAsync(Convert.ToInt32(key));

        }
        private async void wrapClose(bool args)
        {

            // Closing the subscription wrapper removes it from the render until columnSelection
            // shows it again.
            canshowSub = false;
            StateHasChanged();
        }
        public async void closeFilters()
        {
            shouldClose = true;
            try
            {
                DDfilter.Toggle();
            } catch (Exception e) { }
        }

        public async void columnSelection(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            // A SubscriptionStatus of 0 blocks the column chooser and shows the subscription
            // dialog instead.
            if (company.SubscriptionStatus != 0)
            {
                if (mainDataGrid != null)
                {
                    await this.mainDataGrid.OpenColumnChooserAsync(50, 100);
                }
            }
            else
            {
                canshowSub = true;
                // canshowSub is rendered before wrapSub is used; on platforms other than Android
                // and iOS a one-second pause comes before the dialog is opened.
                await InvokeAsync(StateHasChanged);

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required to select Grid Columns", true);

            }
        }

        public async void excelEx(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                // The grid spinner covers the export and is hidden once ExcelExport finishes.
                await mainDataGrid.ShowSpinnerAsync();
                await this.mainDataGrid.ExcelExport();
                await mainDataGrid.HideSpinnerAsync();
            }


        }
        public async void printEx(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();
                await mainDataGrid.Print();
                await mainDataGrid.HideSpinnerAsync();
            }


        }
        protected void onOpen(string url)
        {
            // A null URL becomes an empty string, which NavigationManager resolves to the app's
            // base URI.
            this.uriHelper.NavigateTo(url ?? "");
        }
        private async void TriggerOpenB(RowSelectingEventArgs<PurchaseOrdersSimplified> args)
        {
            // Down and DownL set Clicked on mouse-down, so the row selection that follows that
            // click is cancelled once and the flag is reset.
            if (Clicked)
            {
                args.Cancel = true;
                Clicked = false;
            }
        }
        public bool IsBatchVisible { get; set; }

        private async Task initialHideBatch()
        {

            this.IsBatchVisible = false;

            StateHasChanged();

        }
        private async Task hideBatch()
        {
            this.IsBatchVisible = false;
            // With no rows selected, the Excel and print buttons are shown again and the batch
            // toolbar is hidden.
            IsExcelVisible = true;
            IsPrintVisible = true;
            StateHasChanged();
        }

        private async Task showBatch()
        {
            // While rows are selected, the batch toolbar replaces the Excel and print buttons.
            this.IsBatchVisible = true;
            IsExcelVisible = false;
            IsPrintVisible = false;
            StateHasChanged();

        }

        private async void RowSel(RowSelectEventArgs<PurchaseOrdersSimplified> args)
        {

            if (args.Data != null)
            {


                // The full set of selected records is read from the grid, not only the row in
                // args.
                selectedConts = await this.mainDataGrid.GetSelectedRecordsAsync();
                await showBatch();

            }
        }
        private async void RowDeSel(RowDeselectEventArgs<PurchaseOrdersSimplified> args)
        {

            // The remaining selected indexes are counted after the deselect; only when none are
            // left does the toolbar switch back.
            TotalValue = (await this.mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();
            if (TotalValue.Count() == 0)
            {
                await hideBatch();
            }
        }
        protected async void  EditClicked(PurchaseOrdersSimplified order)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
           
            // isOpening blocks re-entry while one edit is being handled, and it is cleared at the
            // end.
            if (!isOpening)
            {
                isOpening = true;

                if (this.mainDataGrid != null)
                {
                    await mainDataGrid.ShowSpinnerAsync();
                }
                
                // The edit check reads the DeleteQuotes permission flag; when it is false an alert
                // is shown, and the spinners are still hidden below.
                if (permissionsMethods.Permission.DeleteQuotes == false)
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a purchase order.");
                }
                // When the grid exists its spinner is hidden; otherwise SpinnerObj is hidden
                // instead, and it is hidden again below if present.
                if (mainDataGrid != null)
                { 
                    await mainDataGrid.HideSpinnerAsync(); 
                } else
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

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                // The reference is only disposed when one is set.
                ObjectReference?.Dispose();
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
    }
}
