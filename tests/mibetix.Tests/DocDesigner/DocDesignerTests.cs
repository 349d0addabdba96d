/*
 * Covers the document designer's JavaScript interop wrappers, its logo resize and page switches,
 * and the email send confirmation dialog. The interop tests set up bUnit module imports at the
 * designer's and the templates' script paths with fixed arguments. A wrapper that imports another
 * path or passes other arguments therefore finds no matching setup. The remaining tests call
 * component members directly, or render one dialog and read its callback.
 */
using System.Linq;
using System.Threading.Tasks;
using Bunit;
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
            // This setup matches only these exact five arguments, so the wrapper must pass them
            // through unchanged.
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
            // Only the prefix is compared, and it includes the filename segment, so the wrapper
            // must return the data URL with that segment intact.
            Assert.StartsWith("data:application/pdf;filename=generated.pdf;base64,", await js.generatePDFWebMAUI("quote", 0, 0, "letter", "Jobpdf-7"));
            Assert.Equal("<div id=\"email\">Hi</div>", await js.generateEmailHTML("email"));
        }

        [Fact]
        public void DesignPaneScalesALogoToThePrintWidth()
        {
            using var source = new Image<Rgba32>(2000, 1000);
            using var png = new System.IO.MemoryStream();
            source.SaveAsPng(png);
            // A 2000 by 1000 PNG resized to width 500 must come back 500 by 250, which keeps the
            // 2:1 ratio.
            using var resized = EstimatesDesignPane.ResizeImage2(png.ToArray(), 500);
            using var result = Image.Load(resized.ToArray());
            Assert.Equal(500, result.Width);
            Assert.Equal(250, result.Height);
        }

        [Fact]
        public void EmailSettingsAndContentCoverSwitchTheDesignersPage()
        {
            bool? email = null, content = null;
            // Each handler is called with empty change arguments and must pass true to its page
            // setter; a setter that is never called leaves its value null and the assertion fails.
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
            // The callback stores all four arguments as one tuple, so a single equality check
            // covers them.
            var dialog = ctx.Render<EstimatesConfirmEmailSend>(p => p.Add(x => x.dialogClosed, (a, b, c, d) => closed = (a, b, c, d)));
            await dialog.InvokeAsync(() => dialog.Instance.openDialog("old@example.com", true, false));
            // Changing the input replaces the address given to openDialog. The expected tuple
            // shows that the true and false given to openDialog come back as the last two values.
            dialog.Find("input").Change("buyer@example.com");
            dialog.FindAll("button").First(b => b.TextContent.Contains("Send")).Click();
            Assert.Equal((true, "buyer@example.com", true, false), closed);
        }
    }
}
