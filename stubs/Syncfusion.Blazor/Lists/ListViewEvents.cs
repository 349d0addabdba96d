// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Lists
{
    /// <summary>The callbacks of a list view (callers set none; it only names the item type).</summary>
    public class ListViewEvents<TValue> : ComponentBase
    {
        [CascadingParameter] public IListView Parent { get; set; }

        protected override void OnParametersSet() => Parent?.SetPart(this);
    }
}
