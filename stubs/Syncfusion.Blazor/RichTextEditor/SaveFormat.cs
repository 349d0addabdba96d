// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>How inserted images are kept.</summary>
    public enum SaveFormat { Blob, Base64 }
}
