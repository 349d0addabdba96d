/*
 * A Blazor component at /PDFQuoteTemplates/FooterContactPage that takes company, phone, state and
 * country parameters, loads a logo image from the server and applies font settings to page
 * elements through JavaScript interop. Callers set it up step by step. setLogoSize and
 * setDefaultLogo record settings in tps and in the static logo width. changeLogo then fetches an
 * image, resizes it to that width and stores it as a data URI in LogoImages, with its height in
 * pageLogoHeight. setOrder, setInvoice and setJob store a record in tps and rerun setColorScheme,
 * which sends font face and size to the three targets named by titleTextCol, titleTextCol2 and
 * titleTextCol3.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Basic
{
        #region Razor Code>>>>>>        
    [Route(@"/PDFQuoteTemplates/FooterContactPage")]
    public partial class FooterContactPage
: PDFBase
    , IDisposable
    , IAsyncDisposable
        {

        #endregion

        /// <summary>
        /// Static, so one value is shared by every instance of the component; nothing in this class
        /// changes it.
        /// </summary>
        public static long pagePrintWidth = 910;
        /// <summary>
        /// Static and rewritten by setLogoSize, so a size set on one instance changes the target
        /// width for every later logo load in any instance; 250 is the medium size.
        /// </summary>
        public static long pageLogoWidth = 250;

        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        DotNetObjectReference<FooterContactPage> ObjectReference;
        /// <summary>
        /// Height that the resize helper reports for the current logo at pageLogoWidth; it is set
        /// together with LogoImages on each load.
        /// </summary>
        public long pageLogoHeight;


        [Parameter]
        public string  companyName { get; set; } = "Bricks Builders";

        [Parameter]
        public string phone { get; set; } = "123456789";

        [Parameter]
        public string state { get; set; } = "Florida";

        [Parameter]
        public string country { get; set; } = "United State";
        [Parameter]
        public string titText { get; set; }

        /// <summary>
        /// Element targets handed to JS.changeFont and JS.changeFontSize; only titleTextCol is a
        /// component parameter, the other two are set from code.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }
        public string titleTextCol2 { get; set; }
        public string titleTextCol3 { get; set; }
       
     
        /// <summary>
        /// Created anew by each setColorScheme call; DisposeAsync disposes whichever instance is
        /// current at that time.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        #region Inject
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }


        /// <summary>
        /// Logo as a data URI labelled image/png or image/jpg; it keeps its old value until a load
        /// reaches one of its assignments.
        /// </summary>
        public string LogoImages { get; set; }

        #endregion

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                this.ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }
        /// <summary>
        /// When tps.useDefaultLogo is false or null this takes the LoadDefaultImage path; only true
        /// goes to LoadImage, which tries the template's own logo first. StateHasChanged then
        /// rerenders with the new LogoImages and pageLogoHeight.
        /// </summary>
        public async Task changeLogo(long tempID)
        {
            if (tps.useDefaultLogo != true)
            {
                await LoadDefaultImage(tempID);
            }
            else
            {
                await LoadImage(tempID);
            }
            StateHasChanged();
        }
        public async Task<bool> LoadDefaultImage(long tempID)
        {
            await httpService.setToken();
            // A default token cannot be cancelled, so nothing here stops the request early.
            CancellationToken token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };


           

            var logoQuery = await (await _httpClient.PostAsJsonAsync(
                    requestUri: $"/GetCompanyLogo", options,
                    cancellationToken: token))
                .Content.ReadFromJsonAsync<publicCompanyLogoImageFiles>(options);


            // When no company logo bytes come back, the shared logo from /getPrisaToImage is used
            // instead.
            if (logoQuery != null && logoQuery.byteData != null)
            { // use the default logo
                // The resize call is used only for the height at pageLogoWidth; the data URI is
                // built from the received bytes, labelled image/jpg whatever their format, and the
                // resized stream is closed.
                byte[] imageBytes = Convert.FromBase64String(logoQuery.byteData);

                var rezized = await ResizeHelper.ResizeImagePDF(imageBytes, pageLogoWidth, "");
                pageLogoHeight = rezized.Item2;
                LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(imageBytes);
                rezized.Item1.Close();
            }
            else
            {
                await httpService.setToken();
                CancellationToken token2 = new CancellationToken();
                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // The fallback fetches the image named logo from /getPrisaToImage with a GET and
                // reads it as publicImageFiles.
                publicImageFiles prisaToLog = await _httpClient.GetFromJsonAsync<publicImageFiles>($"/getPrisaToImage?name=logo", options2, token2);
                byte[] imageBytes2 = Convert.FromBase64String(prisaToLog.byteData);
                // The detected format picks both the helper and the MIME type: PNG goes through
                // ResizeImagePDFPng and becomes image/png, and every other format goes through
                // ResizeImagePDFJpg and becomes image/jpg.
                if (detectImageType.GetImageFormat(imageBytes2).ToString() == "PNG")
                {
                    var imageOut = await mibetix.shared.Helpers.ResizeHelper.ResizeImagePDFPng(imageBytes2, pageLogoWidth, prisaToLog.ext, false);
                    // Item1 holds the resized image stream and Item2 its height at pageLogoWidth;
                    // the stream is closed once it is encoded.
                    imageOut.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = imageOut.Item2;
                    LogoImages = "data:image/png;base64," + Convert.ToBase64String(imageOut.Item1.ToArray());
                    imageOut.Item1.Close();
                }
                else
                {
                    var imageOut = await mibetix.shared.Helpers.ResizeHelper.ResizeImagePDFJpg(imageBytes2, pageLogoWidth, prisaToLog.ext, false);
                    imageOut.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = imageOut.Item2;
                    LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(imageOut.Item1.ToArray());

                    imageOut.Item1.Close();
                }

            }
            return true;
        }

        /// <summary>
        /// Nothing changes when size is null. Otherwise values other than 0, 1 or 2 keep the
        /// current width. Call this before changeLogo,
        /// since only later loads use the new width.
        /// </summary>
        public async Task<bool> setLogoSize(int? size)
        {
            if (size != null)
            {
                // The raw value is stored even outside 0 to 2; for example, 5 is saved in
                // tps.logoSize while pageLogoWidth stays as it was.
                tps.logoSize = size.Value;

                if (tps.logoSize == 0)
                { // small
                    pageLogoWidth = 200;
                }
                else if (tps.logoSize == 1)
                { // medium
                    pageLogoWidth = 250;
                }
                else if (tps.logoSize == 2)
                { // big
                    pageLogoWidth = 280;
                }
            }
            return true;
        }
        public async Task setDefaultLogo(bool? logo)
        {
            // Only records the choice; it takes effect on the next changeLogo call.
            tps.useDefaultLogo = logo;

        }
        public async Task LoadImage(long tempID )
        {


            // Asks the server for the image named logo that belongs to template tempID.
            templateImageData args = new templateImageData();
            args.name = "logo";
            args.templateID = tempID;

            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            publicImageFiles imgLoaded = await (await _httpClient.PostAsJsonAsync(
                    requestUri: $"/getTemplateImage", args, options,
                    cancellationToken: token))
                .Content.ReadFromJsonAsync<publicImageFiles>(options);
                 
           
            // A null reply, null byteData or an empty string all fall through to the shared logo
            // from /getPrisaToImage.
            if (imgLoaded != null && imgLoaded.byteData!=null && imgLoaded.byteData != "")
            { // use the loaded logo
                // Convert.FromBase64String throws FormatException if byteData is not valid Base64.
                byte[] imageBytes = Convert.FromBase64String(imgLoaded.byteData);
                if (detectImageType.GetImageFormat(imageBytes).ToString() == "PNG")
                {
                    var imageOut = await mibetix.shared.Helpers.ResizeHelper.ResizeImagePDFPng(imageBytes, pageLogoWidth, imgLoaded.ext, false);
                    imageOut.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = imageOut.Item2;
                    LogoImages = "data:image/png;base64," + Convert.ToBase64String(imageOut.Item1.ToArray());
                    imageOut.Item1.Close();
                }
                else
                {
                    var imageOut = await mibetix.shared.Helpers.ResizeHelper.ResizeImagePDFJpg(imageBytes, pageLogoWidth, imgLoaded.ext, false);
                    imageOut.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = imageOut.Item2;
                    LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(imageOut.Item1.ToArray());
                    imageOut.Item1.Close();
                }
            }
            else
            { // use the default logo
                await httpService.setToken();
                CancellationToken token2 = new CancellationToken();
                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };


             
                publicImageFiles imgOut = await _httpClient.GetFromJsonAsync<publicImageFiles>($"/getPrisaToImage?name=logo", options2, token2);                         
                byte[] imgOutBytes = Convert.FromBase64String(imgOut.byteData);
                // Uses the same format choice as the template image: PNG keeps image/png, and
                // anything else is resized as JPG.
                if (detectImageType.GetImageFormat(imgOutBytes).ToString() == "PNG")
                {
                    var imageOut = await mibetix.shared.Helpers.ResizeHelper.ResizeImagePDFPng(imgOutBytes, pageLogoWidth, imgOut.ext, false);
                    imageOut.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = imageOut.Item2;
                    LogoImages = "data:image/png;base64," + Convert.ToBase64String(imageOut.Item1.ToArray());
                    imageOut.Item1.Close();
                }
                else
                {
                    var imageOut = await mibetix.shared.Helpers.ResizeHelper.ResizeImagePDFJpg(imgOutBytes, pageLogoWidth, imgOut.ext, false);
                    imageOut.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = imageOut.Item2;
                    LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(imageOut.Item1.ToArray());
                    imageOut.Item1.Close();
                }
               
            }
             
        }

        public async Task<bool> setCompanyName(string cn)
        {
            // Sets tps.companyName, not the companyName parameter, and triggers no rerender.
            tps.companyName = cn;
            return true;
        }

        protected override async Task OnInitializedAsync()
        {

        }

        public async Task setColorScheme()
        {
            // A new interop wrapper is made on every call.
            JS = new TemplateJsInterop(JsRuntime);
            // FromHtml accepts a hex form such as #1E90FF or a named colour.
            Color colour = ColorTranslator.FromHtml(tps.colourStyle);
            mibetix.shared.Helpers.ColorChange change = new mibetix.shared.Helpers.ColorChange();
            // Weighted brightness on a 0 to 255 scale; for example, #1E90FF gives 30*0.2126 +
            // 144*0.7152 + 255*0.0722 = 127.78, which counts as light.
            double a = (colour.R) * 0.2126 + (colour.G) * 0.7152 + (colour.B) * 0.0722; //under 127 dark over 127 light
            if (a < 127)
            {
                // Dark colours go to ChangeColorBrightness with 0.90, and light ones with -0.65.
                Color ChangeColor = await change.ChangeColorBrightness(colour, 0.90f);
                var newColour = await change.ToHtmlHexadecimal(ChangeColor);
                if (newColour != "" && newColour != null)
                {
                }
            }
            else
            {
                Color ChangeColor = await change.ChangeColorBrightness(colour, -0.65f);
                var newColour = await change.ToHtmlHexadecimal(ChangeColor);
                if (newColour != "")
                {
                    
                }

            }


            // Applies tps.fontStyle to each of the three targets.
            await JS.changeFont(tps.fontStyle, this.titleTextCol);
            await JS.changeFont(tps.fontStyle, this.titleTextCol2);
            await JS.changeFont(tps.fontStyle, this.titleTextCol3);


            // Sizes are offsets from tps.fontSize; with 12, the targets get 14, 20 and 14.
            await JS.changeFontSize(tps.fontSize+2, this.titleTextCol);
            await JS.changeFontSize(tps.fontSize + 8, this.titleTextCol2);
            await JS.changeFontSize(tps.fontSize + 2, this.titleTextCol3);
        }
        /// <summary>
        /// setOrder, setInvoice and setJob each store their record in tps and then rerun
        /// setColorScheme, so every call also reaches JavaScript through TemplateJsInterop.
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
        /// async void, so callers cannot await it; it releases only ObjectReference.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                this.ObjectReference?.Dispose();
        }

        /// <summary>
        /// Disposes the interop helper when one was created, then the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }
            if (ObjectReference != null)
                this.ObjectReference?.Dispose();
        }

        /// <summary>
        /// Releases only ObjectReference; the JS helper is disposed only in DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
                this.ObjectReference?.Dispose();
        }
    }
}
