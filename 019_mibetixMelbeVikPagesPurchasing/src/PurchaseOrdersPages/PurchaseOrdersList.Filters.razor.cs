/*
 * Backs the purchase order list page: it builds the toolbar menus and a quick-view list whose
 * labels carry record counts fetched from the server, saves each filter choice to browser local
 * storage, keeps column visibility in step between the grid, the columnsVisSettings object and the
 * server, and carries out batch actions on the selected grid rows. Almost every server call first
 * runs httpService.setToken and then sends or reads JSON using reference-preserving options. A
 * quick-view choice goes through quickViewChange or searchEntity to quickViewUpdateAsync, which
 * runs SearchCurrent and then reloads the counts. Field labels and visibility come from caches
 * that GetRenamedFields and GetRenamedFieldsVis must fill before the lookup methods run.
 */
using Accelist.FluentValidation.Blazor;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.SplitButtons;
using System.Windows.Input;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using System.Linq.Expressions;
using System.Reflection;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages
{
    /// <summary>
    /// PurchaseOrdersList Class
    /// </summary>
    /// 
    public partial class PurchaseOrdersList
    {
        //Default operations --
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            // Finds the cached visibility entry by matching its typeName against fieldName; the
            // cache is whatever GetRenamedFieldsVis last loaded, so an empty cache falls through
            // to the caller's default.
            renameFieldsDataRet? fn = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
            if (fn != null)
            {
                // A matching entry only overrides the default when its isUpdated flag is true; an
                // entry with isUpdated false or null is ignored.
                if (fn.isUpdated == true)
                {
                    return fn.value;
                }
            }
            // With no override, the result is just the passed-in default, so for an unknown field
            // name GetRenamedFieldVis(true, ...) returns true.
            if (value) return true;
            else return false;
        }

        /// <summary>
        /// Stores the selected hierarchy id, which may be null, so the hierarchy filter is still
        /// set when the page is opened again.
        /// </summary>
        private async void onRowFilterHierarchyChange(ChangeEventArgs<int?, HierarchyDefinitions> args)
        {
            await localStorage.SetItemAsync("rowUserHierarchyFiltersPO", args.Value);
        }

        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            // Finds the cached label for fieldName in allRenameFields; if an entry has newValue
            // set to true, its value wins over any vocabulary substitution.
            renameFieldsDatasRet? fn = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
            if (fn != null)
            {
                if (fn.newValue == true)
                {
                    return fn.value;
                }
            }

            // Applies each regional vocabulary pair in list order, so a later pair sees the text
            // produced by earlier ones. For example, "{Customer} Name" with MergeName "{Customer}"
            // and MergeValue "Client" becomes "Client Name".
            foreach (var item in regionalVocab)
            {
                valueF = valueF.Replace(item.MergeName, item.MergeValue); // standard replacement
            }
            // Any braces still left after substitution are removed, so "{Customer} Name" with no
            // matching vocabulary entry is shown as "Customer Name". Both characters must be
            // present for this to happen.
            if (valueF.Contains('{') && valueF.Contains('}'))
            {
                valueF = valueF.Replace("{", "").Replace("}", ""); // standard replacement
            }
            return valueF;
        }

        //Don't action this
        public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
        {
            // Empties the cache before the request, so GetRenamedField calls made while the
            // request is still running fall back to vocabulary substitution.
            allRenameFields.Clear();
            await httpService.setToken();
            // A newly constructed CancellationToken can never be cancelled, so this request runs
            // to completion or fails on its own.
            CancellationToken CT = new CancellationToken();
            // The payload carries every field name at once, so a single round trip returns the
            // labels for the whole grid.
            var postObject = new renameFieldsDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldNames,
                typeName = _type.Name
            };
            // ReferenceHandler.Preserve writes and expects $id/$ref metadata, and the response is
            // read with the same options so both sides use that format.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Posts the payload and then reads the body as a list of renamed-field results. No
            // status check is made before reading, so an error response surfaces as a
            // deserialization failure.
            var listing = await (await _httpClient.PostAsJsonAsync("/GetRenamedFieldsNA", postObject, options, CT)).Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(options);
            // Replaces the whole cache with the server's list, so an entry only exists if the
            // server returned it.
            allRenameFields = listing;
            return true;
        }

        //Don't action this
        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {
            // Clears the visibility cache first, so GetRenamedFieldVis returns the caller's
            // defaults until the reply arrives.
            allRenameFieldsVis.Clear();
            await httpService.setToken();
            CancellationToken CT = new CancellationToken();
            // Unlike the label request, this payload has no regional vocabulary, because only
            // true/false visibility values come back.
            var postObject = new renameFieldsData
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
            // Reads the reply into the list that GetRenamedFieldVis searches by typeName.
            var listing = await (await _httpClient.PostAsJsonAsync("/GetRenamedFieldsVisAPINA", postObject, options, CT)).Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(options);
            // Replaces the visibility cache with the server's list as a whole.
            allRenameFieldsVis = listing;
            return true;
        }


        private async Task loadActionList()
        {
            // Adds to the existing list rather than rebuilding it, so each call adds two more
            // entries.
            ActionItems.Add(new DropDownMenuItem { Text = "Save Column Visibility" });
            ActionItems.Add(new DropDownMenuItem { Text = "Save Column Order", });

        }

        private async Task loadBatchList()
        {
            // batchClick picks the action by comparing against these exact Text values, so
            // renaming an entry here also requires changing the comparison in batchClick.
            batchItems.Add(new DropDownMenuItem { Text = "Clone" });
            batchItems.Add(new DropDownMenuItem { Text = "Delete" });
            batchItems.Add(new DropDownMenuItem { Text = "Mark Ready to Post" });

            // do admin only strip if admin
            if (permissionsMethods.isAdmin())
            {
                // UnDelete appears only for admins, and batchClick does no further permission
                // check for it.
                batchItems.Add(new DropDownMenuItem { Text = "UnDelete" });
            }
        }

        private async Task loadExportList()
        {

            // Two export choices are appended; each call to this method appends them again.
            exportItems.Add(new DropDownMenuItem { Text = "Purchase Orders as xls" });
            exportItems.Add(new DropDownMenuItem { Text = "Purchase Orders as csv" });


        }
        private async Task loadQuickItemList()
        {
            // Clears the current quick-view entries before the count requests start.
            quickViewData.Clear();
            List<Filter> data = new List<Filter>();

            // Add stuff to the top bar
            await httpService.setToken();

            //setup basic variables that will be passed to the server
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // A null completed or posted value means that flag is left out of this request, so
            // this first count is the total shown for "All Purchase Orders".
            var countObj = new POcountData
            {
                completed = null,
                posted = null
            };
            CancellationToken CT = new CancellationToken();
            int CC = await (await _httpClient.PostAsJsonAsync("/GetPurchaseOrdersCount", countObj, options, CT)).Content.ReadFromJsonAsync<int>(options);
            // Also keeps the total in CCg so other code on the page can read it.
            CCg = CC;

            //Quick fire to get closed count
            var countObj7 = new POcountData
            {
                completed = true,
                posted = null
            };
            // completed = true gives the count shown on the received entry (ID "4").
            int PCC = await (await _httpClient.PostAsJsonAsync("/GetPurchaseOrdersCount", countObj7, options, CT)).Content.ReadFromJsonAsync<int>(options);

            //Quick fire to get open count
            var countObjC = new POcountData
            {
                completed = false,
                posted = null
            };
            // completed = false gives the count shown on the not-received entry (ID "5").
            int NCC = await (await _httpClient.PostAsJsonAsync("/GetPurchaseOrdersCount", countObjC, options, CT)).Content.ReadFromJsonAsync<int>(options);

            //Quick fire to get posted count
            var countObj2 = new POcountData
            {
                completed = null,
                posted = true
            };
            // posted = true gives the count for "Posted to ERP" (ID "2").
            int CCcomp = await (await _httpClient.PostAsJsonAsync("/GetPurchaseOrdersCount", countObj2, options, CT)).Content.ReadFromJsonAsync<int>(options);

            //Quick fire to get not posted count
            var countObjN = new POcountData
            {
                completed = null,
                posted = false
            };
            // posted = false gives the count for "Not Posted to ERP" (ID "3").
            int NNCC = await (await _httpClient.PostAsJsonAsync("/GetPurchaseOrdersCount", countObjN, options, CT)).Content.ReadFromJsonAsync<int>(options);

            // Each ID is the number saved under QuickViewPO and passed on to SearchCurrent; the
            // label text is only for display. For example, picking "Posted to ERP - 12" stores
            // "2".
            data.Add(new Filter { ID = "0", Text = "All Purchase Orders - " + CC.ToString() });
            data.Add(new Filter { ID = "2", Text = "Posted to ERP - " + CCcomp.ToString() });
            data.Add(new Filter { ID = "3", Text = "Not Posted to ERP - " + NNCC.ToString() });
            data.Add(new Filter { ID = "4", Text = "Recevied - " + PCC.ToString() });
            data.Add(new Filter { ID = "5", Text = "Not received - " + NCC.ToString() });
            // do admin only strip if admin
            if (permissionsMethods.isAdmin())
            {
                // Admins get a sixth entry; its count comes from a separate GET endpoint instead
                // of the POST count endpoint.
                await httpService.setToken();
                //Quick fire to get deleted count
                CancellationToken inT = new CancellationToken();

                //setup basic variables that will be passed to the server
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Gets the number of inactive purchase orders for the "Deleted" entry.
                int iCC = await _httpClient.GetFromJsonAsync<int>("/GetInactivePurchaseOrdersCount", options, inT);
                // ID "100" marks the deleted view; batchClick checks QuickViewVal against "100" to
                // block deleting items that are already deleted.
                data.Add(new Filter { ID = "100", Text = "Deleted Purchase Orders - " + iCC.ToString() });
            }

            // The new list takes the place of the old one in one step, and StateHasChanged then
            // redraws the dropdown with the fresh counts.
            quickViewData = data;
            StateHasChanged();

        }
        private async Task<bool> getColumnVisInit()
        {

            // Copies each saved visibility setting onto a component property with the same name;
            // settings that have no matching public instance property are skipped.
            foreach (var prop in columnsVisSettings.GetType().GetProperties())
            {
                var val = prop.GetValue(columnsVisSettings); // Get the bool value of a property
                string pName = prop.Name;

                // The binding flags limit the search to public instance properties, and the name
                // match picks the one whose name equals the setting's name.
                var prop2 = this.GetType().GetProperties(
    BindingFlags.Public
    | BindingFlags.Instance
    | BindingFlags.GetProperty
    | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName); // Get the name of the matching property from THIS (because GetType().GetProperty includes the 'get_' 'set_' variants)
                if (prop2 != null)
                {
                    // Assigns the setting's value as-is, so the component property must accept
                    // that value type.
                    prop2.SetValue(this, val); // This is what CHANGES the value of a property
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
        /// Opening the dropdown allows its contents to render and resets shouldClose, so
        /// OnDropDownButtonClose cancels close attempts until something sets shouldClose to true.
        /// </summary>
        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {
            canRenderDropdowns = true;
            args.Cancel = false;
            shouldClose = false;
        }


        /// <summary>
        /// Reads the grid's current columns into columnsVisSettings and saves the result to the
        /// server; when the grid does not exist yet, nothing is read or saved and the method still
        /// returns true.
        /// </summary>
        private async Task<bool> setColumnVisInit()
        {

            if (mainDataGrid != null)
            {
                // Fetches visible columns and all columns separately, so hidden columns can be
                // told apart from settings that have no column at all.
                List<GridColumn> visGC = await mainDataGrid.GetVisibleColumnsAsync();
                List<GridColumn> columns = await mainDataGrid.GetColumnsAsync();
                //check in our visibility settings
                foreach (var prop in columnsVisSettings.GetType().GetProperties())
                {
                    var val = prop.GetValue(columnsVisSettings); // Get the bool value of a property
                    string pName = prop.Name;
                    // Only settings whose name equals a column Uid are changed; the others keep
                    // their stored value. For example, with columns "Supplier" and "Total" where
                    // only "Supplier" is visible, Supplier becomes true, Total becomes false, and
                    // an unrelated setting stays as it was.
                    if (columns.Any(x => x.Uid == pName))
                    {
                        if (visGC.Any(x => x.Uid == pName))
                        {
                            bool val2 = true;
                            prop.SetValue(columnsVisSettings, val2);
                        }
                        else
                        {
                            bool val2 = false;
                            prop.SetValue(columnsVisSettings, val2);
                        }
                    }

                }

                var results3 = new object();
                //write back to backend
                await httpService.setToken();
                CancellationToken CT = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Sends the whole settings object with PUT and reads a Boolean reply; the method
                // returns true whatever that reply is.
                results3 = await (await _httpClient.PutAsJsonAsync("/saveColumnVisibilityPOListAPI", columnsVisSettings, options, CT)).Content.ReadFromJsonAsync<Boolean>(options);
            }
            return true;
        }
        /// <summary>
        /// Runs after grid actions, but does work only when the grid reports DataReady, meaning the
        /// data has been bound.
        /// </summary>
        public async void onComplete(ActionEventArgs<PurchaseOrdersSimplified> Args)
        {
            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.DataReady)
            {
                // Column visibility is read back and saved only when company.SubscriptionStatus is
                // 0.
                if (company.SubscriptionStatus == 0)
                {

                    await setColumnVisInit();

                }
                // Waits 200 ms before auto-fitting so the grid can finish drawing the new rows,
                // then redraws. As an async void handler, the grid does not wait for this work.
                await Task.Delay(200);
                await mainDataGrid.AutoFitColumnsAsync();
                StateHasChanged();
            }

        }
        /// <summary>
        /// Works in the opposite direction to getColumnVisInit: it copies values from same-named
        /// component properties into columnsVisSettings.
        /// </summary>
        private async Task setColumnVisInitOLD()
        {

            //We'll do this this way for now because the GetColumns function may not get all the bits right
            foreach (var copy in columnsVisSettings.GetType().GetProperties())
            {
                var val = copy.GetValue(columnsVisSettings); // Get the bool value of a property
                string pName = copy.Name;

                // Same property search as in getColumnVisInit; settings with no matching component
                // property keep their value.
                var pos = this.GetType().GetProperties(
    BindingFlags.Public
    | BindingFlags.Instance
    | BindingFlags.GetProperty
    | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
                if (pos != null)
                {
                    var valPos = pos.GetValue(this); ; // Get the name of the matching property from THIS (because GetType().GetProperty includes the 'get_' 'set_' variants)
                    copy.SetValue(columnsVisSettings, valPos);
                } // This is what CHANGES the value of a property
            }

        }

        //Specific operations --
        private async void onRowFilterChange(ChangeEventArgs<string, Filter> args)
        {
            // The row-count choice must be a numeric string; Convert.ToInt32 throws
            // FormatException for anything else and returns 0 for null.
            maxResults = System.Convert.ToInt32(args.Value);
            // The raw string is saved under rowFilterPO, so the same choice can be read back
            // later.
            await localStorage.SetItemAsync("rowFilterPO", args.Value);
            maxResults = System.Convert.ToInt32(args.Value);
            string? qvItem = await localStorage.GetItemAsync<string>("QuickViewPO");

        }
        private async void onRowUsersChange()
        {
            // Keeps the user dropdown open while the user list changes, because
            // OnDropDownButtonClose cancels closing while shouldClose is false.
            shouldClose = false;
        }
        private async void onRowUsersChange(int args)
        {
            // A value of 0 means no user was chosen; any other value is looked up to get that
            // user's ProfileDataID.
            if (args != 0)
            {
                await httpService.setToken();
                var options7 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                CancellationToken T7 = new CancellationToken();
                // Fetches the profile by id. The method saves itemData.ProfileDataID, the value
                // returned by the server, not the raw argument.
                var itemData = await(await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", args, options7, T7)).Content.ReadFromJsonAsync<ProfileData>(options7);
                int? arg2 = itemData.ProfileDataID;
                await localStorage.SetItemAsync("rowUserFiltersPO", arg2);

            }
            else
            {
                // Saves an explicit null so setUsers later sees that no user filter is set and
                // adds an empty entry.
                int? arg2 = null;
                await localStorage.SetItemAsync("rowUserFiltersPO", arg2);
            }
        }
        private async void onRowFilterRegionChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            // Each multi-select filter saves its whole current selection array under its own
            // local-storage key, replacing the previous array.
            await localStorage.SetItemAsync("rowRegionFiltersPO", args.Value);
        }
        private async void onRowFilterStageChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowStageFiltersPO", args.Value);
        }
        private async void onRowFilterLeadSourceChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowLeadSourceFiltersPO", args.Value);
        }
        private async void onRowFilterLeadStatusChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowLeadStatusFiltersPO", args.Value);
        }
        private async void onRowFilterPotentialStatusChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowPotentialStatusFiltersPO", args.Value);
        }
        private async void onRowFilterCustomerTypeChange(MultiSelectChangeEventArgs<string[]> args)
        {
            // Note that this filter is saved under the key rowPOTypeFilters, which does not follow
            // the row...FiltersPO pattern of the other keys.
            await localStorage.SetItemAsync("rowPOTypeFilters", args.Value);
        }

        /// <summary>
        /// Runs the search typed by the user: it shows a spinner, resets paging, saves the search
        /// text, and reruns the saved quick view.
        /// </summary>
        public async void searchEntity()
        {
            // Uses the grid's own spinner once the grid exists; before that, the separate
            // SpinnerObj stands in.
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();
            }
            else
            {
                await SpinnerObj.ShowAsync();
            }
            // default
            currentPage = 1;
            // A null search text is saved as an empty string, so the next read from storage
            // returns "" rather than null.
            if (searchText == null)
            { searchText = ""; }
            await localStorage.SetItemAsync("searchTextPO", searchText);
            // Perform search
            String? qvItem = await localStorage.GetItemAsync<string>("QuickViewPO");
            // The saved quick view decides which set of records is searched.
            if (qvItem != null)
            {

                await quickViewUpdateAsync(Convert.ToInt32(qvItem));


            }
            else
            {
                // With no saved quick view, the row setting is set to "10", and Convert.ToInt32 on
                // the null string gives 0, which selects the "All Purchase Orders" view.
                rowVal = "10";
                await quickViewUpdateAsync(Convert.ToInt32(qvItem));

            }

            // sf grid loading hider
            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
            else
            {
                await SpinnerObj.HideAsync();
            }

        }
        public void Input(InputEventArgs args)
        {
            var tempAdd = args.Value;
        }

        /// <summary>
        /// Only updates searchText; the search itself runs when searchEntity is called.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            var tempAdd = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// Runs the batch menu action against the rows currently selected in the grid.
        /// </summary>
        public async void batchClick(MenuEventArgs args)
        {
            if (mainDataGrid != null)
            {

                // When the grid exists, the selection is fetched fresh from it; otherwise the
                // previous selectedConts is used.
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            }
            if (args.Item.Text == "Clone")
            {
                if (permissionsMethods.Permission.EditPOrders)
                {
                    // With no rows selected, Clone does nothing and shows no message.
                    if (selectedConts.Count > 0)
                    {
                        // The clone dialog is rendered only after CanRenderClone is set, so the
                        // page redraws first to create the dialog before openDialog is called.
                        CanRenderClone = true;
                        await InvokeAsync(StateHasChanged); // re-render since if there's nothing around rendering_ it won't update!

                        // On platforms other than Android and iOS, the code waits one second
                        // between that redraw and opening the dialog.
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }
                        CloneDialog.openDialog(null);
                    }
                }
                else
                {
                    //Can't clone, because they don't have permission to do that.
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a purchase order.");
                }

            }
            if (args.Item.Text == "Delete")
            {
                // Delete needs the DeletePOrders permission plus at least one selected row;
                // without the permission, an alert is shown instead.
                if (permissionsMethods.Permission.DeletePOrders)
                {
                    if (selectedConts.Count > 0)
                    {
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged); // re-render since if there's nothing around rendering_ it won't update!

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }
                        // In the deleted view (quick view "100"), the delete dialog is replaced by
                        // an alert.
                        if (QuickViewVal == "100")
                        {
                            AlertDialogs.openDialog("Already Deleted", "Cannot delete already deleted items.");
                        }
                        else
                        {
                            DeleteDialog.openDialog(null);
                        }

                    }
                }
                else
                {
                    //Can't delete, because they don't have permission to do that.
                    AlertDialogs.openDialog("No Permission", "You do not have permission to delete a purchase order.");
                }

            }
            if (args.Item.Text == "Mark Ready to Post")
            {
                // Marking for posting uses the EditPOrders permission, the same one that Clone
                // uses.
                if (permissionsMethods.Permission.EditPOrders)
                {
                    if (selectedConts.Count > 0)
                    {
                        // Only a confirmation dialog is opened here; this branch sends nothing to
                        // the server.
                        ConfirmDialogs.openDialog("Marked Ready to Post", "Purchase order will be posted to your accounts software on the next sync.");
                    }
                }
                else
                {
                    //Can't mark for posting, because they don't have permission to do that.
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit an purchase order.");
                }

            }


            // Restores the selected orders with one PUT request; the Boolean reply is read but not
            // checked.
            if (args.Item.Text == "UnDelete")
            {
                if (selectedConts.Count > 0)
                {
                    await httpService.setToken();
                    CancellationToken CT = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    await (await _httpClient.PutAsJsonAsync("/UnDeletePurchaseOrders", selectedConts, options, CT)).Content.ReadFromJsonAsync<Boolean>(options);

                    // After the restore, the code returns to page one, hides the batch controls,
                    // and reruns the current quick view so the list and the counts both refresh.
                    currentPage = 1;
                    await hideBatch();
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    StateHasChanged();
                }

            }
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Once the dialog closes, hides the grid spinner if the grid exists.
        /// </summary>
        public async void diagAccountsClosed(bool args)
        {

            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
        }


        public async void diagConfirmClosedCloneAlert(Boolean args)
        {

            // On confirmation, posts each selected order on its own to /MarkForPostingPO, one
            // after another, setting the token again before each call.
            if (args == true)
            {
                foreach (var item in selectedConts)
                {
                    await httpService.setToken();
                    CancellationToken CT = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    await (await _httpClient.PostAsJsonAsync("/MarkForPostingPO", item, options, CT)).Content.ReadFromJsonAsync<Boolean>(options);
                }
            }
            // The page is redrawn only if the grid exists, whether or not the dialog was
            // confirmed.
            if (mainDataGrid != null)
            {
                StateHasChanged();
            }

        }
        public async void groupDialogClosed(Boolean args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Shows the grid spinner around SearchCurrent, then reloads the quick-view counts so the
        /// labels match the data just loaded.
        /// </summary>
        private async Task quickViewUpdateAsync(int val)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();
            }
            await SearchCurrent(val);
            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
            await loadQuickItemList();
        }
        /// <summary>
        /// Resets to page one and saves the chosen quick-view ID before reloading, so searchEntity
        /// uses the same view later.
        /// </summary>
        private async void quickViewChange(ChangeEventArgs<string, Filter> args)
        {
            currentPage = 1;
            await localStorage.SetItemAsync("QuickViewPO", args.Value);
            await quickViewUpdateAsync(Convert.ToInt32(args.Value));
        }


        /// <summary>
        /// Cancels every attempt to close the dropdown while shouldClose is false, so clicks inside
        /// the user picker do not dismiss it.
        /// </summary>
        public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
        {
            if (!shouldClose)
            {
                args.Cancel = true;
            }
            else
            {
                // When a close is allowed, the user picker is closed as well and the flag is
                // cleared, so the next close attempt is cancelled again unless the flag is set.
                userDDList?.closeMan();
                shouldClose = false;
            }
        }
        public async System.Threading.Tasks.Task setHierarchy()
        {
            await httpService.setToken();
            CancellationToken CT = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            //Quick fire to get hierarchydefs
            var itemData = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", options, CT);
            // Copies the fetched hierarchy definitions into a new instance of the field's
            // collection type.
            _hierarchyDefs = new(itemData);
        }
        public async System.Threading.Tasks.Task setUsers()
        {
            // Reads the user filter saved by onRowUsersChange so the picker can show that user
            // again.
            int? rowUsersFilter = await localStorage.GetItemAsync<int?>("rowUserFiltersPO");

            // UsersL is rebuilt with exactly one entry: either the saved user or an empty
            // placeholder.
            UsersL.Clear();

            if (rowUsersFilter != null)
            {
                await httpService.setToken();
                //Get the user's name for the autofill
                CancellationToken CT = new CancellationToken();
                var options7 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The saved id is looked up on the server, and only its id, full name and work
                // phone are copied into the picker entry.
                var itemData = await(await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUsersFilter), options7, CT)).Content.ReadFromJsonAsync<ProfileData>(options7);
                MiniUser toAdd = new MiniUser();
                toAdd.ProfileDataID = itemData.ProfileDataID;
                toAdd.Fullname = itemData.Fullname;
                toAdd.WorkPhone = itemData.WorkPhone;   
                UsersL.Add(toAdd);

            }
            else
            {
                UsersL.Add(new MiniUser());
            }


        }
        public async System.Threading.Tasks.Task setRegions()
        {
            await httpService.setToken();
            CancellationToken CT = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            //Quick fire to get regions
            var itemData = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, CT);
            // Replaces the region list with a new collection built from the server reply.
            _regions = new(itemData);
        }
        public async System.Threading.Tasks.Task setStages()
        {
            await httpService.setToken();
            CancellationToken CT = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            //Quick fire to get stages
            var itemData = await _httpClient.GetFromJsonAsync<List<Stage>>("/GetStages", options, CT);
            // Replaces the stage list with a new collection built from the server reply.
            _stages = new(itemData);
        }
    }
}
