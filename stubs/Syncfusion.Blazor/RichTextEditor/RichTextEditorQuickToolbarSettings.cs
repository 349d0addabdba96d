// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>The quick toolbars for images and links.</summary>
    public class RichTextEditorQuickToolbarSettings : EditorPart
    {
        [Parameter] public bool Enable { get; set; } = true;
        [Parameter] public List<ImageToolbarItemModel> Image { get; set; }
        [Parameter] public List<LinkToolbarItemModel> Link { get; set; }
    }
}
