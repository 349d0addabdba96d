// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>The callbacks a list box raises.</summary>
    public class ListBoxEvents<TValue, TItem> : ComponentBase
    {
        [CascadingParameter] public IListBox Parent { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }
        [Parameter] public EventCallback<BeforeItemRenderEventArgs<TItem>> OnItemRender { get; set; }
        [Parameter] public EventCallback<ListBoxChangeEventArgs<TValue, TItem>> ValueChange { get; set; }
        [Parameter] public EventCallback<DropEventArgs<TItem>> Dropped { get; set; }

        protected override void OnParametersSet() => Parent?.SetPart(this);
    }
}
