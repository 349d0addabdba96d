// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Bounds of the first handle (MinStart..MinEnd) and of the second (MaxStart..MaxEnd) of a slider, when Enabled.</summary>
    public class SliderLimits : ComponentBase
    {
        [CascadingParameter(Name = "SliderChild")] private System.Action<object> Register { get; set; }
        [Parameter] public bool Enabled { get; set; }
        [Parameter] public double? MinStart { get; set; }
        [Parameter] public double? MinEnd { get; set; }
        [Parameter] public double? MaxStart { get; set; }
        [Parameter] public double? MaxEnd { get; set; }

        protected override void OnParametersSet() => Register?.Invoke(this);
    }
}
