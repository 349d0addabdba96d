// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>An accordion item was closed.</summary>
    public class CollapsedEventArgs
    {
        public AccordionItem Item { get; set; }
        public int Index { get; set; }
    }
}
