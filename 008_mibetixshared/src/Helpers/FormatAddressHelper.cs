/*
 * Joins address parts into one line or into several lines, skipping null or empty parts.
 */
using System;
using System.Linq;

namespace mibetix.shared.Helpers
{
    public static class FormatAddressHelper
    {
        public static string Format(params string[] strings)
        {
            // ("1 High St", "", "Town") builds "1 High St, Town, ", and the trims return "1 High
            // St, Town".
            return strings.Aggregate(string.Empty, (current, address) => current + (address + (string.IsNullOrEmpty(address) ? string.Empty : ", "))).Trim().Trim(',');
        }

        public static string FormatMultiLine(params string[] strings)
        {
            // A newline goes only between two non-empty pieces, so ("A", null, "B") gives A,
            // newline, B.
            return strings.Aggregate(string.Empty, (current, address) => current + ((string.IsNullOrEmpty(address) || string.IsNullOrEmpty(current)) ? string.Empty : Environment.NewLine) + address);
        }

    }
}
