/*
 * Renders a guide bubble: an optional grey overlay plus a Syncfusion tooltip anchored on targetID,
 * whose body shows dataPass and an "OK, got it" button. After the first render it sets a token and
 * fetches a company id from the server. It then asks the injected gm service for the next guide
 * popup for this id, adds the result to gm.guides, and uses that guide's show flag to set
 * visibility. While the guide's hasCompleted is "0", a PropertyChanged handler re-queries gm on
 * each change and updates visibles and dataPass. Dismissal marks the matching guidesLocal entry
 * completed and reports it through gm.updateGuidePopups, and disposal unsubscribes the handlers
 * and clears gm.guides.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Grids;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Inputs;
using System.Linq.Expressions;
using System.IO;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Net.Http;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using System.Net.Http.Headers;
using Syncfusion.Blazor.Popups;
using System.Text.Json; 
using System.Text.Json.Serialization;
using Syncfusion.Blazor;
using System.Threading; 
using RestSharp;
using RestSharp.Authenticators;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Syncfusion.Blazor.Buttons;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Both IDisposable and IAsyncDisposable are implemented, and the two dispose methods carry the
    /// same cleanup, so either path releases the guide subscriptions.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationInvoiceDetails : ComponentBase, IDisposable, IAsyncDisposable
    {


        private DotNetObjectReference<GuideNotificationInvoiceDetails> ObjectReference;
        private bool shouldRender;

        public bool isOpen;
        public string warningText;


        private SfToast ToastObjHE; 

        public bool? styleCol;

        private SfTooltip toolTipG;

        /// <summary>
        /// Holds the raw response body of /GetAllCompanyCatId once the first render's setup has
        /// run, and is passed as the company argument to every gm call; before that it is null.
        /// </summary>
        public string companyID;

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }



        [Inject]
        public IJSRuntime JsRuntime { get; set; }  

        [Parameter] 
        public string targetID { get; set; }

        [Parameter] 
        public Position position { get; set; }

        [Parameter] 
        public Action<string> guideOpened { get; set; }

        public ScreenSizeJSInterop JSscreen { get; set; }

        [Parameter] 
        public bool hiZ { get; set; }


        /// <summary>
        /// Guide key, matched against the id of entries in gm.guides and gm.guidesLocal and passed
        /// to every gm call.
        /// </summary>
        [Parameter]
        public string id { get; set; }
        public string idPassPrev { get; set; }

        public bool menuStatePrev { get; set; }


        private int? CustomCustDropValuePrev { get; set; }

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; } 

        /// <summary>
        /// Spliced as text into the z-index of both tooltip classes and the overlay class in the
        /// style block, so it must be a valid CSS z-index value.
        /// </summary>
        [Parameter]
        public string zind { get; set; } = "1222";
        /// <summary>
        /// Drives both the overlay and the tooltip's CSS class. It is a parameter that this
        /// component also writes, so a parent re-render that passes a value replaces whatever the
        /// component set.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; }
        [Parameter]
        public bool absol { get; set; }
        /// <summary>
        /// Text shown in the tooltip body; replaced by the guide message whenever a guide is read.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } = "";

        /// <summary>
        /// The overlay div gets its grey class only when true; when false the div is still emitted
        /// while visible, with an empty class.
        /// </summary>
        [Parameter]
        public bool greyedOut { get; set; } = true;
        [Parameter]
        public string conelement { get; set; } = "body";

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Its guides collection belongs to the injected instance, so it is shared with anything
        /// else holding that instance; this component both adds to it and clears it.
        /// </summary>
        [Inject]
        private GuideMethodsInvoiceDetails gm { get; set; }


        public bool overrideren { get; set; }
        [Parameter]
        public bool top { get; set; } = true;

        [Parameter]
        public bool isTopTooltip { get; set; }


        [Parameter]
        public double? closeDelayShut { get; set; }
        public bool CanRender { get; set; }

        private int ddParentID { get; set; }

        /// <summary>
        /// Passed to the tooltip: a 150 ms fade in and fade out, both without delay.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel()
        {
            Open = new TooltipAnimationSettings() { Delay = 0, Duration = 150, Effect = Effect.FadeIn },
            Close = new TooltipAnimationSettings() { Delay = 0, Duration = 150, Effect = Effect.FadeOut }
        };

        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

        public bool Checked { get; set; } = true;

        public string zStyle = "e-tooltip-css-guide";


        public void OnTooltipRender(TooltipEventArgs args)
        { 
        }

        private async void Opened(TooltipEventArgs args)
        {
        }
        private async void OnCollisions(TooltipEventArgs args)
        {
        }
        /// <summary>
        /// Raised by the tooltip as it starts to open; the parent callback fires only when both the
        /// callback and targetID are set.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
            {
                // Only the '#' characters are removed, so a target of "#btnSave" reaches the
                // parent as "btnSave".
                guideOpened(targetID.Replace("#", ""));
            }
        }
      
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Public hook for a parent holding a component reference: it sets visibles and re-renders,
        /// always returning true. StateHasChanged is called directly, so callers must be on the
        /// renderer's context.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {

            visibles = true;

            StateHasChanged();

            return true;
        }
        /// <summary>
        /// Hides the bubble and overlay the same way and always returns true; the guide's
        /// completion state is left untouched.
        /// </summary>
        public async Task<bool> triggerClose()
        {

            visibles = false;

            StateHasChanged();

            return true;
        }
        /// <summary>
        /// Sets the same state as triggerReOpen.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts=false)
        {

            visibles = true;

            StateHasChanged();

            return true;
        }
       
        /// <summary>
        /// All guide loading happens after the first render, so the tooltip reference has already
        /// been captured when the guide is applied.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            // The token call is awaited before any server request is made.
            if (firstRender)
            {
                //get token to call guides api
                await httpService.setToken();

                // A default token can never be cancelled, so the request runs until it completes
                // or fails.
                var token = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // An error status makes GetStringAsync throw; nothing here catches it, so the rest
                // of the setup is skipped.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", token);

                // A null result adds nothing. If gm.guides already holds an entry with the same
                // id, the FirstOrDefault below finds that earlier entry rather than this one.
                var guideMX = await gm.getNextGuidePopup(id, companyID!.ToString());
                if (guideMX != null)
                {
                    gm.guides.Add(guideMX);
                }

                try
                {
                    var guidemgy = gm.guides.FirstOrDefault(x => x.id == id);
                    //just start the visbility checkmark loop once
                    if (guidemgy != null)
                    {
                        // The watcher is attached only while hasCompleted is the string "0"; any
                        // other value skips it, but the one-time visibility check below still
                        // runs.
                        if (guidemgy.hasCompleted == "0")
                        {
                            guidemgy.PropertyChanged += checkVisX;
                        }
                        // checkVisXInit is async void and not awaited, so this method carries on
                        // before the tooltip has opened.
                        checkVisXInit();


                    }
                }
                catch (Exception Exx)
                {

                }


                shouldRender = true;
            }
        }

        //initial check, then put checker watcher
        private async void checkVisXInit()
        {
            try
            {
                // Reads the cached entry in gm.guides instead of querying gm again, so it reflects
                // the guide added during the first render.
                var guide = gm.guides.FirstOrDefault(x => x.id == id);

                // When no guide in gm.guides matches id, the dereference throws. The catch then
                // leaves visibles and dataPass unchanged.
                // The message is copied for both show values, so dataPass stays current even while
                // the bubble is hidden.
                dataPass = guide!.guideMessage!;

                if (guide!.show == false)
                {
                    // Only the field is set here; the change shows on the next render.
                    visibles = false;

                }

                if (guide!.show == true)
                {
                    visibles = true;

                    // toolTipG is filled by the reference capture in BuildRenderTree and stays
                    // null until the tooltip component exists.
                    if (toolTipG != null)
                    {
                        // Passing null opens the tooltip on its configured Target.
                        await toolTipG.OpenAsync(null);
                    }

                    // Goes through InvokeAsync because this async void method can resume outside
                    // the renderer's context.
                    await InvokeAsync(StateHasChanged);
                }




            }
            catch (Exception Ex)
            {

            }
        }

        /// <summary>
        /// Runs on any property change of a subscribed guide, whatever property changed. It queries
        /// gm for a fresh guide instead of using sender, and the result is not stored in gm.guides.
        /// </summary>
        private async void checkVisX(object? sender, PropertyChangedEventArgs e)
        {


            var guide = await gm.getNextGuidePopup(id, companyID!.ToString());

            if (guide == null)
            {
                // No pending guide leaves visibles and dataPass as they were.
                return;
            }

            dataPass = guide.guideMessage!;

            if (guide.show == false)
            {
                visibles = false;

                // Unlike checkVisXInit, the hide branch re-renders at once.
                await InvokeAsync(StateHasChanged);
            }

            if (guide.show == true)
            {
                visibles = true;

                if (toolTipG != null)
                {
                    await toolTipG.OpenAsync(null);
                }

                await InvokeAsync(StateHasChanged);
            }
        }

        //update guide flag, and update FrontEnd flag 
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    await gm.waitflagGuidePopups(null, id, "0", companyID!.ToString());

                    if (toolTipG != null)
                    {
                        // Closing the tooltip does not change visibles, so the overlay stays until
                        // visibles is cleared elsewhere.
                        await toolTipG.CloseAsync();
                    }

                    isOpen = false;

                    return true;
                }
                catch (Exception Exx)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Handler for the OK button. The guide is marked completed only while visible. The local
        /// entry is changed in memory first, then its tableName is sent with the update. If no
        /// guidesLocal entry matches id, the dereference throws, the inner catch swallows it and no
        /// update is sent, yet the bubble is still hidden.
        /// </summary>
        public async void dismissTT(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            try
            {
                if (visibles == true)
                {
                    try
                    {
                        (gm.guidesLocal.FirstOrDefault(x => x.id == id)).hasCompleted = "1";



                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                    }
                    catch (Exception Exx)
                    {

                    }
                }
                // Hiding and re-rendering happen whether or not the update succeeded.
                visibles = false;
                StateHasChanged();
            }
            catch (Exception Ex)
            {


            }
        } 

        /// <summary>
        /// Awaitable form of dismissTT with an optional delay in milliseconds:
        /// updateCompleted(2000) waits two seconds, then marks the guide completed and hides it.
        /// visibles is checked before the delay, so a dismissal during the wait does not stop the
        /// second update.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {
            try
            {
                if (visibles == true)
                {
                    try
                    {
                        if (delay != null)
                        {
                            // delay is an int?, so the cast only unwraps it.
                            await Task.Delay((int)delay);
                        }

                        (gm.guidesLocal.FirstOrDefault(x => x.id == id)).hasCompleted = "1";

                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                    }
                    catch (Exception Exx)
                    {

                    }
                }
                visibles = false;
                StateHasChanged();
            }
            catch (Exception Ex)
            {


            }
        }
        /// <summary>
        /// Releases only the object reference; guide subscriptions and the shared guides list are
        /// untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }

        /// <summary>
        /// Hand-written render tree. Each sequence number is a fixed constant that Blazor's diffing
        /// uses to match frames between renders, so edits must keep them unique and in their order.
        /// The tooltip is rendered even while hidden, which keeps its reference captured and lets
        /// it be hidden through a CSS class.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (visibles)
            {
                builder.AddContent(0, "    ");
                builder.OpenElement(1, "div");
                // An empty class is emitted when greyedOut is false.
                builder.AddAttribute(2, "class", greyedOut ? "greyOutguideinvdetails" : "");
                builder.AddMarkupContent(3, "\n    ");
                builder.CloseElement();
                builder.AddMarkupContent(4, "\n");
            }
            builder.AddMarkupContent(5, "\n");

            // The tooltip opens on click of the target and is sticky, so it stays open until
            // closed; this component also opens it directly with OpenAsync.
            builder.OpenComponent<SfTooltip>(6);
            builder.AddAttribute(7, "Container", conelement);
            builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(9, "Animation", Animation);
            builder.AddAttribute(10, "Position", position);
            builder.AddAttribute(11, "WindowCollision", true);
            builder.AddAttribute(12, "Target", targetID);
            builder.AddAttribute(13, "Height", "108px");
            builder.AddAttribute(14, "Width", "250px");
            // Hiding swaps to the -inv class, whose style sets visibility:hidden, rather than
            // removing the tooltip.
            builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guideinvdet" : "e-tooltip-css-guideinvdet-inv");
            builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            builder.AddAttribute(17, "IsSticky", true);
            builder.AddAttribute(18, "OpensOn", "Click");
            builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.AddMarkupContent(22, "\n\n        ");
                tooltipBuilder.OpenComponent<TooltipTemplates>(23);
                tooltipBuilder.AddAttribute(24, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(25, "\n\n                ");
                    contentBuilder.OpenElement(26, "div");
                    contentBuilder.AddAttribute(27, "id", "democontent");
                    contentBuilder.AddAttribute(28, "class", "democontentGN");
                    contentBuilder.AddMarkupContent(29, "\n                    ");

                    contentBuilder.OpenElement(30, "div");
                    contentBuilder.AddAttribute(31, "class", "info");
                    contentBuilder.AddMarkupContent(32, "\n                    ");

                    contentBuilder.OpenElement(33, "h5");
                    contentBuilder.AddAttribute(34, "class", "row info");
                    contentBuilder.AddAttribute(35, "style", "margin-top:5px;font-size: small;font-weight: 400;");
                    // AddContent writes dataPass as encoded text, so markup inside a guide message
                    // shows literally.
                    contentBuilder.AddContent(36, dataPass);
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(37, "\n\n                        ");

                    contentBuilder.OpenElement(38, "div");
                    contentBuilder.AddAttribute(39, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(40);
                    contentBuilder.AddAttribute(41, "type", "button");
                    // Prevents the default keypress action on the button.
                    contentBuilder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                    // dismissTT is async void, so the callback returns before its server update
                    // finishes; dismissTT re-renders itself afterwards.
                    contentBuilder.AddAttribute(43, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(44, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.AddMarkupContent(45, "\n                    ");
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(46, "\n                ");
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(47, "\n            ");
                }));
                tooltipBuilder.CloseComponent();
                tooltipBuilder.AddMarkupContent(48, "\n\n\n\n    ");
            }));
            // Assigns toolTipG once the tooltip instance exists; the earlier null checks cover the
            // time before this.
            builder.AddComponentReferenceCapture(49, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            builder.AddMarkupContent(50, "\n\n");
            // Child content is rendered after the tooltip, so the targetID element can live inside
            // it.
            builder.AddContent(51, ChildContent);
            builder.AddMarkupContent(52, "\n\n\n");

            // The style block is emitted on every render. It also sets overflow hidden on html,
            // body and #container for as long as this component is rendered.
            builder.OpenElement(53, "style");
            builder.AddMarkupContent(54, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guideinvdet {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(55, zind);
            builder.AddMarkupContent(56, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guideinvdet-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(57, zind);
            builder.AddMarkupContent(58, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutguideinvdetails {\n        z-index: ");
            builder.AddContent(59, zind);
            builder.AddMarkupContent(60, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Dana's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Dana's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
            builder.CloseElement();
        }

        [Parameter] public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Unsubscribes checkVisX from every entry in gm.guides, not only this component's own, and
        /// must do so before Clear, since afterwards those guides can no longer be reached.
        /// Clearing empties the shared list for every holder of the same gm instance.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var guide in gm.guides)
            {
                if (guide != null)
                {
                    guide.PropertyChanged -= checkVisX;
                }
            }

            if (gm != null && gm.guides != null)
            {
                gm.guides.Clear();
            }

            if (toolTipG != null)
            {
                // Disposes the captured tooltip component directly.
                toolTipG.Dispose();
            }
            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }
        /// <summary>
        /// Same cleanup as DisposeAsync, in the same order.
        /// </summary>
        public void Dispose()
        {
            foreach (var guide in gm.guides!)
            {
                if (guide != null)
                {
                    guide.PropertyChanged -= checkVisX;
                }
            }

            if (gm != null && gm.guides != null)
            {
                gm.guides.Clear();
            }

            if (toolTipG != null)
            {
                toolTipG.Dispose();
            }
            if (ObjectReference != null) { ObjectReference?.Dispose(); }

        }
    }
}
