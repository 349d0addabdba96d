/*
 * Checks that the stock picker searches for text handed to it as a speech result and lists only
 * the matches. A fake HTTP handler stands in for the back end. It answers the start-up lookups
 * with fixed replies, records each stock search body, and filters three fixed item names by the
 * searched text. The test wires that handler into the services the picker injects, feeds it
 * "copper", and then compares the listed names and the one recorded request.
 */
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
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>
    /// The item search of the stock picker that the estimate and bundle lines use.
    /// </summary>
    public class StockSearchTests : BunitContext
    {
        /// <summary>Answers the stock search with the items whose name holds the searched text.</summary>
        class StockApi : HttpMessageHandler
        {
            /// <summary>
            /// Bodies of every /SimpleStocksSearchMini request, in arrival order.
            /// </summary>
            public readonly List<string> Searches = new();
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The token check wants a number, the company and country lookups a record, the enterprise check a flag;
                // the filter lists of the picker and its browse dialog come back empty.
                string path = request.RequestUri.AbsolutePath;
                string reply = path switch
                {
                    "/testToken" => "1",
                    "/GetCompanyCountry" or "/GetAllCompany" => "{\"CountryID\":3}",
                    "/GetIsEnterprise" => "false",
                    "/GetCatalog" => "catalog",
                    _ => "[]"
                };
                // The stock search replaces the default empty list with the names that contain
                // searchText, ignoring case.
                if (request.RequestUri.AbsolutePath == "/SimpleStocksSearchMini")
                {
                    string body = await request.Content.ReadAsStringAsync(cancellationToken);
                    Searches.Add(body);
                    var names = new[] { "Copper pipe", "Copper elbow", "PVC pipe" };
                    string text = System.Text.Json.JsonDocument.Parse(body).RootElement.GetProperty("searchText").GetString();
                    // StockID is the name's 1-based position, so "copper" gives Copper pipe as 1
                    // and Copper elbow as 2, and drops PVC pipe.
                    reply = "[" + string.Join(",", names.Select((n, i) => (n, i)).Where(x => x.n.Contains(text, StringComparison.OrdinalIgnoreCase))
                        .Select(x => $"{{\"StockID\":{x.i + 1},\"Name\":\"{x.n}\"}}")) + "]";
                }
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        [Fact]
        public void Dictated_text_is_searched_and_listed()
        {
            // Loose mode answers JS calls the test has not set up with defaults instead of
            // failing.
            JSInterop.Mode = JSRuntimeMode.Loose;
            var api = new StockApi();
            // The base address lets relative request paths reach the fake handler.
            Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            var cut = Render<StockDropDownListField>();

            // Not awaited; WaitForAssertion below retries until the search reply has been
            // rendered.
            cut.InvokeAsync(() => cut.Instance.getResultFromSpeech("copper"));

            cut.WaitForAssertion(() => Assert.Equal(new[] { "Copper pipe", "Copper elbow" }, cut.Instance.DataSourceObs.Select(s => s.Name)));
            // Single fails if the speech result caused no search or more than one.
            Assert.Contains("\"searchText\":\"copper\"", api.Searches.Single());
        }
    }
}
