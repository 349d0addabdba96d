// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>The toolbar: its Items (commands) and custom items.</summary>
    public class RichTextEditorToolbarSettings : EditorPart
    {
        [Parameter] public bool Enable { get; set; } = true;
        [Parameter] public List<ToolbarItemModel> Items { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) => b.AddContent(0, ChildContent);
    }
}
