// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Sent when a numeric text box loses the focus.</summary>
    public class NumericBlurEventArgs<TValue>
    {
        public TValue Value { get; set; }
    }
}
