// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>An accordion item is about to close; Cancel keeps it open.</summary>
    public class CollapseEventArgs
    {
        public AccordionItem Item { get; set; }
        public int Index { get; set; }
        public bool Cancel { get; set; }
    }
}
