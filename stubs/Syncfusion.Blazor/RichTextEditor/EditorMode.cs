// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>Whether the editor holds HTML or Markdown.</summary>
    public enum EditorMode { HTML, Markdown }
}
