// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>Sent when a date range picker's pop-up closes.</summary>
    public class RangePopupEventArgs
    {
        public bool Cancel { get; set; }
    }
}
