// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Lists
{
    /// <summary>The checked items of a list view (Data).</summary>
    public class SelectedItems<T>
    {
        public List<T> Data { get; set; } = new List<T>();
    }
}
