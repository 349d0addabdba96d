// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using System.Collections;
using System.Globalization;

namespace Syncfusion.Blazor.Data
{
    /// <summary>One filter condition: Field, Operator ("equal", "notequal", "contains", "startswith", "endswith",
    /// "greaterthan", "greaterthanorequal", "lessthan", "lessthanorequal") and value.</summary>
    public class WhereFilter
    {
        public string Field { get; set; }
        public string Operator { get; set; }
        public object value { get; set; }
        public bool IgnoreCase { get; set; }
        public bool IgnoreAccent { get; set; }

        /// <summary>True when the item's Field value meets the condition.</summary>
        public bool Matches(object item)
        {
            object left = DataUtil.GetValue(item, Field);
            return DataUtil.Compare(left, Operator, value, IgnoreCase, IgnoreAccent);
        }
    }
}
