/*
 * Renders the estimate line editor with bUnit over a fake HTTP layer. It checks that a line shows
 * its description and that pressing its up arrow reports which category and line to move. Every
 * service the component injects is registered in the test body before rendering. The HTTP client
 * is built on a local handler that answers every request itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using MatBlazor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>
    /// The estimate line editor: a line shows its description and, while it is being reordered,
    /// the arrows that move it within its category.
    /// </summary>
    public class PartEditTests : BunitContext
    {
        /// <summary>
        /// Stands in for the server: every request gets a 200 reply with a JSON body, so the
        /// component's injected HTTP services never reach a network.
        /// </summary>
        class EmptyApi : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // /testToken is answered with 1; any other path gets an empty JSON object.
                string reply = request.RequestUri.AbsolutePath == "/testToken" ? "1" : "{}";
                // The content is labelled application/json in UTF-8.
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") });
            }
        }

        [Fact]
        public void A_line_shows_its_description_and_moves_up_in_its_category()
        {
            // Loose mode lets JavaScript interop calls the test has not set up return defaults
            // instead of failing the render.
            JSInterop.Mode = JSRuntimeMode.Loose;
            // The base address only gives relative request paths a host; EmptyApi answers whatever
            // path arrives.
            Services.AddSingleton(new HttpClient(new EmptyApi()) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
            Services.AddScoped<PermissionsMethodsClient>();
            Services.AddMatBlazor();
            // reOrd is set so the line is drawn in its reorder state, where the up arrow clicked
            // below is present.
            var line = new QuickEstimateItemSelection { TQuoteItemsEditId = 41, Description = "Copper pipe 15mm", reOrd = true, isEdit = false };
            // The category's grid holds only this line. The expected callback below is built from
            // OrderCatID 9 and the line's TQuoteItemsEditId 41.
            var category = new Orders_Items_Cats { OrderCatID = 9, QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection> { line } };
            (long? cat, long id)? moved = null;

            // The startup lambda is cast to the exact delegate type so it fits the parameter. It
            // records the category id and line id it is given in moved.
            var cut = Render<PartEdit>(p => p
                .Add(c => c.quoteitemdataValue, line)
                .Add(c => c.ordercat, category)
                .Add(c => c.startup, (Action<MouseEventArgs, long?, long>)((e, c, i) => moved = (c, i))));

            Assert.Contains("Copper pipe 15mm", cut.Markup);
            // The arrow is fired with a mouse-down event rather than a click.
            cut.Find("i.fa-angle-up").MouseDown();
            // The callback must carry (OrderCatID, TQuoteItemsEditId), here (9, 41). If it was
            // never called, moved.Value throws and the test fails.
            Assert.Equal((9L, 41L), moved.Value);
        }
    }
}
