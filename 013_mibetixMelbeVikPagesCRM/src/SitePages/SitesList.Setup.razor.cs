/*
 * Sets up the site list page: on its first render it loads company, permission, label and column
 * settings from the server and restores the user's saved filters from local storage before the
 * list is filled. Each request is preceded by an awaited httpService.setToken, and the steps run
 * in a fixed order: an option list is loaded before its saved selection is read back, and the
 * quick view loads last. Column visibility moves between a settings object and same-named page
 * properties by reflection. After an infinite-scroll action, the grid's visible columns are
 * written back into that object and sent to the server.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.VisualBasic;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.shared;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Json;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Security.Policy;
using mibetix.shared.ModelsEx;
using System.Security.Claims;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using System.Data;
using System.Windows;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using System.Threading;
using System.Reflection;
using System.Collections.ObjectModel;

#pragma warning disable CS8601 // Possible null reference assignment.
#pragma warning disable CS8618 // Non-nullable field "mainDataGrid" must contain a non-null value when exiting constructor. Consider adding the 'required' modifier or declaring as nullable.
#pragma warning disable CS8618 // Non-nullable field "parentSelect" must contain a non-null value when exiting constructor. Consider adding the 'required' modifier or declaring as nullable.
namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    public partial class SitesList
    {

        #region loads_initializers

        // The serializer settings of the page's own requests: the back end writes and reads $id/$ref references.
        private readonly JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

        /// <summary>
        /// Runs the whole setup once, on the first render, where JS interop calls such as the
        /// window size and local storage can be made.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                // Creates a .NET reference to this component that JavaScript code can call back
                // into.
                ObjectReference = DotNetObjectReference.Create(this);
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                // The window size is read once here; the width later decides whether the row count
                // and the filters are restored from storage.
                WindowDimensions windowSize = await JSscreen.getWindowSize();
                windowHeight = windowSize.Height;
                windowWidth = windowSize.Width;
                await localStorage.SetItemAsStringAsync("LastUserModule", "/CRM/SitePages/SitesList");

                // httpService.setToken is awaited before each request or group of requests in this
                // file; keep that pairing when adding calls.
                await httpService.setToken();
                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>($"/GetIsEnterprise", options);

                // The hierarchy flag is requested only for enterprise companies; otherwise
                // _isHierarchy keeps its existing value.
                if (_isEnterprise)
                {
                    await httpService.setToken();
                    _isHierarchy = await _httpClient.GetFromJsonAsync<bool>($"/GetIsHierarchy", options);
                }

                // Cached permissions are kept under the key "perms" and compared below with the
                // server's last update time.
                PermissionsMini? perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

                await httpService.setToken();
                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options);

                await httpService.setToken();

                DateTime? lastUpdate = await _httpClient.GetFromJsonAsync<DateTime?>($"/GetLastUpdate", options);

                // With no cached copy, or a LastUpdated that differs from the server's value,
                // fresh permissions are fetched and cached. Otherwise the cached copy is posted
                // back to the server.
                if (perms == null || perms.LastUpdated != lastUpdate)
                {
                    await httpService.setToken();
                    PermissionsMini? newPerms = await _httpClient.GetFromJsonAsync<PermissionsMini>($"/getInitialPermissions", options);
                    await localStorage.SetItemAsync<PermissionsMini>("perms", newPerms);
                }
                else
                {
                    await httpService.setToken();
                    bool newValue = await (await _httpClient.PostAsJsonAsync<PermissionsMini>($"/setInitialPermissions", perms, options)).Content.ReadFromJsonAsync<bool>(options);
                }

                await httpService.setToken();
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>($"/GetLayouts?panelID=3", options);

                // This block runs only while CanRender is false, and CanRender is set true only
                // after the quick view has loaded below.
                if (!CanRender)
                {
                    // On Android and iOS the column visibility settings are neither fetched here
                    // nor applied at the getColumnVisInit call below.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await httpService.setToken();
                        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_SiteList>("/GetProfileColumnsVisibilitySite", options);

                    }

                    await httpService.setToken();
                    renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>($"/GetRenameFieldsForModule?ID=" + modName, options);

                    // The public property names of MiniCustomerSearch are collected once and serve
                    // as the field list for both the visibility lookup and the label lookup.
                    PropertyInfo[] myPropertyInfo = typeof(MiniCustomerSearch).GetProperties();
                    List<string> propertiesToPass = new List<string>();
                    foreach (var p in myPropertyInfo)
                    {
                        propertiesToPass.Add(p.Name);
                    }

                    // Fills allRenameFieldsVis, which GetRenamedFieldVis reads for each column.
                    await GetRenamedFieldsVis(false, typeof(MiniCustomerSearch), renameFields, propertiesToPass);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        // Copies the settings fetched above onto this page's properties, so it
                        // must come after that request.
                        await getColumnVisInit();
                    }

                    await httpService.setToken();
                    profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", options);

                    // Regional vocabulary is requested only when the company has a country;
                    // otherwise regionalVocab keeps its existing value and is passed as is to
                    // GetRenamedFields.
                    if (company.countryID != null)
                    {
                        await httpService.setToken();
                        regionalVocab = await (await _httpClient.PostAsJsonAsync<long>($"/GetRegionalVocabsByID", (long)company.countryID, options)).Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
                    }

                    await loadActionList();
                    await loadBatchList();
                    // Fills allRenameFields, which GetRenamedField reads for each label.
                    await GetRenamedFields("", typeof(MiniCustomerSearch), regionalVocab, renameFields, propertiesToPass);
                }

                if (_isEnterprise)
                {
                    await setHierarchy();

                    // A hierarchy choice saved by onRowFilterHierarchyChange is restored after the
                    // hierarchy options are set up.
                    int? HierarchyValCheck = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersSite");

                    if (HierarchyValCheck != null)
                    {
                        HierarchyVal = Convert.ToInt32(HierarchyValCheck);
                        arefiltersOn = true;
                    }


                }

                // A stored literal string "null" counts as no value. Without a value the quick
                // view defaults to "0", the ID of the "All Sites" entry built in
                // loadQuickItemList.
                string? quickViewHasItem = await localStorage.GetItemAsync<string>("QuickViewSite");
                if (quickViewHasItem == "null")
                {
                    quickViewHasItem = null;
                }
                if (quickViewHasItem != null)
                {
                    QuickViewVal = quickViewHasItem;
                }
                else
                {
                    QuickViewVal = "0";
                }

                var rowHasItem = await localStorage.GetItemAsync<string>("rowFilterSite");
                // Only on non-mobile screens wider than 767 pixels is the row count taken from
                // storage. For example, a stored "25" gives maxResults 25, and an empty store
                // writes and uses "10". Everywhere else it is fixed at 8. A stored value that is
                // not a whole number makes Convert.ToInt32 throw.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    if (rowHasItem == "null")
                    {
                        rowHasItem = null;
                    }
                    if (rowHasItem != null)
                    {
                        rowVal = rowHasItem;
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {
                        rowVal = "10";
                        await localStorage.SetItemAsync<string>("rowFilterSite", rowVal);
                        maxResults = Convert.ToInt32(rowVal);
                    }
                }

                else
                {
                    maxResults = 8;
                }


                // arefiltersOn is set again from the filters restored below: any saved selection
                // that is found sets it true.
                arefiltersOn = false;
                // Each filter first loads its option list and then restores its saved selection.
                // The keys are rowUserFiltersSite, rowRegionFiltersSite, rowSiteStageFiltersSite,
                // rowSiteLeadSourceFiltersSite, rowSiteLeadStatusFiltersSite,
                // rowSitePotentialStatusFiltersSite and rowSiteTypeFilters. This runs only on the
                // same wide, non-mobile screens.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    await setUsers();

                    var rowUserHasItems = await localStorage.GetItemAsync<int?>("rowUserFiltersSite");
                    if (rowUserHasItems != null)
                    {
                        rowUserVal = rowUserHasItems;
                        arefiltersOn = true;
                    }

                    await setRegions();
                    var rowRegionHasItems = await localStorage.GetItemAsync<int?[]>("rowRegionFiltersSite");
                    if (rowRegionHasItems != null)
                    {
                        rowRegionVal = rowRegionHasItems;
                        arefiltersOn = true;
                    }

                    await setStages();
                    var rowStageHasItems = await localStorage.GetItemAsync<int?[]>("rowSiteStageFiltersSite");
                    if (rowStageHasItems != null)
                    {
                        rowStageVal = rowStageHasItems;
                        arefiltersOn = true;
                    }

                    await setLeadSources();
                    var rowLeadSourceHasItems = await localStorage.GetItemAsync<int?[]>("rowSiteLeadSourceFiltersSite");
                    if (rowLeadSourceHasItems != null)
                    {
                        rowLeadSourceVal = rowLeadSourceHasItems;
                        arefiltersOn = true;
                    }

                    await setLeadStatuses();
                    var rowLeadStatusHasItems = await localStorage.GetItemAsync<int?[]>("rowSiteLeadStatusFiltersSite");
                    if (rowLeadStatusHasItems != null)
                    {
                        rowLeadStatusVal = rowLeadStatusHasItems;
                        arefiltersOn = true;
                    }

                    await setPotentialStatuses();
                    var rowLeadPotentialStatusHasItems = await localStorage.GetItemAsync<int?[]>("rowSitePotentialStatusFiltersSite");
                    if (rowLeadPotentialStatusHasItems != null)
                    {
                        rowPotentialStatusVal = rowLeadPotentialStatusHasItems;
                        arefiltersOn = true;
                    }



                    await setCustomerTypes();
                    var rowCustomerTypesHasItems = await localStorage.GetItemAsync<int?[]>("rowSiteTypeFilters");
                    if (rowCustomerTypesHasItems != null)
                    {
                        rowCustomerTypesVal = rowCustomerTypesHasItems;
                        arefiltersOn = true;
                    }
                }

                // A saved start date earlier than 1754-01-01 or later than 9998-12-30, or a
                // missing one, becomes four years before now. For example, a stored 0001-01-01 is
                // replaced.
                DateTime? currentStart = await localStorage.GetItemAsync<DateTime?>("searchSiteListStartValue");
                if (currentStart != null)
                {
                    StartValue = currentStart;
                    if (StartValue < new DateTime(1754, 1, 1))
                    {
                        StartValue = DateTime.Now.AddYears(-4);
                    }
                    if (StartValue > new DateTime(9998, 12, 30))
                    {
                        StartValue = DateTime.Now.AddYears(-4);
                    }
                }
                else
                {
                    StartValue = DateTime.Now.AddYears(-4);
                }

                // The end date follows the same range rule, but it falls back to four years after
                // now.
                DateTime? currentEnd = await localStorage.GetItemAsync<DateTime?>("searchSiteListEndValue");
                if (currentEnd != null)
                {
                    EndValue = currentEnd;
                    if (EndValue < new DateTime(1754, 1, 1))
                    {
                        EndValue = DateTime.Now.AddYears(4);
                    }
                    if (EndValue > new DateTime(9998, 12, 30))
                    {
                        EndValue = DateTime.Now.AddYears(4);
                    }

                }
                else
                {
                    EndValue = DateTime.Now.AddYears(4);
                }

                // A missing search text or the literal string "null" becomes an empty string,
                // which is copied into searchName as well.
                string? searchTextHasItem = await localStorage.GetItemAsync<string>("searchTextSite");
                searchText = searchTextHasItem;
                if (searchText == "null")
                {
                    searchText = null;
                }

                if (searchText == null)
                {
                    searchText = "";
                }
                searchName = searchText;

             

                // TimeSpan.Days truncates, so 23 hours left on the trial gives 0 and counts as
                // ended. An ended trial with SubscriptionStatus 0 and isSub not true gets an empty
                // grid, and CanRender stays false. When isSub is true in this branch, neither the
                // empty grid nor the quick view is set.
                if ((company.TrialEndDate - DateTime.Now).Days < 1 && company.SubscriptionStatus == 0)
                {
                    if (company.isSub != true)
                    {
                        GridData = new ObservableCollection<MiniCustomerSearch>();

                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }

                }
                else
                {
                    // Loads the list for the restored quick view ID before the page is marked
                    // renderable.
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    CanRender = true;
                }
                // Field changes made in OnAfterRenderAsync do not trigger a render by themselves,
                // so the page is re-rendered explicitly.
                StateHasChanged();
            }

        }
        
        protected async override void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Stores the hierarchy choice under rowUserHierarchyFiltersSite, which the first-render
        /// setup reads back.
        /// </summary>
        private async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, HierarchyDefinitions> args)
        {
            await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersSite", args.Value);
        }

        /// <summary>
        /// A cached entry from GetRenamedFieldsVis whose isUpdated is true decides the result.
        /// Otherwise the caller's default is returned. For example, an entry for "Phone" with
        /// isUpdated true and value false returns false even when value is true.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            var foundRet = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
            if (foundRet != null && foundRet.isUpdated == true)
            {
                return foundRet.value;
            }
         
            if (value == true)
            {
                return true;
            }
            else
            {
                return false;
            }



        }

        /// <summary>
        /// A cached entry whose newValue is true wins. Otherwise each MergeName in valueF is
        /// replaced by its MergeValue and the braces are stripped. For example, "Site {Region}"
        /// with "{Region}" mapped to "County" gives "Site County", and with no mapping it gives
        /// "Site Region". regionalVocab is enumerated directly, so it must not be null here.
        /// </summary>
        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            var foundRet = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
            if (foundRet != null && foundRet.newValue == true)
            {
                return foundRet.value;
            }

            foreach (var item in regionalVocab)
            {
                var mergeName = item.MergeName;
                var mergeValue = item.MergeValue;
                valueF = valueF.Replace(mergeName, mergeValue);
            }

            // Braces are removed only when both kinds appear somewhere in the text; "{Region" is
            // returned unchanged.
            if (valueF.Contains('{') && valueF.Contains('}'))
            {
                valueF = valueF.Replace("{", "").Replace("}", "");
            }

            return valueF;
        }


        /// <summary>
        /// Sends the labels, vocabulary and field names to the server and replaces allRenameFields
        /// with the list it returns.
        /// </summary>
        public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
        {
            // Clearing first means GetRenamedField falls back to local vocabulary substitution
            // until the response arrives.
            allRenameFields.Clear();
            await httpService.setToken();

            renameFieldsDatas renIn = new renameFieldsDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldNames,
                typeName = _type.Name
            };
            List<renameFieldsDatasRet> newret = await (await _httpClient.PostAsJsonAsync<renameFieldsDatas>($"/GetRenamedFieldsNA", renIn, options)).Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(options);
            allRenameFields = newret;
            return true;
        }

        /// <summary>
        /// Works like GetRenamedFields for visibility: the server's answer replaces
        /// allRenameFieldsVis, which GetRenamedFieldVis reads.
        /// </summary>
        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {
            allRenameFieldsVis.Clear();
            await httpService.setToken();

            renameFieldsData renIn = new renameFieldsData
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldNames,
                typeName = _type.Name
            };
            List<renameFieldsDataRet> newret = await (await _httpClient.PostAsJsonAsync<renameFieldsData>($"/GetRenamedFieldsVisAPINA", renIn, options)).Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(options);
            allRenameFieldsVis = newret;
            return true;
        }

        /// <summary>
        /// Appends two fixed entries to the action menu; a second call would add them again.
        /// </summary>
        private async Task loadActionList()
        {

            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Visibility" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Order" });
        }

        /// <summary>
        /// Builds the batch menu; UnDelete is added only when permissionsMethods.isAdmin() is true.
        /// </summary>
        private async Task loadBatchList()
        {
            batchItems.Add(new DropDownMenuItem() { Text = "Clone" });
            batchItems.Add(new DropDownMenuItem() { Text = "Delete" });
            batchItems.Add(new DropDownMenuItem() { Text = "Assign Parent" });
            if (permissionsMethods.isAdmin())
            {
                batchItems.Add(new DropDownMenuItem() { Text = "UnDelete" });
            }
        }

        /// <summary>
        /// Rebuilds the quick view list from server counts. For example, 42 sites give "All Sites -
        /// 42" with ID "0", and the count is kept in CCg. Admins also get "Deleted - n" with ID
        /// "100". The new list replaces quickViewData.
        /// </summary>
        private async Task loadQuickItemList()
        {
            quickViewData.Clear();
            var data = new List<Filter>();
            await httpService.setToken();
            // A new CancellationToken is never cancelled, so the count requests run to completion.
            CancellationToken CT = new CancellationToken();
            int countAllLeads = await _httpClient.GetFromJsonAsync<int>($"/GetSitesCount", options,CT);

            CCg = countAllLeads;
            data.Add(new Filter() { ID = "0", Text = "All Sites - " + countAllLeads.ToString() });

            if (permissionsMethods.isAdmin())
            {
                    int countInactiveLeads = await _httpClient.GetFromJsonAsync<int>($"/GetInactiveSitesCount", options, CT);
                
                    data.Add(new Filter() { ID = "100", Text = "Deleted - " + countInactiveLeads.ToString() });
            }
            quickViewData = data;
        }


        #endregion
        #region Page_ColumnVis

        /// <summary>
        /// Copies each value in columnsVisSettings onto a public instance property of this page
        /// with the same name. Settings without a matching page property are skipped.
        /// </summary>
        private async Task<bool> getColumnVisInit()
        {

            foreach (PropertyInfo setting in columnsVisSettings.GetType().GetProperties())
            {
                var val = setting.GetValue(columnsVisSettings);

                var pName = setting.Name;

                var found = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);

                if (found != null)
                {

                    found.SetValue(this, val);
                }

            }

            return true;

        }
        /// <summary>
        /// Lets the menu open and marks the dropdowns as renderable before it shows.
        /// </summary>
        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {
           
            canRenderDropdowns = true;
            args.Cancel = false;
            shouldClose = false;
        }
      

        private async Task saveColumnOrder()
        {
        }
        private async Task<bool> setColumnOrder()
        {
            return true;
        }
        /// <summary>
        /// Does nothing until the grid exists. For each settings property whose name matches a
        /// column Uid, it stores true if that column is visible and false if it is hidden. The
        /// whole object is then saved with a PUT, so a hidden "Phone" column is saved as Phone =
        /// false. Names without a column are collected in missing. A matching property must be
        /// bool, or SetValue throws.
        /// </summary>
        private async Task<bool> setColumnVisInit()
        {
            if (mainDataGrid != null)
            {
                List<string> missing = new List<string>();
                List<GridColumn> visGC = await mainDataGrid.GetVisibleColumns();
                List<GridColumn> allC = await mainDataGrid.GetColumnsAsync();


                foreach (PropertyInfo setting in columnsVisSettings.GetType().GetProperties())
                {
                    var val = setting.GetValue(columnsVisSettings);

                    var pName = setting.Name;

                    if ((allC.Any(x => x.Uid == pName)))
                    {
                        if ((visGC.Any(x => x.Uid == pName)))
                        {
                            Boolean v = true;
                            setting.SetValue(columnsVisSettings, v);
                        }
                        else
                        {
                            Boolean v = false;
                            setting.SetValue(columnsVisSettings, v);

                        }


                    }
                    else
                    {
                        missing.Add(pName.ToString());
                    }

                }

                await httpService.setToken();
                CancellationToken CT = new CancellationToken();
                await (await _httpClient.PutAsJsonAsync<ColumnsVisibility_SiteList>($"/saveColumnVisibilitySiteListAPI", columnsVisSettings, options, CT)).Content.ReadFromJsonAsync<bool>(options);

            }
            return true;
        }

        /// <summary>
        /// Reacts only to infinite-scroll actions. It saves column visibility when
        /// SubscriptionStatus is 0, waits 200 ms, fits the columns to their content and re-renders.
        /// </summary>
        public async void onComplete(ActionEventArgs<MiniCustomerSearch> Args)
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.InfiniteScroll)
            {

                if (company.SubscriptionStatus == 0)
                {
                    await setColumnVisInit();
                }

                await Task.Delay(200);
                await mainDataGrid.AutoFitColumnsAsync();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Works in the opposite direction to getColumnVisInit: the values of same-named page
        /// properties are read back into columnsVisSettings.
        /// </summary>
        private async Task setColumnVisInitOLD()
        {
            foreach (PropertyInfo setting in columnsVisSettings.GetType().GetProperties())
            {
                var val = setting.GetValue(columnsVisSettings);

                var pName = setting.Name;

                var found = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);

                if (found != null)
                {

                    setting.SetValue(columnsVisSettings, found.GetValue(this));
                }

            }

        }

        #endregion

        #region Selector-Events

        /// <summary>
        /// Sets the row count and stores it under rowFilterSite, which the first-render setup reads
        /// back on wide screens.
        /// </summary>
        private async void onRowFilterChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
        {
            maxResults = Convert.ToInt32(args.Value);
            await localStorage.SetItemAsync<string>("rowFilterSite", args.Value);
            maxResults = Convert.ToInt32(args.Value);
            var quickViewHasItem = await localStorage.GetItemAsync<string>("QuickViewSite");
        }

        /// <summary>
        /// Stores the user filter under rowUserFiltersSite, which the first-render setup restores.
        /// </summary>
        private async void onRowUsersChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniUser> args)
        {
            await localStorage.SetItemAsync<int?>("rowUserFiltersSite", args.Value);
        }

        /// <summary>
        /// Selecting a row-count item sets shouldClose to false.
        /// </summary>
        private async void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter> args)
        {
            shouldClose = false;
        }

        #endregion
    }
}
#pragma warning restore CS8618 // Non-nullable field "mainDataGrid" must contain a non-null value when exiting constructor. Consider adding the 'required' modifier or declaring as nullable.
#pragma warning restore CS8618 // Non-nullable field "parentSelect" must contain a non-null value when exiting constructor. Consider adding the 'required' modifier or declaring as nullable.
#pragma warning restore CS8601 // Possible null reference assignment.
