/*
 * Drives the estimates list page: its paging buttons, its filter panel, the server search that
 * fills the grid, and the grid, list and dialog events around it. Paging, filter and total changes
 * update shared fields such as currentPage, the filter values and butdis, then reload through
 * quickViewUpdateAsync with the quick view id kept in local storage. SearchCurrent turns the
 * filter fields into a getOrdersModel and posts it to /GetOrdersNew. It then fills GridData and
 * the page-number list from the reply. The grid's DataBound handler enables the buttons again and
 * hides the page spinner. Dialogs are first switched into the render with a flag, and only then
 * opened.
 */
#nullable disable
using System.Runtime.InteropServices.JavaScript;
using System.Text.Json;
using System.Threading.Tasks;
using System.Net.Mime;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Spinner;
using System.Linq;
using System;
using System.Net.Http.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;

using MatBlazor;
using Blazored.LocalStorage;
using System.Collections.Generic;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.RichTextEditor;


namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public partial class EstimatesList
    {
        /// <summary>
        /// Selecting a row inside the filter dropdown clears shouldClose, so the pick is not taken
        /// as a request to close the filter panel. The sibling handlers below do the same for
        /// hierarchies, region and type popups, and the date range picker.
        /// </summary>
        private async void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter> args)
        {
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

        private async void typesSelect(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {
            shouldClose = false;
        }

        private async void DatePickerSel(RangePickerEventArgs<DateTime?> args)
        {
            shouldClose = false;
        }


        /// <summary>
        /// Refreshes the lead source options. It sets the auth token first, so the GET carries it.
        /// The options are case-sensitive on property names and read Preserve-style reference
        /// metadata ($id/$ref) in the reply.
        /// </summary>
        public async Task setLeadSources()
        {
            await httpService.setToken();
            JsonSerializerOptions options = new ()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // The reply is wrapped in a new ObservableCollection, so any list bound to
            // _leadsources sees a whole new set rather than edits to the old one.
            List<LeadSource> localLeadsources = await _httpClient.GetFromJsonAsync<List<LeadSource>>("/GetLeadSources", options);
            _leadsources = new ObservableCollection<LeadSource>(localLeadsources);
        }

        /// <summary>
        /// Same pattern as setLeadSources, reading /GetLeadStatuses into _leadstatuses.
        /// </summary>
        public async Task setLeadStatuses()
        {
            await httpService.setToken();
            JsonSerializerOptions options = new ()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            List<LeadStatus> localLeadstatuses = await _httpClient.GetFromJsonAsync<List<LeadStatus>>("/GetLeadStatuses", options);
            _leadstatuses = new ObservableCollection<LeadStatus>(localLeadstatuses);
        }
        /// <summary>
        /// Same pattern again, reading /GetPotentialStatuses into _potentialstatuses.
        /// </summary>
        public async Task setPotentialStatuses()
        {
            await httpService.setToken();
            JsonSerializerOptions options = new ()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            List<PotentialStatus> localPotentialstatuses = await _httpClient.GetFromJsonAsync<List<PotentialStatus>>("/GetPotentialStatuses", options);
            _potentialstatuses = new ObservableCollection<PotentialStatus>(localPotentialstatuses);
        }
        public async Task setCustomerTypes()
        {
        }

        public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args)
        {
        }

        /// <summary>
        /// Jumps to a chosen page number, then reloads the current quick view.
        /// </summary>
        public async void pageClick(int PageN)
        {
            currentPage = PageN;
            // The stored quick view id is a string. Convert.ToInt32 turns a null value into 0, so
            // view 0 is requested when nothing is stored.
            string theUrl = await localStorage.GetItemAsync<string>("QuickViewEst");
            await quickViewUpdateAsync(Convert.ToInt32(theUrl));
        }

        /// <summary>
        /// Each Move method first sets butdis to disable the paging buttons. DataBoundHandler
        /// clears it once the grid has bound the new page.
        /// </summary>
        private async void MoveFirst()
        {
            butdis = true;
            currentPage = 1;
            string theUrl = await localStorage.GetItemAsync<string>("QuickViewEst");
            await quickViewUpdateAsync(Convert.ToInt32(theUrl));

        }

        private async void MoveBack()
        {
            butdis = true;
            // Only decrements here; the page number is not checked against 1 in this method.
            currentPage = currentPage - 1;
            string theUrl = await localStorage.GetItemAsync<string>("QuickViewEst");
            await quickViewUpdateAsync(Convert.ToInt32(theUrl));

        }

        private async void MoveNext()
        {
            butdis = true;
            currentPage = currentPage + 1;
            string theUrl = await localStorage.GetItemAsync<string>("QuickViewEst");
            await quickViewUpdateAsync(Convert.ToInt32(theUrl));

        }

        private async void MoveLast()
        {
            butdis = true;
            // noPages holds the rounded page count from SearchCurrent, so the last page is that
            // count as an int.
            currentPage = Convert.ToInt32(noPages);
            string theUrl = await localStorage.GetItemAsync<string>("QuickViewEst");
            await quickViewUpdateAsync(Convert.ToInt32(theUrl));
        }

        public int pager { get; set; }

        /// <summary>
        /// Builds the search request from every filter field and posts it with the given search
        /// mode. It stores the returned rows, the total count, the page count and the list of page
        /// numbers. The final value of arefiltersOn comes from the last filter group that sets it,
        /// because each group below overwrites the flag.
        /// </summary>
        private async Task SearchCurrent(int type)
        {

            // The page list is rebuilt from scratch on each search, so stale page numbers from an
            // earlier result never remain.
            pages = new List<int>();

            arefiltersOn = false;
            List<QType> selects = new List<QType>();

            ////TYPES
            bool selectedEstimates = false;
            bool selectedRequests = false;



            if (rowTypeVal != null)
            {
                foreach (var reg in rowTypeVal)
                {
                    // Each selected type id is looked up in _types. An id with no match adds null,
                    // and the loop below skips it.
                    selects.Add(_types.FirstOrDefault(x => x.ID == Convert.ToInt32(reg)));

                }


                // Picking exactly two types counts as no type filter; that matches the {0, 1}
                // default that clearFilters restores.
                if (selects.Count() == 2)
                {
                    arefiltersOn = false;
                }
                else
                {
                    arefiltersOn = true;
                }

                foreach (var val in selects.ToList())
                {
                    if (val != null)
                    {
                        // Type id 0 turns on estimates and id 1 turns on requests. Other ids
                        // change neither flag.
                        if (val.ID == 0)
                        {
                            selectedEstimates = true;
                        }

                        if (val.ID == 1)
                        {
                            selectedRequests = true;
                        }

                    }
                }


            }

            ////USER & REGIONS

            if (rowUserVal != null)
            {

                // A user value of 0 means no user filter. Because this runs after the type check,
                // it overrides the flag the types set.
                if (rowUserVal == 0)
                {
                    arefiltersOn = false;
                }
                else
                {
                    arefiltersOn = true;
                }
            }

            List<MiniRegion> selectsReg = new List<MiniRegion>();
            if (rowRegionVal != null)
            {
                // Any region selection, even an empty array, marks filters as on; each region id
                // is resolved against _regions, and an id with no match adds null.
                arefiltersOn = true;
                foreach (var reg in rowRegionVal)
                {
                    selectsReg.Add(_regions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));

                }

            }


            //hierarchies

            HierarchyDefinitions hierarchy = null;


            if (HierarchyVal != null)
            {
                // The hierarchy id is turned into its full definition object before it is sent. An
                // id that is not in _hierarchyDefs sends null but still marks filters as on.
                hierarchy = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }



            bool showGross = false;
            bool isMin = false;
            // On Android and iOS the request asks for the minimal result (isMin) without gross
            // values. Elsewhere both flags stay false.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                //dont show gross per default
                showGross = false;
                //isMin must be true to get only primary tables
                isMin = true;
            }

            getOrdersModel args = new getOrdersModel()
            {
                searchText = searchText,
                HierarchyVal = hierarchy,
                searchMode = type,
                MaxResults = maxResults,
                pageNumber = currentPage,
                from = StartValue,
                to = EndValue,
                regionsListMini = selectsReg,
                showEst = selectedEstimates,
                showReq = selectedRequests,

                showGross = showGross,
                isMin = isMin

            };



            await httpService.setToken();

            JsonSerializerOptions options = new ()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var response = await _httpClient.PostAsJsonAsync<getOrdersModel>("/GetOrdersNew", args, options);
            // The reply is read with the same case-sensitive, reference-preserving options used
            // for the request.
            getOrdersModelRet retData = await response.Content.ReadFromJsonAsync<getOrdersModelRet>(options);

            // A null list of rows becomes an empty one, so the name lookup and the grid below
            // never meet null.
            if (retData.ests == null)
            {
                retData.ests = new List<EstimateSimplified>();
            }

            // Each set spare dropdown id is resolved to its display name one after another. Each
            // row can cost up to four awaited lookups before the grid is filled.
            foreach (var temp in retData.ests)
            {
                if (temp.SpareDropDown1 != null)
                {
                    temp.SpareDropDown1v = await getDropDownName((int)temp.SpareDropDown1);
                }
                if (temp.SpareDropDown2 != null)
                {
                    temp.SpareDropDown2v = await getDropDownName((int)temp.SpareDropDown2);
                }
                if (temp.SpareDropDown3 != null)
                {
                    temp.SpareDropDown3v = await getDropDownName((int)temp.SpareDropDown3);
                }
                if (temp.SpareDropDown4 != null)
                {
                    temp.SpareDropDown4v = await getDropDownName((int)temp.SpareDropDown4);
                }
            }

            entityData = retData.ests;

            totalCount = retData.fcount;
            // The page count is totalCount divided by maxResults. Rounding toward positive
            // infinity turns a fraction into the next whole number before the page list is built.
            decimal totnopages = totalCount / maxResults;
            noPages = Math.Round(totnopages, 0, System.MidpointRounding.ToPositiveInfinity);

            // Page numbers run from 1 up to noPages inclusive. A zero count gives an empty list.
            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            // GridData gets a new collection over the returned rows, replacing the grid's source
            // as a whole.
            GridData = new ObservableCollection<EstimateSimplified>(entityData);

        }

        /// <summary>
        /// Reloads the current quick view when the totals toggle changes, then re-renders so the
        /// new state shows.
        /// </summary>
        public async void totChanged(ChangeEventArgs<bool> args)
        {
            string theUrl = await localStorage.GetItemAsync<string>("QuickViewEst");
            await quickViewUpdateAsync(Convert.ToInt32(theUrl));
            StateHasChanged();
        }

        public async void searchBoxCreated()
        {

        }

        /// <summary>
        /// Hides the batch toolbar as soon as that component is created, so it stays hidden until
        /// rows are selected.
        /// </summary>
        public async void batchCreated()
        {
            await initialHideBatch();
        }

        /// <summary>
        /// Client-side navigation that adds a history entry. A null url becomes an empty string,
        /// which resolves to the app's base address.
        /// </summary>
        protected void onOpen(string url)
        {
            NavigationManager UriHelper = uriHelper;

            UriHelper.NavigateTo(url ?? "", false, false);
        }

        /// <summary>
        /// The grid's Created event: the grid shows its spinner until the first data arrives.
        /// </summary>
        private async void Created()
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();
            }
        }

        /// <summary>
        /// Runs after each grid data bind. It sizes the column chooser through script, resets the
        /// one-shot flags, enables the page again and hides the spinner. When estid is set, it also
        /// opens that estimate.
        /// </summary>
        private async void DataBoundHandler()
        {
            // Enterprise accounts get 20 as the column chooser value and others get 10. It goes to
            // the script together with the chooser dialog's element id, which is the grid id plus
            // "_ccdlg".
            int columnNumber = 10;
            if (_isEnterprise)
            {
                columnNumber = 20;
            }
            else
            {
                columnNumber = 10;
            }

            // An error from the script call is caught and ignored, so the flags and spinner below
            // are still handled.
            try
            {


                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.Columnchooser(columnNumber, mainDataGrid.ID + "_ccdlg");
            }
            catch (Exception ex)
            {

            }

            if (InitialRender == true)
            {
                InitialRender = false;
            }

            if (IsFiltered == true)
            {
                IsFiltered = false;
            }


            // The first bind marks the page as loaded and enables the New button. butdis is
            // cleared on every bind, which enables the paging buttons again after MoveFirst,
            // MoveBack, MoveNext or MoveLast.
            if (loaded == false)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
            }
            butdis = false;
            hasRendered = true;
            StateHasChanged();

            await SpinnerObj.HideAsync();
            // estid is parsed as a long and opened in the editor with the same arguments that
            // listBoxCreated uses.
            if (estid != null)
            {
                await EditClicked(Convert.ToInt64(estid), false, 1, false, false);
            }
        }

        public async void listBoxRender()
        {
            butdis = false;
        }

        /// <summary>
        /// The list view's counterpart to DataBoundHandler. It sets InitialRender instead of
        /// clearing it, hides the spinner, does the first-load set-up and opens estid when it is
        /// set.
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




            if (estid != null)
            {
                await EditClicked(Convert.ToInt64(estid), false, 1, false, false);
            }
        }


        /// <summary>
        /// Two-step open: CanRenderCharts brings the chart dialog into the render first, and only
        /// then is openDialog called. newDisabled blocks the button during the wait. On desktop a
        /// 1000 ms pause sits between the render and the open; Android and iOS open at once.
        /// </summary>
        public async void showStats()
        {
            newDisabled = true;

            CanRenderCharts = true;
            await InvokeAsync(() => StateHasChanged());

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            ChartDialog.openDialog();


            newDisabled = false;
            await InvokeAsync(() => StateHasChanged());

        }

        /// <summary>
        /// Same two-step open for the create dialog through CanRenderCreate, with a 1500 ms pause
        /// on desktop.
        /// </summary>
        public async Task newEntity()
        {
            newDisabled = true;

            CanRenderCreate = true;
            await InvokeAsync(() => StateHasChanged());

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1500);
            }

            CreateDialog.openDialog();


            newDisabled = false;
            await InvokeAsync(() => StateHasChanged());
        }

        public async void chartsDialogClosed(long refresht)
        {
        }


        /// <summary>
        /// Asks the server to extend the trial. A true reply is treated as a trial already
        /// extended: the extension offer is hidden and a message is shown. A false reply reloads
        /// the current page.
        /// </summary>
        public async Task extendTrial()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            await httpService.setToken();
            JsonSerializerOptions options = new ()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            bool canExtend = await _httpClient.GetFromJsonAsync<bool>("/extendTrial", options);
            if (canExtend)
            {
                showExtension = false;
                StateHasChanged();
                AlertDialogs.openDialog("Already Extended", "Looks like you have previously extended your trial. It's now time to subscribe and gain all the benefits.");

                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            else
            {
                // On Android and iOS the page is reopened through script in the same tab.
                // Elsewhere NavigateTo forces a full reload. In both cases the spinner is hidden
                // before leaving.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {

                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }

                    ScreenSizeJSInterop JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(uriHelper.Uri, "_self");

                }
                else
                {
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }

                    NavigationManager UriHelper = uriHelper;
                    UriHelper.NavigateTo(UriHelper.Uri, true);
                }

            }
        }

        /// <summary>
        /// Shows the spinner and brings the subscription dialog into the render. On desktop it
        /// waits 1000 ms, then opens it with an empty title. The spinner is hidden 300 ms after the
        /// open call.
        /// </summary>
        public async Task upgrade()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            canshowSub = true;
            await InvokeAsync(() => StateHasChanged());


            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            if (wrapSub != null)
                wrapSub.openDialog("", true, false);
            await Task.Delay(300);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

        }


        /// <summary>
        /// Called when the create dialog closes. A non-zero refresht is the id of the order just
        /// created, and 0 means nothing was created and nothing happens. The order is fetched,
        /// added at the top of the grid and opened in the editor with the useAI and useMulti
        /// choices passed on.
        /// </summary>
        public async void statusDialogClosed(long refresht, bool useAI, bool useMulti)
        {
            if (refresht != 0)
            {

                if (SpinnerObjDis != null)
                {
                    await SpinnerObjDis.ShowAsync();
                }
                EstimateSimplified est = new EstimateSimplified();

                await httpService.setToken();
                JsonSerializerOptions options = new ()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                // The reply is copied field by field into a new EstimateSimplified, and that new
                // object is inserted at the top of GridData, not the reply itself.
                EstimateSimplified retData = await _httpClient.GetFromJsonAsync<EstimateSimplified>("/GetOrder?orderID=" + refresht.ToString(), options);
                if (retData != null)
                {
                    est.OrderID = retData.OrderID;
                    est.UserDefinedID = retData.UserDefinedID;
                    est.OrderDate = retData.OrderDate;
                    est.CustomerName = retData.CustomerName;
                    est.FullBillingAddress = retData.FullBillingAddress;
                    est.FullDeliveryAddress = retData.FullDeliveryAddress;
                    est.VAT = retData.VAT;
                    est.Gross = retData.Gross;
                    est.NET = retData.NET;
                    est.Profit = retData.Profit;
                    est.TotalInvoiced = retData.TotalInvoiced;
                    est.ReadyForPosting = retData.ReadyForPosting;
                    est.PostedToERP = retData.PostedToERP;
                    est.ERPOrderNumber = retData.ERPOrderNumber;
                    est.OrderTypeID = retData.OrderTypeID;
                    est.OrderTypeName = retData.OrderTypeName;
                    est.groupByMonthYear = retData.groupByMonthYear;
                    est.CustomerDocNo = retData.CustomerDocNo;
                    est.OrderTakenBy = retData.OrderTakenBy;
                    est.RequestedDate = retData.RequestedDate;
                    est.DeliveryDate = retData.DeliveryDate;
                    est.InvoiceDate = retData.InvoiceDate;
                    est.BillingCity = retData.BillingCity;
                    est.BillingState = retData.BillingState;
                    est.BillingZipCode = retData.BillingZipCode;
                    est.LastUpdatedBy = retData.LastUpdatedBy;
                    est.UpdatedDate = retData.UpdatedDate;
                    est.CreatedBy = retData.CreatedBy;
                    est.SpareDate1 = retData.SpareDate1;
                    est.SpareDate2 = retData.SpareDate2;
                    est.SpareDatetime1 = retData.SpareDatetime1;
                    est.SpareDatetime2 = retData.SpareDatetime2;
                    est.SpareTime1 = retData.SpareTime1;
                    est.SpareTime2 = retData.SpareTime2;
                    est.SpareNum1 = retData.SpareNum1;
                    est.SpareNum2 = retData.SpareNum2;
                    est.SpareBool1 = retData.SpareBool1;
                    est.SpareBool2 = retData.SpareBool2;
                    est.SpareBool3 = retData.SpareBool3;
                    est.SpareBool4 = retData.SpareBool4;
                    est.SpareDropDown1 = retData.SpareDropDown1;
                    est.SpareDropDown2 = retData.SpareDropDown2;
                    est.SpareDropDown3 = retData.SpareDropDown3;
                    est.SpareDropDown4 = retData.SpareDropDown4;
                    est.SpareNum3 = retData.SpareNum3;
                    est.SpareNum4 = retData.SpareNum4;
                    est.Spare1 = retData.Spare1;
                    est.Spare2 = retData.Spare2;
                    est.Spare3 = retData.Spare3;
                    est.Spare4 = retData.Spare4;
                    est.Spare5 = retData.Spare5;
                    GridData.Insert(0, est);

                }

                StateHasChanged();
                // If the fetch returned null, no row was inserted and est still has its default
                // OrderID, which is what EditClicked then receives. CanRenderCreate is cleared
                // afterwards, taking the create dialog out of the render.
                await EditClicked(est.OrderID, true, 1, useAI, useMulti);
                CanRenderCreate = false;
                StateHasChanged();
                if (SpinnerObjDis != null)
                {
                    await SpinnerObjDis.HideAsync();
                }
            }
        }


        /// <summary>
        /// Each filter's options are reloaded, its stored value is removed from local storage and
        /// its field is cleared. This only re-renders; it does not run a new search.
        /// </summary>
        public async void clearFilters()
        {

            await setHierarchy();
            await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersEst", null);
            HierarchyVal = null;

            await setTypes();
            await localStorage.SetItemAsync<int?[]>("rowTypeFiltersEst", null);
            rowTypeVal = null;

            await setRegions();
            await localStorage.SetItemAsync<int?[]>("rowRegionFiltersEst", null);
            rowRegionVal = null;

            await setStages();
            await localStorage.SetItemAsync<int?[]>("rowStageFiltersEst", null);
            rowStageVal = null;

            await setLeadSources();
            await localStorage.SetItemAsync<int?[]>("rowLeadSourceFiltersEst", null);
            rowLeadSourceVal = null;

            await setLeadStatuses();
            await localStorage.SetItemAsync<int?[]>("rowLeadStatusFiltersEst", null);
            rowLeadStatusVal = null;

            await setPotentialStatuses();
            await localStorage.SetItemAsync<int?[]>("rowPotentialStatusFiltersEst", null);
            rowPotentialStatusVal = null;

            await setCustomerTypes();

            // The types end up as both 0 and 1, the no-filter state SearchCurrent expects. They
            // are saved under rowEstimateTypeFilters while rowTypeFiltersEst stays null.
            // rowCustomerTypesVal shares the same array.
            rowTypeVal = new int?[2] { 0, 1 };
            await localStorage.SetItemAsync<int?[]>("rowEstimateTypeFilters", rowTypeVal);
            rowCustomerTypesVal = rowTypeVal;

            // The stored dates are removed, while the in-memory range becomes four years either
            // side of now, so a later search still sends a bounded range.
            await localStorage.SetItemAsync<DateTime?>("searchEstListStartValue", null);
            StartValue = DateTime.Now.AddYears(-4);
            await localStorage.SetItemAsync<DateTime?>("searchEstListEndValue", null);
            EndValue = DateTime.Now.AddYears(4);

            await localStorage.SetItemAsync<string>("searchTextEst", null);
            searchText = "";

            searchName = searchText;
            arefiltersOn = false;

            StateHasChanged();
        }


        /// <summary>
        /// IsFiltered is set here and cleared by the next data bind. shouldClose is set before
        /// DDfilter.Toggle, so the panel is allowed to close, and any error from Toggle is ignored.
        /// The current quick view is then reloaded.
        /// </summary>
        public async void applyFilters()
        {

            IsFiltered = true;
            shouldClose = true;
            try
            {
                DDfilter.Toggle();
            }
            catch (Exception ex)
            {
            }


            StateHasChanged();
            string theUrl = await localStorage.GetItemAsync<string>("QuickViewEst");
            await quickViewUpdateAsync(Convert.ToInt32(theUrl));
        }

        /// <summary>
        /// Closes the filter panel the same way without reloading, so the edited filter values stay
        /// unapplied until applyFilters runs.
        /// </summary>
        public async void closeFilters()
        {

            shouldClose = true;

            try
            {
                DDfilter.Toggle();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A SubscriptionStatus of 0 opens the subscription dialog in place of the column chooser.
        /// Any other value opens the chooser at position 50, 100.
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
                await InvokeAsync(() => StateHasChanged());

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }
        }

        /// <summary>
        /// The grid spinner is shown around the Excel export and hidden once the export call
        /// returns.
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
        /// When Clicked is set, this one row selection is cancelled and the flag is cleared, so
        /// only the next selection after the flag is set gets blocked.
        /// </summary>
        private async void TriggerOpenB(RowSelectingEventArgs<EstimateSimplified> args)
        {
            if (Clicked)
            {
                args.Cancel = true;
                Clicked = false;
            }
        }

        /// <summary>
        /// After a row is selected, all currently selected records are read back from the grid into
        /// selectedConts, and the batch toolbar is shown.
        /// </summary>
        private async void RowSel(RowSelectEventArgs<EstimateSimplified> args)
        {
            if (args.Data != null)
            {

                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
                await showBatch();
            }
        }

        /// <summary>
        /// The batch toolbar is hidden only when the deselection leaves no selected row indexes.
        /// </summary>
        private async void RowDeSel(RowDeselectEventArgs<EstimateSimplified> args)
        {
            TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();

            if (TotalValue.Count() == 0)
            {
                await hideBatch();
            }
        }

    }
}
