/*
 * Runs a time clock dialog that measures how long a user works and saves the result on the server
 * as one timesheet entry. Clocking in writes the start time to browser local storage and starts a
 * 100 ms timer; each tick recomputes the elapsed time from that stored value. The notes, charge
 * type, customer, asset, job and task chosen in the dialog also sit under their own local storage
 * keys, so after the first render a session begun before a page reload is restored and the dialog
 * reopens. Clocking out turns the elapsed time into one duration field of a new timesheet and
 * saves it with charge rates and costs worked out by server endpoints. It then clears every stored
 * key and refreshes the daily and weekly totals.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using Syncfusion.Blazor.DropDowns;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using System.Timers;
using Syncfusion.Blazor.Inputs;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.MelbeVik.TimeSheetCard
{
    /// <summary>
    /// Makes the component routable at this path. Its public openDialog method shows the clock
    /// preset to a job and/or task.
    /// </summary>
    [Route("/Work/TimesheetPages/TimesheetsCard")]
    public class TimesheetsCard : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region parameters/properties/defined

        /// <summary>
        /// Holds the live selections: notes, sfTypeVal (the Ref string of the chosen charge type),
        /// selCustID, selAssID, selAIID (job) and selTaskID. It is passed to the job and task
        /// pickers as pageData, mirrored to local storage by the change handlers, and reset field
        /// by field on clock out.
        /// </summary>
        private tempTS PageData = new tempTS();
        private string target { get; set; } = "#containerTTTimesheetsCard";
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        
        private List<Activities_Items> selectedContacts { get; set; }
        public SfButton OkBtn = new SfButton() { Content = "Yes", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "No" };
        CloneJobQuoteSettings cloneJobSettings = new CloneJobQuoteSettings();
        public string Xvalue = "center";
        public string Yvalue = "center";
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        public bool Checked { get; set; } = true;
        public long? selJob { get; set; }
        public int? selTask { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }

        /// <summary>
        /// Shared by every request and response in this component. ReferenceHandler.Preserve makes
        /// the serializer write and expect $id/$ref metadata for repeated objects. Property names
        /// are matched case-sensitively, and object graphs may nest up to 128 levels.
        /// </summary>
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        
        /// <summary>
        /// The display strings below are what the dialog renders. timerValS is the running session
        /// as hh:mm:ss, while dayValS and weekValS are hours:minutes totals fetched from the
        /// server.
        /// </summary>
        public string statusText = "You have not logged any time yet";
        public TimeSpan timerVal;
        public string timerValS = "00:00:00";
        public TimeSpan dayVal;
        public string dayValS = "00:00";
        public TimeSpan weekVal;
        public string weekValS = "00:00";
        public int? rowCustomerVal;
        public string rowCustVal;
        public int? rowActivitiesItemsVal;
        public string rowJobVal;
        public int? rowAssetsVal;
        public List<MiniJob> _jobsMini { get; set; } = new List<MiniJob>();
        public List<ToDoListItems> _tasksMini { get; set; } = new List<ToDoListItems>();
        public List<MiniAsset> _assetsMini { get; set; } = new List<MiniAsset>();

        private SfTextBox otherEmail;
        public bool emailAssignedUser { get; set; } = true;
        public bool emailSendPDF { get; set; } = true;
        bool isCloning = false;
        public bool emailCustomer { get; set; } = true;
        public bool emailSite { get; set; } = true;
        public string emailOthers { get; set; } = "";
        /// <summary>
        /// True while a session is running. It picks which button is rendered (Clock Out or Clock
        /// In) and which branch checkLogin takes, and existingLogin only restores a stored session
        /// while it is false.
        /// </summary>
        bool clockInorOut = false;
        /// <summary>
        /// Bound two-way to the SfDialog's Visible parameter, so closing the dialog with its close
        /// icon sets it back to false.
        /// </summary>
        private bool IsVisible { get; set; }
        public ObservableCollection<Activities_Items> _jobs { get; set; } = new ObservableCollection<Activities_Items>();
        public ObservableCollection<Assets> _assets { get; set; } = new ObservableCollection<Assets>();
        /// <summary>
        /// Created disabled in OnAfterRenderAsync. Change(0, 100) starts it ticking every 100 ms
        /// and Change(-1, -1) stops it, so it must exist before existingLogin or checkLogin runs.
        /// </summary>
        System.Threading.Timer _updateTimer ;
        private int _currentCount = 0;
        //rules
        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }
        /// <summary>
        /// Static, so it is one list shared by every instance of this component.
        /// buildTimeSheetPivot clears and refills it, and it is the DataSource of the type
        /// dropdown.
        /// </summary>
        public static List<MiniTimesheetRef> timeSheetRefs = new List<MiniTimesheetRef>();
        //time charging settings
        private static bool jobstatus = false;
        /// <summary>
        /// Each flag is a nullable bool read through .Value in buildTimeSheetPivot, so that method
        /// needs every flag to be non-null.
        /// </summary>
        private Companies_TimeChargeVis companies_TimeChargeVis = new Companies_TimeChargeVis();

        #endregion
        /// <summary>
        /// Shows the dialog, optionally preset to a job and/or task. It first reloads the
        /// charge-type settings and rebuilds the type list. For each id given, it fetches the item,
        /// makes it the only picker entry, restores the stored type, selects the item and persists
        /// the id. The method is async void, so callers such as existingLogin cannot await it. Any
        /// exception is caught below and the method ends, leaving whatever state it had reached.
        /// </summary>
        public async void openDialog(long? _selJob = null, int? _selTask = null)
        {
            try
            {
            IsVisible = true;
            await httpService.setToken();
            // Reloaded on every open so the type list reflects the current company settings rather
            // than those seen at first render.
            companies_TimeChargeVis = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>("/GetTimeChargeVis", jsonOptions);
            await buildTimeSheetPivot();
            selJob = _selJob;
            if (selJob != null)
            {
                // The job picker list is reduced to exactly this one job, built from the id and
                // name of the server's mini record.
                _jobsMini.Clear();
                MiniJob act = new MiniJob();
                await httpService.setToken();
                var actt = await _httpClient.GetFromJsonAsync<MiniJob>($"/getSingleJobMini?id={selJob.Value.ToString()}", jsonOptions);
                act.ActivityItemID = actt.ActivityItemID;
                act.ActivityItemName = actt.ActivityItemName;
                _jobsMini.Add(act);
                // Restores the type saved by tsTypeChange, so reopening for a job keeps the charge
                // type chosen earlier.
                PageData.sfTypeVal = await localStorage.GetItemAsync<string>("currentTimeSheetType");
                PageData.selAIID = act.ActivityItemID;
                StateHasChanged();
                // DialogObj is captured during rendering, so it only exists after the first
                // render. The Visible check avoids calling ShowAsync on an already open dialog,
                // which matters because both the job and task branches reach this point.
                if (!DialogObj.Visible)
                {
                    await DialogObj.ShowAsync();
                }
                try
                {
                    // Storing the job id lets existingLogin restore it after a reload. A failed
                    // write is ignored so the dialog stays open.
                    await localStorage.SetItemAsync<long?>("currentTimeSheetJobs", _selJob);
                }
                catch { }
            }
            else
            {
                if (!DialogObj.Visible)
                {
                    await DialogObj.ShowAsync();
                }
            }

            // The task branch mirrors the job branch: one fetched task becomes the only task
            // picker entry, and its id is selected and persisted under currentTimeSheetTasks.
            selTask = _selTask;
            if (selTask != null)
            {
                _tasksMini.Clear();
                ToDoListItems act = new ToDoListItems();
                await httpService.setToken();
                var actt = await _httpClient.GetFromJsonAsync<ToDoListItems>($"/getSingleTask?id={selTask.Value.ToString()}", jsonOptions);
                act.ToDoListItemId = actt.ToDoListItemId;
                act.Name = actt.Name;
                _tasksMini.Add(act);
                PageData.sfTypeVal = await localStorage.GetItemAsync<string>("currentTimeSheetType");
                PageData.selTaskID = act.ToDoListItemId;
                StateHasChanged();
                if (!DialogObj.Visible)
                {
                    await DialogObj.ShowAsync();
                }
                try
                {
                    await localStorage.SetItemAsync<int?>("currentTimeSheetTasks", _selTask);
                }
                catch { }
            }
            else
            {
                if (!DialogObj.Visible)
                {
                    await DialogObj.ShowAsync();
                }
            }
            }
            catch (Exception)
            {
            }
        }
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        public async void diagClosedAlert(bool args)
        {
             
        }
        /// <summary>
        /// Rebuilds the static type list from the visibility flags, adding one entry per flag that
        /// is true, in the order of these checks. For example, if only NormalTimeVis and Time15Vis
        /// are true, the list becomes [1 Normal Time/ActualDuration, 7 1.5x Time/Time1_5]. Each Ref
        /// string is a case name in processTimeSheets, which routes the clocked time to the
        /// matching field.
        /// </summary>
        public async Task<bool> buildTimeSheetPivot()
        {
            
            timeSheetRefs.Clear();

            if (companies_TimeChargeVis.NormalTimeVis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 1, Text = "Normal Time", Ref = "ActualDuration" });
            }
            if (companies_TimeChargeVis.OvertimeVis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 2, Text = "Overtime", Ref = "Overtime" });
            }
            if (companies_TimeChargeVis.DoubleTimeVis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 3, Text = "Double Time", Ref = "DoubleTime" });
            }
            if (companies_TimeChargeVis.TravelTimeVis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 4, Text = "Travel Time", Ref = "TravelTime" });
            }
            if (companies_TimeChargeVis.BreakTimeVis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 5, Text = "Break Time", Ref = "BreakTime" });
            }
            if (companies_TimeChargeVis.IdleTimeVis.Value)
            {
                // Idle Time carries the Ref Time1_75, so processTimeSheets stores idle time in the
                // Time1_75 duration, cost and rate fields. It is added before the 1.25x and 1.5x
                // entries, so IDs in the list are not in ascending order.
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 8, Text = "Idle Time", Ref = "Time1_75" });
            }
            if (companies_TimeChargeVis.Time125Vis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 6, Text = "1.25x Time", Ref = "Time1_25" });
            }
            if (companies_TimeChargeVis.Time15Vis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 7, Text = "1.5x Time", Ref = "Time1_5" });
            }
            if (companies_TimeChargeVis.Time2Vis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 9, Text = "2.0x Time", Ref = "Time2_0" });
            }
            if (companies_TimeChargeVis.Time225Vis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 10, Text = "2.25x Time", Ref = "Time2_25" });
            }
            if (companies_TimeChargeVis.time25Vis.Value)
            {
                timeSheetRefs.Add(new MiniTimesheetRef() { ID = 11, Text = "2.5x Time", Ref = "Time2_5" });
            }
            return true;
        }
        /// <summary>
        /// Persists the chosen Ref string on every change so existingLogin and openDialog can
        /// restore it. It reads PageData rather than the event argument, relying on the dropdown's
        /// two-way binding.
        /// </summary>
        private async void tsTypeChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, MiniTimesheetRef> args)
        {
            await localStorage.SetItemAsync("currentTimeSheetType", PageData.sfTypeVal);
        }
        /// <summary>
        /// Wired to the dialog's Closed event. Note edits only update PageData while the dialog is
        /// open and reach local storage here, when it closes.
        /// </summary>
        private async void tsNoteClose()
        {
            await localStorage.SetItemAsync("currentTimeSheetNote", PageData.notes);
        }
        /// <summary>
        /// Runs when the dialog opens and refreshes the daily and weekly totals from the server.
        /// Totals show whole hours including full days, so 1 day 2 h 5 min displays as
        /// 26:05.
        /// </summary>
        private async void tsNoteOpen(Syncfusion.Blazor.Popups.OpenEventArgs args)
        {
            await httpService.setToken();
            var DayTime = await _httpClient.GetFromJsonAsync<TimeSpan>("/GetTimesheetTimeDay", jsonOptions);
            await httpService.setToken();
            var WeekTime = await _httpClient.GetFromJsonAsync<TimeSpan>("/GetTimesheetTimeWeek", jsonOptions);
            dayValS = string.Format("{0:00}:{1:mm}", (int)DayTime.TotalHours, DayTime);
            weekValS = string.Format("{0:00}:{1:mm}", (int)WeekTime.TotalHours, WeekTime);
            StateHasChanged();
        }
        /// <summary>
        /// One handler for both buttons: checkLogin decides from clockInorOut whether this click
        /// clocks in or out.
        /// </summary>
        private async Task onclickInButClick()
        {
            await checkLogin();
        }
        /// <summary>
        /// Resumes a session whose start time is still in local storage, but only while no session
        /// is running in this instance. It reloads every stored selection into PageData, starts the
        /// tick timer and shows the elapsed time at once. It then reopens the dialog with the
        /// stored job and task ids. It needs _updateTimer to exist, which OnAfterRenderAsync
        /// ensures by creating it before calling here.
        /// </summary>
        private async Task<bool> existingLogin()
        {
            DateTime? lastStarttime = await localStorage.GetItemAsync<DateTime?>("currentTimeSheetTime");
            if (clockInorOut == false && lastStarttime != null)
            {
                var notes = await localStorage.GetItemAsync<string>("currentTimeSheetNote");
                // A stored note equal to the text "null" is treated as no note and shown as an
                // empty box.
                if (notes != "null")
                {
                    PageData.notes = notes;
                }
                else
                {
                    PageData.notes = "";
                }
                PageData.sfTypeVal = await localStorage.GetItemAsync<string>("currentTimeSheetType");
                PageData.selCustID = await localStorage.GetItemAsync<int?>("currentTimeSheetCustomer");
                PageData.selAssID = await localStorage.GetItemAsync<Guid?>("currentTimeSheetAsset");
                long? JobID = await localStorage.GetItemAsync< long?>("currentTimeSheetJobs");
                PageData.selAIID = JobID;
                int? TaskID = await localStorage.GetItemAsync< int?>("currentTimeSheetTasks");
                PageData.selTaskID = TaskID; 
                _updateTimer.Change(0, 100);
                DateTime dtn = DateTime.Now;
                StateHasChanged();
                DateTime lastTime = (await localStorage.GetItemAsync<DateTime?>("currentTimeSheetTime")).Value;
                // Elapsed time is worked out from wall-clock times, not counted by the timer. For
                // example, a start of 08:15:00 and now 09:47:30 give 01:32:30.
                timerVal = dtn - lastTime;
                timerValS = string.Format("{0:hh\\:mm\\:ss}", timerVal);
                clockInorOut = true;
                // openDialog is not awaited, so this method returns true while the dialog is still
                // loading its data.
                await Task.Delay(100);
                if (JobID != null && TaskID != null)
                {
                    openDialog(JobID, TaskID);
                }
                else if (TaskID != null)
                {
                    openDialog(null, TaskID);
                }
                else if (JobID != null)
                {
                    openDialog(JobID, null);
                }
                else
                {
                    openDialog(null, null);
                }
            }
            return true;
        }
        /// <summary>
        /// Toggles the clock. On clock out it builds a timesheet from a server-made template, fills
        /// its duration, links it to a job or to customer/asset/task, gets charges and costs
        /// computed by the server and saves it. It then wipes the stored session and refreshes the
        /// totals. On clock in it records the start time and starts ticking.
        /// </summary>
        private async Task checkLogin()
        {
            if (clockInorOut == true)
            {
                // The timer is stopped and the flag cleared before the first await, so ticks stop
                // updating the display while the save runs.
                _updateTimer.Change(-1, -1);
                clockInorOut = false;
                await httpService.setToken();
                // /CreateNewTimesheet returns a fresh entry whose TimesheetItemId is later used to
                // match rows in the charge responses. Its TSTempCostItem and TSTempPriceItem are
                // not set here, so processTimeSheets copies whatever values came back.
                var actt = await _httpClient.GetFromJsonAsync<Activities_Items_Timesheet>("/CreateNewTimesheet", jsonOptions);
                actt.Notes = PageData.notes;
                // Without a chosen type, no duration is written and the entry is saved with the
                // template's own duration fields.
                if (PageData.sfTypeVal != null)
                {
                    DateTime dtn = DateTime.Now;
                    DateTime lastTime = (await localStorage.GetItemAsync<DateTime?>("currentTimeSheetTime")).Value;
                    // Example: clocked in at 09:00, clocked out at 10:30 with type "Overtime"
                    // gives TSTempTimeItem 01:30. processTimeSheets then stores it as Overtime and
                    // nulls every other duration. TimeOnly.FromTimeSpan only accepts spans from
                    // zero to under 24 hours.
                    TimeSpan dt = dtn - lastTime;
                    actt.TSTempTimeItem = dt;
                    actt.TSTempItem = PageData.sfTypeVal;
                    actt = await processTimeSheets(actt);  
                }
                
                // Job path. The entry is saved first and then passes through the rate and cost
                // endpoints for the whole job before being saved again with their results.
                if (PageData.selAIID != null)
                {
                    actt.JobID = PageData.selAIID;
                    await httpService.setToken();
                    var actItem = await _httpClient.GetFromJsonAsync<Activities_Items>($"/GetActivityItemByIdForTSCalc?id={PageData.selAIID}", jsonOptions);
                    if (PageData.selTaskID != null)
                    {
                        await httpService.setToken();
                        var curTask = await _httpClient.GetFromJsonAsync<ToDoListItems>($"/getSingleTask?id={PageData.selTaskID}", jsonOptions);
                        actt.ToDoListItemId = curTask.ToDoListItemId;
                    }
                    await httpService.setToken();
                    var profileD = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.ProfileData>("/GetUserForIDAsyncU", jsonOptions);
                    await httpService.setToken();
                    var usrid = await _httpClient.GetFromJsonAsync<Guid?>("/GetUserIDAsync", jsonOptions);
                    actt.UserID = usrid;
                    actt.Billable = profileD.HoursBillable;
                    // The entry is dated by the browser's local date at clock out, while
                    // UpdatedDate below uses UTC.
                    actt.TimesheetItemDate = DateOnly.FromDateTime(DateTime.Now);
                    Activities_Items_Timesheet add = actt;
                    add.UpdatedDate = DateTime.UtcNow;
                    add.ActivityItemId = actItem.ActivityItemID;
                    // Adding the entry to the job's own collection means the job sent to the
                    // charge-rate and charge-cost endpoints includes this new entry.
                    actItem.Activities_Items_Timesheet.Add(add);
                    await httpService.setToken();
                    var added = await _httpClient.PostAsJsonAsync<Activities_Items_Timesheet>("/AddTimesheets", add, jsonOptions);
                    await added.Content.ReadFromJsonAsync<bool>(jsonOptions);

                    // Only the job is sent; ts is null, and the returned ts list is scanned for
                    // this entry's id.
                    var args2 = new chargeRatesByJobType()
                    {           
                        act = actItem,
                        showMessage = false,
                        showErrorMessage = false,
                        otherUserId = null,
                        ts = null
                    };
                    await httpService.setToken();
                    var ret = await _httpClient.PutAsJsonAsync<chargeRatesByJobType>($"/UpdateChargeRatesOfJobByType", args2, jsonOptions);
                    var retval = await ret.Content.ReadFromJsonAsync<chargeRatesByJobTypeRet>(jsonOptions);
                    if (retval != null)
                    {
                        actItem.IsChargeRatesOverriden2 = retval.act.IsChargeRatesOverriden2;
                        actItem.ChargeRateNotNull = retval.act.ChargeRateNotNull;

                        // Copies only the charge-rate fields of the returned row whose
                        // TimesheetItemId equals this entry's. If no row matches, add keeps its
                        // earlier values.
                        foreach (var tsi in retval.ts.ToList())
                        {
                            if (add.TimesheetItemId == tsi.TimesheetItemId)
                            {
                                //update all values
                                add.OutOfHoursLabourCharge = tsi.OutOfHoursLabourCharge;
                                add.NormalLabourCharge = tsi.NormalLabourCharge;
                                add.TravelCharge = tsi.TravelCharge;
                                add.CalloutCharge = tsi.CalloutCharge;
                                add.MilesCharge = tsi.MilesCharge;
                                add.KmCharge = tsi.KmCharge;
                                add.BreakCharge = tsi.BreakCharge;
                                add.ChargeRate1_25 = tsi.ChargeRate1_25;
                                add.ChargeRate1_5 = tsi.ChargeRate1_5;
                                add.ChargeRate1_75 = tsi.ChargeRate1_75;
                                add.ChargeRate2_0 = tsi.ChargeRate2_0;
                                add.ChargeRate2_25 = tsi.ChargeRate2_25;
                                add.ChargeRate2_5 = tsi.ChargeRate2_5;
                            }
                        }
                    }



                    // Same pattern as the rate request, but for cost fields. It reuses actItem,
                    // whose override flags were just refreshed from the rate response.
                    var args3 = new updateChargeCostbyTData()
                    {  
                        act = actItem,
                        showMessage = false,
                        showErrorMessage = false,
                        otherUserId = null,
                        ts = null
                    };
                    await httpService.setToken();
                    var ret2 = await _httpClient.PutAsJsonAsync<updateChargeCostbyTData>($"/UpdateChargeCostOfJobByType", args3, jsonOptions);
                    var retval2 = await ret2.Content.ReadFromJsonAsync<updateChargeCostbyTDataRet>(jsonOptions);
                    if (retval2 != null)
                    {
                        actItem.IsChargeRatesOverriden2 = retval2.act.IsChargeRatesOverriden2;
                        actItem.ChargeRateNotNull = retval2.act.ChargeRateNotNull;
                        foreach (var tsi in retval2.ts.ToList())
                        {
                            if (add.TimesheetItemId == tsi.TimesheetItemId)
                            {
                                //update all values
                                add.OutOfHoursLabourChargeCost = tsi.OutOfHoursLabourChargeCost;
                                add.NormalLabourChargeCost = tsi.NormalLabourChargeCost;
                                add.TravelChargeCost = tsi.TravelChargeCost;
                                add.CalloutChargeCost = tsi.CalloutChargeCost;
                                add.MilesChargeCost = tsi.MilesChargeCost;
                                add.KmChargeCost = tsi.KmChargeCost;
                                add.BreakChargeCost = tsi.BreakChargeCost;
                                add.ChargeCost1_25 = tsi.ChargeCost1_25;
                                add.ChargeCost1_5 = tsi.ChargeCost1_5;
                                add.ChargeCost1_75 = tsi.ChargeCost1_75;
                                add.ChargeCost2_0 = tsi.ChargeCost2_0;
                                add.ChargeCost2_25 = tsi.ChargeCost2_25;
                                add.ChargeCost2_5 = tsi.ChargeCost2_5;
                            }
                        }
                    }
                    // Saves the entry again so the stored row gains the rates and costs copied
                    // above.
                    await httpService.setToken();
                    var upItem3 = await _httpClient.PutAsJsonAsync<Activities_Items_Timesheet>($"/UpdateTimesheets", add, jsonOptions);
                    await upItem3.Content.ReadFromJsonAsync<bool>(jsonOptions);
                }
                else
                {
                    // Path without a job. Customer, asset and task are attached only when
                    // selected, costs are computed for this single entry, and the entry is added
                    // once, after the costs are known.
                    if (PageData.selCustID != null)
                    {
                        actt.CustomerID = PageData.selCustID;
                    }
                    if (PageData.selAssID != null)
                    {
                        actt.AssetID = PageData.selAssID;
                    }
                    if (PageData.selTaskID != null)
                    {
                        await httpService.setToken();
                        var curTask = await _httpClient.GetFromJsonAsync<ToDoListItems>($"/getSingleTask?id={PageData.selTaskID}", jsonOptions);
                        actt.ToDoListItemId = curTask.ToDoListItemId;
                    }
                    await httpService.setToken();

                    var profileD = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.ProfileData>("/GetUserForIDAsyncU", jsonOptions);
                    await httpService.setToken();
                    var usrid = await _httpClient.GetFromJsonAsync<Guid?>("/GetUserIDAsync", jsonOptions);
                    actt.UserID = usrid;
                    actt.Billable = profileD.HoursBillable;
                    actt.TimesheetItemDate = DateOnly.FromDateTime(DateTime.Now);
                    // act is null and ts carries only this entry, so the endpoint works from the
                    // timesheet alone. Only cost fields are copied back, because no rate request
                    // is made on this path.
                    var args1 = new updateChargeCostbyTData()
                    {
                        act = null,
                        showMessage = false,
                        showErrorMessage = false,
                        otherUserId = null,
                        ts = new List<Activities_Items_Timesheet>() { actt}
                    };
                    await httpService.setToken();
                          var retx = await _httpClient.PutAsJsonAsync<updateChargeCostbyTData>($"/UpdateChargeCostOfJobByType", args1, jsonOptions);

                    var retvalx = await retx.Content.ReadFromJsonAsync<updateChargeCostbyTDataRet>(jsonOptions);
                    if (retvalx != null)
                    {
                        foreach (var tsi in retvalx.ts.ToList())
                        {
                            if (actt.TimesheetItemId == tsi.TimesheetItemId)
                            {
                                //update all values
                                actt.OutOfHoursLabourChargeCost = tsi.OutOfHoursLabourChargeCost;
                                actt.NormalLabourChargeCost = tsi.NormalLabourChargeCost;
                                actt.TravelChargeCost = tsi.TravelChargeCost;
                                actt.CalloutChargeCost = tsi.CalloutChargeCost;
                                actt.MilesChargeCost = tsi.MilesChargeCost;
                                actt.KmChargeCost = tsi.KmChargeCost;
                                actt.BreakChargeCost = tsi.BreakChargeCost;
                                actt.ChargeCost1_25 = tsi.ChargeCost1_25;
                                actt.ChargeCost1_5 = tsi.ChargeCost1_5;
                                actt.ChargeCost1_75 = tsi.ChargeCost1_75;
                                actt.ChargeCost2_0 = tsi.ChargeCost2_0;
                                actt.ChargeCost2_25 = tsi.ChargeCost2_25;
                                actt.ChargeCost2_5 = tsi.ChargeCost2_5;
                            }
                        }
                    }
                    await httpService.setToken();
                    var addedx = await _httpClient.PostAsJsonAsync<Activities_Items_Timesheet>("/AddTimesheets", actt, jsonOptions);
                    await addedx.Content.ReadFromJsonAsync<bool>(jsonOptions);
                }

                // Every session key is nulled so existingLogin finds no start time after a reload.
                // PageData is reset to match, so the next session starts empty.
                await localStorage.SetItemAsync<string>("currentTimeSheetNote", null);
                await localStorage.SetItemAsync<string>("currentTimeSheetType", null);
                await localStorage.SetItemAsync<DateTime?>("currentTimeSheetTime", null);
                await localStorage.SetItemAsync<int?>("currentTimeSheetCustomer", null);
                await localStorage.SetItemAsync<Guid?>("currentTimeSheetAsset", null);
                await localStorage.SetItemAsync<long?>("currentTimeSheetJobs", null);
                await localStorage.SetItemAsync<int?>("currentTimeSheetTasks", null);
                PageData.notes = "";
                PageData.sfTypeVal = null;
                PageData.selCustID = null;
                PageData.selAssID = null;
                PageData.selTaskID = null;
                PageData.selAIID = null;
              
                await httpService.setToken();
               var DayTime = await _httpClient.GetFromJsonAsync<TimeSpan>("/GetTimesheetTimeDay", jsonOptions);
                await httpService.setToken();
                var WeekTime = await _httpClient.GetFromJsonAsync<TimeSpan>("/GetTimesheetTimeWeek", jsonOptions);
                dayValS = string.Format("{0:00}:{1:mm}", (int)DayTime.TotalHours, DayTime);
                weekValS = string.Format("{0:00}:{1:mm}", (int)WeekTime.TotalHours, WeekTime);
                // Shows 00:00:00 until the next clock in.
                timerValS = string.Format("{0:hh\\:mm\\:ss}", new TimeSpan(0));
                StateHasChanged();
            }
            else
            {
                // Clock in. The start time is written to storage because UpdateCounter and
                // checkLogin both compute elapsed time from the stored value, not from a field.
                clockInorOut = true;
                _updateTimer.Change(0, 100);
                var TimeStart = await localStorage.GetItemAsync<DateTime?>("currentTimeSheetTime");
                DateTime dtn = DateTime.Now;
                await localStorage.SetItemAsync<DateTime>("currentTimeSheetTime", dtn);
                // Reading the value back means the displayed timer is measured against what was
                // actually stored, giving a zero or near-zero first value.
                DateTime dtn1 = (await localStorage.GetItemAsync<DateTime?>("currentTimeSheetTime")).Value;
                timerVal = dtn - dtn1;
                timerValS = string.Format("{0:hh\\:mm\\:ss}", timerVal);
            }
        }
        /// <summary>
        /// Nulls every duration field and its paired charge or cost and rate fields, so after
        /// processTimeSheets at most one time bucket holds a value.
        /// </summary>
        private async Task<Activities_Items_Timesheet> voidallTimeSheets(Activities_Items_Timesheet add)
        {
            add.ActualDuration = null;
            add.NormalLabourChargeCost = null;
            add.NormalLabourCharge = null;
            add.Overtime = null;
            add.OutOfHoursLabourChargeCost = null;
            add.OutOfHoursLabourCharge = null;
            add.DoubleTime = null;
            add.CalloutChargeCost = null;
            add.CalloutCharge = null;
            add.TravelTime = null;
            add.TravelChargeCost = null;
            add.TravelCharge = null;
            add.BreakTime = null;
            add.BreakChargeCost = null;
            add.BreakCharge = null;
            add.Time1_25 = null;
            add.ChargeCost1_25 = null;
            add.ChargeRate1_25 = null;
            add.Time1_5 = null;
            add.ChargeCost1_5 = null;
            add.ChargeRate1_5 = null;
            add.Time1_75 = null;
            add.ChargeCost1_75 = null;
            add.ChargeRate1_75 = null;
            add.Time2_0 = null;
            add.ChargeCost2_0 = null;
            add.ChargeRate2_0 = null;
            add.Time2_25 = null;
            add.ChargeCost2_25 = null;
            add.ChargeRate2_25 = null;
            add.Time2_5 = null;
            add.ChargeCost2_5 = null;
            add.ChargeRate2_5 = null;
            return add;
        }
        /// <summary>
        /// Routes TSTempTimeItem into the duration field named by TSTempItem, a Ref string from the
        /// type list. TSTempCostItem and TSTempPriceItem go into that bucket's cost and charge
        /// fields. Every branch first clears all buckets.
        /// </summary>
        private async Task<Activities_Items_Timesheet> processTimeSheets(Activities_Items_Timesheet add)
        {
            if (add.TSTempItem == "ActualDuration")
            {
                add = await voidallTimeSheets(add);
                // A null TSTempTimeItem leaves the duration null. Otherwise, for example, 02:15:00
                // becomes the TimeOnly 02:15.
                add.ActualDuration = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.NormalLabourChargeCost = add.TSTempCostItem;
                add.NormalLabourCharge = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "Overtime")
            {
                add = await voidallTimeSheets(add);
                add.Overtime = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.OutOfHoursLabourChargeCost = add.TSTempCostItem;
                add.OutOfHoursLabourCharge = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "DoubleTime")
            {
                add = await voidallTimeSheets(add);
                add.DoubleTime = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.CalloutChargeCost = add.TSTempCostItem;
                add.CalloutCharge = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "TravelTime")
            {
                add = await voidallTimeSheets(add);
                add.TravelTime = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.TravelChargeCost = add.TSTempCostItem;
                add.TravelCharge = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "BreakTime")
            {
                add = await voidallTimeSheets(add);
                add.BreakTime = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.BreakChargeCost = add.TSTempCostItem;
                add.BreakCharge = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "Time1_25")
            {
                add = await voidallTimeSheets(add);
                add.Time1_25 = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.ChargeCost1_25 = add.TSTempCostItem;
                add.ChargeRate1_25 = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "Time1_5")
            {
                add = await voidallTimeSheets(add);
                add.Time1_5 = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.ChargeCost1_5 = add.TSTempCostItem;
                add.ChargeRate1_5 = add.TSTempPriceItem;
            }else if (add.TSTempItem == "Time1_75")
            {
                add = await voidallTimeSheets(add);
                add.Time1_75 = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.ChargeCost1_75 = add.TSTempCostItem;
                add.ChargeRate1_75 = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "Time2_0")
            {
                add = await voidallTimeSheets(add);
                add.Time2_0 = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.ChargeCost2_0 = add.TSTempCostItem;
                add.ChargeRate2_0 = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "Time2_25")
            {
                add = await voidallTimeSheets(add);
                add.Time2_25 = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.ChargeCost2_25 = add.TSTempCostItem;
                add.ChargeRate2_25 = add.TSTempPriceItem;
            }
            else if (add.TSTempItem == "Time2_5")
            {
                add = await voidallTimeSheets(add);
                add.Time2_5 = add.TSTempTimeItem != null ? TimeOnly.FromTimeSpan((TimeSpan)add.TSTempTimeItem) : null;
                add.ChargeCost2_5 = add.TSTempCostItem;
                add.ChargeRate2_5 = add.TSTempPriceItem;
            }
            else
            {
                // An unrecognised type leaves every duration, charge and cost field null.
                add = await voidallTimeSheets(add);
            }
            return add;
        }
        /// <summary>
        /// Fills the job and task picker lists from the selJob and selTask fields and persists
        /// those ids, without opening the dialog. Each list is cleared first, so with no id it ends
        /// up empty.
        /// </summary>
        public async Task setDataForPage(tempTS selectedTS)
        {
            _jobsMini.Clear();
            if (selJob != null)
            {
                MiniJob act = new MiniJob();
                await httpService.setToken();
                var actt = await _httpClient.GetFromJsonAsync<MiniJob>($"/getSingleJobMini?id={selJob.Value.ToString()}", jsonOptions);
                await localStorage.SetItemAsync<long?>("currentTimeSheetJobs", selJob);
                act.ActivityItemID = actt.ActivityItemID;
                act.ActivityItemName = actt.ActivityItemName;
                _jobsMini.Add(act);
                StateHasChanged();
            }
            _tasksMini.Clear();
            if (selTask != null)
            {
                ToDoListItems act = new ToDoListItems();
                await httpService.setToken();
                var actt = await _httpClient.GetFromJsonAsync<ToDoListItems>($"/getSingleTask?id={selTask.Value.ToString()}", jsonOptions);
                await localStorage.SetItemAsync<int?>("currentTimeSheetTasks", selTask);
                act.ToDoListItemId = actt.ToDoListItemId;
                act.Name = actt.Name;
                _tasksMini.Add(act);
                StateHasChanged();
            }
       
        }
        /// <summary>
        /// These change handlers persist the current PageData value under the matching session key,
        /// ignoring their argument, so a reload can restore the pick.
        /// </summary>
        private async void custvalchange(int args)
        {
            await localStorage.SetItemAsync<int?>("currentTimeSheetCustomer", PageData.selCustID);
        }
        private async void jobvalchange(long args)
        {
            await localStorage.SetItemAsync<long?>("currentTimeSheetJobs", PageData.selAIID);
        }
        private async void taskvalchange(int args)
        {
            await localStorage.SetItemAsync<int?>("currentTimeSheetTasks", PageData.selTaskID);
        }
        private async void assvalchange(Guid? args)
        {
            await localStorage.SetItemAsync<Guid?>("currentTimeSheetAsset", PageData.selAssID);
        }
        #region On page load / init
    
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Called every 100 ms while the timer runs. It re-reads the stored start time and
        /// rerenders with the elapsed time, for example 1 h 2 min 3 s shows as 01:02:03. With no
        /// stored start it changes nothing, and exceptions are discarded so one failed tick does
        /// not stop later ticks.
        /// </summary>
        private async Task UpdateCounter()
        {
            DateTime dtn = DateTime.Now;
            try
            {
                var lastStarttime = await localStorage.GetItemAsync<DateTime?>("currentTimeSheetTime");
                if (lastStarttime != null)
                {
                    DateTime lastTime = (DateTime)lastStarttime;
                    timerVal = dtn - lastTime;
                    timerValS = string.Format("{0:hh\\:mm\\:ss}", timerVal);
                    StateHasChanged();
                }
            }
            catch (Exception e)
            {


            }
        }
        /// <summary>
        /// First-render setup. The order matters: the timer must exist before existingLogin can
        /// start it, the settings and type list must be loaded before the dropdown is used, and
        /// DialogObj is only captured after this first render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                // dueTime and period of -1 create the timer disabled. Its callback runs on a
                // thread-pool thread, so it hands UpdateCounter to InvokeAsync to run on the
                // component's renderer context.
                _updateTimer = new System.Threading.Timer((object state) =>
                {
                    InvokeAsync(UpdateCounter);
                }, null, -1, -1);

                await httpService.setToken();
                companies_TimeChargeVis = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>("/GetTimeChargeVis", jsonOptions);
                await httpService.setToken();
                jobstatus = await _httpClient.GetFromJsonAsync<bool>("/GetJobsStatus", jsonOptions);
                await buildTimeSheetPivot();
                await setDataForPage(PageData);
                try
                {
                    // Failures while restoring a stored session are caught so the component still
                    // works with a fresh clock.
                    await existingLogin();
                }
                catch (Exception e2){ }

            }
        }
        #endregion

        #region layout

        /// <summary>
        /// Renders the alert dialog, a spinner with a cube loader template and the non-modal clock
        /// dialog. It then adds a style block that pins the dialog near the top left. Sequence
        /// numbers are fixed constants, which Blazor's diffing relies on to match elements between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddMarkupContent(4, "<div id=\"containerTTTimesheetsCard\"></div>");
            builder.OpenComponent<SfSpinner>(5);
            builder.AddComponentParameter(6, "Size", "80");
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddComponentParameter(1, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(8, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "id", "targetTimesheetsCard");
            builder.AddAttribute(11, "class", "targetTimesheetsCardPage");
            builder.OpenComponent<SfDialog>(12);
            builder.AddComponentParameter(13, "Width", "330px");
            builder.AddComponentParameter(14, "AllowDragging", true);
            builder.AddComponentParameter(15, "IsModal", false);
            builder.AddComponentParameter(16, "ShowCloseIcon", true);
            // Visible and VisibleChanged form a two-way binding with IsVisible.
            builder.AddComponentParameter(17, "Visible", IsVisible);
            builder.AddComponentParameter(18, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsVisible = value));
            builder.AddComponentParameter(19, "ChildContent", (RenderFragment)BuildDialogContent);
            // Captures the dialog instance that openDialog calls ShowAsync on.
            builder.AddComponentReferenceCapture(20, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(21, "<style>\n\n\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n\n    @media (max-width: 767.98px) {\n        .targetTimesheetsCardPage .e-dialog.e-popup {\n            left: 5px !important;\n            top: 1px !important;\n        }\n    }\n\n    @media(min-width: 768px) {\n        .targetTimesheetsCardPage .e-dialog.e-popup {\n            left: 5px !important;\n            top: 1px;\n        }\n    }\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    textarea.e-input,\n    .e-float-input textarea,\n    .e-float-input.e-control-wrapper textarea,\n    .e-input-group textarea,\n    .e-input-group.e-control-wrapper textarea {\n        max-height: 250px !important;\n    }\n\n\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    DialogClassTS {\n        left: 5px !important;\n    }\n\n    #targetTimesheetsCard {\n        /*min-height: 400px;\n         max-height: 500px;\n         height: 100%;\n        left: 5px;*/\n        /*position: relative;*/\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 4px 4px 4px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Hooks the dialog's Closed event to saving notes and its Opened event to refreshing
        /// totals, sets the header, and positions the dialog centered at the top.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogEvents>(0);
            builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, tsNoteClose));
            builder.AddComponentParameter(2, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.OpenEventArgs>(this, tsNoteOpen));
            builder.CloseComponent();

            builder.OpenComponent<DialogTemplates>(3);
            builder.AddComponentParameter(4, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Time Clock</div>");
            }));
            builder.AddComponentParameter(5, "Content", (RenderFragment)BuildClockContent);
            builder.CloseComponent();

            builder.OpenComponent<DialogPositionData>(6);
            builder.AddComponentParameter(7, "X", "center");
            builder.AddComponentParameter(8, "Y", "top");
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the dialog body: status text, three total boxes, the notes box, the type
        /// dropdown, the job and task pickers when jobstatus is true, and one clock button.
        /// </summary>
        private void BuildClockContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row ml-2");
            builder.OpenElement(2, "h7");
            builder.AddContent(3, statusText);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(4, "<div class=\"row ml-2 mt-1\"><h6>Totals</h6></div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row ml-1");
            BuildTotalBox(builder, 7, "Current Timer", timerValS);
            BuildTotalBox(builder, 8, "Daily Total", dayValS);
            BuildTotalBox(builder, 9, "Weekly Total", weekValS);
            builder.CloseElement();

            builder.OpenComponent<SfTextBox>(10);
            builder.AddComponentParameter(11, "FloatLabelType", FloatLabelType.Auto);
            builder.AddComponentParameter(12, "Multiline", true);
            builder.AddComponentParameter(13, "Placeholder", "Notes");
            // Two-way bound to PageData.notes, which checkLogin reads directly on clock out.
            builder.AddComponentParameter(14, "Value", PageData.notes);
            builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.notes = value));
            builder.AddComponentParameter(16, "ValueExpression", (Expression<Func<string>>)(() => PageData.notes));
            builder.CloseComponent();

            builder.OpenComponent<SfDropDownList<string, MiniTimesheetRef>>(17);
            builder.AddComponentParameter(18, "EnableVirtualization", false);
            builder.AddComponentParameter(19, "FloatLabelType", FloatLabelType.Auto);
            builder.AddComponentParameter(20, "Placeholder", "Type");
            // The dropdown's value is the Ref string because of the field settings below, so
            // PageData.sfTypeVal always holds a Ref such as "Overtime" or null.
            builder.AddComponentParameter(21, "DataSource", timeSheetRefs);
            builder.AddComponentParameter(22, "Value", PageData.sfTypeVal);
            builder.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PageData.sfTypeVal = value));
            builder.AddComponentParameter(24, "ValueExpression", (Expression<Func<string>>)(() => PageData.sfTypeVal));
            builder.AddComponentParameter(25, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<DropDownListEvents<string, MiniTimesheetRef>>(0);
                dropDown.AddComponentParameter(1, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, MiniTimesheetRef>>(this, tsTypeChange));
                dropDown.CloseComponent();
                dropDown.OpenComponent<DropDownListFieldSettings>(2);
                dropDown.AddComponentParameter(3, "Value", "Ref");
                dropDown.AddComponentParameter(4, "Text", "Text");
                dropDown.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(26, value => tsTypePicker = (SfDropDownList<string, MiniTimesheetRef>)value);
            builder.CloseComponent();

            if (jobstatus)
            {
                builder.OpenComponent<JobDropDownListField>(27);
                builder.AddComponentParameter(28, "CValueChanged", new Action<long>(jobvalchange));
                builder.AddComponentParameter(29, "nameOfString", "ActivityItemID");
                builder.AddComponentParameter(30, "genericPickerVal", "Job");
                builder.AddComponentParameter(31, "defaultNameOfString", "Job");
                builder.AddComponentParameter(32, "pageData", PageData);
                builder.AddComponentParameter(33, "CustomJobDropValue", PageData.selAIID);
                builder.AddComponentParameter(34, "CustomJobDropValueChanged", EventCallback.Factory.Create<long?>(this, value => PageData.selAIID = value));
                builder.AddComponentReferenceCapture(35, value => jobDropDown = (JobDropDownListField)value);
                builder.CloseComponent();

                builder.OpenComponent<TaskDropDownListField>(36);
                builder.AddComponentParameter(37, "CValueChanged", new Action<int>(taskvalchange));
                builder.AddComponentParameter(38, "TTContent", "To select a task please locate in job or asset details.");
                // The task picker is set read-only and shows only the entries in _tasksMini,
                // filled by openDialog or setDataForPage.
                builder.AddComponentParameter(39, "redOnly", true);
                builder.AddComponentParameter(40, "nameOfString", "ToDoListItemId");
                builder.AddComponentParameter(41, "genericPickerVal", "Task");
                builder.AddComponentParameter(42, "DataSource", _tasksMini);
                builder.AddComponentParameter(43, "defaultNameOfString", "Task");
                builder.AddComponentParameter(44, "pageData", PageData);
                builder.AddComponentParameter(45, "CustomJobDropValue", PageData.selTaskID);
                builder.AddComponentParameter(46, "CustomJobDropValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.selTaskID = value));
                builder.AddComponentReferenceCapture(47, value => taskDropDown = (TaskDropDownListField)value);
                builder.CloseComponent();
            }

            // Both buttons share an ID and handler. Their different sequence numbers make Blazor
            // treat them as separate components, so the button is rebuilt when clockInorOut flips.
            if (clockInorOut)
            {
                builder.OpenComponent<SfButton>(48);
                builder.AddComponentParameter(49, "ID", "clickInButOperationsBBB");
                builder.AddComponentParameter(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onclickInButClick));
                builder.AddComponentParameter(51, "CssClass", "e-danger e-outline mt-2");
                builder.AddComponentParameter(52, "Content", "Clock Out");
                builder.AddComponentReferenceCapture(53, value => clickInBut = (SfButton)value);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfButton>(54);
                builder.AddComponentParameter(55, "ID", "clickInButOperationsBBB");
                builder.AddComponentParameter(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onclickInButClick));
                builder.AddComponentParameter(57, "CssClass", "e-success e-outline mt-2");
                builder.AddComponentParameter(58, "Content", "Clock In");
                builder.AddComponentReferenceCapture(59, value => clickInBut = (SfButton)value);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Renders one titled box showing a value. OpenRegion gives the inner sequence numbers 0 to
        /// 12 their own scope, so the three calls with 7, 8 and 9 do not collide.
        /// </summary>
        private void BuildTotalBox(RenderTreeBuilder builder, int sequence, string title, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ml-2 mr-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "ibox float-e-margins");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "ibox-title");
            builder.OpenElement(6, "h6");
            builder.AddContent(7, title);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "ibox-content");
            builder.OpenElement(10, "h7");
            builder.AddAttribute(11, "class", "no-margins");
            builder.AddContent(12, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        #endregion


        #region dispose

        protected DotNetObjectReference<TimesheetsCard> ObjectReference;
        /// <summary>
        /// Disposes the object reference and the timer only when the reference exists, that is,
        /// after the first render created both.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
                _updateTimer.Dispose();
            }
        }

        SfSpinner SpinnerObj;
        SfDialog DialogObj;
        CustSupDropDownListField customerDropDown;
        JobDropDownListField jobDropDown;
        TaskDropDownListField taskDropDown;
        AssetDropDownListField assetDropDown;
        SfButton clickInBut;
        private AlertDialog AlertDialogs;
        SfDropDownList<string, MiniTimesheetRef> tsTypePicker;
        SfDropDownList<int?, Customers> custSelectDD;

        SfDropDownList<int?, Activities_Items> jobSelectDD;
        SfDropDownList<int?, Assets> assetSelectDD;
      
        /// <summary>
        /// Clears the lists and disposes the object reference and the tick timer.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            _jobsMini.Clear();
            _tasksMini.Clear();
            _assetsMini.Clear();
            _jobs.Clear();
            _assets.Clear();
            if (ObjectReference != null) { ObjectReference?.Dispose();  }
            _updateTimer?.Dispose();
        }
        /// <summary>
        /// Performs the same cleanup as DisposeAsync. The null-conditional timer call lets it run
        /// even if the component was never rendered and the timer was never created.
        /// </summary>
        public async void Dispose()
        {
            if (selectedContacts != null)
            {
                selectedContacts.Clear();
            }
            _jobsMini.Clear();
            _tasksMini.Clear();
            _assetsMini.Clear();
            _jobs.Clear();
            _assets.Clear();
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
            _updateTimer?.Dispose();
        }

        #endregion
    }
}
