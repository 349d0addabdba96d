// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Callbacks of a drop-down list.</summary>
    public class DropDownListEvents<TValue, TItem> : ComponentBase
    {
        [CascadingParameter] private IDropDownHost Host { get; set; }
        /// <summary>
        /// Only these callbacks exist in this stub, unlike Syncfusion's DropDownListEvents, which
        /// also offers others such as DataBound and OnActionBegin.
        /// </summary>
        [Parameter] public EventCallback<ChangeEventArgs<TValue, TItem>> ValueChange { get; set; }
        [Parameter] public EventCallback<SelectEventArgs<TItem>> OnValueSelect { get; set; }
        [Parameter] public EventCallback<FilteringEventArgs> Filtering { get; set; }
        [Parameter] public EventCallback<BeforeOpenEventArgs> OnOpen { get; set; }
        [Parameter] public EventCallback<PopupEventArgs> Opened { get; set; }
        [Parameter] public EventCallback<PopupEventArgs> OnClose { get; set; }
        [Parameter] public EventCallback<ClosedEventArgs> Closed { get; set; }
        [Parameter] public EventCallback<object> Focus { get; set; }
        [Parameter] public EventCallback<object> Blur { get; set; }
        [Parameter] public EventCallback<object> Created { get; set; }

        protected override void OnParametersSet() => Host?.Attach(this);
    }
}
