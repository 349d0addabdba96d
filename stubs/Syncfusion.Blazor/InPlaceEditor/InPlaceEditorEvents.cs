// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>Callbacks of the in-place editor.</summary>
    public class InPlaceEditorEvents<TValue> : InPlacePart
    {
        [Parameter] public EventCallback<EndEditEventArgs> EndEdit { get; set; }
    }
}
