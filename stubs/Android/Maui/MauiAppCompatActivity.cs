// Stand-in for Microsoft.Maui's Android-side types (not served for net10.0 here): written from this project's callers.
using Android.App;
using Android.OS;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.LifecycleEvents;

namespace Microsoft.Maui
{
    /// <summary>
    /// The activity that shows a MAUI app. When created it becomes the current activity and runs the
    /// OnCreate hooks that the app registered with ConfigureLifecycleEvents.
    /// </summary>
    public class MauiAppCompatActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            PlatformCurrentActivity.Current = this;

            var lifecycle = MauiApplication.Current?.Services?.GetService<ILifecycleEventService>();
            lifecycle?.InvokeEvents<AndroidLifecycle.OnCreate>(nameof(AndroidLifecycle.OnCreate), hook => hook(this, savedInstanceState));
        }
    }
}
