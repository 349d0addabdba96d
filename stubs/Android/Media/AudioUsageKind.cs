// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Media
{
    /// <summary>
    /// What a sound is played for.
    /// </summary>
    public enum AudioUsageKind
    {
        Unknown = 0,
        Notification = 5
    }
}
