// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>The commands of the quick toolbar shown on a link.</summary>
    public enum LinkToolbarCommand { Open, Edit, UnLink }
}
