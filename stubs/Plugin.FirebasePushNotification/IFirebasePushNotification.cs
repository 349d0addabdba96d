// Stand-in for Plugin.FirebasePushNotification (not served here): written from this project's callers.
using System;

namespace Plugin.FirebasePushNotification
{
    /// <summary>
    /// The app's push notifications.
    /// </summary>
    public interface IFirebasePushNotification
    {
        /// <summary>
        /// Raised when the user opens a notification.
        /// </summary>
        event EventHandler<FirebasePushNotificationResponseEventArgs> OnNotificationOpened;
    }
}
