// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>Where a progress button's spinner stands against its text.</summary>
    public enum SpinPosition { Left, Right, Center }
}
