// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Sent on each keystroke in a text box.</summary>
    public class InputEventArgs
    {
        public string Value { get; set; }
        public string PreviousValue { get; set; }
    }
}
