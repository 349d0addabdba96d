// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>One entry of a menu: Text and icon, a link (Url) or sub-entries (Items); Hidden ones are not shown.</summary>
    public class MenuItem
    {
        public string Text { get; set; }
        public string IconCss { get; set; }
        public string Url { get; set; }
        public bool Hidden { get; set; }
        public List<MenuItem> Items { get; set; }
    }
}
