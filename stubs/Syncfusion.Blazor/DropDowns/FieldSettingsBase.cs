// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Which properties of the data items give a drop-down its text and value (and list-box groups).</summary>
    public abstract class FieldSettingsBase : ComponentBase
    {
        [CascadingParameter] private IDropDownHost Host { get; set; }
        [Parameter] public string Text { get; set; }
        [Parameter] public string Value { get; set; }

        protected override void OnParametersSet() => Host?.Attach(this);
    }
}
