// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>The list box selection changed: Value holds the selected items' values, Items the items.</summary>
    public class ListBoxChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
        public List<TItem> Items { get; set; }
    }
}
