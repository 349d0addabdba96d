// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Sent when a masked text box loses the focus.</summary>
    public class MaskBlurEventArgs
    {
        public string Value { get; set; }
        public string MaskedValue { get; set; }
    }
}
