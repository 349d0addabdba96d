// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>The colour a colour picker now holds.</summary>
    public class ColorPickerEventArgs
    {
        public ColorPickerValue CurrentValue { get; set; }
        public ColorPickerValue PreviousValue { get; set; }
    }
}
