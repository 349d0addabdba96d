/*
 * Small date helpers: an inclusive range test, picking the earliest or latest of several DateTime
 * values through one shared scan, replacing a non-positive span with one hour, and subtracting two
 * instants.
 */
namespace mibetix.shared.Extensions;
public static class DateExtensions
{
	public static bool IsBetweenDates(this DateTime dateTime, DateTime fromDateTime, DateTime toDateTime)
	{
		// Both bounds are inclusive, so a value equal to either end counts as inside.
		return fromDateTime <= dateTime && dateTime <= toDateTime;
	}

	/// <summary>
	/// The comparer says when the current pick should be replaced; replacing it while it is later
	/// than the item leaves the earliest value.
	/// </summary>
	public static DateTime? GetOldest(params DateTime[] dateTimes) => GetDateByFunc((date, item) => date > item, dateTimes);
	public static DateTime? GetNewest(params DateTime[] dateTimes) => GetDateByFunc((date, item) => date < item, dateTimes);

	public static TimeSpan FilterIfZero(this TimeSpan timeSpan)
	{
		// Zero and negative spans both become one hour, so a non-positive length is never
		// returned.
		if (timeSpan.Ticks < 0 || timeSpan.Ticks == 0)
		{
			return new TimeSpan(1, 0, 0);
		}

		return timeSpan;
	}

	private static DateTime? GetDateByFunc(Func<DateTime, DateTime, bool> func, params DateTime[] dateTimes)
	{
		// Empty input gives null; on ties the first value seen is kept, because equal items never
		// satisfy either comparer.
		if (dateTimes.Length == 0)
		{
			return null;
		}

		var selectedDate = dateTimes[0];

		foreach (var dateTimeItem in dateTimes)
		{
			if (!func(selectedDate, dateTimeItem))
			{
				continue;
			}
			selectedDate = dateTimeItem;
		}

		return selectedDate;
	}
	public static TimeSpan GetDuration(DateTime startDateTime, DateTime enDateTime)
	{
		// The result is negative when the end comes before the start.
		return (enDateTime) - startDateTime;
	}
}
