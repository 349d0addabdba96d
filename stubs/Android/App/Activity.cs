// Stand-in for Android (not served here): written from this project's callers.
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// One screen of the app. The platform calls its hooks as the screen is created, resumed or handed a new intent.
    /// </summary>
    public class Activity : Context
    {
        /// <summary>
        /// The intent that started this activity.
        /// </summary>
        public Intent Intent { get; set; }

        /// <summary>
        /// Hands a key event to the screen. No view here takes key events, so none is consumed.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            return false;
        }

        /// <summary>
        /// The activity is being created, with the state it saved before, if any.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            // The platform's own part: nothing to restore in this stand-in.
        }

        /// <summary>
        /// A running SingleTop activity is started again with a new intent; Intent keeps the first one.
        /// </summary>
        protected virtual void OnNewIntent(Intent intent)
        {
            // The platform's own part: the intent is handed to the override, Intent stays as it was.
        }

        /// <summary>
        /// The activity comes to the front.
        /// </summary>
        protected virtual void OnResume()
        {
            // The platform's own part: nothing to resume in this stand-in.
        }
    }
}
