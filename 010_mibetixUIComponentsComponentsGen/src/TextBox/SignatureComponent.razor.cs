/*
 * Drives a signature canvas through SignatureJSInterop. On the first render it starts a 320×160
 * canvas in JavaScript, waits one second and refreshes. saveAndClose returns the base64 image
 * string from JavaScript and then disposes the canvas, and clearCanvas wipes it. Each of these
 * methods builds a fresh SignatureJSInterop from the injected IJSRuntime and stores it in JS. A
 * parameter update re-renders only when dataPass has changed.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.SplitButtons;
using System.Net.Http;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    
    [Route("/GenericControls/SignatureComponent")]
    public partial class SignatureComponent : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Dispose
        private DotNetObjectReference<SignatureComponent> ObjectReference;
        #endregion Dispose
        #region Declarations
        private Excubo.Blazor.Canvas.Canvas signature_canvas;
        #endregion Declarations
        #region Injections
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        #endregion Injections

        #region Parameters
        [Parameter]
        public Boolean Disabled { get; set; } = true;
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        [Parameter]
        public string dataPass { get; set; }

        private bool shouldRender;
        public string dataPassPrev { get; set; }
        public string warningText;
        public bool Checked { get; set; } = true;
     

        #region Child Parameters
        private int? CustomCustDropValuePrev { get; set; }

        protected override void OnParametersSet()
        {

            // Example: with dataPass null and dataPassPrev null the render is skipped;
            // dataPassPrev then becomes "", so a later null counts as a change.
            shouldRender = dataPass != dataPassPrev;
            dataPassPrev = dataPass ?? "";
        }

        protected override bool ShouldRender() => shouldRender;


        


        #endregion Child Parameters


        #endregion Parameters
        #region Variables

        public string DocumentPath { get; set; }

        public bool CanRender { get; set; } = false;

        private int ddParentID { get; set; }
     

        /// <summary>
        /// Reads the image before disposing the canvas; only the first render starts a canvas
        /// again.
        /// </summary>
        public async Task<string> saveAndClose()
        {
            JS = new SignatureJSInterop(JsRuntime);
          
            var base64String2 = await JS.saveAndClose();
            await JS.disposeCanvasPL();
            return base64String2;

        }
        public async Task<bool> clearCanvas()
        {
            JS = new SignatureJSInterop(JsRuntime);
            await JS.clearCanvas();

            return true;
        }
        /// <summary>
        /// Sets shouldRender itself before StateHasChanged, because ShouldRender would otherwise
        /// return whatever the last OnParametersSet decided. A null argument skips the delay and
        /// the render.
        /// </summary>
        public async Task<bool> loadData(string data)
        {


            dataPass = data;
            if (dataPass != null)
            {
               
                if (dataPass == null)
                {

                    warningText = "File too large.";
                }
                await System.Threading.Tasks.Task.Delay(1000);
                shouldRender = true;
                StateHasChanged();


            }
            return true;

        }




        #endregion Variables
        #region Initialization

        public SignatureJSInterop JS { get; set; }
       

        protected override async Task OnInitializedAsync()
        {


        }

        #endregion Initialization

        #region Loaders
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                JS = new SignatureJSInterop(JsRuntime);
                await JS.startCanvasPL(320, 160);
         
                await System.Threading.Tasks.Task.Delay(1000);


                StateHasChanged();
             
            }

        }
        #endregion Loaders

        #region Disposing
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion Disposing
        #region Disposing Functions
        public async ValueTask DisposeAsync()
        {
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
        #endregion Disposing Functions
    }
}
