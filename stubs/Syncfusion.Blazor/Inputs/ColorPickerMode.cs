// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Inputs
{
    /// <summary>A colour picker shows a palette of preset colours or a free picker.</summary>
    public enum ColorPickerMode { Picker, Palette }
}
