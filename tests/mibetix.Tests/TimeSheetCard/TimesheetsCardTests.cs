/*
 * Drives TimesheetsCard through bUnit against a PageApi whose Routes map request paths to canned
 * replies and whose Requests record what the card sent. A LocalStorageRuntime's Storage dictionary
 * holds what the card writes to local storage. The company's time-charge visibility decides which
 * time types the card offers and which refs it lists in the static timeSheetRefs. Clocking in
 * writes the start under currentTimeSheetTime; clocking out reads it back, takes the charge cost
 * from UpdateChargeCostOfJobByType, posts the entry to AddTimesheets and resets the stored start.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Bunit;
using mibetix.MelbeVik.TimeSheetCard;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.TimeSheetCard
{
    public class TimesheetsCardTests
    {
        /// <summary>The card's services, its company showing Normal Time and Overtime and the job pickers, no time logged yet.</summary>
        private static (PageApi Api, LocalStorageRuntime Js) CardServices(BunitContext ctx)
        {
            var (api, js) = ctx.AddPageServices();
            // Every flag is set explicitly; each true type flag adds one ref, so this set yields
            // two.
            api.Routes["/GetTimeChargeVis"] = _ => new Companies_TimeChargeVis
            {
                NormalTimeVis = true, OvertimeVis = true, DoubleTimeVis = false, TravelTimeVis = false, BreakTimeVis = false, IdleTimeVis = false,
                Time125Vis = false, Time15Vis = false, Time2Vis = false, Time225Vis = false, time25Vis = false
            };
            api.Routes["/GetJobsStatus"] = _ => true;
            api.Routes["/GetTimesheetTimeDay"] = _ => TimeSpan.Zero;
            api.Routes["/GetTimesheetTimeWeek"] = _ => TimeSpan.Zero;
            return (api, js);
        }

        [Fact]
        public async Task ClockingInStoresTheStartAndOffersClockOut()
        {
            using var ctx = new BunitContext();
            var (api, js) = ctx.AddPageServices();
            api.Routes["/GetTimeChargeVis"] = _ => new Companies_TimeChargeVis
            {
                NormalTimeVis = true, OvertimeVis = true, DoubleTimeVis = false, TravelTimeVis = true, BreakTimeVis = false, IdleTimeVis = false,
                Time125Vis = false, Time15Vis = false, Time2Vis = false, Time225Vis = false, time25Vis = false
            };
            api.Routes["/GetJobsStatus"] = _ => false;
            api.Routes["/GetTimesheetTimeDay"] = _ => System.TimeSpan.FromMinutes(90);
            api.Routes["/GetTimesheetTimeWeek"] = _ => System.TimeSpan.FromHours(5);

            var cut = ctx.Render<TimesheetsCard>();
            // Three visible types give three refs: Normal Time is listed as ActualDuration, then
            // Overtime and TravelTime in that order. The wait covers the asynchronous visibility
            // request.
            cut.WaitForState(() => TimesheetsCard.timeSheetRefs.Count == 3);
            Assert.Equal(new[] { "ActualDuration", "Overtime", "TravelTime" }, TimesheetsCard.timeSheetRefs.ConvertAll(r => r.Ref));

            await cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Clock In", cut.Markup));
            // The same button id serves both Clock In and Clock Out, and its label flips once the
            // start is stored.
            cut.Find("#clickInButOperationsBBB").Click();

            cut.WaitForAssertion(() => Assert.Contains("Clock Out", cut.Markup));
            Assert.True(js.Storage.ContainsKey("currentTimeSheetTime"));
            var popup = new TSPopup { _timesheetsCard = cut.Instance };
            Assert.Same(cut.Instance, popup._timesheetsCard);
        }

        [Fact]
        public async Task AWeekOfFortyHoursShowsAsFortyHours()
        {
            using var ctx = new BunitContext();
            var (api, _) = CardServices(ctx);
            api.Routes["/GetTimesheetTimeDay"] = _ => TimeSpan.FromHours(8);
            // 40.5 hours must show as 40:30, with hours past 24 kept rather than rolled into days;
            // 8 hours shows as 08:00.
            api.Routes["/GetTimesheetTimeWeek"] = _ => TimeSpan.FromHours(40.5);

            var cut = ctx.Render<TimesheetsCard>();
            await cut.InvokeAsync(() => cut.Instance.openDialog());

            cut.WaitForAssertion(() => Assert.Contains("40:30", cut.Markup));
            Assert.Contains("08:00", cut.Markup);
        }

        [Fact]
        public async Task TheJobPickerListsTheJobsFoundForTheTypedText()
        {
            using var ctx = new BunitContext();
            var (api, _) = CardServices(ctx);
            api.Routes["/SimpleJobsSearchMini"] = _ => new[] { new mibetix.shared.ModelsEx.MiniJob { ActivityItemID = 1, ActivityItemName = "Replace boiler valve" } };

            var cut = ctx.Render<TimesheetsCard>();
            await cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => cut.Find("input[placeholder=Job]"));
            cut.Find("input[placeholder=Job]").Click();
            // Typing into the dropdown's filter box triggers the job search route, and its single
            // job must show as a list item.
            cut.WaitForElement("input.e-input-filter").Input("boiler");

            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("li"), li => li.TextContent.Contains("Replace boiler valve")));
        }

        [Fact]
        public async Task ClockingOutWithoutAJobAddsTheTimeOfTheChosenTypeCostedForTheUser()
        {
            using var ctx = new BunitContext();
            var (api, js) = CardServices(ctx);
            var user = Guid.NewGuid();
            // The day's total read again after the clock-out counts the time just added.
            api.Routes["/GetTimesheetTimeDay"] = _ => TimeSpan.FromMinutes(api.Requests.Any(q => q.Path == "/AddTimesheets") ? 90 : 0);
            // The created timesheet and the cost reply both carry id 7, and the posted entry is
            // expected to have id 7 with a normal charge cost of 20.
            api.Routes["/CreateNewTimesheet"] = _ => new Activities_Items_Timesheet { TimesheetItemId = 7 };
            // HoursBillable true is expected to come out as Billable on the entry, and the user id
            // route's value as its UserID.
            api.Routes["/GetUserForIDAsyncU"] = _ => new ProfileData { HoursBillable = true };
            api.Routes["/GetUserIDAsync"] = _ => user;
            api.Routes["/UpdateChargeCostOfJobByType"] = _ => new updateChargeCostbyTDataRet
            {
                ts = new System.Collections.Generic.List<Activities_Items_Timesheet> { new Activities_Items_Timesheet { TimesheetItemId = 7, NormalLabourChargeCost = 20m } }
            };
            api.Routes["/AddTimesheets"] = _ => true;

            var cut = ctx.Render<TimesheetsCard>();
            // Two refs appear once the visibility reply arrives; the test waits for them before
            // opening the dialog.
            cut.WaitForState(() => TimesheetsCard.timeSheetRefs.Count == 2);
            await cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Clock In", cut.Markup));
            cut.Find("input[placeholder=Type]").Click();
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("li"), li => li.TextContent == "Normal Time"));
            // Choosing Normal Time puts the duration into ActualDuration and leaves Overtime null.
            cut.FindAll("li").First(li => li.TextContent == "Normal Time").Click();
            cut.Find("textarea").Change("Boiler service");
            cut.Find("#clickInButOperationsBBB").Click();
            cut.WaitForAssertion(() => Assert.Contains("Clock Out", cut.Markup));
            // The shift began an hour and a half ago.
            js.Storage["currentTimeSheetTime"] = JsonSerializer.Serialize(DateTime.Now.AddMinutes(-90));
            // Clocking out now measures from the backdated start, so the duration comes out at 90
            // minutes.
            cut.Find("#clickInButOperationsBBB").Click();

            cut.WaitForAssertion(() => Assert.Contains(api.Requests, q => q.Path == "/AddTimesheets"));
            var added = JsonSerializer.Deserialize<Activities_Items_Timesheet>(api.Requests.Last(q => q.Path == "/AddTimesheets").Body,
                new JsonSerializerOptions { ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve });
            Assert.Equal(7, added.TimesheetItemId);
            // Rounding to whole minutes absorbs the seconds that pass between backdating the start
            // and clocking out.
            Assert.Equal(90, (int)Math.Round(added.ActualDuration.Value.ToTimeSpan().TotalMinutes));
            Assert.Null(added.Overtime);
            Assert.Equal(20m, added.NormalLabourChargeCost);
            Assert.Equal(user, added.UserID);
            Assert.True(added.Billable);
            Assert.Equal("Boiler service", added.Notes);
            Assert.Equal(DateOnly.FromDateTime(DateTime.Now), added.TimesheetItemDate);
            // 90 minutes shows as 01:30 once the day total is read again.
            cut.WaitForAssertion(() => Assert.Contains("01:30", cut.Markup));
            // After clock-out, the stored start is reset to the JSON literal null.
            Assert.Equal("null", js.Storage["currentTimeSheetTime"]);
        }

        [Fact]
        public async Task ClockingOutAfterReopeningFromTheMenuKeepsTheTaskStillShown()
        {
            using var ctx = new BunitContext();
            var (api, _) = CardServices(ctx);
            // Only the query id=5 returns the task; any other id gets null.
            api.Routes["/getSingleTask"] = q => q.RequestUri.Query == "?id=5" ? new ToDoListItems { ToDoListItemId = 5, Name = "Fit new pump" } : null;
            api.Routes["/CreateNewTimesheet"] = _ => new Activities_Items_Timesheet { TimesheetItemId = 7 };
            api.Routes["/GetUserForIDAsyncU"] = _ => new ProfileData();
            api.Routes["/GetUserIDAsync"] = _ => Guid.NewGuid();
            api.Routes["/UpdateChargeCostOfJobByType"] = _ => new updateChargeCostbyTDataRet { ts = new System.Collections.Generic.List<Activities_Items_Timesheet>() };
            api.Routes["/AddTimesheets"] = _ => true;

            var cut = ctx.Render<TimesheetsCard>();
            // Clocked in from a task's Clock, then the card is opened again from the side menu (no task passed): the Task box keeps the task.
            await cut.InvokeAsync(() => cut.Instance.openDialog(null, 5));
            // Waiting for the task request ensures the task is loaded before clocking in.
            cut.WaitForAssertion(() => Assert.Contains(api.Requests, q => q.Path == "/getSingleTask"));
            cut.Find("#clickInButOperationsBBB").Click();
            cut.WaitForAssertion(() => Assert.Contains("Clock Out", cut.Markup));
            await cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.Find("#clickInButOperationsBBB").Click();

            cut.WaitForAssertion(() => Assert.Contains(api.Requests, q => q.Path == "/AddTimesheets"));
            var added = JsonSerializer.Deserialize<Activities_Items_Timesheet>(api.Requests.Last(q => q.Path == "/AddTimesheets").Body,
                new JsonSerializerOptions { ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve });
            // The entry posted on clock-out must still carry task 5 even though the second open
            // passed no task.
            Assert.Equal(5, added.ToDoListItemId);
        }
    }
}
