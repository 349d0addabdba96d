/*
 * Sets up the users list page on its first render and holds the helpers the grid uses afterwards.
 * First render reads the window size from JavaScript, then makes a chain of authenticated API
 * calls for the enterprise and hierarchy flags, company details, permissions, layouts, column
 * visibility, renamed field labels and regional vocabulary. It then restores the saved quick view,
 * row count, filters, date range and search text from local storage before loading grid data
 * through quickViewUpdateAsync. The rename helpers fill the shared allRenameFields and
 * allRenameFieldsVis lists, which the synchronous lookups read, so the lookups return defaults
 * until those loads finish. Column visibility is copied by reflection between
 * ColumnsVisibility_UsersList and same-named component properties or grid column Uids, and saved
 * back with a PUT.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Grids;
using System.Threading;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.DropDowns;
using System.Text.Json;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsEx;
using System.Reflection;
using mibetix.Global;
using Syncfusion.Blazor.Notifications;
using ActionEventArgs = Syncfusion.Blazor.Grids.ActionEventArgs<mibetix.shared.ModelsAuthCore.CompanyUserData>;
using Syncfusion.Blazor.Data;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public partial class UsersList : IDisposable, IAsyncDisposable
    {
        #region Grid Render
        /// <summary>
        /// All setup is inside the firstRender check, so the long chain of requests runs once and
        /// not on every re-render. JavaScript interop and local storage are only usable after the
        /// component has rendered, which is why this work is here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The width read here is checked later: above 767 pixels, and not on Android or
                // iOS, the saved row count and the team, hierarchy, admin and user type filters
                // are restored.
                WindowDimensions windowDimensions = await JSscreen.getWindowSize();
                windowHeight = windowDimensions.Height;
                windowWidth = windowDimensions.Width;

                //sets our remember to this modules
                await localStorage.SetItemAsStringAsync("LastUserModule", "/Work/UsersPages/UsersList");

                //service to set the auth token in http client must always be set to use
                await httpService.setToken();
                //gets if the user is an enterprise company
                var cancellationToken = new CancellationToken();
                // Property names match case-sensitively, and Preserve reads and writes $id/$ref
                // metadata for object references. The same settings are rebuilt before each
                // request in this file.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // GetFromJsonAsync throws on a non-success status, so a failing GET here or in any
                // later call ends the rest of the first-render setup.
                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options, cancellationToken); ;

                //Gets the hierarchy enabled
                if (_isEnterprise)
                {
                    //service to set the auth token in http client must always be set to use
                    await httpService.setToken();
                    // A new CancellationToken() is a token that can never be cancelled, so these
                    // requests run until they complete or fail.
                    cancellationToken = new CancellationToken();
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // Only enterprise companies ask for the hierarchy flag. Otherwise _isHierarchy
                    // keeps whatever value it already had.
                    _isHierarchy = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", options, cancellationToken); ;
                }

                //handles permissions
                //get perms from absic auth service
                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

                //service to set the auth token in http client must always be set to use
                await httpService.setToken();
                cancellationToken = new CancellationToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                //gets the company details
                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options, cancellationToken);

                

                //service to set the auth token in http client must always be set to use
                await httpService.setToken();
                cancellationToken = new CancellationToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The server's permission timestamp is nullable. It is compared with the
                // LastUpdated stamp of the permissions cached in local storage.
                var LastUpdate = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", options, cancellationToken);

                // The permissions are fetched again when none are cached or when the cached stamp
                // differs from the server's. If both stamps are null they count as equal, and the
                // cached copy is kept.
                if (perms == null || perms.LastUpdated != LastUpdate)
                {
                    //service to set the auth token in http client must always be set to use
                    await httpService.setToken();
                    cancellationToken = new CancellationToken();
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    //get perms for into database
                    var permsR = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", options, cancellationToken);


                    // Whatever the server returns, including null, overwrites the cached "perms"
                    // entry.
                    await localStorage.SetItemAsync<PermissionsMini>("perms", permsR);
                }
                else
                {
                    //check from backend if got changed - equal in backend and save to setInitialPermissions
                    //service to set the auth token in http client must always be set to use
                    await httpService.setToken();
                    cancellationToken = new CancellationToken();
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The cached permissions are posted back to the server. PostAsJsonAsync does
                    // not throw on an error status, so unlike the GET calls this step lets setup
                    // continue even if the server rejects it.
                    var ret = await _httpClient.PostAsJsonAsync("/setInitialPermissions", perms, options, cancellationToken);

                    await ret.Content.ReadFromJsonAsync<bool>(options);
                }

                //service to set the auth token in http client must always be set to use
                await httpService.setToken();
                cancellationToken = new CancellationToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // get c# layouts
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=21", options, cancellationToken);

                //new dotnet object reference to call back funcions
                ObjectReference = DotNetObjectReference.Create(this);

                //if the user can render the grid it checks the column vis or defaults and loads dropdown lists.
                if (CanRender == false)
                {
                    // On Android and iOS no visibility settings are fetched, and getColumnVisInit
                    // below is skipped too. columnsVisSettings then keeps its earlier value.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        //service to set the auth token in http client must always be set to use
                        await httpService.setToken();
                        cancellationToken = new CancellationToken();
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The property names of ColumnsVisibility_UsersList are matched by name
                        // against public properties of this component in getColumnVisInit and
                        // against grid column Uids in setColumnVisInit.
                        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_UsersList>($"/GetProfileColumnsVisibilityUser", options, cancellationToken);

                    }

                    //service to set the auth token in http client must always be set to use
                    await httpService.setToken();
                    cancellationToken = new CancellationToken();
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // modName selects which module's rename rules are returned. The list is passed
                    // to both rename requests.
                    renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>($"/GetRenameFieldsForModule?ID={modName}", options, cancellationToken);

                    // The names of all public properties of ProfileData become the field list sent
                    // with both rename requests.
                    var properties = typeof(ProfileData).GetProperties();
                    List<string> propertiesToPass = new List<string>();
                    foreach (var prop in properties)
                    {
                        propertiesToPass.Add(prop.Name);
                    }

                    // The visibility overrides are loaded before getColumnVisInit, so
                    // GetRenamedFieldVis can use server values from here on.
                    await GetRenamedFieldsVis(false, typeof(ProfileData), renameFields, propertiesToPass);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                       // Copies each saved visibility flag onto the component property of the same
                       // name.
                       await getColumnVisInit();
                    }


                    // for export PDF purchasing
                    exportPerms = permissionsMethods.isAdmin();

                    //service to set the auth token in http client must always be set to use
                    await httpService.setToken();
                    cancellationToken = new CancellationToken();
                    options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", options, cancellationToken);

                    //only loads this if it is available
                    if (company.countryID != null)
                    {
                        //service to set the auth token in http client must always be set to use
                        await httpService.setToken();
                        cancellationToken = new CancellationToken();
                        options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The country id is sent as the JSON body. The response is read without
                        // checking its status. Without a country id, regionalVocab keeps its
                        // previous contents for the rename call below.
                        var response = await _httpClient.PostAsJsonAsync("/GetRegionalVocabsByID", company.countryID.Value, options, cancellationToken);
                        regionalVocab = await response.Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
                    }

                    // The menu items are appended and not replaced, so each call adds another
                    // copy. Here both loaders run once, inside the first-render block.
                    await loadActionList();

                    await loadBatchList();

                    // Called with an empty value. The server results fill allRenameFields, which
                    // GetRenamedField reads when it builds labels.
                    await GetRenamedFields("", typeof(ProfileData), regionalVocab, renameFields, propertiesToPass);
                }



                //remember functions
                var QuickViewValJ = await localStorage.GetItemAsync<string>("QuickViewUsr");
                // Local storage can hold the literal text "null". It is handled the same as a
                // missing key, so the quick view falls back to "0", the All Users entry in
                // loadQuickItemList.
                if (QuickViewValJ == "null")
                {
                    QuickViewValJ = null;
                }
                if (QuickViewValJ != null)
                {
                    QuickViewVal = QuickViewValJ;
                }
                else
                {
                    QuickViewVal = "0";
                }
                //avoid rowFilter on mobiles
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    //avoid rowFilter on mobiles
                    var rowFilterJ = await localStorage.GetItemAsync<string>("rowFilterUsr");
                    // The same "null" text check as the quick view. A stored value like "25" sets
                    // both rowVal and maxResults to 25.
                    if (rowFilterJ == "null")
                    {
                        rowFilterJ = null;
                    }
                    if (rowFilterJ != null)
                    {
                        rowVal = rowFilterJ;//dropdown list number to filter
                        // Convert.ToInt32 throws a FormatException if the stored text is not
                        // numeric.
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {
                        // The default of 10 is written back, so the next load finds a stored
                        // value.
                        rowVal = "10";//dropdown list number to filter
                        await localStorage.SetItemAsync<string>("rowFilterUsr", rowVal);
                        maxResults = Convert.ToInt32(rowVal);
                    }
                }
                else
                {
                    // Narrow or mobile screens always show 8 rows and ignore any stored row count.
                    maxResults = 8;
                }



                // The flag starts false and becomes true if any of the four stored filters exists.
                // For example, a stored admin filter alone turns it on.
                arefiltersOn = false;
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    // The team list is loaded before the saved team id is applied, so the dropdown
                    // has items to match the restored value.
                    await setUsersTeams();
                    var rowUserTeamsFiltersUsr = await localStorage.GetItemAsync<long?>("rowUserTeamsFiltersUsr");
                    if (rowUserTeamsFiltersUsr != null)
                    {
                        UserTeamsVal = Convert.ToInt64(rowUserTeamsFiltersUsr);
                        arefiltersOn = true;
                    }

                    if (_isEnterprise)
                    {
                        // The hierarchy filter is only restored for enterprise companies, matching
                        // the earlier rule that only they fetch _isHierarchy.
                        await setHierarchy();
                        var rowUserHierarchyFiltersUsr = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersUsr");
                        if (rowUserHierarchyFiltersUsr != null)
                        {
                            HierarchyVal = Convert.ToInt32(rowUserHierarchyFiltersUsr);
                            arefiltersOn = true;
                        }
                    }

                    var rowIsAdminFiltersUsr = await localStorage.GetItemAsync<bool?>("rowIsAdminFiltersUsr");
                    if (rowIsAdminFiltersUsr != null)
                    {
                        // The check is for null, not for true, so a stored false still restores
                        // the filter and marks filters as active.
                        IsAdminVal = rowIsAdminFiltersUsr;
                        arefiltersOn = true;
                    }

                    var rowUserTypeFiltersUsr = await localStorage.GetItemAsync<bool?>("rowUserTypeFiltersUsr");
                    if (rowUserTypeFiltersUsr != null)
                    {
                        UserTypeVal = rowUserTypeFiltersUsr;
                        arefiltersOn = true;
                    }

                }


                //created on filters first grid load
                //DATE RANGE INIT ITS IN ITS OWN THING
                StartValue = await localStorage.GetItemAsync<DateTime?>("searchUsrListStartValue");
                if (StartValue != null)
                {
                    // A stored start before 1 Jan 1754 or after 30 Dec 9998 is replaced, as is a
                    // missing one, by the date four years before now.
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

                EndValue = await localStorage.GetItemAsync<DateTime?>("searchUsrListEndValue");
                if (EndValue != null)
                {
                    // The end date follows the same bounds as the start date but defaults to four
                    // years after now. A fresh user therefore gets an eight-year window centred on
                    // today.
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



                //safeguard in case of error setting it to null
                searchText = await localStorage.GetItemAsync<string>("searchTextUsr");
                // After these two checks, searchText is never null. searchName starts with the
                // same text.
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }

                searchName = searchText;


                // TimeSpan.Days truncates, so 23 hours of trial left gives 0 and counts as
                // expired. With SubscriptionStatus 0 and isSub not true, the grid is emptied and
                // the spinner is hidden.
                if (((TimeSpan)(company.TrialEndDate - DateTime.Now)).Days < 1 && company.SubscriptionStatus == 0)
                {
                    if (company.isSub != true)
                    {
                        GridData = new ObservableCollection<CompanyUserData>();
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }
                }
                else
                {
                    // Data is only loaded, and CanRender set, outside the expired-trial case. In
                    // that case, even with isSub true, CanRender stays false.
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));

                    CanRender = true;
                }

                //must always be called forces the refresh of onpage elements to ensure values are showing correctly
                StateHasChanged();
                }
            
        }

        public async void callClone(bool args, int? orderID)
        {

           
        }

        /// <summary>
        /// Non-admins get an alert instead of the delete dialog. The method is async void, so
        /// callers cannot await it or catch its exceptions.
        /// </summary>
        public async void callDelete(bool args, int? orderID)
        {
            if (permissionsMethods.isAdmin())
            {
                CanRenderDelete = true;
                // The call is made through InvokeAsync because this handler may run outside the
                // component's render context.
                await InvokeAsync(() => StateHasChanged());
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    // On desktop the dialog opens one second after the re-render request. On
                    // Android and iOS it opens straight away.
                    await Task.Delay(1000);
                }
                // The dialog is opened with a null first argument and the order id passed in.
                DeleteDialog.openDialog(null, orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission",
                        $"You do not have permission to delete a user.");
            }
        }

        protected override async void OnAfterRender(bool firstRender)

        {
            //calls base on after render

            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// A server entry overrides the default only when its isUpdated is true. In every other
        /// case, including no matching typeName, the value passed in is returned unchanged.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            var PropRaw = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
            if (PropRaw != null && PropRaw.isUpdated == true)
            {
                return PropRaw.value;
            }
            else
            {
                if (value == true)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A server entry with newValue true wins. Otherwise each MergeName in regionalVocab is
        /// replaced by its MergeValue in list order, using ordinal, case-sensitive matching.
        /// </summary>
        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            var PropRaw = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);

            if (PropRaw != null && PropRaw.newValue == true)
            {
                return PropRaw.value;
            }

            else
            {
                foreach (var val in regionalVocab)
                {
                    valueF = valueF.Replace(val.MergeName, val.MergeValue);
                }

                // Braces are stripped only when both kinds are present. For example, "{Customer}
                // Name" with no matching vocabulary becomes "Customer Name", while a lone "{" is
                // left as it is.
                if (valueF.Contains('{') && valueF.Contains('}'))
                {
                    valueF = valueF.Replace("{", "");
                    valueF = valueF.Replace("}", "");
                }
                return valueF;
            }
           
        }

        /// <summary>
        /// The cache is cleared before the request and replaced by the server's list afterwards.
        /// While the call is pending, GetRenamedField finds no entries and falls back to vocabulary
        /// substitution.
        /// </summary>
        public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
        {
            allRenameFields.Clear();
            //service to set the auth token in http client must always be set to use
            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var prs = new renameFieldsDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldNames,
                typeName = _type.Name
            };

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // One request carries the type name, all field names, the rename rules and the
            // regional vocabulary, and the server returns results for the whole set.
            var response = await _httpClient.PostAsJsonAsync("/GetRenamedFieldsNA", prs, options, cancellationToken);

            var ret = await response.Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(options);
            allRenameFields = ret;

            return true;
        }

        /// <summary>
        /// Works like GetRenamedFields for visibility. allRenameFieldsVis is empty until the
        /// response arrives, so GetRenamedFieldVis returns its defaults in the meantime.
        /// </summary>
        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {
            allRenameFieldsVis.Clear();
            //service to set the auth token in http client must always be set to use
            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var prsdsd = new renameFieldsData
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldNames,
                typeName = _type.Name
            };

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PostAsJsonAsync("/GetRenamedFieldsVisAPINA", prsdsd, options, cancellationToken);

            var ret = await response.Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(options);
            allRenameFieldsVis = ret;

            return true;
        }
        #endregion

        #region Action Items
        private async Task loadActionList()
        {
            // These are the action menu entries, shown in the order they are added.
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Visibility" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Order" });
        }

        /// <summary>
        /// After a user is created, the current quick view is reloaded by passing QuickViewVal to
        /// quickViewUpdateAsync, so the grid includes the new user.
        /// </summary>
        public async void userCreated(ProfileData refresht)
        {
            var newUser = new CompanyUserData();

            //service to set the auth token in http client must always be set to use
            await httpService.setToken();
            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            newUser = await _httpClient.GetFromJsonAsync<CompanyUserData>($"/GetCompanyUsersData?profiledataID=" + refresht.ProfileDataID, options, cancellationToken);

            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        }
        #endregion

        #region Batch Items
        private async Task loadBatchList()
        {
            // This is the batch menu's only entry.
            batchItems.Add(new DropDownMenuItem() { Text = "Delete" });
        }
        #endregion

        #region QuickView
        /// <summary>
        /// Rebuilds the quick view list from server counts. The requests run one after another, and
        /// any failing GET throws before the list is replaced.
        /// </summary>
        private async Task loadQuickItemList()
        {
            quickViewData.Clear();
            List<Filter> data = new List<Filter>();

            //service to set the auth token in http client must always be set to use
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var CT = new CancellationToken();
            int CC = await _httpClient.GetFromJsonAsync<int>($"/GetUsersCount", options, CT);
            // CCg keeps the total user count, which the All Users label also uses.
            CCg = CC;
            int APUz = await _httpClient.GetFromJsonAsync<int>($"/GetIsLockedOutUsersCount", options, CT);
            int APU = await _httpClient.GetFromJsonAsync<int>($"/GetSubUsersCount", options, CT);
            int ACAU = await _httpClient.GetFromJsonAsync<int>($"/GetAdminUsersCount", options, CT);
            // Entries are labelled "name - count". For example, a total of 12 gives "All Users -
            // 12". The IDs "0", "3" and "4" are the values QuickViewVal holds.
            data.Add(new Filter() { ID = "0", Text = "All Users - " + CCg.ToString() });
            data.Add(new Filter() { ID = "3", Text = "Sub Contractors - " + APU.ToString() });
            data.Add(new Filter() { ID = "4", Text = "Administrators - " + ACAU.ToString() });

            quickViewData = data;
            StateHasChanged();
        }
        #endregion

        /// <summary>
        /// Setting args.Cancel to false lets the menu open. canRenderDropdowns is set so the
        /// dropdown content can render.
        /// </summary>
        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {
            canRenderDropdowns = true;
            args.Cancel = false;
            shouldClose = false;
        }

        #region Column Visivilty
        /// <summary>
        /// For each property of columnsVisSettings, the value is copied onto the component's public
        /// instance property with the same name. Names with no match are skipped. A type mismatch
        /// makes SetValue throw.
        /// </summary>
        private async Task<bool> getColumnVisInit()
        {
            //dynamically loops through all set settings we defined and passes our value from the db datatable table
            //dynamically loops through all the props inside the list and gets the value of it
            foreach (var item in columnsVisSettings.GetType().GetProperties())
            {
                var value = item.GetValue(columnsVisSettings);
                //gets the name of the prop
                string pName = item.Name;

                //prop to set from db
                var ps = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
                //loops through to set to the prop strictly for this page
                if (ps != null)
                {
                    ps.SetValue(this, value);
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

        /// <summary>
        /// Does nothing when the grid reference is not set yet. Otherwise it reads the visible
        /// columns and all columns from the grid.
        /// </summary>
        private async Task<bool> setColumnVisInit()
        {
            if (mainDataGrid != null)
            {

                var visGC = await mainDataGrid.GetVisibleColumnsAsync();
                var allGC = await mainDataGrid.GetColumnsAsync();

                //dynamically loops through all set settings we defined and passes our value from the db datatable table
                //dynamically loops through all the props inside the list and gets the value of it
                foreach (var item in columnsVisSettings.GetType().GetProperties())
                {

                    var value = item.GetValue(columnsVisSettings);
                    //gets the name of the prop
                    string pName = item.Name;

                    // Only settings whose name matches a column Uid change. For example, a column
                    // whose Uid matches a setting and is hidden sets that setting to false. Names
                    // with no column keep their stored value.
                    if (allGC.Any(x => x.Uid == pName))
                    {
                        if (visGC.Any(x => x.Uid == pName))
                        {
                            var pField = true;
                            item.SetValue(columnsVisSettings, pField);
                        }

                        else
                        {
                            var pField = false;
                            item.SetValue(columnsVisSettings, pField);
                        }
                    }
                }

                //service to set the auth token in http client must always be set to use
                await httpService.setToken();
                var cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The whole settings object is saved with PUT, including the values that were left
                // unchanged.
                var response = await _httpClient.PutAsJsonAsync("/saveColumnVisibilityUserListAPI", columnsVisSettings, options, cancellationToken);
                await response.Content.ReadFromJsonAsync<bool>(options);

            }
            return true;
        }

        /// <summary>
        /// Only reacts when a search completes. Visibility is saved only for companies with
        /// SubscriptionStatus 0. Then, after a 200 ms wait, the columns are auto-fitted.
        /// </summary>
        public async void onComplete(ActionEventArgs Args)
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Searching)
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
        /// Works in the opposite direction to getColumnVisInit: it reads the same-named component
        /// properties into columnsVisSettings and does not save to the server.
        /// </summary>
        private async Task setColumnVisInitOLD()
        {
            foreach (var item in columnsVisSettings.GetType().GetProperties())
            {
                var value = item.GetValue(columnsVisSettings);
                //gets the name of the prop
                string pName = item.Name;

                //prop to get from db
                var ps = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
                //loops through to get from prop strictly for this page
                if (ps != null)
                {
                    item.SetValue(columnsVisSettings, ps.GetValue(this));
                }
            }
        }
        #endregion

        #region Local Storage
        /// <summary>
        /// Convert.ToInt32 turns a null value into 0. The stored "rowFilterUsr" text is what the
        /// first render restores as the row count.
        /// </summary>
        private async void onRowFilterChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
        {
            //sets our stored value in local storage for the next page range
            maxResults = Convert.ToInt32(args.Value);
            await localStorage.SetItemAsync<string>("rowFilterUsr", args.Value);

            maxResults = Convert.ToInt32(args.Value);
            await localStorage.GetItemAsync<string>("QuickViewUsr");
        }
        #endregion

        /// <summary>
        /// Resets shouldClose, the same flag that OnDropDownButtonOpen clears.
        /// </summary>
        private async void onRowUsersChange()
        {
            shouldClose = false;
        }
    }
}
