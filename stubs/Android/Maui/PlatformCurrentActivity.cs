// Stand-in for Microsoft.Maui's Android-side types (not served for net10.0 here): written from this project's callers.
using Android.App;

namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>
    /// Platform.CurrentActivity: the activity that was created last, null before any is.
    /// </summary>
    public static class PlatformCurrentActivity
    {
        internal static Activity Current;

        extension(Platform)
        {
            public static Activity CurrentActivity => Current;
        }
    }
}
