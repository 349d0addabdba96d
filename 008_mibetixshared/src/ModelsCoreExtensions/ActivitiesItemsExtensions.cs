/*
 * Moves an activity item to a new start day and shifts its end date and timesheet entries to
 * match. RecalculateStartEndDates works out the new scheduled time and the shift in whole days,
 * then writes both dates. It passes the shift to UpdateTimesheets, which picks one of two helpers,
 * and it invokes the callback last. GetEndDate reads an end time on its own, using fallbacks when
 * the end is missing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsCoreExtensions
{
    public static class ActivitiesItemsExtensions
    {
        /// <summary>
        /// The new day comes from start, but the time of day comes from the old ScheduledDate. If
        /// there is no ScheduledDate, the whole start value is used and the shift stays 0.
        /// </summary>
        public static async void RecalculateStartEndDates(this Activities_Items activityItem, DateTime start, Action resultAction = null, Activities_Items_Timesheet timesheet = null)
        {
            double diff = 0;
            DateTime _new = start;
            if (activityItem.ScheduledDate.HasValue)
            {
                DateTime o = activityItem.ScheduledDate.Value;
                DateTime? d = o.Date;

                // Example: an old schedule of 09:30 on day D and a start of 14:00 on D+3 give
                // 09:30 on D+3 and a diff of 3. Both sides of the subtraction are midnight values,
                // so diff is always a whole number.
                _new = start.Date + new TimeSpan(o.Hour, o.Minute, o.Second);
                diff = (_new.Date - d.Value.Date).TotalDays;
            }
            activityItem.ScheduledDateDirect = _new;

            if (!activityItem.ActivityItemEndDateTime.HasValue)
            {
                activityItem.ActivityItemEndDateTimeDirect = _new + activityItem.CalcDuration;
            }
            else
            {
                // An existing end moves by the same number of days. A missing end is rebuilt from
                // the new schedule plus CalcDuration.
                activityItem.ActivityItemEndDateTimeDirect = activityItem.ActivityItemEndDateTime.Value.AddDays(diff);
            }


            await UpdateTimesheets(activityItem, diff, timesheet);


            resultAction?.Invoke();
        }

        public static async Task UpdateTimesheets(Activities_Items activityItem, double diff, Activities_Items_Timesheet timesheet = null)
        {
            if (timesheet == null)
            {
                AddDeffToTimesheetDate(activityItem.Activities_Items_Timesheet, diff);
            }
            else
            {
                AlterDiffToTimesheetDate(activityItem.Activities_Items_Timesheet, diff, timesheet);
            }
        }

        public static void AddDeffToTimesheetDate(ICollection<Activities_Items_Timesheet> items, double diff)
        {
            foreach (var item in items)
            {
                if (item.TimesheetItemDate.HasValue)
                {
                    // Each dated entry moves by the whole-day shift. Entries without a date are
                    // skipped.
                    item.TimesheetItemDate = item.TimesheetItemDate.Value.AddDays(Convert.ToInt32(diff));
                }
            }
        }

        public static void AlterDiffToTimesheetDate(ICollection<Activities_Items_Timesheet> items, double diff, Activities_Items_Timesheet timesheet)
        {
            foreach (var item in items)
            {
                // Copies the given entry's StartTime and EndTime onto every other entry, matched
                // by TimesheetItemId. The given entry and all entry dates are left as they are.
                if (timesheet.TimesheetItemId != item.TimesheetItemId)
                {
                    item.StartTime = timesheet.StartTime;

                    item.EndTime = timesheet.EndTime;
                }
            }
        }

        //WONE-297
        public static DateTime GetEndDate(this Activities_Items activityItem)
        {
            if (activityItem.ActivityItemEndDateTime.HasValue)
            {
                return activityItem.ActivityItemEndDateTime.Value;
            }
            if (activityItem.ScheduledDate.HasValue)
            {
                return activityItem.ScheduledDate.Value.Add(activityItem.CalcDuration);
            }

            // When neither date is set, this returns default(DateTime), which is
            // DateTime.MinValue.
            return default;
        }
    }
}
