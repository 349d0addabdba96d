// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Which chip an event is about.</summary>
    public class ChipEventArgs
    {
        public int Index { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
