/*
 * Renders a full-screen, semi-transparent overlay with a four-square folding cube animation, built
 * entirely from fixed markup and an inline style block in BuildRenderTree. The output reads none
 * of the component's properties or parameters, and its lifecycle hooks are empty, so every
 * instance looks the same. The only resource it holds is an optional DotNetObjectReference, which
 * Dispose, DisposeAsync and DisposeOld release when it is set.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

using System;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Calendars;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{

    /// <summary>
    /// Represents a full-screen folding cube loading overlay
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/GenericControls/TextBox")]
    public class CubeLoader : Microsoft.AspNetCore.Components.ComponentBase,IDisposable, IAsyncDisposable
    {
         
        /// <summary>
        /// Stays null unless assigned from outside this class; every disposal method checks it
        /// before calling Dispose.
        /// </summary>
        DotNetObjectReference<CubeLoader> ObjectReference;
        /// <summary>
        /// Constructed in code with Save text and primary styling, but it is never added to the
        /// render tree, so it does not appear in the overlay.
        /// </summary>
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

        private bool shouldRender;

 

        public bool Checked{ get; set; } = true;
        [Parameter]
        public bool Disabled { get; set; } = true; 
       
        
        

        /// <summary>
        /// Bound from the parent like Disabled, but nothing in this class reads it.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public string dataPass { get; set; }

        public string dataPassPrev { get; set; }

        public string warningText;


        private int? CustomCustDropValuePrev { get; set; }

        /// <summary>
        /// Left empty, so incoming parameter values are stored but change nothing in what
        /// BuildRenderTree emits.
        /// </summary>
        protected override void OnParametersSet()
        {
        }

       

        public string DocumentPath { get; set; }

        public bool CanRender { get; set; } = false;


        private int ddParentID { get; set; }


        protected override async Task  OnInitializedAsync()
        {
        }

       
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
           
        }

       

        /// <summary>
        /// Releases the same reference as Dispose and can be called directly; being async void, its
        /// callers cannot await it.
        /// </summary>
        public async void DisposeOld()
        {
            
           

                if(ObjectReference != null)
                {
                    ObjectReference?.Dispose();
                }
             

        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Sequence numbers 0 and 1 are constant so the renderer can diff the two static blocks
            // between renders. The wrapper is the fixed layer. The four squares are listed as 1,
            // 2, 4, 3 so that, floated left in a 2x2 grid, they run 1, 2, 3, 4 clockwise.
            __builder.AddMarkupContent(0, "<div class=\"spinner-wrapper\">\n\n\n\n\n    <div class=\"spinner\">\n        <div class=\"sk-folding-cube\">\n            <div class=\"sk-cube1 sk-cube\"></div>\n            <div class=\"sk-cube2 sk-cube\"></div>\n            <div class=\"sk-cube4 sk-cube\"></div>\n            <div class=\"sk-cube3 sk-cube\"></div>\n        </div>\n    </div>\n\n\n\n</div>\n\n\n");
            // Hiding overflow on html, body and #container stops the page from scrolling while
            // this style is mounted. The 80px cube is placed at left calc(50% - 40px), which
            // centres it horizontally, and at top calc(50% - 140px), which puts its centre 100px
            // above mid-screen. It is turned 45 degrees into a diamond. Each square flips in over
            // a 2.4s loop with delays of 0, 0.3, 0.6 and 0.9s in clockwise order, so the squares
            // fold in and out one after another. All of this sits at z-index 999999.
            __builder.AddMarkupContent(1, "<style>\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n\n    .spinner-wrapper {\n position: fixed;\n top: 0;\n left: 0;\n right: 0;\n bottom: 0;\n        background-color: #42424255;\n z-index: 999999;\n}\n\n  \n\n.sk-folding-cube {\n position: absolute;\n/* top: 47%;\n left: 49%;*/\n        left: -webkit-calc(50% - 40px);\n        left: -moz-calc(50% - 40px);\n        left: calc(50% - 40px);\n        top: -webkit-calc(50% - 140px);\n        top: -moz-calc(50% - 140px);\n        top: calc(50% - 140px);\n\n\n width: 80px;\n height: 80px;\n -webkit-transform: rotateZ(45deg);\n transform: rotateZ(45deg);\n}\n\n.sk-folding-cube .sk-cube {\n float: left;\n width: 50%;\n height: 50%;\n position: relative;\n -webkit-transform: scale(1.1);\n -ms-transform: scale(1.1);\n transform: scale(1.1);\n}\n\n.sk-folding-cube .sk-cube:before {\n content: '';\n position: absolute;\n top: 0;\n left: 0;\n width: 100%;\n height: 100%;\n background-color: white;\n -webkit-animation: sk-foldCubeAngle 2.4s infinite linear both;\n animation: sk-foldCubeAngle 2.4s infinite linear both;\n -webkit-transform-origin: 100% 100%;\n -ms-transform-origin: 100% 100%;\n transform-origin: 100% 100%;\n}\n\n.sk-folding-cube .sk-cube2 {\n -webkit-transform: scale(1.1) rotateZ(90deg);\n transform: scale(1.1) rotateZ(90deg);\n}\n\n.sk-folding-cube .sk-cube3 {\n -webkit-transform: scale(1.1) rotateZ(180deg);\n transform: scale(1.1) rotateZ(180deg);\n}\n\n.sk-folding-cube .sk-cube4 {\n -webkit-transform: scale(1.1) rotateZ(270deg);\n transform: scale(1.1) rotateZ(270deg);\n}\n\n.sk-folding-cube .sk-cube2:before {\n -webkit-animation-delay: 0.3s;\n animation-delay: 0.3s;\n}\n\n.sk-folding-cube .sk-cube3:before {\n -webkit-animation-delay: 0.6s;\n animation-delay: 0.6s;\n}\n\n.sk-folding-cube .sk-cube4:before {\n -webkit-animation-delay: 0.9s;\n animation-delay: 0.9s;\n}\n\n@-webkit-keyframes sk-foldCubeAngle {\n 0%,\n 10% {\n  -webkit-transform: perspective(140px) rotateX(-180deg);\n  transform: perspective(140px) rotateX(-180deg);\n  opacity: 0;\n }\n 25%,\n 75% {\n  -webkit-transform: perspective(140px) rotateX(0deg);\n  transform: perspective(140px) rotateX(0deg);\n  opacity: 1;\n }\n 90%,\n 100% {\n  -webkit-transform: perspective(140px) rotateY(180deg);\n  transform: perspective(140px) rotateY(180deg);\n  opacity: 0;\n }\n}\n\n@keyframes sk-foldCubeAngle {\n 0%,\n 10% {\n  -webkit-transform: perspective(140px) rotateX(-180deg);\n  transform: perspective(140px) rotateX(-180deg);\n  opacity: 0;\n }\n 25%,\n 75% {\n  -webkit-transform: perspective(140px) rotateX(0deg);\n  transform: perspective(140px) rotateX(0deg);\n  opacity: 1;\n }\n 90%,\n 100% {\n  -webkit-transform: perspective(140px) rotateY(180deg);\n  transform: perspective(140px) rotateY(180deg);\n  opacity: 0;\n }\n}\n</style>");
        }

        /// <summary>
        /// Releases the reference if one was set; it completes synchronously because nothing is
        /// awaited.
        /// </summary>
        public async System.Threading.Tasks.ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Synchronous counterpart of DisposeAsync, with the same null check before releasing the
        /// reference.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }

}
