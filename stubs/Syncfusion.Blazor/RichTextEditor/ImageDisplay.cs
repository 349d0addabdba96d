// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>How inserted images flow with the text.</summary>
    public enum ImageDisplay { Inline, Break }
}
