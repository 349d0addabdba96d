/*
 * Loads a logo image for a PDF template page, resizes it to a chosen width, and holds it as a
 * base64 data URI in LogoImages along with the resulting height. Callers fill the shared template
 * state through setOrder, setJob and setLogoSize. They then call changeLogo, which picks one of
 * two loaders based on tps.useDefaultLogo. Each loader first refreshes the HTTP token, then
 * fetches image bytes, and falls back to a shared image named "logo" when its first source returns
 * nothing. The loaders read the static pageLogoWidth, so setLogoSize must run before changeLogo
 * for a new width to take effect.
 */
using System;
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
using Microsoft.JSInterop;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Forms;

namespace mibetix.PDFTemplates.Basic
{
    [Route("/PDFTemplates/LogoHoverPage")]
    public partial class LogoHoverPage:PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Static, so one value is shared by every LogoHoverPage instance and outlives any single
        /// page. It starts at 250, which is the width that size 1 selects.
        /// </summary>
        public static long pageLogoWidth = 250;
        /// <summary>
        /// Set from the second item of the resize result, so it matches whichever logo was loaded
        /// last at the width in effect then.
        /// </summary>
        public long pageLogoHeight;

        private DotNetObjectReference<LogoHoverPage> ObjectReference;
        private TemplateJsInterop JS;
        [Parameter]
        public string Title { get; set; } = "test title";
        [Parameter]
        public string QR { get; set; } = "1234";
        [Parameter]
        public string Date { get; set; } = "30/12/1981";

