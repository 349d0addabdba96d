/*
 * Renders a validity notice for a PDF template page. A grey-backed wrapper holds one paragraph of
 * the page's ValidText, shown only when ValidTextShow is true, and a style block for the
 * quote-intro and quote-days classes follows it. setOrder or setJob stores the order or job on the
 * shared tps state and then calls setColorScheme. That method applies the page font, and a size 2
 * above the base size, to the paragraph whose id is titleTextCol through JavaScript interop. No
 * background or text colour is changed here.
 */
using Microsoft.JSInterop;
using mibetix.PDFTemplates.Basic;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace mibetix.PDFTemplates.Basic
{
    [Route("/PDFTemplates/ValidForPage")]
    public class ValidForPage : PDFBase, IDisposable, IAsyncDisposable
    {
        [Parameter] public string Logo { get; set; } = "Dear Alex";
        [Parameter] public string DaysSummary { get; set; } = "30";
        /// <summary>
        /// Id given to the notice paragraph and the target of the font and size calls.
        /// </summary>
        [Parameter] public string titleTextCol { get; set; }
        [Parameter] public string titleTextCol2 { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        private DotNetObjectReference<ValidForPage> ObjectReference; 
        /// <summary>
        /// Rebuilt on each setColorScheme call; DisposeAsync releases the current one.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        /// <summary>
        /// Written as raw markup after every wrapper element has closed. The quote-days rule styles
        /// the innermost div that holds the notice.
        /// </summary>
        private const string PageStyles = "<style>\n        .quote-intro {\n        \n            color: #525d6c;\n            padding: 25px 15px;\n               /* width: 925px;\n    margin: auto;*/\n        }\n\n\n         .quote-days {\n        \n            color: #525d6c;\n            padding: 5px 15px;\n               /* width: 925px;\n    margin: auto;*/\n        }\n    </style>";



        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                // The reference is created once, after the first render.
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
        /// Only font and size are set. The paragraph may be absent when ValidTextShow is off, yet
        /// the calls still target its id.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            await JS.changeFont(tps.fontStyle, titleTextCol);
            // The base size plus 2, so 12 becomes 14.
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol);
        }
        /// <summary>
        /// Stores the order on the shared state, restyles, and returns true.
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
        /// Releases only the object reference, not the interop wrapper.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same outer table layout as the title section, with a grey background and three nested
        /// divs around the notice.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
            builder.AddAttribute(3, "style", "padding: 0px;background-color: #f6f7f7;");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "count-row");
            builder.AddAttribute(6, "style", "padding-top: 5px;Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "count-column count-column-100");
            builder.AddAttribute(11, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "style", "width: 100% !important;");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            builder.OpenElement(16, "table");
            builder.AddAttribute(17, "role", "presentation");
            builder.AddAttribute(18, "cellpadding", "0");
            builder.AddAttribute(19, "cellspacing", "0");
            builder.AddAttribute(20, "width", "100%");
            builder.AddAttribute(21, "border", "0");
            builder.OpenElement(22, "tbody");
            builder.OpenElement(23, "tr");
            builder.OpenElement(24, "td");
            builder.AddAttribute(25, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px 10px;");
            builder.AddAttribute(26, "align", "left");
            builder.OpenElement(27, "div");
            builder.OpenElement(28, "div");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "quote-days");

            // Needs both page settings and a ValidTextShow flag equal to true; otherwise the
            // innermost div stays empty.
            if (tps.thePage != null && tps.thePage.ValidTextShow == true)
            {
                builder.OpenElement(31, "p");
                builder.AddAttribute(32, "id", titleTextCol);
                builder.AddContent(33, tps.thePage.ValidText);
                builder.CloseElement();
            }

            // three inner divs, td, tr, tbody, table and the six outer divs
            for (int i = 0; i < 13; i++)
            {
                // Thirteen closes match the thirteen OpenElement calls made before the conditional
                // paragraph, which closes itself.
                builder.CloseElement();
            }

            // Sequence numbers continue after the conditional block, so these frames keep stable
            // numbers whether or not the paragraph renders.
            builder.AddMarkupContent(34, "\n\n\n");
            builder.AddMarkupContent(35, PageStyles);
        }

        /// <summary>
        /// Disposes the interop wrapper, then the object reference.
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
        /// Synchronous path that releases only the object reference.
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
