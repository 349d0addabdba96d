/*
 * Renders a branded logo banner for a PDF quote template and recolours it through JavaScript
 * interop. After the first render it downloads the image named logoimage, resizes it to 150 pixels
 * wide, and stores it as a data URL for the banner's img. Each setOrder or setJob call stores its
 * value in tps and then runs setColorScheme. setColorScheme sets the banner background from
 * tps.colourStyle and derives a lighter or darker text colour from that colour's luminance. The
 * outer div takes titText as its id, which is also the target of the background change.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using static System.Runtime.InteropServices.JavaScript.JSType;
using mibetix.shared.Helpers;
using System.Drawing;
using System.ComponentModel.DataAnnotations;
using mibetix.Global;

namespace mibetix.PDFQuoteTemplates.Basic
{
    [Route("/PDFQuoteTemplates/LogoPrisaTo")]
    public class LogoPrisaTo : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by the dispose methods.
        /// </summary>
        DotNetObjectReference<LogoPrisaTo> ObjectReference;
        /// <summary>
        /// Replaced by a fresh interop wrapper on each setColorScheme call. DisposeAsync disposes
        /// whichever wrapper was created last.
        /// </summary>
        TemplateJsInterop JS { get; set; }

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Holds a data URL built in getPrisaToLogoImage. It stays null until that download
        /// finishes, so the first render shows the img with no src.
        /// </summary>
        public string PrisaToLogogImage { get; set; }
        /// <summary>
        /// Serves as the id of the banner's outer div and as the target of the background colour
        /// call.
        /// </summary>
        [Parameter]
        public string titText { get; set; }
        /// <summary>
        /// Target passed to the text colour, font and font-size calls.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }
        [Parameter]
        public string Title { get; set; } = "test title";
        [Parameter]
        public string QR { get; set; }= "1234";
        [Parameter]
        public string Date { get; set; }= "30/12/1981";

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private GlobalVariable glob { get; set; }

        /// <summary>
        /// The first render creates the reference and starts the image download. The re-render
        /// after the download shows the logo.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                await getPrisaToLogoImage();
            }
        }


        protected override async Task OnInitializedAsync()
        {

        }




        /// <summary>
        /// Stores the order and then reapplies the colour scheme, so the tps colour and font
        /// settings should be in place before this call.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }

        protected override Task OnParametersSetAsync()
        {
                return base.OnParametersSetAsync();
        }
        /// <summary>
        /// Changes the background only for a non-empty colourStyle. Text colour uses the luminance
        /// 0.2126R + 0.7152G + 0.0722B: below 127 the colour counts as dark and is lightened by
        /// 0.9, otherwise it is darkened by 0.65. Font family and size are applied on every call.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                await JS.changeBackground(tps.colourStyle, titText);
            }

            Color darkC = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);

            ColorChange CC = new ColorChange();

            // For example, #34495e gives R 52, G 73 and B 94. Then 52*0.2126 + 73*0.7152 +
            // 94*0.0722 ≈ 70.05, which is below 127, so the text becomes a lightened version of
            // that colour.
            if (!string.IsNullOrEmpty(tps.colourStyle) && (darkC.R * 0.2126 + darkC.G * 0.7152 + darkC.B * 0.0722) < 127)
            {


                Color useColor = await CC.ChangeColorBrightness(darkC, 0.9f);

                string col = await CC.ToHtmlHexadecimal(useColor);

                // Only a non-empty hex string is sent to the page.
                if (col != "" && col != null)
                {
                    await JS.changeColor(col, titleTextCol);
                }

            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                Color useColor = await CC.ChangeColorBrightness(darkC, -0.65f);

                string col = await CC.ToHtmlHexadecimal(useColor);

                if (col != "" && col != null)
                {
                    await JS.changeColor(col, titleTextCol);
                }
            }

            // Applied whatever colourStyle holds, including when it is empty.
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }

        /// <summary>
        /// Fetches the image named logoimage. A null reply or null data leaves PrisaToLogogImage as
        /// it was and skips the re-render. The decoded bytes choose PNG or JPEG resizing, each to
        /// 150px wide.
        /// </summary>
        public async Task getPrisaToLogoImage()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = default;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var x = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logoimage", options, cancellationToken);

            if (x != null)
            {
                if (x.byteData != null)
                {
                    byte[] imageBytes = Convert.FromBase64String(x.byteData);




                    if (detectImageType.GetImageFormat(imageBytes).ToString() == "PNG")
                    {
                        // The width of 150 matches the img's width attribute and max-width. The
                        // height in Item2 isn't stored, because the img style uses height auto.
                        var returnImageTuple = await ResizeHelper.ResizeImagePDFPng(imageBytes, 150, x.ext, false);


                        // Rewinds the resized stream, copies it into the data URL, then closes it.
                        returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                        PrisaToLogogImage = "data:image/png;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                        returnImageTuple.Item1.Close();
                    }
                    else
                    {
                        var returnImageTuple = await ResizeHelper.ResizeImagePDFJpg(imageBytes, 150, x.ext, false);


                        returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                        PrisaToLogogImage = "data:image/jpg;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                        returnImageTuple.Item1.Close();

                    }
                    // Re-renders so the img receives the new src.
                    StateHasChanged();
                }
            }
        }



        /// <summary>
        /// Performs the same release as Dispose.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the banner: an outer div with id titText and a default #34495e background that
        /// setColorScheme can replace, then nested tables that centre a linked image. The sequence
        /// numbers are fixed literals and must stay unique.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(4, "style", "padding: 0px;background-color: #34495e;");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "count-row");
            builder.AddAttribute(7, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "count-column count-column-100");
            builder.AddAttribute(12, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "style", "width: 100% !important;");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "style", "padding: 10px 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.OpenElement(17, "table");
            builder.AddAttribute(18, "role", "presentation");
            builder.AddAttribute(19, "cellpadding", "0");
            builder.AddAttribute(20, "cellspacing", "0");
            builder.AddAttribute(21, "width", "100%");
            builder.AddAttribute(22, "border", "0");
            builder.OpenElement(23, "tbody");
            builder.OpenElement(24, "tr");
            builder.OpenElement(25, "td");
            builder.AddAttribute(26, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(27, "align", "left");
            builder.OpenElement(28, "table");
            builder.AddAttribute(29, "width", "100%");
            builder.AddAttribute(30, "cellpadding", "0");
            builder.AddAttribute(31, "cellspacing", "0");
            builder.AddAttribute(32, "border", "0");
            builder.OpenElement(33, "tr");
            builder.OpenElement(34, "td");
            builder.AddAttribute(35, "style", "padding-right: 0px;padding-left: 0px;");
            builder.AddAttribute(36, "align", "center");
            builder.OpenElement(37, "a");
            // The link address is built from glob.Domain and opens in a new tab.
            builder.AddAttribute(38, "href", "https://www." + glob.Domain + "/");
            builder.AddAttribute(39, "target", "_blank");
            builder.OpenElement(40, "img");
            builder.AddAttribute(41, "align", "center");
            builder.AddAttribute(42, "border", "0");
            builder.AddAttribute(43, "src", PrisaToLogogImage);
            builder.AddAttribute(44, "alt", "Image");
            builder.AddAttribute(45, "title", "Image");
            builder.AddAttribute(46, "style", "border-radius: 5px;outline: none;text-decoration: none;-ms-interpolation-mode: bicubic;clear: both;display: inline-block !important;border: none;height: auto;float: none;width: 33%;max-width: 150px;");
            builder.AddAttribute(47, "width", "150");
            builder.CloseElement(); // img
            builder.CloseElement(); // a
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.CloseElement(); // table
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
            builder.CloseElement(); // div
        }

        /// <summary>
        /// Disposes the last interop wrapper if setColorScheme has run, then the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
