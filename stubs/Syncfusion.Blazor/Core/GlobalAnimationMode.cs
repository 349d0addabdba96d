// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor
{
    /// <summary>Global animation switch set in AddSyncfusionBlazor.</summary>
    public enum GlobalAnimationMode { Default, Enable, Disable }
}
