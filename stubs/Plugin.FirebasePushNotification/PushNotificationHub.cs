// Stand-in for Plugin.FirebasePushNotification (not served here): written from this project's callers.
using System;

namespace Plugin.FirebasePushNotification
{
    /// <summary>
    /// Hands opened notifications to the app. One that is opened before the app listens is kept, when its
    /// sender asked for that, and handed over as soon as a listener subscribes.
    /// </summary>
    internal sealed class PushNotificationHub : IFirebasePushNotification
    {
        private readonly object gate = new object();
        private EventHandler<FirebasePushNotificationResponseEventArgs> opened;
        private FirebasePushNotificationResponseEventArgs pending;

        public event EventHandler<FirebasePushNotificationResponseEventArgs> OnNotificationOpened
        {
            add
            {
                FirebasePushNotificationResponseEventArgs held;
                lock (gate)
                {
                    opened += value;
                    held = pending;
                    pending = null;
                }
                if (held != null)
                {
                    value?.Invoke(this, held);
                }
            }
            remove
            {
                lock (gate)
                {
                    opened -= value;
                }
            }
        }

        internal void RaiseOpened(FirebasePushNotificationResponseEventArgs response, bool keepUntilListened)
        {
            EventHandler<FirebasePushNotificationResponseEventArgs> handlers;
            lock (gate)
            {
                handlers = opened;
                if (handlers == null && keepUntilListened)
                {
                    pending = response;
                }
            }
            handlers?.Invoke(this, response);
        }
    }
}
