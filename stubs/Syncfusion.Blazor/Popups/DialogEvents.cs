// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.Popups
{
    /// <summary>The callbacks a dialog fires.</summary>
    public class DialogEvents : ComponentBase
    {
        [CascadingParameter] private SfDialog Dialog { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<OpenEventArgs> Opened { get; set; }
        [Parameter] public EventCallback<BeforeCloseEventArgs> OnClose { get; set; }
        [Parameter] public EventCallback<CloseEventArgs> Closed { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnOverlayClick { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> Resizing { get; set; }

        protected override void OnParametersSet() { if (Dialog != null) Dialog.Events = this; }
    }
}
