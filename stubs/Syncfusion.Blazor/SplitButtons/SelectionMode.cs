// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.SplitButtons
{
    /// <summary>Whether a button group keeps one or several buttons selected.</summary>
    public enum SelectionMode { Single, Multiple }
}
