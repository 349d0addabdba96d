// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>Side of a drop-down button's icon.</summary>
    public enum SplitButtonIconPosition { Left, Top }
}
