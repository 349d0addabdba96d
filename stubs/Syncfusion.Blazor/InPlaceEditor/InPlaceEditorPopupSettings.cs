// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>Title, width and stickiness of the editor's pop-up.</summary>
    public class InPlaceEditorPopupSettings : InPlacePart
    {
        [Parameter] public string Title { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public bool IsSticky { get; set; }
    }
}
