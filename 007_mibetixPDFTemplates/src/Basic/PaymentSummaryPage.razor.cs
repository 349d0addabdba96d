/*
 * Routable page that shows a payment summary and passes an assigned order down to its
 * PaymentSummaryItem children. setOrder stores the order and restyles two title targets through
 * JavaScript interop. After that, in design or content mode it updates only the header item.
 * Otherwise it walks every item held in myItemPaymentComponents. Items not yet held in the header
 * field or the dictionary when setOrder runs are not updated. setJob only stores the job and
 * restyles this page.
 */
using System;
using System.Collections.Generic;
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
    [Route("/PDFTemplates/PaymentSummaryPage")]

    public partial class PaymentSummaryPage : PDFBase, IDisposable, IAsyncDisposable
    {
        private TemplateJsInterop JS { get; set; }
        DotNetObjectReference<PaymentSummaryPage> ObjectReference;
        [Parameter]
        public string Logo { get; set; } = "Dear Jack";

        [Parameter]
        public string PaySummary { get; set; } = "20% deposit, 30% stage 1";
        [Parameter]
        public string titleTextCol { get; set; }
        [Parameter]
        public string titleTextCol2 { get; set; }
        /// <summary>
        /// Nullable, and setOrder tests it against true, so null behaves like false.
        /// </summary>
        [Parameter]
        public bool? inDesign { get; set; } = false;
        [Parameter]
        public bool? inContent { get; set; } = false;
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Only the values are used; each one receives the current order in doHeadComponents.
        /// </summary>
        Dictionary<int, PaymentSummaryItem> myItemPaymentComponents = new Dictionary<int, PaymentSummaryItem>(); //needed for theme
        /// <summary>
        /// Used instead of the dictionary when inDesign or inContent is true. If it is null,
        /// nothing is forwarded.
        /// </summary>
        public PaymentSummaryItem pitemHeader; //needed for theme


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);
            }
        }


        /// <summary>
        /// Each child's setOrder, including its font interop, finishes before the next child
        /// starts. An empty dictionary does nothing.
        /// </summary>
        public async Task doHeadComponents()
        {
            if (myItemPaymentComponents != null)
            {
                foreach (var s in myItemPaymentComponents)
                {
                    await s.Value.setOrder(tps.order);
                }
            }
      
        }

        protected override async Task OnInitializedAsync()
        {

        }
        protected override Task OnParametersSetAsync()
        {


            return base.OnParametersSetAsync();
        }
        public async Task<bool> setOrder(MiniOrder oo)
        {

            tps.order = oo;
        
            await setColorScheme();
            // Example: inDesign null and inContent true updates only the header. Both false or
            // null updates every dictionary item.
            if (inDesign == true || inContent == true)
            {
                if (pitemHeader != null)
                    await pitemHeader.setOrder(tps.order);
            }
            else
                await doHeadComponents();

            return true;
        }
        public async Task<bool> setJob(Activities_Items jj)
        {

            tps.job = jj;
            // Unlike setOrder, the job is not passed on to the child items.
            await setColorScheme();


            return true;
        }

    /// <summary>
    /// Both targets get tps.fontSize + 2, so 12 becomes 14 for each. The item component instead
    /// leaves its first title at the base size.
    /// </summary>
    public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize+2, titleTextCol);
            await JS.changeFont(tps.fontStyle, titleTextCol2);
            await JS.changeFontSize(tps.fontSize + 2, titleTextCol2);
        }
		public async void  DisposeOld()
		{
			// Releases the reference only after it has been created on the first render.
			if (ObjectReference != null) ObjectReference?.Dispose();
		}
    }
}
