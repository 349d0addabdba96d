/*
 * Renders a coloured header band in email table markup. For the instance whose titText is
 * "headerText1" it also shows a centred line with the order's quote reference. The setters store a
 * template id, an order, an invoice or a job in tps. The order, invoice and job setters then run
 * setColorScheme, which uses TemplateJsInterop to set the text colour from tps.colourStyle, choose
 * a band background from that colour's luminance, and apply the font at a size four above
 * tps.fontSize. The interop finds its elements by the titText and titleTextCol ids, so it can act
 * only on elements that have already been rendered.
 */
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.shared.Helpers;
using System.Drawing;

namespace mibetix.PDFQuoteTemplates.Email
{
    [Route("/PDFQuoteTemplates/HeaderPage")]
    public class HeaderPage : PDFBase, IDisposable, IAsyncDisposable
    {
        [Parameter]
        public string titleText { get; set; } = "Blank";
        /// <summary>
        /// Created on the first render and released by the disposal methods.
        /// </summary>
        DotNetObjectReference<HeaderPage> objectReference;
        private TemplateJsInterop JS { get; set; }

        /// <summary>
        /// Serves as the id of the outer div, the element that receives the background change, and
        /// the value that decides whether the reference line is rendered.
        /// </summary>
        [Parameter]
        public string titText { get; set; }
        /// <summary>
        /// Id of the reference span, which receives the colour and font changes. Instances that do
        /// not render the reference have no element with this id.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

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
        protected override Task OnParametersSetAsync()
        {


            return base.OnParametersSetAsync();
        }

        /// <summary>
        /// Only records the template id. There is no interop call and no re-render.
        /// </summary>
        public async Task<bool> setTemplateID(long tempID)
        {
            tps.templateID = tempID;
            return true;
        }

        /// <summary>
        /// A null size leaves tps.thePage.TitleAlign unchanged. Any other value is copied across,
        /// which needs tps.thePage to be non-null.
        /// </summary>
        public async Task setAlign(int? size)
        {
            if (size != null)
            {
                tps.thePage.TitleAlign = size ?? 1;
            }
        }


        /// <summary>
        /// Makes a new interop wrapper on each call and keeps it in JS so that DisposeAsync can
        /// release it.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            // The text colour is pushed only when colourStyle has a value.
            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                await JS.changeColor(tps.colourStyle, titleTextCol);

            }
            // FromHtml parses a hex string into channels. For example, "#336699" gives R=51, G=102
            // and B=153.
            Color cc = System.Drawing.ColorTranslator.FromHtml(tps.colourStyle);
            ColorChange cd = new ColorChange();
            // A weighted sum on a 0 to 255 scale, with green counting most. For #336699: 0.2126×51
            // + 0.7152×102 + 0.0722×153 ≈ 10.84 + 72.95 + 11.05 = 94.84.
            double y = (0.2126) * cc.R + (0.7152) * cc.G + (0.0722) * cc.B;
            // Colours with a score below 127, such as 94.84 above, take the 0.90 factor. Other
            // non-empty colours take -0.65. An empty colourStyle skips both branches and leaves
            // the background untouched.
            if (!string.IsNullOrEmpty(tps.colourStyle) && y < 127)
            {
                var txt = await cd.ChangeColorBrightness(cc, 0.90f);
                var col = await cd.ToHtmlHexadecimal(txt);
                // An empty or null hex result skips the background change rather than sending an
                // empty colour.
                if (col != "" && col != null)
                {
                    await JS.changeBackgroundEmail(col, titText);

                }
            }
            else if (!string.IsNullOrEmpty(tps.colourStyle))
            {
                var txt = await cd.ChangeColorBrightness(cc, -0.65f);
                var col = await cd.ToHtmlHexadecimal(txt);
                if (col != "" && col != null)
                {
                    await JS.changeBackgroundEmail(col, titText);

                }
            }
            // Font and size are applied even when no colour is set. For example, a tps.fontSize of
            // 12 gives 16.
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize + 4, titleTextCol);
        }

        /// <summary>
        /// Stores the order and then restyles. StateHasChanged is not called, so the reference line
        /// shows the new order only on a later render.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Fills tps.invoice, which this component's rendering never reads. Only the restyling has
        /// a visible effect.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
            await setColorScheme();
            return true;
        }

        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Builds the band by hand. The reference block is the only conditional part, and it opens
        /// and closes its own three elements, so the closes after it stay balanced either way.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n");

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "count-row-container-email v-row-padding--vertical");
            builder.AddAttribute(4, "style", "padding: 16px 18px;");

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
            // The overload without a value adds a boolean attribute set to true, so the table gets
            // a bare style attribute.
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
            // The inline white colour applies to this div. setColorScheme can still recolour the
            // span inside it through titleTextCol.
            builder.AddAttribute(30, "style", "color: #ffffff; line-height: 140%; text-align: left; word-wrap: break-word;");

            // Only the instance whose titText is "headerText1" shows the reference, and then only
            // when a page and a reference exist. Other instances render an empty coloured band.
            // Because of the short-circuit, tps.order is read only after the first two checks
            // pass, and a null order counts as having no reference.
            if (tps.thePage != null && titText == "headerText1" && tps.order?.UserDefinedReference != null)
            {
                builder.OpenElement(31, "p");
                builder.AddAttribute(32, "style", "line-height: 140%; text-align: center; margin:0px");

                builder.OpenElement(33, "span");
                builder.AddAttribute(34, "style", " line-height: 50.4px;");

                builder.OpenElement(35, "span");
                builder.AddAttribute(36, "id", titleTextCol);
                builder.AddAttribute(37, "style", "line-height: 50.4px; ");
                builder.AddContent(38, "Quote Reference- ");
                // The order is known to be non-null here because of the condition above.
                // AddContent encodes the reference text.
                builder.AddContent(39, tps.order.UserDefinedReference);
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }

            // These closes and the six that follow end the div, td, tr, tbody, table and then the
            // six outer divs, innermost first.
            builder.CloseElement(); // div
            builder.CloseElement(); // td
            builder.CloseElement(); // tr
            builder.CloseElement(); // tbody
            builder.CloseElement(); // table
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
        /// Releases the last interop wrapper first and then the object reference. Both may be null
        /// if the component never rendered or was never restyled.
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
