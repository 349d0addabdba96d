// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Charts
{
    /// <summary>A chart point is being drawn: the page may change its Fill colour; Series is the series it belongs to.</summary>
    public class PointRenderEventArgs
    {
        public AccumulationChartSeries Series { get; set; }
        public string Fill { get; set; }
    }
}
