/*
 * Routable page component that puts a given order or job into template state inherited from its
 * base class, and creates a .NET object reference for JavaScript on its first render. DisposeOld
 * releases that reference.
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
    [Route("/PDFTemplates/PageBreakPage")]

    public partial class PageBreakPage : PDFBase, IDisposable, IAsyncDisposable
    {
        private TemplateJsInterop JS { get; set; }
        DotNetObjectReference<PageBreakPage> ObjectReference;

        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public string Logo { get; set; } = "Dear Jack";
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                // The reference is created only after the first render, so it stays null until
                // then.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        protected override async Task OnInitializedAsync()
        {
         
        }
        /// <summary>
        /// Assigns the order to the inherited state and returns true; no styling or script call
        /// follows.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {

            tps.order = oo;

            return true;
        }
        /// <summary>
        /// Like setOrder, this only assigns the job and returns true.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {

            tps.job = jj;

            return true;
        }
		public async void  DisposeOld()
		{
			// Skipped when the first render never happened, because the reference is created
			// there.
			if (ObjectReference != null) ObjectReference?.Dispose();
		}
    }
}
