// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor
{
    /// <summary>Options that AddSyncfusionBlazor configures.</summary>
    public class GlobalOptions
    {
        public GlobalAnimationMode Animation { get; set; } = GlobalAnimationMode.Default;
    }
}
