/*
 * Code-behind for a routed Razor component that renders the footer and back page of a PDF quote
 * template. Callers configure it through setter methods that write into tps. Setting an order,
 * invoice or job also reapplies fonts through JS interop. The back image is fetched from the
 * server, resized to pagePrintWidth and stored in BackImage as a data URI for the markup to bind
 * to. Logo changes are passed on to a LogoHoverPage child when one is set, and a
 * DotNetObjectReference created on first render is released by the dispose methods.
 */
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using static System.Net.Mime.MediaTypeNames;
using System.Text.Json;
using System.Text.Json.Serialization;
using System;
using System.Net.Http.Json;

namespace mibetix.PDFQuoteTemplates.Basic
{
    [Route("/PDFQuoteTemplates/FooterPage")]
    public partial class FooterPage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render; DisposeOld, Dispose and DisposeAsync each release it after a
        /// null check.
        /// </summary>
        private DotNetObjectReference<FooterPage> ObjectReference;
        /// <summary>
        /// Optional child page; setLogoSizeFooter and changeLogo do nothing to the logo while this
        /// is null.
        /// </summary>
        public LogoHoverPage hoverLogoPage;
        /// <summary>
        /// Replaced by a new wrapper on every setColorScheme call; DisposeAsync disposes whichever
        /// instance was assigned last.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        public string BackImage { get; set; }

        [Parameter]
        public string titleTextCol { get; set; }
        [Parameter]
        public string Title { get; set; } = "test title";
        [Parameter]
        public string QR { get; set; } = "1234";
        [Parameter]
        public string Date { get; set; } = "30/12/1981";

        /// <summary>
        /// Target width passed to both resize helpers for the back image; being static, it is
        /// shared by every instance.
        /// </summary>
        public static long pagePrintWidth = 910;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The firstRender guard limits each component instance to one object reference.
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                this.StateHasChanged();
            }
        }

        private string paperSize = "letter";
        /// <summary>
        /// Stores the size in tps.paperSize rather than in the paperSize field above, and always
        /// returns true.
        /// </summary>
        public async Task<bool> setPaperSize(string size)
        {
            tps.paperSize = size;
            return true;
        }

        protected async override Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            return;
        }
        protected async override Task OnInitializedAsync()
        {

            return;
        }
        public async Task setColorScheme()
        {
            // Applies tps.fontStyle and tps.fontSize to the element named by titleTextCol, using
            // whatever values tps holds at the time of the call.
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, this.titleTextCol);
            await JS.changeFontSize(tps.fontSize, this.titleTextCol);
        }

        /// <summary>
        /// Posts the template ID with the name "backpage" to /getTemplateImage. If the reply
        /// carries no image data, it fetches the image named backpage from /getPrisaToImage
        /// instead. Either way the bytes are decoded from Base64, resized and stored in BackImage.
        /// </summary>
        public async Task getBackImage(long tempID)
        {
            var args = new templateImageData
            {
                name = "backpage",
                templateID = tempID
            };
            await httpService.setToken();
            // The same options are used to serialize the request and to read both replies;
            // ReferenceHandler.Preserve writes and expects JSON reference metadata.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            String Uri = "/getTemplateImage";
            HttpResponseMessage result = await _httpClient.PostAsJsonAsync<templateImageData>(Uri, args, options);
            var futureLogo = await result.Content.ReadFromJsonAsync<publicImageFiles>(options);
            // A reply that reads as null, or one without byteData, sends control to the fallback
            // request.
            if (futureLogo != null && futureLogo.byteData != null)
            {
                byte[] bytes = Convert.FromBase64String(futureLogo.byteData);
                // Only bytes detected as PNG give PNG output; any other result, including an
                // unrecognized format, goes through JPEG resizing and gets an image/jpg data URI.
                if (detectImageType.GetImageFormat(bytes).ToString() == "PNG")
                {
                    var t2 = await ResizeHelper.ResizeImagePDFPng(bytes, pagePrintWidth, futureLogo.ext, false);
                    // Rewinds the stream returned as Item1 before its contents are Base64-encoded
                    // into the data URI.
                    t2.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    BackImage = "data:image/png;base64," + System.Convert.ToBase64String(t2.Item1.ToArray());
                    t2.Item1.Close();
                }
                else
                {
                    var t2 = await ResizeHelper.ResizeImagePDFJpg(bytes, pagePrintWidth, futureLogo.ext, false);
                    t2.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    BackImage = "data:image/jpg;base64," + System.Convert.ToBase64String(t2.Item1.ToArray());
                    t2.Item1.Close();
                }
                // Re-renders so the markup picks up the new BackImage.
                this.StateHasChanged();
            }
            else
            {
                // Refreshes the token again before the fallback GET request.
                await httpService.setToken();
                var futureLogo2 = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=backpage", options);
                byte[] bytes = Convert.FromBase64String(futureLogo2.byteData);
                if (detectImageType.GetImageFormat(bytes).ToString() == "PNG")
                {
                    var t2 = await ResizeHelper.ResizeImagePDFPng(bytes, pagePrintWidth, futureLogo2.ext, false);
                    t2.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    BackImage = "data:image/png;base64," + System.Convert.ToBase64String(t2.Item1.ToArray());
                    t2.Item1.Close();
                }
                else
                {
                    var t2 = await ResizeHelper.ResizeImagePDFJpg(bytes, pagePrintWidth, futureLogo2.ext, false);
                    t2.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    BackImage = "data:image/jpg;base64," + System.Convert.ToBase64String(t2.Item1.ToArray());
                    t2.Item1.Close();
                }
                this.StateHasChanged();
            }
        }

        /// <summary>
        /// setOrder, setInvoice and setJob work the same way: store the record in tps, reapply
        /// fonts, return true.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
            await setColorScheme();
            return true;
        }
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }
        /// <summary>
        /// A null size leaves tps.logoSizeFooter and the child page unchanged.
        /// </summary>
        public async Task setLogoSizeFooter(int? size)
        {
            if (size != null)
            {
                tps.logoSizeFooter = (int)size;
                if (hoverLogoPage != null)
                {
                    await hoverLogoPage.setLogoSize(tps.logoSizeFooter);
                }
            }

        }
        /// <summary>
        /// Stores the value as given, including null.
        /// </summary>
        public async Task setDefaultLogo(bool? logo)
        {
            tps.useDefaultLogo = logo;
        }
        public async Task changeLogo(long tempID)
        {
            if (hoverLogoPage != null)
            {
                await hoverLogoPage.changeLogo(tempID);
            }
        }
        /// <summary>
        /// getBackImage already re-renders after storing the image, so this call adds a second
        /// render.
        /// </summary>
        public async Task changeBack(long tempID)
        {

            await getBackImage(tempID);
            this.StateHasChanged();

        }

        /// <summary>
        /// Releases only the object reference and leaves the JS wrapper untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Disposes the interop wrapper first, then the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (this.JS != null)
            {
                await JS.DisposeAsync();
            }

            // use a null-conditional operator here
            // in case exception is thrown before this.ObjectReference is initialized
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }


        }
        /// <summary>
        /// Synchronous path that releases only the object reference, not the JS wrapper.
        /// </summary>
        public async void Dispose()
        {

            // use a null-conditional operator here
            // in case exception is thrown before this.ObjectReference is initialized
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

    }
}
