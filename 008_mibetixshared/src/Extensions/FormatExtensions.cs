/*
 * Turns optional times and dates into display text, giving an empty string when no value is
 * present.
 */
namespace mibetix.shared.Extensions;
public static class FormatExtensions
{
	public static string ToHHMM(this TimeSpan? timespan)
	{
		if (!timespan.HasValue)
		{
			return string.Empty;
		}
		// The hh part is the hours component, so whole days are dropped: 26 hours 5 minutes prints
		// as 02:05.
		return timespan.Value.ToString(@"hh\:mm");
	}

	public static string ToHHMM(this TimeSpan timespan)
	{
		return timespan.ToString(@"hh\:mm");
	}

	public static string ToHHMM(this DateTime? dateTime)
	{
		if (!dateTime.HasValue)
		{
			return string.Empty;
		}
		return dateTime.Value.TimeOfDay.ToHHMM();
	}

	public static string ToDDMMYYYY(this DateTime? dateTime)
	{
		if (!dateTime.HasValue)
		{
			return string.Empty;
		}

		// In a custom format the slash stands for the current culture's date separator, so the
		// output follows that culture.
		return dateTime.Value.ToString("dd/MM/yyyy");
	}
}
