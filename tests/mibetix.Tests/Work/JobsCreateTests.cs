using System;
using System.Linq;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The new-job dialog that the job list opens.</summary>
    public class JobsCreateTests : WorkTestContext
    {
        [Fact]
        public void JobsCreate_opens_its_form_with_the_drafts_reference_from_the_company_numbering()
        {
            Services.AddScoped<mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            Api.On("/GetFaultcodes", Array.Empty<object>());
            Api.On("/CreateNewJobNoSave", new { ActivityItemID = 0, Activity = new { ActivityID = 0 } });
            Api.On("/GetAllCompany", new { PrefixJobId = "JB", SuffixJobId = "0042" });
            Api.On("/GetActItemTypes", Array.Empty<object>());
            Api.On("/GetAllowSearchAllCustomerSites", false);
            var cut = Render<JobsCreate>();
            cut.InvokeAsync(() => cut.Instance.openDialog(null, null, null, null, null, null));
            cut.WaitForAssertion(() => cut.FindAll("*").First(e => e.Children.Length == 0 && e.TextContent.Trim() == "Details").Click());
            cut.WaitForAssertion(() => Assert.Contains("JB 0042", cut.FindAll("input").Select(i => i.GetAttribute("value")).ToList()));
            Assert.Single(cut.FindAll("form"));
        }
    }
}
