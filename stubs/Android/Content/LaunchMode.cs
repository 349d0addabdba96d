// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Content.PM
{
    /// <summary>
    /// How a new start of an activity is handled; SingleTop hands it to the running instance.
    /// </summary>
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1
    }
}
