/*
 * Tests the job visits tab and its visit editor through bUnit, with the back end faked by routes
 * registered on Api.On and read back from Api.Calls. The constructor registers the company users,
 * a user-name lookup and one stored visit for job 21. Each test then adds the routes its editor
 * flow needs before rendering. Every test waits up to five seconds for asynchronous loads to reach
 * the markup or the component state, then checks which routes were called and with what query or
 * body.
 */
using System;
using Bunit;
using System.Linq;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using Microsoft.Extensions.DependencyInjection;
using Tewr.Blazor.FileReader;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The job's visits tab as JobsDetails opens it (with the job's key): its board of stored visits; the visit editor's overlap refusal, and a stored visit's user among the company users.</summary>
    public class JobsVisitsTests : WorkTestContext
    {
        /// <summary>
        /// Fixed user id shared by the registered company users, the stored visit and the edited
        /// visits, so names in the markup can be matched to it.
        /// </summary>
        private static readonly Guid Sam = Guid.Parse("7e1f3c2a-0000-4000-8000-000000000001");

        public JobsVisitsTests()
        {
            // Registered in the constructor so they are in place before any test calls Render.
            Services.AddFileReaderService();
            Services.AddSingleton(new mibetix.MelbeVik.TimeSheetCard.TSPopup());
            Api.On("/GetAllCompanyUsersMiniSimpleTask", new[] { new { UserID = Sam, Fullname = "Sam Cole" } });
            Api.On("/GetUserForIDJustNameAsync", "Sam Cole");
            // The single stored visit: job 21, user Sam, 09:00 to 11:00. Its title "Fit pump" is
            // what the board tests look for in the markup.
            Api.On("/GetVisitsBasedOnJob", new[]
            {
                new { DayItemId = 5, ActivityItemId = 21, UserID = Sam, Title = "Fit pump", DayItemDate = "2026-12-15", StartTime = "09:00:00", EndTime = "11:00:00" },
            });
        }

        /// <summary>
        /// Renders the tab keyed by a long, passing job 21 as selContact and no-op handlers for its
        /// callback parameters.
        /// </summary>
        private IRenderedComponent<JobsVisitsPage<long>> Open() =>
            Render<JobsVisitsPage<long>>(p => p.Add(c => c.selContact, 21L).Add(c => c.ExpanderChangedd, true)
                .Add(c => c.fieldUpdatedCasc, _ => { }).Add(c => c.expanderChanged, (_, _) => { }));

        [Fact]
        public void The_board_lists_the_jobs_stored_visits_under_their_user()
        {
            var cut = Open();
            cut.WaitForAssertion(() => Assert.Contains("Fit pump", cut.Markup), TimeSpan.FromSeconds(5));
            Assert.Contains("Sam Cole", cut.Markup);
            // Single asserts that the board fetched visits exactly once, with the key sent as
            // SelectedJobID in the query.
            Assert.Contains("SelectedJobID=21", Assert.Single(Api.Calls("/GetVisitsBasedOnJob")).PathAndQuery);
        }

        [Fact]
        public void The_board_lists_the_visits_of_a_job_given_as_its_record_and_an_unset_job_loads_an_empty_board()
        {
            var unset = Render<JobsVisitsPage<Activities_Items>>(p => p.Add(c => c.ExpanderChangedd, false)
                .Add(c => c.fieldUpdatedCasc, _ => { }).Add(c => c.expanderChanged, (_, _) => { }));
            // With no selContact set, the record-typed page still fetches, sending
            // SelectedJobID=0.
            unset.WaitForAssertion(() => Assert.Contains("SelectedJobID=0", Assert.Single(Api.Calls("/GetVisitsBasedOnJob")).PathAndQuery), TimeSpan.FromSeconds(5));
            var cut = Render<JobsVisitsPage<Activities_Items>>(p => p.Add(c => c.selContact, new Activities_Items { ActivityItemID = 21 }).Add(c => c.ExpanderChangedd, true)
                .Add(c => c.fieldUpdatedCasc, _ => { }).Add(c => c.expanderChanged, (_, _) => { }));
            cut.WaitForAssertion(() => Assert.Contains("Fit pump", cut.Markup), TimeSpan.FromSeconds(5));
            // Contains rather than Single, because the unset page's earlier call is still recorded
            // on the same Api.
            Assert.Contains(Api.Calls("/GetVisitsBasedOnJob"), c => c.PathAndQuery.Contains("SelectedJobID=21"));
        }

        [Fact]
        public void A_new_visit_that_overlaps_another_is_refused_and_not_created()
        {
            Api.On("/GetActivityItemByIdNoIncludes", new { ActivityItemID = 21, ActivityItemName = "Fit pump" });
            Api.On("/SearchTasksForJobVisit", Array.Empty<object>());
            Api.On("/GetUserPDCmpForID", new { ProfileDataID = 1 });
            // The check answers true with a clashing visit whose job name differs from the edited
            // job. Finding "Boiler service" in the markup therefore proves that the refusal shown
            // came from this response.
            Api.On("/CheckForOverlappingVisits", new { boolret = true, vistsdays = new[] { new { DayItemId = 5, ActivityItem = new { ActivityItemName = "Boiler service" } } } });
            Api.On("/CreateVisitItemForCurrentJob", true);
            var cut = Render<JobsVisitsEditPage>(p => p.Add(c => c.contactCreated, _ => { }).Add(c => c.dialogClosed, _ => { }).Add(c => c.dialogSaved, _ => { }));
            // No stored visit (null), the date 14 December 2026 and a one-hour span. InvokeAsync
            // runs the call on the renderer's dispatcher.
            cut.InvokeAsync(() => cut.Instance.openDialog(new Activities_Items { ActivityItemID = 21 }, null, new DateTime(2026, 12, 14), TimeSpan.FromHours(1)));
            // Waiting for the submit button ensures the form exists before PageData is set and the
            // form is found.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("button[type=submit]")), TimeSpan.FromSeconds(5));
            // The fields are set on PageData directly rather than through the inputs. They give
            // Sam a visit from 11:00 to 13:00.
            cut.Instance.PageData.UserID = Sam;
            cut.Instance.PageData.Title = "Visit C";
            cut.Instance.PageData.StartTime = new TimeOnly(11, 0);
            cut.Instance.PageData.EndTime = new TimeOnly(13, 0);
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Contains("Boiler service", cut.Markup), TimeSpan.FromSeconds(5));
            // The overlap request carries the date given to openDialog, serialized as the
            // date-only string 2026-12-14.
            Assert.Contains("\"DayItemDate\":\"2026-12-14\"", Api.Calls("/CheckForOverlappingVisits").Single().Body);
            // The create route is registered, so an empty call list shows the save was refused
            // rather than failed.
            Assert.Empty(Api.Calls("/CreateVisitItemForCurrentJob"));
        }

        [Fact]
        public void A_new_visit_takes_the_job_types_proposed_duration_of_ninety_minutes()
        {
            // The duration is given both as a string and as ticks for 90 minutes. The test checks
            // only that SelectedDuration ends up at 90 minutes.
            Api.On("/GetActivityItemByIdNoIncludes", new { ActivityItemID = 21, ActivityItemType = new { ProposedDuration = "2026-12-14T01:30:00", ProposedDurationTS = TimeSpan.FromMinutes(90).Ticks } });
            Api.On("/SearchTasksForJobVisit", Array.Empty<object>());
            var cut = Render<JobsVisitsEditPage>(p => p.Add(c => c.contactCreated, _ => { }).Add(c => c.dialogClosed, _ => { }).Add(c => c.dialogSaved, _ => { }));
            cut.InvokeAsync(() => cut.Instance.openDialog(new Activities_Items { ActivityItemID = 21 }));
            cut.WaitForAssertion(() => Assert.Equal(TimeSpan.FromMinutes(90), cut.Instance.SelectedDuration), TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void A_stored_visit_opens_with_its_user_among_the_company_users_and_saves_another()
        {
            var ada = Guid.Parse("7e1f3c2a-0000-4000-8000-000000000002");
            // Adds a second user, Ada, so the stored visit can be saved under a different user.
            Api.On("/GetAllCompanyUsersMiniSimpleTask", new[] { new { UserID = Sam, Fullname = "Sam Cole" }, new { UserID = ada, Fullname = "Ada Park" } });
            Api.On("/GetActivityItemByIdNoIncludes", new { ActivityItemID = 21, ActivityItemName = "Fit pump" });
            // The user lookup returns Sam with one profile holding ProfileDataID 1, which the next
            // route answers.
            Api.On("/GetUsersForIDStringAsync", new { UserID = Sam, Profiles = new[] { new { ProfileData = new[] { new { ProfileDataID = 1 } } } } });
            Api.On("/GetProfileDataByIdAsync", new { ProfileDataID = 1 });
            Api.On("/UpdateVisitItem", true);
            var cut = Render<JobsVisitsEditPage>(p => p.Add(c => c.contactCreated, _ => { }).Add(c => c.dialogClosed, _ => { }).Add(c => c.dialogSaved, _ => { }).Add(c => c.additionalDetailsCreated, _ => { }));
            var visit = new Activities_Items_Day { DayItemId = 5, ActivityItemId = 21, UserID = Sam, Title = "Fit pump", StartTime = new TimeOnly(9, 0), EndTime = new TimeOnly(11, 0) };
            cut.InvokeAsync(() => cut.Instance.openDialog(new Activities_Items { ActivityItemID = 21 }, visit));
            // The User input shows Sam's name once the users have loaded, so the visit's UserID
            // was matched in the list.
            cut.WaitForAssertion(() => Assert.Equal("Sam Cole", cut.Find("input[placeholder=User]").GetAttribute("value")), TimeSpan.FromSeconds(5));
            // The users are listed in the order the route returned them.
            Assert.Equal(new[] { "Sam Cole", "Ada Park" }, cut.Instance.UsersL.Select(u => u.Fullname));
            cut.Instance.PageData.UserID = ada;
            cut.Find("form").Submit();
            // Exactly one update call is made, and its body carries Ada's id instead of Sam's.
            cut.WaitForAssertion(() => Assert.Contains(ada.ToString(), Assert.Single(Api.Calls("/UpdateVisitItem")).Body), TimeSpan.FromSeconds(5));
        }
    }
}
