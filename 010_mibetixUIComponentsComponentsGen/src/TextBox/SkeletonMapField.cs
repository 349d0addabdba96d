/*
 * Shows a loading placeholder for a map: a card holding one full-width, 500px-high rectangle with
 * a fade shimmer, followed by a global style block. OnParametersSet compares dataPass with the
 * stored previous value, and ShouldRender returns the result. After the first render, the
 * component redraws only when the last comparison returned true.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using System;
using System.Threading.Tasks;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Routes this path to the component as a page, and it also works as a nested component.
    /// </summary>
    [Route("/GenericControls/TextBox")]

    public class SkeletonMapField : ComponentBase, IDisposable, IAsyncDisposable
    {
        
        [Parameter]
        public bool Disabled { get; set; } = true;
        private bool shouldRender;
        public string warningText;
        [Parameter]
        public string dataPass { get; set; }
        public string dataPassPrev { get; set; }
        DotNetObjectReference<SkeletonMapField> ObjectReference;
        private int? CustomCustDropValuePrev { get; set; }
        /// <summary>
        /// Example of the comparison: "m" after the initial null is true, "m" again is false, and
        /// then "n" is true. Because null is stored as an empty string, two null updates in a row
        /// still compare unequal and render.
        /// </summary>
        protected override void OnParametersSet()
        {
            shouldRender = dataPass != dataPassPrev;

            dataPassPrev = dataPass ?? "";
        }
        /// <summary>
        /// The first render happens whatever this returns, because ComponentBase checks
        /// ShouldRender only for later renders.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
            
        }
        public string DocumentPath { get; set; }
        public bool CanRender { get; set; }
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton() { Content = "Save", IsPrimary = true, };
        public bool Checked { get; set; } = true;
        private int ddParentID { get; set; }
        protected override async Task OnInitializedAsync()
        {
            
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
        }
        
        /// <summary>
        /// DisposeOld, DisposeAsync and Dispose share one body: dispose the interop reference if it
        /// is set.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            
        }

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

        /// <summary>
        /// Sequence numbers stay literal and increase through the method, so the diff can match
        /// each frame to its previous render. An inserted frame needs a new constant.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // The skeletonCard id and e-card class tie this element to the rules in the style
            // block. Its display:block is fixed inline.
            builder.AddAttribute(1, "id", "skeletonCard");
            builder.AddAttribute(2, "class", "e-card");
            builder.AddAttribute(3, "style", "display:block;");
            builder.AddMarkupContent(4, "\n\n    ");
            builder.OpenElement(5, "div");
            // The flex, space-between layout for cardoptions needs an ancestor with the
            // skeleton-animation class; without one, that rule does not match.
            builder.AddAttribute(6, "class", "cardoptions");
            builder.AddMarkupContent(7, "\n        ");

            // This rectangle takes 100% of its container, unlike the 80% width used by sibling
            // placeholders, and is 500px high. The cardLeftOptn class supplies the #535353 fill.
            builder.OpenComponent<SfSkeleton>(8);
            builder.AddAttribute(9, "CssClass", "cardLeftOptn");
            builder.AddAttribute(10, "Shape", SkeletonType.Rectangle);
            builder.AddAttribute(11, "Width", "100%");
            builder.AddAttribute(12, "Height", "500px");
            builder.AddAttribute(13, "Effect", ShimmerEffect.Fade);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n    ");

            builder.CloseElement();
            builder.AddMarkupContent(15, "\n   \n");
            builder.CloseElement();
            builder.AddMarkupContent(16, "\n\n");
            // In these global style rules, #skeletonCard is 40px high with 10px padding, while the
            // rectangle inside asks for 500px. The .e-card rule drops its border and box shadow.
            // Sibling skeleton components style the same id with other heights, so the last style
            // block in the page decides when they render together. Html and body also get overflow
            // hidden for the whole page.
            builder.AddMarkupContent(17,
                "<style>\n" +
                "    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n\n" +
                "    .cardText1{\n        background-color: #535353 !important;\n    }\n\n" +
                "    .cardText2 {\n        background-color: #535353 !important;\n    }\n\n" +
                "    .rectText2 {\n        background-color: #535353 !important;\n    }\n\n\n" +
                "    .cardLeftOptn{ \n        background-color: #535353 !important;\n    }\n\n" +
                "    .cardRightOptn {\n        background-color: #535353 !important;\n    }\n\n" +
                "    .skeleton-animation .col-sm-6 {\n        padding: 30px;\n        min-height: 350px;\n        position: relative;\n    }\n\n" +
                "    .skeleton-listcard,\n    .e-bigger .skeleton-listcard {\n        line-height: 20px;\n    }\n\n" +
                "    #List {\n        border: 0px;\n    }\n\n" +
                "    #reloadSkeleton {\n        margin-left: 30px;\n    }\n\n" +
                "    #skeletondatacard,\n    #skeletonCard {\n        padding: 10px;\n        line-height: inherit;\n        height: 40px;\n    }\n\n" +
                "    .skeleton-animation .cardProfile {\n        float: left;\n        margin-right: 15px;\n    }\n\n" +
                "    .skeleton-animation .cardinfo {\n        margin-top: 10px;\n        overflow: hidden;\n    }\n\n" +
                "        .skeleton-animation #skeleton-list,\n        .skeleton-animation .cardinfo label {\n            margin: 0;\n            white-space: nowrap;\n        }\n\n" +
                "    .skeleton-animation .cardContent {\n        margin: 20px 0px 30px;\n    }\n\n" +
                "    .skeleton-animation .cardoptions {\n        display: flex;\n        justify-content: space-between;\n    }\n\n" +
                "        .skeleton-animation .cardoptions > div {\n            min-width: 60px;\n        }\n\n" +
                "    #skeleton-list {\n        padding-left: 12px;\n        padding-top: 7px;\n        height: 420px;\n        line-height: inherit;\n    }\n\n" +
                "        #skeleton-list li {\n            list-style: none;\n            display: flow-root;\n            margin-bottom: 9px;\n        }\n\n" +
                "    .skeleton-animation .listProfile {\n        float: left;\n        margin-right: 15px;\n        width: 40px;\n        height: 40px;\n    }\n\n" +
                "    .skeleton-animation .listCtn {\n        margin: 5px 0px;\n        width: 80%;\n        height: 14px;\n    }\n\n" +
                "    .skeleton-animation .distCtn {\n        width: 60%;\n        height: 14px;\n    }\n\n" +
                "    .e-card{\n        background-color: #424242 !important;\n        border:none !important;\n        box-shadow: none !important;\n    }\n\n" +
                "    .fluent-dark #skeletondatacard,\n    .fluent-dark #skeletonCard,\n    .fluent-dark #skeleton-list {\n        background-color: #535353;\n    }\n\n" +
                "    .skeleton-animation .image.profile-image {\n      \n        background-size: 60px 60px;\n        height: 60px;\n        width: 60px;\n        border-radius: 50%;\n    }\n\n" +
                "    .skeleton-animation .image.post-image {\n       \n        -webkit-background-size: cover;\n        -moz-background-size: cover;\n        -o-background-size: cover;\n        background-size: cover;\n        background-position: center;\n        height: 250px;\n        width: 100%;\n    }\n" +
                "</style>");
        }
    }
    
    
}
