// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>The range a date range picker now holds.</summary>
    public class RangePickerEventArgs<TValue>
    {
        public TValue StartDate { get; set; }
        public TValue EndDate { get; set; }
        public int DaySpan { get; set; }
    }
}
