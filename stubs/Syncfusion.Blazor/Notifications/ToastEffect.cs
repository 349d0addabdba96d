// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Notifications
{
    /// <summary>Toast show/hide animations.</summary>
    public enum ToastEffect { FadeIn, FadeOut }
}
