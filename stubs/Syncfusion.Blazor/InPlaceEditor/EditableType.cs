// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>What opens the editor.</summary>
    public enum EditableType { Click, DblClick }
}
