// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Inputs
{
    /// <summary>How an input shows its placeholder: as a floating label (Auto/Always) or only inside the box (Never).</summary>
    public enum FloatLabelType { Never, Always, Auto }
}
