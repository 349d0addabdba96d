/*
 * Shows a fixed "logoimage" picture and applies colour, font and font size to page elements
 * through JS interop, using the shared template state. After the first render it fetches the
 * image, resizes it to width 150 and stores it as a data URI. Each call to setOrder or setJob
 * stores its value and then reapplies the whole colour scheme. Text colour comes from how bright
 * the background colour in tps.colourStyle looks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.Global;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.PDFTemplates;
using Microsoft.JSInterop;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace mibetix.PDFTemplates.Basic
{
    [Route("/PDFTemplates/LogoPrisaTo")]
    public partial class LogoPrisaTo:PDFBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<LogoPrisaTo> ObjectReference;
        private TemplateJsInterop JS;
        [Parameter]
        public string Title { get; set; } = "test title";
        [Parameter]
        public string QR { get; set; } = "1234";
        [Parameter]
        public string Date { get; set; } = "30/12/1981";
        [Inject] GlobalVariable glob { get; set; }
        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        [Parameter]
        public string titText { get; set; }
        [Parameter]
        public string titleTextCol { get; set; }
        public string PrisaToLogogImage { get; set; }

        [Inject]
        private IJSRuntime JsRuntime {  get; set; }



        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                // The image fetch waits until the object reference exists, so it runs once per
                // component, after the first render.
                await getPrisaToLogoImage();
            }
            
        }

        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Because both setters call setColorScheme, setting an order and a job applies the scheme
        /// twice with the same tps values.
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
        /// A new TemplateJsInterop is created on every call and replaces the one held in JS, which
        /// DisposeAsync later releases. The background is only changed when colourStyle is
        /// non-empty; titText and titleTextCol are passed as the targets.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(this.JsRuntime);
            //set colour style - background colour
            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                await JS.changeBackground(tps.colourStyle, titText);
            }

            //convert string colourStyle, to a colour (a list of r,g,b values in the range 0-255)
            Color make_color = ColorTranslator.FromHtml(tps.colourStyle);

            ColorChange change = new ColorChange();

            //We calculate the perceived brightness of the colour and set the text colour accordingly
            if (!string.IsNullOrEmpty(tps.colourStyle) && ((make_color.R * 0.2126) + (make_color.G * 0.7152) + (make_color.B * 0.0722)) < 127)
            {
                // Dark backgrounds use a factor of 0.9, and the resulting hex is applied to the
                // title text only when it is non-empty.
                Color changed_color_brightness = await change.ChangeColorBrightness(make_color, 0.9f);

                string changed_color_brightness_hex = await change.ToHtmlHexadecimal(changed_color_brightness);

                if (changed_color_brightness_hex != "" && changed_color_brightness_hex != null)
                {
                    await JS.changeColor(changed_color_brightness_hex, titleTextCol);
                }
            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                // Light backgrounds use a factor of -0.65, with the same empty-hex guard before
                // the colour is applied.
                Color changed_color_brightness = await change.ChangeColorBrightness(make_color, -0.65f);

                string changed_color_brightness_hex = await change.ToHtmlHexadecimal(changed_color_brightness);

                if (changed_color_brightness_hex != "" && changed_color_brightness_hex != null)
                {
                    await JS.changeColor(changed_color_brightness_hex, titleTextCol);
                }
            }

            //set font style
            await JS.changeFont(tps.fontStyle, titleTextCol);

            //set font size
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }

        public async Task getPrisaToLogoImage()
        {
            await httpService.setToken();

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // Requests the image named "logoimage" by GET. Unlike the logo loaders, there is no
            // fallback image.
            publicImageFiles image_data = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logoimage", options, cancellationToken);


            //if byte data exists display the data, otherwise display nothing
            if (image_data != null && image_data.byteData != null)
            {
                var imgdata = Convert.FromBase64String(image_data.byteData);

                var type = detectImageType.GetImageFormat(imgdata);

                if (type.ToString() == "PNG")
                {
                    // The width is fixed at 150 rather than pageLogoWidth, and the returned height
                    // is not kept.
                    var image = await ResizeHelper.ResizeImagePDFPng(imgdata, 150, image_data.ext);

                    image.Item1.Seek(0, SeekOrigin.Begin);

                    PrisaToLogogImage = ("data:image/png;base64," + Convert.ToBase64String(image.Item1.ToArray()));

                    image.Item1.Close();
                }
                else
                {
                    var image = await ResizeHelper.ResizeImagePDFJpg(imgdata, 150, image_data.ext);

                    image.Item1.Seek(0, SeekOrigin.Begin);

                    PrisaToLogogImage = ("data:image/jpg;base64," + Convert.ToBase64String(image.Item1.ToArray()));

                    image.Item1.Close();
                }


                StateHasChanged();
            }
        }
        /// <summary>
        /// Releases only the object reference; the interop wrapper is released only through
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }

            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

    }

}
