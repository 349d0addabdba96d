/*
 * Checks the take-off screen in three ways: TakeOffPage's metric unit list and inch conversions,
 * the PlanImage thumbnail's rotate, dim and modified states, and the save path. In the save test,
 * a CrmFakeApi handler behind the HttpClient answers the company and save routes. The JavaScript
 * module's saveAndClose returns the drawn shapes as JSON. The page then posts those shapes with
 * this page's quantity and reports the line's all-pages total through dialogClosed.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using Bunit;
using mibetix.TakeOffs;
using Xunit;

namespace mibetix.Tests.TakeOffs
{
    public class TakeOffTests
    {
        [Fact]
        public void TakeOffPageOffersMetricUnitsAndConvertsInches()
        {
            var page = new TakeOffPage();
            Assert.Equal(new[] { "mm", "cm", "m" }, page.mesUnitTypes.ConvertAll(u => u.Text).ToArray());
            // 30 inches is 2 feet (24 inches) with 6 left over, so 2'6"; 72 inches divided by 36
            // per yard gives 2.
            Assert.Equal("2'6\"", page.ToFeetInches(30));
            Assert.Equal("2", page.ToYards(72));
        }

        [Fact]
        public async Task PlanThumbnailTurnsAndDimsAsThePlansDialogsAsk()
        {
            using var ctx = new BunitContext();
            // byteData is expected back inside a PNG data URI on the img src, and pageN 2 is the
            // page number it shows.
            var plan = ctx.Render<PlanImage>(p => p.Add(x => x.byteData, "iVBORw0KGgo=").Add(x => x.pageN, 2));
            await plan.InvokeAsync(() => plan.Instance.setAngle(90));
            await plan.InvokeAsync(() => plan.Instance.setModified(true));
            await plan.InvokeAsync(() => plan.Instance.setDeleted(true));
            var img = plan.Find("img");
            Assert.StartsWith("data:image/png;base64,", img.GetAttribute("src"));
            Assert.Contains("rotate(90deg)", img.GetAttribute("style"));
            Assert.Contains("opacity:0.3", img.GetAttribute("style"));
            Assert.True(plan.Instance.hasBeenMod);
        }

        [Fact]
        public async Task SavingATakeOffStoresThePagesQuantityAndGivesTheLineAllPagesTotal()
        {
            using var ctx = new BunitContext();
            // In Loose mode, JS calls that aren't set up return defaults instead of failing the
            // render.
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var api = new CrmFakeApi()
                .On("/GetAllCompanyDetails", new compDetailsData { CompanyCatalog = "C1" })
                .On("/GetCompanyCountry", new Countries { CountryID = 4 })
                .On("/saveOrderPlanObjects", true);
            ctx.Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") });
            ctx.Services.AddBlazoredLocalStorage();
            ctx.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            ctx.Services.AddSingleton(new TokenProvider());
            ctx.Services.AddScoped<HttpService>();
            ctx.Services.AddSingleton(new GuideMethodsTakeOffsMeasure());
            // The module path must match the one the page imports. saveAndClose's result is the
            // shapes JSON that the save request must carry as data.
            var module = ctx.JSInterop.SetupModule("./_content/mibetix.TakeOffs/TakeOffs.min.js");
            module.Mode = JSRuntimeMode.Loose;
            module.Setup<string>("saveAndClose").SetResult("{\"page\":1,\"shapes\":[]}");
            (float? total, long? line) closed = (null, null);
            // The callback keeps only the total and the order-item id and ignores the other three
            // arguments.
            var page = ctx.Render<TakeOffPage>(p => p.Add(x => x.dialogClosed, (t, id, scaleOnly, isChange, continuing) => closed = (t, id)));

            // Line 5 measured 12.5 on page 1, after 3 on its other pages.
            page.Instance.orderItemID = 5;
            page.Instance.currentPage = 1;
            page.Instance.othtotal = 3;
            await page.InvokeAsync(() => page.Instance.setTotal("12.5", 1));
            await page.InvokeAsync(() => page.Instance.saveAndClose(true));

            // The expected total of 15.5 is this page's 12.5 plus othtotal 3; the wait lets the
            // save round trip finish before the callback fires.
            page.WaitForAssertion(() => Assert.Equal((15.5f, 5L), (closed.total, closed.line)), TimeSpan.FromSeconds(5));
            // Single() also fails the test if the save was posted more than once.
            var saved = JsonNode.Parse(api.Calls("/saveOrderPlanObjects").Single().Body);
            Assert.Equal(12.5, (double)saved["quan"]);
            Assert.Equal(1, (int)saved["PageN"]);
            Assert.Equal(5, (long)saved["orderItemID"]);
            Assert.Equal("{\"page\":1,\"shapes\":[]}", (string)saved["data"]);
        }
    }
}
