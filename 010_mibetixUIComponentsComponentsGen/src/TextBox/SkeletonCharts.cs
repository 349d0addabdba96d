/*
 * Shows a static loading placeholder for a chart area: a card holding four identical shimmering
 * skeleton rectangles, followed by a global style block that sizes and colours it. Whether it
 * re-renders depends on the dataPass parameter: OnParametersSet compares it with the value kept
 * from the last pass, and ShouldRender hands that result to the framework. The markup reads no
 * component state, so every render produces the same tree.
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
    /// Makes the component reachable as a routed page at this path, and it can still be used as a
    /// child component.
    /// </summary>
    [Route("/GenericControls/TextBox")]

    public class SkeletonCharts : ComponentBase, IDisposable, IAsyncDisposable
    {
        
        [Parameter]
        public bool Disabled { get; set; } = true;
        private bool shouldRender;
        public string warningText;
        [Parameter]
        public string dataPass { get; set; }
        public string dataPassPrev { get; set; }
        DotNetObjectReference<SkeletonCharts> ObjectReference;
        private int? CustomCustDropValuePrev { get; set; }
        /// <summary>
        /// Sets the flag that ShouldRender reports for the render after a parameter update.
        /// Example: the first call with dataPass null gives null != null, which is false, and
        /// stores an empty string. A later call still passing null compares null with that empty
        /// string and yields true. So a null dataPass re-renders on each parameter update, while a
        /// repeated value such as "a" renders only when it changes.
        /// </summary>
        protected override void OnParametersSet()
        {
            shouldRender = dataPass != dataPassPrev;

            dataPassPrev = dataPass ?? "";
        }
        /// <summary>
        /// ComponentBase skips this check for the very first render, so the placeholder appears
        /// even though the first flag is false. Later StateHasChanged calls reuse whatever the last
        /// OnParametersSet left in the flag.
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
        /// DisposeOld, DisposeAsync and Dispose each release the interop reference only when one is
        /// held, so whichever path a caller uses ends in the same state.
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
        /// Sequence numbers are literals that rise with source position, so the renderer's diff can
        /// match frames between renders. Any new frame needs its own fixed number rather than a
        /// computed one.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The style block targets this element through its id and e-card class. The inline
            // display:block keeps the card a block box.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "skeletonCard");
            builder.AddAttribute(2, "class", "e-card");
            builder.AddAttribute(3, "style", "display:block;");
            builder.AddMarkupContent(4, "\n   \n    ");
            // The flex layout with space-between for cardoptions applies only under an ancestor
            // with the skeleton-animation class, because that rule is scoped to it.
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "cardoptions");
            builder.AddMarkupContent(7, "\n        ");

            // Each of the four placeholders is a rectangle 80% of its container's width and 200px
            // high, with the fade shimmer. The cardLeftOptn class supplies the #535353 fill. Keep
            // all four in step when resizing.
            builder.OpenComponent<SfSkeleton>(8);
            builder.AddAttribute(9, "CssClass", "cardLeftOptn");
            builder.AddAttribute(10, "Shape", SkeletonType.Rectangle);
            builder.AddAttribute(11, "Width", "80%");
            builder.AddAttribute(12, "Height", "200px");
            builder.AddAttribute(13, "Effect", ShimmerEffect.Fade);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n        ");

            builder.OpenComponent<SfSkeleton>(15);
            builder.AddAttribute(16, "CssClass", "cardLeftOptn");
            builder.AddAttribute(17, "Shape", SkeletonType.Rectangle);
            builder.AddAttribute(18, "Width", "80%");
            builder.AddAttribute(19, "Height", "200px");
            builder.AddAttribute(20, "Effect", ShimmerEffect.Fade);
            builder.CloseComponent();
            builder.AddMarkupContent(21, "\n\n           ");

            builder.OpenComponent<SfSkeleton>(22);
            builder.AddAttribute(23, "CssClass", "cardLeftOptn");
            builder.AddAttribute(24, "Shape", SkeletonType.Rectangle);
            builder.AddAttribute(25, "Width", "80%");
            builder.AddAttribute(26, "Height", "200px");
            builder.AddAttribute(27, "Effect", ShimmerEffect.Fade);
            builder.CloseComponent();
            builder.AddMarkupContent(28, "\n\n        ");

            // This is the last placeholder. Stacked, the four need 800px of height, against the
            // 420px the style block below gives the card.
            builder.OpenComponent<SfSkeleton>(29);
            builder.AddAttribute(30, "CssClass", "cardLeftOptn");
            builder.AddAttribute(31, "Shape", SkeletonType.Rectangle);
            builder.AddAttribute(32, "Width", "80%");
            builder.AddAttribute(33, "Height", "200px");
            builder.AddAttribute(34, "Effect", ShimmerEffect.Fade);
            builder.CloseComponent();
            builder.AddMarkupContent(35, "\n    ");

            builder.CloseElement();
            builder.AddMarkupContent(36, "\n");
            builder.CloseElement();
            builder.AddMarkupContent(37, "\n\n");
            // The style is emitted as raw markup, so its rules are global rather than scoped.
            // While it is in the page, html and body get overflow hidden, and #skeletonCard gets
            // 420px height with 10px padding. Sibling skeleton components emit their own copies
            // with other heights for the same id, so with several on one page the later block in
            // document order wins.
            builder.AddMarkupContent(38,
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
                "    #skeletondatacard,\n    #skeletonCard {\n        padding: 10px;\n        line-height: inherit;\n        height: 420px;\n    }\n\n" +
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
                "    .e-card{\n        background-color: #424242 !important;\n        border:none !important;\n\n    }\n\n" +
                "    .fluent-dark #skeletondatacard,\n    .fluent-dark #skeletonCard,\n    .fluent-dark #skeleton-list {\n        background-color: #535353;\n    }\n\n" +
                "    .skeleton-animation .image.profile-image {\n      \n        background-size: 60px 60px;\n        height: 60px;\n        width: 60px;\n        border-radius: 50%;\n    }\n\n" +
                "    .skeleton-animation .image.post-image {\n       \n        -webkit-background-size: cover;\n        -moz-background-size: cover;\n        -o-background-size: cover;\n        background-size: cover;\n        background-position: center;\n        height: 250px;\n        width: 100%;\n    }\n" +
                "</style>");
        }
    }
    
    
}
