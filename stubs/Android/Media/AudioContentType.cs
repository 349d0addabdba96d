// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Media
{
    /// <summary>
    /// What kind of sound is played.
    /// </summary>
    public enum AudioContentType
    {
        Unknown = 0,
        Sonification = 4
    }
}
