/*
 * Finds the largest or smallest of several ints with one shared scan, returning null when none are
 * given.
 */
namespace mibetix.shared.Extensions;
public static class NumericExtensions
{
	public static int? GetMax(params int[] values) => GetMinMaxByFunc((first, second) => first < second, values);
	public static int? GetMin(params int[] values) => GetMinMaxByFunc((first, second) => first > second, values);

	/// <summary>
	/// func(current, candidate) returning true makes the candidate the new pick: for 4, 9, 2 GetMax
	/// keeps 9 and GetMin keeps 2.
	/// </summary>
	private static int? GetMinMaxByFunc(Func<int, int, bool> func, params int[] values)
	{
		if (values.Length == 0)
		{
			return null;
		}

		var selectedValue = values[0];

		foreach (var value in values)
		{
			if (!func(selectedValue, value))
			{
				continue;
			}

			selectedValue = value;
		}
		return selectedValue;
	}
}
