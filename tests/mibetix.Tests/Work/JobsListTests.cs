/*
 * Renders the job list against canned back-end answers and drives it through the markup: listing
 * jobs, opening the time clock from a row, filtering by job type, closing the New Job dialog,
 * paging, and showing a profile-chosen column. RenderList registers services, window size and
 * default routes for every endpoint the list calls at start-up. It then runs a test's own routes,
 * so those are the answers registered last for their paths.
 */
using System;
using System.Linq;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The job list: the jobs the back end finds, one row each.</summary>
    public class JobsListTests : WorkTestContext
    {
        [Fact]
        public void JobsList_lists_the_jobs_found()
        {
            // The default /GetJobsAndSDs answer holds these two jobs, so both names must appear
            // once loading finishes.
            var cut = RenderList();
            cut.WaitForAssertion(() => Assert.Contains("Fit new pump", cut.Markup));
            Assert.Contains("Replace boiler valve", cut.Markup);
        }

        [Fact]
        public void A_jobs_clock_opens_the_time_clock_with_that_job()
        {
            // The time clock card asks which time types it shows; only normal time is turned on
            // here.
            Api.On("/GetTimeChargeVis", new mibetix.shared.ModelsAuthCore.Companies_TimeChargeVis
            {
                NormalTimeVis = true, OvertimeVis = false, DoubleTimeVis = false, TravelTimeVis = false, BreakTimeVis = false, IdleTimeVis = false,
                Time125Vis = false, Time15Vis = false, Time2Vis = false, Time225Vis = false, time25Vis = false
            });
            Api.On("/GetJobsStatus", true).On("/GetTimesheetTimeDay", TimeSpan.Zero).On("/GetTimesheetTimeWeek", TimeSpan.Zero);
            // Both the authenticated and the NA job lookups return job 2, so the card can fill its
            // Job field whichever one it calls.
            Api.On("/getSingleJobMini", new { ActivityItemID = 2, ActivityItemName = "Fit new pump" }).On("/getSingleJobMiniNA", new { ActivityItemID = 2, ActivityItemName = "Fit new pump" });
            var cut = RenderList();
            // The card is rendered on its own and handed to the scoped TSPopup, which is how the
            // list's Clock button reaches it.
            var card = Render<mibetix.MelbeVik.TimeSheetCard.TimesheetsCard>();
            Services.GetRequiredService<mibetix.MelbeVik.TimeSheetCard.TSPopup>()._timesheetsCard = card.Instance;
            cut.WaitForAssertion(() => Assert.Contains("Fit new pump", cut.Markup));

            // Only the Clock button in the row for "Fit new pump" is clicked, so the card must get
            // that row's job, ID 2.
            cut.FindAll("tr").First(r => r.TextContent.Contains("Fit new pump")).QuerySelectorAll("button").First(b => b.TextContent == "Clock").Click();

            card.WaitForAssertion(() => Assert.Equal("Fit new pump", card.Find("input[placeholder=Job]").GetAttribute("value")));
            // The lookup's query ends in id=2, which shows the clicked row's job ID was used, not
            // another row's.
            Assert.EndsWith("id=2", Api.Calls("/getSingleJobMini").First().PathAndQuery);
        }

        [Fact]
        public void The_filter_panels_Apply_sends_the_picked_type_and_closes_the_panel()
        {
            // One job type, ID 7 named "Install", gives the filter panel a single type to pick.
            var cut = RenderList(() => Api.On("/GetJobTypes", new[] { new { ActivityItemTypeID = 7, Name = "Install" } }));
            // An exception thrown in an async void handler reaches the renderer's context (in the app it ends the circuit).
            var thrown = new System.Collections.Generic.List<object>();
            // Any exception reaching the renderer's synchronization context is collected, so the
            // last assertion can show that Apply threw nothing.
            Renderer.UnhandledSynchronizationException += (_, e) => thrown.Add(e.ExceptionObject);
            cut.WaitForAssertion(() => Assert.Contains("Fit new pump", cut.Markup));
            // The button in #menuFJobs opens the filter panel. The next line waits up to two
            // seconds for its multi-select inputs to be drawn.
            cut.Find("#menuFJobs button").Click();
            cut.WaitForElement("#dropDownFilterJobs .e-multi-select-wrapper", TimeSpan.FromSeconds(2));

            // The panel draws no UsersDropDownListField, so its close has no users list to close.
            cut.FindAll("#dropDownFilterJobs .e-multi-select-wrapper")[3].Click();
            // Clicking the "Install" list item picks type 7 in the filter.
            cut.FindAll("#dropDownFilterJobs li").First(li => li.TextContent.Contains("Install")).Click();
            ClickButton(cut, "Apply");

            // The newest /GetJobsAndSDs request must carry the picked type, so the search after
            // Apply is the one checked.
            cut.WaitForAssertion(() => Assert.Contains("\"ActivityItemTypeID\":7", Api.Calls("/GetJobsAndSDs").Last().Body));
            // Apply closes the panel: the #dropDownFilterJobs element is gone from the markup.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("#dropDownFilterJobs")));
            Assert.Empty(thrown);
        }

        [Fact]
        public void New_Job_closed_with_its_close_icon_leaves_the_list_without_the_create_dialog_or_a_spinner()
        {
            // CreateNewJobNoSave answers with a job whose IDs are 0, so nothing is stored.
            // GetAllCompany supplies the job number prefix and suffix the create dialog shows.
            var cut = RenderList(() => Api.On("/CreateNewJobNoSave", new { ActivityItemID = 0, Activity = new { ActivityID = 0 } })
                .On("/GetAllCompany", new { PrefixJobId = "JB", SuffixJobId = "0042" }).On("/GetAllowSearchAllCustomerSites", false));
            cut.WaitForAssertion(() => Assert.Contains("Fit new pump", cut.Markup));
            ClickButton(cut, "New Job");
            // The close icon is looked for only inside an open popup, so it is the New Job
            // dialog's own icon.
            cut.WaitForElement(".e-popup-open .e-dlg-closeicon-btn", TimeSpan.FromSeconds(5)).Click();

            // The create dialog draws the customer, site and contact dialogs, each holding a NavigationLock.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindComponents<JobsCreate>()), TimeSpan.FromSeconds(2));
            // No spinner pane may be left after the dialog closes, so the list stays usable.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".e-spinner-pane")));
        }

        [Fact]
        public void Next_lists_the_ninth_job()
        {
            // Nine jobs, eight to a page (the page size of a window 767px wide or less).
            var cut = RenderList(() => Api.On("/GetJobsAndSDs", (_, body) =>
            {
                // The route reads the paging values the list sent. Page 1 with MaxResults 8 gives
                // Skip(0).Take(8), jobs 1 to 8. Page 2 gives Skip(8).Take(8), only job 9. Every
                // answer reports pageN 9.
                var b = System.Text.Json.JsonDocument.Parse(body).RootElement;
                int page = b.GetProperty("pageNumber").GetInt32(), max = b.GetProperty("MaxResults").GetInt32();
                return new { pageN = 9, jobsList = Enumerable.Range(1, 9).Skip((page - 1) * max).Take(max).Select(i => new { ActivityItemID = i, ActivityItemName = "Job number " + i }) };
            }), 700);
            cut.WaitForAssertion(() => Assert.Contains("Job number 8", cut.Markup));
            Assert.DoesNotContain("Job number 9", cut.Markup);

            // The click is inside WaitForAssertion, so it is retried until the Next button can be
            // found and clicked.
            cut.WaitForAssertion(() => ClickButton(cut, "Next"));

            cut.WaitForAssertion(() => Assert.Contains("Job number 9", cut.Markup));
            Assert.DoesNotContain("Job number 8", cut.Markup);
        }

        [Fact]
        public void A_column_chosen_in_the_profile_shows_its_values()
        {
            // ReferenceColumn true in the profile turns on the Reference column. The job carries
            // "REF-77" as its UserDefinedReference.
            var cut = RenderList(() => Api.On("/GetProfileColumnsVisibilityJob", new { ReferenceColumn = true }).On("/GetJobsAndSDs", new
            {
                pageN = 1,
                jobsList = new[] { new { ActivityItemID = 2, ActivityItemName = "Fit new pump", UserDefinedReference = "REF-77" } },
            }));
            cut.WaitForAssertion(() => Assert.Contains("REF-77", cut.Markup));
            // The column's header reads "Reference", which shows the value sits under its own
            // column.
            Assert.Contains("Reference", cut.FindAll("th").Select(th => th.TextContent));
        }

        /// <summary>
        /// width is passed to the window-size JS call. 1400 is the default, and 700 gives the
        /// narrow page size. routes runs after all defaults are registered.
        /// </summary>
        private IRenderedComponent<JobsList> RenderList(Action routes = null, int width = 1400)
        {
            // The list and its time clock resolve these from DI, so they are registered as scoped
            // services before rendering.
            Services.AddScoped<mibetix.shared.ModelsEx.BingGeocode.GeoCodeMethods>();
            Services.AddScoped<mibetix.MelbeVik.TimeSheetCard.TSPopup>();
            // The admin flag is stored as the UTF-8 bytes of "True" in AppContext3.Current under
            // "IsAdmin".
            mibetix.shared.Helpers.AppContext3.Current["IsAdmin"] = System.Text.Encoding.UTF8.GetBytes("True");
            // The screen-size module's getWindowSize returns the given width and a height of 900.
            // The list picks its page size from this.
            JSInterop.SetupModule("./_content/mibetix.Administration/ScreenSizeJSInterop.js")
                .Setup<mibetix.shared.ModelsEx.WindowDimensions>("getWindowSize").SetResult(new mibetix.shared.ModelsEx.WindowDimensions { Width = width, Height = 900 });
            Api.On("/GetTSStatus", false).On("/GetIsEnterprise", false).On("/GetIsHierarchy", false).On("/GetLastUpdate", (object)null)
               .On("/GetAllCompanyDetails", new mibetix.shared.ModelsAuthCore.compDetailsData { SubscriptionStatus = 1, countryID = 4 })
               .On("/getInitialPermissions", new mibetix.shared.ModelsAuthCore.PermissionsMini()).On("/setInitialPermissions", true);
            // Lookup lists the list loads at start-up answer with empty arrays, so each call gets
            // a valid, empty reply.
            foreach (var list in new[] { "/GetLayouts", "/GetRenameFieldsForModule", "/GetRenamedFieldsVisAPINA", "/GetRegionalVocabsByID", "/GetRenamedFieldsNA",
                "/GetHierarchyDefs", "/GetAllCompanyUsersMiniSimpleTask", "/GetRegions", "/GetSkillsets", "/GetJobTypes", "/GetJobStatuses", "/GetProjects", "/GetFaultcodes", "/GetActItemTypes" })
            {
                Api.On(list, Array.Empty<object>());
            }
            // Each count endpoint answers 2, matching the two default jobs.
            foreach (var count in new[] { "/GetAllInJobListCount", "/GetRecentAllInJobListCount", "/GetJobsCount", "/JobsListSearchJobRequestsCount" }) { Api.On(count, 2); }
            Api.On("/GetProfileColumnsVisibilityJob", new { });
            Api.On("/getProfileData", new { ProfileDataID = 1 });
            // Default search answer: two jobs, with pageN 2.
            Api.On("/GetJobsAndSDs", new
            {
                pageN = 2,
                jobsList = new[] { new { ActivityItemID = 2, ActivityItemName = "Fit new pump" }, new { ActivityItemID = 1, ActivityItemName = "Replace boiler valve" } },
            });
            routes?.Invoke();
            // Initial permissions are set with ViewRequest off before rendering, so the list
            // starts with these rights.
            Services.GetRequiredService<mibetix.shared.ModelsEx.PermissionsMethodsClient>().setInitialPermissions(new mibetix.shared.ModelsAuthCore.PermissionsMini { ViewRequest = false });
            return Render<JobsList>();
        }
    }
}
