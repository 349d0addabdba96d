// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.ProgressBar
{
    /// <summary>Shape of a progress bar.</summary>
    public enum ProgressType { Linear, Standard }
}
