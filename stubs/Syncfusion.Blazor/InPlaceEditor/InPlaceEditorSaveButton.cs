// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>Style of the Save button, and a callback after saving.</summary>
    public class InPlaceEditorSaveButton : InPlacePart
    {
        [Parameter] public string CssClass { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
    }
}
