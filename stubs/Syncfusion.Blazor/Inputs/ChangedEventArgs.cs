// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Sent when a text box's value is committed.</summary>
    public class ChangedEventArgs
    {
        public string Value { get; set; }
        public string PreviousValue { get; set; }
    }
}
