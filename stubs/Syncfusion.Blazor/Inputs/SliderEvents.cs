// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Inputs
{
    /// <summary>Callbacks of a slider.</summary>
    public class SliderEvents<TValue> : ComponentBase
    {
        [CascadingParameter] private SfSlider<TValue> Parent { get; set; }
        [Parameter] public EventCallback<SliderChangeEventArgs<TValue>> ValueChange { get; set; }
        [Parameter] public EventCallback<SliderChangeEventArgs<TValue>> OnChange { get; set; }
        [Parameter] public EventCallback<SliderTooltipEventArgs<TValue>> OnTooltipChange { get; set; }
        [Parameter] public EventCallback<SliderTickEventArgs> TicksRendering { get; set; }

        protected override void OnParametersSet() { if (Parent != null) Parent.Events = this; }
    }
}
