/*
 * Renders a letter page for PDF output as a Blazor component whose markup is built by hand in
 * BuildRenderTree. A host first supplies the page and order: setOrder fills the letter template's
 * placeholders with HTML-encoded order values and then applies fonts through JavaScript.
 * LoadImage, LoadImage2 and the LoadSignature methods fill image data URIs and heights, each
 * asking for a re-render. The render shows the letter text, an optional signature row with name
 * captions and an optional row of description images. Everything it reads comes from shared state
 * in tps and the fields of this instance, so the loaders must run before the output is captured.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using System.Text.Json;

namespace mibetix.PDFTemplates.Basic
{
    /// <summary>
    /// Reachable at this route, with all page content read from tps and filled in by the public
    /// load methods rather than by component lifecycle code.
    /// </summary>
    [Route("/PDFTemplates/LetterPage")]
    public class LetterPage : PDFBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Created once on the first render and released by Dispose and DisposeAsync; both check
        /// for null, because neither may run after a render.
        /// </summary>
        DotNetObjectReference<LetterPage> ObjectReference;

        /// <summary>
        /// Null until setColorScheme first runs; DisposeAsync disposes it only when it has been
        /// set.
        /// </summary>
        private TemplateJsInterop? JS { get; set; }

        [Inject] private HttpService httpService { set; get; }
        [Inject] private HttpClient _httpClient { get; set; }


        /// <summary>
        /// Signature data URIs; while both are null the whole signature block, including the name
        /// captions, is left out of the render.
        /// </summary>
        public string Signature1 { get; set; }
        public string Signature2 { get; set; }
        /// <summary>
        /// Description image data URIs built by LoadImage and LoadImage2; null hides that image,
        /// and both null hides the image row.
        /// </summary>
        public string DescImages { get; set; }
        public string DescImages2 { get; set; }

        /// <summary>
        /// Widths are static, so they are shared by every instance and stay fixed at 250 or 350
        /// pixels; only the heights are set per instance, by the loaders.
        /// </summary>
        public static long pageSignatureWidth = 250;
        public long pageSignatureHeight;
        public static long pageSignatureWidth2 = 250;
        public long pageSignatureHeight2;
        public static long pageLogoWidth = 350;
        public long pageLogoHeight;
        public static long pageLogoWidth2 = 350;
        public long pageLogoHeight2;

        [Parameter]
        public string Letter { get; set; } = "Dear Jack";

        /// <summary>
        /// Used both as the HTML id of the letter span and as the target passed to changeFont and
        /// changeFontSize, so the render and setColorScheme must agree on this value.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }

        /// <summary>
        /// Id of the first signature caption span; setColorScheme styles it with the base font
        /// size.
        /// </summary>
        [Parameter]
        public string sigTextCol { get; set; }
        [Parameter]
        public string sigTextCol2 { get; set; }

        /// <summary>
        /// Rendered as raw markup after the "Client Name:" caption, so any HTML in it is emitted as
        /// is.
        /// </summary>
        public string signName { set; get; } = "";
        public string signName2 { set; get; } = "";

        [Inject] private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Only the first render creates the object reference; later renders keep the same one, so
        /// it is made once per component instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        protected override async Task OnInitializedAsync()
        {

        }

        protected override Task OnParametersSetAsync()
        {

            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Applies tps.fontStyle to the title and both caption ids; the title gets two points more
        /// than the captions, e.g. fontSize 12 gives 14 for the title and 12 for both signature
        /// captions.
        /// </summary>
        public async Task setColorScheme()
        {
            // A new interop object is built on every call, replacing the one in JS.
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol);
            await JS.changeFont(tps.fontStyle, sigTextCol);
            await JS.changeFontSize(tps.fontSize, sigTextCol);
            await JS.changeFont(tps.fontStyle, sigTextCol2);
            await JS.changeFontSize(tps.fontSize, sigTextCol2);
        }
        /// <summary>
        /// Stores the order, then rebuilds tps.letterDescPr from tps.thePage.DescriptionLetter, so
        /// tps.thePage and its DescriptionLetter must be set before this is called. Each
        /// placeholder is replaced when the order has that value and is removed otherwise.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;

            // Starts from the unprocessed template every time, so calling setOrder again with
            // another order substitutes fresh values instead of working on earlier output.
            tps.letterDescPr = tps.thePage.DescriptionLetter;

            // The text is later emitted as a MarkupString, so order values are HTML-encoded to
            // stay text: "Dear [Customer Name]" with name "A & B" becomes "Dear A &amp; B".
            if (tps.letterDescPr.Contains("[Customer Name]") && tps.order != null && tps.order.CustomerNameFull != null)
            {
                tps.letterDescPr = tps.letterDescPr.Replace("[Customer Name]", System.Net.WebUtility.HtmlEncode(tps.order.CustomerNameFull));
            }
            else
            {
                // Reached when the token is missing, the order is null or the value is null;
                // Replace with an empty string removes the token, e.g. "Dear [Customer Name],"
                // becomes "Dear ," when the name is null.
                tps.letterDescPr = tps.letterDescPr.Replace("[Customer Name]", "");
            }

            if (tps.letterDescPr.Contains("[Contact Salutation]") && tps.order != null && tps.order.Prefix != null)
            {
                tps.letterDescPr = tps.letterDescPr.Replace("[Contact Salutation]", System.Net.WebUtility.HtmlEncode(tps.order.Prefix));
            }
            else
            {
                tps.letterDescPr = tps.letterDescPr.Replace("[Contact Salutation]", "");
            }

            if (tps.letterDescPr.Contains("[Contact Name]") && tps.order != null && tps.order.Fullname != null)
            {
                tps.letterDescPr = tps.letterDescPr.Replace("[Contact Name]", System.Net.WebUtility.HtmlEncode(tps.order.Fullname));
            }
            else
            {
                tps.letterDescPr = tps.letterDescPr.Replace("[Contact Name]", "");
            }

            if (tps.letterDescPr.Contains("[Customer Address]") && tps.order != null && tps.order.FullMultiLineAddress != null)
            {
                
                // The multi-line address is encoded like the other values, so any markup
                // characters it holds are shown as text.
                tps.letterDescPr = tps.letterDescPr.Replace("[Customer Address]", System.Net.WebUtility.HtmlEncode(tps.order.FullMultiLineAddress));
            }
            else
            {
                tps.letterDescPr = tps.letterDescPr.Replace("[Customer Address]", "");
            }


            // A render is requested with the new text before the fonts are applied to the element
            // ids.
            StateHasChanged();

            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Stores the job in tps and reapplies the fonts; the render itself does not read tps.job.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }
        /// <summary>
        /// Ignores its parameters: it always sets a fixed PNG data URI with a height of 150 and
        /// width pageSignatureWidth, then asks for a render.
        /// </summary>
        public async Task LoadSignature(long tempID, long orderID, string versionNo)
        {
            pageSignatureHeight = 150;
            Signature1 = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAV4AAADICAYAAACgY4nwAAACwElEQVR4nO3UMQHAQAzEsLT8Od+z8CRB8OBv2w6AzC81QMt4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwAMeMFiBkvQMx4AWLGCxAzXoCY8QLEjBcgZrwApbt7jp0FjG+2p1MAAAAASUVORK5CYII=";
            StateHasChanged();
        }

        /// <summary>
        /// Same as LoadSignature but for the second signature slot and its own height field.
        /// </summary>
        public async Task LoadSignature2(long tempID, long orderID, string versionNo)
        {
            pageSignatureHeight2 = 150;
            Signature2 = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAV4AAADICAYAAACgY4nwAAAC7klEQVR4nO3YIRICMRAAwVz4/3OvEIQKdWhQUKO61casWDEix957DwAy06kBWsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgBYsILEBNegJjwAsSEFyAmvAAx4QWICS9ATHgB/uB+nmM9Hu9F1/xc6+vSY++9HR3gN1dojznHnHOstcZtzvf7E+EFiPlqAIgJL0BMeAFiwgtQGmO8AMpwHysWJNvrAAAAAElFTkSuQmCC";
            StateHasChanged();
        }

        /// <summary>
        /// Posts the template id with the name "descriptionImage" to /getTemplateImage, then
        /// decodes the base64 reply, resizes it to pageLogoWidth and keeps the returned height. An
        /// empty reply or one without byte data clears the image, so the image row disappears.
        /// </summary>
        public async Task LoadImage(long tempID)
        {

            templateImageData dd = new templateImageData();
            dd.name = "descriptionImage";
            dd.templateID = tempID;
            await httpService.setToken();
            // The request and the response use the same options, with Preserve reference handling
            // and MaxDepth 128, so the reference metadata written and read by both sides follows
            // one format.
            var result = await _httpClient.PostAsJsonAsync("/getTemplateImage", dd, new System.Text.Json.JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            publicImageFiles dd2 = await result.Content.ReadFromJsonAsync<publicImageFiles>(new System.Text.Json.JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            if (dd2 is not null && dd2.byteData is not null)
            {
                // Format detection runs on the decoded bytes, not on dd2.ext; any result other
                // than PNG goes through the JPEG resize and is labelled image/jpg.
                var imgByteArray = Convert.FromBase64String(dd2.byteData);

                var ext = detectImageType.GetImageFormat(imgByteArray);
                if (ext.ToString() == "PNG")
                {
                    // The resize returns a stream and a height; the width stays pageLogoWidth, so
                    // only the height is taken from the result and used by the img element.
                    var resizedImage = await ResizeHelper.ResizeImagePDFPng(imgByteArray, pageLogoWidth, dd2.ext);
                    resizedImage.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = resizedImage.Item2;
                    DescImages = "data:image/png;base64," + System.Convert.ToBase64String(resizedImage.Item1.ToArray());
                    // The stream is closed only after its bytes have been copied into the data
                    // URI.
                    resizedImage.Item1.Close();
                }
                else
                {
                    var resizedImage = await ResizeHelper.ResizeImagePDFJpg(imgByteArray, pageLogoWidth, dd2.ext);
                    resizedImage.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight = resizedImage.Item2;
                    DescImages = "data:image/jpg;base64," + System.Convert.ToBase64String(resizedImage.Item1.ToArray());
                    resizedImage.Item1.Close();
                }

                StateHasChanged();
            }
            else
            {
                // Zeroing the height together with clearing the URI keeps both fields in step with
                // an image that is no longer shown.
                pageLogoHeight = 0;
                DescImages = null;
                StateHasChanged();
            }

        }

        /// <summary>
        /// Loads the second image and asks for a render without InvokeAsync, unlike changeDesc.
        /// </summary>
        public async Task changeDesc2(long tempID)
        {
            await LoadImage2(tempID);
            StateHasChanged();
        }
        /// <summary>
        /// Same request and decoding as LoadImage, but with the name "descriptionImage2" and
        /// results stored in the second image fields sized by pageLogoWidth2.
        /// </summary>
        public async Task LoadImage2(long tempID)
        {

            templateImageData dd = new templateImageData();
            dd.name = "descriptionImage2";
            dd.templateID = tempID;
            await httpService.setToken();
            var result = await _httpClient.PostAsJsonAsync("/getTemplateImage", dd, new System.Text.Json.JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            publicImageFiles dd2 = await result.Content.ReadFromJsonAsync<publicImageFiles>(new System.Text.Json.JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            if (dd2 is not null && dd2.byteData is not null)
            {
                var imgByteArray = Convert.FromBase64String(dd2.byteData);

                var ext = detectImageType.GetImageFormat(imgByteArray);
                if (ext.ToString() == "PNG")
                {
                    var resizedImage = await ResizeHelper.ResizeImagePDFPng(imgByteArray, pageLogoWidth2, dd2.ext);
                    resizedImage.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight2 = resizedImage.Item2;
                    DescImages2 = "data:image/png;base64," + System.Convert.ToBase64String(resizedImage.Item1.ToArray());
                    resizedImage.Item1.Close();
                }
                else
                {
                    var resizedImage = await ResizeHelper.ResizeImagePDFJpg(imgByteArray, pageLogoWidth2, dd2.ext);
                    resizedImage.Item1.Seek(0, SeekOrigin.Begin);
                    pageLogoHeight2 = resizedImage.Item2;
                    DescImages2 = "data:image/jpg;base64," + System.Convert.ToBase64String(resizedImage.Item1.ToArray());
                    resizedImage.Item1.Close();
                }

                StateHasChanged();
            }
            else
            {
                pageLogoHeight2 = 0;
                DescImages2 = null;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Asks for the render through InvokeAsync, so it runs on the renderer's context when this
        /// is called from outside the component's own event flow.
        /// </summary>
        public async Task changeDesc(long tempID)
        {
            await LoadImage(tempID);
            await InvokeAsync(() => StateHasChanged());
        }
        /// <summary>
        /// The parameter order differs from LoadSignature, which takes orderID before versionNo;
        /// the values are passed through in that order.
        /// </summary>
        public async Task changeSignature(long tempID, string versionNo, long orderID)
        {
            await LoadSignature(tempID, orderID, versionNo);
            await InvokeAsync(() => StateHasChanged());
        }
        public async Task changeSignature2(long tempID, string versionNo, long orderID)
        {
            await LoadSignature2(tempID, orderID, versionNo);
            await InvokeAsync(() => StateHasChanged());
        }

        /// <summary>
        /// Hand-built render tree: each builder call has a fixed, distinct sequence number that
        /// Blazor uses to compare renders, so new elements need new numbers rather than reused
        /// ones. Every element carries the scope attribute that also sits on the style block at the
        /// end.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            const string scope = "b-hx9573ndz9";
            // The two image styles differ only in the border: signatures get a thin black border
            // and description images none; the first image in a row also gets a 20px right margin.
            const string signatureStyle = "border-radius: 5px;outline: none;text-decoration: none;-ms-interpolation-mode: bicubic;clear: both;display: inline-block !important;border: black solid 1px;float: none;border-radius: 5px";
            const string imageStyle = "border-radius: 5px;outline: none;text-decoration: none;-ms-interpolation-mode: bicubic;clear: both;display: inline-block !important;border: none;float: none;border-radius: 5px";
            const string rowStyle = "display: flex; justify-content: left; margin-top:20px; align-items: left";

            // Opens thirteen nested elements, down to the quote div, that stay open for both the
            // letter and image sections and are closed together after them.
            builder.AddMarkupContent(0, "<!doctype html>\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(3, "style", "padding: 0px;background-color: #ffffff");
            builder.AddAttribute(4, scope);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "count-row");
            builder.AddAttribute(7, "style", "padding-top: 20px;Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.AddAttribute(8, scope);

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.AddAttribute(11, scope);

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "count-column count-column-100");
            builder.AddAttribute(14, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.AddAttribute(15, scope);

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "style", "background-color: #ffffff;width: 100% !important;");
            builder.AddAttribute(18, scope);

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.AddAttribute(21, scope);

            builder.OpenElement(22, "table");
            builder.AddAttribute(23, "role", "presentation");
            builder.AddAttribute(24, "cellpadding", "0");
            builder.AddAttribute(25, "cellspacing", "0");
            builder.AddAttribute(26, "width", "100%");
            builder.AddAttribute(27, "border", "0");
            builder.AddAttribute(28, scope);

            builder.OpenElement(29, "tbody");
            builder.AddAttribute(30, scope);

            builder.OpenElement(31, "tr");
            builder.AddAttribute(32, scope);

            builder.OpenElement(33, "td");
            builder.AddAttribute(34, "style", "overflow-wrap:break-word;word-break:break-word;padding: 0px !important;");
            builder.AddAttribute(35, "align", "left");
            builder.AddAttribute(36, scope);

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, scope);

            builder.OpenElement(39, "div");
            builder.AddAttribute(40, scope);

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "quote");
            builder.AddAttribute(43, scope);

            // The letter and signature block is rendered only when the page exists and its letter
            // flag is true; the description image row below does not depend on this flag.
            if (tps.thePage != null && tps.thePage.ShowDescriptionLetter == true)
            {
                // When substitution leaves an empty string, the unprocessed template is shown
                // instead, e.g. a template holding only "[Customer Name]" with no name appears
                // with its token intact.
                if (tps.letterDescPr != "")
                {
                    builder.OpenElement(44, "span");
                    builder.AddAttribute(45, "style", "padding-top:20px");
                    builder.AddAttribute(46, "id", titleTextCol);
                    builder.AddAttribute(47, scope);
                    // Rendered as raw HTML, which is why setOrder encodes the values it inserts.
                    builder.AddContent(48, new MarkupString(tps.letterDescPr));
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(49, "span");
                    builder.AddAttribute(50, "style", "padding-top:20px");
                    builder.AddAttribute(51, "id", titleTextCol);
                    builder.AddAttribute(52, scope);
                    builder.AddContent(53, new MarkupString(tps.thePage.DescriptionLetter));
                    builder.CloseElement();
                }

                // The row opens when either signature is loaded, but each image also needs its
                // page flag, so the row can be empty.
                if (Signature1 != null || Signature2 != null)
                {
                    bool showSignature1 = tps.thePage.Signature1Letter == true;
                    bool showSignature2 = tps.thePage.Signature2Letter == true;

                    builder.OpenElement(54, "div");
                    builder.AddAttribute(55, "style", rowStyle);
                    builder.AddAttribute(56, scope);

                    if (showSignature1 && Signature1 != null)
                    {
                        builder.OpenElement(57, "img");
                        builder.AddAttribute(58, "align", "left");
                        builder.AddAttribute(59, "border", "0");
                        builder.AddAttribute(60, "src", Signature1);
                        builder.AddAttribute(61, "width", pageSignatureWidth);
                        builder.AddAttribute(62, "height", pageSignatureHeight);
                        builder.AddAttribute(63, "alt", "Signature Images");
                        builder.AddAttribute(64, "title", "Image");
                        builder.AddAttribute(65, "style", signatureStyle + "; margin-right:20px");
                        builder.AddAttribute(66, scope);
                        builder.CloseElement();
                    }

                    if (showSignature2 && Signature2 != null)
                    {
                        builder.OpenElement(67, "img");
                        builder.AddAttribute(68, "align", "right");
                        builder.AddAttribute(69, "border", "0");
                        builder.AddAttribute(70, "src", Signature2);
                        builder.AddAttribute(71, "width", pageSignatureWidth2);
                        builder.AddAttribute(72, "height", pageSignatureHeight2);
                        builder.AddAttribute(73, "alt", "Signature Images 2");
                        builder.AddAttribute(74, "title", "Image");
                        builder.AddAttribute(75, "style", signatureStyle);
                        builder.AddAttribute(76, scope);
                        builder.CloseElement();
                    }

                    builder.CloseElement();

                    // Captions depend only on the page flags, so a caption appears even when its
                    // own signature image has not been loaded, as long as the other one has.
                    if (showSignature1)
                    {
                        builder.OpenElement(77, "span");
                        builder.AddAttribute(78, "style", "padding-top:20px; display: inline-block; min-width:270px;max-width:270px;");
                        builder.AddAttribute(79, "id", sigTextCol);
                        builder.AddAttribute(80, scope);
                        builder.AddContent(81, "Client Name:");
                        builder.AddContent(82, new MarkupString(signName));
                        builder.CloseElement();
                    }

                    if (showSignature2)
                    {
                        builder.OpenElement(83, "span");
                        builder.AddAttribute(84, "style", "padding-top:20px;  display: inline-block; min-width:250px;max-width:250px");
                        builder.AddAttribute(85, "id", sigTextCol2);
                        builder.AddAttribute(86, scope);
                        builder.AddContent(87, "Your Name:");
                        builder.AddContent(88, new MarkupString(signName2));
                        builder.CloseElement();
                    }
                }
            }

            // Description images are shown whenever their data URI is set; their height comes from
            // the last load, and a failed load leaves both null.
            if (DescImages != null || DescImages2 != null)
            {
                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "style", rowStyle);
                builder.AddAttribute(91, scope);

                if (DescImages != null)
                {
                    builder.OpenElement(92, "img");
                    builder.AddAttribute(93, "align", "left");
                    builder.AddAttribute(94, "border", "0");
                    builder.AddAttribute(95, "src", DescImages);
                    builder.AddAttribute(96, "width", pageLogoWidth);
                    builder.AddAttribute(97, "height", pageLogoHeight);
                    builder.AddAttribute(98, "alt", "Quote Images");
                    builder.AddAttribute(99, "title", "Image");
                    builder.AddAttribute(100, "style", imageStyle + "; margin-right:20px");
                    builder.AddAttribute(101, scope);
                    builder.CloseElement();
                }

                if (DescImages2 != null)
                {
                    builder.OpenElement(102, "img");
                    builder.AddAttribute(103, "align", "right");
                    builder.AddAttribute(104, "border", "0");
                    builder.AddAttribute(105, "src", DescImages2);
                    builder.AddAttribute(106, "width", pageLogoWidth2);
                    builder.AddAttribute(107, "height", pageLogoHeight2);
                    builder.AddAttribute(108, "alt", "Quote Images 2");
                    builder.AddAttribute(109, "title", "Image");
                    builder.AddAttribute(110, "style", imageStyle);
                    builder.AddAttribute(111, scope);
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            // quote div, two wrapper divs, td, tr, tbody, table and the six outer divs
            for (int i = 0; i < 13; i++)
            {
                builder.CloseElement();
            }

            builder.AddMarkupContent(112, "\n\n\n ");
            // The @page rule sets A4 paper with a 35px margin when the page is printed; the style
            // carries the same scope attribute as the elements.
            builder.AddMarkupContent(113, "<style b-hx9573ndz9>\n        .quote {\n           \n            color: #525d6c;\n            padding: 28px 30px;\n            margin-bottom: 10px;\n        }\n\n      /*  td {\n            padding: 0px !important;\n        }*/\n\n        @page {\n            size: a4;\n            margin: 35px;\n        }\n    </style>");
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Disposes the interop object only when setColorScheme has created it, then releases the
        /// object reference.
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
        /// <summary>
        /// Releases only the object reference; the interop object is left to DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }

}
