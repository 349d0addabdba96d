/*
 * Runs a contracts list page. The filter dropdowns, the quick-view selector, the search box and
 * the pager buttons each save their choice in browser local storage or in component fields, and
 * then call quickViewUpdateAsync. That method calls SearchCurrent, which posts a getContractsData
 * request to /GetContracts and rebuilds the grid rows and the list of page numbers. The hierarchy,
 * contract type, customer and job type lists are fetched separately, and SearchCurrent looks up
 * each selected filter id in them, so those lists must be loaded before a filtered search.
 * Selecting rows shows a batch menu that clones, deletes or undeletes the selected contracts. A
 * shared shouldClose flag keeps the filter dropdown open while the controls inside it change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design;
using System.Linq;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.DropDowns;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Popups;
using mibetix.Administration.AdminPages;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Inputs;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using FluentValidation;
using FluentValidation.Results;
using System.Net.Http;
using Accelist.FluentValidation.Blazor;
using Syncfusion.Blazor.Calendars;
using mibetix.MelbeVik.Pages.Objects.AssetPages;

namespace mibetix.MelbeVik.Pages.Objects.ContractPages
{
    public partial class ContractsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Sets the page size that SearchCurrent sends as MaxResults and stores it under
        /// rowFilterContract. It does not search again, so the new size only applies from the next
        /// search.
        /// </summary>
        private async void onRowFilterChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
        {
            maxResults = Convert.ToInt32(args.Value);
            await localStorage.SetItemAsync("rowFilterContract", args.Value);
            var quick = await localStorage.GetItemAsync<string>("QuickViewContract");

        }


        /// <summary>
        /// Re-renders once the alert dialog reports that it has closed. The bool argument is not
        /// read.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();

        }

        /// <summary>
        /// Re-renders after the group dialog closes. As in diagClosedAlert, the bool argument is
        /// ignored.
        /// </summary>
        public async void groupDialogClosed(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Maps a quick-view code to a SearchCurrent mode. Only 0, 1, 2 and 100 start a search,
        /// each passing the same number as the mode. loadQuickItemList runs afterwards for every
        /// value. For example, 100 runs SearchCurrent(100) and then loadQuickItemList, while 5 runs
        /// only loadQuickItemList.
        /// </summary>
        private async Task quickViewUpdateAsync(int val)
        {

            if (val == 0)
            {

                await SearchCurrent(0);


            }
            if (val == 1)
            {

                await SearchCurrent(1);


            }
            if (val == 2)
            {

                await SearchCurrent(2);

            }
            // Mode 100 is the view that batchClick treats as already-deleted contracts: it refuses
            // Delete while QuickViewVal is "100".
            if (val == 100)
            {

                await SearchCurrent(100);

            }

            await loadQuickItemList();

        }

        /// <summary>
        /// With a non-zero id, asks /GetCustomerByIdWithoutIncludes for the customer and stores its
        /// returned CustomerID under rowContractCustomerFiltersContract. An id of 0 sends no
        /// request and stores null, which clears the saved customer filter.
        /// </summary>
        private async void onRowFilterManufacturerChange(int args)
        {
            if (args != 0)
            {
                // Every request in this class awaits httpService.setToken before calling
                // _httpClient.
                await httpService.setToken();
                // With PropertyNameCaseInsensitive false, JSON property names must match the
                // model's casing exactly. ReferenceHandler.Preserve reads $id/$ref metadata, so
                // objects that are shared in the payload are rebuilt as shared instances.
                var cu = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerByIdWithoutIncludes?id=" + args.ToString(), new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128

                });
                int? cr = cu.CustomerID;
                await localStorage.SetItemAsync("rowContractCustomerFiltersContract", cr);


            }
            else
            {
                int? cr = null;
                await localStorage.SetItemAsync("rowContractCustomerFiltersContract", cr);

            }
        }

        /// <summary>
        /// Stores the quick view under QuickViewContract before searching. Paging, search and
        /// applyFilters read this key back, so they repeat the same view.
        /// </summary>
        private async void quickViewChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
        {
            await localStorage.SetItemAsync("QuickViewContract", args.Value);

            await quickViewUpdateAsync(Convert.ToInt32(args.Value));

        }




        /// <summary>
        /// Sets shouldClose to false so that OnDropDownButtonClose keeps the filter dropdown open
        /// after this change.
        /// </summary>
        private async void onRowUsersChange()
        {
            shouldClose = false;
        }

        /// <summary>
        /// Cancels the dropdown's close while shouldClose is false, so picking values inside the
        /// filter panel does not dismiss it. When applyFilters or closeFilters has set the flag,
        /// the close goes ahead and the flag is reset to false, so the next stray close is blocked
        /// again.
        /// </summary>
        public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
        {
            if (!shouldClose)
            {
                args.Cancel = true;
                return;
            }
            shouldClose = false;
        }

        /// <summary>
        /// Loads hierarchy definitions from /GetHierarchyDefs. _hierarchyDefs is replaced with a
        /// new collection rather than refilled. SearchCurrent resolves HierarchyVal against this
        /// list.
        /// </summary>
        public async Task setHierarchy()
        {

            await httpService.setToken();

            var entityData = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            });
            _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(entityData);

        }

        /// <summary>
        /// Loads the contract types from /setContractTypes into a new _contractsTypes collection.
        /// SearchCurrent matches ContractsTypeVal against it.
        /// </summary>
        public async Task setContractTypes()
        {

            await httpService.setToken();

            var entityData = await _httpClient.GetFromJsonAsync<List<Customers_Contracts_Types>>("/setContractTypes", new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            });
            _contractsTypes = new ObservableCollection<Customers_Contracts_Types>(entityData);

        }

        /// <summary>
        /// Fetches at most 100 customers by posting a searchCustMiniData with id 0 and an empty
        /// search text. The body is read as a MiniCustomer list that replaces
        /// _contractCustomerTypes.
        /// </summary>
        public async Task setContractsCustomersTypes()
        {

            await httpService.setToken();
            // new CancellationToken() is the same as CancellationToken.None, so this request
            // cannot be cancelled.
            CancellationToken cancellationToken = new();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };
            var cd = new searchCustMiniData()
            {
                id = 0,
                MaxResults = 100,
                searchText = ""
            };
            var e = await _httpClient.PostAsJsonAsync("/SimpleSiteCustomerSuppliersSearchMini", cd, options, cancellationToken);
            var entityData = await e.Content.ReadFromJsonAsync<List<MiniCustomer>>(options);
            _contractCustomerTypes = new ObservableCollection<MiniCustomer>(entityData);


        }

        /// <summary>
        /// Rebuilds _contractCustomerTypes in place from the stored customer filter, so after Clear
        /// the list always ends with exactly one entry. With a stored id, it fetches that customer
        /// from /GetCustomerByIdMini and adds a copy. With no stored id, it adds one empty
        /// MiniCustomer.
        /// </summary>
        public async Task setContractsCustomersTypesold()
        {
            var rowManFilter = await localStorage.GetItemAsync<int?>("rowContractCustomerFiltersContract");


            _contractCustomerTypes.Clear();
            if (rowManFilter != null)
            {
                await httpService.setToken();

                var cc = await _httpClient.GetFromJsonAsync<MiniCustomer>("/GetCustomerByIdMini?id=" + Convert.ToInt32(rowManFilter).ToString(), new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128

                });
                var mm = new MiniCustomer();
                mm.CustomerID = cc.CustomerID;
                // CustomerNameFull from the response goes into CustomerName, so the single entry
                // shows the full name.
                mm.CustomerName = cc.CustomerNameFull;
                mm.Phone = cc.Phone;
                _contractCustomerTypes.Add(mm);

            }
            else
            {
                _contractCustomerTypes.Add(new MiniCustomer());

            }

        }

        /// <summary>
        /// Loads the activity item types from /GetJobTypes into _contractCustomerJobTypes.
        /// ContractJobTypeVal is matched against this list by ActivityItemTypeID.
        /// </summary>
        public async Task setContractsJobsTypes()
        {

            await httpService.setToken();

            var entityData = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetJobTypes", new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            });
            _contractCustomerJobTypes = new ObservableCollection<Activities_Items_Types>(entityData);

        }

        /// <summary>
        /// Picking an item in a filter dropdown only clears shouldClose, so the enclosing filter
        /// panel stays open. The other select handlers and DatePickerSel below do the same for
        /// their own controls.
        /// </summary>
        private async void rowsSelectCCT(Syncfusion.Blazor.DropDowns.SelectEventArgs<Customers_Contracts_Types> args)
        {
            shouldClose = false;
        }

        private async void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectBF(Syncfusion.Blazor.DropDowns.SelectEventArgs<BoolFilter> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectAIT(Syncfusion.Blazor.DropDowns.SelectEventArgs<Activities_Items_Types> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectH(Syncfusion.Blazor.DropDowns.SelectEventArgs<HierarchyDefinitions> args)
        {
            shouldClose = false;
        }

        private async void DatePickerSel(Syncfusion.Blazor.Calendars.RangePickerEventArgs<DateTime?> args)
        {
            shouldClose = false;
        }

        public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args)
        {
        }


        /// <summary>
        /// Jumps to page PageN and reruns the stored quick view. If QuickViewContract was never
        /// stored, Convert.ToInt32 on a null string returns 0, so mode 0 runs.
        /// </summary>
        public async void pageClick(int PageN)
        {
            currentPage = PageN;
            var quick = await localStorage.GetItemAsync<string>("QuickViewContract");
            await quickViewUpdateAsync(Convert.ToInt32(quick));
        }

        /// <summary>
        /// butdis disables the pager until DataBoundHandler or listBoxRender clears it, which
        /// blocks repeated clicks while a search is running.
        /// </summary>
        private async void MoveFirst()
        {
            butdis = true;
            currentPage = 1;
            var quick = await localStorage.GetItemAsync<string>("QuickViewContract");
            await quickViewUpdateAsync(Convert.ToInt32(quick));
        }

        /// <summary>
        /// Steps one page back, for example from page 3 to page 2, then reruns the stored quick
        /// view.
        /// </summary>
        private async void MoveBack()
        {
            butdis = true;
            currentPage = currentPage - 1;
            var quick = await localStorage.GetItemAsync<string>("QuickViewContract");
            await quickViewUpdateAsync(Convert.ToInt32(quick));
        }

        /// <summary>
        /// Steps one page forward, for example from page 2 to page 3, then reruns the stored quick
        /// view.
        /// </summary>
        private async void MoveNext()
        {
            butdis = true;
            currentPage = currentPage + 1;
            var quick = await localStorage.GetItemAsync<string>("QuickViewContract");
            await quickViewUpdateAsync(Convert.ToInt32(quick));
        }

        /// <summary>
        /// noPages is already a whole number after the rounding in SearchCurrent, so converting it
        /// gives the last page. For example, noPages 3 moves to page 3.
        /// </summary>
        private async void MoveLast()
        {
            butdis = true;
            currentPage = Convert.ToInt32(noPages);
            var quick = await localStorage.GetItemAsync<string>("QuickViewContract");
            await quickViewUpdateAsync(Convert.ToInt32(quick));
        }

        /// <summary>
        /// Builds one getContractsData request from the current filter fields and the page state.
        /// Each non-null filter id is looked up in its loaded list and sets arefiltersOn.
        /// ExpiringVal and NotStartedVal only set the flag and are sent as text. The reply then
        /// replaces the grid data, the total count, the page count and the page-number list. pages
        /// is reset first so that page numbers do not pile up across searches.
        /// </summary>
        private async Task SearchCurrent(int mode)
        {
            pages = new List<int>();
            arefiltersOn = false;
            Customers_Contracts_Types conType = null;
            if (ContractsTypeVal != null)
            {
                // FirstOrDefault returns null when the id is not in the loaded list. In that case
                // no contract type is sent, but arefiltersOn is still true.
                conType = _contractsTypes.FirstOrDefault(x => x.ContractTypeID == Convert.ToInt32(ContractsTypeVal));
                arefiltersOn = true;
            }


            MiniCustomer conCust = null;
            if (ContractCustomerTypeVal != null)
            {
                // Customer ids are matched only against the customers currently in
                // _contractCustomerTypes, at most 100 after setContractsCustomersTypes.
                conCust = _contractCustomerTypes.FirstOrDefault(x => x.CustomerID == Convert.ToInt32(ContractCustomerTypeVal));
                arefiltersOn = true;
            }


            Activities_Items_Types acType = null;
            if (ContractJobTypeVal != null)
            {
                acType = _contractCustomerJobTypes.FirstOrDefault(x => x.ActivityItemTypeID == Convert.ToInt32(ContractJobTypeVal));
                arefiltersOn = true;
            }



            if (ExpiringVal != null)
            {

                arefiltersOn = true;

            }
            if (NotStartedVal != null)
            {
                arefiltersOn = true;

            }

            HierarchyDefinitions AssetHData = null;
            if (HierarchyVal != null)
            {
                // HierarchyVal is compared to HierarchyDefinitionID directly, without the
                // Convert.ToInt32 used for the other filters.
                AssetHData = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;

            }

            // From the date picker, only the start-date range is sent. The end, next-bill and
            // last-bill ranges and both parent ids are always null here. pageNumber and MaxResults
            // are sent together so the reply is paged.
            getContractsData gg = new getContractsData()
            {
                hd = AssetHData,
                searchText = searchText,
                searchMode = mode,
                MaxResults = maxResults,
                startDateFrom = StartValue,
                startDateTo = EndValue,
                endDateFrom = null,
                endDateTo = null,
                nextBillFrom = null,
                nextBillTo = null,
                lastBillFrom = null,
                lastBillTo = null,

                contypes = conType,
                c = conCust,
                actty = acType,
                searchExpiring = ExpiringVal.ToString(),
                searchNotStarted = NotStartedVal.ToString(),
                parentCustomerID = null,
                parentAssetID = null,
                pageNumber = currentPage

            };



            await httpService.setToken();

            CancellationToken cancellationToken = new();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };
            // The reply is read with the same options. contrs holds the rows for this page and
            // pagen the total number of matches.
            var ds = await _httpClient.PostAsJsonAsync("/GetContracts", gg, options, cancellationToken);

            var res = await ds.Content.ReadFromJsonAsync<getContractsDataRet>(options);
            entityData = res.contrs;
            totalCount = res.pagen;
            // With MidpointRounding.ToPositiveInfinity, Math.Round on a decimal rounds any
            // fraction up, so a quotient of 2.3 gives noPages 3. The loop then fills pages with 1
            // to noPages, for example [1, 2, 3]. If noPages is 0, pages stays empty.
            decimal tpage = totalCount / maxResults;
            noPages = Math.Round(tpage, 0, System.MidpointRounding.ToPositiveInfinity);
            for (int i = 1; i <= noPages; i++)
            {

                pages.Add(i);
            }
            // GridData is replaced with a new collection, so the grid rebinds, and
            // DataBoundHandler runs afterwards.
            GridData = new ObservableCollection<Customers_Contracts>(entityData);
        }


        /// <summary>
        /// Shows the grid spinner and sets InitialRender when the grid is created. DataBoundHandler
        /// hides the spinner and clears the flag after the first data bind.
        /// </summary>
        public async void Created()
        {

            await mainDataGrid.ShowSpinnerAsync();
            try
            {
                InitialRender = true;
            }
            catch { }



        }


        public async void searchBoxCreated()
        {


        }

        /// <summary>
        /// Hides the batch menu as soon as it is created, before any rows are selected.
        /// </summary>
        public async void batchCreated()
        {
            await initialHideBatch();
        }

        /// <summary>
        /// Shows the grid spinner, or SpinnerObj when there is no grid. It then resets to page 1
        /// and turns a null searchText into an empty string before storing it under
        /// searchTextContracts. Finally it reruns the stored quick view and hides the same spinner.
        /// </summary>
        public async void searchEntity()
        {
      

                  if (mainDataGrid != null)
                {

                    await mainDataGrid.ShowSpinnerAsync();

                }
                else
                {
                    await SpinnerObj.ShowAsync();
                }

                currentPage = 1;
                if (searchText == null)
                    searchText = "";


                await localStorage.SetItemAsync<string>("searchTextContracts", searchText);

                var q = await localStorage.GetItemAsync<string>("QuickViewContract");
                if (q != null)
                {
                    await quickViewUpdateAsync(Convert.ToInt32(q));
                }
                else
                {
                    // With no stored quick view, rowVal is set to "10". Convert.ToInt32 on the
                    // null q returns 0, so mode 0 runs.
                    rowVal = "10";
                    await quickViewUpdateAsync(Convert.ToInt32(q));
                }


                
                    if (mainDataGrid != null)
                    {

                        await mainDataGrid.HideSpinnerAsync();

                    }
                    else
                    {
                        await SpinnerObj.HideAsync();
                    }
         
;
        }

        public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            var mm = args.Value;
        }

        /// <summary>
        /// searchText changes only on the committed Changed event, not on each keystroke in Input,
        /// so searchEntity searches with the last committed text.
        /// </summary>
        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            var mm = args.Value;

            searchText = args.Value;


        }

        public async void QuickActionsClick(MenuEventArgs args)
        {



            if (args.Item.Id == "1")
            {


            }

            if (args.Item.Id == "2")
            {

            }

        }

        /// <summary>
        /// First refreshes selectedConts from the grid, so every branch acts on the current
        /// selection. Clone needs EditContracts and Delete needs DeleteContracts; each opens its
        /// dialog only when at least one row is selected and shows a permission alert otherwise.
        /// UnDelete has no permission branch.
        /// </summary>
        public async void batchClick(MenuEventArgs args)
        {
            if (mainDataGrid != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            }


            if (args.Item.Text == "Clone")
            {
                if (permissionsMethods.Permission.EditContracts)
                {
                    if (selectedConts.Count > 0)
                    {
                        // The render flag must be set and rendered before openDialog so that the
                        // dialog component exists. On platforms other than Android and iOS, a
                        // one-second delay follows before the dialog is called.
                        CanRenderClone = true;
                        await InvokeAsync(StateHasChanged);
                        if ((!OperatingSystem.IsAndroid()) && (!OperatingSystem.IsIOS()))
                        { await Task.Delay(1000); }
                        CloneDialog.openDialog();
                    }

                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contracts.");
                }

            }

            if (args.Item.Text == "Delete")
            {
                if (permissionsMethods.Permission.DeleteContracts)
                {
                    if (selectedConts.Count > 0)
                    {
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);
                        if ((!OperatingSystem.IsAndroid()) && (!OperatingSystem.IsIOS()))
                        { await Task.Delay(1000); }
                        // In quick view "100", deleting is refused with an alert. This check runs
                        // after CanRenderDelete is set and rendered.
                        if (QuickViewVal == "100")
                        {
                            AlertDialogs.openDialog("Already Deleted", "Cannot delete already deleted items.");
                        }
                        else
                        {
                            DeleteDialog.openDialog();
                        }

                    }

                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to delete a contracts.");
                }


            }
            if ((args.Item.Text == "UnDelete") && (selectedConts.Count > 0))
            {
                await httpService.setToken();

                CancellationToken cancellationToken = new();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128

                };
           
                // Posts the whole selection to /UnDeleteContracts and reads back a bool. Whatever
                // that bool is, the code then goes back to page 1, hides the batch menu and reruns
                // the current quick view.
                var res = await (await _httpClient.PostAsJsonAsync("/UnDeleteContracts", selectedConts, options, cancellationToken)).Content.ReadFromJsonAsync<bool>(options);


                    currentPage = 1;
                    await hideBatch();
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    StateHasChanged();
            }
        }

        /// <summary>
        /// These change handlers only store the chosen filter under its key. Nothing is searched
        /// until applyFilters runs, and clearFilters resets the same keys.
        /// </summary>
        private async void onrowFilterContractTypesChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Customers_Contracts_Types> args)
        {
            await localStorage.SetItemAsync("rowContractTypeFiltersContract", args.Value);
        }

        private async void onRowFilterJobTypesChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Activities_Items_Types> args)
        {
            await localStorage.SetItemAsync("rowJobTypesFiltersContract", args.Value);
        }

        private async void onRowFilterExpiringChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
        {
            await localStorage.SetItemAsync("rowExpiringFiltersContracts", args.Value);
        }

        private async void onRowFilterNotStartedChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
        {
            await localStorage.SetItemAsync("rowNotStartedFiltersContracts", args.Value);
        }

        /// <summary>
        /// Item "1" resets column visibility through setColumnVisInit, and item "2" saves the
        /// current column order.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Id == "0")
            {


            }
            if (args.Item.Id == "1")
            {

                await setColumnVisInit();
            }
            if (args.Item.Id == "2")
            {
                await saveColumnOrder();

            }



        }

        public int pager { get; set; } = default!;

        /// <summary>
        /// Runs after each grid data bind. It sizes the column chooser dialog through JS interop,
        /// using 20 for enterprise accounts and 10 otherwise, and targets the element id
        /// mainDataGrid.ID + "_ccdlg". It then clears the render and filter flags, enables the New
        /// button once, re-enables the pager and hides the grid spinner.
        /// </summary>
        private async void DataBoundHandler()
        {
            int scol = 10;

            if (_isEnterprise)
            {
                scol = 20;
            }
            else
            {
                scol = 10;
            }

            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                // Any interop exception is caught and ignored, so the flag resets and the spinner
                // hiding below still run.
                await JSscreen.Columnchooser(scol, mainDataGrid.ID + "_ccdlg");

            }
            catch (Exception err)
            {

            }



            if (InitialRender || IsFiltered)
            {
                InitialRender = false;
                IsFiltered = false;
            }
            if (loaded == false)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
            }
            butdis = false;
            StateHasChanged();
            await mainDataGrid.HideSpinnerAsync();

        }

        /// <summary>
        /// Re-enables the pager after the list view renders, doing for the list what
        /// DataBoundHandler does for the grid.
        /// </summary>
        public async void listBoxRender()
        {

            butdis = false;
        }

        /// <summary>
        /// For the list view: marks the first render, hides SpinnerObj and, on the first call only,
        /// sets loaded and enables the New button.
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


        public void newEntity()
        {


        }

        /// <summary>
        /// Reloads each lookup list, sets each filter field to null and writes null under each
        /// stored filter key. The date range is not cleared: it is set to four years before and
        /// after now, while the stored dates are set to null. No search is run, so the grid keeps
        /// its rows until the next search.
        /// </summary>
        public async void clearFilters()
        {
            await setHierarchy(); ;
            await localStorage.SetItemAsync("rowUserHierarchyFiltersContract", (int?)null);


            HierarchyVal = null;

            await setContractTypes(); ;
            await localStorage.SetItemAsync<string>("rowContractTypeFiltersContract", null);


            ContractsTypeVal = null;
            await setContractsCustomersTypes();
            int? cr = null;
            await localStorage.SetItemAsync("rowContractCustomerFiltersContract", cr);

            ContractCustomerTypeVal = null;

            await setContractsJobsTypes();
            bool? br = null;
            await localStorage.SetItemAsync("rowJobTypesFiltersContract", br);
            ContractJobTypeVal = null;


            await localStorage.SetItemAsync("rowExpiringFiltersContracts", br);


            ExpiringVal = null;

            await localStorage.SetItemAsync("rowNotStartedFiltersContracts", br);
            NotStartedVal = null;


            DateTime? dtt = null;
            await localStorage.SetItemAsync("searchContractsListStartValue", dtt);

            StartValue = (DateTime?)DateTime.Now.AddYears(-4);

            await localStorage.SetItemAsync("searchContractsListEndValue", dtt);

            EndValue = (DateTime?)DateTime.Now.AddYears(4);

            await localStorage.SetItemAsync("searchTextContracts", (string)null);
            searchText = "";

            searchName = searchText;


  

            arefiltersOn = false;

            StateHasChanged();
        }

        /// <summary>
        /// Sets shouldClose before Toggle so that OnDropDownButtonClose lets the panel close. A
        /// failing Toggle is ignored. The stored quick view is then rerun, and currentPage is not
        /// reset here.
        /// </summary>
        public async void applyFilters()
        {
            IsFiltered = true;
            shouldClose = true;
            try
            {
                DDfilter.Toggle();

            }
            catch (Exception err)
            {

            }
            StateHasChanged();
            var quick = await localStorage.GetItemAsync<string>("QuickViewContract");

            await quickViewUpdateAsync(Convert.ToInt32(quick));
        }

        /// <summary>
        /// Removes the subscription dialog from rendering once it reports that it has closed.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }

        /// <summary>
        /// Closes the filter panel without searching. shouldClose is set first so the close is not
        /// cancelled.
        /// </summary>
        public async void closeFilters()
        {
            shouldClose = true;
            try
            {
                DDfilter.Toggle();

            }
            catch (Exception err)
            {

            }



        }


        /// <summary>
        /// Opens the column chooser only when SubscriptionStatus is not 0. Otherwise it renders the
        /// subscription dialog, waits one second outside Android and iOS, and opens it with a
        /// message.
        /// </summary>
        public async void columnSelection(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {

            if (company.SubscriptionStatus != 0)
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
                if ((!OperatingSystem.IsAndroid()) && (!OperatingSystem.IsIOS()))
                { await Task.Delay(1000); }
                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }

        }

        /// <summary>
        /// The spinner stays on around the Excel export, and nothing happens when there is no grid.
        /// </summary>
        public async void excelEx(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();
                await mainDataGrid.ExcelExport();
                await mainDataGrid.HideSpinnerAsync();
            }
        }

        /// <summary>
        /// Shows the grid spinner during printing, the same way excelEx does during export.
        /// </summary>
        public async void printEx(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();
                await mainDataGrid.Print();
                await mainDataGrid.HideSpinnerAsync();
            }
        }

        /// <summary>
        /// A null url becomes an empty string, which NavigationManager resolves to the app's base
        /// address.
        /// </summary>
        protected void onOpen(string url)
        {
            uriHelper.NavigateTo(url ?? "", false, false);
        }

        /// <summary>
        /// When Clicked was set by DownL or Down, the next row selection is cancelled once and the
        /// flag is cleared. This stops that mouse press from selecting the row.
        /// </summary>
        private async void TriggerOpenB(Syncfusion.Blazor.Grids.RowSelectingEventArgs<Customers_Contracts> args)
        {
            if (Clicked == true)
            {
                args.Cancel = true;
                Clicked = false;
            }

            if ((args.IsCtrlPressed == false) && (args.IsShiftPressed == false))
            {

            }

        }


        /// <summary>
        /// Each selection refreshes selectedConts from the grid and shows the batch menu.
        /// </summary>
        private async void RowSel(Syncfusion.Blazor.Grids.RowSelectEventArgs<Customers_Contracts> args)
        {



            if (args.Data != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
                await showBatch();

            }


        }

        /// <summary>
        /// Hides the batch menu only when no selected row indexes remain. Otherwise the menu stays
        /// for the rows still selected.
        /// </summary>
        private async void RowDeSel(Syncfusion.Blazor.Grids.RowDeselectEventArgs<Customers_Contracts> args)
        {

            var sel = await mainDataGrid.GetSelectedRowIndexesAsync();
            TotalValue = sel.ToArray();
            if (TotalValue.Count() == 0)
            {
                await hideBatch();
            }

        }



        /// <summary>
        /// isOpening stops a second call from entering while one is running. Inside the guard, the
        /// grid spinner is shown and then hidden again, and SpinnerObj is hidden before the flag is
        /// cleared.
        /// </summary>
        protected async void EditClicked(Customers_Contracts customer)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            if (!isOpening)
            {

                isOpening = true;
                if (mainDataGrid != null)
                {
                    await mainDataGrid.ShowSpinnerAsync();

                }


                if (mainDataGrid != null)
                {
                    await mainDataGrid.HideSpinnerAsync();

                }
                else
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

        /// <summary>
        /// Marks a mouse press so that TriggerOpenB cancels the row selection that follows.
        /// </summary>
        public async void DownL(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            Clicked = true;

        }

        public async void Down(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            Clicked = true;
        }

        public bool IsBatchVisible { get; set; }


        /// <summary>
        /// Only hides the batch menu. Unlike hideBatch, it leaves the Excel and Print visibility
        /// unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task initialHideBatch()
        {

            IsBatchVisible = false;
            StateHasChanged();

        }

        /// <summary>
        /// Hides the batch menu and brings back the Excel and Print buttons, which showBatch hides.
        /// </summary>
        private async System.Threading.Tasks.Task hideBatch()
        {

            IsBatchVisible = false;

            IsExcelVisible = true;
            IsPrintVisible = true;
            StateHasChanged();

        }


        /// <summary>
        /// Shows the batch menu for the selected rows and hides the Excel and Print buttons while
        /// it is visible.
        /// </summary>
        private async System.Threading.Tasks.Task showBatch()
        {

            IsBatchVisible = true;

            IsExcelVisible = false;
            IsPrintVisible = false;
            StateHasChanged();

        }

        /// <summary>  
        /// Dispose the objects ahve been instantiated.(ObjectReference)  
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
