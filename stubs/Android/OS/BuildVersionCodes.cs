// Stand-in for Android (not served here): written from this project's callers.
namespace Android.OS
{
    /// <summary>
    /// Platform API levels; O (26) is the first with notification channels.
    /// </summary>
    public enum BuildVersionCodes
    {
        O = 26
    }
}
