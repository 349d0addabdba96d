/*
 * Fills the cover page of a quote, invoice or job PDF from the template settings shared in tps. A
 * parent calls setOrder, setInvoice or setJob to supply the document. Each records it in tps and
 * reapplies the title font through a TemplateJsInterop built on that call. The other setters store
 * logo, paper, company and salesperson values, and some of them queue a rerender. changeCover
 * fetches the frontpage image over HTTP, resizes it to pagePrintWidth and keeps it as a data URI
 * in FrontImage. Logo changes are passed on to hoverLogoPage once it is set.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Basic
{
    /// <summary>
    /// Front page of a quote, invoice or job document. The cover image is the template's "frontpage" image (the
    /// product's own when the template has none), as FooterPage does with "backpage"; the logo is a LogoHoverPage.
    /// </summary>
    [Route("/PDFQuoteTemplates/CoverPage")]
    public partial class CoverPage : PDFBase, IAsyncDisposable
    {
        public LogoHoverPage hoverLogoPage;
        private TemplateJsInterop JS { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [Parameter] public string titleTextCol { get; set; }

        public string FrontImage { get; set; }
        /// <summary>
        /// Static, so one value serves every CoverPage instance, and a change here affects later
        /// changeCover calls on all of them.
        /// </summary>
        public static long pagePrintWidth = 910;

        /// <summary>
        /// Invoices show "Invoice " followed by the number. Otherwise OrderName is used as it is,
        /// and only a null OrderName falls through, because + binds tighter than ??. For example,
        /// OrderName null and QuoteNo 57 gives "Quote 57".
        /// </summary>
        public string DocumentTitle => tps.isInvoice
            ? "Invoice " + tps.invoice?.InvoiceNo
            : tps.order?.OrderName ?? "Quote " + tps.order?.QuoteNo;

        public string CustomerName => tps.isInvoice ? tps.invoice?.CustomerNameFull : tps.order?.CustomerNameFull;

        /// <summary>
        /// tps.fontStyle and tps.fontSize must be set before this runs; both are applied to the
        /// element named by titleTextCol.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }

        /// <summary>
        /// Stores the order in tps, queues a rerender, then reapplies the font; the result is
        /// always true.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            StateHasChanged();
            await setColorScheme();
            return true;
        }

        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
            StateHasChanged();
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Unlike setOrder and setInvoice, this queues no rerender itself, so the job appears at
        /// the next render.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }

        public async Task<bool> setPaperSize(string size)
        {
            tps.paperSize = size;
            StateHasChanged();
            return true;
        }

        public async Task setDefaultLogo(bool? logo)
        {
            tps.useDefaultLogo = logo;
        }

        /// <summary>
        /// tps.logoSize changes even while hoverLogoPage is still null, so a later render still
        /// picks up the size.
        /// </summary>
        public async Task setLogoSize(int? size)
        {
            tps.logoSize = size;
            if (hoverLogoPage != null)
            {
                // LogoHoverPage keeps its size in logoSizeFooter; the footer's own setting is kept.
                int? footerSize = tps.logoSizeFooter;
                await hoverLogoPage.setLogoSize(size);
                tps.logoSizeFooter = footerSize;
            }
        }

        /// <summary>
        /// Does nothing while hoverLogoPage is null.
        /// </summary>
        public async Task changeLogo(long tempID)
        {
            if (hoverLogoPage != null)
            {
                await hoverLogoPage.changeLogo(tempID);
            }
        }

        public async Task setTemplateID(long tempID)
        {
            tps.templateID = tempID;
        }

        public async Task setCompanyName(string cn)
        {
            tps.companyName = cn;
            StateHasChanged();
        }

        public async Task setSalesPerson(string cn)
        {
            tps.SalesPerson = cn;
            StateHasChanged();
        }

        public async Task changeCover(long tempID)
        {
            // The token is set before the first request, so both requests below go out after it.
            await httpService.setToken();
            // The same options serialise the request and read both responses. Property names must
            // match case exactly, and Preserve reads the $id/$ref reference metadata.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var args = new templateImageData { name = "frontpage", templateID = tempID };
            HttpResponseMessage result = await _httpClient.PostAsJsonAsync<templateImageData>("/getTemplateImage", args, options);
            var image = await result.Content.ReadFromJsonAsync<publicImageFiles>(options);
            // A null body or an empty byteData triggers the fallback request for the shared
            // frontpage image.
            if (image == null || string.IsNullOrEmpty(image.byteData))
            {
                image = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=frontpage", options);
            }
            byte[] bytes = Convert.FromBase64String(image.byteData);
            // Only PNG keeps its format; every other detected type goes through the JPEG path and
            // is labelled image/jpg.
            if (detectImageType.GetImageFormat(bytes).ToString() == "PNG")
            {
                var t2 = await ResizeHelper.ResizeImagePDFPng(bytes, pagePrintWidth, image.ext, false);
                t2.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                // FrontImage carries the whole resized image inline in the markup as a base64 data
                // URI.
                FrontImage = "data:image/png;base64," + Convert.ToBase64String(t2.Item1.ToArray());
                t2.Item1.Close();
            }
            else
            {
                var t2 = await ResizeHelper.ResizeImagePDFJpg(bytes, pagePrintWidth, image.ext, false);
                t2.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                FrontImage = "data:image/jpg;base64," + Convert.ToBase64String(t2.Item1.ToArray());
                t2.Item1.Close();
            }
            // The image arrives after several awaits, so this rerender is what replaces the old
            // cover on screen.
            StateHasChanged();
        }

        /// <summary>
        /// Releases the interop object held in JS, if setColorScheme has ever run.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }
        }
    }
}
