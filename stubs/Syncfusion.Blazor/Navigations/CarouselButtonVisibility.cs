// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>Whether the carousel's previous/next buttons show.</summary>
    public enum CarouselButtonVisibility
    {
        Visible,
        Hidden,
        VisibleOnHover
    }
}
