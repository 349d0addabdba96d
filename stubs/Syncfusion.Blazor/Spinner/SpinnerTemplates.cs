// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Spinner
{
    /// <summary>Gives a spinner its own busy graphic.</summary>
    public class SpinnerTemplates : ComponentBase
    {
        [CascadingParameter] private SfSpinner Spinner { get; set; }
        [Parameter] public RenderFragment Template { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnParametersSet()
        {
            if (Spinner == null) return;
            bool first = Spinner.Templates == null;
            Spinner.Templates = this;
            if (first) Spinner.Changed();
        }
    }
}
