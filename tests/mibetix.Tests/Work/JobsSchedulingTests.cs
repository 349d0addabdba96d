/*
 * Tests for the visit scheduling pieces. These are the gaps scheduler's duration slider, calendar
 * layout and gap search, and the visit editor's rule for placing a gap's start. The slider and
 * editor tests create the components directly and call their methods without rendering. The gap
 * search test renders the scheduler and feeds it canned visits and no unavailability through the
 * fake API.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Inputs;
using Tewr.Blazor.FileReader;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>The visit scheduling pieces: the gaps scheduler's duration slider and the visit editor's gap times.</summary>
    public class JobsSchedulingTests : WorkTestContext
    {
        public JobsSchedulingTests()
        {
            // The file reader service and a TSPopup are registered so the components rendered here
            // can resolve them.
            Services.AddFileReaderService();
            Services.AddSingleton(new mibetix.MelbeVik.TimeSheetCard.TSPopup());
        }

        [Fact]
        public void JobsGapsScheduler_takes_the_wanted_duration_in_minutes_from_its_slider()
        {
            var page = new JobsGapsScheduler { SliderValues = 90 };
            page.changeDuration(new SliderChangeEventArgs<int> { Value = 90 });
            // The slider value is read as minutes: 90 gives one hour thirty.
            Assert.Equal(TimeSpan.FromMinutes(90), page.SelectedDuration);
            // The slider spans 0 to 1440 minutes, one full day.
            Assert.Equal((0d, 1440d), (page.MinValue(), page.MaxValue()));
        }

        [Fact]
        public async System.Threading.Tasks.Task JobsGapsScheduler_calendar_puts_each_day_under_its_weekday_from_monday()
        {
            var page = new JobsGapsScheduler();
            await page.BuildCalendar(new DateTime(2026, 12, 16), false);
            Assert.Equal(new DateTime(2026, 11, 30), page.Days[0].Date);
            // Day IDs start at 1, so (Id - 1) % 7 is the column with Monday as 0. DayOfWeek counts
            // Sunday as 0, and adding 6 mod 7 maps Monday to 0 and Sunday to 6. The first day is
            // the Monday before the month's first day.
            Assert.All(page.Days, d => Assert.Equal((d.Id - 1) % 7, ((int)d.Date.DayOfWeek + 6) % 7));
        }

        /// <summary>
        /// A Monday shift of 08:00–17:00 with visits at 08:00–12:00 (starting as the shift's morning blocker ends) and
        /// 13:00–16:00: the free time is 12:00–13:00 and 16:00–17:00, not from 08:00, while the first visit runs.
        /// </summary>
        [Fact]
        public void JobsGapsScheduler_finds_no_gap_inside_a_visit_that_starts_as_the_shift_begins()
        {
            Api.On("/GetAllUsersUnavailability", Array.Empty<object>());
            Api.On("/GetVisitsBasedOnUserJob", new[]
            {
                new { DayItemId = 1, DayItemDate = "2026-12-14", StartTime = "08:00:00", EndTime = "12:00:00" },
                new { DayItemId = 2, DayItemDate = "2026-12-14", StartTime = "13:00:00", EndTime = "16:00:00" },
            });
            var monday = new DateTime(2026, 12, 14);
            var user = new CalendarUser { UserID = Guid.NewGuid(), WorkingHoursEnabled = true, Shift1MonStart = monday.AddHours(8), Shift1MonEnd = monday.AddHours(17) };
            var cut = Render<JobsGapsScheduler>();
            cut.Instance.SelectedDuration = TimeSpan.FromHours(1);
            // The one user works the shift and the second collection is empty. Result blocks until
            // the task from InvokeAsync finishes. Each gap is a row whose items 2 and 3 are its
            // start and end times.
            var gaps = cut.InvokeAsync(() => cut.Instance.findGaps(new ObservableCollection<CalendarUser> { user }, new ObservableCollection<CalendarUser>(), monday, default, new Day { Date = monday })).Result;
            Assert.Equal(new[] { (TimeSpan.FromHours(12), TimeSpan.FromHours(13)), (TimeSpan.FromHours(16), TimeSpan.FromHours(17)) },
                gaps.Select(g => ((TimeSpan)g[2], (TimeSpan)g[3])));
        }

        [Fact]
        public void JobsVisitsEditPage_puts_a_gaps_start_one_duration_before_its_end()
        {
            var page = new JobsVisitsEditPage { SelectedDurationDisplay = new TimeSpan(1, 30, 0) };
            var gap = new gapp { GapEndTime = new TimeSpan(12, 0, 0) };
            page.changeDuration2(gap, new SliderTickRenderedEventArgs());
            // The start is the gap's end minus the chosen duration: 12:00 minus 1:30 gives 10:30.
            Assert.Equal(new TimeSpan(10, 30, 0), gap.GapStartTime);
        }
    }
}
