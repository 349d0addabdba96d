/*
 * Implements the filter, search, paging, batch-action and export handlers of the timesheet list
 * page, with its filter choices and search text kept in browser local storage. Filter and
 * quick-view handlers write their values under keys ending in "TS" (or "rowTimesheetTypeFilters").
 * searchEntity, applyFilters and the paging buttons read the stored "QuickViewTS" mode back and go
 * through quickViewUpdateAsync to SearchCurrent, which posts one search request and rebuilds the
 * grid data and page list. The shouldClose flag, set by selection events and by applyFilters and
 * closeFilters, decides whether the filter dropdown may close. Row selection switches the toolbar
 * between batch actions and Excel/print export.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.JSInterop;
using Syncfusion.Blazor.SplitButtons;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using mibetix.MelbeVik.TimeSheetCard;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http.Json;
using System.Collections.ObjectModel;
using mibetix.Administration.AdminPages;
using System.Net.Http;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;

namespace mibetix.MelbeVik.Pages.UsersMods.TimesheetPages
{
    public partial class TimesheetsList
    {
        /// <summary>
        /// Receives a user id from the user filter; 0 means no user and stores null, while any
        /// other id is first resolved on the server to its profile record, whose ProfileDataID is
        /// what gets stored under "rowUserFiltersTS".
        /// </summary>
        private async void onRowUsersChange(int args)
        {
            if (args != 0)
            {
                await httpService.setToken();
                // Preserve makes the serializer write and read $id/$ref metadata, so the same
                // options object is used both to post and to read the reply.
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var ProfileDataJson = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", args, options);
                ProfileData answer1 = await ProfileDataJson.Content.ReadFromJsonAsync<ProfileData>(options);
                int? returnValueID = answer1.ProfileDataID;

                await localStorage.SetItemAsync("rowUserFiltersTS", returnValueID);
            }
            else
            {
                await localStorage.SetItemAsync<int?>("rowUserFiltersTS", null);
            }
        }

        /// <summary>
        /// Each multi-select change saves its whole selected array under its own key; nothing is
        /// re-queried until filters are applied.
        /// </summary>
        private async void onRowFilterRegionChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowRegionFiltersTS", args.Value);
        }


        private async void onRowFilterStageChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowStageFiltersTS", args.Value);
        }

        private async void onRowFilterLeadSourceChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowLeadSourceFiltersTS", args.Value);
        }

        private async void onRowFilterLeadStatusChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowLeadStatusFiltersTS", args.Value);
        }

        private async void onRowFilterPotentialStatusChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowPotentialStatusFiltersTS", args.Value);
        }

        private async void onRowFilterCustomerTypeChange(MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowTimesheetTypeFilters", args.Value);
        }


        /// <summary>
        /// Runs a search from page 1 with the current text, saving the text first so it survives a
        /// reload. A null search text is stored as an empty string.
        /// </summary>
        public async void searchEntity()
        {
            await SpinnerObj.ShowAsync();
            currentPage = 1;
            if (searchText == null)
            {
                searchText = "";
            }
            await mainDataGrid.ShowSpinnerAsync();
            await localStorage.SetItemAsync<string>("searchTextTS", searchText);

            // The stored quick view is a string; when none is stored, Convert.ToInt32 on null
            // yields 0, so the search runs in mode 0 after rowVal is set to "10".
            string? quickview = await localStorage.GetItemAsync<string>("QuickViewTS");
            if (quickview != null)
            {
                await quickViewUpdateAsync(Convert.ToInt32(quickview));
            }
            else
            {
                rowVal = "10";
                await quickViewUpdateAsync(Convert.ToInt32(quickview));
            }
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Reads the raw input value into a local only; the search text used by searches is set by
        /// searchChanged.
        /// </summary>
        public void Input(InputEventArgs args)
        {
            string searchTextChange = args.Value;
        }

        private void searchChanged(ChangedEventArgs args)
        {

            string value = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// Only the "Delete" menu item is handled. It needs the delete-timesheet permission and at
        /// least one selected row. With no selection nothing happens, and without permission an
        /// alert is shown.
        /// </summary>
        public async void batchClick(MenuEventArgs args)
        {
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync(); ;
            if (args.Item.Text == "Delete")
            {
                if (permissionsMethods.Permission.DeleteTimesheet)
                {
                    if (selectedConts.Count > 0)
                    {
                        // CanRenderDelete is set and a render pass is forced before a dialog is
                        // opened; outside Android and iOS there is also a one-second wait before
                        // it.
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);

                        if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
                        {
                            await Task.Delay(1000);
                        }

                        // A quick view value of "100" is treated as the view of deleted items, so
                        // deleting from it only shows an alert.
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
                    AlertDialogs.openDialog("No Permission", "You do not have permission to delete a timesheet.");
                }

            }
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void groupDialogClosed(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Both branches run the same search for the given mode; the quick item list is reloaded
        /// after the grid data in either case.
        /// </summary>
        private async Task quickViewUpdateAsync(int val)
        {
            if (val == 1)
            {
                await SearchCurrent(val);
            }
            else
            {
                await SearchCurrent(val);
            }
            await loadQuickItemList();
        }

        /// <summary>
        /// Changing the quick view saves the new mode, restarts at page 1 and reruns the search;
        /// hasRendered is cleared until DataBoundHandler sets it again.
        /// </summary>
        async void quickViewChange(ChangeEventArgs<string, Filter> args)
        {
            hasRendered = false;
            currentPage = 1;
            await localStorage.SetItemAsync("QuickViewTS", args.Value);
            await quickViewUpdateAsync(Convert.ToInt32(args.Value));
        }

        /// <summary>
        /// Selecting inside the filter dropdown (quick views, hierarchy, date range) clears
        /// shouldClose, so OnDropDownButtonClose keeps the dropdown open.
        /// </summary>
        void rowsSelect(SelectEventArgs<Filter> args)
        {
            shouldClose = false;
        }

        void rowsSelectH(SelectEventArgs<HierarchyDefinitions> args)
        {
            shouldClose = false;
        }

        void rowsSelect(SelectEventArgs<HierarchyDefinitions> args)
        {
            shouldClose = false;
        }


        void DatePickerSel(RangePickerEventArgs<DateTime?> args)
        {
            shouldClose = false;
        }
        /// <summary>
        /// Cancels any close of the filter dropdown unless shouldClose was set by applyFilters or
        /// closeFilters. After a permitted close the user list is closed too and the flag is reset,
        /// so the next stray close is cancelled again.
        /// </summary>
        public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
        {
            if (shouldClose == false)
            {
                args.Cancel = true;
                return;
            }

            userDDList?.closeMan();

            shouldClose = false;
        }
        /// <summary>
        /// Loads the hierarchy definitions into _hierarchyDefs; SearchCurrent looks HierarchyVal up
        /// in this collection, so it must be loaded before a search runs with a hierarchy selected.
        /// </summary>
        public async Task setHierarchy()
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<HierarchyDefinitions> answer = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", options);
            _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(answer);
        }

        public void OnDropDownListOpen(BeforeOpenEventArgs args)
        {

        }

        /// <summary>
        /// Jumps to the given page and reruns the search with the stored quick view mode.
        /// </summary>
        public async void pageClick(int PageN)
        {
            currentPage = PageN;
            string? quickview = await localStorage.GetItemAsync<string>("QuickViewTS");
            await quickViewUpdateAsync(Convert.ToInt32(quickview));
        }

        // Button events
        async void MoveFirst()
        {
            // Each paging button sets butdis to disable the buttons while the query runs;
            // DataBoundHandler clears it once the grid has bound the new data.
            butdis = true;
            currentPage = 1;
            string? quickview = await localStorage.GetItemAsync<string>("QuickViewTS");
            await quickViewUpdateAsync(Convert.ToInt32(quickview));
        }
        async void MoveBack()
        {
            butdis = true;
            currentPage--;
            string? quickview = await localStorage.GetItemAsync<string>("QuickViewTS");
            await quickViewUpdateAsync(Convert.ToInt32(quickview));
        }
        async void MoveNext()
        {
            butdis = true;
            currentPage++;
            string? quickview = await localStorage.GetItemAsync<string>("QuickViewTS");
            await quickViewUpdateAsync(Convert.ToInt32(quickview));
        }
        async void MoveLast()
        {
            butdis = true;
            // noPages is produced by the last search, so the last page reflects the count from
            // that search.
            currentPage = Convert.ToInt32(noPages);
            string? quickview = await localStorage.GetItemAsync<string>("QuickViewTS");
            await quickViewUpdateAsync(Convert.ToInt32(quickview));
        }

        // search query
        private async Task SearchCurrent(int quickval)
        {

            pages = new List<int>();
            arefiltersOn = false;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            ProfileData answer1 = null;
            if (rowUserVal != null)
            {
                // A user value of 0 still triggers a profile lookup but does not count as an
                // active filter.
                if (rowUserVal == 0)
                {
                    arefiltersOn = false;
                }
                else
                {
                    arefiltersOn = true;
                }

                await httpService.setToken();
                var ProfileDataJson = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), options);
                answer1 = await ProfileDataJson.Content.ReadFromJsonAsync<ProfileData>(options);
            }

            HierarchyDefinitions? hiera = null;
            if(HierarchyVal != null)
            {
                hiera = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }

            // The request carries the hierarchy object, not its id, and UserID comes from the
            // looked-up profile, so it stays null when no user filter is set.
            searchTimesheetsData TimesheetDataCon = new searchTimesheetsData
            {
                searchText = searchText,
                HierarchyVal = hiera,
                searchMode = quickval,
                fromDate = StartValue,
                toDate = EndValue,
                MaxResults = maxResults,
                ActivityItemID = null,
                UserID = answer1 != null ? answer1.Profile.UserID.Value : null,
                pageNumber = currentPage
            };

            await httpService.setToken();
            var searchJson = await _httpClient.PostAsJsonAsync<searchTimesheetsData>($"/SearchAllTimesheetItems", TimesheetDataCon, options);
            searchTimesheetsDataRet myjson = await searchJson.Content.ReadFromJsonAsync<searchTimesheetsDataRet>(options);

            // A reply without a list is replaced by an empty one, so the grid binds to no rows
            // instead of null.
            if (myjson.ts == null)
            {
                myjson.ts = new List<Activities_Items_Timesheet>();
            }
            entityData = myjson.ts;

            totalCount = myjson.countP;
            decimal calc = totalCount / maxResults;
            // Rounding toward positive infinity rounds a fractional page count up so that a partly
            // filled last page gets its own entry; pages then holds 1 through noPages and is
            // rebuilt empty at the start of every search.
            noPages = Math.Round(calc, 0, System.MidpointRounding.ToPositiveInfinity);

            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            GridData = new ObservableCollection<Activities_Items_Timesheet> (entityData);
            int count = 0;

            // Each row gets one display time, cost and price from the first non-null duration,
            // checked in this order: actual, overtime, double time, travel, break, then the 1.25
            // to 2.5 multipliers. A row with ActualDuration null and Overtime set, for example,
            // shows the overtime span with the out-of-hours cost and charge. A row with none of
            // these keeps its existing temporary values.
            foreach(Activities_Items_Timesheet item in GridData.ToList())
            {
                if (item.ActualDuration != null)
                {
                    item.TSTempTimeItem = item.ActualDuration == null ? null : item.ActualDuration.Value.ToTimeSpan();
                    item.TSTempCostItem = item.NormalLabourChargeCost;
                    item.TSTempPriceItem = item.NormalLabourCharge;
                }
                else if (item.Overtime != null)
                {

                    item.TSTempTimeItem = item.Overtime == null ? null : item.Overtime.Value.ToTimeSpan();
                    item.TSTempCostItem = item.OutOfHoursLabourChargeCost;
                    item.TSTempPriceItem = item.OutOfHoursLabourCharge;
                }
                else if (item.DoubleTime != null)
                {
                    item.TSTempTimeItem = item.DoubleTime == null ? null : item.DoubleTime.Value.ToTimeSpan();
                    item.TSTempCostItem = item.CalloutChargeCost;
                    item.TSTempPriceItem = item.CalloutCharge;
                }
                else if (item.TravelTime != null)
                {
                    item.TSTempTimeItem = item.TravelTime == null ? null : item.TravelTime.Value.ToTimeSpan();
                    item.TSTempCostItem = item.TravelChargeCost;
                    item.TSTempPriceItem = item.TravelCharge;
                }
                else if (item.BreakTime != null)
                {
                    item.TSTempTimeItem = item.BreakTime == null ? null : item.BreakTime.Value.ToTimeSpan();
                    item.TSTempCostItem = item.BreakChargeCost;
                    item.TSTempPriceItem = item.BreakCharge;
                }
                else if (item.Time1_25 != null)
                {
                    item.TSTempTimeItem = item.Time1_25 == null ? null : item.Time1_25.Value.ToTimeSpan();
                    item.TSTempCostItem = item.ChargeCost1_25;
                    item.TSTempPriceItem = item.ChargeRate1_25;
                }
                else if (item.Time1_5 != null)
                {
                    item.TSTempTimeItem = item.Time1_5 == null ? null : item.Time1_5.Value.ToTimeSpan();
                    item.TSTempCostItem = item.ChargeCost1_5;
                    item.TSTempPriceItem = item.ChargeRate1_5;
                }
                else if (item.Time1_75 != null)
                {
                    item.TSTempTimeItem = item.Time1_75 == null ? null : item.Time1_75.Value.ToTimeSpan();
                    item.TSTempCostItem = item.ChargeCost1_75;
                    item.TSTempPriceItem = item.ChargeRate1_75;
                }
                else if (item.Time2_0 != null)
                {
                    item.TSTempTimeItem = item.Time2_0 == null ? null : item.Time2_0.Value.ToTimeSpan();
                    item.TSTempCostItem = item.ChargeCost2_0;
                    item.TSTempPriceItem = item.ChargeRate2_0;
                }
                else if (item.Time2_25 != null)
                {
                    item.TSTempTimeItem = item.Time2_25 == null ? null : item.Time2_25.Value.ToTimeSpan();
                    item.TSTempCostItem = item.ChargeCost2_25;
                    item.TSTempPriceItem = item.ChargeRate2_25;
                }
                else if (item.Time2_5 != null)
                {
                    item.TSTempTimeItem = item.Time2_5 == null ? null : item.Time2_5.Value.ToTimeSpan();
                    item.TSTempCostItem = item.ChargeCost2_5;
                    item.TSTempPriceItem = item.ChargeRate2_5;
                }
                count++;
            }

            // The loop changes objects already in GridData, so a render is requested explicitly to
            // show the new values.
            StateHasChanged();

        }

        /// <summary>
        /// Runs when the grid is created: it shows the grid spinner and marks the initial render,
        /// which DataBoundHandler then clears.
        /// </summary>
        public async void Created()
        {
            await mainDataGrid.ShowSpinnerAsync();
            try
            {
                InitialRender = true;
            }
            catch
            {
            }
        }
        public async void searchBoxCreated()
        {

        }
        /// <summary>
        /// The batch menu starts hidden until a row is selected.
        /// </summary>
        public async void batchCreated()
        {
            await initialHideBatch();
        }

        public int pager
        {
            get;
            set;
        }

        /// <summary>
        /// Runs after each grid data bind. It clears the initial-render and filtered flags. On the
        /// first bind only, it also enables the new and save buttons. It re-enables paging and
        /// hides the spinner that Created, searchEntity or other callers showed.
        /// </summary>
        async void DataBoundHandler()
        {
            if (InitialRender || IsFiltered)
            {
                InitialRender = false;
                IsFiltered = false;
            }

            if (loaded == false)
            {
                loaded = true;
                newDisabled = false;
                saveDisabled = false;
                butdis = false;
            }

            butdis = false;
            hasRendered = true;
            StateHasChanged();
            await mainDataGrid.HideSpinnerAsync();
        }

        /// <summary>
        /// Asks the server for a new timesheet record and adds it to the grid as a row.
        /// </summary>
        public async Task newEntity()
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            Activities_Items_Timesheet answer = await _httpClient.GetFromJsonAsync<Activities_Items_Timesheet>("/CreateNewTimesheet", options);

            await mainDataGrid.AddRecord(answer);
        }
        /// <summary>
        /// Opens the timesheet card dialog held by the tpop component.
        /// </summary>
        public async void ClockClicked()
        {
            tpop._timesheetsCard.openDialog();
        }
        /// <summary>
        /// Resets the user list, hierarchy definitions, stored user, hierarchy, date and text
        /// filters, and sets the date range to four years either side of now. The grid is not
        /// queried again here; applyFilters or a search does that.
        /// </summary>
        public async void clearFilters()
        {
            await setUsers();

            await localStorage.SetItemAsync<int?>("rowUserFiltersTS", null);
            rowUserVal = null;

            await setHierarchy();

            await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersTS", null);
            HierarchyVal = null;

            await localStorage.SetItemAsync<DateTime?>("searchTSListStartValue", null);
            StartValue = DateTime.Now.AddYears(-4);
            await localStorage.SetItemAsync<DateTime?>("searchTSListEndValue", null);
            EndValue = DateTime.Now.AddYears(4);
            await localStorage.SetItemAsync<string>("searchTextTS", null);
            searchText = "";
            searchName = searchText;
            arefiltersOn = false;

            StateHasChanged();
        }

        /// <summary>
        /// Marks the next data bind as filtered and sets shouldClose so the dropdown toggle is
        /// allowed to close. Exceptions from Toggle are swallowed, so the search still runs with
        /// the stored quick view mode.
        /// </summary>
        public async void applyFilters()
        {
            IsFiltered = true;
            shouldClose = true;

            try
            {
                DDfilter.Toggle();
            }
            catch (Exception e)
            {
            }



            StateHasChanged();

            string? quickview = await localStorage.GetItemAsync<string>("QuickViewTS");
            await quickViewUpdateAsync(Convert.ToInt32(quickview));
        }

        /// <summary>
        /// Hides the subscription dialog wrapper that columnSelection shows.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }
        #region Column & Excel & Print

        /// <summary>
        /// Closes the filter dropdown without running a search; a failing toggle is ignored.
        /// </summary>
        public async void closeFilters()
        {
            shouldClose = true;
            try
            {
                DDfilter.Toggle();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// The column chooser opens at offset 50, 100 only when the company has a non-default
        /// subscription status. Otherwise canshowSub is rendered first, with a one-second wait off
        /// Android and iOS, and a subscription-required dialog is opened.
        /// </summary>
        public async void columnSelection(ClickEventArgs args)
        {
            if (company.SubscriptionStatus != default)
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
                if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
                {
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }
        }
        /// <summary>
        /// The grid spinner stays visible until the export call completes.
        /// </summary>
        public async void excelEx(ClickEventArgs args)
        {
            await mainDataGrid.ShowSpinnerAsync();
            await mainDataGrid.ExcelExport();
            await mainDataGrid.HideSpinnerAsync();
        }

        public async void printEx(ClickEventArgs args)
        {
            await mainDataGrid.ShowSpinnerAsync();
            await mainDataGrid.Print();
            await mainDataGrid.HideSpinnerAsync();
        }
        #endregion
        /// <summary>
        /// A null url is passed as an empty string, which navigates to the app's base address.
        /// </summary>
        protected void onOpen(string url)
        {
            uriHelper.NavigateTo(url ?? "", false, false);
        }

        /// <summary>
        /// A mouse-down handled by Down sets Clicked, and the next row selection is then cancelled
        /// once and the flag is cleared. This lets a click on an element in a row act without also
        /// selecting the row.
        /// </summary>
        async void TriggerOpenB(RowSelectingEventArgs<Activities_Items_Timesheet> args)
        {
            if (Clicked == true)
            {
                args.Cancel = true;
                Clicked = false;
            }
        }

        /// <summary>
        /// After a real selection the full selection is re-read and the batch menu replaces the
        /// export buttons.
        /// </summary>
        async void RowSel(RowSelectEventArgs<Activities_Items_Timesheet> args)
        {
            if (args.Data != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync(); ;
                await showBatch();
            }
        }

        /// <summary>
        /// The export buttons come back only when no selected row index is left.
        /// </summary>
        async void RowDeSel(RowDeselectEventArgs<Activities_Items_Timesheet> args)
        {
            TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();
            if (TotalValue.Count() == 0)
            {
                await hideBatch();
            }
        }

        /// <summary>
        /// isOpening blocks re-entry while the spinner is shown; the permission checked here is the
        /// expenses delete permission, and a failing check only shows an alert.
        /// </summary>
        protected async void EditClicked(Activities_Items_Timesheet expense)
        {
            if (isOpening == false)
            {
                isOpening = true;
                await mainDataGrid.ShowSpinnerAsync();

                if (!permissionsMethods.Permission.DeleteExpenses)
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a timesheet.");
                }

                await mainDataGrid.HideSpinnerAsync();
                isOpening = false;
            }

        }

        public async void Down(MouseEventArgs args)
        {
            Clicked = true;
        }







        public bool IsBatchVisible { get; set; }
        public bool IsExcelVisible { get; set; }
        public bool IsPrintVisible { get; set; }

        /// <summary>
        /// Batch actions and Excel/print export are shown as alternatives: showBatch and hideBatch
        /// always set them opposite to each other, while initialHideBatch changes only the batch
        /// flag.
        /// </summary>
        private async Task initialHideBatch()
        {
            this.IsBatchVisible = false;
            StateHasChanged();
        }

        private async Task hideBatch()
        {
            this.IsBatchVisible = false;
            this.IsExcelVisible = true;
            this.IsPrintVisible = true;
            StateHasChanged();
        }

        private async Task showBatch()
        {
            this.IsBatchVisible = true;
            this.IsExcelVisible = false;
            this.IsPrintVisible = false;
            StateHasChanged();
        }


        /// <summary>
        /// Disposes the held ObjectReference when one exists; the reference itself is left in
        /// place.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
