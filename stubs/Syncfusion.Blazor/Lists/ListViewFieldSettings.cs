// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Lists
{
    /// <summary>Which fields of a list view's items give their Id and Text.</summary>
    public class ListViewFieldSettings<TValue> : ComponentBase
    {
        [CascadingParameter] public IListView Parent { get; set; }
        [Parameter] public string Id { get; set; }
        [Parameter] public string Text { get; set; }

        protected override void OnParametersSet() => Parent?.SetPart(this);
    }
}
