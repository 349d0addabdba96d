using System;
using Bunit;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using Microsoft.Extensions.DependencyInjection;
using Tewr.Blazor.FileReader;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The job's visits tab as JobsDetails opens it (with the job's key): its board of stored visits.</summary>
    public class JobsVisitsTests : WorkTestContext
    {
        private static readonly Guid Sam = Guid.Parse("7e1f3c2a-0000-4000-8000-000000000001");

        public JobsVisitsTests()
        {
            Services.AddFileReaderService();
            Services.AddSingleton(new mibetix.MelbeVik.TimeSheetCard.TSPopup());
            Api.On("/GetAllCompanyUsersMiniSimpleTask", new[] { new { UserID = Sam, Fullname = "Sam Cole" } });
            Api.On("/GetUserForIDJustNameAsync", "Sam Cole");
            Api.On("/GetVisitsBasedOnJob", new[]
            {
                new { DayItemId = 5, ActivityItemId = 21, UserID = Sam, Title = "Fit pump", DayItemDate = "2026-12-15", StartTime = "09:00:00", EndTime = "11:00:00" },
            });
        }

        private IRenderedComponent<JobsVisitsPage<long>> Open() =>
            Render<JobsVisitsPage<long>>(p => p.Add(c => c.selContact, 21L).Add(c => c.ExpanderChangedd, true)
                .Add(c => c.fieldUpdatedCasc, _ => { }).Add(c => c.expanderChanged, (_, _) => { }));

        [Fact]
        public void The_board_lists_the_jobs_stored_visits_under_their_user()
        {
            var cut = Open();
            cut.WaitForAssertion(() => Assert.Contains("Fit pump", cut.Markup), TimeSpan.FromSeconds(5));
            Assert.Contains("Sam Cole", cut.Markup);
            Assert.Contains("SelectedJobID=21", Assert.Single(Api.Calls("/GetVisitsBasedOnJob")).PathAndQuery);
        }
    }
}
