using System.Threading.Tasks;
using Bunit;
using mibetix.MelbeVik.TimeSheetCard;
using mibetix.shared.ModelsAuthCore;
using Xunit;

namespace mibetix.Tests.TimeSheetCard
{
    public class TimesheetsCardTests
    {
        [Fact]
        public async Task ClockingInStoresTheStartAndOffersClockOut()
        {
            using var ctx = new BunitContext();
            var (api, js) = ctx.AddPageServices();
            api.Routes["/GetTimeChargeVis"] = _ => new Companies_TimeChargeVis
            {
                NormalTimeVis = true, OvertimeVis = true, DoubleTimeVis = false, TravelTimeVis = true, BreakTimeVis = false, IdleTimeVis = false,
                Time125Vis = false, Time15Vis = false, Time2Vis = false, Time225Vis = false, time25Vis = false
            };
            api.Routes["/GetJobsStatus"] = _ => false;
            api.Routes["/GetTimesheetTimeDay"] = _ => System.TimeSpan.FromMinutes(90);
            api.Routes["/GetTimesheetTimeWeek"] = _ => System.TimeSpan.FromHours(5);

            var cut = ctx.Render<TimesheetsCard>();
            cut.WaitForState(() => TimesheetsCard.timeSheetRefs.Count == 3);
            Assert.Equal(new[] { "ActualDuration", "Overtime", "TravelTime" }, TimesheetsCard.timeSheetRefs.ConvertAll(r => r.Ref));

            await cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Clock In", cut.Markup));
            cut.Find("#clickInButOperationsBBB").Click();

            cut.WaitForAssertion(() => Assert.Contains("Clock Out", cut.Markup));
            Assert.True(js.Storage.ContainsKey("currentTimeSheetTime"));
            var popup = new TSPopup { _timesheetsCard = cut.Instance };
            Assert.Same(cut.Instance, popup._timesheetsCard);
        }
    }
}
