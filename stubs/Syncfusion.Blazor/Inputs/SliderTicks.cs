// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Tick labels of a slider, one every LargeStep.</summary>
    public class SliderTicks : ComponentBase
    {
        [CascadingParameter(Name = "SliderChild")] private System.Action<object> Register { get; set; }
        [Parameter] public Placement Placement { get; set; } = Placement.After;
        [Parameter] public double LargeStep { get; set; }
        [Parameter] public double SmallStep { get; set; }
        [Parameter] public bool ShowSmallTicks { get; set; }
        [Parameter] public string Format { get; set; }

        protected override void OnParametersSet() => Register?.Invoke(this);
    }
}
