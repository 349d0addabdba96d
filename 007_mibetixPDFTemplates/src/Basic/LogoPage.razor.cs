/*
 * A minimal PDF template page that stores order and job data in the shared template state and
 * manages a .NET object reference for JS interop, with no image or colour handling.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.Global;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using System.IO;
using System.Text.Json.Serialization;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using Activities_Items = mibetix.shared.ModelsCore.Activities_Items;

namespace mibetix.PDFTemplates.Basic
{
    [Route("/PDFTemplates/LogoPage")]
    public partial class LogoPage : PDFBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<LogoPage> ObjectReference;
        private TemplateJsInterop JS;
        [Parameter]
        public string Logo { 
            get; set; } = "test title";
        [Inject] GlobalVariable glob { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                // Created only on the first render and released by any of the three dispose
                // methods.
                ObjectReference = DotNetObjectReference.Create(this);
            }

        }

        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Both setters only assign tps and return true; nothing here re-renders the page.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            return true;
        }
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            return true;
        }
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Disposes the interop wrapper only when it is non-null, then the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }

            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

    }

}
