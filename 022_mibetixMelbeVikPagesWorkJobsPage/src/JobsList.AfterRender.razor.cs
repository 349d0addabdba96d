/*
 * Runs the jobs list page's one-time setup on first render and serves renamed labels and column
 * visibility while the page renders. Setup measures the window and reads tenant flags, company
 * details, permissions, layouts and rename rules from the server, each call preceded by
 * httpService.setToken(). It then restores saved filters, date ranges, search text and page size
 * from local storage and loads the grid unless the trial has ended. The bulk rename fetches fill
 * allRenameFields and allRenameFieldsVis, which the synchronous GetRenamedField and
 * GetRenamedFieldVis look up by field name, so those fetches must finish first. The clone and
 * delete handlers check permissions, force their dialog to render, then open it.
 */
using Blazored.LocalStorage;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Web;
using Syncfusion.Blazor.Popups;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// All work sits under firstRender, so later renders do nothing here. Order matters:
        /// company is loaded before the CanRender block reads company.countryID and before the
        /// subscription check near the end dereferences it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The measured width is used twice below: a width of 767 or less is treated like a
                // phone, with a fixed 8-row page and no user, region, skillset, job type, status
                // or project filter lists.
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                WindowDimensions sh = await JSscreen.getWindowSize();
                windowHeight = sh.Height;
                windowWidth = sh.Width;

                // Records this route as the last module visited, so the route can later be read
                // back from local storage.
                await localStorage.SetItemAsStringAsync("LastUserModule", "/Work/JobsPages/JobsList");

                await httpService.setToken();
                tsstatus = await _httpClient.GetFromJsonAsync<bool>
                ("/GetTSStatus", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                await httpService.setToken();
                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>
(
                    "/GetIsEnterprise", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }
                );
                // The hierarchy flag is only requested for enterprise tenants; otherwise
                // _isHierarchy keeps whatever value it already had.
                if (_isEnterprise)
                {
                    await httpService.setToken();
                    _isHierarchy = await _httpClient.GetFromJsonAsync<bool>
(
                        "/GetIsHierarchy", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }
                    );
                }

                // The cached permissions are read before the server's last-update stamp so the two
                // can be compared.
                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");
                
                await httpService.setToken();
                company = await _httpClient.GetFromJsonAsync<compDetailsData>
(
                    "/GetAllCompanyDetails", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }
                );

                await httpService.setToken();
                var lastupdate = await _httpClient.GetFromJsonAsync<DateTime?>
