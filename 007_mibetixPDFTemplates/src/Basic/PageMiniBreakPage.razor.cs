/*
 * Routable page component that puts a given order or job into inherited template state. On its
 * first render it creates a .NET object reference for JavaScript, which DisposeOld later releases.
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
    [Route("/PDFTemplates/PageMiniBreakPage")]

    public partial class PageMiniBreakPage : PDFBase, IDisposable, IAsyncDisposable
    {
        private TemplateJsInterop JS { get; set; }
        DotNetObjectReference<PageMiniBreakPage> ObjectReference;

        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public string Logo { get; set; } = "Dear Jack";
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                // The reference is created only once, after the first render, and stays null
                // before that.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        protected override async Task OnInitializedAsync()
        {
         
        }
        /// <summary>
        /// Stores the order in the inherited state and returns true without restyling anything.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {

            tps.order = oo;

            return true;
        }
        /// <summary>
        /// Stores the job the same way setOrder stores the order, with no further work.
        /// </summary>
        public async Task<bool> setJob(Activities_Items jj)
        {

            tps.job = jj;

            return true;
        }
		public async void  DisposeOld()
		{
			// Releases the reference only if a first render has created it.
			if (ObjectReference != null) ObjectReference?.Dispose();
		}
    }
}
