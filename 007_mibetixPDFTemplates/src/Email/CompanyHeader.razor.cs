using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Drawing;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Email
{
    /// <summary>
    /// CompanyHeader is an email component that displays company information.
    /// </summary>
    [Route("/PDFTemplates/CompanyHeader")]
    public partial class CompanyHeader : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The titleText is a string that represents the title text of the component.
        /// </summary>
        /// <value>
        /// The value of the title property is &quot;Blank&quot;.
        /// </value>
        [Parameter]
        public string titleText { get; set; } = "Blank";

        /// <summary>
        /// The `Dispose` method releases the resources used by the object reference.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// The `DisposeAsync` method releases the JavaScript interop module and the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                // This disposes the imported module only if some JS call has already loaded it.
                await JS.DisposeAsync();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Called after the component is rendered. This method is useful for interacting with the rendered component, such as triggering additional rendering cycles or making JS calls.
        /// </summary>
        /// <param name="firstRender">Set to <c>true</c> if this is the first time OnAfterRender has been invoked
        /// on this instance; otherwise <c>false</c>.</param>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The object reference exists only after the first render. Both dispose paths
                // therefore check it for null.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        /// <summary>
        /// The setCompanyName method sets the companyName property in the tps object.
        /// </summary>
        /// <param name="cn">The parameter "cn" is a string that represents the company name.</param>
        /// <returns>
        /// The method then returns a Task<bool>, indicating the success or failure of the operation.
        /// </returns>
        public async Task<bool> setCompanyName(string cn)
        {
            // This does not call StateHasChanged. The markup shows the new name only on the
            // component's next render.
            tps.companyName = cn;
            return true;
        }
        /// <summary>
        /// OnParametersSetAsync is called whenever the parameters of a Blazor component are set or updated.
        /// </summary>
        /// <returns>
        /// The method is returning the result of the base OnParametersSetAsync method.
        /// </returns>
        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }
        /// <summary>
        /// The setAlign method sets the title alignment of a page based on the provided size.
        /// </summary>
        /// <param name="size">
        /// Represents the alignment of the title text on a page.
        /// </param>
        /// <returns>
        /// no return value.
        /// </returns>
        public async Task setAlign(int? size)
        {
            // A null size leaves the current alignment untouched.
            if (size.HasValue)
            {
                // tps.thePage must already be set, for example through setPageGenData.
                tps.thePage.TitleAlign = size.Value;
            }
        }
        /// <summary>
        /// The setColorScheme method changes the background color and text color of a title based on the color style selected by the user.
        /// </summary>
        /// <returns>The method does not explicitly return anything.</returns>
        public async Task setColorScheme()
        {
            
            // A new wrapper is made on every call. Its script module is imported on the first JS
            // call below, not here.
            JS = new TemplateJsInterop(JsRuntime);

            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                // Only a non-empty scheme recolours the background. The target is the outer div
                // whose id is titText.
                await JS.changeBackgroundEmail(tps.colourStyle, titText);
            }

            System.Drawing.Color Text1 = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);
            ColorChange newColor = new();
            // Relative luminance from the R, G and B weights. The weights sum to 1, so the result
            // runs from 0 to 255, and 127 splits dark from light. For #336699 it is 51*0.2126 +
            // 102*0.7152 + 153*0.0722 = 94.8, which counts as dark.
            if (!string.IsNullOrEmpty(tps.colourStyle) && Text1.R * 0.2126 + Text1.G * 0.7152 + Text1.B * 0.0722 < 127)
            {
                // A dark background gets its own colour shifted by +0.9 as the title text colour.
                var bright1 = await newColor.ChangeColorBrightness(Text1, 0.9f);
                var bright2 = await newColor.ToHtmlHexadecimal(bright1);
                if (bright2 != "" && bright2 != null)
                {
                    // titleTextCol is the id of the span holding the company name. No colour is
                    // sent when the hex conversion yields nothing.
                    await JS.changeColor(bright2, titleTextCol);
                }
            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                // A light background gets its colour shifted by -0.65 as the text colour. For
                // #FFCC00 the luminance is 54.2 + 145.9 + 0 = 200.1, so this branch runs.
                var bright1 = await newColor.ChangeColorBrightness(Text1, -0.65f);
                var bright2 = await newColor.ToHtmlHexadecimal(bright1);
                if (bright2 != "" && bright2 != null)
                {
                    await JS.changeColor(bright2, titleTextCol);
                }
            }

            await JS.changeFont(tps.fontStyle, titleTextCol);
            // The title is 10 larger than the base size. With fontSize 14 the span gets "24px".
            await JS.changeFontSize(tps.fontSize + 10, titleTextCol);
        }
        /// <summary>
        /// The setOrder method sets the order of a page and updates the color scheme.
        /// </summary>
        /// <param name="oo">
        /// The parameter `oo` is of type `MiniOrder`.
        /// </param>
        /// <returns>
        /// The method is returning a Task<bool>, which means it is an asynchronous operation that will eventually return a boolean value indicating the result of the operation. In this case, it always returns true.
        /// </returns>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            // The order is stored first. Colours, font and size are then pushed again through JS.
            await setColorScheme();
            return true;
        }
        /// <summary>
        /// The setJob method sets the job of a page and updates the color scheme.
        /// </summary>
        /// <param name="jj">
        /// The parameter `jj` is an object that represents job items.
        /// </param>
        /// <returns>
        /// The method is returning a Task<bool>, which means it is an asynchronous operation that will eventually return a boolean value indicating the result of the operation. In this case, it always returns true.
        /// </returns>
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            // The job is stored first. Colours, font and size are then pushed again through JS.
            await setColorScheme();
            return true;
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
