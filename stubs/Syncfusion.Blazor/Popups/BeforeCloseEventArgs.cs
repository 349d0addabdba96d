// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>Sent before a dialog closes; Cancel keeps it open.</summary>
    public class BeforeCloseEventArgs
    {
        public bool Cancel { get; set; }
        public bool IsInteracted { get; set; }
    }
}
