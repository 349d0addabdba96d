// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>An entry of the editor's toolbar: a command, or a custom item by Name.</summary>
    public class ToolbarItemModel
    {
        public ToolbarCommand Command { get; set; }
        public string Name { get; set; }
        public string TooltipText { get; set; }
    }
}
