using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using Xunit;

namespace mibetix.Tests.DocDesigner
{
    public class DocDesignerTests
    {
        [Fact]
        public async Task BrowserPdfComesFromTheDesignersModule()
        {
            using var ctx = new BunitContext();
            var module = ctx.JSInterop.SetupModule("./_content/mibetix.DocDesigner/PDFJsInterop.js");
            module.Setup<string>("generatePDF", "quote", 0, 0, "a4", "Quotepdf-42").SetResult("data:application/pdf;base64,JVBERi0=");
            var js = new PDFJsInterop(ctx.JSInterop.JSRuntime);
            Assert.Equal("data:application/pdf;base64,JVBERi0=", await js.generatePDF("quote", 0, 0, "a4", "Quotepdf-42"));
        }

        [Fact]
        public async Task MobilePdfAndEmailMarkupComeFromTheTemplatesModule()
        {
            using var ctx = new BunitContext();
            var module = ctx.JSInterop.SetupModule("./_content/mibetix.PDFQuoteTemplates/templateJsInterop.js");
            module.Setup<string>("generatePDFWebMAUI", "quote", 0, 0, "letter", "Jobpdf-7").SetResult("data:application/pdf;filename=generated.pdf;base64,JVBERi0=");
            module.Setup<string>("generateEmailHTML", "email").SetResult("<div id=\"email\">Hi</div>");
            var js = new PDFJsInteropMaui(ctx.JSInterop.JSRuntime);
            Assert.StartsWith("data:application/pdf;filename=generated.pdf;base64,", await js.generatePDFWebMAUI("quote", 0, 0, "letter", "Jobpdf-7"));
            Assert.Equal("<div id=\"email\">Hi</div>", await js.generateEmailHTML("email"));
        }

        [Fact]
        public void DesignPaneScalesALogoToThePrintWidth()
        {
            using var source = new Image<Rgba32>(2000, 1000);
            using var png = new System.IO.MemoryStream();
            source.SaveAsPng(png);
            using var resized = EstimatesDesignPane.ResizeImage2(png.ToArray(), 500);
            using var result = Image.Load(resized.ToArray());
            Assert.Equal(500, result.Width);
            Assert.Equal(250, result.Height);
        }

        [Fact]
        public void EmailSettingsAndContentCoverSwitchTheDesignersPage()
        {
            bool? email = null, content = null;
            new EstimatesEmailSettings { setEmailPage = b => email = b }.emChange(new Microsoft.AspNetCore.Components.ChangeEventArgs());
            new EstimatesContentCover { setContentPage = b => content = b }.conChange(new Microsoft.AspNetCore.Components.ChangeEventArgs());
            Assert.True(email);
            Assert.True(content);
        }

        [Fact]
        public async Task ConfirmEmailSendHandsBackTheEditedAddress()
        {
            using var ctx = new BunitContext();
            (bool send, string address, bool sign, bool draft) closed = default;
            var dialog = ctx.Render<EstimatesConfirmEmailSend>(p => p.Add(x => x.dialogClosed, (a, b, c, d) => closed = (a, b, c, d)));
            await dialog.InvokeAsync(() => dialog.Instance.openDialog("old@example.com", true, false));
            dialog.Find("input").Change("buyer@example.com");
            dialog.FindAll("button").First(b => b.TextContent.Contains("Send")).Click();
            Assert.Equal((true, "buyer@example.com", true, false), closed);
        }
    
        /// <summary>Answers the design pane's loads; an upload waits until its request is cancelled.</summary>
        class UploadApi : HttpMessageHandler
        {
            public readonly List<string> Deletes = new();
            public readonly TaskCompletionSource UploadStarted = new(TaskCreationOptions.RunContinuationsAsynchronously);
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string path = request.RequestUri.AbsolutePath, reply = "null";
                if (path == "/DeleteTemplateImages") { Deletes.Add(await request.Content.ReadAsStringAsync(cancellationToken)); reply = "true"; }
                if (path == "/UploadTemplateImageToStorageAPI") { UploadStarted.TrySetResult(); await Task.Delay(Timeout.Infinite, cancellationToken); }
                if (path == "/testToken") reply = "1";
                if (path == "/GetAllCompanyDetails") reply = "{\"SubscriptionStatus\":1}";
                if (path == "/createDefaultQuoteTemplate") reply = "{\"TemplateID\":5}";
                if (path == "/GetOrderStatusMini") reply = "[]";
                if (path == "/getPrisaToImage")
                {
                    using var logo = new Image<Rgba32>(4, 4);
                    using var png = new MemoryStream();
                    logo.SaveAsPng(png);
                    reply = "{\"byteData\":\"" + Convert.ToBase64String(png.ToArray()) + "\",\"ext\":\".png\"}";
                }
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        class PickedFile : IBrowserFile
        {
            public string Name => "desc.png";
            public DateTimeOffset LastModified => DateTimeOffset.Now;
            public long Size => 64;
            public string ContentType => "image/png";
            public Stream OpenReadStream(long maxAllowedSize = 512000, CancellationToken cancellationToken = default) => new MemoryStream(new byte[64]);
        }

        [Fact]
        public async Task ClosingTheLoadingDialogDuringAnUploadClearsTheSlotWithoutThrowing()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var api = new UploadApi();
            ctx.Services.AddSingleton(new HttpClient(api) { BaseAddress = new Uri("http://127.0.0.1/") });
            ctx.Services.AddBlazoredLocalStorage();
            ctx.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            ctx.Services.AddSingleton(new TokenProvider());
            ctx.Services.AddScoped<HttpService>();
            ctx.Services.AddScoped<PermissionsMethodsClient>();
            var pane = ctx.Render<EstimatesDesignPane>(p => p.Add(x => x.changeLogo, (Action<long>)(_ => { })).Add(x => x.changeDesc, (Action<long>)(_ => { })));
            pane.WaitForAssertion(() => Assert.Equal(5, pane.Instance.PageData.TemplateID), TimeSpan.FromSeconds(10));

            var upload = pane.InvokeAsync(() => pane.Instance.readFileFullInputFileDesc(new PickedFile()));
            await api.UploadStarted.Task.WaitAsync(TimeSpan.FromSeconds(10));
            await pane.InvokeAsync(() => pane.Instance.diagClosedLoad(true));

            Assert.True(await upload.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.Equal(2, api.Deletes.Count);
            Assert.All(api.Deletes, d => Assert.Contains("\"descriptionImage\"", d));
        }
    }
}
