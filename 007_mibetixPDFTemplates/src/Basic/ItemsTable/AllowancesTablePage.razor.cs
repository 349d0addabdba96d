/*
 * A routable Blazor page built on PDFBase that keeps an order or job in tps and restyles its title
 * text through JavaScript interop. setOrder and setJob each store their argument, then apply the
 * font style and size from tps to the titleTextCol target. They then pass the same object to
 * itemEstimateItem when it has been assigned. The disposal methods release the .NET object
 * reference, and DisposeAsync also releases the interop wrapper.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.ComponentModel;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using ItemEstimateItem = mibetix.PDFQuoteTemplates.Basic.ItemsTable.ItemEstimateItem;

namespace mibetix.PDFTemplates.Basic.ItemsTable
{
    [Route("/PDFTemplates/AllowancesTablePage")]
    public partial class AllowancesTablePage : PDFBase, IDisposable, IAsyncDisposable
    {

        [Parameter]
        public string Logo { get; set; } = "Dear Jack";
        [Parameter]
        public string Description { get; set; } = "Description text";


        /// <summary>
        /// Created only on the first render, so it stays null until then; every dispose path checks
        /// for null before releasing it.
        /// </summary>
        DotNetObjectReference<AllowancesTablePage> ObjectReference;
        private TemplateJsInterop JS { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// When this is null, setOrder and setJob only update tps and the fonts, and the nested
        /// item is skipped.
        /// </summary>
        public ItemEstimateItem itemEstimateItem;

        [Parameter]
        public EmailerTypes emailType { get; set; }

        [Parameter]
        public string titleTextCol { get; set; }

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

        /// <summary>
        /// Always returns true; the order is stored before the font step runs and before
        /// forwarding.
        /// </summary>
        public async Task<bool> setOrder(mibetix.shared.ModelsEx.MiniOrder oo)
        {
            tps.order = oo;
            await setColorScheme();
            if (itemEstimateItem != null)
            {
                await itemEstimateItem.setOrder(oo);
            }
            return true;
        }

        public async Task<bool> setJob(mibetix.shared.ModelsCore.Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();
            if (itemEstimateItem != null)
            {
                await itemEstimateItem.setJob(jj);
            }
            return true;
        }

        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }


        /// <summary>
        /// Each call replaces JS with a new wrapper, so DisposeAsync releases only the most recent
        /// one.
        /// </summary>
        public async Task setColorScheme()
        {
            JS = new TemplateJsInterop(JsRuntime);
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }

        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Only this path disposes the interop wrapper; Dispose and DisposeOld release just the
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

        public async void Dispose()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
