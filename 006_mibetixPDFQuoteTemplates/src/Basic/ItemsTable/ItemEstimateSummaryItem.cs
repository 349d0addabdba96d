/*
 * A Blazor component that renders one summary row of a PDF quote or invoice template from the
 * shared tps state. In quote mode it draws the cat category. In invoice mode it draws invcat
 * and/or invchange, each with a text prefix. Each row is a label span plus, when a company country
 * is set, an amount span with a tax suffix. setOrder, setInvoice and setJob store data on tps,
 * then apply font settings through JS interop to the element identified by titleTextCol. Disposal
 * releases the interop wrapper and the object reference created after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;


namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable
{


    [Route("/PDFQuoteTemplates/ItemEstimateSummaryItem")]
    public class ItemEstimateSummaryItem : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Added as a valueless attribute to every element renderRow emits, so that styles scoped
        /// to this attribute match them.
        /// </summary>
        private const string ScopeId = "b-0y8ds97tuh";

        TemplateJsInterop? JS { get; set; }

        /// <summary>
        /// Created once, on the first render, and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        DotNetObjectReference<ItemEstimateSummaryItem>? ObjectReference;

        [Parameter]
        public Orders_Items_Cats? cat { get; set; } = null;

        [Parameter]
        public Invoices_Items_Cats? invcat { get; set; } = null;

        [Parameter]
        public Change_Orders_Cats? invchange { get; set; } = null;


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

        /// <summary>
        /// Becomes the row div's id and is the target of the font interop calls; a null value
        /// leaves the div without an id.
        /// </summary>
        [Parameter]
        public string? titleTextCol { get; set; } = null;



        [Inject]
        private IJSRuntime? JsRuntime { get; set; }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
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
            // Emitted at the start of every render of this row, before any row content.
            builder.AddMarkupContent(0, "<!doctype html>\n\n\n");
            if (!tps.isInvoice)
            {
                if (cat != null)
                {
                    // Each row gets its own region because renderRow reuses the same fixed
                    // sequence numbers for every call.
                    builder.OpenRegion(1);
                    // Both styles right-align the amount; outside sub mode a zero blur filter is
                    // added.
                    renderRow(builder, null, cat.Name, cat.totalAmount,
                        tps.isSub ? "text-align: right;" : "text-align: right;filter: blur(0px);");
                    builder.CloseRegion();
                }
            }
            else
            {
                if (invcat != null)
                {
                    builder.OpenRegion(2);
                    renderRow(builder, "Invoice - ", invcat.Name, invcat.totalAmount, "text-align: right;");
                    builder.CloseRegion();
                }
                if (invchange != null)
                {
                    builder.OpenRegion(3);
                    renderRow(builder, "Change - ", invchange.Name, invchange.totalAmount, "text-align: right;");
                    builder.CloseRegion();
                }
            }
        }

        /// <summary>
        /// Writes the optional prefix and the name into one span, then the amount and tax label
        /// into a second span. Its sequence numbers are constants, so every call must sit inside
        /// its own region.
        /// </summary>
        private void renderRow(RenderTreeBuilder builder, string? prefix, string? rowName, object? amount, string style)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", titleTextCol);
            builder.AddAttribute(2, "class", "quote-summary-row");
            builder.AddAttribute(3, ScopeId);
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, ScopeId);
            if (prefix != null)
            {
                builder.AddContent(6, prefix);
            }
            builder.AddContent(7, rowName);
            builder.CloseElement();
            // Without a company country no amount is shown, and taxLabel, which reads compCountry,
            // is never called.
            if (tps.compCountry != null)
            {
                string? label = taxLabel();
                builder.OpenElement(8, "span");
                builder.AddAttribute(9, "style", style);
                builder.AddAttribute(10, ScopeId);
                builder.AddContent(11, amount);
                if (label != null)
                {
                    builder.AddContent(12, label);
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Chooses the suffix from the country ID and the tax-inclusion flag. For example, ID 1
        /// with IncludeTaxOnTotals true gives " (inc gst)", and ID 3 with it false gives null, so
        /// no suffix is written. Requires tps.compCountry to be non-null.
        /// </summary>
        private string? taxLabel()
        {
            var country = tps.compCountry.CountryID;
            // Any value other than true selects the exclusive-of-tax labels below.
            if (tps.thePage.IncludeTaxOnTotals == true)
            {
                if (country == 1) return " (inc gst)";
                if (country == 4) return " (inc vat)";
                return " (inc tax)";
            }
            if (country == 1) return " (ex gst)";
            if (country == 4) return " (ex vat)";
            if (country == 3) return null;
            return " (ex tax)";
        }

        public async Task setColorScheme()
        {
            // Builds the wrapper from the injected runtime, then awaits the font style before the
            // font size.
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }


        /// <summary>
        /// Stores the order, waits for the font changes, then re-renders; the result is always
        /// true.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder? oo)
        {
            tps.order = oo;

            await setColorScheme();
            StateHasChanged();

            return true;
        }

        public async Task<bool> setInvoice(MiniInvoice? oo)
        {
            tps.invoice = oo;

            await setColorScheme();
            StateHasChanged();

            return true;
        }






        /// <summary>
        /// Unlike setOrder and setInvoice, this does not call StateHasChanged, so the row redraws
        /// only when another render occurs.
        /// </summary>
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
        /// Disposes the interop wrapper only if setColorScheme created one, then releases the
        /// object reference.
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
        /// Releases only the object reference; the interop wrapper is left to DisposeAsync.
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
