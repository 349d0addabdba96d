// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>Direction a menu's items run in.</summary>
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
