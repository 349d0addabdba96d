// Stand-in for Microsoft.Maui's Android-side types (not served for net10.0 here): written from this project's callers.
using System;
using Android.App;
using Android.Runtime;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui
{
    /// <summary>
    /// The application object of a MAUI app: when the app starts it builds the MauiApp and keeps its services.
    /// </summary>
    public abstract class MauiApplication : Application
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        /// <summary>
        /// The running MAUI application, once it has started.
        /// </summary>
        public static MauiApplication Current { get; private set; }

        /// <summary>
        /// The services of the built MauiApp.
        /// </summary>
        public IServiceProvider Services { get; private set; }

        public override void OnCreate()
        {
            base.OnCreate();
            Current = this;
            Services = CreateMauiApp().Services;
        }

        protected abstract MauiApp CreateMauiApp();
    }
}
