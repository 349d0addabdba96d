// Stand-in for Android (not served here): written from this project's callers.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// The app's process-wide object, created before any activity.
    /// </summary>
    public class Application : Context
    {
        internal static Application Running;

        public Application(IntPtr handle, JniHandleOwnership ownership)
        {
            Handle = handle;
        }

        /// <summary>
        /// The handle of the platform object this one stands for.
        /// </summary>
        public IntPtr Handle { get; }

        /// <summary>
        /// The app starts: this becomes the running application that every context reaches.
        /// </summary>
        public virtual void OnCreate()
        {
            Running = this;
        }
    }
}
