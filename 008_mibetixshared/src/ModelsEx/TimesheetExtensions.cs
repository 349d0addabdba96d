/*
 * Turns one timesheet entry, whose date, start time and end time may each be missing, into a
 * duration or into concrete start and end DateTime values. Missing ends are filled from an
 * optional main start and main end, but only when the entry date equals that bound's calendar
 * date. Otherwise a missing start falls back to midnight and a missing end to 23:59:59. The three
 * methods share no state and can be called in any order.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Text.Json.Serialization;

namespace mibetix.shared.ModelsEx
{
    public static class TimesheetExtensions
    {
        /// <summary>
        /// A null timesheet throws on the first property access. Null bounds become
        /// DateTime.MinValue's date at 00:00:00 and 23:59:59. These defaults can only match an
        /// entry dated that same day, and there every branch gives the same span as its unclipped
        /// fallback.
        /// </summary>
        public static TimeSpan GetDuration(this Activities_Items_Timesheet timesheet, DateTime? mainStartTimeArg, DateTime? mainEndTimeArg)
        {
            DateTime mainStartTime = mainStartTimeArg ?? new DateTime(System.DateTime.MinValue.Year,System.DateTime.MinValue.Month,System.DateTime.MinValue.Day,0,0,0); // Must be the min date 
            DateTime mainEndTime = mainEndTimeArg ?? new DateTime(System.DateTime.MinValue.Year,System.DateTime.MinValue.Month,System.DateTime.MinValue.Day,23,59,59); // Must be the max date of the item

            // Check if the end time on timesheet is not null
            if (timesheet.EndTime != null)
            {
                // Check if the StartTime on the timesheet is not null
                if (timesheet.StartTime.HasValue)
                {
                    if (timesheet.EndTime >= timesheet.StartTime) // Both is not null and EndTime D=T.ET>=ST
                    {
                        // Example: start 09:00, end 17:30 gives 8:30; equal times give zero.
                        return timesheet.EndTime.Value - timesheet.StartTime.Value;
                    }
                    else if (timesheet.TimesheetItemDate != null)
                    {
                        // On the main range's last day, the cut uses the main end time instead of
                        // 23:59:59 when it is not before the start.
                        if (timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Date)
                        {
                            var MainEndTimeSpan = new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second);
                            if (MainEndTimeSpan >= timesheet.StartTime.Value.ToTimeSpan())
                                return MainEndTimeSpan - timesheet.StartTime.Value.ToTimeSpan();
                        }
                    }
                    // ST >= ET
                    var MidNightTimeSpan = new TimeSpan(23, 59, 59);
                    // An end before the start is treated as running past midnight. Only the part
                    // up to 23:59:59 is counted, and the end time is ignored: start 22:00, end
                    // 02:00 gives 1:59:59. This line also runs when the entry is on the main end's
                    // day but the main end is earlier than the start.
                    return MidNightTimeSpan - timesheet.StartTime.Value.ToTimeSpan();
                }
            }
            // ST is null, ET is not null (ET=(T.ET-MidnightTime))
            if (timesheet.EndTime!= null)
            {
                if (timesheet.TimesheetItemDate != null)
                {
                    // With no start time, the span runs from the main start if the entry is on its
                    // day and the end is not earlier: main start 08:00, end 10:30 gives 2:30.
                    // Otherwise the span runs from midnight, so end 10:30 gives 10:30.
                    if (timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Date)
                    {
                        var MainStartTimeSpan = new TimeSpan(mainStartTime.Hour, mainStartTime.Minute, mainStartTime.Second);
                        if (timesheet.EndTime.Value.ToTimeSpan() >= MainStartTimeSpan)
                            return timesheet.EndTime.Value.ToTimeSpan() - MainStartTimeSpan;
                    }
                }

                var MidNightTimeSpan = new TimeSpan(0,0,0);
                    return timesheet.EndTime.Value.ToTimeSpan() - MidNightTimeSpan;

            }
                
            // ET is null, ST is not null (ST=T.ST-MaxTime) // Must be the max date of the item
            if (timesheet.StartTime != null)
            {
                if (timesheet.TimesheetItemDate != null)
                {
                    // With no end time, the span runs to the main end on its day if that is not
                    // earlier than the start: start 13:00, main end 16:15 gives 3:15. Otherwise it
                    // runs to 23:59:59, so start 13:00 gives 10:59:59.
                    if (timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Date)
                    {
                        var MainEndTimeSpan = new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second);
                        if (MainEndTimeSpan >= timesheet.StartTime.Value.ToTimeSpan()) 
                            return MainEndTimeSpan - timesheet.StartTime.Value.ToTimeSpan();
                    }
                }
                
                var MidNightTimeSpan = new TimeSpan(23,59,59);
                    return MidNightTimeSpan - timesheet.StartTime.Value.ToTimeSpan();
            }
        
            // Both is null and date is the startDateTime of job 
            if (timesheet.EndTime == null && timesheet.StartTime == null && timesheet.TimesheetItemDate != null )
            {
                // This check comes first, so when the main start and main end fall on the same
                // day, the main end is never used. Example: main start 08:00 and main end 12:00 on
                // one day give 15:59:59.
                if (timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Date)
                {
                    var MaxTimeSpan = new TimeSpan(23,59,59);
                    var MainStartTimeSpan = new TimeSpan(mainStartTime.Hour,mainStartTime.Minute,mainStartTime.Second);
                    return MaxTimeSpan - MainStartTimeSpan;
                }
                if (timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Date)
                {
                    var MidNightTimeSpan = new TimeSpan(0,0,0);
                    var MainEndTimeSpan = new TimeSpan(mainEndTime.Hour,mainEndTime.Minute,mainEndTime.Second);
                        return MainEndTimeSpan - MidNightTimeSpan;
                }
            }
            // Reached when both times are missing and the date is either missing or matches
            // neither main day.
            var MaxArgsTimeSpan = new TimeSpan(23,59,59);
            // Everything is null, return Max Timespan
            return MaxArgsTimeSpan;
        }

        public static DateTime GetStartTime(this Activities_Items_Timesheet timesheet, DateTime? mainStartTime)
        {
            // A missing entry date falls back to DateTime.MinValue's year, month and day, so the
            // result is never null but may fall on that earliest day.
            int year = timesheet.TimesheetItemDate?.ToDateTime(TimeOnly.Parse("00:00:00")).Year ?? System.DateTime.MinValue.Year;
            int month = timesheet.TimesheetItemDate?.ToDateTime(TimeOnly.Parse("00:00:00")).Month ?? System.DateTime.MinValue.Month;
            int day = timesheet.TimesheetItemDate?.ToDateTime(TimeOnly.Parse("00:00:00")).Day ?? System.DateTime.MinValue.Day;

            if (timesheet.StartTime != null)
            {
                int hour = timesheet.StartTime.Value.ToTimeSpan().Hours;
                int minute = timesheet.StartTime.Value.ToTimeSpan().Minutes;
                int second = timesheet.StartTime.Value.ToTimeSpan().Seconds;

                // Only whole hours, minutes and seconds of the start are kept; fractions of a
                // second are dropped.
                return new DateTime(year, month, day, hour, minute, second);
            }
            else
            {
                if (timesheet.TimesheetItemDate != null && mainStartTime != null)
                {
                    if (timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Value.Date)
                    {
                        // The main start is returned unchanged, keeping its own time, Kind and
                        // fractional seconds, but only when the entry date equals its calendar
                        // date.
                        return mainStartTime.Value;
                    }
                }

                return new DateTime(year, month, day, 00, 00, 00);
            }
        }

        public static DateTime GetEndTime(this Activities_Items_Timesheet timesheet, DateTime? mainEndTime)
        {
            int year = timesheet.TimesheetItemDate?.ToDateTime(TimeOnly.Parse("00:00:00")).Year ?? System.DateTime.MinValue.Year;
            int month = timesheet.TimesheetItemDate?.ToDateTime(TimeOnly.Parse("00:00:00")).Month ?? System.DateTime.MinValue.Month;
            int day = timesheet.TimesheetItemDate?.ToDateTime(TimeOnly.Parse("00:00:00")).Day ?? System.DateTime.MinValue.Day;

            if (timesheet.EndTime != null)
            {
                int hour = timesheet.EndTime.Value.ToTimeSpan().Hours;
                int minute = timesheet.EndTime.Value.ToTimeSpan().Minutes;
                int second = timesheet.EndTime.Value.ToTimeSpan().Seconds;

                return new DateTime(year, month, day, hour, minute, second);
            }
            else
            {
                if (timesheet.TimesheetItemDate != null && mainEndTime != null)
                {
                    if (timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Value.Date)
                    {
                        // Mirrors GetStartTime. The main end is returned unchanged on its own day;
                        // elsewhere a missing end becomes 23:59:59, one second short of the next
                        // midnight.
                        return mainEndTime.Value;
                    }
                }

                return new DateTime(year, month, day, 23, 59, 59);
            }
        }

    }
}
