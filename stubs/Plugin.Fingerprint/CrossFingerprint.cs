// Stand-in for Plugin.Fingerprint (not served here): written from this project's callers.
using System;
using Android.App;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    /// <summary>
    /// The device's fingerprint check, and the activity it shows its prompt in.
    /// </summary>
    public static class CrossFingerprint
    {
        private static readonly DeviceFingerprint device = new DeviceFingerprint();

        public static IFingerprint Current => device;

        /// <summary>
        /// Tells the check how to find the activity to show its prompt in.
        /// </summary>
        public static void SetCurrentActivityResolver(Func<Activity> resolver)
        {
            device.ActivityResolver = resolver;
        }
    }
}
