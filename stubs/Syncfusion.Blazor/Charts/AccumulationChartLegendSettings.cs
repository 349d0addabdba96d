// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Charts
{
    /// <summary>Whether the chart's legend shows, and where.</summary>
    public class AccumulationChartLegendSettings : ComponentBase
    {
        [CascadingParameter] public SfAccumulationChart Parent { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public LegendPosition Position { get; set; }

        protected override void OnParametersSet()
        {
            if (Parent == null || ReferenceEquals(Parent.Legend, this)) return;
            Parent.Legend = this;
            Parent.Changed();
        }
    }
}
