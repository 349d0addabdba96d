/*
 * Runs the supplier list page's first-render startup and its grid housekeeping. It reads the
 * window size, asks the server for the enterprise and hierarchy flags, company details,
 * permissions and layouts, and on the first pass loads column visibility, rename-field labels and
 * the action menus. It then restores filters, row count, date range and search text from browser
 * local storage and either loads grid data through quickViewUpdateAsync or leaves the grid empty
 * for an ended trial. GetRenamedFields and GetRenamedFieldsVis fetch label and visibility lookups
 * once, which GetRenamedField and GetRenamedFieldVis then read synchronously. After each grid data
 * bind, the current column visibility is written back to the server.
 */
namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    using global::System;
    using global::System.Net.Http;
    using global::System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using Blazored.LocalStorage;
    using MatBlazor;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Inputs;
    using global::System.Collections.Generic;
    using global::System.Collections;
    using Syncfusion.Blazor.Data;
    using Syncfusion.Blazor.Navigations;
    using System.Linq;
    using Syncfusion.Blazor.Grids;
    using System.Reflection;
    using Syncfusion.Blazor.Notifications;
    using mibetix.Global;
    using System.Net.Http.Json;
    using System.Collections.ObjectModel;
    using Syncfusion.Blazor.Calendars;
    using mibetix.shared.ModelsAuthCore;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.ModelsEx;
    using Syncfusion.Blazor.Spinner;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.SplitButtons;
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    using Microsoft.Extensions.Configuration;
    using System.Security.Claims;
    using System.Reflection.Metadata;
    using Microsoft.JSInterop.Implementation;

    public partial class SuppliersList
    {
        // The serializer settings every request of this page uses: exact names, $id/$ref metadata.
        private readonly System.Text.Json.JsonSerializerOptions _options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        /// <summary>
        /// Does all its work on the first render only, and the order matters: company must be
        /// loaded before the countryID lookup and the trial check at the end, and renameFields and
        /// regionalVocab must be filled before GetRenamedFields is called.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                var dimension = await JSscreen.getWindowSize();
                windowHeight = dimension.Height;
                windowWidth = dimension.Width;

                await localStorage.SetItemAsStringAsync("LastUserModule", "/Purchasing/SupplierPages/SuppliersList");
                await httpService.setToken();
                // httpService.setToken() is awaited before nearly every request in this page, so a
                // new request added here should follow the same pattern.
                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>($"/GetIsEnterprise", _options);

                if (_isEnterprise)
                {
                    await httpService.setToken();
                    // The hierarchy flag is only requested for enterprise companies; otherwise
                    // _isHierarchy keeps whatever value it already had.
                    _isHierarchy = await _httpClient.GetFromJsonAsync<bool>($"/GetIsHierarchy", _options);
                }



                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

                await httpService.setToken();
                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", _options);

                await httpService.setToken();
                var lastUpdated = await _httpClient.GetFromJsonAsync<DateTime?>($"/GetLastUpdate", _options);
                // The cached permissions are replaced from the server when none are stored or
                // their LastUpdated differs from the server's value. Otherwise the cached copy is
                // posted back to /setInitialPermissions and the returned bool is discarded.
                if (perms == null || lastUpdated != perms.LastUpdated)
                {
                    await httpService.setToken();
                    perms = await _httpClient.GetFromJsonAsync<PermissionsMini>($"/getInitialPermissions", _options);
                    await localStorage.SetItemAsync("perms", perms);
                }
                else
                {
                    await httpService.setToken();
                    await (await _httpClient.PostAsJsonAsync($"/setInitialPermissions", perms, _options)).Content.ReadFromJsonAsync<bool>(_options);

                }

                await httpService.setToken();
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>($"/GetLayouts?panelID=4", _options);

                ObjectReference = DotNetObjectReference.Create(this);


                // This block only runs while CanRender is still false. CanRender is set true only
                // after grid data loads, at the end of this method.
                if (!CanRender)
                {
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        //do nothing
                    }
                    else
                    {
                        //getcolumnvis settings
                        await httpService.setToken();
                        // On Android or iOS the profile's column visibility is not fetched, and
                        // getColumnVisInit below is skipped as well, since it reads
                        // columnsVisSettings.
                        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_SupplierList>($"/GetProfileColumnsVisibilitySupplier", _options);

                    }
                    await httpService.setToken();
                    renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>($"/GetRenameFieldsForModule?ID=" + modName, _options);

                    // Collects the public property names of MiniCustomerSearch; this same list is
                    // sent as the field names in both rename requests below.
                    Type miniType = typeof(MiniCustomerSearch);
                    PropertyInfo[] Properties = miniType.GetProperties();
                    List<string> propertiesToPass = new List<string>();
                    foreach (PropertyInfo prop in Properties)
                    {
                        propertiesToPass.Add(prop.Name);
                    }

                    await GetRenamedFieldsVis(false, typeof(MiniCustomerSearch), renameFields, propertiesToPass);
                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        //do nothing
                    }
                    else
                    {
                        await getColumnVisInit();
                    }

                    //GetProfile Data
                    await httpService.setToken();
                    profileData = await _httpClient.GetFromJsonAsync<ProfileData>($"/getProfileData", _options);

                    // When the company has no countryID, regionalVocab is not fetched and
                    // GetRenamedFields receives whatever value the field already holds.
                    if (company.countryID != null)
                    {
                        await httpService.setToken();
                        regionalVocab = await (await _httpClient.PostAsJsonAsync<long>($"/GetRegionalVocabsByID", (long)company.countryID, _options)).Content.ReadFromJsonAsync<List<RegionalVocab>>(_options);
                    }

                    // loadActionList and loadBatchList append to their menus without clearing them
                    // first, so running them a second time would duplicate the entries.
                    await loadActionList();
                    await loadBatchList();
                    await GetRenamedFields("", typeof(MiniCustomerSearch), regionalVocab, renameFields, propertiesToPass);


                }
                //init hierarchy/group filters
                if (_isEnterprise)
                {
                    await setHierarchy();
                    // A saved hierarchy selection is read back from the key written by
                    // onRowFilterHierarchyChange; HasValue guards the Convert call.
                    var rowUserHierarchyFiltersRet = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersSup");

                    if (rowUserHierarchyFiltersRet.HasValue)
                    {
                        HierarchyVal = Convert.ToInt32(rowUserHierarchyFiltersRet);
                        arefiltersOn = true;
                    }
                }

                await setGroups();
                // Reads the group selection saved by onRowFilterGroupChange.
                var rowGroupsFiltersRet = await localStorage.GetItemAsync<int?>("rowGroupsSup");

                if (rowGroupsFiltersRet.HasValue)
                {
                    GroupVal = Convert.ToInt32(rowGroupsFiltersRet);
                    arefiltersOn = true;
                }

                var quickView = await localStorage.GetItemAsync<string>("QuickViewSup");
                // A stored literal string "null" is treated the same as a missing value.
                if (quickView == "null") { quickView = null; }

                if (quickView != null)
                {
                    // QuickViewVal uses the Filter IDs built in loadQuickItemList: "0" means all
                    // suppliers.
                    QuickViewVal = quickView;  //If var was set then display chache
                }
                else
                {
                    QuickViewVal = "0";  //If var was not set then default to all suppliers
                }


                var rowView = await localStorage.GetItemAsync<string>("rowFilterSup");
                if (rowView == "null") { rowView = null; }

                // Phones and windows 767 pixels wide or narrower are fixed at 8 rows and ignore
                // any saved row count. Wider screens use the saved value, or write the default
                // "10" back. For example, a stored "25" gives maxResults 25.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() || windowWidth <= 767)
                {
                    maxResults = 8;
                }
                else
                {
                    if (rowView != null)
                    {
                        rowVal = rowView;  //If var was set then display chache
                        // Convert.ToInt32 throws FormatException if the stored row count is not
                        // numeric.
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {
                        rowVal = "10";  //If var was not set then set it to default 10
                        await localStorage.SetItemAsync("rowFilterSup", rowVal);
                        maxResults = Convert.ToInt32(rowVal);
                    }
                }

                // Clears the flag set by the hierarchy and group restores. From here, only the
                // filters restored in the wide-screen branch below set it again.
                arefiltersOn = false;
                // The user, region, stage, lead-source, lead-status, potential-status and type
                // filters are only populated and restored on wide non-mobile screens.
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() || windowWidth <= 767)
                {
                }
                else
                {
                    await setUsers();

                    var rowUserFilterRet = await localStorage.GetItemAsync<int?>("rowUserFiltersSup");

                    if (rowUserFilterRet.HasValue)
                    {
                        rowUserVal = rowUserFilterRet;
                        arefiltersOn = true;
                    }

                    await setRegions();
                    var rowRegionFilterRet = await localStorage.GetItemAsync<int?[]>("rowRegionFiltersSup");

                    if (rowRegionFilterRet != null)
                    {
                        rowRegionVal = rowRegionFilterRet;
                        arefiltersOn = true;
                    }

                    await setStages();
                    var rowStageFilterRet = await localStorage.GetItemAsync<int?[]>("rowStageFiltersSup");

                    if (rowStageFilterRet != null)
                    {
                        rowStageVal = rowStageFilterRet;
                        arefiltersOn = true;
                    }

                    await setLeadSources();
                    var rowLeadSourceFilterRet = await localStorage.GetItemAsync<int?[]>("rowLeadSourceFiltersSup");

                    if (rowLeadSourceFilterRet != null)
                    {
                        rowLeadSourceVal = rowLeadSourceFilterRet;
                        arefiltersOn = true;
                    }

                    await setLeadStatuses();
                    var rowLeadStatusFilterRet = await localStorage.GetItemAsync<int?[]>("rowLeadStatusFiltersSup");

                    if (rowLeadStatusFilterRet != null)
                    {
                        rowLeadStatusVal = rowLeadStatusFilterRet;
                        arefiltersOn = true;
                    }

                    await setPotentialStatuses();
                    var rowPotentialStatusFilterRet = await localStorage.GetItemAsync<int?[]>("rowPotentialStatusFiltersSup");

                    if (rowPotentialStatusFilterRet != null)
                    {
                        rowPotentialStatusVal = rowPotentialStatusFilterRet;
                        arefiltersOn = true;
                    }

                    await setCustomerTypes();
                    var rowCustomerTypesFilterRet = await localStorage.GetItemAsync<int?[]>("rowSupplierTypeFilters");

                    if (rowCustomerTypesFilterRet != null)
                    {
                        rowCustomerTypesVal = rowCustomerTypesFilterRet;
                        arefiltersOn = true;
                    }

                }
                // The saved start date is kept only when it falls between 1 Jan 1754 and 30 Dec
                // 9998; otherwise it becomes now minus four years. For example, a stored
                // 0001-01-01 is replaced.
                var rowStartValue = await localStorage.GetItemAsync<DateTime?>("searchSupListStartValue");

                if (rowStartValue.HasValue)
                {
                    StartValue = rowStartValue;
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

                // The end date follows the same bounds, defaulting to now plus four years, so a
                // fresh session gets an eight-year window centred on today.
                var rowEndValue = await localStorage.GetItemAsync<DateTime?>("searchSupListEndValue");

                if (rowEndValue.HasValue)
                {
                    EndValue = rowEndValue;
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

                var searchText_ = await localStorage.GetItemAsync<string>("searchTextSup");
                if (searchText_ == "null") { searchText_ = null; }

                searchText = searchText_;

                // A missing search text becomes an empty string, and searchName mirrors it.
                if (searchText == null)
                {
                    searchText = "";
                }

                searchName = searchText;


                // TimeSpan.Days truncates toward zero. With 23 hours of trial left, Days is 0 and
                // the test is true; with 1 day 5 hours left, Days is 1 and data loads. When the
                // test is true but isSub is true, neither branch runs, so no data loads and
                // CanRender stays false.
                if (((company.TrialEndDate - DateTime.Now).Days < 1) && company.SubscriptionStatus == 0)
                {
                    if (company.isSub != true)
                    {
                        // last day
                        GridData = new ObservableCollection<MiniCustomerSearch>();
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }
                }
                else
                {
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    // CanRender is set only after the first data load has completed.
                    CanRender = true;

                }
                StateHasChanged();
            }
        }

        protected override async void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }


        /// <summary>
        /// Returns the server's visibility for fieldName from allRenameFieldsVis when that entry is
        /// marked isUpdated; otherwise it returns the caller's value. For example, an updated entry
        /// with value false hides the field even when true is passed. It reads the lookup filled by
        /// GetRenamedFieldsVis, so it should only run after that request has finished.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            var getResult = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
            if (getResult != null)
            {
                if (getResult.isUpdated)
                {
                    return getResult.value;
                }
            }

            if (value == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the chosen hierarchy id under the key that OnAfterRenderAsync reads on the next
        /// visit.
        /// </summary>
        private async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.shared.ModelsCore.HierarchyDefinitions> args)
        {
            //update user filter
            await localStorage.SetItemAsync("rowUserHierarchyFiltersSup", args.Value);
        }

        /// <summary>
        /// Stores the chosen group id under the key read back at startup.
        /// </summary>
        private async void onRowFilterGroupChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.shared.ModelsCore.Groups> args)
        {
            //update group filter
            await localStorage.SetItemAsync("rowGroupsSup", args.Value);
        }

        /// <summary>
        /// A cached entry from GetRenamedFields with newValue set wins outright. Otherwise each
        /// RegionalVocab MergeName is replaced by its MergeValue in list order. Braces are then
        /// stripped only if both '{' and '}' remain. For example, "{Zip} code" with no matching
        /// vocab becomes "Zip code", while a text containing only '{' is returned unchanged. A null
        /// regionalVocab makes the foreach throw NullReferenceException.
        /// </summary>
        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            var getResult = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
            if (getResult != null)
            {
                if (getResult.newValue)
                {
                    return getResult.value;
                }
            }

            foreach (RegionalVocab rv in regionalVocab)
            {
                valueF = valueF.Replace(rv.MergeName, rv.MergeValue);
            }

            if (valueF.Contains('{') && valueF.Contains('}'))
            {
                valueF = valueF.Replace("{", "").Replace("}", "");
            }

            return valueF;
        }

        /// <summary>
        /// Clears the lookup first, so if the request throws, GetRenamedField sees an empty list
        /// and falls back to vocab substitution. It returns true whenever the request completes.
        /// </summary>
        public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
        {
            allRenameFields.Clear();

            await httpService.setToken();
            var renameFieldsData = new renameFieldsDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldNames,
                typeName = _type.Name
            };
            allRenameFields = await (await _httpClient.PostAsJsonAsync($"/GetRenamedFieldsNA", renameFieldsData, _options)).Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(_options);
            return true;
        }

        /// <summary>
        /// Replaces allRenameFieldsVis with the server's answer for the given field names. If the
        /// request fails, the list stays empty and GetRenamedFieldVis returns the caller's
        /// defaults.
        /// </summary>
        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {
            allRenameFieldsVis.Clear();

            await httpService.setToken();
            var renameFieldsData = new renameFieldsData
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldNames,
                typeName = _type.Name
            };

            allRenameFieldsVis = await (await _httpClient.PostAsJsonAsync($"/GetRenamedFieldsVisAPINA", renameFieldsData, _options)).Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(_options);

            return true;
        }

        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Save Column Visibility" });
            ActionItems.Add(new DropDownMenuItem { Text = "Save Column Order" });
        }

        private async Task loadBatchList()
        {
            batchItems.Add(new DropDownMenuItem { Text = "Clone" });
            batchItems.Add(new DropDownMenuItem { Text = "Delete" });
            // The UnDelete batch action is only offered to admins.
            if (permissionsMethods.isAdmin() == true)
            {
                batchItems.Add(new DropDownMenuItem { Text = "UnDelete" });
            }
        }

        /// <summary>
        /// Rebuilds the quick-view choices with live counts and also stores the total in CCg. For
        /// example, 42 suppliers gives "All Suppliers - 42" with ID "0". Admins also get ID "100"
        /// with the deleted count; that request reuses the token set just before the first count.
        /// </summary>
        private async Task loadQuickItemList()
        {
            quickViewData.Clear();
            List<Filter> localStagesList = new List<Filter>();

            await httpService.setToken();
            int? allc = await _httpClient.GetFromJsonAsync<int>($"/GetSuppliersCount", _options);
            CCg = (int)allc;
            localStagesList.Add(new Filter { ID = "0", Text = "All Suppliers - " + (int)allc });

            if (permissionsMethods.isAdmin() == true)
            {
                int? inactsup = await _httpClient.GetFromJsonAsync<int>($"/GetInactiveSuppliersCount", _options);
                localStagesList.Add(new Filter { ID = "100", Text = "Deleted - " + (int)inactsup });
            }

            quickViewData = localStagesList;
            StateHasChanged();
        }

        /// <summary>
        /// Copies each property of columnsVisSettings onto the component's public instance property
        /// with the same name, skipping names with no match. SetValue throws if the two property
        /// types differ, and a null columnsVisSettings throws on GetType.
        /// </summary>
        private async Task<bool> getColumnVisInit()
        {
            foreach (var prop in columnsVisSettings.GetType().GetProperties())
            {
                var value = prop.GetValue(columnsVisSettings);
                string pName = prop.Name;
                var matchingProp = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
             .FirstOrDefault(v => v.Name == pName);
                if (matchingProp != null)
                {
                    matchingProp.SetValue(this, value);
                }
            }
            return true;
        }

        private async Task saveColumnOrder()
        {
        }

        private async Task<bool> setColumnOrder()
        {
            return true;
        }

        private async void rowsSelectT(SelectEventArgs<MiniUser> args)
        {
            // Keeps the surrounding dropdown open while rows are being selected.
            shouldClose = false;
        }

        /// <summary>
        /// Checks the EditSuppliers permission first. It then sets CanRenderClone and re-renders so
        /// the clone dialog is rendered before CloneDialog.openDialog is called. Non-mobile
        /// platforms wait a further second before opening it.
        /// </summary>
        public async void callClone(bool args, int? orderID)
        {

            if (permissionsMethods.Permission.EditSuppliers)
            {

                CanRenderClone = true;
                await InvokeAsync(StateHasChanged);

                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    //do nothing
                }
                else
                {
                    await Task.Delay(1000);
                }
                CloneDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a supplier.");
            }

        }
        /// <summary>
        /// Mirrors callClone: it needs DeleteSuppliers, renders the delete dialog first, and on
        /// non-mobile platforms waits one second before DeleteDialog.openDialog.
        /// </summary>
        public async void callDelete(bool args, int? orderID)
        {

            if (permissionsMethods.Permission.DeleteSuppliers)
            {

                CanRenderDelete = true;
                await InvokeAsync(StateHasChanged);
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    //do nothing
                }
                else
                {

                    await Task.Delay(1000);
                }
                DeleteDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a supplier.");
            }
        }
        /// <summary>
        /// Lets the dropdown open, renders its contents and clears shouldClose.
        /// </summary>
        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {
            canRenderDropdowns = true;
            args.Cancel = false;
            shouldClose = false;
          
        }

        

        /// <summary>
        /// Works in the opposite direction from getColumnVisInit: it reads the grid's state back
        /// into columnsVisSettings. A property is set true if a visible column has that Uid and
        /// false if the column exists but is hidden; properties with no matching column keep their
        /// values. For example, a hidden column with Uid "Phone" sets Phone to false. The result is
        /// saved with a PUT. Nothing happens before mainDataGrid exists.
        /// </summary>
        private async Task<bool> setColumnVisInit()
        {
            if (mainDataGrid != null)
            {
                List<GridColumn> visGC = await mainDataGrid.GetVisibleColumnsAsync();
                List<GridColumn> gridData = await mainDataGrid.GetColumnsAsync();

                foreach (var prop in columnsVisSettings.GetType().GetProperties())
                {
                    var value = prop.GetValue(columnsVisSettings);
                    string pName = prop.Name;
                    if (gridData.Any(x => x.Uid == pName))
                    {
                        if (visGC.Any(x => x.Uid == pName))
                        {
                            prop.SetValue(columnsVisSettings, true);
                        }
                        else
                        {
                            prop.SetValue(columnsVisSettings, false);
                        }
                    }
                }

                await httpService.setToken();
                await (await _httpClient.PutAsJsonAsync($"/saveColumnVisibilitySupplierListAPI", columnsVisSettings, _options)).Content.ReadFromJsonAsync<bool>(_options);
            }
            return true;

        }


        /// <summary>
        /// Acts only on DataBound. It saves column visibility only when SubscriptionStatus is 0,
        /// then waits 200 ms before auto-fitting the columns and re-rendering.
        /// </summary>
        public async void onComplete(ActionEventArgs<MiniCustomerSearch> Args)
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.DataBound)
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
    }

}
