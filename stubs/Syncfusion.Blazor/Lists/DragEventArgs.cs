// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Items dragged in a list box, with the list they came from (Source).</summary>
    public class DragEventArgs<T>
    {
        public List<T> Items { get; set; }
        public ListBoxSource<T> Source { get; set; }
    }
}
