using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using AngleSharp.Dom;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>The customer picker's search dialog (CustomerSearchDialog), as the customer field opens it.</summary>
    public class CustomerSearchTests : BunitContext
    {
        class Api : HttpMessageHandler
        {
            public readonly List<(string Path, string Body)> Sent = new();
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string path = request.RequestUri.AbsolutePath;
                if (request.Content != null) { Sent.Add((path, await request.Content.ReadAsStringAsync(cancellationToken))); }
                string reply = path switch
                {
                    "/testToken" => "1",
                    "/GetCompanyCountry" => "{}",
                    "/GetIsEnterprise" => "false",
                    "/GetCatalog" => "\"c1\"",
                    "/SimpleCustomerSearchMini" => "[{\"CustomerID\":3,\"CustomerName\":\"Acme Heating\",\"Phone\":\"01234 333444\"}]",
                    _ => null,
                };
                return reply == null ? new HttpResponseMessage(HttpStatusCode.NotFound)
                    : new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        private readonly Api api = new Api();

        public CustomerSearchTests()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
        }

        [Fact]
        public void The_typed_text_is_searched_and_the_picked_customer_handed_back()
        {
            MiniCustomer picked = null;
            var cut = Render<CustomerSearchDialog>(p => p
                .Add(c => c.pickCust, (Action<MiniCustomer>)(c => picked = c))
                .Add(c => c.dialogClosed, (Action<bool>)(b => { })));
            cut.InvokeAsync(() => cut.Instance.openDialog("acme"));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".fa-search")));
            cut.Find(".fa-search").ParentElement.Click();

            cut.WaitForAssertion(() => Assert.Contains("Acme Heating", cut.Markup));
            Assert.Contains("\"searchText\":\"acme\"", api.Sent.Single(s => s.Path == "/SimpleCustomerSearchMini").Body);
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Select").Click();
            cut.WaitForAssertion(() => Assert.Equal(3, picked?.CustomerID));
        }
    }
}
