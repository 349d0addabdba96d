// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Lists
{
    /// <summary>How a list view draws each item (Template) and its header (HeaderTemplate).</summary>
    public class ListViewTemplates<TValue> : ComponentBase
    {
        [CascadingParameter] public IListView Parent { get; set; }
        [Parameter] public RenderFragment<TValue> Template { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }

        protected override void OnParametersSet() => Parent?.SetPart(this);
    }
}
