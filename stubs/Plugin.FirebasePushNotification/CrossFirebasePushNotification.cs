// Stand-in for Plugin.FirebasePushNotification (not served here): written from this project's callers.
namespace Plugin.FirebasePushNotification
{
    /// <summary>
    /// The app's push notifications.
    /// </summary>
    public static class CrossFirebasePushNotification
    {
        internal static readonly PushNotificationHub Hub = new PushNotificationHub();

        public static IFirebasePushNotification Current => Hub;
    }
}
