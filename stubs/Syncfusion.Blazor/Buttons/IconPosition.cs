// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Where a button's icon stands beside its text.</summary>
    public enum IconPosition { Left, Right, Top, Bottom }
}
