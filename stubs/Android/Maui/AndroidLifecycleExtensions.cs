// Stand-in for Microsoft.Maui's Android-side types (not served for net10.0 here): written from this project's callers.
using System;

namespace Microsoft.Maui.LifecycleEvents
{
    /// <summary>
    /// events.AddAndroid(android => ...): the Android hooks, registered in the app's lifecycle events.
    /// </summary>
    public static class AndroidLifecycleExtensions
    {
        public static ILifecycleBuilder AddAndroid(this ILifecycleBuilder builder, Action<IAndroidLifecycleBuilder> configure)
        {
            configure?.Invoke(new AndroidLifecycleBuilder(builder));
            return builder;
        }

        private sealed class AndroidLifecycleBuilder : IAndroidLifecycleBuilder
        {
            private readonly ILifecycleBuilder builder;

            public AndroidLifecycleBuilder(ILifecycleBuilder builder)
            {
                this.builder = builder;
            }

            public void AddEvent<TDelegate>(string eventName, TDelegate action)
                where TDelegate : Delegate
            {
                builder.AddEvent(eventName, action);
            }
        }
    }
}
