// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>A custom toolbar item: the toolbar entry with this Name shows Template.</summary>
    public class RichTextEditorCustomToolbarItem : EditorPart
    {
        [Parameter] public string Name { get; set; }
        [Parameter] public RenderFragment Template { get; set; }
    }
}
