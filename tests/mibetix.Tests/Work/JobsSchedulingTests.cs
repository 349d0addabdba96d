/*
 * Checks the visit scheduling pieces without rendering them: components are created with new and
 * their methods are called directly. The gaps scheduler turns its slider value into a duration in
 * minutes, offers a 0 to 1440 minute range, and lays its calendar out in Monday-first weeks. The
 * visit editor places a gap's start one duration before its end.
 */
using System;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using Syncfusion.Blazor.Inputs;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The visit scheduling pieces: the gaps scheduler's duration slider and the visit editor's gap times.</summary>
    public class JobsSchedulingTests
    {
        [Fact]
        public void JobsGapsScheduler_takes_the_wanted_duration_in_minutes_from_its_slider()
        {
            var page = new JobsGapsScheduler { SliderValues = 90 };
            // A slider value of 90 becomes a SelectedDuration of 90 minutes.
            page.changeDuration(new SliderChangeEventArgs<int> { Value = 90 });
            Assert.Equal(TimeSpan.FromMinutes(90), page.SelectedDuration);
            // 0 to 1440 minutes is one day.
            Assert.Equal((0d, 1440d), (page.MinValue(), page.MaxValue()));
        }

        [Fact]
        public async System.Threading.Tasks.Task JobsGapsScheduler_calendar_puts_each_day_under_its_weekday_from_monday()
        {
            var page = new JobsGapsScheduler();
            // For 16 Dec 2026 the grid starts on 30 Nov 2026. 1 Dec is a Tuesday, so the grid goes
            // back to the Monday of that week.
            await page.BuildCalendar(new DateTime(2026, 12, 16), false);
            Assert.Equal(new DateTime(2026, 11, 30), page.Days[0].Date);
            // (DayOfWeek + 6) % 7 maps Monday to 0 and Sunday to 6. Day Id 1 sits in column 0, Id
            // 8 in column 0 again, and so on.
            Assert.All(page.Days, d => Assert.Equal((d.Id - 1) % 7, ((int)d.Date.DayOfWeek + 6) % 7));
        }

        [Fact]
        public void JobsVisitsEditPage_puts_a_gaps_start_one_duration_before_its_end()
        {
            var page = new JobsVisitsEditPage { SelectedDurationDisplay = new TimeSpan(1, 30, 0) };
            var gap = new gapp { GapEndTime = new TimeSpan(12, 0, 0) };
            page.changeDuration2(gap, new SliderTickRenderedEventArgs());
            // 12:00 less a 1:30 duration gives a start of 10:30.
            Assert.Equal(new TimeSpan(10, 30, 0), gap.GapStartTime);
        }
    }
}
