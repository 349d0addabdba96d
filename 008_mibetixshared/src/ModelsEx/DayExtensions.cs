/*
 * Derives a time-sheet day item's duration, and its absolute start and end, within a surrounding
 * period whose bounds are optional. A missing item time is taken from the period bound when the
 * item falls on the period's first or last date, and otherwise from midnight or 23:59:59, so a
 * whole day counts as 23:59:59. GetDuration returns only a TimeSpan, while GetStartTime and
 * GetEndTime rebuild DateTime values on the item's date. The three methods share no state and can
 * be called in any order.
 */
using mibetix.shared.ModelsCore;
using System;

namespace mibetix.shared.ModelsEx;

public static class DayExtensions
{
    public static TimeSpan GetDuration(this Activities_Items_Day timesheet, DateTime? mainStartTimeArg, DateTime? mainEndTimeArg)
    {
        // A null bound falls back to 0001-01-01 at 00:00:00 or 23:59:59, so the first-date and
        // last-date checks below only match an item dated that day.
        DateTime mainStartTime = mainStartTimeArg ?? new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, 0, 0, 0);
        DateTime mainEndTime = mainEndTimeArg ?? new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, 23, 59, 59);

        if (timesheet.EndTime != null)
        {
            if (timesheet.StartTime != null)
            {
                // Both times are present and in order, so the plain difference is used, e.g. 09:00
                // to 17:30 gives 8:30.
                if (timesheet.EndTime.Value >= timesheet.StartTime.Value)
                {
                    return timesheet.EndTime.Value - timesheet.StartTime.Value;
                }
                else
                {
                    // An end before the start means the item runs past midnight; only the part up
                    // to the period end or 23:59:59 is counted, e.g. a start of 22:00 gives
                    // 1:59:59.
                    if (timesheet.DayItemDate != null)
                    {
                        if (timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Date)
                        {
                            // On the period's last date the cut-off is the period end when it is
                            // not before the start, e.g. period end 23:00 and start 20:00 gives 3:00.
                            if (new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second) >= timesheet.StartTime.Value.ToTimeSpan())
                            {
                                return new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second) - timesheet.StartTime.Value.ToTimeSpan();
                            }
                        }
                    }

                    return new TimeSpan(23, 59, 59) - timesheet.StartTime.Value.ToTimeSpan();
                }
            }
        }

        // Reached only with a null start, because every path of the block above returns.
        if (timesheet.EndTime != null)
        {
            if (timesheet.DayItemDate != null)
            {
                if (timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Date)
                {
                    // On the period's first date the span begins at the period start when the end
                    // is not earlier, e.g. period start 08:30 and end 10:00 gives 1:30; otherwise
                    // it is counted from midnight.
                    if (timesheet.EndTime.Value.ToTimeSpan() >= new TimeSpan(mainStartTime.Hour, mainStartTime.Minute, mainStartTime.Second))
                    {
                        return timesheet.EndTime.Value.ToTimeSpan() - new TimeSpan(mainStartTime.Hour, mainStartTime.Minute, mainStartTime.Second);
                    }
                }
            }

            return timesheet.EndTime.Value.ToTimeSpan() - new TimeSpan(0, 0, 0);
        }

        // With a start but no end, the span runs to the period end on the period's last date and
        // to 23:59:59 otherwise, e.g. a start of 20:00 gives 3:59:59.
        if (timesheet.StartTime != null)
        {
            if (timesheet.DayItemDate != null)
            {
                if (timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Date)
                {
                    if (new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second) >= timesheet.StartTime.Value.ToTimeSpan())
                    {
                        return new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second) - timesheet.StartTime.Value.ToTimeSpan();
                    }
                }
            }

            return new TimeSpan(23, 59, 59) - timesheet.StartTime.Value.ToTimeSpan();
        }

        if (timesheet.EndTime == null)
        {
            // With no times at all, the result is the rest of the day after the period start on
            // its first date, or the time up to the period end on its last date (the first date
            // wins when both match), or else the whole day.
            if (timesheet.StartTime == null)
            {
                if (timesheet.DayItemDate != null)
                {
                    if (timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Date)
                    {
                        return new TimeSpan(23, 59, 59) - new TimeSpan(mainStartTime.Hour, mainStartTime.Minute, mainStartTime.Second);
                    }
                }
                
                if (timesheet.DayItemDate != null)
                {
                    if (timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Date)
                    {
                        return new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second) - new TimeSpan(0, 0, 0);
                    }
                }
            }
        }

        return new TimeSpan(23, 59, 59);
    }

    public static DateTime GetStartTime(this Activities_Items_Day timesheet, DateTime? mainStartTime)
    {
        // A null date gives 0001-01-01, so the result still carries a time.
        DateTime theDate = timesheet.DayItemDate == null ? DateTime.MinValue : timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00"));

        var year = theDate.Year;
        var month = theDate.Month;
        var day = theDate.Day;

        if (timesheet.StartTime != null)
        {
            // Hours, Minutes and Seconds drop any fraction of a second.
            int hour = timesheet.StartTime.Value.ToTimeSpan().Hours;
            int min = timesheet.StartTime.Value.ToTimeSpan().Minutes;
            int sec = timesheet.StartTime.Value.ToTimeSpan().Seconds;
            return new DateTime(year, month, day, hour, min, sec);
        }

        // Without a start time, the period start is used unchanged when it falls on the item's
        // date; otherwise the item starts at midnight.
        if (timesheet.DayItemDate != null && mainStartTime != null)
        {
            if (timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Value.Date)
            {
                return mainStartTime.Value;
            }
        }

        return new DateTime(year, month, day, 0, 0, 0);
    }

    public static DateTime GetEndTime(this Activities_Items_Day timesheet, DateTime? mainEndTime)
    {
        DateTime theDate = timesheet.DayItemDate == null ? DateTime.MinValue : timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00"));

        var year = theDate.Year;
        var month = theDate.Month;
        var day = theDate.Day;

        if (timesheet.EndTime != null)
        {
            int hour = timesheet.EndTime.Value.ToTimeSpan().Hours;
            int min = timesheet.EndTime.Value.ToTimeSpan().Minutes;
            int sec = timesheet.EndTime.Value.ToTimeSpan().Seconds;
            return new DateTime(year, month, day, hour, min, sec);
        }

        // Mirrors GetStartTime: the period end is used on its own date, and otherwise the item
        // ends at 23:59:59 on its date.
        if (timesheet.DayItemDate != null && mainEndTime != null)
        {
            if (timesheet.DayItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Value.Date)
            {
                return mainEndTime.Value;
            }
        }

        return new DateTime(year, month, day, 23, 59, 59);
    }
}
