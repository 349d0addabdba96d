// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A sub-menu is about to open; Cancel keeps it shut.</summary>
    public class BeforeOpenCloseMenuEventArgs<T>
    {
        public T ParentItem { get; set; }
        public List<T> Items { get; set; }
        public bool Cancel { get; set; }
    }
}
