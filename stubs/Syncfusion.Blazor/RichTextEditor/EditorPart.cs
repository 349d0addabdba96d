// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>A settings child of the editor: hands itself to the editor.</summary>
    public abstract class EditorPart : ComponentBase
    {
        [CascadingParameter] protected SfRichTextEditor Editor { get; set; }

        protected override void OnParametersSet() => Editor?.Attach(this);
    }
}
