// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>The editing control; it shows only while the editor is open.</summary>
    public class EditorComponent : InPlacePart
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (Editor == null || Editor.Editing) b.AddContent(0, ChildContent);
        }
    }
}
