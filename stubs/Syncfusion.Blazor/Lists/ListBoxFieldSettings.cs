// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Which fields of a list box's items give their Text, Value and group (GroupBy).</summary>
    public class ListBoxFieldSettings : ComponentBase
    {
        [CascadingParameter] public IListBox Parent { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string Value { get; set; }
        [Parameter] public string GroupBy { get; set; }

        protected override void OnParametersSet() => Parent?.SetFields(this);
    }
}
