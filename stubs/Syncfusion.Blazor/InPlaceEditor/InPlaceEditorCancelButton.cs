// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>Style of the Cancel button.</summary>
    public class InPlaceEditorCancelButton : InPlacePart
    {
        [Parameter] public string CssClass { get; set; }
    }
}
