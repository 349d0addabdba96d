// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Sent when a drop-down's value changes.</summary>
    public class ChangeEventArgs<TValue, TItem>
    {
        public TValue Value { get; set; }
        public TItem ItemData { get; set; }
        public TItem PreviousItemData { get; set; }
        public bool IsInteracted { get; set; }
    }
}
