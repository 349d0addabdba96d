// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor
{
    /// <summary>The colour theme a chart is drawn in; the stand-in's charts have one palette, the default.</summary>
    public enum Theme
    {
        Default
    }
}
