// Stand-in for Microsoft.AspNetCore.Components.WebView.Maui (not served here): written from this project's callers.
using Microsoft.Maui.Controls;

// XAML pages name BlazorWebView and RootComponent in the MAUI namespace, as they do the MAUI controls.
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui", "Microsoft.AspNetCore.Components.WebView.Maui")]
