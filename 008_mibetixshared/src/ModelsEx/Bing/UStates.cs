/*
 * Supplies a fixed, alphabetical list of US state names plus the District of Columbia for a
 * picker. Names copies the private array into a new list on every call, so a caller can sort or
 * edit its list without changing the array or the lists other callers hold.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsEx.Bing
{
    /// <summary>
    /// The names of the US states (and the District of Columbia), as the state picker lists them.
    /// </summary>
    public static class UStates
    {
        private static readonly string[] names =
        {
            "Alabama", "Alaska", "Arizona", "Arkansas", "California", "Colorado", "Connecticut", "Delaware",
            "District of Columbia", "Florida", "Georgia", "Hawaii", "Idaho", "Illinois", "Indiana", "Iowa", "Kansas",
            "Kentucky", "Louisiana", "Maine", "Maryland", "Massachusetts", "Michigan", "Minnesota", "Mississippi",
            "Missouri", "Montana", "Nebraska", "Nevada", "New Hampshire", "New Jersey", "New Mexico", "New York",
            "North Carolina", "North Dakota", "Ohio", "Oklahoma", "Oregon", "Pennsylvania", "Rhode Island",
            "South Carolina", "South Dakota", "Tennessee", "Texas", "Utah", "Vermont", "Virginia", "Washington",
            "West Virginia", "Wisconsin", "Wyoming"
        };

        public static List<string> Names()
        {
            return new List<string>(names);
        }
    }
}
