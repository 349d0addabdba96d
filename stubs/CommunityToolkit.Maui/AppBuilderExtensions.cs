// Stand-in for CommunityToolkit.Maui (not served here): written from this project's callers.
using CommunityToolkit.Maui.Media;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
    /// <summary>
    /// builder.UseMauiCommunityToolkit(): adds the toolkit's services to the app.
    /// </summary>
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder)
        {
            builder.Services.AddSingleton<ISpeechToText>(SpeechToText.Default);
            return builder;
        }
    }
}
