/*
 * Renders one summary row for a quote's item category: the category name, followed by its total
 * and a tax label chosen from the company's country. When tps marks an invoice or no category is
 * given, only the doctype is rendered. The setters store an order, an invoice or a job in tps and
 * then apply font style and size through TemplateJsInterop to the element whose id is
 * titleTextCol. Only setOrder also requests a re-render. totalSuffix decides both whether the
 * total appears and which label follows it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates.Email.ItemsTable
{
    [Route("/PDFQuoteTemplates/EmailItemEstimateSummaryItem")]
    public class EmailItemEstimateSummaryItem : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Supplies the Name and totalAmount shown in the row. When it is null the row is not
        /// rendered.
        /// </summary>
        [Parameter]
        public Orders_Items_Cats cat { get; set; }
        [Parameter]
        public string index { get; set; } = "1";

        [Parameter]
        public string name { get; set; } = "Description text";

        [Parameter]
        public string quantity { get; set; } = "2";

        [Parameter]
        public string uom { get; set; } = "lm";

        [Parameter]
        public string priceinc { get; set; } = "$22";
        DotNetObjectReference<EmailItemEstimateSummaryItem> objectReference;
        private TemplateJsInterop JS { get; set; }

        /// <summary>
        /// Id of the row's outer div, and the element the font interop calls target.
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
        /// Stores a fresh wrapper in JS on each call and applies the font at tps.fontSize
        /// unchanged.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }


        /// <summary>
        /// StateHasChanged runs after the restyling, so the row is rebuilt against the newly stored
        /// order. setInvoice and setJob do not request a re-render.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();

            StateHasChanged();
            return true;
        }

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
        /// Returns null when compCountry is missing, which hides the total completely. When
        /// compCountry is set, tps.thePage must be non-null because it is read next. For example,
        /// IncludeTaxOnTotals true with country 1 gives " (inc gst)". False with country 3 gives an
        /// empty string, so the total is shown with no label. Any other id falls through to the
        /// generic tax label.
        /// </summary>
        private string totalSuffix()
        {
            if (tps.compCountry == null)
            {
                return null;
            }

            long country = tps.compCountry.CountryID;
            if (tps.thePage.IncludeTaxOnTotals == true)
            {
                // With tax included, country 3 has no case of its own and gets " (inc tax)".
                if (country == 1) return " (inc gst)";
                if (country == 4) return " (inc vat)";
                return " (inc tax)";
            }

            if (country == 1) return " (ex gst)";
            if (country == 4) return " (ex vat)";
            if (country == 3) return "";
            return " (ex tax)";
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!doctype html>\n\n\n");

            // Invoices and a missing category both skip the whole row. Only the doctype markup is
            // emitted.
            if (!tps.isInvoice && cat != null)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "id", titleTextCol);
                builder.AddAttribute(3, "class", "quote-summary-email quote-summary-email-body");

                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "quote-summary-email-rows");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "quote-summary-email-row");

                builder.OpenElement(8, "span");
                // The name and the separator share the first span. AddContent encodes both.
                builder.AddContent(9, cat.Name);
                builder.AddContent(10, " - ");
                builder.CloseElement();

                // A null suffix leaves only the name. An empty suffix still shows the total, just
                // without a label.
                string suffix = totalSuffix();
                if (suffix != null)
                {
                    builder.OpenElement(11, "span");
                    builder.AddAttribute(12, "style", "text-align: left;");
                    // totalAmount is written as it is, with no formatting applied here.
                    builder.AddContent(13, cat.totalAmount);
                    builder.AddContent(14, suffix);
                    builder.CloseElement();
                }

                // Closes the row, the rows wrapper and the outer div, in that order.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        public async void DisposeOld()
        {
            if (objectReference != null)
            {
                objectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases the interop wrapper before the object reference. Each is skipped when null.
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
