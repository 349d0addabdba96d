/*
 * Runs the site list searches and handles the page's grid, filter panel and toolbar events.
 * SearchCurrent and SearchRecents each turn the current filter selections (user, regions, stages,
 * lead sources, lead statuses, potential statuses, customer types, hierarchy, date range and text)
 * into a setCustomerSearchData request and post it to /GetCustSiteSuppSimpleModelsMini. From the
 * reply they set entityData, totalCount, the pages list and GridData, and they raise arefiltersOn
 * when any filter is set. Created shows the grid spinner and sets InitialRender; DataBoundHandler
 * later clears that flag and IsFiltered, enables the buttons and hides the spinner. clearFilters
 * wipes the filter values and their local storage keys, applyFilters closes the filter dropdown
 * and reloads the saved quick view, and contactCreated puts a newly created record at the top of
 * the grid.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.ObjectModel;
using System.Drawing;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Accelist.FluentValidation.Blazor;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using IGrid = Syncfusion.Blazor.Grids.IGrid;
using Syncfusion.Blazor.Data;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.Global;

namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    public partial class SitesList
    {
       /* SEARCHING */

        public async void Created()
        {
            // The spinner shown here stays up until DataBoundHandler hides it after the grid
            // binds, and DataBoundHandler is also where InitialRender is reset.
            await mainDataGrid.ShowSpinnerAsync();
            try
            {
                InitialRender = true;
            }
            catch { }
            
        }
     
       

        /// <summary>
        /// Builds one search request from every filter field of the page and replaces the grid's
        /// rows with the reply. searchMode is passed through unchanged and pageNumber comes from
        /// currentPage, so the caller sets the page before calling. Each lookup list (_regions,
        /// _stages and so on) must already be loaded, because the selected ids are matched against
        /// them with FirstOrDefault; an id with no match adds a null entry to its list.
        /// </summary>
        private async System.Threading.Tasks.Task SearchCurrent(int searchMode)
        {
            // pages is emptied before any request is made and is refilled from the reply's count
            // at the end, so if a request throws it is left empty.
            pages = new List<int>() { };

            arefiltersOn = false;


            ProfileData rowUser = null;
            if (rowUserVal is not null)
            {

                // The user filter is checked before all the others, so a user id of 0 can clear
                // arefiltersOn only at this point; any later non-null filter still turns it back
                // on. For example, a user of 0 with one region selected ends with arefiltersOn
                // true.
                if (rowUserVal == 0) { arefiltersOn = false; } else { arefiltersOn = true; }



                // The token is set before this profile request and set again before the search
                // request below.
                await httpService.setToken();

                // Names are matched case-sensitively, and ReferenceHandler.Preserve writes and
                // reads $id/$ref metadata, so these options are used both to send the id and to
                // read the ProfileData back.
                var profileOptions = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The full ProfileData of the chosen user is fetched so that the object, not the
                // bare id, is sent in the search request as profile.
                rowUser = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), profileOptions))
                    .Content.ReadFromJsonAsync<ProfileData>(profileOptions);
            }
            var rowUsers = new List<mibetix.shared.ModelsCore.Regions>();
            if (rowRegionVal is not null)
            {
                arefiltersOn = true;
                foreach (var reg in rowRegionVal)
                {
                    // Each selected id is turned into the matching Regions object from _regions;
                    // rowUsers holds those objects and is sent as args.regions.
                    rowUsers.Add(_regions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
                }
            }

            // Stages, lead sources, lead statuses and potential statuses follow the same pattern
            // as regions: any non-null selection, even an empty array, sets arefiltersOn, and an
            // empty array then adds nothing to its list.
            var rowStageFilters = new List<Stage>();

            if (rowStageVal != null)
            {
                arefiltersOn = true;

                foreach (var reg in rowStageVal)
                {
                    rowStageFilters.Add(_stages.FirstOrDefault(x => x.StageID == Convert.ToInt32(reg)));
                }

            }


            var rowLeadSourceFilters = new List<LeadSource>();


            if (rowLeadSourceVal != null)
            {
                arefiltersOn = true;

                foreach (var reg in rowLeadSourceVal)
                {
                    rowLeadSourceFilters.Add(_leadsources.FirstOrDefault(x => x.LeadSourceID == Convert.ToInt32(reg)));
                }

            }


            var rowLeadStatusFilters = new List<LeadStatus>();
            if (rowLeadStatusVal != null)
            {
                arefiltersOn = true;

                foreach (var reg in rowLeadStatusVal)
                {
                    rowLeadStatusFilters.Add(_leadstatuses.FirstOrDefault(x => x.LeadStatusID == Convert.ToInt32(reg)));
                }
            }


            var rowPotentialStatusFilters = new List<PotentialStatus>();
            if (rowPotentialStatusVal != null)
            {
                arefiltersOn = true;

                foreach (var reg in rowPotentialStatusVal)
                {
                    rowPotentialStatusFilters.Add(_potentialstatuses.FirstOrDefault(x => x.PotentialStatusID == Convert.ToInt32(reg)));
                }
            }
            var rowCustomerTypeFilters = new List<mibetix.shared.ModelsEx.custTypeEnumStrings>();
            if (rowCustomerTypesVal is not null)
            {
                arefiltersOn = true;
                foreach (var reg in rowCustomerTypesVal)
                {
                    // Customer types are matched on a string ID, so each selected value is
                    // converted with ToString before the comparison, unlike the other filters,
                    // which compare integers.
                    rowCustomerTypeFilters.Add(_customertypes.FirstOrDefault(x => x.ID == reg.ToString()));
                }

            }


            HierarchyDefinitions hierarchyTop = null;
            if (HierarchyVal is not null)
            {

                // Only one hierarchy definition can be selected, and its object rather than its id
                // is sent as hd.
                hierarchyTop = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;

            }
            // Both customers and sites are requested, with no letter filter, no parent customer or
            // site, no groups and isRecents false. hasContractBool is sent as
            // isWithoutContractsFilter together with enableHasContract.
            var args = new setCustomerSearchData
            {

                searchText = searchText,

                hd = hierarchyTop,
                searchMode = searchMode,
                letterNumFilter = null,
                isCustomer = true,
                isSite = true,
                MaxResults = maxResults,

                isWithoutContractsFilter = hasContractBool,
                enableHasContract = enableHasContract,

                isGroupFilter = false,

                profile = rowUser,
                regions = rowUsers,
                stages = rowStageFilters,
                leadSources = rowLeadSourceFilters,
                leadStatus = rowLeadStatusFilters,
                potentialStatus = rowPotentialStatusFilters,
                custType = rowCustomerTypeFilters,

                lastUpdatedDateFrom = StartValue,
                lastUpdatedDateTo = EndValue,

                customerParentID = null,
                siteParentID = null,

                isRecents = false,
                groups = null,
                pageNumber = currentPage


            };

            await httpService.setToken();
            var searchOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The reply is read with the same case-sensitive, reference-preserving options. Its
            // pagen value becomes totalCount, which is divided by maxResults below to get the page
            // count.
            setCustomerMiniSearchDataRet retData = await (await _httpClient.PostAsJsonAsync("/GetCustSiteSuppSimpleModelsMini", @args, searchOptions))
                .Content.ReadFromJsonAsync<setCustomerMiniSearchDataRet>(searchOptions);

            // A missing customer list becomes an empty one, so the loop, the grid collection and
            // the page list below still run.
            if (retData.customers == null)
            {
                retData.customers = new List<MiniCustomerSearch>();
            }
            // Each of the four spare drop-down ids that is set is turned into its display text by
            // getDropDownName and stored in the matching SpareDropDownNv field. The calls are
            // awaited one after another, so each row can cost up to four sequential lookups.
            foreach (var rol in retData.customers)
            {
                if (rol.SpareDropDown1 is not null)
                    rol.SpareDropDown1v =( await getDropDownName((int)rol.SpareDropDown1));
      
                if (rol.SpareDropDown2 is not null)
                    rol.SpareDropDown2v = (await getDropDownName((int)rol.SpareDropDown2));

                if (rol.SpareDropDown3 is not null)
                    rol.SpareDropDown3v = (await getDropDownName((int)rol.SpareDropDown3));

                if (rol.SpareDropDown4 is not null)
                    rol.SpareDropDown4v = (await getDropDownName((int)rol.SpareDropDown4));

            }
            entityData = retData.customers;

            totalCount = retData.pagen;

            var pagenew = (totalCount / maxResults);
            // System.MidpointRounding.ToPositiveInfinity with zero decimals rounds any fractional part
            // upward, so a partly filled last page still gets its own page number.
            noPages = Math.Round(pagenew, 0, System.MidpointRounding.ToPositiveInfinity);
            // pages lists 1 to noPages for the pager: with noPages at 3 it holds 1, 2 and 3, and
            // with 0 it stays empty.
            for (var ii = 1; ii <= noPages; ii++)
            {
                pages.Add(ii);
            }

            // GridData is replaced by a new collection built from the reply rather than cleared
            // and refilled.
            GridData = new ObservableCollection<MiniCustomerSearch>(entityData);
        }


        /// <summary>
        /// Same filter building as SearchCurrent, but it always sends searchMode 1 with isRecents
        /// true. Like SearchCurrent, it rebuilds pages and replaces a null customer list before
        /// building the grid data.
        /// </summary>
        private async System.Threading.Tasks.Task SearchRecents()
        {
            pages = new List<int>() { };
            arefiltersOn = false;
            ProfileData rowUser = null;
            if (rowUserVal is not null)
            {

                // As in SearchCurrent, the user check comes first, so later filters can still set
                // arefiltersOn.
                if (rowUserVal == 0) { arefiltersOn = false; } else { arefiltersOn = true; }



                await httpService.setToken();

                var profileOptions = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                rowUser = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), profileOptions))
                    .Content.ReadFromJsonAsync<ProfileData>(profileOptions);
            }
            var rowUsers = new List<mibetix.shared.ModelsCore.Regions>();
            if (rowRegionVal is not null)
            {
                arefiltersOn = true;
                foreach (var reg in rowRegionVal)
                {
                    rowUsers.Add(_regions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
                }
            }

            var rowStageFilters = new List<Stage>();

            if (rowStageVal != null)
            {
                arefiltersOn = true;

                foreach (var reg in rowStageVal)
                {
                    rowStageFilters.Add(_stages.FirstOrDefault(x => x.StageID == Convert.ToInt32(reg)));
                }

            }


            var rowLeadSourceFilters = new List<LeadSource>();


            if (rowLeadSourceVal != null)
            {
                arefiltersOn = true;

                foreach (var reg in rowLeadSourceVal)
                {
                    rowLeadSourceFilters.Add(_leadsources.FirstOrDefault(x => x.LeadSourceID == Convert.ToInt32(reg)));
                }

            }


            var rowLeadStatusFilters = new List<LeadStatus>();
            if (rowLeadStatusVal != null)
            {
                arefiltersOn = true;

                foreach (var reg in rowLeadStatusVal)
                {
                    rowLeadStatusFilters.Add(_leadstatuses.FirstOrDefault(x => x.LeadStatusID == Convert.ToInt32(reg)));
                }
            }


            var rowPotentialStatusFilters = new List<PotentialStatus>();
            if (rowPotentialStatusVal != null)
            {
                arefiltersOn = true;

                foreach (var reg in rowPotentialStatusVal)
                {
                    rowPotentialStatusFilters.Add(_potentialstatuses.FirstOrDefault(x => x.PotentialStatusID == Convert.ToInt32(reg)));
                }
            }
            var rowCustomerTypeFilters = new List<mibetix.shared.ModelsEx.custTypeEnumStrings>();
            if (rowCustomerTypesVal is not null)
            {
                arefiltersOn = true;
                foreach (var reg in rowCustomerTypesVal)
                {
                    rowCustomerTypeFilters.Add(_customertypes.FirstOrDefault(x => x.ID == reg.ToString()));
                }

            }


            HierarchyDefinitions hierarchyTop = null;
            if (HierarchyVal is not null)
            {

                hierarchyTop = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;

            }
            var args = new setCustomerSearchData
            {

                searchText = searchText,

                hd = hierarchyTop,
                searchMode = 1,
                letterNumFilter = null,
                isCustomer = true,
                isSite = true,
                MaxResults = maxResults,
                isWithoutContractsFilter = hasContractBool,
                enableHasContract = enableHasContract,

                isGroupFilter = false,

                profile = rowUser,
                regions = rowUsers,
                stages = rowStageFilters,
                leadSources = rowLeadSourceFilters,
                leadStatus = rowLeadStatusFilters,
                potentialStatus = rowPotentialStatusFilters,
                custType = rowCustomerTypeFilters,

                lastUpdatedDateFrom = StartValue,
                lastUpdatedDateTo = EndValue,

                customerParentID = null,
                siteParentID = null,

                isRecents = true,
                groups = null,
                pageNumber = currentPage


            };

            await httpService.setToken();
            var searchOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            setCustomerMiniSearchDataRet retData = await (await _httpClient.PostAsJsonAsync("/GetCustSiteSuppSimpleModelsMini", @args, searchOptions))
                .Content.ReadFromJsonAsync<setCustomerMiniSearchDataRet>(searchOptions);

            // A reply without a customer list is replaced by an empty list, as in SearchCurrent.
            if (retData.customers == null)
            {
                retData.customers = new List<MiniCustomerSearch>();
            }
            // Unlike SearchCurrent, no getDropDownName lookups run here, so the SpareDropDownNv
            // display fields stay as the server sent them.
            entityData = retData.customers;

            totalCount = retData.pagen;

            var pagenew = (totalCount / maxResults);
            noPages = Math.Round(pagenew, 0, System.MidpointRounding.ToPositiveInfinity);
            for (var ii = 1; ii <= noPages; ii++)
            {
                pages.Add(ii);
            }

            GridData = new ObservableCollection<MiniCustomerSearch>(entityData);


        }


        public int pager { get; set; }



        /// <summary>
        /// Runs after the grid binds data. It sets up the column chooser dialog through JS interop,
        /// passing 20 for enterprise accounts and 10 otherwise, and ignores any interop error. It
        /// then clears InitialRender and IsFiltered, enables the buttons and hides the spinner that
        /// Created showed.
        /// </summary>
        private async void DataBoundHandler()
        {
            int maxwid = 10;
            if (_isEnterprise)
            {
                maxwid = 20;
            }
            else
            {
                maxwid = 10;
            }

            try
            {
                // A new interop helper is made on every bind, and the dialog is found by the grid
                // ID followed by _ccdlg.
                JSscreen = new(JsRuntime);
                await JSscreen.Columnchooser(maxwid, $"{mainDataGrid.ID}_ccdlg");
            }
            catch (Exception)
            {
            }

            if (InitialRender == true || IsFiltered == true)
            {
                
                InitialRender = false;
                IsFiltered = false;
            }
            // loaded makes the New button get enabled only on the first bind, while butdis is
            // cleared on every bind.
            if(!loaded)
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
        /// Hands off to initialHideBatch once the batch component has been created.
        /// </summary>
        public async void batchCreated()
        {
            await initialHideBatch();
        }

        // EVENTS *********

        public async void contactCreated(bool refresh2, Customers customer)
        {
            // Called after a record is created. Its CustomerID is used to fetch the list form of
            // that record, every field is copied into a new MiniCustomerSearch, and the row is
            // inserted at index 0 of GridData so it shows first without running the search again.
            // SpinnerObj stays shown for the whole fetch and is hidden at the end.
            MiniCustomerSearch cs = new MiniCustomerSearch();

            await SpinnerObj.ShowAsync();

            await httpService.setToken();

            {
                var currContact = await _httpClient.GetFromJsonAsync<MiniCustomerSearch>("/GetCustomerForListByIdMinis?id=" + customer.CustomerID.ToString(),
                  new JsonSerializerOptions()
                  {
                      PropertyNameCaseInsensitive = false,
                      ReferenceHandler = ReferenceHandler.Preserve,
                      MaxDepth = 128
                  });
                cs.CustomerID = currContact.CustomerID;
                cs.CustomerRef = currContact.CustomerRef;
                cs.Salutaion = currContact.Salutaion;
                cs.CustomerName = currContact.CustomerName;
                cs.ParentSite = currContact.ParentSite;
                cs.FirstName = currContact.FirstName;
                cs.SurName = currContact.SurName;
                cs.isPerson = currContact.isPerson;
                cs.CustomerNameFull = currContact.CustomerNameFull;
                cs.BillingPostalName = currContact.BillingPostalName;
                cs.BillingAddress1 = currContact.BillingAddress1;
                cs.BillingAddress2 = currContact.BillingAddress2;
                cs.BillingAddress3 = currContact.BillingAddress3;
                cs.BillingAddress4 = currContact.BillingAddress4;
                cs.BillingCity = currContact.BillingCity;
                cs.BillingState = currContact.BillingState;
                cs.BillingCountry = currContact.BillingCountry;
                cs.BillingZipCode = currContact.BillingZipCode;
                cs.BillingEmail = currContact.BillingEmail;
                cs.Phone = currContact.Phone;
                cs.Grouping = currContact.Grouping;
                cs.LastupdatedBy = currContact.LastupdatedBy;
                cs.CreatedBy = currContact.CreatedBy;
                cs.Potential = currContact.Potential;
                cs.Lead = currContact.Lead;
                cs.Account = currContact.Account;
                cs.Probability = currContact.Probability;
                cs.ExpectedRevenue = currContact.ExpectedRevenue;
                cs.UserName = currContact.UserName;
                cs.SalesPerson = currContact.SalesPerson;
                cs.OnHoldStatus = currContact.OnHoldStatus;
                cs.OnHold = currContact.OnHold;
                cs.CreditLimit = currContact.CreditLimit;
                cs.ExpectedContractRev = currContact.ExpectedContractRev;
                cs.ContractPeriod = currContact.ContractPeriod;
                cs.CurrentBalance = currContact.CurrentBalance;
                cs.ClosingDate = currContact.ClosingDate;
                cs.LastUpdated = currContact.LastUpdated;
                cs.DateAdded = currContact.DateAdded;
                // A null Region becomes an empty string, while every other field is copied as it
                // comes.
                cs.Region = currContact.Region != null ? currContact.Region : ""; ;
                cs.SpareDate1 = currContact.SpareDate1;
                cs.SpareDate2 = currContact.SpareDate2;
                cs.SpareDatetime1 = currContact.SpareDatetime1;
                cs.SpareDatetime2 = currContact.SpareDatetime2;
                cs.SpareTime1 = currContact.SpareTime1;
                cs.SpareTime2 = currContact.SpareTime2;
                cs.SpareNum1 = currContact.SpareNum1;
                cs.SpareNum2 = currContact.SpareNum2;
                cs.SpareBool1 = currContact.SpareBool1;
                cs.SpareBool2 = currContact.SpareBool2;
                cs.SpareBool3 = currContact.SpareBool3;
                cs.SpareBool4 = currContact.SpareBool4;
                cs.SpareDropDown1 = currContact.SpareDropDown1;
                cs.SpareDropDown2 = currContact.SpareDropDown2;
                cs.SpareDropDown3 = currContact.SpareDropDown3;
                cs.SpareDropDown4 = currContact.SpareDropDown4;
                cs.SpareNum3 = currContact.SpareNum3;
                cs.SpareNum4 = currContact.SpareNum4;
                cs.Spare1 = currContact.Spare1;
                cs.Spare2 = currContact.Spare2;
                cs.Spare3 = currContact.Spare3;
                cs.Spare4 = currContact.Spare4;
                cs.Spare5 = currContact.Spare5;
                cs.Spare6 = currContact.Spare6;




            }

            // Only GridData gets the new row; entityData, totalCount and pages keep the values
            // from the last search.
            GridData.Insert(0, cs);

            StateHasChanged();
            await SpinnerObj.HideAsync();
        }


        /// <summary>
        /// Only re-enables the buttons, and no render is requested here.
        /// </summary>
        public async void listBoxRender()
        {
            butdis = false;
        }

        /// <summary>
        /// Sets InitialRender, enables the buttons and hides SpinnerObj. On the first call it also
        /// sets loaded and enables the New button, the same first-time step DataBoundHandler makes,
        /// so whichever runs first does it and the other skips it.
        /// </summary>
        public async void listBoxCreated()
        {
            InitialRender = true;
            butdis = false;
            StateHasChanged();
            await SpinnerObj.HideAsync();
            if(!loaded)
            {
                loaded = true;
                newDisabled = false;
                butdis = false; StateHasChanged();
            }

        }

        public async void newEntity()
        {
            // The New button stays disabled while the create dialog is prepared. CanRenderCreate
            // is set and a render is requested before openDialog, and on platforms other than
            // Android and iOS a one-second wait comes between the two; CreateDialog must exist by
            // the time openDialog is called.
            newDisabled = true;
            CanRenderCreate = true;

            await InvokeAsync(StateHasChanged);
            if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
            {

                await System.Threading.Tasks.Task.Delay(1000);

            }
            CreateDialog.openDialog();
            newDisabled = false;
            await InvokeAsync(StateHasChanged);

        }
        public async void clearFilters()
        {

            // Each filter is reset the same way: its option list is reloaded by its set call, its
            // local storage key is overwritten with the default null, and the bound value is set
            // to null.
            await setUsers();
            await localStorage.SetItemAsync<int?>("rowUserFiltersSite", default);
            rowUserVal = null;
            await setHierarchy();
            await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersSite", default);
            HierarchyVal = null;
            await setRegions();
            await localStorage.SetItemAsync<int?[]>("rowRegionFiltersSite", default);
            rowRegionVal = null;
            await setStages();
            await localStorage.SetItemAsync<int?[]>("rowSiteStageFiltersSite", default);
            rowStageVal = null;
            await setLeadSources();
            await localStorage.SetItemAsync<int?[]>("rowSiteLeadSourceFiltersSite", default);
            rowLeadSourceVal = null;
            await setLeadStatuses();
            await localStorage.SetItemAsync<int?[]>("rowSiteLeadStatusFiltersSite", default);
            rowLeadStatusVal = null;
            await setPotentialStatuses();
            await localStorage.SetItemAsync<int?[]>("rowSitePotentialStatusFiltersSite", default);
            rowPotentialStatusVal = null;
            await setCustomerTypes();

            // rowSiteTypeFilters must match the key used when the customer type filter is saved,
            // since it does not follow the naming of the other keys.
            await localStorage.SetItemAsync<int?[]>("rowSiteTypeFilters", default);
            rowCustomerTypesVal = null;
            await localStorage.SetItemAsync<DateTime?>("searchSiteListStartValue", default);
            // The stored dates are cleared, but the bound dates are reset to a window running from
            // four years before to four years after the current time rather than to null.
            StartValue = DateTime.Now.AddYears(-4);
            await localStorage.SetItemAsync<DateTime?>("searchSiteListEndValue", default);
            EndValue = DateTime.Now.AddYears(4);

            await localStorage.SetItemAsync<string>("searchTextSite", default);
            searchText = "";

            searchName = searchText;

            // No search is started here, so the grid keeps its current rows.
            arefiltersOn = false;
            StateHasChanged();
        }

        public async void applyFilters()
        {
            // IsFiltered is cleared by DataBoundHandler after the next bind. The dropdown toggle
            // is wrapped so that a failure to close it does not stop the reload.
            IsFiltered = true;
            shouldClose = true;
            try
            {
                DDfilter.Toggle();

            }
            catch (Exception)
            {
            }
            StateHasChanged();
            // The saved quick view is reloaded with the new filters, and Convert.ToInt32 turns a
            // missing (null) stored value into 0.
            string tempSave = await localStorage.GetItemAsync<string>("QuickViewSite");
            await quickViewUpdateAsync(Convert.ToInt32(tempSave));
        }

        private async void wrapClose(bool args)
        {
            // Closing the subscription wrapper only hides it by clearing canshowSub and
            // re-rendering.
            canshowSub = false;
            StateHasChanged();
        }

        public async void closeFilters()
        {
            // Closes the filter dropdown without applying anything; unlike applyFilters, it sets
            // no IsFiltered flag and starts no reload.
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
        /// ************** GRID AND BUTTON ACTIONS ********************
        /// </summary>
        public async void columnSelection(ClickEventArgs args)
        {
            // With SubscriptionStatus 0 the column chooser is not opened. Instead, canshowSub
            // renders the subscription wrapper, and after the same one-second wait as newEntity on
            // platforms other than Android and iOS, its dialog opens with the message. Any other
            // status opens the chooser at position 50, 100 when the grid exists.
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
                if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
                {

                    await System.Threading.Tasks.Task.Delay(1000);

                }
                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }
        }
        public async void excelEx(ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                // The grid spinner is shown around the export, and both are skipped when the grid
                // reference is not set yet.
                await mainDataGrid.ShowSpinnerAsync();
                
                await mainDataGrid.ExcelExport();
                await mainDataGrid.HideSpinnerAsync();
            }
        }

        public async void printEx(ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                // Uses the same spinner steps as excelEx, here around printing.
                await mainDataGrid.ShowSpinnerAsync();
               await  mainDataGrid.Print();
                await mainDataGrid.HideSpinnerAsync();
            }
        }

        public async void searchBoxCreated()
        {
        }
    }
}
