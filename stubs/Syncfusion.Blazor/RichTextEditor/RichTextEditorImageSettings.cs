// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>How images are kept and shown.</summary>
    public class RichTextEditorImageSettings : EditorPart
    {
        [Parameter] public SaveFormat SaveFormat { get; set; } = SaveFormat.Blob;
        [Parameter] public ImageDisplay Display { get; set; } = ImageDisplay.Inline;
    }
}
