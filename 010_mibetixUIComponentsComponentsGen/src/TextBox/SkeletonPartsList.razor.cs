/*
 * Renders a static loading placeholder: a card div holding eight Fade-shimmer rectangle skeletons,
 * sized by the PartSizes table, followed by an inline style block that colours and sizes the card.
 * Re-rendering depends on the dataPass parameter. OnParametersSet compares it with the value
 * stored on the previous call, and ShouldRender returns that result. A parent re-render that
 * passes an unchanged string therefore leaves the markup untouched. The three disposal methods
 * share one body that releases the held DotNetObjectReference if one exists.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Routing;


namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]

    public class SkeletonPartsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<SkeletonPartsList> ObjectReference;

        /// <summary>
        /// Set in OnParametersSet and read by ShouldRender; Blazor still performs the component's
        /// first render whatever this holds.
        /// </summary>
        private bool shouldRender;
        public string? warningText;

        [Parameter]

        public string? dataPass { get; set; }

        /// <summary>
        /// Holds the dataPass value seen on the last OnParametersSet call, with null stored as an
        /// empty string.
        /// </summary>
        public string? dataPassPrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        /// <summary>
        /// Runs before each render caused by new parameters. Trace: a first call with dataPass null
        /// compares null with null, gives false, then stores "". A later call with null compares
        /// null with "" and gives true, and a change from "a" to "b" also gives true. The
        /// comparison must come before the assignment, or it would always see equal values.
        /// </summary>
        protected override void OnParametersSet()
        {
            shouldRender = dataPass != dataPassPrev;
            this.dataPassPrev = dataPass ?? "";

        }
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        [Parameter]
        public bool Disabled { get; set; } = true;

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public string? DocumentPath { get; set; } = null;
        public bool CanRender { get; set; }

        private int ddParentID { get; set; }

        public bool Checked { get; set; } = true;

        /// <summary>
        /// One entry per skeleton row, in render order: five full-width 100px blocks, one at 60% by
        /// 62px, then two at 40% by 32px. BuildRenderTree loops over this table, so adding or
        /// removing a tuple changes the row count with no other edit.
        /// </summary>
        private static readonly (string Width, string Height)[] PartSizes =
        {
            ("100%", "100px"),
            ("100%", "100px"),
            ("100%", "100px"),
            ("100%", "100px"),
            ("100%", "100px"),
            ("60%", "62px"),
            ("40%", "32px"),
            ("40%", "32px")
        };

        /// <summary>
        /// Emitted as raw markup, so its rules apply to the whole page rather than only this
        /// component. It removes scrolling from html and body with overflow hidden and fixes
        /// #skeletonCard at 420px high.
        /// </summary>
        private const string SkeletonStyle = @"<style>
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

        protected override async Task OnInitializedAsync()
        {
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
        }

        /// <summary>
        /// Builds card &gt; cardinfo &gt; one cardoptions div per PartSizes entry, each wrapping a
        /// single SfSkeleton; Open and Close calls must stay paired in this nesting or the render
        /// tree is malformed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "skeletonCard");
            builder.AddAttribute(2, "class", "e-card");
            builder.AddAttribute(3, "style", "display:block;");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "cardinfo");
            // Sequence numbers 6 to 13 repeat on every iteration, which is how Blazor expects
            // loop-generated content; with no keys, the diff matches rows by their position.
            foreach (var (width, height) in PartSizes)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "cardoptions");
                builder.OpenComponent<SfSkeleton>(8);
                builder.AddAttribute(9, "CssClass", "cardLeftOptn");
                builder.AddAttribute(10, "Shape", SkeletonType.Rectangle);
                builder.AddAttribute(11, "Width", width);
                builder.AddAttribute(12, "Height", height);
                builder.AddAttribute(13, "Effect", ShimmerEffect.Fade);
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            // Added after both CloseElement calls, which makes the style block a sibling of the
            // card rather than a child.
            builder.AddMarkupContent(14, SkeletonStyle);
        }

        /// <summary>
        /// The same null-checked release of ObjectReference appears in all three disposal methods,
        /// so each of them runs identical code.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }

        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }

        public async void Dispose()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }

    }
}
