// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Sent when a text box loses the focus.</summary>
    public class FocusOutEventArgs
    {
        public string Value { get; set; }
    }
}
