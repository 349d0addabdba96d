// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>Tooltip open/close animations.</summary>
    public enum Effect { None, FadeIn, FadeOut, SlideUp, SlideDown }
}
