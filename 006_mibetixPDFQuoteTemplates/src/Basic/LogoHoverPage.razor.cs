/*
 * Renders a centred footer logo for a PDF quote template and loads its image bytes over HTTP. A
 * caller sets the order, job and size through the set methods, which write into the shared tps
 * state and the static pageLogoWidth. The caller then runs changeLogo to fetch, resize and encode
 * the image as a data URL. Each load path stores the encoded image in LogoImages and the resized
 * height in pageLogoHeight, and BuildRenderTree reads both on the next render. The img element
 * appears only when tps.thePage exists and its LogoFooterVis flag is true.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Microsoft.JSInterop;
using mibetix.Global;
using mibetix.shared.Helpers;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Net.Http;

namespace mibetix.PDFQuoteTemplates.Basic
{
    [Route("/PDFQuoteTemplates/LogoHoverPage")]
    public class LogoHoverPage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by whichever of Dispose, DisposeAsync or
        /// DisposeOld runs. It stays null until the first render completes.
        /// </summary>
        DotNetObjectReference<LogoHoverPage> ObjectReference;
        TemplateJsInterop JS { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }


        /// <summary>
        /// Data URL of the resized logo. It is null until a load method finishes, so an earlier
        /// render emits the img with no src.
        /// </summary>
        public string LogoImages { get; set; }
        /// <summary>
        /// Height stored from the resizer's result for the current width. It starts at 0, so the
        /// img gets height 0 until an image has loaded.
        /// </summary>
        public long pageLogoHeight;
        /// <summary>
        /// Static, so every LogoHoverPage instance shares one width, and setLogoSize on any of them
        /// changes it for all. The value is 250 until a size is set.
        /// </summary>
        public static long pageLogoWidth = 250;



        [Parameter]
        public string Title { get; set; } = "test title";
        [Parameter]
        public string QR { get; set; } = "1234";
        [Parameter]
        public string Date { get; set; } = "30/12/1981";


        /// <summary>
        /// On the first render only, creates the object reference and requests one more render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                StateHasChanged();
            }
        }


        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// setOrder and setJob each store their value in tps and return true. Neither triggers a
        /// render.
        /// </summary>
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
        /// Maps the footer size code to a width: 0 gives 200, 1 gives 250 and 2 gives 280. Null or
        /// any other code keeps the previous width. For example, setLogoSize(2) stores 2 in
        /// tps.logoSizeFooter and sets pageLogoWidth to 280, so the next load resizes to 280 wide.
        /// Call this before changeLogo, because the loaders read pageLogoWidth when they resize.
        /// </summary>
        public async Task<bool> setLogoSize(int? size)
        {
            tps.logoSizeFooter = size;
            if (tps.logoSizeFooter != null)
            {
                if (tps.logoSizeFooter.Value == 0)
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
        /// Requests a company logo from /GetCompanyLogo; when the reply carries base64 data, it is
        /// resized to pageLogoWidth and encoded as a JPEG data URL. When the reply is null or has
        /// no data, the image named logo is fetched from /getPrisaToImage instead, and the decoded
        /// bytes decide between PNG and JPEG handling. Every path ends with one re-render and a
        /// true result.
        /// </summary>
        public async Task<bool> LoadDefaultImage(long tempID)
        {
            // Sets the token on the shared HTTP service before this request. Each fallback branch
            // repeats this step before its own request.
            await httpService.setToken();
            CancellationToken cancellationToken = default;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/GetCompanyLogo", options, cancellationToken);
            
            // With these options, the reply may carry Preserve-style $id/$ref metadata, and
            // property names must match exactly because case-insensitive matching is off.
            var theDocument = await response.Content.ReadFromJsonAsync<publicCompanyLogoImageFiles>(options);

            if (theDocument != null)
            {
                if (theDocument.byteData != null)
                {
                    byte[] imageBytes = Convert.FromBase64String(theDocument.byteData);

                    // This path always produces a JPEG data URL and passes an empty string where
                    // the other calls pass the ext value. Item2 of the result is stored as the
                    // logo height.
                    var returnImageTuple = await ResizeHelper.ResizeImagePDF(imageBytes, pageLogoWidth, "");

                    pageLogoHeight = returnImageTuple.Item2;
                    // Rewinds the resized stream before copying it out, then closes it once the
                    // base64 text is built.
                    returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                    returnImageTuple.Item1.Close();
                }
                else
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken2 = default;

                    var options2 = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // Fallback path: fetches the stored image named logo and resizes it using that
                    // image's own ext value.
                    var x = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logo", options2, cancellationToken2);

                    byte[] imageBytes = Convert.FromBase64String(x.byteData);
                    // Compares the detector's result by its string form. Only "PNG" takes the PNG
                    // resizer and a png data URL; every other format goes through the JPEG resizer
                    // and a jpg data URL.
                    if (detectImageType.GetImageFormat(imageBytes).ToString() == "PNG")
                    {
                        var returnImageTuple = await ResizeHelper.ResizeImagePDFPng(imageBytes, pageLogoWidth, x.ext, false);
                        returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                        pageLogoHeight = returnImageTuple.Item2;
                        LogoImages = "data:image/png;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                        returnImageTuple.Item1.Close();
                    }
                    else
                    {
                        var returnImageTuple = await ResizeHelper.ResizeImagePDFJpg(imageBytes, pageLogoWidth, x.ext, false);
                        returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                        pageLogoHeight = returnImageTuple.Item2;
                        LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                        returnImageTuple.Item1.Close();

                    }

                }




            }
            else
            {
                await httpService.setToken();
                CancellationToken cancellationToken2 = default;

                var options2 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Same fallback as the inner branch, reached when /GetCompanyLogo returns no
                // document at all.
                var x = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logo", options2, cancellationToken2);

                byte[] imageBytes = Convert.FromBase64String(x.byteData);
                if (detectImageType.GetImageFormat(imageBytes).ToString() == "PNG")
                {
                    var returnImageTuple = await ResizeHelper.ResizeImagePDFPng(imageBytes,pageLogoWidth, x.ext,false);
                    returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    pageLogoHeight = returnImageTuple.Item2;
                    LogoImages = "data:image/png;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                    returnImageTuple.Item1.Close();
                }
                else
                {
                    var returnImageTuple = await ResizeHelper.ResizeImagePDFJpg(imageBytes, pageLogoWidth, x.ext, false);
                    returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    pageLogoHeight = returnImageTuple.Item2;
                    LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                    returnImageTuple.Item1.Close();

                }
            }




            // Re-renders once after any branch so the img picks up the new src and height.
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Requests the template's own image named "logo" for tempID from /getTemplateImage. A null
        /// reply, or missing or empty base64 data, falls back to the image named logo from
        /// /getPrisaToImage. Both paths resize to pageLogoWidth, choose PNG or JPEG from the
        /// decoded bytes, and re-render.
        /// </summary>
        public async Task LoadImage(long tempID)
        {
            templateImageData fv = new templateImageData();
            fv.name = "logo";
            fv.templateID = tempID;
            await httpService.setToken();
            CancellationToken cancellationToken = default;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/getTemplateImage", fv, options, cancellationToken);


            var theDocument = await response.Content.ReadFromJsonAsync<publicImageFiles>(options);

            // An empty base64 string counts as no image, so it takes the fallback branch too.
            if (theDocument != null && theDocument.byteData != null && theDocument.byteData != "")
            {
                byte[] imageBytes = Convert.FromBase64String(theDocument.byteData);
                if (detectImageType.GetImageFormat(imageBytes).ToString() == "PNG")
                {
                    var returnImageTuple = await ResizeHelper.ResizeImagePDFPng(imageBytes, pageLogoWidth, theDocument.ext, false);
                    returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    pageLogoHeight = returnImageTuple.Item2;
                    LogoImages = "data:image/png;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                    returnImageTuple.Item1.Close();
                }
                else
                {
                    var returnImageTuple = await ResizeHelper.ResizeImagePDFJpg(imageBytes, pageLogoWidth, theDocument.ext, false);
                    returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    pageLogoHeight = returnImageTuple.Item2;
                    LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                    returnImageTuple.Item1.Close();

                }

                StateHasChanged();
            }
            else
            {
                await httpService.setToken();
                CancellationToken cancellationToken2 = default;

                var options2 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var x = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=logo", options2, cancellationToken2);

                byte[] imageBytes = Convert.FromBase64String(x.byteData);
                if (detectImageType.GetImageFormat(imageBytes).ToString() == "PNG")
                {
                    var returnImageTuple = await ResizeHelper.ResizeImagePDFPng(imageBytes, pageLogoWidth, x.ext, false);
                    returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    pageLogoHeight = returnImageTuple.Item2;
                    LogoImages = "data:image/png;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                    returnImageTuple.Item1.Close();
                }
                else
                {
                    var returnImageTuple = await ResizeHelper.ResizeImagePDFJpg(imageBytes, pageLogoWidth, x.ext, false);
                    returnImageTuple.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                    pageLogoHeight = returnImageTuple.Item2;
                    LogoImages = "data:image/jpg;base64," + Convert.ToBase64String(returnImageTuple.Item1.ToArray());
                    returnImageTuple.Item1.Close();

                }

                StateHasChanged();
            }
        }


        /// <summary>
        /// Chooses the loader from tps.useDefaultLogo. When the flag is not exactly true (false or
        /// null), the /GetCompanyLogo path runs; when it is true, the template-image path runs with
        /// tempID. A final StateHasChanged follows the loader's own re-render.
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
        /// Builds a 250px-high flex container that centres the logo. The sequence numbers are fixed
        /// literals so the renderer can match frames between renders, so keep them unique when
        /// editing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n    \n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "style", "display: flex; justify-content: center; height: 250px; align-items: center");
            // When the page settings are missing or LogoFooterVis is not true, only the empty
            // container renders, and it still takes 250px of height.
            if (tps.thePage != null && tps.thePage.LogoFooterVis == true)
            {
                builder.OpenElement(3, "img");
                builder.AddAttribute(4, "align", "center");
                builder.AddAttribute(5, "border", "0");
                builder.AddAttribute(6, "src", LogoImages);
                // Width and height come from the last setLogoSize call and load. The inline style
                // caps the drawn height at 200px even when pageLogoHeight is larger.
                builder.AddAttribute(7, "width", pageLogoWidth);
                builder.AddAttribute(8, "height", pageLogoHeight);
                builder.AddAttribute(9, "alt", "Business Logo");
                builder.AddAttribute(10, "title", "Image");
                builder.AddAttribute(11, "style", "border-radius: 5px;outline: none;text-decoration: none;-ms-interpolation-mode: bicubic;clear: both;display: inline-block !important;border: none;max-height: 200px;float: none;border-radius: 5px");
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Disposes the interop wrapper if one was assigned, then the object reference.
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
