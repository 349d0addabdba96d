// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>Sent after a dialog closed.</summary>
    public class CloseEventArgs
    {
        public bool IsInteracted { get; set; }
    }
}
