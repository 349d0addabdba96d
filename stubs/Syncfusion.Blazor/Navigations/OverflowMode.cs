// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>What the tab header bar does when its headers do not fit.</summary>
    public enum OverflowMode
    {
        Scrollable,
        Popup
    }
}
