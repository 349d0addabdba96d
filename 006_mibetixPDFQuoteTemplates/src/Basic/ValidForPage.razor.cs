/*
 * Renders the quote's validity notice as a hand-built Blazor component: a fixed table layout on a
 * light grey background that holds a paragraph with tps.thePage.ValidText. The paragraph appears
 * only when page settings exist and ValidTextShow is true. setOrder, setInvoice and setJob store
 * their argument in the shared tps state and then run setColorScheme. setColorScheme sets only the
 * font family and size of the element whose id is titleTextCol. A style block for the quote-intro
 * and quote-days classes is emitted after the layout.
 */
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace mibetix.PDFQuoteTemplates.Basic
{
    [Route("/PDFQuoteTemplates/ValidForPage")]
    public class ValidForPage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Replaced with a new wrapper on each setColorScheme call.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
  
        [Parameter] public string Logo { get; set; } = "Dear Alex";
        [Parameter] public string DaysSummary { get; set; } = "30";
        /// <summary>
        /// Id of the validity paragraph; the font calls in setColorScheme find the element by this
        /// id, so the two must match.
        /// </summary>
        [Parameter] public string titleTextCol { get; set; }
        [Parameter] public string titleTextCol2 { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        DotNetObjectReference<ValidForPage> ObjectReference;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created on the first render only and released by the dispose methods.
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
            __builder.AddAttribute(2, "class", "count-row-container v-row-padding--vertical");
            __builder.AddAttribute(3, "style", "padding: 0px;background-color: #f6f7f7;");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "count-row");
            __builder.AddAttribute(6, "style", "padding-top: 5px;Margin: 0 auto;min-width: 320px;max-width: 900px;overflow-wrap: break-word;background-color: transparent;word-wrap: break-word;word-break: break-word;");
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "style", "border-collapse: collapse;display: table;width: 100%;background-color: transparent;");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "count-column count-column-100");
            __builder.AddAttribute(11, "style", "max-width: 320px;min-width: 900px;display: table-cell;vertical-align: top;");
            __builder.OpenElement(12, "div");
            __builder.AddAttribute(13, "style", "width: 100% !important;");
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "style", "padding: 0px;border-top: 0px solid transparent;border-left: 0px solid transparent;border-right: 0px solid transparent;border-bottom: 0px solid transparent;");
            __builder.OpenElement(16, "table");
            __builder.AddAttribute(17, "role", "presentation");
            __builder.AddAttribute(18, "cellpadding", "0");
            __builder.AddAttribute(19, "cellspacing", "0");
            __builder.AddAttribute(20, "width", "100%");
            __builder.AddAttribute(21, "border", "0");
            __builder.OpenElement(22, "tbody");
            __builder.OpenElement(23, "tr");
            __builder.OpenElement(24, "td");
            __builder.AddAttribute(25, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px 10px;");
            __builder.AddAttribute(26, "align", "left");
            __builder.OpenElement(27, "div");
            __builder.OpenElement(28, "div");
            __builder.OpenElement(29, "div");
            // The quote-days class supplies the grey text colour and padding from the style block
            // emitted at the end.
            __builder.AddAttribute(30, "class", "quote-days");

            // ValidTextShow is compared with true, so null and false both hide the paragraph, and
            // a missing thePage hides it as well.
            if (tps.thePage != null && tps.thePage.ValidTextShow == true)
            {
                __builder.OpenElement(31, "p");
                __builder.AddAttribute(32, "id", titleTextCol);
                __builder.AddContent(33, tps.thePage.ValidText);
                __builder.CloseElement();
            }

            // Closes the thirteen elements opened above; this count has to match the OpenElement
            // calls, or the render tree is left unbalanced.
            for (int i = 0; i < 13; i++)
            {
                __builder.CloseElement();
            }

            // Added after every element is closed, so the whitespace and style block sit beside
            // the outer div rather than inside it.
            __builder.AddMarkupContent(34, "\n\n\n");
            __builder.AddMarkupContent(35, "<style>\n        .quote-intro {\n        \n            color: #525d6c;\n            padding: 25px 15px;\n        }\n\n\n         .quote-days {\n        \n            color: #525d6c;\n            padding: 5px 15px;\n        }\n    </style>");
        }

        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(this.tps.fontStyle, this.titleTextCol);
            // Validity text is two units above the shared base font size, smaller than the
            // heading's +10 offset.
            await JS.changeFontSize(this.tps.fontSize + 2, this.titleTextCol);
        }
        public async Task<bool> setOrder(MiniOrder oo)
        {
            this.tps.order = oo;
            await setColorScheme();
            return true;
        }
        /// <summary>
        /// Same as setOrder but for an invoice; it returns true in every case.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            this.tps.invoice = oo;
            await setColorScheme();
            return true;
        }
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
        /// Disposes the most recent interop wrapper, if any, then the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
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
