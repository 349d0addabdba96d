/*
 * Runs the one-time setup of the assets list page after its first render, and holds the helpers
 * for field labels, column visibility, menus and row dialogs. OnAfterRenderAsync reads the window
 * size, server flags, company details and cached permissions. While CanRender is false, it also
 * loads column settings, renamed labels and regional vocabulary. It then restores saved filters
 * from local storage, and only after that calls quickViewUpdateAsync and sets CanRender to true.
 * GetRenamedField and GetRenamedFieldVis read lists that GetRenamedFields and GetRenamedFieldsVis
 * fill first. Column visibility goes from the server into component properties at startup and back
 * to the server when the grid reports DataReady.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using System.Net.Http.Json;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.SplitButtons;
using System.Web;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsAuthCore;
using System.Linq;
using mibetix.MelbeVik.TimeSheetCard;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using Asset = mibetix.shared.ModelsCore.Assets;
using Syncfusion;
using Projects = mibetix.shared.ModelsCore.Projects;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    public partial class AssetsList

    {

        /// <summary>
        /// Does all of its work on the first render only, so later renders leave the loaded state
        /// untouched. The steps must run in this order: company, renameFields and regionalVocab are
        /// read by later steps and must already be loaded.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Wraps this component in a reference that JavaScript interop code can use to call
                // back into it.
                ObjectReference = DotNetObjectReference.Create(this);
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                WindowDimensions d;

                // The width read here is used below to tell narrow screens from wide ones, with
                // 767 pixels as the limit.
                d = await JSscreen.getWindowSize();
                windowHeight = d.Height;
                windowWidth = d.Width;

                // Stores this page's route as the last module the user opened.
                await localStorage.SetItemAsStringAsync("LastUserModule", "/Objects/AssetPages/AssetsList", new CancellationToken());

                await httpService.setToken();
                // These options keep property names case sensitive and read reference metadata, so
                // nested or repeated objects in the JSON arrive as shared instances. The same
                // settings are repeated on every call in this file.
                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                // The hierarchy flag is fetched only for enterprise companies and otherwise keeps
                // its current value. The same flag later decides whether setHierarchy runs.
                if (_isEnterprise)
                {
                    await httpService.setToken();
                    _isHierarchy = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", new System.Text.Json.JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                }

                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");
                await httpService.setToken();
                // The company details are used later by the countryID check and by the trial and
                // subscription test near the end of setup.
                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                //Update perms if db values are different
                await httpService.setToken();
                var lastUpdate = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                // Fetches new permissions and caches them when nothing is cached or the server's
                // last-update time differs from the cached one. Two null times count as equal.
                // Otherwise, the cached permissions are posted back to the server.
                if (perms == null || lastUpdate != perms.LastUpdated)
                {
                    await httpService.setToken();
                    var getPerms = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", new System.Text.Json.JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    await localStorage.SetItemAsync<PermissionsMini>("perms", getPerms);

                }
                else
                {
                    await httpService.setToken();
                    await _httpClient.PostAsJsonAsync<PermissionsMini>("/setInitialPermissions", perms, new System.Text.Json.JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                }


                await httpService.setToken();
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=6", new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                // This block runs only while CanRender is false. CanRender is set to true only
                // after the quick view loads further down.
                if (!CanRender)
                {
                    // Column visibility settings are fetched only off Android and iOS.
                    // getColumnVisInit below is guarded by the same test, so it never runs without
                    // this data.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {

                        await httpService.setToken();
                        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_AssetsList>("/GetProfileColumnsVisibilityAsset", new System.Text.Json.JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });
                    }

                    await httpService.setToken();
                    // modName is added to the query string as it stands, without encoding.
                    renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, new System.Text.Json.JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    // The field-name list comes from the Asset type, and the same list is later
                    // sent with the Asset type name for label renaming.
                    var properties = typeof(Asset).GetProperties();
                    List<string> propertiesToPass = new List<string>();
                    foreach (var prop in properties)
                    {
                        propertiesToPass.Add(prop.Name);
                    }
                    // Must follow the renameFields fetch, because that list is sent to the server
                    // to build the visibility lookup.
                    await GetRenamedFieldsVis(false, typeof(Asset), renameFields, propertiesToPass);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await getColumnVisInit();
                    }

                    await httpService.setToken();
                    profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", new System.Text.Json.JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });


                    // Regional vocabulary is loaded only when the company has a country. Otherwise
                    // regionalVocab keeps whatever value it already had when GetRenamedFields uses
                    // it below.
                    if (company.countryID != null)
                    {
                        await httpService.setToken();

                        regionalVocab = await (await _httpClient.PostAsJsonAsync("/GetRegionalVocabsByID", company.countryID.Value, new System.Text.Json.JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        })).Content.ReadFromJsonAsync<List<RegionalVocab>>(new System.Text.Json.JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });
                    }


                    await loadActionList();
                    await loadBatchList();

                    // Called last in this block because it needs both regionalVocab and
                    // renameFields. It fills allRenameFields, which GetRenamedField reads.
                    await GetRenamedFields("", typeof(Asset), regionalVocab, renameFields, propertiesToPass);
                }



                if (_isEnterprise)
                {
                    await setHierarchy();
                    // This is the value that onRowFilterHierarchyChange saves whenever the user
                    // changes the hierarchy filter.
                    int? rowHierarchyFilter = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersAss");
                    if (rowHierarchyFilter != null)
                    {
                        HierarchyVal = Convert.ToInt32(rowHierarchyFilter);
                        arefiltersOn = true;
                    }
                }

                // When no quick view is saved, "0" is used, which is the ID of the "All Assets"
                // entry built in loadQuickItemList.
                string quickViewFilter = await localStorage.GetItemAsync<string>("QuickViewAss");
                if (quickViewFilter != null)
                {
                    QuickViewVal = quickViewFilter;
                }
                else
                {
                    QuickViewVal = "0";
                }

                string rowFilter = await localStorage.GetItemAsync<string>("rowFilterAss");
                // On wide desktop screens the saved row count is used, or "10" if none is saved,
                // and that default is written back. On Android, iOS or widths of 767 pixels or
                // less, the page size is fixed at 8 and nothing is saved.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {

                    if (rowFilter != null)
                    {
                        rowVal = rowFilter;
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {
                        rowVal = "10";
                        await localStorage.SetItemAsync<string>("rowFilterAss", rowVal);
                        maxResults = Convert.ToInt32(rowVal);
                    }
                }
                else
                {
                    maxResults = 8;
                }

                // The asset type and flag filters are restored only on wide desktop screens. On
                // other screens they keep their current values.
                arefiltersOn = false;
                string sAssetTypeVal;
                bool? OnRepairValF, OnSiteValF, OnHireValF, IsVehicleValF, IsEquipmentValF, InWarrantyValF, InOtherWarrantyValF;
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {

                    await setAssetTypes();
                    string rowAssetTypesFilter = await localStorage.GetItemAsync<string>("rowAssetTypeFiltersAss");
                    // A value saved as the literal text "null" is turned back into a real null, so
                    // it does not count as an active filter.
                    if (rowAssetTypesFilter == "null") { rowAssetTypesFilter = null; }
                    if (rowAssetTypesFilter != null)
                    {
                        AssetTypeVal = rowAssetTypesFilter;
                        arefiltersOn = true;
                    }

                    await setAssetSubTypes();
                    sAssetTypeVal = await localStorage.GetItemAsync<string>("rowAssetSubTypeFiltersAss");
                    if (sAssetTypeVal == "null") { sAssetTypeVal = null; }
                    if (rowAssetTypesFilter != null)
                    {
                        AssetSubTypeVal = sAssetTypeVal;
                        arefiltersOn = true;
                    }

                    // Each nullable flag is applied only when a value was saved. A saved false is
                    // still applied and marks filters as on.
                    OnRepairValF = await localStorage.GetItemAsync<bool?>("rowOnRepairsFiltersAss");
                    if (OnRepairValF != null)
                    {
                        OnRepairVal = OnRepairValF;
                        arefiltersOn = true;
                    }

                    OnSiteValF = await localStorage.GetItemAsync<bool?>("rowOnSiteFiltersAss");
                    if (OnSiteValF != null)
                    {
                        OnSiteVal = OnSiteValF;
                        arefiltersOn = true;
                    }

                    OnHireValF = await localStorage.GetItemAsync<bool?>("rowOnHireFiltersAss");
                    if (OnHireValF != null)
                    {
                        OnHireVal = OnHireValF;
                        arefiltersOn = true;
                    }

                    IsVehicleValF = await localStorage.GetItemAsync<bool?>("rowIsVehicleFiltersAss");
                    if (IsVehicleValF != null)
                    {
                        IsVehicleVal = IsVehicleValF;
                        arefiltersOn = true;
                    }

                    IsEquipmentValF = await localStorage.GetItemAsync<bool?>("rowIsEquipmentFiltersAss");
                    if (IsEquipmentValF != null)
                    {
                        IsEquipmentVal = IsEquipmentValF;
                        arefiltersOn = true;
                    }

                    InWarrantyValF = await localStorage.GetItemAsync<bool?>("rowInWarrantyFiltersAss");
                    if (InWarrantyValF != null)
                    {
                        InWarrantyVal = InWarrantyValF;
                        arefiltersOn = true;
                    }

                    InOtherWarrantyValF = await localStorage.GetItemAsync<bool?>("rowInOtherWarrantyFiltersAss");
                    if (InOtherWarrantyValF != null)
                    {
                        InOtherWarrantyVal = InOtherWarrantyValF;
                        arefiltersOn = true;
                    }
                }


                // A saved start date before 1 Jan 1754 or after 30 Dec 9998 is replaced by the
                // current time minus four years, which is also the default when nothing is saved.
                // For example, a saved 1 Jan 0001 becomes now minus four years.
                DateTime? startValueFilter = await localStorage.GetItemAsync<DateTime?>("searchAssListStartValue");
                if (startValueFilter != null)
                {
                    StartValue = startValueFilter;
                    if (StartValue < new DateTime(1754, 01, 01))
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

                // The end date follows the same rules, but its replacement and default is the
                // current time plus four years.
                DateTime? endValueFilter = await localStorage.GetItemAsync<DateTime?>("searchAssListEndValue");
                if (endValueFilter != null)
                {
                    EndValue = endValueFilter;
                    if (EndValue < new DateTime(1754, 01, 01))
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

                // The search text can come back as null or as the literal "null". Both become an
                // empty string, and searchName is given the same value.
                string searchTextFilter = await localStorage.GetItemAsync<string>("searchTextAss");
                searchText = searchTextFilter;
                if (searchText == "null") { searchText = null; }

                if (searchText == null)
                {
                    searchText = "";
                }

                searchName = searchText;

                // Days truncates toward zero, so a trial ending 22 hours from now gives 0 days and
                // passes the check. The check also needs SubscriptionStatus to be 0.
                if ((company.TrialEndDate - DateTime.Now).Days < 1
                   && company.SubscriptionStatus == 0)
                {
                    // When isSub is not true, the grid gets an empty collection and the spinner is
                    // hidden, if it exists. When isSub is true, this branch neither loads data nor
                    // sets CanRender.
                    if (company.isSub != true)
                    {
                        GridData = new ObservableCollection<Asset>();
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }
                }
                else
                {
                    // QuickViewVal holds the selected quick-view ID as text and is converted to an
                    // int for the load. For example, "2" selects the Available view.
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    CanRender = true;
                }

                StateHasChanged();
            }
        }

        /// <summary>
        /// Acts only when the user's permissions allow editing assets. Otherwise it shows a
        /// no-permission alert. Setting CanRenderClone and requesting a render lets the clone
        /// dialog render before openDialog is called on it. On non-mobile platforms it waits one
        /// second first.
        /// </summary>
        public async void callClone(bool args, Guid? orderID)
        {
            if (permissionsMethods.Permission.EditAssets == true)
            {
                CanRenderClone = true;
                await InvokeAsync(() => StateHasChanged());

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                CloneDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit an asset.");

            }
        }

        /// <summary>
        /// Follows the same sequence as callClone, but checks the delete permission and uses the
        /// delete dialog and its render flag.
        /// </summary>
        public async void callDelete(bool args, Guid? orderID)
        {
            if (permissionsMethods.Permission.DeleteAssets == true)
            {
                CanRenderDelete = true;
                await InvokeAsync(() => StateHasChanged());

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                DeleteDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete an asset.");
            }
        }

        protected override async void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Looks up the entry whose typeName equals fieldName in allRenameFieldsVis, which
        /// GetRenamedFieldsVis fills. An entry marked updated wins. Otherwise the passed value is
        /// returned unchanged. _type and renameFields are not consulted.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            var renameField = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
            if (renameField != null && renameField.isUpdated == true)
            {
                return renameField.value;
            }
            if (value == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the server's renamed label when allRenameFields has an entry for fieldName
        /// flagged newValue. Otherwise it replaces each regional merge name found in valueF with
        /// its merge value.
        /// </summary>
        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            var renameField = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
            if (renameField != null && renameField.newValue == true)
            {
                return renameField.value;
            }

            // Each vocabulary item is applied in list order to the already-replaced text, so a
            // later item can also act on text inserted by an earlier one.
            foreach (RegionalVocab item in regionalVocab)
            {
                valueF = valueF.Replace(item.MergeName, item.MergeValue);
            }

            // Once both a brace and a closing brace are present, every brace is removed. For
            // example, "{Odometer}" with no vocabulary match becomes "Odometer".
            if (valueF.Contains('{') && valueF.Contains('}'))
            {
                valueF = valueF.Replace("{", "").Replace("}", "");
            }
            return valueF;
        }

        /// <summary>
        /// Empties allRenameFields and then replaces it with the server's answer for the given type
        /// name and field names. The answer includes regional vocabulary, so callers should load
        /// that vocabulary first. Always returns true.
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

            allRenameFields = await (await _httpClient.PostAsJsonAsync("/GetRenamedFieldsNA", renameFieldsData, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            })).Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            return true;
        }

        /// <summary>
        /// Works like GetRenamedFields, but fills allRenameFieldsVis from the visibility endpoint
        /// and sends no regional vocabulary. Always returns true.
        /// </summary>
        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {
            allRenameFieldsVis.Clear();

            await httpService.setToken();
            var renameFieldsDataVis = new renameFieldsData
                {
                    value = value,
                    renameFields = renameFields,
                    fieldName = fieldNames,
                    typeName = _type.Name
                };

            allRenameFieldsVis = await (await _httpClient.PostAsJsonAsync("/GetRenamedFieldsVisAPINA", renameFieldsDataVis, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            })).Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            return true;
        }

        /// <summary>
        /// Appends to ActionItems rather than replacing it, so each call adds another pair of
        /// entries.
        /// </summary>
        private async Task loadActionList()
        {

            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Save Column Visibility"
            });

            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Save Column Order"
            });

        }

        /// <summary>
        /// Clone and Delete are always appended. UnDelete is added only for admins. The list is
        /// appended to, not rebuilt.
        /// </summary>
        private async Task loadBatchList()
        {

            batchItems.Add(new DropDownMenuItem()
            {
                Text = "Clone"
            });

            batchItems.Add(new DropDownMenuItem()
            {
                Text = "Delete"
            });

            if (permissionsMethods.isAdmin())
            {
                batchItems.Add(new DropDownMenuItem()
                {
                    Text = "UnDelete"
                });
            }

        }

        /// <summary>
        /// Builds the quick-view list with item counts: "0" for all assets, "2" for available ones,
        /// and "100" for deleted ones, which only admins get. For example, with 40 assets the first
        /// entry reads "All Assets - 40".
        /// </summary>
        private async Task loadQuickItemList()
        {
            quickViewData.Clear();
            List<Filter> data = new List<Filter>();

            // A single token call is made before the two or three count requests that follow.
            await httpService.setToken();
            CancellationToken CT = new System.Threading.CancellationToken();

            var CC = await _httpClient.GetFromJsonAsync<int>("/GetAssetsCount", new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            }, CT);
            var aCC = await _httpClient.GetFromJsonAsync<int>("/GetAvailableAssetsCount", new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            }, CT);
            // Keeps the total asset count in CCg for use elsewhere in the component.
            CCg = CC;

            data.Add(new Filter { ID = "0", Text = "All Assets - " + CC.ToString() });
            data.Add(new Filter { ID = "2", Text = "Available - " + aCC.ToString() });

            if (permissionsMethods.isAdmin())
            {
                var iCC = await _httpClient.GetFromJsonAsync<int>("/GetInactiveAssetsCount", new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                }, CT);
                data.Add(new Filter { ID = "100", Text = "Deleted Assets - " + iCC.ToString() });
            }

            // Assigns the new list in one step, so the dropdown never sees a half-built list.
            quickViewData = data;
            StateHasChanged();
        }

        /// <summary>
        /// Persists the selected hierarchy ID under the key that OnAfterRenderAsync reads on the
        /// next first render. A null selection is saved as null.
        /// </summary>
        private async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<Nullable<int>, HierarchyDefinitions> args)
        {
            await localStorage.SetItemAsync("rowUserHierarchyFiltersAss", args.Value);
        }

        /// <summary>
        /// Copies each property of columnsVisSettings onto the public instance property of this
        /// component that has the same name. Names with no matching property are skipped. It needs
        /// columnsVisSettings to be loaded first. Always returns true.
        /// </summary>
        private async Task<bool> getColumnVisInit()
        {
            PropertyInfo[] properties = columnsVisSettings.GetType().GetProperties();
            foreach (PropertyInfo prop in properties)
            {
                object propValue = prop.GetValue(columnsVisSettings);
                string pName = prop.Name;
                PropertyInfo s = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
                if (s != null)
                {
                    s.SetValue(this, propValue);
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
        /// Does nothing when the grid is not yet created. Otherwise it syncs the settings object
        /// with the grid and saves it to the server.
        /// </summary>
        private async Task<bool> setColumnVisInit()
        {

            if (mainDataGrid != null)
            {

                List<GridColumn> visGC = await mainDataGrid.GetVisibleColumnsAsync();
                List<GridColumn> gColumns = await mainDataGrid.GetColumnsAsync();

                foreach (PropertyInfo prop in columnsVisSettings.GetType().GetProperties())
                {
                    object propValue = prop.GetValue(columnsVisSettings);
                    string pName = prop.Name;

                    // Only settings whose name matches a grid column's Uid are updated. Other
                    // settings keep their current values when saved.
                    bool isInColumns = gColumns.Any(x => x.Uid == pName);
                    if (isInColumns == true)
                    {

                        // A column counts as visible when its Uid is among the grid's visible
                        // columns. For example, a hidden column with Uid "Make" sets the Make
                        // setting to false.
                        bool isvis = visGC.Any(x => x.Uid == pName);
                        if (isvis == true)
                        {
                            columnsVisSettings.GetType().GetProperty(pName).SetValue(columnsVisSettings, true);
                        }
                        else
                        {
                            columnsVisSettings.GetType().GetProperty(pName).SetValue(columnsVisSettings, false);
                        }
                    }
                }

                await httpService.setToken();
                // The whole settings object, including entries that were not updated, is sent in
                // one PUT, and the returned bool is read but not kept.
                await (await _httpClient.PutAsJsonAsync("/saveColumnVisibilityAssetListAPI", columnsVisSettings, new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

            }

            return true;
        }

        /// <summary>
        /// Reacts only to the grid's DataReady action. Column visibility is saved only when
        /// SubscriptionStatus is 0. After a 200 ms wait, the columns are auto-fitted and a render
        /// is requested.
        /// </summary>
        public async void onComplete(Syncfusion.Blazor.Grids.ActionEventArgs<Asset> Args)
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.DataReady)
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
