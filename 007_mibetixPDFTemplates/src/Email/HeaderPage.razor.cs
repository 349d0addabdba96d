/*
 * Renders an email header band. Its only visible content, when titText is "headerText1", is a
 * centred "Quote Reference-" line built from tps.order.UserDefinedReference. setOrder and setJob
 * store their argument on the shared tps state and await setColorScheme. That method colours the
 * titleTextCol span with tps.colourStyle, derives a background for the titText block from the
 * colour's luminance, and sets the font at a size four above tps.fontSize. setTemplateID and
 * setAlign only write into tps; they neither restyle nor re-render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Drawing;
using System.Text.Json;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Email
{
    [Route("/PDFTemplates/HeaderPage")]
    public class HeaderPage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Set on the first render only and null-checked in every dispose method.
        /// </summary>
        DotNetObjectReference<HeaderPage> ObjectReference;
        /// <summary>
        /// Each setColorScheme call replaces this with a new helper, and only the latest one is
        /// disposed.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        [Parameter]
        public string titleText { get; set; } = "Blank";

        /// <summary>
        /// Becomes the outer div id and the target of changeBackgroundEmail; the value
        /// "headerText1" also switches on the quote reference line.
        /// </summary>
        [Parameter]
        public string titText { get; set; }

        [Parameter]
        public string titleTextCol { get; set; }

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

        /// <summary>
        /// Records the template id on tps and always returns true; nothing is re-rendered here.
        /// </summary>
        public async Task<bool> setTemplateID(long tempID)
        {
            tps.templateID = tempID;
            return true;
        }

        public async Task setAlign(int? size) 
        {
            // A null size leaves the current TitleAlign unchanged; tps.thePage must be set for a
            // non-null size.
            if (size != null)
            {
                tps.thePage.TitleAlign = (int)size;
            }
        }

        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            // The text colour is applied only when the style is non-empty.
            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                await JS.changeColor(tps.colourStyle, titleTextCol);
            }

            // Parsed even when the style is empty; the IsNullOrEmpty checks below keep such a
            // value out of both branches.
            var colorFromHex = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);

            ColorChange dln = new ColorChange();

            // Weighted luminance on a 0 to 255 scale, split at 127. For #336699 it is 51×0.2126 +
            // 102×0.7152 + 153×0.0722 ≈ 10.8 + 73.0 + 11.0 = 94.8, so the dark branch runs. White
            // gives 255 and takes the else branch.
            if (!string.IsNullOrEmpty(tps.colourStyle) && ((colorFromHex.R * 0.2126) + (colorFromHex.G * 0.7152) + (colorFromHex.B * 0.0722)) < 127)
            {
                // Dark colours are passed with a factor of 0.9, and the result is converted to a
                // hex string for the background.
                var valss = await dln.ChangeColorBrightness(colorFromHex, 0.9f);
                var wisss = await dln.ToHtmlHexadecimal(valss);

                // An empty or null conversion result leaves the background unchanged.
                if (wisss != "" && wisss != null)
                {
                    await JS.changeBackgroundEmail(wisss, titText);
                }
            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                // Light colours get a factor of -0.65 instead, the opposite sign from the dark
                // branch.
                var valss = await dln.ChangeColorBrightness(colorFromHex, -0.65f);
                var wisss = await dln.ToHtmlHexadecimal(valss);

                if (wisss != "" && wisss != null)
                {
                    await JS.changeBackgroundEmail(wisss, titText);
                }
            }

            await JS.changeFont(tps.fontStyle, titleTextCol);
            // Header text is four above the shared size, so a tps.fontSize of 14 becomes 18.
            await JS.changeFontSize((tps.fontSize + 4), titleTextCol);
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
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            // This id is what setColorScheme passes to changeBackgroundEmail.
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "count-row-container-email v-row-padding--vertical");
            builder.AddAttribute(4, "style", "padding: 16px 18px;");
            builder.AddAttribute(5, "b-9wpl18s8mc");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "count-row");
            builder.AddAttribute(8, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.AddAttribute(9, "b-9wpl18s8mc");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.AddAttribute(12, "b-9wpl18s8mc");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "count-column count-column-100");
            builder.AddAttribute(15, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.AddAttribute(16, "b-9wpl18s8mc");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "style", "width: 100% !important;");
            builder.AddAttribute(19, "b-9wpl18s8mc");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.AddAttribute(22, "b-9wpl18s8mc");
            builder.OpenElement(23, "table");
            builder.AddAttribute(24, "style");
            builder.AddAttribute(25, "role", "presentation");
            builder.AddAttribute(26, "cellpadding", "0");
            builder.AddAttribute(27, "cellspacing", "0");
            builder.AddAttribute(28, "width", "100%");
            builder.AddAttribute(29, "border", "0");
            builder.AddAttribute(30, "b-9wpl18s8mc");
            builder.OpenElement(31, "tbody");
            builder.AddAttribute(32, "b-9wpl18s8mc");
            builder.OpenElement(33, "tr");
            builder.AddAttribute(34, "b-9wpl18s8mc");
            builder.OpenElement(35, "td");
            builder.AddAttribute(36, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(37, "align", "left");
            builder.AddAttribute(38, "b-9wpl18s8mc");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "style", "color: #ffffff; line-height: 140%; text-align: left; word-wrap: break-word;");
            builder.AddAttribute(41, "b-9wpl18s8mc");
            // This line appears only when titText is "headerText1" and a reference exists.
            // tps.order must already be set whenever tps.thePage is non-null and titText is
            // "headerText1", because its reference is read here. For any other titText the header
            // renders as an empty padded band.
            if (tps.thePage != null && tps.thePage != null && titText == "headerText1" && tps.order.UserDefinedReference != null)
            {
                builder.OpenElement(42, "p");
                builder.AddAttribute(43, "style", "line-height: 140%; text-align: center; margin:0px");
                builder.AddAttribute(44, "b-9wpl18s8mc");
                builder.OpenElement(45, "span");
                builder.AddAttribute(46, "style", " line-height: 50.4px;");
                builder.AddAttribute(47, "b-9wpl18s8mc");
                builder.OpenElement(48, "span");
                builder.AddAttribute(49, "id", titleTextCol);
                builder.AddAttribute(50, "style", "line-height: 50.4px; ");
                builder.AddAttribute(51, "b-9wpl18s8mc");
                // The label and the reference go in as two separate text nodes, for example "Quote
                // Reference- " followed by the order's reference string.
                builder.AddContent(52, "Quote Reference- ");
                builder.AddContent(53, tps.order.UserDefinedReference);
                builder.CloseElement(); // span
                builder.CloseElement(); // span
                builder.CloseElement(); // p
            }
            builder.CloseElement(); // div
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
        /// Disposes the interop helper first, when one was created, and then the object reference.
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
