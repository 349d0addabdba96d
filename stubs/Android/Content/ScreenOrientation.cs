// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Content.PM
{
    /// <summary>
    /// The orientation an activity keeps.
    /// </summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }
}
