// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>A colour as hex text.</summary>
    public class ColorPickerValue
    {
        public string Hex { get; set; }
    }
}
