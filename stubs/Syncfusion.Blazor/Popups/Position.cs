// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>Where a tooltip stands against its target.</summary>
    public enum Position { TopCenter, TopLeft, BottomCenter }
}
