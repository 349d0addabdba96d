// Stand-in for Microsoft.AspNetCore.Components.WebView.Maui (not served here): written from this project's callers.
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
    /// <summary>
    /// A view that shows the host page and renders its root components into it. Here the page and its
    /// components are served to a browser over Blazor Server (see AddMauiBlazorWebView).
    /// </summary>
    public class BlazorWebView : View
    {
        /// <summary>
        /// The path of the host page, relative to the app's web root (wwwroot/index.html).
        /// </summary>
        public string HostPage { get; set; }

        /// <summary>
        /// The components rendered into the host page.
        /// </summary>
        public ObservableCollection<RootComponent> RootComponents { get; } = new ObservableCollection<RootComponent>();
    }
}
