/*
 * Renders the job's timesheets tab for job 21 on the shared timesheet grid routes. It checks that
 * the tab searches only that job's timesheets and lists their values. It also checks that picking
 * a selling rate method applies the back end's new charges to each row and saves every row on its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The job's timesheets tab: it searches the timesheets of its own job and lists them; a rate method picked applies to each row.</summary>
    public class JobsTimesheetsTabTests : WorkTestContext
    {
        [Fact]
        public void JobsTimesheetsPage_lists_the_timesheets_of_its_job()
        {
            // TimesheetGridRoutes supplies the answers the grid itself needs. The test adds the
            // job and its one timesheet, which has 37 miles.
            mibetix.Tests.UsersMods.TimesheetsTests.TimesheetGridRoutes(Api)
               .On("/GetRenamedFieldVisAPINA", true).On("/GetRenamedFieldNA", "")
               .On("/GetAllCompany", new { CompanyID = 1 })
               .On("/GetActivityItemByIdTS", new { ActivityItemID = 21, ActivityItemName = "Service boiler" })
               .On("/SearchAllTimesheetItems", new searchTimesheetsDataRet
               {
                   countP = 1,
                   ts = new List<Activities_Items_Timesheet> { new Activities_Items_Timesheet { TimesheetItemId = 7301, Miles = 37, ActualDuration = new TimeOnly(2, 30) } },
               });
            var cut = Render<JobsTimesheetsPage>(p => p.Add(c => c.selContact, 21L));
            // A table cell showing exactly "37" proves the row's Miles value was drawn.
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("tbody td"), td => td.TextContent.Trim() == "37"), TimeSpan.FromSeconds(5));
            // Only one search is made, and it asks for the timesheets of job 21, the key passed as
            // selContact.
            Assert.Contains("\"ActivityItemID\":21", Assert.Single(Api.Calls("/SearchAllTimesheetItems")).Body);
        }

        [Fact]
        public void JobsTimesheetsPage_applies_a_picked_selling_rate_method_to_each_row_and_saves_it()
        {
            // Both rows start at a normal labour charge of 40.
            var rows = new List<Activities_Items_Timesheet>
            {
                new Activities_Items_Timesheet { TimesheetItemId = 7301, ActualDuration = new TimeOnly(2, 30), NormalLabourCharge = 40m },
                new Activities_Items_Timesheet { TimesheetItemId = 7302, ActualDuration = new TimeOnly(1, 0), NormalLabourCharge = 40m },
            };
            // The company offers one rate method, ID 3 "User". Applying it returns both rows at
            // 55, so a saved 55 can only come from this answer.
            mibetix.Tests.UsersMods.TimesheetsTests.TimesheetGridRoutes(Api)
               .On("/GetAllCompany", new mibetix.shared.ModelsAuthCore.Companies { SellingRateType = new() { new() { ID = 3, Text = "User" } } })
               .On("/GetActivityItemByIdTS", new Activities_Items { ActivityItemID = 21 })
               .On("/SearchAllTimesheetItems", new searchTimesheetsDataRet { countP = 2, ts = rows })
               .On("/UpdateChargeRatesOfJobByType", new chargeRatesByJobTypeRet
               {
                   act = new Activities_Items { ActivityItemID = 21, ChargeRateNotNull = true },
                   ts = new List<Activities_Items_Timesheet> { new() { TimesheetItemId = 7301, NormalLabourCharge = 55m }, new() { TimesheetItemId = 7302, NormalLabourCharge = 55m } },
               })
               .On("/UpdateTimesheetsandJob", true);
            var cut = Render<JobsTimesheetsPage>(p => p.Add(c => c.selContact, 21L));
            cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tbody tr").Count), TimeSpan.FromSeconds(5));
            // The "Selling rates from" dropdown is opened and "User" picked. The label must still
            // read the same afterwards.
            cut.Find("input[placeholder='Selling rates from']").Click();
            cut.FindAll("li.e-list-item").First(li => li.TextContent.Trim() == "User").Click();
            Assert.Contains(cut.FindAll("label"), l => l.TextContent == "Selling rates from");
            // One save per row is expected, so two calls.
            cut.WaitForAssertion(() => Assert.Equal(2, Api.Calls("/UpdateTimesheetsandJob").Count()), TimeSpan.FromSeconds(5));
            foreach (var id in new[] { "7301", "7302" })
            {
                // Each row's save is found by its TimesheetItemId. It must carry method 3 and the
                // new charge of 55, not the original 40.
                string saved = Assert.Single(Api.Calls("/UpdateTimesheetsandJob"), c => c.Body.Contains("\"TimesheetItemId\":" + id)).Body;
                Assert.Contains("\"TypeOfChargeRates\":3", saved);
                Assert.Contains("\"NormalLabourCharge\":55", saved);
            }
        }
    }
}
