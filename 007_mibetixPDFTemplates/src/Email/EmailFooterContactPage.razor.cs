using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Drawing;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Email
{
    /// <summary>
    /// EmailFooterContactPage is an email page that displays company information.
    /// </summary>
    [Route("/PDFTemplates/EmailFooterContactPage")]
    public partial class EmailFooterContactPage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The `companyName` property is a string that represents the name of the company.
        /// </summary>
        /// <value>
        /// The value of the `companyName` property is a string representing the name of the company. In this case, the value is &quot;Bricks Builders&quot;.
        /// </value>
        [Parameter]
        public string companyName { get; set; } = "Bricks Builders";
        /// <summary>
        /// The `phone` property is a string that represents the phone number of the company.
        /// </summary>
        /// <value>
        /// The value of the `phone` property is a string representing the phone number of the company. In this case, the value is &quot;123456789&quot;.
        /// </value>
        [Parameter]
        public string phone { get; set; } = "123456789";
        /// <summary>
        /// The `state` property is a string that represents the state where the company is located.
        /// </summary>
        [Parameter]
        public string state { get; set; } = "Florida";
        /// <summary>
        /// The `country` property is a string that represents the country where the company is located.
        /// </summary>
        [Parameter]
        public string country { get; set; } = "United State";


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
                // The reference is created only after the first render. Disposal before that finds
                // it null and skips it.
                ObjectReference = DotNetObjectReference.Create(this);
                
            }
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
        /// The setColorScheme method changes the background color and text color of a title based on the color style selected by the user.
        /// </summary>
        /// <returns>The method does not explicitly return anything.</returns>
        public async Task setColorScheme()
        {

            JS = new TemplateJsInterop(JsRuntime);

            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                // Two hex digits are appended as alpha. A six-digit "#336699" becomes "#33669999",
                // which is 0x99/0xFF, about 60% opacity, so the footer background is a translucent
                // version of the scheme colour.
                await JS.changeBackgroundEmail(tps.colourStyle + "99", titText);
            }

            // Text contrast is worked out from the opaque scheme colour, not from the translucent
            // background actually painted.
            System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);
            ColorChange newColor = new();
            string content;
            // This is the same luminance split as the header. Below 127 the background counts as
            // dark and the text is lightened by 0.9; otherwise it is darkened by 0.65.
            if (!string.IsNullOrEmpty(tps.colourStyle) && color.R * 0.2126 + color.G * 0.7152 + color.B * 0.0722 < 127)
            {
                var bright1 = await newColor.ChangeColorBrightness(color, 0.9f);
                content = await newColor.ToHtmlHexadecimal(bright1);
                if (content != "" && content != null)
                {
                    // All three text blocks get the same colour: the address paragraph, the
                    // "Contact" heading and the contact lines. titleTextCol2 and titleTextCol3 are
                    // assigned while the markup renders, e.g. "footer" gives "footer2" and
                    // "footer3". They stay unset until the component has rendered once.
                    await JS.changeColor(content, titleTextCol);
                    await JS.changeColor(content, titleTextCol2);
                    await JS.changeColor(content, titleTextCol3);
                }
            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                var brighter = await newColor.ChangeColorBrightness(color, -0.65f);
                content = await newColor.ToHtmlHexadecimal(brighter);
                if (content != "" && content != null)
                {
                    await JS.changeColor(content, titleTextCol);
                    await JS.changeColor(content, titleTextCol2);
                    await JS.changeColor(content, titleTextCol3);
                }
            }
            // Font family goes to the same three ids, in the same order as the colours.
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);
            await JS.changeFont(tps.fontStyle, titleTextCol3);
            // Address and contact lines are base + 2 and the heading is base + 6. With fontSize 12
            // that gives 14px, 18px and 14px.
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol);
            await JS.changeFontSize(tps.fontSize + 6, titleTextCol2);
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol3);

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
            // The order is stored first. Colours, fonts and sizes are then pushed again through
            // JS.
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
            // The job is stored first. Colours, fonts and sizes are then pushed again through JS.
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
