// Stand-in for Microsoft.AspNetCore.Components.WebView.Maui (not served here): written from this project's callers.
using System;
using System.Collections.Generic;

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
    /// <summary>
    /// A component the web view shows: its type, the CSS selector of the host page element it renders
    /// into, and the parameters it gets.
    /// </summary>
    public class RootComponent
    {
        public string Selector { get; set; }
        public Type ComponentType { get; set; }
        public IDictionary<string, object> Parameters { get; set; }
    }
}
