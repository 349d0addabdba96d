/*
 * Shortens long strings for display with a trailing ellipsis.
 */
namespace mibetix.shared.Extensions;

public static class StringExtensions
{
	public static string CutString(this string str, int length = 55)
	{
		// Longer text is cut to length characters plus "...", so "abcdef" at 3 gives "abc...".
		if (str.Length > length)
		{
			return str.Substring(0, length) + "...";
		}

		return str;
	}
}
