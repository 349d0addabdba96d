// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Buttons
{
    /// <summary>Corner shape (the progress bar takes it).</summary>
    public enum CornerType { Auto, Square, Round }
}
