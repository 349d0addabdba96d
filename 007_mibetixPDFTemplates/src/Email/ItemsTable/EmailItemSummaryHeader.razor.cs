/*
 * Renders the fixed "Total for each area" heading above the email quote summary and colours it
 * from tps.colourStyle. setOrder and setJob store their argument on the shared tps state and await
 * setColorScheme. That method sends the style, with "99" appended, as the titText block's
 * background. It then picks a text colour for the titleTextCol span from the style's luminance and
 * sets the font at a size three above tps.fontSize. The dispose methods release the first-render
 * object reference, and DisposeAsync also releases the latest interop helper.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Email.ItemsTable
{
    [Route("/PDFTemplates/EmailItemSummaryHeader")]
    public class EmailItemSummaryHeader : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and null until then.
        /// </summary>
        DotNetObjectReference<EmailItemSummaryHeader> ObjectReference;
        private TemplateJsInterop JS { get; set; }

        [Parameter]
        public string itemTotalPrice { get; set; } = "$123";

        [Parameter]
        public string itemName { get; set; } = "Description text";

        /// <summary>
        /// The outer div id; setColorScheme sends its background colour to this id.
        /// </summary>
        [Parameter]
        public string titText { get; set; }

        [Parameter]
        public string titleTextCol { get; set; }

        /// <summary>
        /// This is not a [Parameter], so Blazor never sets it from markup.
        /// </summary>
        public string titleTextCol2 { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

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

        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                // The suffix is appended to the raw string, so "#336699" is sent as "#33669999".
                await JS.changeBackgroundEmail((tps.colourStyle + "99"), titText);
            }
            // Parsed even for an empty style; the IsNullOrEmpty checks below keep it out of both
            // branches.
            var colorFromHex = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);

            ColorChange dln = new ColorChange();

            // Uses the same luminance split at 127 as the header page, but here the adjusted
            // colour becomes the text colour rather than a background. A dark style is passed with
            // 0.9 and a light one with -0.65.
            if (!string.IsNullOrEmpty(tps.colourStyle) && ((colorFromHex.R * 0.2126) + (colorFromHex.G * 0.7152) + (colorFromHex.B * 0.0722)) < 127)
            {
                var valss = await dln.ChangeColorBrightness(colorFromHex, 0.9f);
                var wisss = await dln.ToHtmlHexadecimal(valss);

                // An empty or null hex result leaves the text colour as it was.
                if (wisss != "" && wisss != null)
                {
                    await JS.changeColor(wisss, titleTextCol);
                }
            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                var valss = await dln.ChangeColorBrightness(colorFromHex, -0.65f);
                var wisss = await dln.ToHtmlHexadecimal(valss);

                if (wisss != "" && wisss != null)
                {
                    await JS.changeColor(wisss, titleTextCol);
                }
            }

            await JS.changeFont(tps.fontStyle, titleTextCol);
            // The heading is three above the shared size, so 14 becomes 17.
            await JS.changeFontSize((tps.fontSize + 3), titleTextCol);
        }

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

        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n\n        ");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "row quote-summary-email-header font-heading");
            builder.AddAttribute(4, "b-albqvomsd5");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "text-align: left;float:left;width:100%");
            builder.AddAttribute(7, "b-albqvomsd5");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "quote-summary-email-row");
            builder.AddAttribute(10, "style", "padding-bottom:10px;padding-top:5px");
            builder.AddAttribute(11, "b-albqvomsd5");
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "id", titleTextCol);
            builder.AddAttribute(14, "b-albqvomsd5");
            // Fixed heading text, the same for every order.
            builder.AddContent(15, "Total for each area");
            builder.CloseElement(); // span
            builder.CloseElement(); // row
            builder.CloseElement(); // div
            builder.CloseElement(); // header
        }

        /// <summary>
        /// Disposes the interop helper when setColorScheme has run, and then the object reference.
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
