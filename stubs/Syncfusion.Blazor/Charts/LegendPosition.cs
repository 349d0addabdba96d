// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Charts
{
    /// <summary>Where a chart's legend is drawn.</summary>
    public enum LegendPosition
    {
        Auto,
        Left,
        Right,
        Top,
        Bottom
    }
}
