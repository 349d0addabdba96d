/*
 * Rounds decimals to a given number of places: banker's rounding for ToEven, and halves away from
 * zero for every other mode. RoundingExtensionWeb repeats the same code as a non-static class.
 */
namespace mibetix.shared.Extensions;

public static class RoundingExtension
{
	public static decimal Round(decimal d, MidpointRounding mode)
	{
		return Round(d, 0, mode);
	}

	public static decimal Round(decimal d, int decimals, MidpointRounding mode)
	{
		if (mode == MidpointRounding.ToEven)
			return decimal.Round(d, decimals);

		var tenToDecimals = Convert.ToDecimal(Math.Pow(10, decimals));
		var sign = Math.Sign(d);

		// Scale, add one half with the value's sign, then truncate: 2.345 at two places becomes
		// 234.5 + 0.5 = 235, giving 2.35; -2.345 gives -2.35.
		return decimal.Truncate(d * tenToDecimals + ((5 / (decimal)10) * sign)) / tenToDecimals;
	}
}
public class RoundingExtensionWeb
{
	public static decimal Round(decimal d, MidpointRounding mode)
	{
		return Round(d, 0, mode);
	}

	public static decimal Round(decimal d, int decimals, MidpointRounding mode)
	{
		if (mode == MidpointRounding.ToEven)
			return decimal.Round(d, decimals);

		var tenToDecimals = Convert.ToDecimal(Math.Pow(10, decimals));
		var sign = Math.Sign(d);

		return decimal.Truncate(d * tenToDecimals + ((5 / (decimal)10) * sign)) / tenToDecimals;
	}
}
