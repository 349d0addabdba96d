/*
 * Renders the projects list and the projects delete dialog in bUnit, each test in a context it
 * creates and disposes itself, with an in-memory handler that answers HTTP routes and records the
 * requests. The list test sets up the session, the screen-size module and the routes the list
 * calls on start by hand. It then checks that both returned projects show and that the first
 * search went out with searchMode 0. The delete test uses AddPageServices and checks that the
 * selection passes through unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Blazored.LocalStorage;
using Bunit;
using mibetix.shared.ModelsEx;
using Microsoft.Extensions.DependencyInjection;
using mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages;
using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.ProjectsMod
{
    /// <summary>
    /// There is no shared fixture: each test builds and disposes its own context, so the services
    /// differ from test to test.
    /// </summary>
    public class ProjectsListTests
    {
        [Fact]
        public void TheListStartsOnTheActiveView()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            // A signed-in admin: the quick view also counts the deleted projects.
            mibetix.shared.Helpers.AppContext3.Configure(true);
            mibetix.shared.Helpers.AppContext3.Current["IsAdmin"] = System.Text.Encoding.UTF8.GetBytes("True");
            // The list asks this module for the window size and gets 1280 x 800.
            ctx.JSInterop.SetupModule("./_content/mibetix.Administration/ScreenSizeJSInterop.js")
                .Setup<WindowDimensions>("getWindowSize").SetResult(new WindowDimensions { Width = 1280, Height = 800 });
            var api = new PageApi();
            api.Routes["/testToken"] = _ => 0;
            api.Routes["/GetIsEnterprise"] = _ => false;
            api.Routes["/GetRenameFieldsForModule"] = _ => new List<RenameField>();
            api.Routes["/GetProjectStatus"] = _ => new List<Statuses>();
            // Answers by the end of the query: a query ending in =0 gets 2, one ending in =1 gets
            // 1, and any other, such as one ending in =2, gets 3.
            api.Routes["/GetProjectsCount"] = r => r.RequestUri.Query.EndsWith("=0") ? 2 : r.RequestUri.Query.EndsWith("=1") ? 1 : 3;
            api.Routes["/GetNewProjects"] = _ => new searchProjectsDataRet
            {
                projects = new List<Projects> { new Projects { ProjectID = 1, Name = "Kitchen refit" }, new Projects { ProjectID = 2, Name = "Office rewire" } },
                pageN = 2,
            };
            ctx.Services.AddSingleton(new System.Net.Http.HttpClient(api) { BaseAddress = new System.Uri("http://api.test/") });
            ctx.Services.AddSingleton<Microsoft.Extensions.Configuration.IConfiguration>(new Microsoft.Extensions.Configuration.ConfigurationBuilder().Build());
            ctx.Services.AddSingleton<TokenProvider>();
            ctx.Services.AddScoped<HttpService>();
            ctx.Services.AddScoped<PermissionsMethodsClient>();
            ctx.Services.AddBlazoredLocalStorage();

            var cut = ctx.Render<ProjectsList>();

            // The second project's name is awaited, for up to 10 seconds; once it shows, the first
            // is checked without waiting.
            cut.WaitForAssertion(() => Assert.Contains("Office rewire", cut.Markup), System.TimeSpan.FromSeconds(10));
            Assert.Contains("Kitchen refit", cut.Markup);
            // The first search must have gone out with searchMode 0, the view the list opens on.
            Assert.Contains("\"searchMode\":0", api.Requests.First(r => r.Path == "/GetNewProjects").Body);
        }

        [Fact]
        public void DeletingSendsTheSelectedProjectsAndHandsThemBack()
        {
            using var ctx = new BunitContext();
            // AddPageServices returns the route handler as its first item, and the second item is
            // not needed here.
            var (api, _) = ctx.AddPageServices();
            api.Routes["/DeleteProjects"] = _ => true;
            var selected = new List<Projects> { new Projects { ProjectID = 4 }, new Projects { ProjectID = 9 } };
            List<Projects> deleted = null;
            var cut = ctx.Render<ProjectsDelete>(p => p
                .AddCascadingValue("selectedConts", selected)
                .Add(d => d.dialogClosed, rows => deleted = rows));

            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to delete the selected Projects?", cut.Markup));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            // Assert.Same requires the callback to get the very list that was cascaded in, not a
            // copy of it.
            cut.WaitForAssertion(() => Assert.Same(selected, deleted));
            Assert.Contains("\"ProjectID\":9", api.Requests.Single(r => r.Path == "/DeleteProjects").Body);
        }
    }
}
