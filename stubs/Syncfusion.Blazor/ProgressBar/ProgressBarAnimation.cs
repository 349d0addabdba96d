// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.ProgressBar
{
    /// <summary>How the bar's fill moves to a new value.</summary>
    public class ProgressBarAnimation : ComponentBase
    {
        [CascadingParameter] private SfProgressBar Bar { get; set; }
        [Parameter] public bool Enable { get; set; }
        [Parameter] public double Duration { get; set; }
        [Parameter] public double Delay { get; set; }

        protected override void OnParametersSet()
        {
            if (Bar == null) return;
            bool first = Bar.Animation == null;
            Bar.Animation = this;
            if (first) Bar.Changed();
        }
    }
}
