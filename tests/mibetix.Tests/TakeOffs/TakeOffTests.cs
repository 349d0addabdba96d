using System.Threading.Tasks;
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
            Assert.Equal("2'6\"", page.ToFeetInches(30));
            Assert.Equal("2", page.ToYards(72));
        }

        [Fact]
        public async Task PlanThumbnailTurnsAndDimsAsThePlansDialogsAsk()
        {
            using var ctx = new BunitContext();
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
        public async Task TakeOffScriptReturnsTheSavedDrawing()
        {
            using var ctx = new BunitContext();
            var module = ctx.JSInterop.SetupModule("./_content/mibetix.TakeOffs/TakeOffs.min.js");
            module.Setup<string>("saveAndClose").SetResult("{\"shapes\":[]}");
            var js = new TakeOffsJsInterop(ctx.JSInterop.JSRuntime);
            Assert.Equal("{\"shapes\":[]}", await js.saveAndClose());
        }
    }
}
