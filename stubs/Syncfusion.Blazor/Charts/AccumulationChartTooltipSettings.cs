// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Charts
{
    /// <summary>Whether points show a tooltip, and its Format (${point.x}, ${point.y}, ${point.tooltip}).</summary>
    public class AccumulationChartTooltipSettings : ComponentBase
    {
        [CascadingParameter] public SfAccumulationChart Parent { get; set; }
        [Parameter] public bool Enable { get; set; }
        [Parameter] public string Format { get; set; }

        protected override void OnParametersSet()
        {
            if (Parent == null || ReferenceEquals(Parent.Tooltip, this)) return;
            Parent.Tooltip = this;
            Parent.Changed();
        }
    }
}
