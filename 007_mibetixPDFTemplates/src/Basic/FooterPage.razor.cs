/*
 * A Blazor page component renders a PDF footer page whose settings are pushed in by callers. The
 * setter methods write into the shared tps state and then re-apply font style and size through
 * JavaScript interop. getBackImage posts a template image request, falls back to a fixed backpage
 * request when nothing comes back, resizes the image to pagePrintWidth, and stores it as a data
 * URI in BackImage before re-rendering. The dispose methods release the interop wrapper and the
 * .NET object reference.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;


using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using Microsoft.JSInterop;

using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;




namespace mibetix.PDFTemplates.Basic;


[Route("/PDFTemplates/FooterPage")]
public partial class FooterPage : PDFBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Target width handed to both resize helpers for the background image; being static, it is
    /// shared by every instance.
    /// </summary>
    public static long pagePrintWidth = 910;
    DotNetObjectReference<FooterPage> ObjectReference;
    [Parameter]
    public string Title { get; set; } = "test title";
    [Parameter]
    public string QR { get; set; } = "1234";

    [Parameter]
    public string Date { get; set; } = "30/12/1981";
    private string paperSize = "letter";
    private TemplateJsInterop JS { get; set; }

    [Inject]
    private IJSRuntime JsRuntime { get; set; }
    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    public string BackImage { get; set; }

    public LogoHoverPage hoverLogoPage;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {


        if (firstRender)
        {
            // The reference is only created after the first render, so the dispose methods check
            // for null in case the component is disposed before that.
            ObjectReference = DotNetObjectReference.Create(this);
            StateHasChanged();
        }

    }

    public async Task<bool> setPaperSize(string size)
    {
        // Stores the size in tps; the private paperSize field is not changed here and keeps
        // "letter".
        tps.paperSize = size;
        return true;
    }
    [Parameter]
    public string titleTextCol{get;set;}
    protected override Task OnParametersSetAsync()
    {
        return base.OnParametersSetAsync();
    }

    protected override async Task OnInitializedAsync()
    {
    }

    public async Task setColorScheme()
    {
        // A new interop wrapper replaces JS on every call, and both font calls use titleTextCol,
        // style first and then size.
        JS = new TemplateJsInterop(JsRuntime);
        await JS.changeFont(tps.fontStyle, titleTextCol);
        await JS.changeFontSize(tps.fontSize, titleTextCol);
    }

    public async Task getBackImage(long tempID)
    {
        var args = new templateImageData
        {
            name = "backpage",
            templateID = tempID
        };
        await httpService.setToken();

        // Preserve reference handling reads and writes $id/$ref metadata, and case-sensitive
        // matching means JSON property names must match the model exactly.
        var options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var v = await _httpClient.PostAsJsonAsync("/getTemplateImage", args, options);
        publicImageFiles imageData = await v.Content.ReadFromJsonAsync<publicImageFiles>(options);
        // A null response or missing byteData sends control to the fallback request instead of
        // decoding.
        if (imageData != null && imageData.byteData != null)
        {
            byte[] fileBytes = Convert.FromBase64String(imageData.byteData);
            // The format is detected from the decoded bytes, not from ext; anything not reported
            // as PNG takes the JPEG path.
            if (detectImageType.GetImageFormat(fileBytes).ToString() == "PNG")
            {
                var pic = await ResizeHelper.ResizeImagePDFPng(fileBytes, pagePrintWidth, imageData.ext);
                // The resized stream is rewound before its bytes are read and is closed once they
                // are converted.
                pic.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                // The result has the form "data:image/png;base64,…" and can be used directly as an
                // image source.
                BackImage = "data:image/png;base64," + Convert.ToBase64String(pic.Item1.ToArray());
                pic.Item1.Close();
            }
            else
            {
                var pic = await ResizeHelper.ResizeImagePDFJpg(fileBytes, pagePrintWidth, imageData.ext);
                pic.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                BackImage = "data:image/jpg;base64," + Convert.ToBase64String(pic.Item1.ToArray());
                pic.Item1.Close();
            }
            StateHasChanged();
        }
        else
        {
            await httpService.setToken();
            var fallbackOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The fallback asks only for the image named backpage, with no template ID.
            var vv = await _httpClient.GetFromJsonAsync<publicImageFiles>("/getPrisaToImage?name=backpage", fallbackOptions);
            byte[] fileBytes = Convert.FromBase64String(vv.byteData);
            if (detectImageType.GetImageFormat(fileBytes).ToString() == "PNG")
            {
                var pic = await ResizeHelper.ResizeImagePDFPng(fileBytes, pagePrintWidth, vv.ext);
                pic.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                BackImage = "data:image/png;base64," + Convert.ToBase64String(pic.Item1.ToArray());
                pic.Item1.Close();
            }
            else
            {
                var pic = await ResizeHelper.ResizeImagePDFJpg(fileBytes, pagePrintWidth, vv.ext);
                pic.Item1.Seek(0, System.IO.SeekOrigin.Begin);
                BackImage = "data:image/jpg;base64," + Convert.ToBase64String(pic.Item1.ToArray());
                pic.Item1.Close();
            }
            StateHasChanged();
        }
    }

    /// <summary>
    /// Awaiting setOrder or setJob means the font scheme has been re-applied before true is
    /// returned.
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

    /// <summary>
    /// A null size leaves the current footer logo size unchanged; a value is stored and also
    /// forwarded when hoverLogoPage has been assigned.
    /// </summary>
    public async Task setLogoSizeFooter(int? size)
    {
        if (size.HasValue)
        {
            tps.logoSizeFooter = size.Value;
            if (hoverLogoPage != null)
                await hoverLogoPage.setLogoSize(tps.logoSizeFooter);
        }

    }

    public async Task setDefaultLogo(bool? logo)
    {
        tps.useDefaultLogo = logo;
    }

    /// <summary>
    /// Does nothing until hoverLogoPage is set.
    /// </summary>
    public async Task changeLogo(long tempID)
    {
        if (hoverLogoPage != null)
            await hoverLogoPage.changeLogo(tempID);
    }

    /// <summary>
    /// Reloads the background image for the given template and asks for another render once the
    /// fetch has finished.
    /// </summary>
    public async Task changeBack(long tempID)
    {
        await getBackImage(tempID);

        StateHasChanged();
    }

    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Releases the current interop wrapper first, then the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JS != null)
            await JS.DisposeAsync();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// The synchronous path releases only the object reference; the interop wrapper is disposed
    /// only by DisposeAsync.
    /// </summary>
    public async void Dispose()
    {

        if (ObjectReference != null)
        {

            ObjectReference?.Dispose();
        }


    }
}
