/*
 * Renders a fixed placeholder card of shimmering Syncfusion skeleton blocks: a row of two option
 * bars, four text lines, a second row of two option bars, then an embedded style sheet. Rendering
 * follows the dataPass parameter. OnParametersSet compares it with the value kept from the
 * previous call, and ShouldRender returns that result, so a parent re-render with an unchanged
 * dataPass does not rebuild the tree. Dispose, DisposeAsync and DisposeOld each release the same
 * optional JavaScript interop reference.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// class for Skeleton
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class Skeleton : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Disposal only acts on this reference when it is non-null. While no reference has been
        /// created, the disposal methods do nothing.
        /// </summary>
        private DotNetObjectReference<Skeleton>? ObjectReference = null;
        /// <summary>
        /// Written by OnParametersSet and read by ShouldRender. Blazor does not consult
        /// ShouldRender for the first render, so the card appears even when this is false.
        /// </summary>
        private bool shouldRender;
        public string warningText;

        [Parameter]
        public string dataPass { get; set; }
        public string dataPassPrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        protected override void OnParametersSet()
        {
            // Example: a first call with dataPass "x" compares "x" with null and renders, and a
            // second call with "x" yields false. A null dataPass is stored as "", so later calls
            // that still pass null compare null with "" and render each time.
            shouldRender = dataPass != dataPassPrev;
            dataPassPrev = dataPass ?? "";
        }
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        public string? DocumentPath { get; set; }
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }
        protected override async Task OnInitializedAsync()
        {
 
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
          
        }
        public async void DisposeOld()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Outer card div. It ends at the final CloseElement, so the style block added
            // afterwards is its sibling, not its child.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "skeletonCard");
            builder.AddAttribute(2, "class", "e-card");
            builder.AddAttribute(3, "style", "display:block;");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "cardoptions");
            // Each AddSkeleton call opens its own region under a distinct outer sequence number.
            // The numbers used inside the helper can therefore repeat across calls without
            // clashing.
            AddSkeleton(builder, 6, "cardLeftOptn", "40%", "52px", SkeletonType.Rectangle);
            AddSkeleton(builder, 7, "cardRightOptn", "40%", "52px", SkeletonType.Rectangle);
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "cardinfo");
            // Passing null leaves the Shape parameter unset, so these text lines take SfSkeleton's
            // default shape.
            AddSkeleton(builder, 10, "cardText1", "80%", "25px", null);
            builder.AddMarkupContent(11, "<br>");
            AddSkeleton(builder, 12, "cardText2", "80%", "25px", null);
            builder.AddMarkupContent(13, "<br>");
            AddSkeleton(builder, 14, "cardText1", "80%", "25px", null);
            builder.AddMarkupContent(15, "<br>");
            AddSkeleton(builder, 16, "cardText1", "65%", "25px", null);
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "cardoptions");
            AddSkeleton(builder, 19, "cardLeftOptn", "40%", "52px", SkeletonType.Rectangle);
            AddSkeleton(builder, 20, "cardRightOptn", "40%", "52px", SkeletonType.Rectangle);
            builder.CloseElement();

            builder.CloseElement();
            // Sequence numbers here must stay fixed per call site and increase (21 follows the
            // last skeleton's 20). Blazor's diffing relies on this to match frames between
            // renders.
            builder.AddMarkupContent(21, Styles);
        }

        /// <summary>
        /// Places one SfSkeleton inside a region, so its attribute sequence numbers start at 0 on
        /// every call. Every block gets the Fade effect.
        /// </summary>
        private static void AddSkeleton(RenderTreeBuilder builder, int sequence, string cssClass, string width, string height, SkeletonType? shape)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfSkeleton>(0);
            builder.AddAttribute(1, "CssClass", cssClass);
            // When shape is null, sequence 2 is skipped. The gap is allowed because sequence
            // numbers only need to increase.
            if (shape.HasValue)
            {
                builder.AddAttribute(2, "Shape", shape.Value);
            }
            builder.AddAttribute(3, "Width", width);
            builder.AddAttribute(4, "Height", height);
            builder.AddAttribute(5, "Effect", ShimmerEffect.Fade);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emitted as raw markup on every render. Rules prefixed with .skeleton-animation match
        /// only under an ancestor with that class, which this component's markup does not add. The
        /// .e-card, #skeletonCard and card class rules style the elements built above.
        /// </summary>
        private const string Styles = @"<style>
    html,
    body,
    #container {
        overflow: hidden;
    }


    .cardText1{
        background-color: #535353 !important;
    }

    .cardText2 {
        background-color: #535353 !important;
    }

    .rectText2 {
        background-color: #535353 !important;
    }


    .cardLeftOptn{ 
        background-color: #535353 !important;
    }

    .cardRightOptn {
        background-color: #535353 !important;
    }

    .skeleton-animation .col-sm-6 {
        padding: 30px;
        min-height: 350px;
        position: relative;
    }

    .skeleton-listcard,
    .e-bigger .skeleton-listcard {
        line-height: 20px;
    }

    #List {
        border: 0px;
    }

    #reloadSkeleton {
        margin-left: 30px;
    }

    #skeletondatacard,
    #skeletonCard {
        padding: 10px;
        line-height: inherit;
        height: 420px;
    }

    .skeleton-animation .cardProfile {
        float: left;
        margin-right: 15px;
    }

    .skeleton-animation .cardinfo {
        margin-top: 10px;
        overflow: hidden;
    }

        .skeleton-animation #skeleton-list,
        .skeleton-animation .cardinfo label {
            margin: 0;
            white-space: nowrap;
        }

    .skeleton-animation .cardContent {
        margin: 20px 0px 30px;
    }

    .skeleton-animation .cardoptions {
        display: flex;
        justify-content: space-between;
    }

        .skeleton-animation .cardoptions > div {
            min-width: 60px;
        }

    #skeleton-list {
        padding-left: 12px;
        padding-top: 7px;
        height: 420px;
        line-height: inherit;
    }

        #skeleton-list li {
            list-style: none;
            display: flow-root;
            margin-bottom: 9px;
        }

    .skeleton-animation .listProfile {
        float: left;
        margin-right: 15px;
        width: 40px;
        height: 40px;
    }

    .skeleton-animation .listCtn {
        margin: 5px 0px;
        width: 80%;
        height: 14px;
    }

    .skeleton-animation .distCtn {
        width: 60%;
        height: 14px;
    }

    .e-card{
        background-color: #424242 !important;
        border:none !important;

    }

    .fluent-dark #skeletondatacard,
    .fluent-dark #skeletonCard,
    .fluent-dark #skeleton-list {
        background-color: #535353;
    }

    .skeleton-animation .image.profile-image {
      
        background-size: 60px 60px;
        height: 60px;
        width: 60px;
        border-radius: 50%;
    }

    .skeleton-animation .image.post-image {
       
        -webkit-background-size: cover;
        -moz-background-size: cover;
        -o-background-size: cover;
        background-size: cover;
        background-position: center;
        height: 250px;
        width: 100%;
    }
</style>";

        /// <summary>
        /// Disable property 
        /// </summary>
        [Parameter] public bool Disabled { get; set; } = true;
        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
            IsPrimary = true
        }; 
        /// <summary>
        /// Default Checked Property
        /// </summary>
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Performs the same release as Dispose, so either disposal path the framework takes
        /// disposes the interop reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
