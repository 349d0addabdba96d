/*
 * Tests for the job details tabs, namely address, forms, linked items and tasks, plus the task
 * editor and the task clock. Each test stubs the job endpoints on the fake API, often with the
 * anonymous job from Job(), which is serialised as the back end's JSON. It then renders a page for
 * job 21 and checks the markup or the recorded requests. The task editor tests open the editor
 * through openDialog with a stored task. They check how the stored user and asset are shown, what
 * is looked up for them, and what is saved after a change.
 */
using System.Linq;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsCore;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using mibetix.MelbeVik.TimeSheetCard;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>Tabs of the job details written for the part: address, linked items and tasks, and a stored task's user among the company users.</summary>
    public class JobTabTests : WorkTestContext
    {
        /// <summary>
        /// Every test gets a TSPopup singleton, which the task pages resolve. One test then wires a
        /// rendered time clock card into it.
        /// </summary>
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
            // The page fetches the job by the selContact value, passed as the id query parameter.
            Assert.Contains("id=21", Assert.Single(Api.Calls("/GetActivityItemById")).PathAndQuery);
        }

        [Fact]
        public void JobsFormsPage_shows_the_PDF_of_the_form_whose_View_is_clicked()
        {
            Api.On("/GetActivityItemById", Job());
            // No custom forms are offered, so the only form shown is the stored one from
            // /SearchJobQuoteCustomForms2.
            Api.On("/GetCustomFormsMini", System.Array.Empty<object>());
            Api.On("/SearchJobQuoteCustomForms2", new[] { new { FormID = 7, ActivityItemID = 21, TitleText = "Gas safety record" } });
            // The download stub returns raw bytes, which the page must show inline.
            Api.On("/DownloadJobsheetEmail", new byte[] { 0x25, 0x50, 0x44, 0x46 });
            var cut = Render<JobsFormsPage>(p => p.Add(c => c.selContact, 21L).Add(c => c.ExpanderChangedd, true));
            cut.WaitForAssertion(() => Assert.Contains("Gas safety record", cut.Markup));
            // The View button is fired with a mouseup event, not a click.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "View").MouseUp();
            // The embed's src must be a PDF data URL holding the same four bytes base64-encoded.
            // The longer timeout covers the download and redraw.
            cut.WaitForAssertion(() => Assert.Equal("data:application/pdf;base64,JVBERg==", cut.Find("embed").GetAttribute("src")), System.TimeSpan.FromSeconds(5));
            // The download request names form 7 under FormIDs.
            Assert.Contains("\"FormIDs\":7", Assert.Single(Api.Calls("/DownloadJobsheetEmail")).Body);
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
            // JobsTasksPage is generic and is instantiated here with long, the type of selContact.
            var cut = Render<JobsTasksPage<long>>(p => p.Add(c => c.selContact, 21L));
            cut.WaitForAssertion(() => Assert.Contains("Isolate supply", cut.Markup));
            Assert.Contains("Sam", cut.Markup);
        }

        [Fact]
        public void A_tasks_clock_opens_the_time_clock_with_that_task()
        {
            // Every time charge flag is set explicitly, with only normal time visible, so the card
            // has a complete visibility object.
            Api.On("/GetTimeChargeVis", new mibetix.shared.ModelsAuthCore.Companies_TimeChargeVis
            {
                NormalTimeVis = true, OvertimeVis = false, DoubleTimeVis = false, TravelTimeVis = false, BreakTimeVis = false, IdleTimeVis = false,
                Time125Vis = false, Time15Vis = false, Time2Vis = false, Time225Vis = false, time25Vis = false
            });
            // On returns the fake, so several stubs chain. The day and week totals are both zero.
            Api.On("/GetJobsStatus", true).On("/GetTimesheetTimeDay", System.TimeSpan.Zero).On("/GetTimesheetTimeWeek", System.TimeSpan.Zero);
            Api.On("/GetActivityItemById", Job());
            Api.On("/getSingleTask", new { ToDoListItemId = 2, Name = "Isolate supply" });
            var card = Render<TimesheetsCard>();
            // The Clock button reaches the card through the TSPopup singleton, so the rendered
            // card is placed in its _timesheetsCard field before the tasks page is rendered.
            Services.GetRequiredService<TSPopup>()._timesheetsCard = card.Instance;
            var cut = Render<JobsTasksPage<long>>(p => p.Add(c => c.selContact, 21L));
            cut.WaitForAssertion(() => Assert.Contains("Isolate supply", cut.Markup));

            ClickButton(cut, "Clock");

            // The card, not the tasks page, must show the task's name after Clock is pressed.
            card.WaitForAssertion(() => Assert.Contains("Isolate supply", card.Markup));
            // The card loads the task with ID 2, passed at the end of the query string.
            Assert.EndsWith("id=2", Api.Calls("/getSingleTask").First().PathAndQuery);
        }

        [Fact]
        public void A_stored_task_opens_with_its_user_among_the_company_users_and_saves_another()
        {
            // Fixed GUIDs let the test check which user's ID ends up in the saved body.
            var sam = System.Guid.Parse("7e1f3c2a-0000-4000-8000-000000000001");
            var ada = System.Guid.Parse("7e1f3c2a-0000-4000-8000-000000000002");
            Api.On("/GetAllCompanyUsersMiniSimpleTask", new[] { new { UserID = sam, Fullname = "Sam Cole" }, new { UserID = ada, Fullname = "Ada Park" } });
            Api.On("/GetActivityItemByIdNoIncludes", new { ActivityItemID = 21, ActivityItemName = "Boiler service" });
            // The stored user has a profile with profile data ID 1, which leads to the
            // /GetProfileDataByIdAsync lookup stubbed below.
            Api.On("/GetUsersForIDStringAsync", new { UserID = sam, Profiles = new[] { new { ProfileData = new[] { new { ProfileDataID = 1 } } } } });
            Api.On("/GetProfileDataByIdAsync", new { ProfileDataID = 1 });
            Api.On("/UpdateToDoItem", true);
            var cut = Render<JobsTasksEditPage>(p => p.Add(c => c.additionalDetailsCreated, _ => { }).Add(c => c.dialogClosed, _ => { }));
            cut.InvokeAsync(() => cut.Instance.openDialog(new Activities_Items { ActivityItemID = 21 }, new ToDoListItems { ToDoListItemId = 2, Name = "Isolate supply", Activities_Items_ID = 21, UserId = sam }));
            // The User box must show the full name of the company user whose ID matches the task's
            // UserId.
            cut.WaitForAssertion(() => Assert.Equal("Sam Cole", cut.Find("input[placeholder=User]").GetAttribute("value")), System.TimeSpan.FromSeconds(5));
            // The company users keep the order the back end sent them in.
            Assert.Equal(new[] { "Sam Cole", "Ada Park" }, cut.Instance.UsersL.Select(u => u.Fullname));
            // The user is changed on PageData directly, and submitting the form must save the
            // second user's GUID in the update body.
            cut.Instance.PageData.UserId = ada;
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.Contains(ada.ToString(), Assert.Single(Api.Calls("/UpdateToDoItem")).Body), System.TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void A_stored_task_whose_user_has_no_profile_data_still_opens()
        {
            var sam = System.Guid.Parse("7e1f3c2a-0000-4000-8000-000000000001");
            Api.On("/GetAllCompanyUsersMiniSimpleTask", new[] { new { UserID = sam, Fullname = "Sam Cole" } });
            Api.On("/GetActivityItemByIdNoIncludes", new { ActivityItemID = 21, ActivityItemName = "Boiler service" });
            // The user has no profiles at all, so there is no profile data to look up.
            Api.On("/GetUsersForIDStringAsync", new { UserID = sam, Profiles = new object[0] });
            var cut = Render<JobsTasksEditPage>(p => p.Add(c => c.additionalDetailsCreated, _ => { }).Add(c => c.dialogClosed, _ => { }));
            cut.InvokeAsync(() => cut.Instance.openDialog(new Activities_Items { ActivityItemID = 21 }, new ToDoListItems { ToDoListItemId = 2, Name = "Isolate supply", Activities_Items_ID = 21, UserId = sam }));
            cut.WaitForAssertion(() => Assert.Equal("Sam Cole", cut.Find("input[placeholder=User]").GetAttribute("value")), System.TimeSpan.FromSeconds(5));
            // With no profile data, no profile lookup is requested, yet the user's name still
            // shows.
            Assert.Empty(Api.Calls("/GetProfileDataByIdAsync"));
        }

        [Fact]
        public void A_tasks_asset_box_shows_the_asset_picked_in_place_of_the_stored_one()
        {
            var boiler = new { AssetID = System.Guid.Parse("a55e7000-0000-4000-8000-000000000001"), Name = "Boiler A1", SerialNumber = "SN-A1" };
            var pump = new { AssetID = System.Guid.Parse("a55e7000-0000-4000-8000-000000000002"), Name = "Pump P2", SerialNumber = "SN-P2" };
            Api.On("/GetAllCompanyUsersMiniSimpleTask", new object[0]);
            Api.On("/GetActivityItemByIdNoIncludes", new { ActivityItemID = 21, ActivityItemName = "Boiler service" });
            Api.On("/GetAssetById", boiler).On("/SimpleAssetsSearchMini", new[] { pump });
            // The lookup answers with the second asset only when its ID is in the query, and with
            // the stored asset otherwise.
            Api.On("/GetAssetByIdNAS", (r, _) => r.RequestUri.Query.Contains(pump.AssetID.ToString()) ? pump : boiler);
            var cut = Render<JobsTasksEditPage>(p => p.Add(c => c.additionalDetailsCreated, _ => { }).Add(c => c.dialogClosed, _ => { }));
            cut.InvokeAsync(() => cut.Instance.openDialog(new Activities_Items { ActivityItemID = 21 }, new ToDoListItems { ToDoListItemId = 2, Name = "Isolate supply", Activities_Items_ID = 21, AssetID = boiler.AssetID }));
            // The Asset box first shows the stored asset, found by the task's AssetID.
            cut.WaitForAssertion(() => Assert.Equal("Boiler A1", cut.Find("input[placeholder=Asset]").GetAttribute("value")), System.TimeSpan.FromSeconds(5));
            cut.Find("input[placeholder=Asset]").Click();
            // Typing into the dropdown's filter input starts the asset search, which the stub
            // answers with the second asset.
            cut.WaitForElement("input.e-input-filter").Input("pump");
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("li"), li => li.TextContent.Contains("Pump P2")), System.TimeSpan.FromSeconds(5));
            cut.FindAll("li").First(li => li.TextContent.Contains("Pump P2")).Click();
            // The page hands its list (the stored asset) again as it redraws; the box still reads the picked one.
            cut.WaitForAssertion(() => Assert.Equal("Pump P2", cut.Find("input[placeholder=Asset]").GetAttribute("value")), System.TimeSpan.FromSeconds(5));
            // Picking from the list also writes the picked asset's ID to PageData, not just to the
            // box's text.
            Assert.Equal(pump.AssetID, cut.Instance.PageData.AssetID);
        }
    }
}
