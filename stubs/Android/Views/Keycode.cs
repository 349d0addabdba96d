// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Views
{
    /// <summary>
    /// Key codes of the device keys.
    /// </summary>
    public enum Keycode
    {
        Unknown = 0,
        Back = 4
    }
}
