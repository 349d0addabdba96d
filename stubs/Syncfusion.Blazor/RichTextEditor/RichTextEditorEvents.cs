// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>Callbacks of the editor.</summary>
    public class RichTextEditorEvents : EditorPart
    {
        [Parameter] public EventCallback<ChangeEventArgs> ValueChange { get; set; }
        [Parameter] public EventCallback<object> Blur { get; set; }
    }
}
