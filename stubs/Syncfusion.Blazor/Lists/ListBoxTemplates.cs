// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>How a list box draws each item (ItemTemplate) and an empty list (NoRecordsTemplate).</summary>
    public class ListBoxTemplates<TItem> : ComponentBase
    {
        [CascadingParameter] public IListBox Parent { get; set; }
        [Parameter] public RenderFragment<TItem> ItemTemplate { get; set; }
        [Parameter] public RenderFragment NoRecordsTemplate { get; set; }

        protected override void OnParametersSet() => Parent?.SetPart(this);
    }
}
