// Stand-in for Android (not served here): written from this project's callers.
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// A request to start an activity, with its action, categories and extra values.
    /// </summary>
    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        /// <summary>
        /// The extra values the sender put in, or null when it put none.
        /// </summary>
        public Bundle Extras { get; set; }
    }
}
