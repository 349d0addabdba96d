// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Kanban
{
    /// <summary>Cards are being dragged (DragStart) or were dropped (DragStop, with their key field already set to the new column).</summary>
    public class DragEventArgs<T>
    {
        public List<T> Data { get; set; }
        public bool Cancel { get; set; }
    }
}
