// Stand-in for Microsoft.Maui's Android-side types (not served for net10.0 here): written from this project's callers.
namespace Microsoft.Maui.LifecycleEvents
{
    /// <summary>
    /// android.OnCreate((activity, bundle) => ...): a hook run when an activity is created.
    /// </summary>
    public static class AndroidLifecycleBuilderExtensions
    {
        public static IAndroidLifecycleBuilder OnCreate(this IAndroidLifecycleBuilder builder, AndroidLifecycle.OnCreate hook)
        {
            builder.AddEvent(nameof(AndroidLifecycle.OnCreate), hook);
            return builder;
        }
    }
}
