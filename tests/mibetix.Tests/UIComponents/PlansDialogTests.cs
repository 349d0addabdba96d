using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>The estimate parts page's plans dialog: a picked picture becomes a plan of the estimate, and closing says so.</summary>
    public class PlansDialogTests : BunitContext
    {
        [Fact]
        public async Task An_uploaded_plan_is_listed_and_the_close_reports_it()
        {
            // Document creation answers id 9, the upload succeeds and there are no thumbnails.
            var api = new CrmFakeApi()
                .On("/CreateAndAddDocumentAzure", new addDocAzureRetRetData { data = 9 })
                .On("/UploadFilesToStorageAPIImage", true)
                .On("/getPlansThumbsForDocument", new List<thumbFiles>());
            // This route is set after the declaration because its handler reads api, which cannot
            // be used in its own initializer. Before any upload is recorded it returns no
            // documents, which yields the "first plan" prompt. Afterwards it returns site.png with
            // DocumentID 9.
            api.On("/SearchOrderPlanDocuments", (_, _) => api.Calls("/UploadFilesToStorageAPIImage").Any()
                ? new List<Documents> { new Documents { DocumentID = 9, Name = "site.png" } } : new List<Documents>());
            Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            JSInterop.Mode = JSRuntimeMode.Loose;
            (bool, long?, bool, bool)? closed = null;
            // closed captures the four values dialogClosed reports, so each button's result can be
            // compared as one tuple.
            var cut = Render<PlansDialog<long>>(p => p.Add(c => c.dialogClosed, (a, b, c, d) => closed = (a, b, c, d)));

            // 7 is the entity the plan is attached to (checked at the end) and 5 is the line
            // reported back on close.
            await cut.InvokeAsync(() => cut.Instance.openDialog(7, true, 5, true, false, false));
            cut.WaitForAssertion(() => Assert.Contains("Please upload your first plan", cut.Markup));
            // Three bytes under the name site.png are enough to pass through upload and the search
            // that follows it.
            cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1, 2, 3 }, "site.png"));
            cut.WaitForAssertion(() => Assert.Contains("site.png", cut.Markup));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Close").Click();

            // Close reports (true, 5, true, false).
            cut.WaitForAssertion(() => Assert.Equal((true, (long?)5, true, false), closed));
            // Opened from line 5's take-off, Measure goes back to that line's take-off, not to a measure with no line.
            await cut.InvokeAsync(() => cut.Instance.openDialog(7, true, 5, true, false, false));
            // Measure differs from Close only in the third value, which it reports as false.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Measure").Click();
            cut.WaitForAssertion(() => Assert.Equal((true, (long?)5, false, false), closed));
            // Single proves the second opening created no document. Only the one upload reached
            // /CreateAndAddDocumentAzure.
            var doc = JsonNode.Parse(api.Calls("/CreateAndAddDocumentAzure").Single().Body);
            // The plan is stored against Orders, with the entity id 7 sent as a string.
            Assert.Equal("Orders", (string)doc["baseEntity"]);
            Assert.Equal("7", (string)doc["entityID"]);
        }
    }
}
