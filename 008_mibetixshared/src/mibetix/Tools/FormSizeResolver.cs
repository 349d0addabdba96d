/*
 * Reports whether a country uses A4 forms by comparing its Name exactly, case included, with a
 * fixed list of two country names.
 */
using System;
using System.Linq;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.Tools
{
    public static class FormSizeResolver
    {
        private static readonly string[] A4SizeCountries = new[]
            {
                "Australia", "United Kingdom"
            };

        public static bool IsA4Format(Countries c)
            => A4SizeCountries.Contains(c.Name);
    }
}
