// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Items were dragged to a new place in a list box.</summary>
    public class DropEventArgs<T>
    {
        public List<T> Items { get; set; }
    }
}
