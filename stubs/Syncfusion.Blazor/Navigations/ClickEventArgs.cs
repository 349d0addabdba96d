// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A toolbar item was clicked; ItemData is the item.</summary>
    public class ClickEventArgs
    {
        public ToolbarItem ItemData { get; set; }
        public bool Cancel { get; set; }
    }
}
