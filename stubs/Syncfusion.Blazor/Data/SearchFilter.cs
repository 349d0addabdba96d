// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Data
{
    /// <summary>A search request: Key looked for in Fields (all public fields when empty).</summary>
    public class SearchFilter
    {
        public List<string> Fields { get; set; }
        public string Key { get; set; }
        public string Operator { get; set; } = "contains";
        public bool IgnoreCase { get; set; } = true;
        public bool IgnoreAccent { get; set; }
    }
}
