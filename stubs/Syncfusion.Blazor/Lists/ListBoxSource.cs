// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>A list box's items as they stand now (CurrentData).</summary>
    public class ListBoxSource<T>
    {
        public List<T> CurrentData { get; set; }
    }
}
