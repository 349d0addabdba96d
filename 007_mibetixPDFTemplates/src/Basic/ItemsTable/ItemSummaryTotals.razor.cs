/*
 * Holds the totals of a PDF items table. The subtotal, paid, markup, discount, tax and total
 * strings arrive as parameters with placeholder defaults. setColorScheme applies the tps font and
 * font size to six column values through JavaScript interop, and unlike the header components it
 * sets no background or text colour. setOrder and setJob store their argument on tps before
 * restyling, and disposal releases the interop helper and the object reference created on first
 * render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Basic.ItemsTable
{
    [Route("/PDFTemplates/ItemSummaryTotals")]
    public partial class ItemSummaryTotals : PDFBase, IAsyncDisposable, IDisposable
    {


        private DotNetObjectReference<ItemSummaryTotals>? ObjectReference;
        private TemplateJsInterop JS { get; set; } = default!;
        [Parameter]
        public string titleTextCol { get; set; } = default!;
        /// <summary>
        /// Only titleTextCol is a component parameter; Blazor does not fill the five numbered
        /// values from markup.
        /// </summary>
        public string titleTextCol2 { get; set; } = default!;
        public string titleTextCol3 { get; set; } = default!;
        public string titleTextCol4 { get; set; } = default!;
        public string titleTextCol5 { get; set; } = default!;
        public string titleTextCol6 { get; set; } = default!;

        [Parameter]
        public string subTotal { get; set; } = "$0";

        [Parameter]
        public string paidTotal { get; set; }
        = "Needs Imp";

        [Parameter]
        public string Markup { get; set; } = "$0";
        [Parameter]
        public string Discount { get; set; } = "$0";
        [Parameter]
        public string Tax { get; set; } = "$0";
        [Parameter]
        public string totalinc { get; set; } = "$0";


        /// <summary>
        /// Starts at zero and is not a parameter.
        /// </summary>
        public decimal markupvalue { get; set; } = 0;


        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The reference is created only on the first render, so it is null until the component
            // has rendered once.
            if (firstRender)
            {
                this.ObjectReference = DotNetObjectReference.Create(this);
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

            // A new helper replaces JS on every call, and DisposeAsync disposes the one left by
            // the latest call.
            JS = new TemplateJsInterop(JsRuntime);


            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);
            await JS.changeFont(tps.fontStyle, titleTextCol3);
            await JS.changeFont(tps.fontStyle, titleTextCol4);
            await JS.changeFont(tps.fontStyle, titleTextCol5);
            await JS.changeFont(tps.fontStyle, titleTextCol6);

            // Uses tps.fontSize unchanged, without the +3 offset that the summary header adds.
            await JS.changeFontSize(tps.fontSize, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol2);
            await JS.changeFontSize(tps.fontSize, titleTextCol3);
            await JS.changeFontSize(tps.fontSize, titleTextCol4);
            await JS.changeFontSize(tps.fontSize, titleTextCol5);
            await JS.changeFontSize(tps.fontSize, titleTextCol6);
        }
        /// <summary>
        /// Returns true once the restyle completes; an exception from an interop call propagates
        /// instead.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;

            await setColorScheme();


            return true;
        }
        /// <summary>
        /// Stores the job on tps and restyles, with the same true result as setOrder.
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
                this.ObjectReference?.Dispose();
            }
        }

        public async ValueTask DisposeAsync()
        {
            if (JS is not null)
            {
                await JS.DisposeAsync();
            }


            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Releases only the object reference; DisposeAsync is the method that disposes JS.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
