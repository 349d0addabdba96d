/*
 * Code-behind for a routed Blazor page that shows item summaries for an order, invoice or job.
 * Callers push data in through setOrder, setInvoice or setJob; each stores the value on the shared
 * tps state and forwards it to the header child and the single summary item child. The order and
 * invoice paths also re-render the page and update every registered summary item component. Fonts
 * are applied through a JS interop wrapper built on each setColorScheme call, and both dispose
 * paths clear the component registry and release the .NET object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Reflection.Metadata;
using System.Threading.Tasks;
using mibetix.PDFQuoteTemplates.Basic;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using static System.Net.Mime.MediaTypeNames;

namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable
{
    [Route("/PDFQuoteTemplates/SummaryTablePage")]
    public partial class SummaryTablePage : PDFBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Registry of summary item components keyed by a long id; setOrder and setInvoice push new
        /// data to every entry, and Dispose and DisposeAsync clear it.
        /// </summary>
        private Dictionary<long, ItemEstimateSummaryItem> myItemEstimateSummaryItemComponents = new Dictionary<long, ItemEstimateSummaryItem>();
        [Parameter]
        public string Logo { get; set; } = "Dear Sam";


        [Parameter]
        public string Description { get; set; } = "Description text";


        [Parameter]
        public bool? inDesign { get; set; } = false;


        [Parameter]
        public bool? inContent { get; set; } = false;

        #region wire up

        /// <summary>
        /// Created once on the first render and released by DisposeOld, Dispose or DisposeAsync.
        /// </summary>
        private DotNetObjectReference<SummaryTablePage> ObjectReference;
        /// <summary>
        /// Checked against null before each forwarding call, so a call made before the child is
        /// assigned skips it.
        /// </summary>
        public ItemSummaryHeader itemSummaryHeader;

        public ItemEstimateSummaryItem itemEstimateSummaryItem;

        /// <summary>
        /// These lists start empty rather than null and are replaced wholesale by setOrder and
        /// setInvoice.
        /// </summary>
        public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();
        public List<Invoices_Items_Cats> _invoicecats { get; set; } = new List<Invoices_Items_Cats>();
        public List<Change_Orders_Cats> _changecats { get; set; } = new List<Change_Orders_Cats>();

        /// <summary>
        /// Rebuilt on every setColorScheme call; Dispose disposes whichever instance was built
        /// last.
        /// </summary>
        private TemplateJsInterop JS { get; set; }
        [Parameter]
        public string titleTextCol { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The guard keeps a single object reference for the component's lifetime instead of
            // creating one per render.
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

        /// <summary>
        /// Applies the font style and size held in tps to the target named by titleTextCol; it
        /// depends on JsRuntime already being injected.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);

            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }

        /// <summary>
        /// Restyles only the child components; the page's own fonts are set by setColorScheme.
        /// </summary>
        public async Task setColorSchemeSubs()
        {
            if (itemSummaryHeader != null)
                await itemSummaryHeader.setColorScheme();

            if (itemEstimateSummaryItem != null)
                await itemEstimateSummaryItem.setColorScheme();
        }
        /// <summary>
        /// Stores the order and categories and queues a render. It then awaits each child in turn:
        /// registered items first, then the header, then the single item. Always returns true.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo, List<Orders_Items_Cats> cats)
        {
            tps.order = oo;
            _ordercats = cats;
            StateHasChanged();
            if (myItemEstimateSummaryItemComponents is not null)
            {
                foreach (var s in myItemEstimateSummaryItemComponents)
                {
                    await s.Value.setOrder(tps.order);
                }
            }

            if  (itemSummaryHeader != null)
                await itemSummaryHeader.setOrder(tps.order);

            if (itemEstimateSummaryItem is not null)
                await itemEstimateSummaryItem.setOrder(tps.order);

            return true;
        }    
        /// <summary>
        /// Follows the same flow as setOrder. The change-order categories are stored for the page,
        /// but children receive only the invoice.
        /// </summary>
        public async Task<bool> setInvoice(MiniInvoice oo, List<Invoices_Items_Cats> cats, List<Change_Orders_Cats> changecats)
        {
            tps.invoice = oo;
            _invoicecats = cats;
            _changecats = changecats;
            StateHasChanged();
            if (myItemEstimateSummaryItemComponents is not null)
            {
                foreach (var s in myItemEstimateSummaryItemComponents)
                {
                    await s.Value.setInvoice(tps.invoice);
                }
            }
            if (itemSummaryHeader != null)
                await itemSummaryHeader.setInvoice(tps.invoice);

            if (itemEstimateSummaryItem is not null)
                await itemEstimateSummaryItem.setInvoice(tps.invoice);

            return true;
        }
        /// <summary>
        /// Unlike setOrder and setInvoice, this requests no re-render and leaves the registered
        /// item components untouched.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;

            if (itemSummaryHeader != null)
                await itemSummaryHeader.setJob(tps.job);

            if (itemEstimateSummaryItem is not null)
                await itemEstimateSummaryItem.setJob(tps.job);
            
            return true;
        }

       

        /// <summary>
        /// Releases only the object reference, leaving the interop wrapper and the registry as they
        /// are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        /// <summary>
        /// Being async void, this returns to its caller at the first await; the registry is cleared
        /// and the reference released only after JS.DisposeAsync completes.
        /// </summary>
        public async void Dispose()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }
            myItemEstimateSummaryItemComponents.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Clears the registry and releases the reference, but unlike Dispose it does not dispose
        /// the interop wrapper.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            myItemEstimateSummaryItemComponents.Clear();
                if (ObjectReference != null)
                {
                    ObjectReference?.Dispose();
                }
        }

        #endregion


    }
}
