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
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>The estimate's work description dialog (AlertDialogEx) asking the AI to extend the text.</summary>
    public class AiDialogTests : BunitContext
    {
        class Api : HttpMessageHandler
        {
            public readonly List<string> Sent = new();
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string path = request.RequestUri.AbsolutePath;
                if (request.Content != null) { Sent.Add(path + " " + await request.Content.ReadAsStringAsync(cancellationToken)); }
                string reply = path switch { "/testToken" => "1", "/GetAISuggestedWorkDescriptionPara" => "{\"desc\":\"\"}", _ => null };
                return reply == null ? new HttpResponseMessage(HttpStatusCode.NotFound)
                    : new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        private readonly Api api = new Api();

        public AiDialogTests()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") });
            Services.AddBlazoredLocalStorage();
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            Services.AddSingleton(new TokenProvider());
            Services.AddScoped<HttpService>();
        }

        [Fact]
        public void An_empty_suggestion_keeps_the_typed_description()
        {
            string returned = null;
            var cut = Render<AlertDialogEx>(p => p.Add(c => c.dialogClosed, (Action<bool, string>)((ok, text) => returned = text)));
            cut.InvokeAsync(() => cut.Instance.openDialog("", "", "Replace the kitchen tap"));
            cut.WaitForAssertion(() => Assert.Contains("Extend Text Automatically", cut.Markup));
            cut.FindAll("button").First(b => b.TextContent.Contains("Extend Text Automatically")).Click();
            cut.WaitForAssertion(() => Assert.Contains(api.Sent, s => s.StartsWith("/GetAISuggestedWorkDescriptionPara") && s.Contains("Replace the kitchen tap")));

            cut.FindAll("button").First(b => b.TextContent.Trim() == "Continue").Click();
            cut.WaitForAssertion(() => Assert.Equal("Replace the kitchen tap", returned));
            Assert.DoesNotContain(cut.FindAll("button"), b => b.TextContent.Trim() == "Reset");
        }
    }
}
