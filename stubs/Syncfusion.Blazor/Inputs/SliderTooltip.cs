// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Shows the slider's value as text beside it.</summary>
    public class SliderTooltip : ComponentBase
    {
        [CascadingParameter(Name = "SliderChild")] private System.Action<object> Register { get; set; }
        [Parameter] public bool IsVisible { get; set; }
        [Parameter] public TooltipPlacement Placement { get; set; } = TooltipPlacement.Before;
        [Parameter] public TooltipShowOn ShowOn { get; set; } = TooltipShowOn.Auto;
        [Parameter] public string Format { get; set; }

        protected override void OnParametersSet() => Register?.Invoke(this);
    }
}
