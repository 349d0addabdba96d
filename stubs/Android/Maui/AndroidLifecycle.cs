// Stand-in for Microsoft.Maui's Android-side types (not served for net10.0 here): written from this project's callers.
using Android.App;
using Android.OS;

namespace Microsoft.Maui.LifecycleEvents
{
    /// <summary>
    /// The Android lifecycle hooks an app can register.
    /// </summary>
    public static class AndroidLifecycle
    {
        /// <summary>
        /// Runs when an activity is created, with the state it saved before, if any.
        /// </summary>
        public delegate void OnCreate(Activity activity, Bundle savedInstanceState);
    }
}
