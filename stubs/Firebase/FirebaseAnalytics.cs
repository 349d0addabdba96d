// Stand-in for Firebase (not served here): written from this project's callers.
using System;
using System.Diagnostics;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    /// <summary>
    /// Records the app's analytics events. With no analytics service reachable here, each event with
    /// its parameters is written to the trace listeners.
    /// </summary>
    public class FirebaseAnalytics
    {
        private static readonly Lazy<FirebaseAnalytics> instance = new Lazy<FirebaseAnalytics>(() => new FirebaseAnalytics());

        private FirebaseAnalytics()
        {
        }

        /// <summary>
        /// The app's one analytics recorder, whatever context asks for it.
        /// </summary>
        public static FirebaseAnalytics GetInstance(Context context)
        {
            return instance.Value;
        }

        /// <summary>
        /// Records the event under its name with the bundle's values.
        /// </summary>
        public void LogEvent(string name, Bundle parameters)
        {
            var values = parameters == null
                ? string.Empty
                : string.Join(", ", parameters.KeySet().Select(key => key + "=" + parameters.GetString(key)));
            Trace.WriteLine("analytics event " + name + " (" + values + ")", "Firebase.Analytics");
        }
    }
}
