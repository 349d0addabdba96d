/*
 * Renders the heading row of an emailed items summary: a div whose id is titText wraps a span
 * whose id is titleTextCol. The span reads "Total" when tps holds an invoice flagged isInvoice,
 * and "Total for each area" otherwise. Styling is applied afterwards through TemplateJsInterop by
 * element id. setOrder, setInvoice and setJob each store their argument on tps and then call
 * setColorScheme, which tints the background from tps.colourStyle and picks a text colour from
 * that colour's luminance. A DotNetObjectReference is made on first render and released on
 * disposal.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Drawing;
using System.Text.Json;
using System.Threading.Tasks;
using mibetix.shared;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Size = System.Drawing.Size;

namespace mibetix.PDFQuoteTemplates.Email.ItemsTable
{
    [Route("/PDFQuoteTemplates/EmailItemSummaryHeader")]
    public class EmailItemSummaryHeader : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Added as a bare attribute to every element this component renders.
        /// </summary>
        private const string ScopeId = "b-dytvzlqep2";

        /// <summary>
        /// Created anew by each setColorScheme call, replacing any earlier instance. It stays null
        /// until then, which is why DisposeAsync checks it.
        /// </summary>
        private TemplateJsInterop JS { get; set; }

        [Parameter]
        public string itemTotalPrice { get; set; } = "$123";

        [Parameter]
        public string itemName { get; set; } = "Description text";


        [Parameter]
        public string titText { get; set; }

        [Parameter]
        public string titleTextCol { get; set; }

        public string titleTextCol2 { get; set; }

        /// <summary>
        /// Created only on the first render and disposed by Dispose, DisposeOld or DisposeAsync.
        /// </summary>
        private DotNetObjectReference<EmailItemSummaryHeader> ObjectReference;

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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n\n        ");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "id", titText);
            builder.AddAttribute(3, "class", "row quote-summary-email-header font-heading");
            builder.AddAttribute(4, ScopeId);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "text-align: left;float:left;width:100%");
            builder.AddAttribute(7, ScopeId);

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "quote-summary-email-row");
            builder.AddAttribute(10, "style", "padding-bottom:10px;padding-top:5px");
            builder.AddAttribute(11, ScopeId);

            // The two branches use separate sequence numbers (12–15 and 16–19), so the renderer's
            // diff treats the spans as different content when the label switches.
            if (tps.invoice != null && tps.isInvoice)
            {
                builder.OpenElement(12, "span");
                builder.AddAttribute(13, "id", titleTextCol);
                builder.AddAttribute(14, ScopeId);
                builder.AddContent(15, "Total");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(16, "span");
                builder.AddAttribute(17, "id", titleTextCol);
                builder.AddAttribute(18, ScopeId);
                builder.AddContent(19, "Total for each area");
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }


        /// <summary>
        /// Targets elements by the ids titText and titleTextCol, so it only has an effect once the
        /// component has rendered them.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            if (tps.colourStyle != "" && tps.colourStyle != null)
            {
                // Appends "99" to the colour string, so "#336699" is sent as "#33669999".
                await JS.changeBackgroundEmail(tps.colourStyle + "99", titText);

            }

            // ColorTranslator.FromHtml returns Color.Empty for a null or empty string, with all
            // channels 0. That case falls into the dark branch below, where the IsNullOrEmpty
            // guard stops changeColor.
            System.Drawing.Color color = ColorTranslator.FromHtml(tps.colourStyle);

            // Weighted luminance using the Rec. 709 coefficients. For #336699 this is 51·0.2126 +
            // 102·0.7152 + 153·0.0722 ≈ 94.8, which takes the dark branch; white gives 255 and
            // takes the other branch.
            double d = color.R * 0.2126 + color.G * 0.7152 + color.B * 0.0722;

            ColorChange colorChange = new ColorChange();
            // A dark background passes a brightness factor of 0.9; a light one (luminance 127 or
            // more) passes -0.65.
            if (d < 127)
            {
                System.Drawing.Color colo = await colorChange.ChangeColorBrightness(color, 0.9f);
                String hexFirstValue = await colorChange.ToHtmlHexadecimal(colo);
                if (hexFirstValue != "" && hexFirstValue != null && !string.IsNullOrEmpty(tps.colourStyle))
                {
                    await JS.changeColor(hexFirstValue, titleTextCol);
                }
            }
            else
            {
                System.Drawing.Color colo = await colorChange.ChangeColorBrightness(color, -0.65f);
                String hexFirstValue = await colorChange.ToHtmlHexadecimal(colo);
                if (hexFirstValue != "" && hexFirstValue != null && !string.IsNullOrEmpty(tps.colourStyle))
                {

                    await JS.changeColor(hexFirstValue, titleTextCol);
                }


            }

            // Font and size are applied even when no colour is set. The heading gets tps.fontSize
            // + 3, while the totals rows pass tps.fontSize unchanged.
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize + 3, titleTextCol);
        }


        /// <summary>
        /// Always returns true. The order is stored on tps before restyling, so later reads of tps
        /// see it.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            return true;
        }

        /// <summary>
        /// Storing a non-null invoice here is what lets the "Total" label be chosen, but only when
        /// tps.isInvoice is also set and the component renders again.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo)
        {
            tps.invoice = oo;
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

        /// <summary>
        /// JS is disposed only here, while ObjectReference is also released by Dispose and
        /// DisposeOld.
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
