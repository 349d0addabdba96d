// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>The spinner of a progress button: where it stands, its size and its own template.</summary>
    public class ProgressButtonSpinSettings : ComponentBase
    {
        [CascadingParameter] private SfProgressButton Parent { get; set; }
        [Parameter] public SpinPosition Position { get; set; } = SpinPosition.Left;
        [Parameter] public string Width { get; set; }
        [Parameter] public RenderFragment SpinTemplate { get; set; }

        protected override void OnParametersSet() { if (Parent != null) Parent.SpinSettings = this; }
    }
}
