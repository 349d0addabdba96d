/*
 * Drives the timesheet delete dialog and the timesheets list against the shared fake API. The
 * delete tests open the dialog with a cascading selection, press Yes, and check the posted ids and
 * whether dialogClosed fired. The list tests share TimesheetGridRoutes for the grid's start-up
 * reads, add the search route, and then check rows, the defaults of new rows or the filter panel.
 * xUnit builds a new test class instance for each test, so each test gets its own Api and routes
 * never carry over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.UsersMods.TimesheetPages;
using mibetix.shared.ModelsCore;
using mibetix.Tests.CRM;
using Xunit;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Tests.UsersMods
{
    public class TimesheetsTests : UsersModsContext
    {
        [Fact]
        public void TimesheetsDelete_posts_the_selected_timesheets()
        {
            Api.On("/DeleteTimesheets", true);
            // Null means dialogClosed was never called, which a plain bool could not tell apart
            // from false.
            bool? closed = null;
            var selected = new List<Activities_Items_Timesheet> { new Activities_Items_Timesheet { TimesheetItemId = 41 }, new Activities_Items_Timesheet { TimesheetItemId = 42 } };
            // The dialog reads its selection from a cascading value named selectedConts.
            var cut = Render<TimesheetsDelete>(p => p
                .AddCascadingValue("selectedConts", selected)
                .Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            // Not awaited; the next wait polls until the prompt is in the markup.
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to delete the selected Timesheets?", cut.Markup));

            // Single also proves the dialog shows exactly one Yes button.
            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Yes").Click();

            // Passes only once dialogClosed has been called with true.
            cut.WaitForAssertion(() => Assert.True(closed));
            var body = Api.Calls("/DeleteTimesheets").Single().Body;
            Assert.Contains("\"TimesheetItemId\":41", body);
            Assert.Contains("\"TimesheetItemId\":42", body);
        }

        [Fact]
        public void TimesheetsDelete_stays_open_when_the_server_refuses()
        {
            // The delete route answers false, as a refusal.
            Api.On("/DeleteTimesheets", false);
            bool? closed = null;
            var cut = Render<TimesheetsDelete>(p => p
                .AddCascadingValue("selectedConts", new List<Activities_Items_Timesheet> { new Activities_Items_Timesheet { TimesheetItemId = 41 } })
                .Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to delete the selected Timesheets?", cut.Markup));

            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Yes").Click();

            // Waits for the single delete request, which proves Yes reached the server before the
            // check that the dialog stayed open.
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/DeleteTimesheets")));
            // WaitForAssertion cannot prove that a call never happens, so the pause gives a late
            // dialogClosed time to arrive before the null check.
            System.Threading.Thread.Sleep(300);
            Assert.Null(closed);
        }

        /// <summary>
        /// The routes a timesheet grid (the timesheets list, a job's timesheets tab) reads besides its search: every charge
        /// column shown, a paid company that is not an enterprise, and empty look-ups.
        /// </summary>
        internal static CrmFakeApi TimesheetGridRoutes(CrmFakeApi api)
        {
            var vis = new mibetix.shared.ModelsAuthCore.Companies_TimeChargeVis();
            // Reflection over the public properties sets every bool? flag to true and leaves
            // properties of other types at their defaults.
            foreach (var flag in vis.GetType().GetProperties().Where(f => f.PropertyType == typeof(bool?)))
                flag.SetValue(vis, true);
            // Returns the same api, so callers can chain the page's own routes onto it.
            return api.On("/GetTimeChargeVis", vis).On("/GetIsEnterprise", false)
               .On("/GetAllCompanyDetails", new mibetix.shared.ModelsAuthCore.compDetailsData { SubscriptionStatus = 1, countryID = 4 })
               .On("/GetLastUpdate", (object)null).On("/getInitialPermissions", new mibetix.shared.ModelsAuthCore.PermissionsMini())
               .On("/GetLayouts", new List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>())
               .On("/GetRenameFieldsForModule", new List<RenameField>())
               .On("/getProfileData", new mibetix.shared.ModelsAuthCore.ProfileData { ProfileDataID = 1 })
               .On("/GetRegionalVocabsByID", new List<mibetix.shared.ModelsAuthCore.RegionalVocab>())
               .On("/GetAllCompanyUsersMiniSimpleTask", new List<mibetix.shared.ModelsEx.MiniUser>())
               .On("/SearchSuppliers", new List<Customers>()).On("/SearchCustomers", new List<Customers>()).On("/SearchAssets", new List<Assets>())
               .On("/GetTimesheetCount", 1).On("/GetRecentTimesheetCount", 1);
        }

        [Fact]
        public void TimesheetsList_lists_the_timesheet_lines_found()
        {
            // Gives the grid a 1400 by 900 window instead of the default that a loose JS call
            // returns.
            JSInterop.Setup<mibetix.shared.ModelsEx.WindowDimensions>("getWindowSize").SetResult(new mibetix.shared.ModelsEx.WindowDimensions { Width = 1400, Height = 900 });
            // Adds the list page's own rename lookups and a search reply holding one timesheet.
            TimesheetGridRoutes(Api)
               .On("/GetRenamedFieldsVisAPINA", new List<mibetix.shared.ModelsEx.renameFieldsDataRet>())
               .On("/GetRenamedFieldsNA", new List<mibetix.shared.ModelsEx.renameFieldsDatasRet>())
               .On("/SearchAllTimesheetItems", new searchTimesheetsDataRet
               {
                   countP = 1,
                   ts = new List<Activities_Items_Timesheet> { new Activities_Items_Timesheet { TimesheetItemId = 7301, Miles = 37, ActualDuration = new TimeOnly(2, 30), NormalLabourCharge = 40m } },
               });
            var cut = Render<TimesheetsList>();
            // 37 is the Miles of the only row; the five-second timeout covers the chain of
            // start-up fetches before the grid renders.
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("tbody td"), td => td.TextContent.Trim() == "37"), TimeSpan.FromSeconds(5));
            Assert.Single(cut.FindAll("tbody tr"));
            // Exactly one search request was made during the render.
            Assert.Single(Api.Calls("/SearchAllTimesheetItems"));
            // Leaving the page disposes it; a company that is not an enterprise loads no hierarchy definitions.
            cut.InvokeAsync(() => cut.Instance.DisposeAsync().AsTask()).Wait();
        }

        [Fact]
        public void TimesheetsList_new_row_runs_from_seven_to_five_or_its_own_times()
        {
            JSInterop.Setup<mibetix.shared.ModelsEx.WindowDimensions>("getWindowSize").SetResult(new mibetix.shared.ModelsEx.WindowDimensions { Width = 1400, Height = 900 });
            // Each /CreateNewTimesheet call takes the next item, first a blank timesheet and then
            // one with its own times; a third call would find the queue empty and throw.
            var next = new Queue<Activities_Items_Timesheet>(new[] { new Activities_Items_Timesheet(), new Activities_Items_Timesheet { StartTime = new TimeOnly(9, 30), EndTime = new TimeOnly(12, 15) } });
            TimesheetGridRoutes(Api)
               .On("/GetRenamedFieldsVisAPINA", new List<mibetix.shared.ModelsEx.renameFieldsDataRet>())
               .On("/GetRenamedFieldsNA", new List<mibetix.shared.ModelsEx.renameFieldsDatasRet>())
               .On("/SearchAllTimesheetItems", new searchTimesheetsDataRet { countP = 0, ts = new List<Activities_Items_Timesheet>() })
               .On("/CreateNewTimesheet", (_, _) => next.Dequeue()).On("/AddTimesheets", true);
            var cut = Render<TimesheetsList>();
            // Waits for the first search so that newEntity runs on a loaded grid.
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/SearchAllTimesheetItems")), TimeSpan.FromSeconds(5));

            // Each add is awaited before the next, so the recorded /AddTimesheets calls follow the
            // queue's order.
            cut.InvokeAsync(() => cut.Instance.newEntity()).Wait();
            cut.InvokeAsync(() => cut.Instance.newEntity()).Wait();

            cut.WaitForAssertion(() => Assert.Equal(2, Api.Calls("/AddTimesheets").Count()));
            // Reads each posted body back as a timesheet, using the fake's own JSON options.
            var added = Api.Calls("/AddTimesheets").Select(c => System.Text.Json.JsonSerializer.Deserialize<Activities_Items_Timesheet>(c.Body, CrmFakeApi.Json)).ToList();
            // The blank template gets 7:00 to 17:00 filled in.
            Assert.Equal((new TimeOnly(7, 0), new TimeOnly(17, 0)), (added[0].StartTime, added[0].EndTime));
            // Times already set on the template are kept.
            Assert.Equal((new TimeOnly(9, 30), new TimeOnly(12, 15)), (added[1].StartTime, added[1].EndTime));
        }

        [Fact]
        public void TimesheetsList_filter_panel_closes_on_Close()
        {
            JSInterop.Setup<mibetix.shared.ModelsEx.WindowDimensions>("getWindowSize").SetResult(new mibetix.shared.ModelsEx.WindowDimensions { Width = 1400, Height = 900 });
            TimesheetGridRoutes(Api)
               .On("/GetRenamedFieldsVisAPINA", new List<mibetix.shared.ModelsEx.renameFieldsDataRet>())
               .On("/GetRenamedFieldsNA", new List<mibetix.shared.ModelsEx.renameFieldsDatasRet>())
               .On("/SearchAllTimesheetItems", new searchTimesheetsDataRet { countP = 0, ts = new List<Activities_Items_Timesheet>() });
            var cut = Render<TimesheetsList>();
            // Waits for the filter menu button to render, then opens the panel with it.
            cut.WaitForElement("#menuFTimesheet button").Click();
            cut.WaitForElement("#dropDownFilterTimesheet");

            // The panel draws no UsersDropDownListField, so its close has no users list to close.
            cut.FindAll("#dropDownFilterTimesheet button").Single(b => b.TextContent.Trim() == "Close").Click();

            // An empty match means the panel was removed from the markup, not only hidden.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("#dropDownFilterTimesheet")));
        }
    }
}
