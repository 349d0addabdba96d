// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>Whether the editor opens in place (Inline) or in a pop-up.</summary>
    public enum RenderMode { Inline, Popup }
}
