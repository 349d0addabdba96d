// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>A picked date range.</summary>
    public class RangeEventArgs
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
