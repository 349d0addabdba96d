// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>An entry of the image quick toolbar.</summary>
    public class ImageToolbarItemModel
    {
        public ImageToolbarCommand Command { get; set; }
    }
}
