// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Views
{
    /// <summary>
    /// A press or release of a device key.
    /// </summary>
    public class KeyEvent
    {
        public KeyEvent(Keycode keyCode)
        {
            KeyCode = keyCode;
        }

        public Keycode KeyCode { get; }
    }
}
