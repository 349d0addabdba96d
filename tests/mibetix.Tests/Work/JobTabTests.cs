using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using Bunit;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>Tabs of the job details written for the part: address, linked items and tasks.</summary>
    public class JobTabTests : WorkTestContext
    {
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
    }
}
