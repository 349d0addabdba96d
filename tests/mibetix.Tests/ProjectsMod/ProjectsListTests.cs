using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages;
using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.ProjectsMod
{
    public class ProjectsListTests
    {
        [Fact]
        public void DeletingSendsTheSelectedProjectsAndHandsThemBack()
        {
            using var ctx = new BunitContext();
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

            cut.WaitForAssertion(() => Assert.Same(selected, deleted));
            Assert.Contains("\"ProjectID\":9", api.Requests.Single(r => r.Path == "/DeleteProjects").Body);
        }
    }
}
