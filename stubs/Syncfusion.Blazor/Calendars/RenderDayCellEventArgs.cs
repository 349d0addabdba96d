// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>Asks whether a day may be picked; a handler sets IsDisabled to refuse it.</summary>
    public class RenderDayCellEventArgs
    {
        public DateTime Date { get; set; }
        public bool IsDisabled { get; set; }
    }
}
