// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Notifications
{
    /// <summary>Rich content of a toast in place of its Content text.</summary>
    public class ToastTemplates : ComponentBase
    {
        [CascadingParameter] private SfToast Toast { get; set; }
        [Parameter] public RenderFragment Template { get; set; }

        protected override void OnParametersSet() { if (Toast != null) Toast.Templates = this; }
    }
}
