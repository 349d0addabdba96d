// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>The callbacks a tab raises.</summary>
    public class TabEvents : ComponentBase
    {
        [CascadingParameter] public SfTab Parent { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<SelectingEventArgs> Selecting { get; set; }
        [Parameter] public EventCallback<SelectEventArgs> Selected { get; set; }
        [Parameter] public EventCallback<AddEventArgs> Adding { get; set; }
        [Parameter] public EventCallback<AddEventArgs> Added { get; set; }

        protected override void OnParametersSet()
        {
            if (Parent != null) Parent.Events = this;
        }
    }
}
