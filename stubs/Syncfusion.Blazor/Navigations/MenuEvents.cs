// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Navigations
{
    /// <summary>The callbacks a menu raises.</summary>
    public class MenuEvents<TValue> : ComponentBase
    {
        [CascadingParameter] public SfMenu<TValue> Parent { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<BeforeOpenCloseMenuEventArgs<TValue>> OnOpen { get; set; }
        [Parameter] public EventCallback<MenuEventArgs<TValue>> ItemSelected { get; set; }

        protected override void OnParametersSet()
        {
            if (Parent != null) Parent.Events = this;
        }
    }
}
