// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>Tab items were added to a tab after it was first drawn.</summary>
    public class AddEventArgs
    {
        public List<TabItem> AddedItems { get; set; }
    }
}
