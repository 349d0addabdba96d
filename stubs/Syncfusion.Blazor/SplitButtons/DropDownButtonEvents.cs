// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>Callbacks of a drop-down button.</summary>
    public class DropDownButtonEvents : ComponentBase
    {
        [CascadingParameter] private SfDropDownButton Parent { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<MenuEventArgs> ItemSelected { get; set; }
        [Parameter] public EventCallback<BeforeOpenCloseMenuEventArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<BeforeOpenCloseMenuEventArgs> OnClose { get; set; }

        protected override void OnParametersSet() { if (Parent != null) Parent.Events = this; }
    }
}
