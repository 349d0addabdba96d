// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Sent when the user picks an item, before the value changes; Cancel keeps the old value.</summary>
    public class SelectEventArgs<TItem>
    {
        public TItem ItemData { get; set; }
        public bool Cancel { get; set; }
        public bool IsInteracted { get; set; }
    }
}
