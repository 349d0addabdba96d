/*
 * Resolves a timesheet item's times for reporting: its duration, and its start and end as full
 * DateTimes. Missing start or end times are taken from the caller's main start and end when the
 * item falls on their date, otherwise from midnight or 23:59:59. All three methods compare the
 * item's date, turned into a midnight DateTime, with the date part of the main values.
 */
using mibetix.shared.ModelsCore;

namespace mibetix.shared.Extensions;
public static class TimesheetExtensions
{
	public static TimeSpan GetDuration(this Activities_Items_Timesheet timesheet, DateTime? mainStartTimeArg, DateTime? mainEndTimeArg)
	{
		// Without main bounds the fallbacks sit on DateTime.MinValue's date, so they match only
		// items carrying that same date.
		var mainStartTime = mainStartTimeArg ?? new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, 0, 0, 0);
		var mainEndTime = mainEndTimeArg ?? new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, 23, 59, 59);

		if (timesheet.EndTime is not null && timesheet.StartTime is not null)
		{
			// TimeOnly subtraction wraps past midnight, so a 22:00 start and a 02:00 end give 4
			// hours rather than a negative span.
			return timesheet.EndTime.Value - timesheet.StartTime.Value;
		}

		// Only the end is known: on the main start's day the span runs from the main start's time
		// of day, e.g. main start 08:30 and end 12:00 give 3:30; this plain TimeSpan subtraction
		// goes negative if the end is earlier.
		if (timesheet.EndTime is not null && timesheet.TimesheetItemDate.HasValue && timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Date)
		{
			return timesheet.EndTime.Value.ToTimeSpan() - new TimeSpan(mainStartTime.Hour, mainStartTime.Minute, mainStartTime.Second);
		}

		if (timesheet.EndTime is not null)
		{
			return timesheet.EndTime.Value.ToTimeSpan() - new TimeSpan(0, 0, 0);
		}

		// Start-only cases are reached only when EndTime is null, because every branch above
		// returns once it is set.
		if (timesheet.StartTime is not null && timesheet.TimesheetItemDate.HasValue && timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Date)
		{
			return new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second) - timesheet.StartTime.Value.ToTimeSpan();
		}

		if (timesheet.StartTime is not null)
		{
			return new TimeSpan(23, 59, 59) - timesheet.StartTime.Value.ToTimeSpan();
		}

		// Neither time set: on the main start's day the span runs from the main start to 23:59:59;
		// this branch is tested first, so when main start and end share a date the main end is not
		// used.
		if (timesheet.EndTime is null && timesheet.StartTime is null && timesheet.TimesheetItemDate.HasValue && timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Date)
		{
			return new TimeSpan(23, 59, 59) - new TimeSpan(mainStartTime.Hour, mainStartTime.Minute, mainStartTime.Second);
		}

		if (timesheet.EndTime is null && timesheet.StartTime is null && timesheet.TimesheetItemDate.HasValue && timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Date)
		{
			return new TimeSpan(mainEndTime.Hour, mainEndTime.Minute, mainEndTime.Second) - new TimeSpan(0, 0, 0);
		}

		// Any other item counts as a full day of 23:59:59.
		return new TimeSpan(23, 59, 59);
	}

	public static DateTime GetStartTime(this Activities_Items_Timesheet timesheet, DateTime? mainStartTime)
	{
		// Items without a date fall back to DateTime.MinValue's date.
		var date = timesheet.TimesheetItemDate.HasValue ? timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) : DateTime.MinValue;

		var year = date.Year;
		var month = date.Month;
		var day = date.Day;

		if (timesheet.StartTime is not null)
		{
			// Only hours, minutes and seconds are copied, so fractional seconds of StartTime are
			// dropped.
			int hh = timesheet.StartTime.Value.ToTimeSpan().Hours;
			int mm = timesheet.StartTime.Value.ToTimeSpan().Minutes;
			int ss = timesheet.StartTime.Value.ToTimeSpan().Seconds;

			return new DateTime(year, month, day, hh, mm, ss);
		}

		if (timesheet.TimesheetItemDate.HasValue && mainStartTime.HasValue && timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainStartTime.Value.Date)
		{
			// The main start is returned whole, time of day included, when the item lies on its
			// day.
			return mainStartTime.Value;
		}

		return new DateTime(year, month, day, 0, 0, 0);
	}

	/// <summary>
	/// Mirrors GetStartTime, using EndTime, the main end and 23:59:59 as the default time.
	/// </summary>
	public static DateTime GetEndTime(this Activities_Items_Timesheet timesheet, DateTime? mainEndTime)
	{
		var date = timesheet.TimesheetItemDate.HasValue ? timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) : DateTime.MinValue;

		var year = date.Year;
		var month = date.Month;
		var day = date.Day;

		if (timesheet.EndTime is not null)
		{
			int hh = timesheet.EndTime.Value.ToTimeSpan().Hours;
			int mm = timesheet.EndTime.Value.ToTimeSpan().Minutes;
			int ss = timesheet.EndTime.Value.ToTimeSpan().Seconds;

			return new DateTime(year, month, day, hh, mm, ss);
		}

		if (timesheet.TimesheetItemDate.HasValue && mainEndTime.HasValue && timesheet.TimesheetItemDate.Value.ToDateTime(TimeOnly.Parse("00:00:00")) == mainEndTime.Value.Date)
		{
			return mainEndTime.Value;
		}

		return new DateTime(year, month, day, 23, 59, 59);
	}
}
