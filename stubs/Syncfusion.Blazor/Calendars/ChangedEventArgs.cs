// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>Sent when a picker's value changes.</summary>
    public class ChangedEventArgs<TValue>
    {
        public TValue Value { get; set; }
        public bool IsInteracted { get; set; }
    }
}
