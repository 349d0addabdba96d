/*
 * Builds supplier search requests from the filter selections on the page, posts them to the
 * server, and loads the returned rows into the grid. It also holds the grid, list box and
 * filter-panel event handlers of the supplier list. SearchCurrent and SearchRecents each turn the
 * selected filter IDs into objects from the preloaded lookup lists and fetch a profile when a user
 * filter is set. Each then posts a setCustomerSearchData to "/GetCustSiteSuppSimpleModelsMini" and
 * sets entityData, totalCount, noPages, pages and GridData from the reply. The grid and list box
 * callbacks reset InitialRender and IsFiltered, set the loaded and button flags, and hide spinners
 * once data is bound. clearFilters empties the filters and their local-storage keys, applyFilters
 * reruns the search through the stored quick view, and contactCreated puts a newly created record
 * at the top of the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Collections.Concurrent;

using System.Text.Json;
using System.Text.Json.Serialization;

using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;

using mibetix.Administration;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Global;

using Microsoft.AspNetCore.Http.Features;

using mibetix.MelbeVik.Pages.CRM;
using System.Threading.Tasks;

using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;

using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components.Forms;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    public partial class SuppliersList
    {
        /// <summary>
        /// Runs a search with every filter currently selected, passing searchMode to the server
        /// unchanged. arefiltersOn ends true if the user filter is non-zero or any other filter is
        /// non-null, and a non-null but empty selection still counts as active.
        /// </summary>
        private async Task SearchCurrent(int searchMode)
        {
            arefiltersOn = false;
            ProfileData profile = null;

            // The profile is fetched whenever a user value is set, including 0, but a 0 does not
            // mark the filters as active.
            if (rowUserVal != null)
            {
                if (rowUserVal != 0)
                {
                    arefiltersOn = true;
                }
                else
                {
                    arefiltersOn = false;
                }
                await httpService.setToken();
                // Property names are matched case-sensitively, and Preserve writes and reads
                // $id/$ref reference metadata, so request and response use the same reference
                // format.
                var profileOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The user ID is posted as a bare JSON integer, and Convert.ToInt32 unwraps the
                // nullable value.
                HttpResponseMessage messageDescFormat = await _httpClient.PostAsJsonAsync<int>("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), profileOptions);
                profile = await messageDescFormat.Content.ReadFromJsonAsync<ProfileData>(profileOptions);
            }

            List<Regions> _reg = new();
            if (rowRegionVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowRegionVal)
                {
                    // FirstOrDefault adds null when a selected ID has no match in _regions, so the
                    // list always has one entry per selected ID, and some entries may be null.
                    _reg.Add(_regions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
                }
            }

            List<Stage> _stag = new();
            if (rowStageVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowStageVal)
                {
                    // Stage IDs are resolved the same way, giving one entry per selected stage ID,
                    // with null where no stage matches.
                    _stag.Add(_stages.FirstOrDefault(x => x.StageID == Convert.ToInt32(reg)));
                }
            }

            List<LeadSource> _leads = new();
            if (rowLeadSourceVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowLeadSourceVal)
                {
                    // Lead sources, lead statuses and potential statuses below follow the same
                    // one-entry-per-ID pattern against their own preloaded lists.
                    _leads.Add(_leadsources.FirstOrDefault(x => x.LeadSourceID == Convert.ToInt32(reg)));
                }
            }

            List<LeadStatus> _leadSt = new();
            if (rowLeadStatusVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowLeadStatusVal)
                {
                    _leadSt.Add(_leadstatuses.FirstOrDefault(x => x.LeadStatusID == Convert.ToInt32(reg)));
                }
            }

            List<PotentialStatus> _potSt = new();
            if (rowPotentialStatusVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowPotentialStatusVal)
                {
                    _potSt.Add(_potentialstatuses.FirstOrDefault(x => x.PotentialStatusID == Convert.ToInt32(reg)));
                }
            }

            List<custTypeEnumStrings> _custT = new();
            if (rowCustomerTypesVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowCustomerTypesVal)
                {
                    // Customer type IDs are compared as strings, so each selected value is
                    // converted with ToString before the lookup.
                    _custT.Add(_customertypes.FirstOrDefault(x => x.ID == reg.ToString()));
                }
            }
            HierarchyDefinitions hd = null;
            if (HierarchyVal != null)
            {
                // If no definition has this ID, hd stays null, yet the filters are still marked as
                // active.
                hd = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }
            Groups grp = null;
            if (GroupVal != null)
            {
                // GroupVal is sent only by this method, and SearchRecents sends no group.
                grp = _groupDefs.FirstOrDefault(x => x.GroupID == GroupVal);
                arefiltersOn = true;
            }

            // The request sends whole filter objects rather than IDs, with no letter filter, no
            // parent IDs, and isCustomer and isSite both false. maxResults is used both as the
            // page size sent to the server and as the divisor for the page count below.
            var args = new setCustomerSearchData
            {
                searchText = searchText,
                hd = hd,
                searchMode = searchMode,
                letterNumFilter = null,
                isCustomer = false,
                isSite = false,
                MaxResults = maxResults,
                isWithoutContractsFilter = hasContractBool,
                enableHasContract = enableHasContract,
                isGroupFilter = false,
                profile = profile,
                regions = _reg,
                stages = _stag,
                leadSources = _leads,
                leadStatus = _leadSt,
                potentialStatus = _potSt,
                custType = _custT,

                customerParentID = null,
                siteParentID = null,
                groups = grp,

                lastUpdatedDateFrom = StartValue,
                lastUpdatedDateTo = EndValue,
                isRecents = false,
                pageNumber = currentPage

            };

            // The token is set again here whether or not the profile request above ran, so the
            // search request always follows a setToken call.
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage req = await _httpClient.PostAsJsonAsync<setCustomerSearchData>("/GetCustSiteSuppSimpleModelsMini", args, options);
            var retData = await req.Content.ReadFromJsonAsync<setCustomerMiniSearchDataRet>(options);

            // A null customers list is replaced by an empty one, so the drop-down loop and the
            // ObservableCollection below always get a list.
            if (retData.customers == null)
            {
                retData.customers = new List<MiniCustomerSearch>();
            }
            entityData = retData.customers;
            // The server's pagen value becomes totalCount, which sets how many page numbers are
            // produced.
            totalCount = retData.pagen;

            // totalCount is converted to decimal before the division, so the fraction is kept
            // when Math.Round runs; 45 results at 20 per page gives 3.
            decimal pages2 = totalCount / maxResults;
            // Rounding with ToPositiveInfinity rounds any fractional part up, so a last partial
            // page is counted.
            noPages = Math.Round(pages2, 0, System.MidpointRounding.ToPositiveInfinity);

            // Page numbers 1 to noPages are appended to pages, so noPages 3 adds 1, 2 and 3, and
            // noPages 0 adds nothing.
            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            // Each non-null spare drop-down ID on each row is turned into its display text with
            // getDropDownName, one awaited call at a time. This finishes before the grid
            // collection is rebuilt, and SearchRecents skips this step.
            foreach (MiniCustomerSearch obj in entityData)
            {
                if (obj.SpareDropDown1 != null)
                {
                    obj.SpareDropDown1v = await getDropDownName((int)obj.SpareDropDown1);
                }
                if (obj.SpareDropDown2 != null)
                {
                    obj.SpareDropDown2v = await getDropDownName((int)obj.SpareDropDown2);
                }
                if (obj.SpareDropDown3 != null)
                {
                    obj.SpareDropDown3v = await getDropDownName((int)obj.SpareDropDown3);
                }
                if (obj.SpareDropDown4 != null)
                {
                    obj.SpareDropDown4v = await getDropDownName((int)obj.SpareDropDown4);
                }
            }

            // GridData is replaced with a new collection holding the rows, and contactCreated
            // later inserts into whichever collection is current.
            GridData = new ObservableCollection<MiniCustomerSearch>(entityData);
        }

        /// <summary>
        /// Builds the same filters as SearchCurrent but always sends searchMode 1 with isRecents
        /// true. The group filter is left out, so GroupVal neither affects the request nor sets
        /// arefiltersOn.
        /// </summary>
        private async Task SearchRecents()
        {
            arefiltersOn = false;
            ProfileData profile = null;

            // The profile lookup and the active-filter rules match SearchCurrent: a user value of
            // 0 is still fetched but does not mark the filters as active.
            if (rowUserVal != null)
            {
                if (rowUserVal != 0)
                {
                    arefiltersOn = true;
                }
                else
                {
                    arefiltersOn = false;
                }

                await httpService.setToken();
                var profileOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                HttpResponseMessage messageDescFormat = await _httpClient.PostAsJsonAsync<int>("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), profileOptions);
                profile = await messageDescFormat.Content.ReadFromJsonAsync<ProfileData>(profileOptions);
            }

            List<Regions> _reg = new();
            if (rowRegionVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowRegionVal)
                {
                    // As in SearchCurrent, an unmatched region ID adds a null entry, keeping one
                    // entry per selected ID.
                    _reg.Add(_regions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
                }
            }
            List<Stage> _stag = new();
            if (rowStageVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowStageVal)
                {
                    _stag.Add(_stages.FirstOrDefault(x => x.StageID == Convert.ToInt32(reg)));
                }
            }

            List<LeadSource> _leads = new();
            if (rowLeadSourceVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowLeadSourceVal)
                {
                    _leads.Add(_leadsources.FirstOrDefault(x => x.LeadSourceID == Convert.ToInt32(reg)));
                }
            }

            List<LeadStatus> _leadSt = new();
            if (rowLeadStatusVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowLeadStatusVal)
                {
                    _leadSt.Add(_leadstatuses.FirstOrDefault(x => x.LeadStatusID == Convert.ToInt32(reg)));
                }
            }

            List<PotentialStatus> _potSt = new();
            if (rowPotentialStatusVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowPotentialStatusVal)
                {
                    _potSt.Add(_potentialstatuses.FirstOrDefault(x => x.PotentialStatusID == Convert.ToInt32(reg)));
                }
            }

            List<custTypeEnumStrings> _custT = new();
            if (rowCustomerTypesVal != null)
            {
                arefiltersOn = true;
                foreach (var reg in rowCustomerTypesVal)
                {
                    // Customer type IDs are again compared as strings.
                    _custT.Add(_customertypes.FirstOrDefault(x => x.ID == reg.ToString()));
                }
            }
            HierarchyDefinitions hd = null;
            if (HierarchyVal != null)
            {
                hd = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }

            // Apart from searchMode, isRecents and the null groups, the request matches the one
            // SearchCurrent sends, including the date range and currentPage.
            var args = new setCustomerSearchData
            {
                searchText = searchText,
                hd = hd,
                searchMode = 1,
                letterNumFilter = null,
                isCustomer = false,
                isSite = false,
                MaxResults = maxResults,
                isWithoutContractsFilter = hasContractBool,
                enableHasContract = enableHasContract,
                isGroupFilter = false,
                profile = profile,
                regions = _reg,
                stages = _stag,
                leadSources = _leads,
                leadStatus = _leadSt,
                potentialStatus = _potSt,
                custType = _custT,

                customerParentID = null,
                siteParentID = null,
                groups = null,

                lastUpdatedDateFrom = StartValue,
                lastUpdatedDateTo = EndValue,
                isRecents = true,
                pageNumber = currentPage

            };
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage req = await _httpClient.PostAsJsonAsync<setCustomerSearchData>("/GetCustSiteSuppSimpleModelsMini", args, options);
            var returndata = await req.Content.ReadFromJsonAsync<setCustomerMiniSearchDataRet>(options);

            // A null customers list becomes an empty list, the same rule SearchCurrent applies
            // with an explicit check.
            entityData = returndata.customers ?? new List<MiniCustomerSearch>();
            totalCount = returndata.pagen;

            // totalCount is converted to decimal before the division, so 45 results at 20 per
            // page gives 3 pages.
            decimal pages2 = totalCount / maxResults;
            // ToPositiveInfinity rounds any fractional page count up, so a partly filled last page
            // gets its own page number.
            noPages = Math.Round(pages2, 0, System.MidpointRounding.ToPositiveInfinity);

            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            // Rows go to the grid with their spare drop-down IDs unresolved, since this method
            // does not call getDropDownName.
            GridData = new ObservableCollection<MiniCustomerSearch>(entityData);
        }

        /// <summary>
        /// Grid Created callback: shows the grid spinner and sets InitialRender, which
        /// DataBoundHandler later clears when the first data binding completes. As an async void
        /// method it cannot be awaited by its caller.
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
        /// Runs initialHideBatch once the batch component has been created.
        /// </summary>
        public async void batchCreated()
        {

            await initialHideBatch();
        }

        /// <summary>
        /// Runs after the grid binds data. It configures the column chooser, clears the
        /// first-render and filtered flags, enables the buttons, and hides the grid spinner last.
        /// </summary>
        private async void DataBoundHandler()
        {

            // The column chooser limit is 20 for enterprise companies and 10 otherwise.
            int c = 10;
            if (_isEnterprise == true)
            {
                c = 20;
            }
            else
            {
                c = 10;

            }

            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                // The column chooser dialog is found by the grid's ID plus "_ccdlg". Any exception
                // from the JS call is ignored, so the flags below are still updated and the
                // spinner still hidden.
                await JSscreen.Columnchooser(c, mainDataGrid.ID + "_ccdlg");
            }
            catch (Exception ex)
            {

            }
            // Both flags are cleared together, so the next data binding is treated as an ordinary
            // refresh.
            if (InitialRender || IsFiltered == true)
            {
                InitialRender = false;
                IsFiltered = false;
            }

            // Runs once, on the first binding, and enables the New button.
            if (loaded == false)
            {
                loaded = true;

                loaded = true;
                newDisabled = false;
            }

            butdis = false;
            hasRendered = true;
            StateHasChanged();
            // The spinner is hidden only after the re-render has been requested, so it covers the
            // whole update.
            await mainDataGrid.HideSpinnerAsync();
        }

        public int pager { get; set; }

        public async void listBoxRender()
        {
            butdis = false;


        }
        /// <summary>
        /// List box Created callback: marks the first render, re-enables the buttons, and hides the
        /// page spinner. On the first call it also sets loaded and enables the New button.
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
        /// Disables the New button and sets CanRenderCreate, then re-renders before calling
        /// CreateDialog.openDialog. On platforms other than Android and iOS there is a further 1000
        /// ms wait first, and the button is enabled again once the dialog has been asked to open.
        /// </summary>
        public async void newEntity()
        {
            newDisabled = true;
            CanRenderCreate = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            CreateDialog.openDialog();
            newDisabled = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Callback after a record is created: fetches its list form by customer.CustomerID and
        /// copies the fields into a new row. The row is inserted at the top of the grid between
        /// showing and hiding the page spinner.
        /// </summary>
        public async void contactCreated(bool refresh2, Customers customer)
        {
            MiniCustomerSearch custObj = new();

            await SpinnerObj.ShowAsync();
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The ID is appended straight to the query string, and the response is read with the
            // same Preserve options as the searches.
            MiniCustomerSearch minCust = await _httpClient.GetFromJsonAsync<MiniCustomerSearch>("/GetCustomerForListByIdMinis?id=" + customer.CustomerID.ToString(), options);

            custObj.CustomerID = minCust.CustomerID;
            custObj.CustomerRef = minCust.CustomerRef;
            custObj.Salutaion = minCust.Salutaion;
            custObj.CustomerName = minCust.CustomerName;
            custObj.FirstName = minCust.FirstName;
            custObj.SurName = minCust.SurName;
            custObj.isPerson = minCust.isPerson;
            custObj.CustomerNameFull = minCust.CustomerNameFull;
            custObj.BillingPostalName = minCust.BillingPostalName;
            custObj.BillingAddress1 = minCust.BillingAddress1;
            custObj.BillingAddress2 = minCust.BillingAddress2;
            custObj.BillingAddress3 = minCust.BillingAddress3;
            custObj.BillingAddress4 = minCust.BillingAddress4;
            custObj.BillingCity = minCust.BillingCity;
            custObj.BillingState = minCust.BillingState;
            custObj.BillingCountry = minCust.BillingCountry;
            custObj.BillingZipCode = minCust.BillingZipCode;
            custObj.BillingEmail = minCust.BillingEmail;
            custObj.Phone = minCust.Phone;
            custObj.Grouping = minCust.Grouping;
            custObj.LastupdatedBy = minCust.LastupdatedBy;
            custObj.CreatedBy = minCust.CreatedBy;
            custObj.Potential = minCust.Potential;
            custObj.Lead = minCust.Lead;
            custObj.Account = minCust.Account;
            custObj.Probability = minCust.Probability;
            custObj.ExpectedRevenue = minCust.ExpectedRevenue;
            custObj.UserName = minCust.UserName;
            custObj.SalesPerson = minCust.SalesPerson;
            custObj.OnHoldStatus = minCust.OnHoldStatus;
            custObj.OnHold = minCust.OnHold;
            custObj.CreditLimit = minCust.CreditLimit;
            custObj.ExpectedContractRev = minCust.ExpectedContractRev;
            custObj.ContractPeriod = minCust.ContractPeriod;
            custObj.CurrentBalance = minCust.CurrentBalance;
            custObj.ClosingDate = minCust.ClosingDate;
            custObj.LastUpdated = minCust.LastUpdated;
            custObj.DateAdded = minCust.DateAdded;
            // A null Region becomes an empty string, and every other field is copied as it is.
            custObj.Region = minCust.Region != null ? minCust.Region : "";
            custObj.SpareDate1 = minCust.SpareDate1;
            custObj.SpareDate2 = minCust.SpareDate2;
            custObj.SpareDatetime1 = minCust.SpareDatetime1;
            custObj.SpareDatetime2 = minCust.SpareDatetime2;
            custObj.SpareTime1 = minCust.SpareTime1;
            custObj.SpareTime2 = minCust.SpareTime2;
            custObj.SpareNum1 = minCust.SpareNum1;
            custObj.SpareNum2 = minCust.SpareNum2;

            custObj.SpareBool1 = minCust.SpareBool1;
            custObj.SpareBool2 = minCust.SpareBool2;
            custObj.SpareBool3 = minCust.SpareBool3;
            custObj.SpareBool4 = minCust.SpareBool4;
            // Only the raw spare drop-down IDs are copied; their display texts are not looked up
            // here, unlike in SearchCurrent.
            custObj.SpareDropDown1 = minCust.SpareDropDown1;
            custObj.SpareDropDown2 = minCust.SpareDropDown2;
            custObj.SpareDropDown3 = minCust.SpareDropDown3;
            custObj.SpareDropDown4 = minCust.SpareDropDown4;
            custObj.SpareNum3 = minCust.SpareNum3;
            custObj.SpareNum4 = minCust.SpareNum4;

            custObj.Spare1 = minCust.Spare1;
            custObj.Spare2 = minCust.Spare2;
            custObj.Spare3 = minCust.Spare3;
            custObj.Spare4 = minCust.Spare4;
            custObj.Spare5 = minCust.Spare5;
            custObj.Spare6 = minCust.Spare6;

            // Inserting at index 0 puts the new record first. GridData must already hold a
            // collection, so a search has to have run beforehand.
            GridData.Insert(0, custObj);
            StateHasChanged();

            await SpinnerObj.HideAsync();
        }

        //Clear filters
        public async void clearFilters()
        {
            // Each filter is handled in the same order: reload its options, set its local-storage
            // key to null, then clear the field. Nothing is searched again here; only a re-render
            // is requested at the end.
            await setUsers();
            await localStorage.SetItemAsync<int?>("rowUserFiltersSup", null);
            rowUserVal = null;

            await setHierarchy();
            await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersSup", null);
            HierarchyVal = null;

            await setGroups();
            await localStorage.SetItemAsync<int?>("rowGroupsSup", null);
            GroupVal = null;

            await setRegions();
            await localStorage.SetItemAsync<int?[]>("rowRegionFiltersSup", null);
            rowRegionVal = null;

            await setStages();
            await localStorage.SetItemAsync<int?[]>("rowStageFiltersSup", null);
            rowStageVal = null;

            await setLeadSources();
            await localStorage.SetItemAsync<int?[]>("rowLeadSourceFiltersSup", null);
            rowLeadSourceVal = null;

            await setLeadStatuses();
            await localStorage.SetItemAsync<int?[]>("rowLeadStatusFiltersSup", null);
            rowLeadStatusVal = null;

            await setPotentialStatuses();
            await localStorage.SetItemAsync<int?[]>("rowPotentialStatusFiltersSup", null);
            rowPotentialStatusVal = null;

            await setCustomerTypes();
            // The customer type selection is stored under "rowSupplierTypeFilters", so this is the
            // key that is cleared.
            await localStorage.SetItemAsync<int?[]>("rowSupplierTypeFilters", null);
            rowCustomerTypesVal = null;

            await localStorage.SetItemAsync<DateTime?>("searchSupListStartValue", null);
            // The dates are not nulled but reset to a window from four years before now to four
            // years after.
            StartValue = DateTime.Now.AddYears(-4);

            await localStorage.SetItemAsync<DateTime?>("searchSupListEndValue", null);
            EndValue = DateTime.Now.AddYears(4);

            await localStorage.SetItemAsync<string>("searchTextSup", null);
            searchText = "";
            // searchName is kept in step with the cleared searchText.
            searchName = searchText;

            arefiltersOn = false;
            StateHasChanged();
        }

        /// <summary>
        /// Marks the next data binding as filtered, asks the filter dropdown to close, and reruns
        /// the search through quickViewUpdateAsync. The quick view is read from local storage; a
        /// missing key gives null, which Convert.ToInt32 turns into 0.
        /// </summary>
        public async void applyFilters()
        {
            IsFiltered = true;
            // shouldClose is set before Toggle so the dropdown is allowed to close, and any
            // exception from Toggle is ignored.
            shouldClose = true;

            try
            {
                DDfilter.Toggle();
            }
            catch (Exception)
            {

            }

            StateHasChanged();

            string quickView = await localStorage.GetItemAsync<string>("QuickViewSup");
            await quickViewUpdateAsync(Convert.ToInt32(quickView));
        }
        /// <summary>
        /// Hides the subscription dialog by clearing canshowSub and re-rendering; args is not read.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }

        /// <summary>
        /// Closes the filter dropdown the same way as applyFilters, but sets no filtered flag and
        /// runs no search.
        /// </summary>
        public async void closeFilters()
        {
            shouldClose = true;

            try
            {
                DDfilter.Toggle();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens the grid's column chooser at offset (50, 100) only when SubscriptionStatus is
        /// non-zero and the grid exists. When SubscriptionStatus is 0 it shows the subscription
        /// dialog instead.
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
                // canshowSub is set and rendered before wrapSub.openDialog is called. As in
                // newEntity, there is a further 1000 ms wait except on Android and iOS.
                canshowSub = true;

                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }
        }
    }
}
