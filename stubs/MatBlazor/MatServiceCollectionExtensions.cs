// Stand-in for the MatBlazor library (not served here): written from this project's callers.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace MatBlazor
{
    public static class MatServiceCollectionExtensions
    {
        /// <summary>Registers the theme that components use where no MatThemeProvider surrounds them
        /// (no colours set: the browser's own).</summary>
        public static IServiceCollection AddMatBlazor(this IServiceCollection services)
        {
            services.TryAddSingleton(new MatTheme());
            return services;
        }
    }
}
