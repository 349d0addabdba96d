// Stand-in for Microsoft.AspNetCore.Components.WebView.Maui (not served here): written from this project's callers.
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
    /// <summary>
    /// services.AddMauiBlazorWebView(): the services that render the web view's components. The stand-in
    /// renders them over Blazor Server, so these are the Razor component and interactive server services.
    /// </summary>
    public static class BlazorWebViewServiceCollectionExtensions
    {
        public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services)
        {
            services.AddRazorComponents().AddInteractiveServerComponents();
            return services;
        }
    }
}
