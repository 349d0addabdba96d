// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>How a drop-down draws its items, a header above them, and an empty list.</summary>
    public abstract class TemplatesBase<TItem> : ComponentBase
    {
        [CascadingParameter] private IDropDownHost Host { get; set; }
        [Parameter] public RenderFragment<TItem> ItemTemplate { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment NoRecordsTemplate { get; set; }

        protected override void OnParametersSet() => Host?.Attach(this);
    }
}
