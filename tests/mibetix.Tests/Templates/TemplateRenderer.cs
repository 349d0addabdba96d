using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;

namespace mibetix.Tests.Templates
{
    /// <summary>
    /// Renders a template component to HTML with the framework's HtmlRenderer, as the emailers do to build a body,
    /// with the services the templates inject.
    /// </summary>
    public static class TemplateRenderer
    {
        public static async Task<string> Render<T>(Dictionary<string, object> parameters) where T : IComponent
        {
            var services = new ServiceCollection();
            services.AddLogging();
            var http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1/") };
            services.AddSingleton(http);
            services.AddSingleton(new HttpService(http, null, null, null, null));
            services.AddSingleton<IJSRuntime, NoScriptRuntime>();
            await using var provider = services.BuildServiceProvider();
            await using var renderer = new HtmlRenderer(provider, provider.GetRequiredService<ILoggerFactory>());
            return await renderer.Dispatcher.InvokeAsync(async () =>
                (await renderer.RenderComponentAsync<T>(ParameterView.FromDictionary(parameters))).ToHtmlString());
        }

        /// <summary>A static render runs no script; any call to one fails the test.</summary>
        private class NoScriptRuntime : IJSRuntime
        {
            public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args) =>
                throw new InvalidOperationException("A static render called script: " + identifier);

            public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args) =>
                throw new InvalidOperationException("A static render called script: " + identifier);
        }
    }
}
