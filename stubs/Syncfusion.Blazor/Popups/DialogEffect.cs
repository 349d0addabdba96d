// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>Dialog open/close animations.</summary>
    public enum DialogEffect { None, Fade, Zoom, SlideTop, SlideRight, SlideBottom }
}
