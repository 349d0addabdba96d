// Stand-in for Plugin.FirebasePushNotification (not served here): written from this project's callers.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Plugin.FirebasePushNotification
{
    /// <summary>
    /// Sets push notifications up on the device (icon, default channel, sound) and turns the intent of a
    /// tapped notification into an opened notification for the app.
    /// </summary>
    public static class FirebasePushNotificationManager
    {
        private static Context appContext;

        public static int IconResource { get; set; }
        public static string DefaultNotificationChannelId { get; set; }
        public static string DefaultNotificationChannelName { get; set; }
        public static Android.Net.Uri SoundUri { get; set; }

        /// <summary>
        /// Sets push notifications up with the settings given above. With no messaging service reachable
        /// from this machine no device token is issued, so registering only records that.
        /// </summary>
        public static void Initialize(Context context, bool resetToken, bool createDefaultChannel, bool autoRegister)
        {
            appContext = context?.ApplicationContext ?? context;
            if (createDefaultChannel)
            {
                System.Diagnostics.Trace.WriteLine("notification channel " + DefaultNotificationChannelId + " (" + DefaultNotificationChannelName + "), icon " + IconResource + ", sound " + SoundUri, "Plugin.FirebasePushNotification");
            }
            if (autoRegister || resetToken)
            {
                System.Diagnostics.Trace.WriteLine("no messaging service reachable for " + appContext?.PackageName + ": no device token", "Plugin.FirebasePushNotification");
            }
        }

        /// <summary>
        /// An activity was started by an intent: when it carries notification data, the app is told the
        /// notification was opened, and with keepUntilListened the news waits for the app to listen.
        /// </summary>
        public static void ProcessIntent(Activity activity, Intent intent, bool keepUntilListened)
        {
            var extras = intent?.Extras;
            if (extras == null)
            {
                return;
            }
            var data = new Dictionary<string, object>();
            foreach (var key in extras.KeySet())
            {
                data[key] = extras.GetString(key);
            }
            if (data.Count > 0)
            {
                CrossFirebasePushNotification.Hub.RaiseOpened(new FirebasePushNotificationResponseEventArgs(data), keepUntilListened);
            }
        }
    }
}
