using System;
using System.Collections.Generic;
using Bunit;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The job's timesheets tab: it searches the timesheets of its own job and lists them.</summary>
    public class JobsTimesheetsTabTests : WorkTestContext
    {
        [Fact]
        public void JobsTimesheetsPage_lists_the_timesheets_of_its_job()
        {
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
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("tbody td"), td => td.TextContent.Trim() == "37"), TimeSpan.FromSeconds(5));
            Assert.Contains("\"ActivityItemID\":21", Assert.Single(Api.Calls("/SearchAllTimesheetItems")).Body);
        }
    }
}
