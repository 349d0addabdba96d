// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Sent after the pop-up list closed.</summary>
    public class ClosedEventArgs
    {
    }
}
