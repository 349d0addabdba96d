/*
 * Renders one row of an email quote summary: a category's name, then its total with a tax label.
 * The label depends on the company's country and on whether the page shows totals with tax. The
 * category comes in as cat, and the country and page settings come from the shared tps state. With
 * no cat, only the doctype markup is emitted. setOrder and setJob store their argument on tps and
 * restyle through setColorScheme, and setOrder also requests a re-render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Email.ItemsTable
{
    [Route("/PDFTemplates/EmailItemEstimateSummaryItem")]
    public class EmailItemEstimateSummaryItem : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Set on the first render only and null-checked before every dispose.
        /// </summary>
        DotNetObjectReference<EmailItemEstimateSummaryItem> ObjectReference;
        private TemplateJsInterop JS { get; set; }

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
        /// Drives the whole row: when it is null, nothing but the doctype is rendered, and its Name
        /// and totalAmount supply the text.
        /// </summary>
        [Parameter]
        public Orders_Items_Cats cat { get; set; }

        /// <summary>
        /// Used both as the summary div's id and as the target passed to the font calls in
        /// setColorScheme.
        /// </summary>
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

        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            await JS.changeFont(tps.fontStyle, titleTextCol);
            // Unlike the header components, this one uses the shared size unchanged.
            await JS.changeFontSize((tps.fontSize), titleTextCol);
        }

        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            // Only setOrder asks for a re-render here; setJob stores its value without one.
            StateHasChanged();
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
            builder.AddMarkupContent(0, "<!doctype html>\n\n");
            if (cat != null)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "id", titleTextCol);
                builder.AddAttribute(3, "class", "quote-summary-email quote-summary-email-body");
                builder.AddAttribute(4, "b-r62gdizeak");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "quote-summary-email-rows");
                builder.AddAttribute(7, "b-r62gdizeak");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "quote-summary-email-row");
                builder.AddAttribute(10, "b-r62gdizeak");
                builder.OpenElement(11, "span");
                builder.AddAttribute(12, "b-r62gdizeak");
                // The name and the " - " separator share one span, and the total follows in its
                // own span.
                builder.AddContent(13, cat.Name);
                builder.AddContent(14, " - ");
                builder.CloseElement();

                // IncludeTaxOnTotals is compared to true, so both false and null fall to the
                // ex-tax branch. A null compCountry skips both branches and the row shows no
                // total. tps.thePage must be set whenever compCountry is.
                if (tps.compCountry != null && tps.thePage.IncludeTaxOnTotals == true)
                {
                    // CountryID 1 gets "gst" and 4 gets "vat"; 2, 3 and any other id get a generic
                    // "tax" label.
                    if (tps.compCountry.CountryID == 1)
                    {
                        AddTotalSpan(builder, 15, " (inc gst)");
                    }
                    else if (tps.compCountry.CountryID == 4)
                    {
                        AddTotalSpan(builder, 20, " (inc vat)");
                    }
                    else if (tps.compCountry.CountryID == 3)
                    {
                        AddTotalSpan(builder, 25, " (inc tax)");
                    }
                    else if (tps.compCountry.CountryID == 2)
                    {
                        AddTotalSpan(builder, 30, " (inc tax)");
                    }
                    else
                    {
                        AddTotalSpan(builder, 35, " (inc tax)");
                    }
                }
                else if (tps.compCountry != null && tps.thePage.IncludeTaxOnTotals != true)
                {
                    if (tps.compCountry.CountryID == 1)
                    {
                        AddTotalSpan(builder, 40, " (ex gst)");
                    }
                    else if (tps.compCountry.CountryID == 4)
                    {
                        AddTotalSpan(builder, 45, " (ex vat)");
                    }
                    else if (tps.compCountry.CountryID == 3)
                    {
                        // CountryID 3 without tax shows the bare amount. The null suffix means
                        // AddTotalSpan uses only sequence numbers 50 to 53, so the next block
                        // starts at 54.
                        AddTotalSpan(builder, 50, null);
                    }
                    else if (tps.compCountry.CountryID == 2)
                    {
                        AddTotalSpan(builder, 54, " (ex tax)");
                    }
                    else
                    {
                        AddTotalSpan(builder, 59, " (ex tax)");
                    }
                }

                builder.CloseElement(); // row
                builder.CloseElement(); // rows
                builder.CloseElement(); // summary
            }
        }

        /// <summary>
        /// Emits one span holding cat.totalAmount and an optional suffix, using sequence through
        /// sequence+4. With a base of 15 the span is 15, style 16, scope attribute 17, amount 18
        /// and suffix 19, so call sites spaced five apart never share a number.
        /// </summary>
        private void AddTotalSpan(RenderTreeBuilder builder, int sequence, string suffix)
        {
            builder.OpenElement(sequence, "span");
            builder.AddAttribute(sequence + 1, "style", "text-align: left;");
            builder.AddAttribute(sequence + 2, "b-r62gdizeak");
            builder.AddContent(sequence + 3, cat.totalAmount);
            if (suffix != null)
            {
                builder.AddContent(sequence + 4, suffix);
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Disposes the latest interop helper, if any, and then the object reference.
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
