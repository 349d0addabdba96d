// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>One entry of a drop-down button's menu.</summary>
    public class DropDownMenuItem
    {
        public string Text { get; set; }
        public string IconCss { get; set; }
        public string Id { get; set; }
    }
}
