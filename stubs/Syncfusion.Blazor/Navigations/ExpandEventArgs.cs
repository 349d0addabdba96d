// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>An accordion item is about to open; Cancel keeps it closed.</summary>
    public class ExpandEventArgs
    {
        public AccordionItem Item { get; set; }
        public int Index { get; set; }
        public bool Cancel { get; set; }
    }
}
