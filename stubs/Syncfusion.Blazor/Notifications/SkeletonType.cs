// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Notifications
{
    /// <summary>Skeleton placeholder shapes.</summary>
    public enum SkeletonType { Text, Circle, Rectangle }
}