(
                    "/GetLastUpdate", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }
                );

                // Cache check for permissions: if nothing is cached, or the server stamp differs
                // from the cached LastUpdated, a fresh set is fetched and stored. Otherwise the
                // cached set is posted back to the server and the bool reply is read but not kept.
                // Example: cached LastUpdated equals the server value, so the else branch runs.
                if (perms == null || lastupdate != perms.LastUpdated)
                {
                    await httpService.setToken();
                    var response = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    await localStorage.SetItemAsync("perms", response);
                }
                else
                {
                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    await (await _httpClient.PostAsJsonAsync("/setInitialPermissions", perms, options)).Content.ReadFromJsonAsync<bool>(options);
                }

                await httpService.setToken();
                // Layout rows for panelID 9 are stored in currentCompanyLayoutInfo as returned,
                // with no filtering here.
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>
("/GetLayouts?panelID=9", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                // Gives JavaScript a handle for calling back into this component instance.
                ObjectReference = DotNetObjectReference.Create(this);
                
                // This block only runs while CanRender is false. This method sets CanRender to
                // true only after the grid has loaded, and only on the branch where the
                // subscription is still valid.
                if (!CanRender)
                {
                    // The saved column visibility profile is requested on desktop platforms only,
                    // matching the getColumnVisInit call further down.
                    if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                    {
                        await httpService.setToken();
                        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_JobsList>
("/GetProfileColumnsVisibilityJob", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    }
                    await httpService.setToken();
                    // The rename rules for this module are chosen by modName and passed to both
                    // bulk rename fetches below.
                    renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>
("/GetRenameFieldsForModule?ID=" + modName, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    
                    //Get all fields for Visibility multilanugage
                    PropertyInfo[] properties = typeof(Activities_Items).GetProperties();
                    // Collects every public property name of Activities_Items, so the server
                    // returns a visibility entry for each one that GetRenamedFieldVis can later
                    // find by name.
                    List<string> propertiesToPass = new List<string>();
                    foreach (PropertyInfo prop in properties)
                    {
                        propertiesToPass.Add(prop.Name);
                    }
                    // Fills allRenameFieldsVis; it has to finish before getColumnVisInit and
                    // before any render calls GetRenamedFieldVis.
                    await GetRenamedFieldsVis(false, typeof(Activities_Items), renameFields, propertiesToPass);

                    if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                    {
                        // Runs after both columnsVisSettings and allRenameFieldsVis are loaded,
                        // and on desktop platforms only.
                        await getColumnVisInit();
                    }

                    await httpService.setToken(); 
                    profileData = await _httpClient.GetFromJsonAsync<ProfileData>
(
                        "/getProfileData", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }
                    );
                    // Regional vocabulary is only fetched when the company has a country.
                    // Otherwise regionalVocab keeps its earlier value, which is still passed to
                    // GetRenamedFields and later looped over in GetRenamedField.
                    if (company.countryID != null)
                    {
                        await httpService.setToken();
                        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                        // The country id is sent as a bare JSON number in the POST body, and the
                        // reply is read with the same serializer options.
                        regionalVocab = await (await _httpClient.PostAsJsonAsync<long>("/GetRegionalVocabsByID", (long)company.countryID, options)).Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
                    }
                    // Both menu loaders append to their existing lists rather than replacing them.
                    await loadActionList();

                    await loadBatchList();
                    // Fills allRenameFields for the type name Customers_Contacts, reusing the
                    // property-name list built from Activities_Items.
                    await GetRenamedFields("", typeof(Customers_Contacts), regionalVocab, renameFields, propertiesToPass);
                }
                
                
                

                // Hierarchy options are set up for enterprise tenants, and a saved hierarchy
                // selection is put back if one exists.
                if (_isEnterprise)
                {
                    await setHierarchy();
                    var d = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersJob");
                    if (d != null)
                    {
                        HierarchyVal = Convert.ToInt32(d);
                        arefiltersOn = true;
                    }
                }
                // A stored literal string "null" is treated the same as a missing value, so both
                // fall back to quick view "0".
                var g = await localStorage.GetItemAsync<string>("QuickViewJob");
                if (g == "null") { g = null; }
                if (g != null)
                {
                    QuickViewVal = g;
                }
                else { QuickViewVal = "0"; }

                var i = await localStorage.GetItemAsync<string>("rowFilterJob");
                // On phones or narrow windows the page size is fixed at 8 and any saved value is
                // ignored. Otherwise a saved value is used, or "10" is stored and used. Example: a
                // stored "25" gives maxResults 25.
                if(System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS() || windowWidth <= 767)
                {
                    maxResults = 8;
                }
                else
                {
                    if (i == "null") { i = null; }
                    if (i != null)
                    {
                        rowVal = i;
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {
                        rowVal = "10";
                        await localStorage.SetItemAsync("rowFilterJob", rowVal);
                        maxResults = Convert.ToInt32(rowVal);
                    }
                }

                // Reset after the hierarchy restore above, so from here only the filters restored
                // below can turn the flag back on.
                arefiltersOn = false;
                // Desktop only. Each filter's option list is loaded before its saved selection is
                // put back, and any non-null saved selection turns arefiltersOn on.
                if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    await setUsers();
                    var k = await localStorage.GetItemAsync<int?>("rowUserFiltersJob");
                    if (k != null)
                    {
                        rowUserVal = k;
                        arefiltersOn = true;
                    }

                    await setCustomerRegions();
                    var crg = await localStorage.GetItemAsync<int?[]>("rowCustomerRegionFiltersJob");
                    if (crg != null)
                    {
                        rowCustomerRegionVal = crg;
                        arefiltersOn = true;
                    }

                    await setSiteRegions();
                    var srg = await localStorage.GetItemAsync<int?[]>("rowSiteRegionFiltersJob");
                    if (srg != null)
                    {
                        rowSiteRegionVal = srg;
                        arefiltersOn = true;
                    }

                    await setSkillsets();
                    var s = await localStorage.GetItemAsync<int?[]>("rowSkillsetFiltersJob");
                    if (s != null)
                    {
                        rowSkillsetVal = s;
                        arefiltersOn = true;
                    }

                    await setJobTypes();
                    var j = await localStorage.GetItemAsync<int?[]>("rowJobTypeFiltersJob");
                    if (j != null)
                    {
                        rowJobTypeVal = j;
                        arefiltersOn = true;
                    }

                    await setStatuses();
                    var st = await localStorage.GetItemAsync<int?[]>("rowStatusFiltersJob");
                    if (st != null)
                    {
                        rowStatusVal = st;
                        arefiltersOn = true;
                    }

                    await setProjects();
                    var p = await localStorage.GetItemAsync<int?[]>("rowProjectFiltersJob");
                    if (p != null)
                    {
                        rowProjectVal = p;
                        arefiltersOn = true;
                    }
                }
                

                // Text filters use "" to mean off. A missing value or the stored string "null"
                // both become "", and any other text turns the filter flag on.
                var w = await localStorage.GetItemAsync<string>("rowWorkToDoFiltersJob");
                if (w == "null") { w = null; }
                if (w == null)
                {
                    rowWorkToDoVal = "";
                }
                else
                {
                    rowWorkToDoVal = w;
                }

                if (rowWorkToDoVal != "")
                {
                    arefiltersOn = true;
                }

                var wd = await localStorage.GetItemAsync<string>("rowWorkDoneFiltersJob");
                if (wd == "null") { wd = null; }
                if (wd == null)
                {
                    rowWorkDoneVal = "";
                }
                else
                {
                    rowWorkDoneVal = wd;
                }
                if (rowWorkDoneVal != "")
                {
                    arefiltersOn = true;
                }

                // The two contract keys write to the same field. The final hasContractBool comes
                // from the switch key alone, but arefiltersOn is set if either stored value is
                // true.
                var hasContracts = await localStorage.GetItemAsync<bool?>("rowHasContractsFiltersJob");
                if (hasContracts == null)
                {
                    hasContractBool = false;
                }
                else
                {
                    hasContractBool = hasContracts.Value;
                }

                if (hasContractBool)
                {
                    arefiltersOn = true;
                }

                var hasContractsSwitch = await localStorage.GetItemAsync<bool?>("rowHasContractsSwitchFiltersJob");
                if (hasContractsSwitch == null)
                {
                    hasContractBool = false;
                }
                else
                {
                    hasContractBool = hasContractsSwitch.Value;
                }

                if (hasContractBool)
                {
                    arefiltersOn = true;
                }

                //------------------------------------------
                //Date filters
                //------------------------------------------

                //Created
                var startDateFilterCreated = await localStorage.GetItemAsync<DateTime?>("searchJobCreatedListStartValue");
                // Saved dates outside 1754-01-01 to 9998-12-30 are replaced with the default.
                // Example: a stored 0001-01-01 start becomes now minus 4 years, and a missing
                // start gets the same value.
                if (startDateFilterCreated != null)
                {
                    StartValueCreated = startDateFilterCreated;
                    if (StartValueCreated < new DateTime(1754, 1, 1)) { StartValueCreated = DateTime.Now.AddYears(-4); }
                    if (StartValueCreated > new DateTime(9998, 12, 30)) { StartValueCreated = DateTime.Now.AddYears(-4); }
                }
                else
                {
                    StartValueCreated = DateTime.Now.AddYears(-4);
                }

                // The end date follows the same bounds, with a default of now plus 4 years, giving
                // an 8-year window when nothing is saved.
                var endDateFilterCreated = await localStorage.GetItemAsync<DateTime?>("searchJobCreatedListEndValue");
                if (endDateFilterCreated != null)
                {
                    EndValueCreated = endDateFilterCreated;
                    if (EndValueCreated < new DateTime(1754, 1, 1)) { EndValueCreated = DateTime.Now.AddYears(4); }
                    if (EndValueCreated > new DateTime(9998, 12, 30)) { EndValueCreated = DateTime.Now.AddYears(4); }
                }
                else
                {
                    EndValueCreated = DateTime.Now.AddYears(4);
                }

                // The second date range follows exactly the same bounds and defaults as the
                // created range above.
                var startDateFilter = await localStorage.GetItemAsync<DateTime?>("searchJobListStartValue");
                if (startDateFilter != null)
                {
                    StartValue = startDateFilter;
                    if (StartValue < new DateTime(1754, 1, 1)) { StartValue = DateTime.Now.AddYears(-4); }
                    if (StartValue > new DateTime(9998, 12, 30)) { StartValue = DateTime.Now.AddYears(-4); }
                }
                else
                {
                    StartValue = DateTime.Now.AddYears(-4);
                }

                var endDateFilter = await localStorage.GetItemAsync<DateTime?>("searchJobListEndValue");
                if (endDateFilter != null)
                {
                    EndValue = endDateFilter;
                    if (EndValue < new DateTime(1754, 1, 1)) { EndValue = DateTime.Now.AddYears(4); }
                    if (EndValue > new DateTime(9998, 12, 30)) { EndValue = DateTime.Now.AddYears(4); }
                }
                else
                {
                    EndValue = DateTime.Now.AddYears(4);
                }

                // The local searchText hides the field of the same name, so this.searchText is the
                // field; searchName is then given the same value.
                var searchText = await localStorage.GetItemAsync<string>("searchTextJob");
                if (searchText == "null") { searchText = null; }
                if (searchText == null)
                {
                    this.searchText = "";
                }
                else
                {
                    this.searchText = searchText;
                }

                searchName = this.searchText;

                //spinner.
                await SpinnerObj.ShowAsync();
                //Check if user subscription has ended.
                if ((company.TrialEndDate - DateTime.Now).Days < 1 && company.SubscriptionStatus == 0 && company.isSub != true)
                {
                    // Reached when the trial has less than a whole day left, status is 0 and isSub
                    // is not true. TimeSpan.Days truncates, so 23 hours left gives 0. The grid
                    // gets an empty collection and CanRender is left unchanged.
                    GridData = new ObservableCollection<JobSDEntity>();
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                }
                else
                {
                    //grid stuff
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    // Set only after the quick view has loaded, which keeps the block guarded by
                    // !CanRender from being treated as done before the grid exists.
                    CanRender = true;
                }
                // Re-renders once with everything restored above, on both subscription branches.
                StateHasChanged();
            }
        }






        //Cant use json serialisation in popup components because the library as wrappers, need the method to redirect or close popup.
        public async void callClone(bool args, ModelsCore.Activities_Items orderID)
        {
            // Without EditJobs only an alert is shown. With it, CanRenderClone makes the clone
            // dialog part of the markup, and StateHasChanged is pushed through InvokeAsync so the
            // dialog exists before openDialog is called.
            if (permissionsMethods.Permission.EditJobs)
            {
                CanRenderClone = true;
                await InvokeAsync(StateHasChanged);

                if (System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS())
                {
                    //do nothing
                }
                else
                {
                    // Desktop waits one second before opening the dialog; Android and iOS open it
                    // at once.
                    await Task.Delay(1000);
                }
                List<ModelsCore.Activities_Items> _items = new List<ModelsCore.Activities_Items>();
                // The clone dialog takes a list, so the single job is wrapped in a one-item list.
                _items.Add(orderID);
                CloneDialog.openDialog(_items);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a job.");
            }
        }

        //Cant use json serialisation in popup components because the library as wrappers, need the method to redirect or close popup.
        public async void callDelete(bool args, ModelsCore.Activities_Items orderID)
        {
            // Same pattern as callClone but gated on DeleteJobs. The job is passed straight to the
            // dialog along with its title and confirmation text.
            if (permissionsMethods.Permission.DeleteJobs)
            {
                CanRenderDelete = true;
                await InvokeAsync(StateHasChanged);
                if (System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS())
                {
                    //do nothing
                }
                else
                {
                    await Task.Delay(1000);
                }
                DeleteDialog.openDialog(null, "Delete Job", "Are you sure you want to delete this job?", orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a job.");
            }
        }


        /// <summary>
        /// Only forwards to the base implementation; all first-render work is in
        /// OnAfterRenderAsync.
        /// </summary>
        protected override async void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }

        //you need to put the actual type on the spot you call this thing in your razor file.
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName,bool? overrideVisibilitySetting=null)
        {
            // An explicit false override always hides the field. Otherwise a server entry with
            // isUpdated true decides, and failing that the value passed in is returned. Example:
            // override null, an entry with isUpdated false, value true gives true.
            if (overrideVisibilitySetting != null && overrideVisibilitySetting == false)
            {
                return false;
            }
            // Looks up the first entry whose typeName equals fieldName in the list filled by
            // GetRenamedFieldsVis.
            var se = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
            if (se != null)
            {
                if (se.isUpdated == true)
                {
                    return se.value;
                }
            }
            if (value == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves the new hierarchy selection so the first-render restore can read it on the next
        /// visit.
        /// </summary>
        private async void onRowFilterHierarchyChange(ChangeEventArgs<int?, HierarchyDefinitions> args)
        {
            await localStorage.SetItemAsync("rowUserHierarchyFiltersJob", args.Value);
        }

        //you need to put the actual type on the spot you call this thing in your razor file.
        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            // A server entry with newValue true is returned as is. Otherwise the caller's text
            // goes through the regional replacements and brace stripping below.
            var se = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
            if (se != null)
            {
                if (se.newValue == true)
                {
                    return se.value;
                }
            }
            // Replacements are applied in list order, each on the result of the previous one, so
            // an earlier MergeValue can be matched by a later MergeName. regionalVocab must not be
            // null here.
            foreach (RegionalVocab r in regionalVocab)
            {
                valueF = valueF.Replace(r.MergeName, r.MergeValue);//note regional replaces have a special case where you can change the viewed string based on value
            }
            // Braces are only stripped when both '{' and '}' appear, and then every occurrence is
            // removed. Example: "{Job} list" with no vocabulary match returns "Job list".
            if (valueF.Contains('{') && valueF.Contains('}'))
            {
                valueF = valueF.Replace("{", "").Replace("}", "");
            }
            return valueF;
        }


        public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
        {
            // Clears the current list object before it is replaced by the server result, so
            // anything still holding the old list sees it empty.
            allRenameFields.Clear();

            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // Sends the value, rename rules, vocabulary, field names and type name in one request;
            // the reply becomes the lookup list for GetRenamedField.
            var postR = await _httpClient.PostAsJsonAsync("/GetRenamedFieldsNA", new renameFieldsDatas { value = value, renameFields = renameFields, regionalVocab = regionalVocab, fieldName = fieldNames, typeName = _type.Name }, options);
            var contentse = await postR.Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(options);
            allRenameFields = contentse;

            return true;
        }

        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {
            // Works like GetRenamedFields but fills allRenameFieldsVis, which GetRenamedFieldVis
            // reads.
            allRenameFieldsVis.Clear();

            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var postR = await _httpClient.PostAsJsonAsync("/GetRenamedFieldsVisAPINA", new renameFieldsData { value = value, renameFields = renameFields, fieldName = fieldNames, typeName = _type.Name }, options);
            var contentse = await postR.Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(options);
            allRenameFieldsVis = contentse;

            return true;
        }

        /// <summary>
        /// Contains no await, so it runs synchronously and adds the two column actions each time it
        /// is called.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Visibility" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Order" });
        }

        private async Task loadBatchList()
        {
            // Adds five batch actions for every user; UnDelete is added only when isAdmin()
            // returns true.
            batchItems.Add(new DropDownMenuItem() { Text = "Clone" });
            batchItems.Add(new DropDownMenuItem() { Text = "Delete" });
            batchItems.Add(new DropDownMenuItem() { Text = "Invoice" });
            batchItems.Add(new DropDownMenuItem() { Text = "Email" });
            batchItems.Add(new DropDownMenuItem() { Text = "Change Status" });
            if (permissionsMethods.isAdmin() == true)
            {
                batchItems.Add(new DropDownMenuItem() { Text = "UnDelete" });
            }
        }
    }
}
