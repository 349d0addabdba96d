// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Callbacks of a multi-select.</summary>
    public class MultiSelectEvents<TValue, TItem> : ComponentBase
    {
        [CascadingParameter] private IDropDownHost Host { get; set; }
        [Parameter] public EventCallback<MultiSelectChangeEventArgs<TValue>> ValueChange { get; set; }
        [Parameter] public EventCallback<PopupEventArgs> Opened { get; set; }

        protected override void OnParametersSet() => Host?.Attach(this);
    }
}
