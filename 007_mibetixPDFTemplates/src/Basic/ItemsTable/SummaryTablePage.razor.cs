/*
 * Blazor page at /PDFTemplates/SummaryTablePage that holds the order, categories and job for a
 * summary table and passes them on to its child components. setOrder stores the order on tps and
 * the category list, asks for a re-render, then hands the order to every item in the component
 * dictionary and to the header and single-item references when they are set. setJob does the same
 * for the job. setColorScheme applies font style and size from tps through JS interop, while
 * setColorSchemeSubs has the header and item apply their own. A DotNetObjectReference is created
 * on first render and released when the page is disposed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using ItemEstimateSummaryItem = mibetix.PDFQuoteTemplates.Basic.ItemsTable.ItemEstimateSummaryItem;

namespace mibetix.PDFTemplates.Basic.ItemsTable
{
    [Route("/PDFTemplates/SummaryTablePage")]
    public partial class SummaryTablePage : PDFBase, IDisposable, IAsyncDisposable
    {
        [Parameter]
        public string Logo { get; set; } = "Dear Jack";
        [Parameter]
        public string Description { get; set; } = "Description text";
        [Parameter]
        public bool? inDesign { get; set; } = false;
		[Parameter]
		public bool? inContent { get; set; } = false;
        public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();

		/// <summary>
		/// Child item components keyed by a long; setOrder forwards the order to each value, and
		/// both dispose methods clear the dictionary.
		/// </summary>
		private Dictionary<long, ItemEstimateSummaryItem> myItemEstimateSummaryItemComponents = new ();
		private TemplateJsInterop JS { get; set; }
        private DotNetObjectReference<SummaryTablePage> ObjectReference;

        /// <summary>
        /// Each call into these two references is null-checked, so setOrder, setJob and
        /// setColorSchemeSubs skip them until they are assigned.
        /// </summary>
        public ItemSummaryHeader itemSummaryHeader;
        public ItemEstimateSummaryItem itemEstimateSummaryItem;

        [Parameter]
        public string titleTextCol { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created only on the first render so later renders do not replace it; the dispose
                // methods release it.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
		protected override async Task OnInitializedAsync() { }
        protected override Task OnParametersSetAsync() { return base.OnParametersSetAsync(); }
        public async Task setColorScheme()
        {
            // A new interop wrapper is built on every call and replaces the previous one in JS,
            // which Dispose disposes when set.
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(this.tps.fontStyle, this.titleTextCol);
            await this.JS.changeFontSize(this.tps.fontSize, this.titleTextCol);
        }
        public async Task setColorSchemeSubs()
        {
            //color
            if (itemSummaryHeader != null) await itemSummaryHeader.setColorScheme();
            if (itemEstimateSummaryItem != null) await itemEstimateSummaryItem.setColorScheme();  
        }
        public async Task<bool> setOrder(MiniOrder oo, List<Orders_Items_Cats> cats)
        {
            this.tps.order = oo;
            _ordercats = cats;
            // Queues a re-render so the page's own markup uses the new categories before the
            // children receive the order.
            StateHasChanged();
			if (this.myItemEstimateSummaryItemComponents != null)
			{
				foreach(var s in myItemEstimateSummaryItemComponents)
				{
					await s.Value.setOrder(tps.order);
				}
			}

			if (itemSummaryHeader != null) await itemSummaryHeader.setOrder(tps.order);
		    if (itemEstimateSummaryItem != null) await itemEstimateSummaryItem.setOrder(tps.order);
		
            return true;
        }

		public async Task<bool> setJob(Activities_Items jj)
		{
            // Unlike setOrder, no re-render is requested here.
            this.tps.job = jj;

			if (itemSummaryHeader != null) await itemSummaryHeader.setJob(tps.job);
			if (itemEstimateSummaryItem != null) await itemEstimateSummaryItem.setJob(tps.job);
			return true;
		}
		public async void DisposeOld()
        {
            if (ObjectReference != null) ObjectReference?.Dispose();
		}
        public async ValueTask DisposeAsync()
        {
            myItemEstimateSummaryItemComponents.Clear();
			if (ObjectReference != null) ObjectReference?.Dispose();
		}

		public async void Dispose()
        {
			if (JS != null) await JS.DisposeAsync();
			myItemEstimateSummaryItemComponents.Clear();
			if (ObjectReference != null) ObjectReference?.Dispose();
		}
    }
}
