/*
 * Renders a fixed placeholder card of five stacked rows, each holding one rectangular shimmering
 * Syncfusion skeleton bar, followed by an embedded style sheet. The first bar is 20% wide and the
 * other four are 50% wide. OnParametersSet records whether dataPass changed since the previous
 * call, and ShouldRender returns that result, so unchanged input skips rebuilding after the first
 * render. Dispose, DisposeAsync and DisposeOld each release the same optional JavaScript interop
 * reference.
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
    /// class for SkeletonAddress
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class SkeletonAddress : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The disposal methods only dispose this reference when it is non-null. Until one is
        /// created they have no effect.
        /// </summary>
        private DotNetObjectReference<SkeletonAddress>? ObjectReference = null;
        /// <summary>
        /// Blazor ignores this flag on the first render. After that, a parent re-render rebuilds
        /// this tree only when dataPass changed.
        /// </summary>
        private bool shouldRender;
        public string warningText;

        [Parameter]
        public string dataPass { get; set; }
        public string dataPassPrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        protected override void OnParametersSet()
        {
            // If dataPass is null on every call, the first comparison is null against null and
            // skips rendering. Because null is then stored as "", each later null call compares
            // unequal and renders.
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
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "skeletonCard");
            builder.AddAttribute(2, "class", "e-card");
            builder.AddAttribute(3, "style", "display:block;");

            // Each row has its own outer sequence number, from 4 to 8, because AddOptionRow opens
            // a region per call. The first row is narrower than the four that follow.
            AddOptionRow(builder, 4, "20%");
            AddOptionRow(builder, 5, "50%");
            AddOptionRow(builder, 6, "50%");
            AddOptionRow(builder, 7, "50%");
            AddOptionRow(builder, 8, "50%");

            builder.CloseElement();
            // Added after the card div closes, so the style block is a sibling of the card rather
            // than part of it.
            builder.AddMarkupContent(9, Styles);
        }

        /// <summary>
        /// Opening a region lets the row's internal sequence numbers 0 to 7 restart on every call
        /// without colliding with the outer numbers 4 to 9. Each row is a div.cardoptions
        /// containing a single 32px-high bar with the Fade effect.
        /// </summary>
        private static void AddOptionRow(RenderTreeBuilder builder, int sequence, string width)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "cardoptions");
            builder.OpenComponent<SfSkeleton>(2);
            builder.AddAttribute(3, "CssClass", "cardLeftOptn");
            builder.AddAttribute(4, "Shape", SkeletonType.Rectangle);
            builder.AddAttribute(5, "Width", width);
            builder.AddAttribute(6, "Height", "32px");
            builder.AddAttribute(7, "Effect", ShimmerEffect.Fade);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same style sheet as the card skeleton, emitted on every render. Rules under
        /// .skeleton-animation match only inside an ancestor with that class. The .e-card,
        /// #skeletonCard and .cardLeftOptn rules style the elements built here.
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
        /// Performs the same release as Dispose, so whichever disposal path the framework uses, the
        /// interop reference is disposed.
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
