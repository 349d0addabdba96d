// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Sent when a multi-select's values change.</summary>
    public class MultiSelectChangeEventArgs<TValue>
    {
        public TValue Value { get; set; }
        public TValue OldValue { get; set; }
        public bool IsInteracted { get; set; }
    }
}
