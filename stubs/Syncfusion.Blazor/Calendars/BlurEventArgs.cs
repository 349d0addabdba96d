// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.Calendars
{
    /// <summary>Sent when a picker loses the focus.</summary>
    public class BlurEventArgs
    {
    }
}
