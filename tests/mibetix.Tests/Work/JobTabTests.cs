using System.Linq;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using mibetix.MelbeVik.TimeSheetCard;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>Tabs of the job details written for the part: address, linked items and tasks.</summary>
    public class JobTabTests : WorkTestContext
    {
        public JobTabTests()
        {
            Services.AddSingleton(new TSPopup());
        }

        /// <summary>The job as the back end sends it.</summary>
        private static object Job() => new
        {
            ActivityItemID = 21,
            Activity = new { ManualAddress = true, ActivityAddress1 = "12 Mill Lane", ActivityCity = "Leeds", ActivityPostcode = "LS1 4AB" },
            Expenses = new[] { new { ExpenseID = 1, Description = "Skip hire", Cost = 80m } },
            ToDoListItems = new[] { new { ToDoListItemId = 2, Name = "Isolate supply", UserName = "Sam", IsComplete = true } },
        };

        [Fact]
        public void JobsAddressPage_shows_the_address_the_job_is_done_at()
        {
            Api.On("/GetActivityItemById", Job());
            var cut = Render<JobsAddressPage>(p => p.Add(c => c.selContact, 21L));
            cut.WaitForAssertion(() => Assert.Contains("12 Mill Lane", cut.Markup));
            Assert.Contains("Leeds", cut.Markup);
            Assert.Contains("id=21", Assert.Single(Api.Calls("/GetActivityItemById")).PathAndQuery);
        }

        [Fact]
        public void JobsLinkedItemsPage_lists_the_jobs_expenses()
        {
            Api.On("/GetActivityItemById", Job());
            var cut = Render<JobsLinkedItemsPage>(p => p.Add(c => c.selContact, 21L));
            cut.WaitForAssertion(() => Assert.Contains("Skip hire", cut.Markup));
        }

        [Fact]
        public void JobsTasksPage_lists_the_jobs_tasks()
        {
            Api.On("/GetActivityItemById", Job());
            var cut = Render<JobsTasksPage<long>>(p => p.Add(c => c.selContact, 21L));
            cut.WaitForAssertion(() => Assert.Contains("Isolate supply", cut.Markup));
            Assert.Contains("Sam", cut.Markup);
        }

        [Fact]
        public void A_tasks_clock_opens_the_time_clock_with_that_task()
        {
            Api.On("/GetTimeChargeVis", new mibetix.shared.ModelsAuthCore.Companies_TimeChargeVis
            {
                NormalTimeVis = true, OvertimeVis = false, DoubleTimeVis = false, TravelTimeVis = false, BreakTimeVis = false, IdleTimeVis = false,
                Time125Vis = false, Time15Vis = false, Time2Vis = false, Time225Vis = false, time25Vis = false
            });
            Api.On("/GetJobsStatus", true).On("/GetTimesheetTimeDay", System.TimeSpan.Zero).On("/GetTimesheetTimeWeek", System.TimeSpan.Zero);
            Api.On("/GetActivityItemById", Job());
            Api.On("/getSingleTask", new { ToDoListItemId = 2, Name = "Isolate supply" });
            var card = Render<TimesheetsCard>();
            Services.GetRequiredService<TSPopup>()._timesheetsCard = card.Instance;
            var cut = Render<JobsTasksPage<long>>(p => p.Add(c => c.selContact, 21L));
            cut.WaitForAssertion(() => Assert.Contains("Isolate supply", cut.Markup));

            ClickButton(cut, "Clock");

            card.WaitForAssertion(() => Assert.Contains("Isolate supply", card.Markup));
            Assert.EndsWith("id=2", Api.Calls("/getSingleTask").First().PathAndQuery);
        }
    }
}
