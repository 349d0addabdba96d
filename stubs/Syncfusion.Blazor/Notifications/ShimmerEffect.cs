// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Notifications
{
    /// <summary>Skeleton shimmer animations.</summary>
    public enum ShimmerEffect { Wave, Fade }
}
