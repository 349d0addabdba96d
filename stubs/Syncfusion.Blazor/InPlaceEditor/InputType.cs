// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>The kind of value edited.</summary>
    public enum InputType { Text, Numeric }
}