        [Inject]
        private IJSRuntime JsRuntime {  get; set; }

        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        public string LogoImages { get; set; }



        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            
            if (firstRender)
            {
                // The reference is created on the first render only, and StateHasChanged then asks
                // for one more render.
                ObjectReference = DotNetObjectReference.Create(this);

                StateHasChanged();
            }
            
        }

        protected override async Task OnInitializedAsync()
        {
        }
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            return true;
        }
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            return true;
        }
        /// <summary>
        /// Maps 0 to 200, 1 to 250 and 2 to 280; for example, setLogoSize(2) makes later loads
        /// resize to width 280. A null or any other number is still stored in tps.logoSizeFooter
        /// but leaves the current width unchanged.
        /// </summary>
        public async Task<bool> setLogoSize(int? size)
        {
            tps.logoSizeFooter = size;

            if(tps.logoSizeFooter.HasValue)
            {
                if(tps.logoSizeFooter.Value == 0)
                {
                    pageLogoWidth = 200;
                }
                else if (tps.logoSizeFooter.Value == 1)
                {
                    pageLogoWidth = 250;
                }
                else if (tps.logoSizeFooter.Value == 2)
                {
                    pageLogoWidth = 280;
                }
            }
            return true;
        }

        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync(); 
        }

        /// <summary>
        /// Fetches the company logo and stores it in LogoImages. If the response has no bytes, it
        /// loads the shared "logo" image instead. tempID is not read here.
        /// </summary>
        public async Task<bool> LoadDefaultImage(long tempID)
        {
            await httpService.setToken();

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            //setup the http request
            var response = await _httpClient.PostAsJsonAsync<JsonSerializerOptions>("/GetCompanyLogo", options , cancellationToken);
            // The response body is read with the same serializer options, which use reference
            // preservation and no case-insensitive matching.
            publicCompanyLogoImageFiles image_data = await response.Content.ReadFromJsonAsync<publicCompanyLogoImageFiles>(options);


            //if byte data exists display the data, otherwise display the default image

                if (image_data != null && image_data.byteData != null)
                {
                    // The company logo always goes through the general resize with an empty
                    // extension and is labelled image/jpg, whatever its real format.
                    var image = await ResizeHelper.ResizeImagePDF(Convert.FromBase64String(image_data.byteData), pageLogoWidth, "");
                 
                        pageLogoHeight = image.Item2;
                        // Rewinds the resized stream before copying it, then closes the stream
                        // once it has been encoded into the data URI.
                        image.Item1.Seek(0, SeekOrigin.Begin);
                    LogoImages = ("data:image/jpg;base64," + Convert.ToBase64String(image.Item1.ToArray()));
                       image.Item1.Close();
                     
                }
                else
                {
                    //use default image if no logoImage is present
                    await httpService.setToken();

                    CancellationToken cancellationTokenImage = new CancellationToken();

                    JsonSerializerOptions optionsImage = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    // The fallback is a GET by name, separate from the POST used for the company
                    // logo.
                    publicImageFiles imageData = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logo", optionsImage, cancellationTokenImage);

                    var imgdata = Convert.FromBase64String(imageData.byteData);

                    // Only a "PNG" result takes the PNG path; every other format, including an
                    // unrecognised one, is resized as JPEG and labelled image/jpg.
                    var type = detectImageType.GetImageFormat(imgdata);

                    if (type.ToString() == "PNG")
                    {
                        var image2 = await ResizeHelper.ResizeImagePDFPng(imgdata, pageLogoWidth, imageData.ext);

                        image2.Item1.Seek(0, SeekOrigin.Begin);
                        pageLogoHeight = image2.Item2;

                        LogoImages = ("data:image/png;base64," + Convert.ToBase64String(image2.Item1.ToArray()));

                        image2.Item1.Close();
                    }
                    else
                    {
                        var image2 = await ResizeHelper.ResizeImagePDFJpg(imgdata, pageLogoWidth, imageData.ext);

                        image2.Item1.Seek(0, SeekOrigin.Begin);
                        pageLogoHeight = image2.Item2;

                        LogoImages = ("data:image/jpg;base64," + Convert.ToBase64String(image2.Item1.ToArray()));

                        image2.Item1.Close();
                    }
                }


                // Runs after either branch, so the page re-renders with the new logo and height.
                StateHasChanged();
            
            return true;
        }
        /// <summary>
        /// Posts the template id with the name "logo" to fetch a template-specific image. Null,
        /// missing or empty byteData all fall through to the shared "logo" image, handled the same
        /// way as in LoadDefaultImage.
        /// </summary>
        public async Task LoadImage(long tempID)
        {
            templateImageData tempData = new templateImageData();
            tempData.name = "logo";
            tempData.templateID = tempID;

            await httpService.setToken();

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            //setup the http request
            var response = await _httpClient.PostAsJsonAsync<templateImageData>("/getTemplateImage", tempData, options, cancellationToken);
            publicImageFiles image_data = await response.Content.ReadFromJsonAsync<publicImageFiles>(options);


            //if byte data exists display the data, otherwise display the default image

            if (image_data != null && image_data.byteData != null && image_data.byteData != "")
            {
               
                var imgdata = Convert.FromBase64String(image_data.byteData);

                var type = detectImageType.GetImageFormat(imgdata);

                // Same format split as the fallback: PNG keeps its type in the data URI, and
                // anything else becomes image/jpg.
                if (type.ToString() == "PNG")
                {
                    var image = await ResizeHelper.ResizeImagePDFPng(imgdata, pageLogoWidth, image_data.ext);

                    image.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = image.Item2;

                    LogoImages = ("data:image/png;base64," + Convert.ToBase64String(image.Item1.ToArray()));

                    image.Item1.Close();
                }
                else
                {
                    var image = await ResizeHelper.ResizeImagePDFJpg(imgdata, pageLogoWidth, image_data.ext);

                    image.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = image.Item2;

                    LogoImages = ("data:image/jpg;base64," + Convert.ToBase64String(image.Item1.ToArray()));

                    image.Item1.Close();
                }


                StateHasChanged();
            }
            else
            {
                //use default image if no logoImage is present
                await httpService.setToken();

                CancellationToken cancellationTokenImage = new CancellationToken();

                JsonSerializerOptions optionsImage = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                publicImageFiles imageData = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logo", optionsImage, cancellationTokenImage);

                var imgdata = Convert.FromBase64String(imageData.byteData);

                var type = detectImageType.GetImageFormat(imgdata);

                if (type.ToString() == "PNG")
                {
                    var image2 = await ResizeHelper.ResizeImagePDFPng(imgdata, pageLogoWidth, imageData.ext);

                    image2.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = image2.Item2;

                    LogoImages = ("data:image/png;base64," + Convert.ToBase64String(image2.Item1.ToArray()));

                    image2.Item1.Close();
                }
                else
                {
                    var image2 = await ResizeHelper.ResizeImagePDFJpg(imgdata, pageLogoWidth, imageData.ext);

                    image2.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = image2.Item2;

                    LogoImages = ("data:image/jpg;base64," + Convert.ToBase64String(image2.Item1.ToArray()));

                    image2.Item1.Close();
                }

                StateHasChanged();
            }
        }
        /// <summary>
        /// When useDefaultLogo is false or null, the company logo path runs; only an explicit true
        /// loads the template image. Both paths end up at the shared "logo" image if their source
        /// is empty.
        /// </summary>
        public async Task changeLogo(long tempID)
        {
            //check if the user wants to use their own logo
            if (!(tps.useDefaultLogo == true))
            {
                await LoadDefaultImage(tempID);
            }
            else
            {
                //load their templates logo
                await LoadImage(tempID);
            }
            StateHasChanged();
        }
        /// <summary>
        /// Releases only the .NET object reference, the same as Dispose.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Disposes the JS interop wrapper if one was set, then the object reference; the
        /// null-conditional calls make a second call harmless.
        /// </summary>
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
