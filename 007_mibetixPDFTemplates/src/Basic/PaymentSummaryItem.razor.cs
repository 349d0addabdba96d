/*
 * Routable component for one payment summary item. It receives an order or job, stores it in
 * inherited template state, and then restyles two title targets through JavaScript interop using
 * the template's font style and size. The first title gets the base size and the second gets two
 * points more. PaymentSummaryPage calls setOrder on these items, so every order change reaching an
 * item triggers its restyling.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Tewr.Blazor.FileReader;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Forms;
using System.Threading.Tasks;

namespace mibetix.PDFTemplates.Basic
{
    [Route("/PDFTemplates/PaymentSummaryItem")]

    public partial class PaymentSummaryItem : PDFBase, IDisposable, IAsyncDisposable
    {
        private TemplateJsInterop JS { get; set; }
        DotNetObjectReference<PaymentSummaryItem> ObjectReference;
        [Parameter]
        public string Logo { get; set; } = "Dear Jack";
        [Parameter]
        public string PaySummary { get; set; } = "20% deposit, 30% stage 1";
        [Parameter]
        public MiniInvoiceEstimateStages stage { get; set; }
        /// <summary>
        /// Target name passed to the interop calls for the first title, which gets the unchanged
        /// font size.
        /// </summary>
        [Parameter]
        public string titleTextCol { get; set; }
        /// <summary>
        /// Target name for the second title, which gets the font size plus 2.
        /// </summary>
        [Parameter]
        public string titleTextCol2 { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                // Created on first render only.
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
        /// <summary>
        /// The state is assigned first, and true is returned only after all four awaited interop
        /// calls have finished.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {

            tps.order = oo;
        
            await setColorScheme();


            return true;
        }
        /// <summary>
        /// Triggers the same restyling as setOrder.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {

            tps.job = jj;
            await setColorScheme();


            return true;
        }
        /// <summary>
        /// A new interop wrapper is built on every call. The four calls run one after another, each
        /// awaited before the next. Example: if tps.fontSize is 12, titleTextCol gets 12 and
        /// titleTextCol2 gets 14.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol2);
        }
		public async void  DisposeOld()
		{
			// Releases the reference only if the first render has set it.
			if (ObjectReference != null) ObjectReference?.Dispose();
		}
    }
}
