using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using Xunit;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Tests.Work
{
    /// <summary>The job's timesheets tab: it searches the timesheets of its own job and lists them.</summary>
    public class JobsTimesheetsTabTests : WorkTestContext
    {
        [Fact]
        public void JobsTimesheetsPage_lists_the_timesheets_of_its_job()
        {
            var vis = new mibetix.shared.ModelsAuthCore.Companies_TimeChargeVis();
            foreach (var flag in vis.GetType().GetProperties().Where(f => f.PropertyType == typeof(bool?)))
                flag.SetValue(vis, true);
            Api.On("/GetTimeChargeVis", vis).On("/GetIsEnterprise", false)
               .On("/GetAllCompanyDetails", new mibetix.shared.ModelsAuthCore.compDetailsData { SubscriptionStatus = 1, countryID = 4 })
               .On("/GetLastUpdate", (object)null).On("/getInitialPermissions", new mibetix.shared.ModelsAuthCore.PermissionsMini())
               .On("/GetLayouts", new List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>())
               .On("/GetRenameFieldsForModule", new List<RenameField>()).On("/GetRenamedFieldVisAPINA", true).On("/GetRenamedFieldNA", "")
               .On("/getProfileData", new mibetix.shared.ModelsAuthCore.ProfileData { ProfileDataID = 1 })
               .On("/GetRegionalVocabsByID", new List<mibetix.shared.ModelsAuthCore.RegionalVocab>())
               .On("/GetAllCompany", new { CompanyID = 1 })
               .On("/GetActivityItemByIdTS", new { ActivityItemID = 21, ActivityItemName = "Service boiler" })
               .On("/GetAllCompanyUsersMiniSimpleTask", new List<mibetix.shared.ModelsEx.MiniUser>())
               .On("/SearchSuppliers", new List<Customers>()).On("/SearchCustomers", new List<Customers>()).On("/SearchAssets", new List<Assets>())
               .On("/GetTimesheetCount", 1).On("/GetRecentTimesheetCount", 1)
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
