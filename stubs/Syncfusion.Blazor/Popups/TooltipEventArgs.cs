// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>Sent by a tooltip around opening; Cancel stops it opening.</summary>
    public class TooltipEventArgs
    {
        public bool Cancel { get; set; }
        public string Type { get; set; }
    }
}
