/*
 * Holds the supplier list page's filter, search, batch-action and paging handlers. Most filter
 * changes are only written to browser local storage under per-filter keys. Searching, changing the
 * quick view and paging all end in quickViewUpdateAsync, which reads the active quick view from
 * the "QuickViewSup" key and reloads the list for currentPage. The set* loaders fetch lookup lists
 * from the server into observable collections that the filter controls bind to. The shouldClose
 * flag is shared by the selection handlers and OnDropDownButtonClose to keep the filter drop-down
 * open while the user picks values.
 */
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Calendars;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Linq.Expressions;
using System.Reflection;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    public partial class SuppliersList
    {
        /// <summary>
        /// Copies values from this component onto columnsVisSettings by reflection. For each
        /// property of the settings object it looks for a public instance property on this
        /// component with exactly the same name; when one exists, its current value is written into
        /// the settings object. Settings properties with no same-named component property keep
        /// their value. The method contains no await, so it completes synchronously.
        /// </summary>
        private async Task setColumnVisInitOLD()
        {
            var ps = columnsVisSettings.GetType().GetProperties();

            foreach(var p in ps)
            {
                var pval = p.GetValue(columnsVisSettings);
                var pName = p.Name;

                // The list of the component's properties is built on every pass of the loop. The
                // name match is ordinal and case-sensitive.
                PropertyInfo[] contProps = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.Instance);
                PropertyInfo? contpName = contProps.FirstOrDefault(v => v.Name == pName);
                if (contpName != null)
                {
                    var contPval = contpName.GetValue(this);
                    // SetValue throws if the component property's value cannot be assigned to the
                    // settings property's type.
                    p.SetValue(columnsVisSettings, contPval);

                }
            }
        }
        /// <summary>
        /// Stores the row-count choice both in maxResults and under "rowFilterSup", so the choice
        /// survives a reload. Convert.ToInt32 turns a null value into 0 and throws FormatException
        /// on non-numeric text such as "ten".
        /// </summary>
        private async void onRowFilterChange(ChangeEventArgs<string, Filter> args)
        {
            maxResults = Convert.ToInt32(args.Value);
            await localStorage.SetItemAsync<string>("rowFilterSup", args.Value);
            maxResults = Convert.ToInt32(args.Value);

            var qVal = await localStorage.GetItemAsync<string>("QuickViewSup");

        }
        /// <summary>
        /// Persists the selected user id, which may be null when the selection is cleared, under
        /// "rowUserFiltersSup".
        /// </summary>
        private async void onRowUsersChange(ChangeEventArgs<int?, MiniUser> args)
        {
            await localStorage.SetItemAsync<int?>("rowUserFiltersSup", args.Value);

        }
        /// <summary>
        /// Resolves a user id to its profile before storing it. Any non-zero id is posted to the
        /// server, and the returned ProfileDataID is what goes into "rowUserFiltersSup". Zero means
        /// "no user", so it clears the stored filter to null without a server call.
        /// </summary>
        private async void onRowUsersChange(int args)
        {
            if (args != 0)
            {
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var myContent = await _httpClient.PostAsJsonAsync<int>($"/GetProfileDataByIdAsync", args, options);
                var res = await myContent.Content.ReadFromJsonAsync<ProfileData>(options);
                // Dereferences res directly, so an empty or "null" response body throws here and
                // nothing is stored.
                int? userId = res.ProfileDataID;

                await localStorage.SetItemAsync<int?>("rowUserFiltersSup", userId);
            }
            else
            {
                await localStorage.SetItemAsync<int?>("rowUserFiltersSup", null);

            }
        }
        /// <summary>
        /// Each multi-select handler below only persists the chosen values as an array under its
        /// own local storage key. The list itself is not reloaded until a search, quick view change
        /// or page change runs.
        /// </summary>
        private async void onRowFilterRegionChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<int?[]> args)
        {
            await localStorage.SetItemAsync<int?[]>("rowRegionFiltersSup", args.Value);

        }
        private async void onRowFilterStageChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync<string[]>("rowStageFiltersSup", args.Value);

        }
        private async void onRowFilterLeadSourceChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync<string[]>("rowLeadSourceFiltersSup", args.Value);

        }
        private async void onRowFilterLeadStatusChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync<string[]>("rowLeadStatusFiltersSup", args.Value);

        }
        private async void onRowFilterPotentialStatusChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync<string[]>("rowPotentialStatusFiltersSup", args.Value);

        }
        /// <summary>
        /// The customer-type selection is stored under "rowSupplierTypeFilters", a key without the
        /// "Sup" suffix used by the other filters.
        /// </summary>
        private async void onRowFilterCustomerTypeChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync<string[]>("rowSupplierTypeFilters", args.Value);

        }

        /// <summary>
        /// Runs the search for the text last captured by searchChanged. The spinner is shown on the
        /// grid when it exists, and otherwise on the standalone SpinnerObj. The same choice is made
        /// again afterwards to hide whichever spinner was shown.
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

            // A new search always starts from the first page.
            currentPage = 1;
            if(searchText == null)
            {
                // Null is normalised to "" so local storage holds a string rather than null.
                searchText = "";
            }
            await localStorage.SetItemAsync<string>("searchTextSup", searchText);
            var val = await localStorage.GetItemAsync<string>("QuickViewSup");

            if (val != null)
            {
                await quickViewUpdateAsync(Convert.ToInt32(val));

            }
            else
            {
                // With no stored quick view, val is null, so Convert.ToInt32 yields 0. The reload
                // then goes to SearchCurrent(0), and rowVal is reset to "10".
                rowVal = "10";
                await quickViewUpdateAsync(Convert.ToInt32(val));

            }

            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
            else
            {
                await SpinnerObj.HideAsync();
            }
        }
        public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            string val = args.Value;
        }
        /// <summary>
        /// Only records the text. No search runs until searchEntity is called.
        /// </summary>
        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            string val = args.Value;
            searchText = args.Value;

        }

        /// <summary>
        /// Dispatches a batch menu choice by exact match on the item's display text, so renaming a
        /// menu item breaks its handler. When the grid exists, the selection is refreshed from it
        /// first. Otherwise the previous selectedConts is used.
        /// </summary>
        public async void batchClick(MenuEventArgs args)
        {
            if (mainDataGrid != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            }

            if (args.Item.Text == "Clone")
            {
                // Cloning is gated on the EditSuppliers permission. Without it, only an alert is
                // shown.
                if (permissionsMethods.Permission.EditSuppliers == true)
                {
                    if(selectedConts.Count > 0)
                    {
                        // The flag lets the clone dialog be rendered. The re-render is forced
                        // before openDialog is called.
                        CanRenderClone = true;
                        await InvokeAsync(StateHasChanged);

                        // The method waits one second between that re-render and opening the
                        // dialog, except on Android and iOS, where it opens straight away.
                        if(OperatingSystem.IsAndroid() != true && OperatingSystem.IsIOS() != true) {
                            await Task.Delay(1000);
                        }


                        CloneDialog.openDialog();
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a supplier.");

                }

            }
            if (args.Item.Text == "Delete")
            {
                if (permissionsMethods.Permission.DeleteSuppliers == true)
                {
                    if (selectedConts.Count > 0)
                    {
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);

                        if (OperatingSystem.IsAndroid() != true && OperatingSystem.IsIOS() != true)
                        {
                            await Task.Delay(1000);
                        }

                        // Quick view "100" is treated as the deleted-items view. A delete request
                        // there only shows an alert, even though the delete dialog was already
                        // allowed to render.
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
                    AlertDialogs.openDialog("No Permission", "You do not have permission to delete a supplier.");

                }

            }

            if (args.Item.Text == "Allow on Mobile")
            {
                if (permissionsMethods.Permission.EditSuppliers == true)
                {
                    // Requires at least one selected row. It sends a setMobileAccessCustomerData
                    // carrying only allow = true. The boolean reply is read but does not change
                    // what happens next.
                    if (selectedConts.Any())
                    {
                        var data = new setMobileAccessCustomerData
                        {
                            allow = true
                        };

                        await httpService.setToken();

                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var result = await _httpClient.PutAsJsonAsync<setMobileAccessCustomerData>($"/SetMobileAccessC", data, options);
                        var res = await result.Content.ReadFromJsonAsync<bool>(options);


                    }

                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a supplier.");

                }
            }

            if (args.Item.Text == "Hide on Mobile")
            {
                if (permissionsMethods.Permission.EditSuppliers == true)
                {
                    // Mirrors "Allow on Mobile", but sends allow = false.
                    if (selectedConts.Any())
                    {
                        var data = new setMobileAccessCustomerData
                        {
                            allow = false
                        };

                        await httpService.setToken();
                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var result = await _httpClient.PutAsJsonAsync<setMobileAccessCustomerData>($"/SetMobileAccessC", data, options);
                        var res = await result.Content.ReadFromJsonAsync<bool>(options);
                    }


                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a supplier.");

                }
            }

            // Sends the whole selected record list to the server to restore it. It then returns to
            // page 1, hides the batch controls and reruns the current quick view so the restored
            // rows drop out of it.
            if (args.Item.Text == "UnDelete")
            {
                if (selectedConts.Count() > 0)
                {
                    await httpService.setToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var result = await _httpClient.PutAsJsonAsync<List<MiniCustomerSearch>>($"/UnDeleteSuppliers", selectedConts, options);
                    var res = await result.Content.ReadFromJsonAsync<bool>(options);
                    currentPage = 1;
                    await hideBatch();
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    StateHasChanged();
                }

            }

        }

        /// <summary>
        /// Both dialog-close callbacks ignore their argument and only trigger a re-render.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void groupDialogClosed(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Central reload used by search, quick view changes and paging. View 1 loads recent items.
        /// Every other value, including 0 from a missing view, is passed to SearchCurrent as the
        /// view id. The quick item list is reloaded afterwards in every case.
        /// </summary>
        private async Task quickViewUpdateAsync(int val)
        {
            if (val == 1)
            {
                await SearchRecents();
            }
            else
            {
                await SearchCurrent(val);
            }

            await loadQuickItemList(); ;

        }
        private async void quickViewChange(ChangeEventArgs<string, Filter> args)
        {
            // Clears hasRendered and returns to page 1 before the new view is persisted and
            // loaded, so the first results of the new view start from page 1.
            hasRendered = false;            
            currentPage = 1;
            await localStorage.SetItemAsync<string>("QuickViewSup", args.Value);

            await quickViewUpdateAsync(Convert.ToInt32(args.Value));

        }
        /// <summary>
        /// Cancels every close of the filter drop-down button unless shouldClose has been set. When
        /// a close is allowed, the user drop-down list is closed as well, and the flag is reset.
        /// The next close attempt is therefore cancelled again unless something sets shouldClose to
        /// true first.
        /// </summary>
        public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
        {
            if (!shouldClose)
            {
                args.Cancel = true;
                return;
            }
            userDDList?.closeMan();

            shouldClose = false;
        }

        /// <summary>
        /// Every set* loader below first sets the auth token and then fetches its list. The result
        /// is wrapped in a new ObservableCollection, which replaces the field the controls bind to.
        /// A null response makes the ObservableCollection constructor throw ArgumentNullException.
        /// </summary>
        public async Task setHierarchy()
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _hierarchyDefsinit = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>($"/GetHierarchyDefs", options);

            _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(_hierarchyDefsinit);

        }
        public async Task setGroups()
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _groupDefsinit = await _httpClient.GetFromJsonAsync<List<Groups>>($"/GetGroups", options);

            _groupDefs = new ObservableCollection<Groups>(_groupDefsinit);

        }
        public async Task setUsers()
        {
            await httpService.setToken();

            // An empty search argument with null hierarchy and team values is sent, so the
            // server's filtering decides which company users come back.
            var searchObj = new getProfileDataSimpleData
            {
                searcharg = "",
                HierarchyVal = null,
                teamID = null
            };

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _usersinit = await _httpClient.PostAsJsonAsync<getProfileDataSimpleData>($"/GetAllCompanyUsersMiniSimpleTask", searchObj, options);
            var result = await _usersinit.Content.ReadFromJsonAsync<List<MiniUser>>(options);
            UsersL = new ObservableCollection<MiniUser>(result);

        }
        public async Task setRegions()
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _regionsinit = await _httpClient.GetFromJsonAsync<List<Regions>>($"/GetRegions", options);

            _regions = new ObservableCollection<Regions>(_regionsinit);

        }
        public async Task setStages()
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _stagesinit = await _httpClient.GetFromJsonAsync<List<Stage>>($"/GetStages", options);

            _stages = new ObservableCollection<Stage>(_stagesinit);

        }
        public async Task setLeadSources()
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _leadsourcesinit = await _httpClient.GetFromJsonAsync<List<LeadSource>>($"/GetLeadSources", options);

            _leadsources = new ObservableCollection<LeadSource>(_leadsourcesinit);

        }
        public async Task setLeadStatuses()
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _leadstatusesinit = await _httpClient.GetFromJsonAsync<List<LeadStatus>>($"/GetLeadStatuses", options);

            _leadstatuses = new ObservableCollection<LeadStatus>(_leadstatusesinit);

        }
        public async Task setPotentialStatuses()
        {
            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _potentialstatusesinit = await _httpClient.GetFromJsonAsync<List<PotentialStatus>>($"/GetPotentialStatuses", options);

            _potentialstatuses = new ObservableCollection<PotentialStatus>(_potentialstatusesinit);

        }
        /// <summary>
        /// The customer types come from a local enum, not from the server, so no token is needed.
        /// </summary>
        public async Task setCustomerTypes()
        {
            var _custTypesinit = await GetCustomerTypes();

            _customertypes = _custTypesinit;
        }

        /// <summary>
        /// These selection and popup handlers only set shouldClose to false. This keeps
        /// OnDropDownButtonClose cancelling the close while the user is still picking filter
        /// values.
        /// </summary>
        private async void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter> args)
        {
            shouldClose = false;

        }
        private async void rowsSelectH(Syncfusion.Blazor.DropDowns.SelectEventArgs<HierarchyDefinitions> args)
        {
            shouldClose = false;

        }
        private async void rowsSelectG(Syncfusion.Blazor.DropDowns.SelectEventArgs<Groups> args)
        {
            shouldClose = false;

        }

        private async void regionsSelect(Syncfusion.Blazor.DropDowns.PopupEventArgs args)
        {
            shouldClose = false;

        }
        private async void DatePickerSel(Syncfusion.Blazor.Calendars.RangePickerEventArgs<DateTime?> args)
        {
            shouldClose = false;

        }

        /// <summary>
        /// Builds drop-down items from Customers.CustomerTypeEnum, with the enum names taken in
        /// value order. Any name containing "None" is dropped; the check is a case-sensitive
        /// substring match. The remaining names are parsed back to enum values.
        /// </summary>
        public async Task<ObservableCollection<custTypeEnumStrings>> GetCustomerTypes()
        {
            var custStrings = Enum.GetNames(typeof(Customers.CustomerTypeEnum)).ToList();

            var custEnums = new ObservableCollection<Customers.CustomerTypeEnum>();
            custStrings.Where(e => !e.Contains("None")).ToList().ForEach(x => {
                custEnums.Add((Customers.CustomerTypeEnum)Enum.Parse(typeof(Customers.CustomerTypeEnum), x, true));
            });

            var custEnumStrings = new ObservableCollection<custTypeEnumStrings>();
            // IDs are the 1-based positions in the filtered list, not the enum's numeric values.
            // For example, names X, None and Y give items "1" = X and "2" = Y.
            int cnt = 1;
            foreach (Customers.CustomerTypeEnum c in custEnums)
            {
                var m = new custTypeEnumStrings();
                m.ID = cnt.ToString();
                m.Text = c.ToString();
                custEnumStrings.Add(m);
                cnt += 1;
            }



            return custEnumStrings;

        }
        public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args)
        {
        }

        /// <summary>
        /// Jumps to the clicked page and reloads it using the stored quick view. Unlike the Move*
        /// handlers, it leaves butdis unchanged.
        /// </summary>
        public async void pageClick(int PageN)
        {
            currentPage = PageN;
            var val = await localStorage.GetItemAsync<string>("QuickViewSup");
            await quickViewUpdateAsync(Convert.ToInt32(val));
        }

        /// <summary>
        /// Each Move* handler sets butdis to disable the paging buttons, changes currentPage and
        /// reloads with the stored quick view. MoveBack and MoveNext step by one from the current
        /// page. MoveFirst and MoveLast jump to the ends.
        /// </summary>
        private async void MoveFirst()
        {
            butdis = true;
            currentPage = 1;
            var val = await localStorage.GetItemAsync<string>("QuickViewSup");
            await quickViewUpdateAsync(Convert.ToInt32(val));

        }
        private async void MoveBack()
        {
            butdis = true;
            currentPage -= 1;
            var val = await localStorage.GetItemAsync<string>("QuickViewSup");
            await quickViewUpdateAsync(Convert.ToInt32(val));

        }
        private async void MoveNext()
        {
            butdis = true;
            currentPage += 1;
            var val = await localStorage.GetItemAsync<string>("QuickViewSup");
            await quickViewUpdateAsync(Convert.ToInt32(val));

        }
        private async void MoveLast()
        {
            butdis = true;
            // The last page number comes from noPages. Convert.ToInt32 rounds a fractional value
            // to the nearest integer, with halves going to the even number.
            currentPage = Convert.ToInt32(noPages);
            var val = await localStorage.GetItemAsync<string>("QuickViewSup");
            await quickViewUpdateAsync(Convert.ToInt32(val));

        }

    }
}
