/*
 * Renders a single-line footer band in email table markup: a white row 76px high holding one
 * centred black text span. The outer div takes its id from titText and the text span takes its id
 * from titleTextCol. setColorScheme uses the span id to apply tps.fontStyle and a size two below
 * tps.fontSize through TemplateJsInterop. setOrder and setJob store the order or job in tps and
 * then run setColorScheme, so the span they target has to be in the page already, which is only
 * true after the component has rendered.
 */
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace mibetix.PDFQuoteTemplates.Email
{
    [Route("/PDFQuoteTemplates/EmailPoweredByPrisaTo")]
    public class EmailPoweredByPrisaTo : PDFBase, IDisposable, IAsyncDisposable
    {
        [Parameter]
        public string Title { get; set; } = "test title";
        [Parameter]
        public string QR { get; set; } = "1234";

        [Parameter]
        public string Date { get; set; } = "30/12/1981";
        /// <summary>
        /// Created on the first render and released by Dispose or DisposeAsync.
        /// </summary>
        DotNetObjectReference<EmailPoweredByPrisaTo> objectReference;
        private TemplateJsInterop JS { get; set; }

        /// <summary>
        /// Used as the id of the outermost div of the band.
        /// </summary>
        [Parameter]
        public string titText { get; set; }
        /// <summary>
        /// Id placed on the text span. setColorScheme passes this same id to every interop call, so
        /// it must match the rendered span for the font changes to reach it.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Guarded so that only one self-reference is created for each instance.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                objectReference = DotNetObjectReference.Create(this);
            }
        }
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Adds nothing and only defers to the base implementation.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {


            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Each call builds a fresh TemplateJsInterop and stores it in JS, and DisposeAsync later
        /// releases whatever JS holds. The font call and the size call run one after the other.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            // The footer text is drawn two sizes smaller than the base. For example, a
            // tps.fontSize of 14 gives 12.
            await JS.changeFontSize(tps.fontSize - 2, titleTextCol);
        }


        /// <summary>
        /// The order is stored before the interop runs, so it stays in tps even if setColorScheme
        /// throws. In that case the exception reaches the caller and true is never returned.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }
        /// <summary>
        /// Same sequence as setOrder, but it stores the job instead.
        /// </summary>
        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Builds the tree by hand with explicit sequence numbers. Every OpenElement must be
        /// matched, in reverse order, by a CloseElement, or the tree is malformed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");

            // When titText is null the id attribute gets a null value.
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "count-row-container-email v-row-padding--vertical");
            // The fixed 76px height and 20px padding give the band its size no matter what text it
            // holds.
            builder.AddAttribute(4, "style", "padding: 20px;height:76px;background-color: white");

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
            builder.AddAttribute(18, "role", "presentation");
            builder.AddAttribute(19, "cellpadding", "0");
            builder.AddAttribute(20, "cellspacing", "0");
            builder.AddAttribute(21, "width", "100%");
            builder.AddAttribute(22, "border", "0");

            builder.OpenElement(23, "tbody");
            builder.OpenElement(24, "tr");

            builder.OpenElement(25, "td");
            builder.AddAttribute(26, "style", "overflow-wrap:break-word;word-break:break-word;padding:0px 10px 0px;");
            builder.AddAttribute(27, "align", "left");

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "style", "line-height: 140%; text-align: center; word-wrap: break-word;overflow-wrap:break-word;");

            builder.OpenElement(30, "p");
            builder.AddAttribute(31, "style", "line-height: 140%; margin:0px");

            // This outer span wraps the styled text span and the line break that follows it.
            builder.OpenElement(32, "span");
            builder.AddAttribute(33, "style", " line-height: 19.6px;");

            builder.OpenElement(34, "span");
            builder.AddAttribute(35, "id", titleTextCol);
            builder.AddAttribute(36, "style", "color: black; line-height: 19.6px;");
            // AddContent HTML-encodes the text, so it appears literally.
            builder.AddContent(37, "Generated using estimator.example");
            // Closes the span that carries the titleTextCol id.
            builder.CloseElement();
            builder.AddMarkupContent(38, "<br>");
            // Closes the outer span, which leaves the p still open.
            builder.CloseElement();

            builder.CloseElement(); // p
            builder.CloseElement(); // div
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
            // These six closes match the six divs opened at sequence numbers 1 to 15, closing the
            // innermost first.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        public async void DisposeOld()
        {
            if (objectReference != null)
            {
                objectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases the interop wrapper created by setColorScheme, if one was made, and then the
        /// object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }

            if (objectReference != null)
            {
                objectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (objectReference != null)
            {
                objectReference?.Dispose();
            }
        }
    }
}
