using System;
using System.Linq;
using System.Net.Http;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;

namespace mibetix.Tests.Purchasing
{
    /// <summary>
    /// A test host for the purchasing (019) and inventory (016) pages: the services they inject, with the back end
    /// played by the test's own routes (CrmFakeApi).
    /// </summary>
    public abstract class PurchasingTestContext : BunitContext
    {
        protected readonly CrmFakeApi Api = new CrmFakeApi();

        protected PurchasingTestContext()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddSingleton(new HttpClient(Api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            Services.AddScoped<PermissionsMethodsClient>();
        }

        /// <summary>Clicks the button whose text is the given label.</summary>
        protected static void ClickButton<T>(IRenderedComponent<T> cut, string label) where T : Microsoft.AspNetCore.Components.IComponent =>
            cut.FindAll("button").First(b => b.TextContent.Trim() == label).Click();
    }
}
