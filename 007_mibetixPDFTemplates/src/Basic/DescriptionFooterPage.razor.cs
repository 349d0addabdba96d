/*
 * A routable Blazor page, derived from PDFBase, that stores an order or job in tps and then
 * restyles its title through JavaScript interop. Callers push data with setOrder or setJob, and
 * each of them then runs setColorScheme, which passes tps.fontStyle and tps.fontSize along with
 * titleTextCol to the interop wrapper. A DotNetObjectReference is created after the first render
 * and released by DisposeOld.
 */
using Microsoft.JSInterop;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using System.ComponentModel;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates.Basic
{
    [Route("/PDFTemplates/DescriptionFooterPage")]
    public partial class DescriptionFooterPage : PDFBase
    {
        #region Inject Service
        #region private property
        private DotNetObjectReference<DescriptionFooterPage> ObjectReference;
        private TemplateJsInterop JS { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        #endregion private property
        #region public property
        [Parameter]
        public string titleTextCol { get; set; }
        #endregion public property
        #endregion Inject Service
        #region override
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // This is created only on the first render, so later renders reuse one reference
                // until DisposeOld releases it.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        protected async override Task OnInitializedAsync()
        {
        }

        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }
        #endregion override
        #region UI Update
        #region SetConfigData
        /// <summary>
        /// 设置订单数据
        /// </summary>
        /// <returns></returns>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            // This always returns true once the awaited restyle finishes, so the result carries no
            // failure information.
            tps.order = oo;
            await setColorScheme();
            return true;
        }
        /// <summary>
        /// 设置工作数据
        /// </summary>
        /// <returns></returns>
        public async Task<bool> setJob(Activities_Items jj)
        {
            tps.job = jj;
            await setColorScheme();

            return true;
        }
        public async Task setColorScheme()
        {
            // A fresh wrapper is built on every call, so styling works even when no earlier call
            // has set JS.
            JS = new TemplateJsInterop(JsRuntime);
            // Font family is applied before size, each using whatever values tps holds at call
            // time.
            await JS.changeFont(tps.fontStyle, titleTextCol);
            await JS.changeFontSize(tps.fontSize, titleTextCol);
        }

        #endregion SetConfigData
        #endregion UI Update
        #region Parameter
        [Parameter]
        public string Logo { get; set; } = "Dear Jack";

        /// <summary>
        /// 描述
        /// </summary>
        [Parameter]
        public string Description { get; set; } = "Description text";
        public async void DisposeOld()
        {
            // The reference stays null if the first render never completed, and then nothing is
            // disposed.
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }
        #endregion	
    }
}
