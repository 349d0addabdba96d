// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>How a sub-menu appears.</summary>
    public enum MenuEffect
    {
        None,
        FadeIn,
        SlideDown,
        ZoomIn
    }
}
