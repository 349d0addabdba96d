// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>An entry of the link quick toolbar.</summary>
    public class LinkToolbarItemModel
    {
        public LinkToolbarCommand Command { get; set; }
    }
}
