/*
 * Renders a single-row loading placeholder: a card div wrapping one cardoptions div with a
 * full-width, 150px-high Fade-shimmer rectangle skeleton, followed by an inline style block.
 * OnParametersSet records whether the dataPass parameter changed since its last call, and
 * ShouldRender returns that flag. Parent re-renders that pass the same string therefore skip
 * redrawing. Each disposal method releases the held DotNetObjectReference when one exists.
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

    public class SkeletonRectField : ComponentBase, IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<SkeletonRectField> ObjectReference;

        /// <summary>
        /// Computed in OnParametersSet and returned by ShouldRender; the component's first render
        /// happens whatever this holds.
        /// </summary>
        private bool shouldRender;
        public string? warningText;

        [Parameter]

        public string? dataPass { get; set; }

        /// <summary>
        /// Previous dataPass, stored with null mapped to an empty string, so a null arriving after
        /// the first call counts as a change.
        /// </summary>
        public string? dataPassPrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        /// <summary>
        /// Compares before storing. With dataPass "x" on two calls, the first gives true (null vs
        /// "x") and the second gives false. Swapping the two lines would make every comparison
        /// equal.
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
        /// Injected as raw markup, so its selectors apply page-wide, including hiding overflow on
        /// html and body. Unlike the list placeholder's style, it fixes #skeletonCard at 40px high
        /// and adds box-shadow none to every .e-card on the page. The skeleton's 150px height is
        /// set separately in BuildRenderTree.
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
        height: 40px;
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
        box-shadow: none !important;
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
        /// Sequence numbers are literal constants 0 to 12 in call order. Keep them unique and
        /// increasing when adding elements so Blazor's diff can match nodes between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "skeletonCard");
            builder.AddAttribute(2, "class", "e-card");
            builder.AddAttribute(3, "style", "display:block;");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "cardoptions");
            // The skeleton sits directly inside cardoptions with no cardinfo wrapper, and its
            // Width and Height are fixed strings rather than values taken from a table.
            builder.OpenComponent<SfSkeleton>(6);
            builder.AddAttribute(7, "CssClass", "cardLeftOptn");
            builder.AddAttribute(8, "Shape", SkeletonType.Rectangle);
            builder.AddAttribute(9, "Width", "100%");
            builder.AddAttribute(10, "Height", "150px");
            builder.AddAttribute(11, "Effect", ShimmerEffect.Fade);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            // Appended after the card is closed, so the style element is a sibling of the card,
            // not inside it.
            builder.AddMarkupContent(12, SkeletonStyle);
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }

        /// <summary>
        /// Same release as Dispose and DisposeOld: it acts only when ObjectReference has been set.
        /// </summary>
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
