/*
 * Renders one section heading of a quote PDF as a Blazor component whose markup is built by hand
 * in BuildRenderTree, and restyles that heading through JavaScript. The heading text and alignment
 * come from the shared tps.thePage settings. titText picks which title field to show and also
 * serves as the outer div's id. After the host passes an order or job to setOrder or setJob,
 * setColorScheme runs and sends background, text colour, font and font size to the browser,
 * addressing the span whose id is titleTextCol. Disposal releases the interop wrapper and the .NET
 * object reference created on first render.
 */
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.Helpers;
using Microsoft.AspNetCore.Components;
using System.Drawing;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace mibetix.PDFQuoteTemplates.Basic
{
    [Route("/PDFQuoteTemplates/TitlePage")]
    public class TitlePage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// A new interop wrapper is created on every setColorScheme call, and DisposeAsync disposes
        /// whichever instance was made last.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        [Parameter] public string titleText { get; set; } = "Blank";

        /// <summary>
        /// Selects the title field and becomes the outer div's id, which changeBackground targets.
        /// </summary>
        [Parameter] public string titText { get; set; }
        /// <summary>
        /// Id given to the inner title span; every font and colour call in setColorScheme addresses
        /// this element.
        /// </summary>
        [Parameter] public string titleTextCol { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        DotNetObjectReference<TitlePage> ObjectReference;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created on the first render only, so later renders keep the same reference for
                // the dispose methods to release.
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

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<!doctype html>\n");
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "id", titText);
            __builder.AddAttribute(3, "class", "count-row-container v-row-padding--vertical");
            __builder.AddAttribute(4, "style", "padding: 24px 18px;");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "count-row");
            __builder.AddAttribute(7, "style", "Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            __builder.OpenElement(10, "div");
            __builder.AddAttribute(11, "class", "count-column count-column-100");
            __builder.AddAttribute(12, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "style", "width: 100% !important;");
            __builder.OpenElement(15, "div");
            __builder.AddAttribute(16, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            __builder.OpenElement(17, "table");
            __builder.AddAttribute(18, "style");
            __builder.AddAttribute(19, "role", "presentation");
            __builder.AddAttribute(20, "cellpadding", "0");
            __builder.AddAttribute(21, "cellspacing", "0");
            __builder.AddAttribute(22, "width", "100%");
            __builder.AddAttribute(23, "border", "0");
            __builder.OpenElement(24, "tbody");
            __builder.OpenElement(25, "tr");
            __builder.OpenElement(26, "td");
            __builder.AddAttribute(27, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px;");
            __builder.AddAttribute(28, "align", "left");
            __builder.OpenElement(29, "div");
            __builder.AddAttribute(30, "style", "color: #ffffff; line-height: 140%; text-align: left; word-wrap: break-word;");

            // Without page settings nothing is written inside the text div, but the wrapper
            // elements are still opened and closed around it.
            if (tps.thePage != null)
            {
                // TitleAlign codes 0, 1 and 2 map to CSS alignments; any other value, including
                // null, gives null and suppresses the title.
                string align = tps.thePage.TitleAlign switch
                {
                    0 => "left",
                    1 => "center",
                    2 => "right",
                    _ => null
                };
                // Only these four ids have a title; for example titText "titleText3" gives null,
                // so no title markup is rendered.
                string text = titText switch
                {
                    "titleText1" => tps.thePage.introdutionTitle,
                    "titleText2" => tps.thePage.quoteitemsTitle,
                    "titleText4" => tps.thePage.summaryTitle,
                    "titleText5" => tps.thePage.termsTitle,
                    _ => null
                };
                if (align != null && text != null)
                {
                    // RenderTitle takes sequence numbers 31 to 38, which follow the last fixed
                    // number, 30, used above.
                    RenderTitle(__builder, 31, align, text);
                }
            }

            // Closes the eleven elements opened above, from the innermost text div out to the
            // outer container; this count must change whenever an element is added or removed.
            for (int i = 0; i < 11; i++)
            {
                __builder.CloseElement();
            }
        }

        /// <summary>
        /// Writes a p element carrying the alignment, holding two nested spans; the inner span gets
        /// titleTextCol as its id and holds the text. It uses seq through seq+7 and closes all
        /// three elements itself.
        /// </summary>
        private void RenderTitle(RenderTreeBuilder builder, int seq, string align, string text)
        {
            builder.OpenElement(seq, "p");
            builder.AddAttribute(seq + 1, "style", "line-height: 140%; text-align: " + align + "; margin:0px");
            builder.OpenElement(seq + 2, "span");
            builder.AddAttribute(seq + 3, "style", " line-height: 50.4px;");
            builder.OpenElement(seq + 4, "span");
            builder.AddAttribute(seq + 5, "id", titleTextCol);
            builder.AddAttribute(seq + 6, "style", "line-height: 50.4px; ");
            builder.AddContent(seq + 7, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

         /// <summary>
         /// Stores a new alignment code in the shared page settings, and null leaves the current
         /// value. Nothing here requests a re-render, so the change shows on the next render.
         /// </summary>
         public async Task setAlign(int? size)
        {
            if (size != null)
            {
                this.tps.thePage.TitleAlign = size;
            }
        }
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            // The background is changed only when a non-empty colour style is present.
            if (this.tps.colourStyle != "" && this.tps.colourStyle != null)
            {
                await JS.changeBackground(this.tps.colourStyle, this.titText);
            }
            var rgb = ColorTranslator.FromHtml(this.tps.colourStyle);
            ColorChange change = new ColorChange();
            // Relative luminance with Rec. 709 weights picks the text colour: below 127 the
            // background counts as dark and brightness factor 0.9 is used, otherwise -0.65. For
            // example, #336699 gives 51*0.2126 + 102*0.7152 + 153*0.0722 ≈ 94.8, so the 0.9 branch
            // runs.
            if (rgb.R * 0.2126 + rgb.G * 0.7152 + rgb.B * 0.0722 < 127)
            {
                var bright = await change.ChangeColorBrightness(rgb, (float)0.9);
                var result = await change.ToHtmlHexadecimal(bright);
                // An empty or null hex result skips the colour change.
                if (result != "" && result != null)
                {
                    await JS.changeColor(result, this.titleTextCol);
                }
            }
            else
            {
                var bright = await change.ChangeColorBrightness(rgb, (float)-0.65);
                var result = await change.ToHtmlHexadecimal(bright);
                if (result != "" && result != null)
                {
                    await JS.changeColor(result, this.titleTextCol);
                }
            }
            await JS.changeFont(this.tps.fontStyle, this.titleTextCol);
            // Title text is sized ten units above the shared base font size.
            await JS.changeFontSize(this.tps.fontSize+10, this.titleTextCol);
        }
        /// <summary>
        /// Stores the order in shared state, then reapplies the styling; the result is always true.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo) {
            this.tps.order = oo;
            await setColorScheme();
            return true;
        }
        /// <summary>
        /// Same as setOrder but for a job.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {
            this.tps.job = jj;
            await setColorScheme();
            return true;
        }
        public async void DisposeOld()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Disposes the interop wrapper if setColorScheme has run, then the object reference if the
        /// first render happened.
        /// </summary>
        public async ValueTask DisposeAsync() {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Synchronous disposal releases only the object reference, not the interop wrapper.
        /// </summary>
        public async void Dispose()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
