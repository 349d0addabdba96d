// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Syncfusion.Blazor
{
    public static class SyncfusionBlazor
    {
        /// <summary>Registers the components' shared options (one instance for the app).</summary>
        public static IServiceCollection AddSyncfusionBlazor(this IServiceCollection services, Action<GlobalOptions> configure = null)
        {
            var options = new GlobalOptions();
            configure?.Invoke(options);
            services.AddSingleton(options);
            return services;
        }
    }
}
