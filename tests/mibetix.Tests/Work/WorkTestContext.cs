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

namespace mibetix.Tests.Work
{
    /// <summary>
    /// A test host for the job pages of part 022: the services they inject, with the back end played by the test's
    /// own routes (CrmFakeApi).
    /// </summary>
    public abstract class WorkTestContext : BunitContext
    {
        protected readonly CrmFakeApi Api = new CrmFakeApi();

        protected WorkTestContext()
        {
            // The signed-in session the job entities read while they are sent (the company, its fixed-price switch and its
            // plan), as the app keeps it; set for each test, as other test contexts clear it when they are disposed
            // (UsersModsContext sets CompanyID to null), which made JobsDeletes and JobsStatus time out after them.
            mibetix.shared.Helpers.AppContext3.Configure(true);
            mibetix.shared.Helpers.AppContext3.Current["CompanyID"] = System.Text.Encoding.UTF8.GetBytes("1");
            mibetix.shared.Helpers.AppContext3.Current["EnableFPriceForCustomer"] = System.Text.Encoding.UTF8.GetBytes("False");
            mibetix.shared.Helpers.AppContext3.Current["IsFreemium"] = System.Text.Encoding.UTF8.GetBytes("False");
            mibetix.shared.Helpers.AppContext3.isBlazor = true;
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
