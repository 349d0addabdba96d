/*
 * Renders one section heading of a PDF template page. The heading text comes from the shared page
 * settings, chosen by the section key in titText, and it is aligned by the page's TitleAlign
 * value. setOrder or setJob stores an order or job on the shared tps state and then calls
 * setColorScheme. That method uses JavaScript interop to set the section background to the chosen
 * colour style, pick a lighter or darker text colour from that colour's luminance, and apply font
 * and size. The ids that BuildRenderTree writes (titText and titleTextCol) are the same values
 * passed to those interop calls.
 */
using Microsoft.JSInterop;

using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace mibetix.PDFTemplates.Basic
{
    [Route("/PDFTemplates/TitlePage")]
    public class TitlePage : PDFBase, IDisposable, IAsyncDisposable
    {
        [Parameter] public string titleText { get; set; } = "Blank";
        /// <summary>
        /// Section key: it is the outer div's id, the background target in setColorScheme, and the
        /// selector in getTitleContent.
        /// </summary>
        [Parameter] public string titText { get; set; }
        /// <summary>
        /// Id of the inner span that holds the title text; it is the target of the colour, font and
        /// size calls.
        /// </summary>
        [Parameter] public string titleTextCol { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Created after the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<TitlePage> ObjectReference;
        /// <summary>
        /// A new wrapper is built on each setColorScheme call; DisposeAsync releases whichever one
        /// is current.
        /// </summary>
        private TemplateJsInterop JS { get; set; }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                // Only the first render creates the reference, so later renders keep the same one.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        protected override  async Task OnInitializedAsync()
        {
        }
        protected override Task OnParametersSetAsync()
        {

            return base.OnParametersSetAsync();
        }
        /// <summary>
        /// A null size leaves the alignment unchanged; getTitleAlignment maps 0, 1 and 2, and any
        /// other stored value hides the title.
        /// </summary>
        public async Task setAlign(int? size)
        {
            if (size != null)
            {
                tps.thePage.TitleAlign = size.Value;
            }
        }
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            // The background is changed only when a colour style is set.
            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                await JS.changeBackground(tps.colourStyle, titText);
            }
            System.Drawing.Color theColor = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);
            ColorChange change = new ColorChange();
            // Weighted luminance on a 0 to 255 scale. For #336699: 51*0.2126 + 102*0.7152 +
            // 153*0.0722 is about 94.8, which is below 127, so the text is brightened. For white
            // it is 255, so the text is darkened by 0.65 instead.
            if (!string.IsNullOrEmpty(tps.colourStyle) && theColor.R * 0.2126 + theColor.G * 0.7152 + theColor.B * 0.0722 < 127)
            {
                // dark color, use bright font
                System.Drawing.Color newColor = await change.ChangeColorBrightness(theColor, 0.9f);
                string newColOne = await change.ToHtmlHexadecimal(newColor);
                // Only a non-empty hex result is sent to the span.
                if (newColOne != "" && newColOne != null)
                {
                    await JS.changeColor(newColOne, titleTextCol);
                }
            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                // bright color, so dark text
                System.Drawing.Color newColor = await change.ChangeColorBrightness(theColor, -0.65f);
                string newColOne = await change.ToHtmlHexadecimal(newColor);
                if (newColOne != "" && newColOne != null)
                {
                    await JS.changeColor(newColOne, titleTextCol);
                }
            }

            // Font and size are applied whether or not a colour was set. The heading size is the
            // base size plus 10, so 12 becomes 22.
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize + 10, titleTextCol);
        }
        /// <summary>
        /// Stores the order on the shared state, then restyles; it returns true once styling
        /// completes.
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
        /// Releases only the object reference; the interop wrapper is left to DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Maps 0 to left, 1 to center and 2 to right; any other value returns null, which
        /// suppresses the title paragraph.
        /// </summary>
        private string getTitleAlignment()
        {
            switch (tps.thePage.TitleAlign)
            {
                case 0:
                    return "left";
                case 1:
                    return "center";
                case 2:
                    return "right";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Each known key selects one title from the page settings; any other key returns null and
        /// no title is rendered.
        /// </summary>
        private string getTitleContent()
        {
            switch (titText)
            {
                case "titleText1":
                    return tps.thePage.introdutionTitle;
                case "titleText2":
                    return tps.thePage.quoteitemsTitle;
                case "titleText4":
                    return tps.thePage.summaryTitle;
                case "titleText5":
                    return tps.thePage.termsTitle;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a fixed table-based layout. The sequence numbers are constants so the renderer
        /// can match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(4, "style", "padding: 24px 18px;");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "count-row");
            builder.AddAttribute(7, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "count-column count-column-100");
            builder.AddAttribute(12, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "style", "width: 100% !important;");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.OpenElement(17, "table");
            builder.AddAttribute(18, "style");
            builder.AddAttribute(19, "role", "presentation");
            builder.AddAttribute(20, "cellpadding", "0");
            builder.AddAttribute(21, "cellspacing", "0");
            builder.AddAttribute(22, "width", "100%");
            builder.AddAttribute(23, "border", "0");
            builder.OpenElement(24, "tbody");
            builder.OpenElement(25, "tr");
            builder.OpenElement(26, "td");
            builder.AddAttribute(27, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            builder.AddAttribute(28, "align", "left");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "style", "color: #ffffff; line-height: 140%; text-align: left; word-wrap: break-word;");

            // The paragraph is emitted only when page settings exist and both alignment and
            // content resolve. Otherwise the wrapper elements render empty.
            if (tps.thePage != null)
            {
                string alignment = getTitleAlignment();
                string content = getTitleContent();
                if (alignment != null && content != null)
                {
                    builder.OpenElement(31, "p");
                    // The resolved alignment is spliced into the inline style, giving for example
                    // text-align: center.
                    builder.AddAttribute(32, "style", "line-height: 140%; text-align: " + alignment + "; margin:0px");
                    builder.OpenElement(33, "span");
                    builder.AddAttribute(34, "style", " line-height: 50.4px;");
                    builder.OpenElement(35, "span");
                    builder.AddAttribute(36, "id", titleTextCol);
                    builder.AddAttribute(37, "style", "line-height: 50.4px; ");
                    builder.AddContent(38, content);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // div, td, tr, tbody, table and the six outer divs
            for (int i = 0; i < 11; i++)
            {
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Releases the interop wrapper first, then the object reference.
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
        /// Synchronous path; it disposes only the object reference.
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
