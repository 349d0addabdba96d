/*
 * Handles the filter bar, search box, batch menu and paging of the sites list. Filter dropdown
 * changes are written straight into browser local storage under per-filter keys. Searching, paging
 * and quick-view changes all go through quickViewUpdateAsync, which runs either the recents search
 * or the current search for the stored quick-view number and then reloads the quick item list. The
 * shouldClose flag is shared between the popup and select handlers and OnDropDownButtonClose, and
 * decides whether the filter menu may close. Each server call first refreshes the token through
 * httpService, then exchanges JSON using reference-preserving options.
 */
using Blazored.LocalStorage;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Components;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared;
using static mibetix.shared.ModelsCore.Customers;

namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    public partial class SitesList : ComponentBase
    {

        /// <summary>
        /// Selecting a hierarchy row clears shouldClose so the surrounding dropdown menu stays
        /// open. The handlers below do the same for the other filter popups, the date range picker
        /// and the user list.
        /// </summary>
        private async void rowsSelectH(SelectEventArgs<HierarchyDefinitions> args)
        {
            shouldClose = false;
        }

        private async void regionsSelect(PopupEventArgs args)
        {
            shouldClose = false;
        }
        private async void filtersSelect(PopupEventArgs args)
        {
            shouldClose = false;
        }
        private async void leadsourcesSelect(PopupEventArgs args)
        {
            shouldClose = false;
        }
        private async void leadstatusesSelect(PopupEventArgs args)
        {
            shouldClose = false;
        }
        private async void potentialstatusesSelect(PopupEventArgs args)
        {
            shouldClose = false;
        }
        private async void customertypesSelect(PopupEventArgs args)
        {
            shouldClose = false;
        }
        private async void DatePickerSel(RangePickerEventArgs<DateTime?> args)
        {
            shouldClose = false;
        }

        /// <summary>
        /// A value of 0 clears the stored user filter. Any other value is posted to the profile
        /// endpoint, and the ProfileDataID from the response, not the incoming number, is what gets
        /// stored.
        /// </summary>
        private async void onRowUsersChange(int args)
        {
            if (args != 0)
            {
                await httpService.setToken();
                int? userVal;

                // Case-sensitive property names and preserved references mean the JSON must use
                // the exact property names and may carry $id/$ref metadata. Every request in this
                // file uses these same settings.
                JsonSerializerOptions options = new()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The id is sent as the bare JSON body and the response is read back as
                // ProfileData.
                var user = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", args, options)).Content.ReadFromJsonAsync<ProfileData>(options);
                userVal = user.ProfileDataID;
                await localStorage.SetItemAsync<int?>("rowUserFiltersSite", userVal);
            }
            else
            {
                await localStorage.SetItemAsync<int?>("rowUserFiltersSite", null);
            }
        }
        /// <summary>
        /// The filter change handlers store the selected ids as they arrive, possibly null or
        /// empty, under their own key. They do not rerun the search themselves.
        /// </summary>
        private async void onRowFilterRegionChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            await localStorage.SetItemAsync<int?[]>("rowRegionFiltersSite", args.Value);
        }
        private async void onRowFilterStageChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            await localStorage.SetItemAsync<int?[]>("rowSiteStageFiltersSite", args.Value);
        }

        private async void onRowFilterLeadSourceChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            await localStorage.SetItemAsync<int?[]>("rowSiteLeadSourceFiltersSite", args.Value);
        }

        private async void onRowFilterLeadStatusChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            await localStorage.SetItemAsync<int?[]>("rowSiteLeadStatusFiltersSite", args.Value);
        }

        private async void onRowFilterPotentialStatusChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            await localStorage.SetItemAsync<int?[]>("rowSitePotentialStatusFiltersSite", args.Value);
        }

        private async void onRowFilterCustomerTypeChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            // Key names must match wherever they are read back, so this one is kept exactly as
            // written even though it lacks the suffix the others share.
            await localStorage.SetItemAsync<int?[]>("rowSiteTypeFilters", args.Value);
        }
        /// <summary>
        /// Runs a fresh search from page 1 with the current text. It uses the grid's own spinner
        /// once the grid exists, and the standalone spinner before that.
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
            // A null search box is stored as an empty string, so later reads of the key get text
            // rather than null.
            if (searchText == null)
            {
                searchText = "";
            }
            await localStorage.SetItemAsync<string>("searchTextSite", searchText);
            string quickViewLoad = await localStorage.GetItemAsync<string>("QuickViewSite");
            // The stored quick view decides which search runs; for example, a stored "1" runs the
            // recents search.
            if (quickViewLoad != null)
            {
                await quickViewUpdateAsync(Convert.ToInt32(quickViewLoad));
            }
            else
            {
                // With no stored quick view, rowVal is set to "10" and Convert.ToInt32 of null
                // yields 0, so the current search runs with 0.
                rowVal = "10";
                await quickViewUpdateAsync(Convert.ToInt32(quickViewLoad));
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

        /// <summary>
        /// Reads the typed value without storing it; searchText only changes in searchChanged when
        /// the textbox raises its Changed event.
        /// </summary>
        public void Input(InputEventArgs args)
        {
            var value = args.Value;
        }

        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            var value = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// Dispatches on the exact menu item text, so renaming an item in the markup disables its
        /// branch. The selection is refreshed from the grid only when the grid exists; otherwise
        /// the selectedConts already held is used.
        /// </summary>
        public async void batchClick(MenuEventArgs args)
        {
            if (mainDataGrid != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            }

            // Clone and Delete need a non-empty selection and do nothing without one; the
            // permission alert shows only when the right is missing.
            if (args.Item.Text == "Clone")
                if (permissionsMethods.Permission.EditSites)
                {
                    if (selectedConts.Count > 0)
                    {
                        // Setting CanRenderClone and re-rendering lets the markup create the clone
                        // dialog. The one-second wait, skipped on Android and iOS, gives that
                        // render time before openDialog is called on the reference.
                        CanRenderClone = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            await Task.Delay(1000);

                        CloneDialog.openDialog();
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }
            if (args.Item.Text == "Delete")
                if (permissionsMethods.Permission.DeleteSites)
                {
                    if (selectedConts.Count > 0)
                    {
                        // Same render-then-wait-then-open sequence as the Clone branch.
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            await Task.Delay(1000);

                        // Quick view "100" is treated as the deleted-items view, where deleting
                        // again is refused with an alert instead of opening the dialog.
                        if (QuickViewVal == "100")
                        {
                            AlertDialogs.openDialog("Already Deleted", "Cannot delete already deleted items.");

                        }
                        else
                            DeleteDialog.openDialog();

                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to delete a contact.");
                }

            if (args.Item.Text == "UnDelete")
            {
                // Sends the whole selection for restore, then returns to page 1, hides the batch
                // bar and reloads the current quick view so the list reflects the change.
                if (selectedConts.Count > 0)
                {

                    await httpService.setToken();

                    ///undelete contacts
                    JsonSerializerOptions options = new()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // PUT with the selected records as the body; the endpoint answers with a bool.
                    await (await _httpClient.PutAsJsonAsync("/UnDeleteMiniCustomerSearch", selectedConts, options)).Content.ReadFromJsonAsync<bool>(options);

                    currentPage = 1;
                    await hideBatch();
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    StateHasChanged();


                }

            }

            if (args.Item.Text == "Allow on Mobile")
            {
                if (permissionsMethods.Permission.EditSites)
                {
                    if (selectedConts.Any())
                    {
                        // The request body holds the selected sites and the allow flag; true shows
                        // the selection on mobile and false hides it.
                        var data = new setMobileAccessCustomerData { allow = true, cs = selectedConts };

                        await httpService.setToken();

                        JsonSerializerOptions options = new()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        await (await _httpClient.PutAsJsonAsync("/SetMobileAccessC", data, options)).Content.ReadFromJsonAsync<bool>(options);
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }
            }
            // Mirror of the branch above with allow set to false; neither mobile branch reloads
            // the list afterwards.
            if (args.Item.Text == "Hide on Mobile")
            {
                if (permissionsMethods.Permission.EditSites)
                {
                    if (selectedConts.Any())
                    {
                        var data = new setMobileAccessCustomerData { allow = false, cs = selectedConts };
                        await httpService.setToken();

                        JsonSerializerOptions options = new()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        await (await _httpClient.PutAsJsonAsync("/SetMobileAccessC", data, options)).Content.ReadFromJsonAsync<bool>(options);
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
                }
            }
            // Opens its dialog after the same render-then-wait sequence, without checking whether
            // any rows are selected.
            if (args.Item.Text == "Assign Parent")
            {
                if (permissionsMethods.Permission.EditSites)
                {
                    CanRenderAssignParent = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        await Task.Delay(1000);

                    AssignParent.openDialog();
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a site.");
                }
            }
        }
        /// <summary>
        /// Both dialog-closed callbacks only re-render, so the page shows whatever state the dialog
        /// left behind.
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
        /// Quick view 1 runs SearchRecents, and any other value, including 0, is passed to
        /// SearchCurrent. Both are followed by loadQuickItemList and a re-render. Every caller in
        /// this file sets currentPage before calling this.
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
            await loadQuickItemList();
            StateHasChanged();


        }

        /// <summary>
        /// Changing the quick view resets to page 1, clears hasRendered and stores the choice, so
        /// later searches and paging reuse it.
        /// </summary>
        private async void quickViewChange(ChangeEventArgs<string, Filter> args)
        {
            hasRendered = false;
            currentPage = 1;
            await localStorage.SetItemAsync<string>("QuickViewSite", args.Value);

            await quickViewUpdateAsync(Convert.ToInt32(args.Value));
        }

        /// <summary>
        /// Cancels the menu close while shouldClose is false, which is how a selection inside a
        /// filter popup keeps the menu open. When the close goes ahead, the user dropdown is closed
        /// too and the flag is reset, so the next close again needs shouldClose set to true first.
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
        /// Loads all company users into UsersL, using an empty search and no hierarchy or team
        /// limit.
        /// </summary>
        public async Task setUsers()
        {
            await httpService.setToken();

            var cV = new getProfileDataSimpleData
            {
                searcharg = "",
                HierarchyVal = null,
                teamID = null,
            };

            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // Posts the empty filter and reads back MiniUser records.
            var Users = await (await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", cV, options)).Content.ReadFromJsonAsync<List<MiniUser>>(options);
            UsersL = new ObservableCollection<MiniUser>(Users);
        }

        private async void rowsSelectT(SelectEventArgs<MiniUser> args)
        {
            shouldClose = false;
        }

        /// <summary>
        /// Single-row counterpart of the batch Clone path. It opens the dialog for orderID after
        /// the same render-then-wait sequence.
        /// </summary>
        public async void callClone(bool args, int? orderID)
        {
            if (permissionsMethods.Permission.EditSites)
            {
                CanRenderClone = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);
                CloneDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a site.");
            }
        }

        /// <summary>
        /// Single-row counterpart of the batch Delete path. It opens the dialog for orderID after
        /// the same render-then-wait sequence.
        /// </summary>
        public async void callDelete(bool args, int? orderID)
        {
            if (permissionsMethods.Permission.DeleteSites)
            {
                CanRenderDelete = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);
                DeleteDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a site.");
            }
        }

        /// <summary>
        /// Each lookup loader refreshes the token, GETs a list and wraps it in a new
        /// ObservableCollection, replacing the previous collection rather than editing it.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();


            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var regions = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options);
            _regions = new ObservableCollection<Regions>(regions);
        }

        public async Task setStages()
        {
            await httpService.setToken();


            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var regions = await _httpClient.GetFromJsonAsync<List<Stage>>("/GetStages", options);
            _stages = new ObservableCollection<Stage>(regions);
        }

        public async Task setLeadSources()
        {
            await httpService.setToken();


            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var regions = await _httpClient.GetFromJsonAsync<List<LeadSource>>("/GetLeadSources", options);
            _leadsources = new ObservableCollection<LeadSource>(regions);
        }

        public async Task setHierarchy()
        {
            await httpService.setToken();


            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var regions = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", options);
            _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(regions);
        }

        public async Task setLeadStatuses()
        {
            await httpService.setToken();


            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var regions = await _httpClient.GetFromJsonAsync<List<LeadStatus>>("/GetLeadStatuses", options);
            _leadstatuses = new ObservableCollection<LeadStatus>(regions);
        }

        public async Task setPotentialStatuses()
        {
            await httpService.setToken();


            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var regions = await _httpClient.GetFromJsonAsync<List<PotentialStatus>>("/GetPotentialStatuses", options);
            _potentialstatuses = new ObservableCollection<PotentialStatus>(regions);
        }

        /// <summary>
        /// Customer types are built locally from the enum, with no server call.
        /// </summary>
        public async Task setCustomerTypes()
        {
            _customertypes = await GetCustomerTypes();
        }

        /// <summary>
        /// Builds the customer type choices from the enum names, leaving out any name containing
        /// "None". IDs are running positions starting at 1, not the enum's numeric values. With
        /// names A, None, B, A gets "1" and B gets "2", so adding or reordering enum members shifts
        /// the IDs of those after it.
        /// </summary>
        public async Task<ObservableCollection<custTypeEnumStrings>> GetCustomerTypes()
        {
            var custTypes = Enum.GetNames(typeof(CustomerTypeEnum)).ToList();
            ObservableCollection<CustomerTypeEnum> custEnums = new ObservableCollection<CustomerTypeEnum>();
            custTypes.Where(e => e.Contains("None") == false).ToList().ForEach(x =>
            {
                // Parsing ignores case, though the names come from the enum itself and so always
                // match.
                custEnums.Add((CustomerTypeEnum)Enum.Parse(typeof(CustomerTypeEnum), x, true));
            });

            var customertypes = new ObservableCollection<custTypeEnumStrings>();
            var z = 1;
            foreach (Customers.CustomerTypeEnum item in custEnums)
            {
                var custType = new custTypeEnumStrings();
                custType.ID = z.ToString();
                custType.Text = item.ToString();
                customertypes.Add(custType);

                z++;
            }

            return customertypes;

        }

        public void OnDropDownListOpen(BeforeOpenEventArgs args)
        {
        }


        /// <summary>
        /// Jumps to page PageN and reloads using the stored quick view.
        /// </summary>
        public async void pageClick(int PageN)
        {
            currentPage = PageN;
            string quickViewLoad = await localStorage.GetItemAsync<string>("QuickViewSite");

            await quickViewUpdateAsync(Convert.ToInt32(quickViewLoad));
        }

        /// <summary>
        /// Each move handler sets butdis, changes currentPage and reloads with the stored quick
        /// view. MoveBack and MoveNext subtract or add one with no bounds check in these methods.
        /// </summary>
        private async void MoveFirst()
        {
            butdis = true;
            currentPage = 1;
            string quickViewLoad = await localStorage.GetItemAsync<string>("QuickViewSite");
            await quickViewUpdateAsync(Convert.ToInt32(quickViewLoad));
        }
        private async void MoveBack()
        {
            butdis = true;
            currentPage = currentPage - 1;
            string quickViewLoad = await localStorage.GetItemAsync<string>("QuickViewSite");
            await quickViewUpdateAsync(Convert.ToInt32(quickViewLoad));
        }

        private async void MoveNext()
        {
            butdis = true;
            currentPage = currentPage + 1;
            string quickViewLoad = await localStorage.GetItemAsync<string>("QuickViewSite");
            await quickViewUpdateAsync(Convert.ToInt32(quickViewLoad));
        }

        private async void MoveLast()
        {
            butdis = true;
            // Convert.ToInt32 turns a null noPages into 0, so the last page then becomes page 0.
            currentPage = Convert.ToInt32(noPages);
            string quickViewLoad = await localStorage.GetItemAsync<string>("QuickViewSite");
            await quickViewUpdateAsync(Convert.ToInt32(quickViewLoad));
        }


    }
}
