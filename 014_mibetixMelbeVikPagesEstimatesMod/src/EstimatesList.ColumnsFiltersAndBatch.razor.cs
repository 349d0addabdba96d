/*
 * Supplies the estimates list page with column labels, saved column visibility, dropdown menu
 * contents, quick-view filter counts, saved filter choices and batch actions on selected grid
 * rows. Most server calls follow one pattern: await httpService.setToken(), build JSON options
 * with reference preservation, then send a request through _httpClient. Filter choices go to
 * browser local storage, and searchEntity and quickViewChange pass a quick-view number to
 * quickViewUpdateAsync, which reloads rows through SearchCurrent before rebuilding the quick-view
 * counts. Column visibility moves between columnsVisSettings and either the grid or this
 * component's public properties by reflection, matching property names exactly.
 */
using MatBlazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.WebUtilities;
using Blazored.LocalStorage;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Http;
using System.Threading;
using Syncfusion.XlsIO;
using System.Net.Http.Headers;
using System.Web;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.Global;
using mibetix.MelbeVik.Pages.CRM;
using mibetix.shared.ModelsCore;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public partial class EstimatesList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Returns the label for fieldName from allRenameFields, which GetRenamedFields must have
        /// filled beforehand. A matching entry whose newValue is true wins outright. Otherwise each
        /// regional merge name in valueF is replaced by its merge value, in list order, and braces
        /// are then stripped. Example: with an entry mapping "{Estimate}" to "Quote", "{Estimate}
        /// No" becomes "Quote No", and a leftover "{Ref}" becomes "Ref". A null valueF throws once
        /// Replace or Contains is called on it.
        /// </summary>
        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {

            // The lookup compares fieldName with typeName. If several entries share that value,
            // the first one is used.
            var holdIt = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
            if (holdIt != null)
            {
                // Entries whose newValue is not true fall through to the vocabulary substitution
                // instead of returning.
                if (holdIt.newValue == true)
                {
                    return holdIt.value;
                }

            }

            foreach (var regV in regionalVocab)
            {
                valueF = valueF.Replace(regV.MergeName, regV.MergeValue);
            }

            // A lone brace of one kind is left in place, because both '{' and '}' must appear
            // before either is removed.
            if (valueF.Contains('{') && valueF.Contains('}'))
            {
                valueF = valueF.Replace("{", "");
                valueF = valueF.Replace("}", "");
            }
            return valueF;

        }

        /// <summary>
        /// Replaces allRenameFields with the labels the server resolves for all of fieldNames on
        /// the given type, which GetRenamedField then reads synchronously. The list is cleared
        /// before the request, so anything reading it during the await sees no stale entries. Only
        /// the type's short Name is sent. Returns true once the body has been read.
        /// </summary>
        public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
        {

            allRenameFields.Clear();
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            // One request carries the raw value, the rename rules, the regional vocabulary and
            // every field name, so all labels resolve in a single round trip.
            renameFieldsDatas packed = new renameFieldsDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldNames,
                typeName = _type.Name
            };

            // With ReferenceHandler.Preserve the request body carries $id metadata, and repeated
            // objects in the reply can be read back from $ref links.
            var optionsT = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PostAsJsonAsync($"/GetRenamedFieldsNA", packed, optionsT);
            var content = await response.Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(optionsT);
            // The deserialized list replaces the field outright, so a JSON null body leaves
            // allRenameFields null.
            allRenameFields = content;
            return true;
        }
        /// <summary>
        /// Follows the same round trip as GetRenamedFields but for visibility. It sends a single
        /// bool instead of a text value and vocabulary, posts to the visibility endpoint, and
        /// stores the reply in allRenameFieldsVis, which is cleared first.
        /// </summary>
        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {

            allRenameFieldsVis.Clear();
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            renameFieldsData packed = new renameFieldsData
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldNames,
                typeName = _type.Name
            };

            var optionsT = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PostAsJsonAsync($"/GetRenamedFieldsVisAPINA", packed, optionsT);
            var content = await response.Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(optionsT);
            allRenameFieldsVis = content;
            return true;
        }

        /// <summary>
        /// Appends the two column-layout actions to ActionItems without clearing it, so each call
        /// adds another pair.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Visibility" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Order" });
        }

        /// <summary>
        /// Clone and Delete are offered to every user, and UnDelete only when
        /// permissionsMethods.isAdmin() is true. batchClick dispatches on Item.Text, so these texts
        /// must match its string comparisons exactly.
        /// </summary>
        private async Task loadBatchList()
        {
            batchItems.Add(new DropDownMenuItem() { Text = "Clone" });
            batchItems.Add(new DropDownMenuItem() { Text = "Delete" });
            if (permissionsMethods.isAdmin())
            {
                batchItems.Add(new DropDownMenuItem() { Text = "UnDelete" });
            }
        }

        /// <summary>
        /// Adds the xls and csv export entries. When company.isSub is anything but true (false or
        /// null), each entry gets the crown icon, with the mobStyle class added on Android and iOS.
        /// When isSub is true, the entries have no icon.
        /// </summary>
        private async Task loadExportList()
        {
            if (company.isSub != true)
            {
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    exportItems.Add(new DropDownMenuItem() { Text = "Estimates as xls", IconCss = "fa fa-crown mobStyle" });
                }
                else
                {
                    exportItems.Add(new DropDownMenuItem() { Text = "Estimates as xls", IconCss = "fa fa-crown" });
                }
            }
            else
            {
                exportItems.Add(new DropDownMenuItem() { Text = "Estimates as xls" });
            }
            if (company.isSub != true)
            {
                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    exportItems.Add(new DropDownMenuItem() { Text = "Estimates as csv", IconCss = "fa fa-crown mobStyle" });
                }
                else
                {
                    exportItems.Add(new DropDownMenuItem() { Text = "Estimates as csv", IconCss = "fa fa-crown" });
                }
            }
            else
            {
                exportItems.Add(new DropDownMenuItem() { Text = "Estimates as csv" });
            }



        }


        /// <summary>
        /// Rebuilds the quick-view dropdown with a server count in each label; for example, CC = 42
        /// gives "All Estimates - 42". The IDs are the quick-view values that callers convert to
        /// int for quickViewUpdateAsync, and batchClick treats "100" as the deleted view. A non-sub
        /// account, or a sub account with SubscriptionStatus 1, gets the estimate views. Any other
        /// sub account gets only the all-requests and declined-requests entries. Admins also get
        /// the deleted entry.
        /// </summary>
        private async Task loadQuickItemList()
        {
            quickViewData.Clear();
            List<Filter> data = new List<Filter>();

            await httpService.setToken();
            var optionsF = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // CT is a default token, so none of these requests can be cancelled from here.
            CancellationToken CT = new CancellationToken();

            // The counts are fetched one after another, and the list is built only after all of
            // them have arrived.
            int CC = await _httpClient.GetFromJsonAsync<int>($"/GetOrdersCount", optionsF, CT);

            CCg = CC;
            int PenCC = await _httpClient.GetFromJsonAsync<int>($"/GetRecentOrdersPenCount", optionsF, CT);
            int AppCC = await _httpClient.GetFromJsonAsync<int>($"/GetRecentOrdersAppCount", optionsF, CT);
            int DecCC = await _httpClient.GetFromJsonAsync<int>($"/GetRecentOrdersDecCount", optionsF, CT);

            // A sub account with SubscriptionStatus 1 gets the same views as a non-sub account,
            // but its first entry is labelled "Estimates & Requests".
            if (isSub == false || company.SubscriptionStatus == 1)
            {
                if (isSub)
                {
                    data.Add(new Filter { ID = "0", Text = "Estimates & Requests - " + CC.ToString() });
                }
                else
                {
                    data.Add(new Filter { ID = "0", Text = "All Estimates - " + CC.ToString() });
                }
            }
            else
            {
                data.Add(new Filter { ID = "0", Text = "All Requests - " + CC.ToString() });
            }
            if (isSub == false || company.SubscriptionStatus == 1)
            {
                data.Add(new Filter { ID = "3", Text = "Pending - " + PenCC.ToString() });
                data.Add(new Filter { ID = "4", Text = "Approved - " + AppCC.ToString() });
                data.Add(new Filter { ID = "5", Text = "Declined - " + DecCC.ToString() });
                // In this branch only a sub account adds ID 2, so non-sub accounts never see the
                // declined-requests entry.
                if (isSub)
                {
                    int DrCC = await _httpClient.GetFromJsonAsync<int>($"/GetDeclinedOrdersCount", optionsF, CT);
                    data.Add(new Filter { ID = "2", Text = "Declined Requests - " + DrCC.ToString() });
                }

            }
            else
            {
                int DrCC = await _httpClient.GetFromJsonAsync<int>($"/GetDeclinedOrdersCount", optionsF, CT);
                data.Add(new Filter { ID = "2", Text = "Declined Requests - " + DrCC.ToString() });
            }

            // The deleted count is requested only for admins. Both branches use ID 100 and differ
            // only in the label.
            if (permissionsMethods.isAdmin())
            {
                if (isSub == false || company.SubscriptionStatus == 1)
                {
                    int DelCC = await _httpClient.GetFromJsonAsync<int>($"/GetInactiveOrdersCount", optionsF, CT);
                    data.Add(new Filter { ID = "100", Text = "Deleted Estimates - " + DelCC.ToString() });
                }
                else
                {
                    int DelCC = await _httpClient.GetFromJsonAsync<int>($"/GetInactiveOrdersCount", optionsF, CT);
                    data.Add(new Filter { ID = "100", Text = "Deleted Requests - " + DelCC.ToString() });

                }

            }

            // quickViewData was cleared at the start and stays empty through the awaits until this
            // new list is assigned. StateHasChanged then redraws the dropdown.
            quickViewData = data;
            StateHasChanged();

        }

        /// <summary>
        /// Copies each property of columnsVisSettings onto the public instance property of this
        /// component with the same name. Settings with no matching property are skipped. SetValue
        /// throws if a matched property cannot take the value's type. Always returns true.
        /// </summary>
        private async Task<bool> getColumnVisInit()
        {

            foreach (PropertyInfo prop in columnsVisSettings.GetType().GetProperties())
            {
                var propValue = prop.GetValue(columnsVisSettings);
                var pName = prop.Name;
                // The component's property list is fetched again for every setting, and names must
                // match exactly, including case.
                var myProp = this.GetType().GetProperties(BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(v => v.Name == pName);
                if (myProp != null)
                {

                    myProp.SetValue(this, propValue);
                }
            }
            return true;
        }
        /// <summary>
        /// Has an empty body, so awaiting it completes at once with no effect.
        /// </summary>
        private async Task saveColumnOrder()
        {

        }

        /// <summary>
        /// Returns true without reading or changing any column state.
        /// </summary>
        private async Task<bool> setColumnOrder()
        {
            return true;
        }

        /// <summary>
        /// Allows the dropdown to open and turns on rendering of its content. Setting shouldClose
        /// to false makes OnDropDownButtonClose cancel closing until something sets it to true.
        /// </summary>
        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {
            canRenderDropdowns = true;
            args.Cancel = false;
            shouldClose = false;
        }
        /// <summary>
        /// Reads the grid's current column state into columnsVisSettings and saves it to the
        /// server. Each settings property whose name equals a column Uid is set to true if that
        /// column is visible and false if it is hidden. Properties with no matching column keep
        /// their value. When mainDataGrid is null nothing is read or saved, and true is still
        /// returned.
        /// </summary>
        private async Task<bool> setColumnVisInit()
        {

            if (mainDataGrid != null)
            {
                // Both column lists are fetched once before the loop, so each property check is a
                // search in memory.
                var visGC = await mainDataGrid.GetVisibleColumnsAsync();
                var gC = await mainDataGrid.GetColumnsAsync();

                foreach (PropertyInfo prop in columnsVisSettings.GetType().GetProperties())
                {
                    var propValue = prop.GetValue(columnsVisSettings);
                    var pName = prop.Name;
                    if (gC.Any(x => x.Uid == pName))
                    {
                        if (visGC.Any(x => x.Uid == pName))
                        {
                            // A settings property that matches a column must be a bool, or
                            // SetValue throws.
                            bool tr = true;
                            prop.SetValue(columnsVisSettings, tr);
                        }
                        else
                        {
                            bool fa = false;
                            prop.SetValue(columnsVisSettings, fa);
                        }
                    }
                }

                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                var optionC = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The whole settings object is sent, including properties that matched no column.
                var content = _httpClient.PutAsJsonAsync($"/saveColumnVisibilityOrderListAPI", columnsVisSettings, optionC);
                var response = await content;
                var rr = await response.Content.ReadFromJsonAsync<bool>(optionC);
            }
            return true;
        }

        /// <summary>
        /// The argument is ignored; every close sets canshowSub to false and requests a render.
        /// </summary>
        private async void wrapClose(bool args)
        {

            canshowSub = false;
            StateHasChanged();

        }

        /// <summary>
        /// Acts only when a column drag stops. With SubscriptionStatus 0 it first saves the new
        /// layout through setColumnVisInit, then waits 200 ms and auto-fits the columns. Because
        /// this is async void, the grid cannot observe any exception thrown here.
        /// </summary>
        public async void onComplete(ActionEventArgs<EstimateSimplified> Args)
        {


            if (Args.RequestType == Syncfusion.Blazor.Grids.Action.ColumnDragStop)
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
        /// Does nothing and completes at once.
        /// </summary>
        public async Task blankev()
        {
        }
        /// <summary>
        /// Works in the reverse direction to getColumnVisInit, copying each same-named public
        /// property of this component back into columnsVisSettings. It touches neither the grid nor
        /// the server.
        /// </summary>
        private async Task setColumnVisInitOLD()
        {

            foreach (PropertyInfo prop in columnsVisSettings.GetType().GetProperties())
            {
                var propValue = prop.GetValue(columnsVisSettings);
                var pName = prop.Name;
                var myProp = this.GetType().GetProperties(BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(v => v.Name == pName);
                if (myProp != null)
                {
                    var myP = myProp.GetValue(this);
                    prop.SetValue(columnsVisSettings, myP);
                }
            }
        }

        /// <summary>
        /// Sets maxResults from the chosen value and stores the raw choice under rowFilterEst.
        /// Convert.ToInt32 turns a null string into 0 and throws FormatException for text that is
        /// not a number.
        /// </summary>
        private async void onRowFilterChange(ChangeEventArgs<string, Filter> args)
        {
            maxResults = Convert.ToInt32(args.Value);
            await localStorage.SetItemAsync("rowFilterEst", args.Value);
            maxResults = Convert.ToInt32(args.Value);
            var qV = await localStorage.GetItemAsync<String>("QuickViewEst");
        }

        /// <summary>
        /// This overload only resets shouldClose, which keeps the dropdown from closing.
        /// </summary>
        private async void onRowUsersChange()
        {
            shouldClose = false;
        }

        /// <summary>
        /// For a nonzero id, fetches that user's profile and stores its ProfileDataID under
        /// rowUserFiltersEst. An id of 0 stores null, which setUsers reads back as no user filter.
        /// </summary>
        private async void onRowUsersChange(int args)
        {
            if (args != 0)
            {
                await httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken();

                var optionsK = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                
                var response4 = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", args, optionsK);
                var content4 = await response4.Content.ReadFromJsonAsync<mibetix.shared.ModelsAuthCore.ProfileData>(optionsK);
                // The stored ID is taken from the returned profile, not from args.
                int? uVal = content4.ProfileDataID;
                await localStorage.SetItemAsync("rowUserFiltersEst", uVal);
            }
            else
            {
                await localStorage.SetItemAsync<int?>("rowUserFiltersEst", null);
            }

        }
        /// <summary>
        /// Each multi-select handler below writes its selected array straight to its own
        /// local-storage key. None of them reloads rows itself.
        /// </summary>
        private async void onRowFilterRegionChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            await localStorage.SetItemAsync("rowRegionFiltersEst", args.Value);
        }

        private async void onRowFilterTypeChange(MultiSelectChangeEventArgs<int?[]> args)
        {
            await localStorage.SetItemAsync("rowTypeFiltersEst", args.Value);
        }

        private async void onRowFilterStageChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowStageFiltersEst", args.Value);
        }

        private async void onRowFilterLeadSourceChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowLeadSourceFiltersEst", args.Value);
        }

        private async void onRowFilterLeadStatusChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowLeadStatusFiltersEst", args.Value);
        }

        private async void onRowFilterPotentialStatusChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowPotentialStatusFiltersEst", args.Value);
        }

        private async void onRowFilterCustomerTypeChange(MultiSelectChangeEventArgs<string[]> args)
        {
            // Unlike the other filter keys, this one has no "Est" suffix.
            await localStorage.SetItemAsync("rowEstimateTypeFilters", args.Value);
        }

        /// <summary>
        /// Runs a search starting from page 1. It shows a spinner (the grid's if the grid exists,
        /// otherwise SpinnerObj), stores searchText under searchTextEst with null turned into an
        /// empty string, reloads the stored quick view through quickViewUpdateAsync, and then hides
        /// the spinner.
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
            if (searchText == null)
            {
                searchText = "";
            }
            currentPage = 1;
            await localStorage.SetItemAsync("searchTextEst", searchText);
            var quickViewV = await localStorage.GetItemAsync<String>("QuickViewEst");
            if (quickViewV != null)
            {
                await quickViewUpdateAsync(Convert.ToInt32(quickViewV));
            }
            else
            {
                rowVal = "10";
                await quickViewUpdateAsync(Convert.ToInt32(quickViewV));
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
        /// Empty handler, so typing does not change searchText.
        /// </summary>
        public void Input(InputEventArgs args)
        {
        }

        /// <summary>
        /// Keeps searchText in step with the search box's committed value, which searchEntity reads
        /// later.
        /// </summary>
        private void searchChanged(ChangedEventArgs args)
        {
            searchText = args.Value;
        }

        /// <summary>
        /// Creates a new ScreenSizeJSInterop on each call and passes the element id to its
        /// scrollTop call.
        /// </summary>
        public async void scrollOpen(string args)
        {
            var id = args;
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(id);
        }

        /// <summary>
        /// Dispatches on the clicked menu item's text. The grid selection is first copied into
        /// selectedConts; if the grid is null, the previous selection is kept. Clone and Delete
        /// check their permission and do nothing when no rows are selected. UnDelete has no
        /// permission check in this method: it restores the selected OrderIDs and reloads the
        /// current quick view from page 1.
        /// </summary>
        public async void batchClick(MenuEventArgs args)
        {
            if (mainDataGrid != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            }

            if (args.Item.Text == "Mark Ready to Post")
            {
                if (permissionsMethods.Permission.EditQuotes)
                {
                    if (selectedConts.Count() > 0)
                    {
                        ConfirmDialogs.openDialog("Marked Ready to Post", "Estimate will be posted to your accounts software on the next sync.");
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a estimate.");
                }
            }

            if (args.Item.Text == "Clone")
            {
                if (permissionsMethods.Permission.EditQuotes)
                {
                    if (selectedConts.Count() > 0)
                    {
                        // The render flag goes through a render before openDialog is called,
                        // giving the dialog a chance to be in the tree. Off Android and iOS there
                        // is also a one-second wait.
                        CanRenderClone = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) await Task.Delay(1000);
                        CloneDialog.openDialog();
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a esitimate.");
                }

            }

            if (args.Item.Text == "Delete")
            {
                if (permissionsMethods.Permission.DeleteQuotes)
                {
                    if (selectedConts.Count() > 0)
                    {
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) await Task.Delay(1000);
                        // In the deleted view (quick view 100), Delete shows an alert instead of
                        // the confirmation dialog.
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
                    AlertDialogs.openDialog("No Permission", "You do not have permission to delete a estimate.");
                }
            }

            if (args.Item.Text == "UnDelete")
            {
                if (selectedConts.Count() > 0)
                {
                    // All selected IDs are sent together in one PUT, and the bool reply is read
                    // before the list is refreshed.
                    List<long> longlist = new List<long> { };
                    foreach (var item in selectedConts)
                    {
                        longlist.Add(item.OrderID);
                    }

                    await httpService.setToken();

                    CancellationToken cancellationToken = new CancellationToken();

                    var optionsK = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };


                    var response = await _httpClient.PutAsJsonAsync($"/UnDeleteOrders", longlist, optionsK);
                    var content = await response.Content.ReadFromJsonAsync<bool>(optionsK);

                    currentPage = 1;

                    await hideBatch();

                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    StateHasChanged();
                }

            }
        }

        /// <summary>
        /// The argument is ignored; this only requests a render.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();

        }

        /// <summary>
        /// Hides the grid spinner after the dialog closes, if the grid exists.
        /// </summary>
        public async void diagAccountsClosed(bool args)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();

            }

        }
        /// <summary>
        /// Stores true under webAdvice in local storage when the storage service is available. The
        /// field is set either way, and desktop rendering is turned off before the redraw.
        /// </summary>
        public async void diagContinueClosed(bool args)
        {
            if (localStorage != null)
            {
                await localStorage.SetItemAsync("webAdvice", true);
            }
            webAdvice = true;
            renderDesktop = false;
            StateHasChanged();
        }


        /// <summary>
        /// When confirmed (args true), sends each selected estimate to MarkForPosting one at a
        /// time, refreshing the token and awaiting each reply before the next. A false args sends
        /// nothing. In both cases the component redraws only if the grid exists.
        /// </summary>
        public async void diagConfirmClosedCloneAlert(bool args)
        {
            if (args == true)
            {
                foreach (var est in selectedConts)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();

                    var optionsK = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    var response = await _httpClient.PutAsJsonAsync($"/MarkForPosting", est, optionsK);
                    var content = await response.Content.ReadFromJsonAsync<bool>(optionsK);
                }
            }
            if (mainDataGrid != null)
            {
                StateHasChanged();
            }


        }

        /// <summary>
        /// The argument is ignored; this only requests a render.
        /// </summary>
        public async void groupDialogClosed(bool args)
        {
            StateHasChanged();

        }

        
        /// <summary>
        /// SearchCurrent runs first, and the quick-view counts are rebuilt only after it finishes,
        /// so the two steps never overlap.
        /// </summary>
        private async Task quickViewUpdateAsync(int val)
        {
            await SearchCurrent(val);
            await loadQuickItemList();
        }

        /// <summary>
        /// Saves the new quick view under QuickViewEst before reloading, so a later searchEntity
        /// reloads the same view. It also clears hasRendered and restarts paging at page 1.
        /// </summary>
        private async void quickViewChange(ChangeEventArgs<string, Filter> args)
        {

            hasRendered = false;
            currentPage = 1;
            await localStorage.SetItemAsync("QuickViewEst", args.Value);


            await quickViewUpdateAsync(Convert.ToInt32(args.Value));
        }

        /// <summary>
        /// Cancels every close while shouldClose is false. When closing is allowed, it closes the
        /// users list and resets shouldClose, so the next close is blocked again.
        /// </summary>
        public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
        {
            if (!shouldClose)
            {
                args.Cancel = true;
                return;
            }
            // The list's filter pop-up (EstimatesList.RenderTree) draws no users list, so userDDList may be unset.
            userDDList?.closeMan();
            shouldClose = false;


        }

        /// <summary>
        /// Loads the hierarchy definitions into a new ObservableCollection. A null response makes
        /// that constructor throw ArgumentNullException.
        /// </summary>
        public async Task setHierarchy()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var optionsHie = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<HierarchyDefinitions> data = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>($"/GetHierarchyDefs", optionsHie, cancellationToken);
            _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(data);

        }
        /// <summary>
        /// Rebuilds UsersL with exactly one entry. That entry is either the stored filter user's
        /// profile (id, full name and work phone) fetched from the server, or an empty MiniUser
        /// when no filter is stored.
        /// </summary>
        public async Task setUsers()
        {
            var rowUsersFilter = await localStorage.GetItemAsync<int?>("rowUserFiltersEst");
            UsersL.Clear();
            if (rowUsersFilter != null)
            {
                await httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken();

                var optionsK = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response4 = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUsersFilter), optionsK);
                var content4 = await response4.Content.ReadFromJsonAsync<mibetix.shared.ModelsAuthCore.ProfileData>(optionsK);
                MiniUser data3 = new MiniUser();
                data3.ProfileDataID = content4.ProfileDataID;
                data3.Fullname = content4.Fullname;
                data3.WorkPhone = content4.WorkPhone;
                UsersL.Add(data3);

            }
            else
            {
                UsersL.Add(new MiniUser());
            }

        }

        /// <summary>
        /// Loads the short region list into a new ObservableCollection, replacing _regions. A null
        /// response makes that constructor throw.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();


            var optionsR = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
           List<MiniRegion> data = await _httpClient.GetFromJsonAsync<List<MiniRegion>>($"/GetRegionsMini", optionsR, cancellationToken);
            _regions = new ObservableCollection<MiniRegion>(data);
        }

        /// <summary>
        /// Adds Estimate (ID 0) and Request (ID 1) to _types without clearing it, so a second call
        /// adds both again.
        /// </summary>
        public async Task setTypes()
        {
            QType nE = new QType();
            nE.ID = 0;
            nE.Text = "Estimate";
            _types.Add(nE);

            QType nL = new QType();
            nL.ID = 1;
            nL.Text = "Request";
            _types.Add(nL);

        }
        /// <summary>
        /// Loads the short stage list into a new ObservableCollection, replacing _stages. A null
        /// response makes that constructor throw.
        /// </summary>
        public async Task setStages()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var optionsS = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<MiniStage> data = await _httpClient.GetFromJsonAsync<List<MiniStage>>($"/GetStagesMini", optionsS, cancellationToken);
            _stages = new ObservableCollection<MiniStage>(data);

        }
    }


}
