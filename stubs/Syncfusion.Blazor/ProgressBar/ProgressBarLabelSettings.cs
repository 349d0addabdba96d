// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.ProgressBar
{
    /// <summary>The text inside the bar, and whether the percentage label shows.</summary>
    public class ProgressBarLabelSettings : ComponentBase
    {
        [CascadingParameter] private SfProgressBar Bar { get; set; }
        [Parameter] public string InnerText { get; set; }
        [Parameter] public bool VisibleLabel { get; set; } = true;

        private string shown;

        protected override void OnParametersSet()
        {
            if (Bar == null) return;
            Bar.Label = this;
            if (shown != InnerText + "|" + VisibleLabel) { shown = InnerText + "|" + VisibleLabel; Bar.Changed(); }
        }
    }
}
