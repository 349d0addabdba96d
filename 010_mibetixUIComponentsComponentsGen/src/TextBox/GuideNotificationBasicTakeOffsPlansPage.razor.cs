/*
 * Shows a guide popup in a tooltip anchored to the element whose id arrives in targetID, with an
 * optional grey overlay behind it. After the first render it prepares the HTTP service, fetches a
 * company id string, asks the injected guide methods for the next popup for this id, adds it to
 * the shared guides list and decides visibility from that guide's show value. Guides not yet
 * completed are subscribed to, so any property change re-queries the guide methods and reopens or
 * hides the tooltip. The visibles flag drives the overlay, the tooltip's visible or hidden CSS
 * class, and whether dismissal records completion through updateGuidePopups. Disposal unsubscribes
 * from every guide and empties the shared list.
 */
#pragma warning disable 1591

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Threading;
    using System.Threading.Tasks;
    using Syncfusion.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.JSInterop;
    using mibetix.UIComponents;
    using mibetix.UIComponents.Components;
    using Syncfusion.Blazor.Popups;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Buttons;
    using System.Text.Json;
    using mibetix.shared.ModelsEx;
    using mibetix.shared.Helpers;
    using Syncfusion.Blazor.Navigations;
    using MatBlazor;
    using Syncfusion.Blazor.RichTextEditor;
    using System.ComponentModel;
    using Microsoft.JSInterop.Infrastructure;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.Calendars;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.SplitButtons;

    /// <summary>
    /// The route lets the component be reached as a page; reached that way, no parameters are
    /// supplied, so targetID and id stay null and zind keeps "1222".
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationBasicTakeOffsPlansPage : Microsoft.AspNetCore.Components.ComponentBase, IAsyncDisposable, IDisposable
    {
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        //This is the button ID used for ToolTip Targetting....
        [Parameter]
        public string targetID { get; set; }

        /// <summary>
        /// Written into three CSS rules as z-index, so the visible tooltip, its hidden variant and
        /// the overlay all share this one stacking level.
        /// </summary>
        [Parameter]
        public string zind { get; set; } = "1222";

        /// <summary>
        /// Passed unchanged to the tooltip's Position attribute.
        /// </summary>
        [Parameter]
        public Position position { get; set; }

        /// <summary>
        /// The text rendered in the tooltip's heading; replaced by guideMessage whenever a guide is
        /// found, so a caller's value shows only until then.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } = "";

        [Parameter]
        public Action<string> guideOpened { get; set; }

        /// <summary>
        /// Replaced with a new instance on every tooltip open.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }

        [Parameter]
        public bool hiZ { get; set; }

        private DotNetObjectReference<GuideNotificationBasicTakeOffsPlansPage> ObjectReference;

        /// <summary>
        /// Selector passed as the tooltip's Container.
        /// </summary>
        [Parameter]
        public string conelement { get; set; } = "body";

        /// <summary>
        /// Key of this guide: used to find entries in gm.guides and gm.guidesLocal and sent with
        /// every guide call.
        /// </summary>
        [Parameter]
        public string id { get; set; }

        private bool shouldRender;

        public string idPassPrev { get; set; }

        public bool menuStatePrev { get; set; }

        /// <summary>
        /// Only matters while visibles is true, since the overlay div exists only then; false
        /// leaves the div with an empty class.
        /// </summary>
        [Parameter]
        public bool greyedOut { get; set; } = true;

        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// Main state flag: the tooltip itself is always rendered, so this decides the overlay,
        /// which CSS class hides or shows the tooltip, and whether dismissing records completion.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; }

        [Parameter]
        public bool absol { get; set; }

        [Parameter]
        public bool top { get; set; } = true;

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Its guides list is shared state: this component adds to it, subscribes to its items and
        /// clears it on disposal, so any other holder of the same instance sees those changes.
        /// </summary>
        [Inject]
        private GuideMethodsTakeOffsPlansPage gm { get; set; }

        public bool isOpen;

        public bool overrideren { get; set; }

        [Parameter]
        public bool isTopTooltip { get; set; }

        [Parameter]
        public double? closeDelayShut { get; set; }

        /// <summary>
        /// Fades in and out over 150 ms with no delay.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel
        {
            Open = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Effect.FadeIn },
            Close = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Effect.FadeOut }
        };

        public SfButton OkBtn = new SfButton
        {
            Content = "Save",
            IsPrimary = true,
        };

        public bool Checked { get; set; } = true;

        public string warningText;

        private SfToast ToastObjHE;




        public void OnTooltipRender(TooltipEventArgs args)
        {

        }

        public bool CanRender { get; set; }


        public string zStyle = "e-tooltip-css-guide";

        public bool? styleCol = null;

        private int ddParentID { get; set; }
        
        private async void Opened(TooltipEventArgs args)
        {



        }

        SfTooltip toolTipG;

        private async void OnCollisions(TooltipEventArgs args)
        {


        }

        /// <summary>
        /// Builds a new interop wrapper and hands it the open event; exceptions are caught and
        /// dropped. As an async void handler it is not awaited by the EventCallback, so opening
        /// continues while the call runs.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);

                await JSscreen.Open(args);

            }
            catch (Exception e) { }



        }
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Sets the flag and re-renders; there is no await, so the task is already complete and
        /// always yields true. StateHasChanged is called directly, so callers must be on the
        /// component's dispatcher.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {

            visibles = true;

            StateHasChanged();

            return true;
        }


        /// <summary>
        /// Same shape as triggerReOpen but hides: the overlay disappears and the tooltip switches
        /// to its hidden CSS class; the tooltip is not closed through its API.
        /// </summary>
        public async Task<bool> triggerClose()
        {

            visibles = false;

            StateHasChanged();

            return true;
        }


        /// <summary>
        /// Identical effect to triggerReOpen; the argument does not change the result.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {

            visibles = true;

            StateHasChanged();

            return true;
        }

        private int? CustomCustDropValuePrev { get; set; } = null;
        /// <summary>
        /// Setup waits for the first render so the tooltip reference captured in BuildRenderTree
        /// exists before checkVisXInit tries to open it; later renders skip all of this.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Awaited before the requests below, so whatever it prepares is in place for them.
                await httpService.setToken();
                var ct = new CancellationToken();
                var _jsonSerializerOptions = new JsonSerializerOptions
                {

                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };


                // The raw response body becomes companyID as-is; GetStringAsync throws on a
                // non-success status, and with no catch here the guide lookup below never runs.
                var result = await _httpClient.GetStringAsync("/GetAllCompanyCatId", ct);
                companyID = result;

                // Calling ToString on a string returns the same string. A null result means there
                // is no popup to add.
                var guideLocal = await gm.getNextGuidePopup(id, companyID.ToString());
                if (guideLocal != null)
                {
                    // Added so the id lookup below can find it; if the list already holds an entry
                    // with this id, FirstOrDefault keeps returning the earlier one.
                    gm.guides.Add(guideLocal);
                }
                try
                {
                    var guide = gm.guides.FirstOrDefault(x => x.id == id);

                    if (guide != null)
                    {
                        // hasCompleted is a string and only "0" subscribes; "1", null or anything
                        // else skips the subscription but still goes through checkVisXInit.
                        if (guide.hasCompleted == "0")
                        {
                            // Every property change on this guide object now calls checkVisX,
                            // which re-fetches rather than reading the changed object;
                            // DisposeAsync and Dispose remove this handler.
                            guide.PropertyChanged += checkVisX;
                        }

                        // Not awaited (async void), so this method sets shouldRender and returns
                        // while checkVisXInit may still be awaiting OpenAsync.
                        checkVisXInit();
                    }
                }
                catch (Exception e)
                {

                }

                shouldRender = true;
            }
        }

        public string companyID;

        /// <summary>
        /// Reads only the shared list, with no network call: copies the message, then sets
        /// visibility from show. visibles changes only inside the two branches, so any other value
        /// of show leaves it as it was.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == id);

                if (guide != null)
                {
                    dataPass = guide.guideMessage;

                    // No re-render is requested in this branch; the hidden state appears at the
                    // next render.
                    if (guide.show == false)
                    {
                        visibles = false;
                    }

                    if (guide.show == true)
                    {

                        visibles = true;

                        if (toolTipG != null)
                        {
                            // Opening through the component API comes first, then the re-render
                            // swaps in the visible CSS class and the overlay.
                            await toolTipG.OpenAsync();
                        }

                        // After the awaits above the code may not be on the renderer's context;
                        // InvokeAsync moves the re-render onto it.
                        await InvokeAsync(StateHasChanged);
                    }


                }
            }
            catch (Exception e)
            {

            }

        }

        /// <summary>
        /// Ignores sender and event data and asks the guide methods again for this id; a null
        /// answer returns early and leaves message and visibility unchanged. Unlike checkVisXInit,
        /// the hide branch also re-renders.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            // companyID is always set by now, because the subscription is made only after
            // OnAfterRenderAsync assigns it.
            var guide = await gm.getNextGuidePopup(id, companyID.ToString());

            if (guide == null)
            {
                return;
            }

            dataPass = guide.guideMessage;

            if (guide.show == false)
            {
                visibles = false;
                await InvokeAsync(StateHasChanged);
            }
            if (guide.show == true)
            {

                visibles = true;

                if (toolTipG != null)
                {
                    await toolTipG.OpenAsync();
                }

                await InvokeAsync(StateHasChanged);
            }

        }


        /// <summary>
        /// Sends the wait flag "0" for this guide, closes the tooltip and clears isOpen without
        /// re-rendering. Returns true on success, false when companyID is empty or any step throws.
        /// Called before the first render, companyID is null, which passes the check; ToString then
        /// throws and the catch returns false.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());

                    if (toolTipG != null)
                    {
                        await toolTipG.CloseAsync();
                    }

                    isOpen = false;

                    return true;
                }
                catch (Exception e)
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
        /// Bound to the "OK, got it" button. Completion is recorded only while visible; the tooltip
        /// is hidden in every case.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {

                if (visibles)
                {
                    try
                    {

                        // Looks in guidesLocal, not guides. If no entry has this id,
                        // FirstOrDefault gives null, the property access throws, the inner catch
                        // drops it and the server call is skipped, yet the tooltip still hides.
                        // The local flag is set first, so it stays "1" even if the server call
                        // fails.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";

                        await gm.updateGuidePopups(
                            null,
                                id,
                                "1",
                                null,
                                companyID,
                                gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception e) { }
                }

                // Hiding happens whether or not recording completion succeeded.
                visibles = false;

                StateHasChanged();

            }
            catch (Exception e) { }

        }


        /// <summary>
        /// Awaitable form of dismissTT with an optional wait in milliseconds before recording: with
        /// delay 2000 it waits two seconds, then marks the guide "1" and hides it. Visibility is
        /// checked before the wait, so a dismissal during the wait still leads to a second
        /// completion call.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {

            try
            {

                if (visibles)
                {
                    try
                    {
                        if (delay.HasValue)
                        {
                            await Task.Delay(delay.Value);
                        }

                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";

                        await gm.updateGuidePopups(
                            null,
                                id,
                                "1",
                                null,
                                companyID,
                                gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception e) { }
                }

                // Reached after any failure in the inner block as well, so the tooltip always ends
                // hidden.
                visibles = false;


                StateHasChanged();

            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Disposes the interop object reference when one is held.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Rendered after the tooltip, outside it, so wrapped content is not part of the popup.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Frame sequence numbers are fixed constants, letting the diff match each frame across
        /// renders even when the overlay block is skipped.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay exists only while visible; with greyedOut true its class covers the
            // viewport behind the tooltip.
            if (visibles)
            {
                builder.AddContent(0, "    ");
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", greyedOut ? "greyOutmaterialstakeoffplanspage" : "");
                builder.AddMarkupContent(3, "\n    ");
                builder.CloseElement();
                builder.AddMarkupContent(4, "\n");
            }

            builder.AddMarkupContent(5, "\n");

            // The tooltip is always in the tree; visibility is handled by CSS class and by the
            // OpenAsync and CloseAsync calls elsewhere, which keeps the captured reference alive.
            builder.OpenComponent<SfTooltip>(6);
            builder.AddAttribute(7, "Container", conelement);
            builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(9, "Animation", Animation);
            builder.AddAttribute(10, "Position", position);
            builder.AddAttribute(11, "WindowCollision", true);
            // Element the tooltip attaches to; a null targetID leaves it without a target.
            builder.AddAttribute(12, "Target", targetID);
            builder.AddAttribute(13, "Height", "108px");
            builder.AddAttribute(14, "Width", "250px");
            // The visible class carries visibility: visible and the other carries visibility:
            // hidden, so a tooltip left open on screen still disappears when visibles turns false.
            builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guide-materialslistplanspage" : "e-tooltip-css-guide-materialslistplanspage-inv");
            builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // Sticky with click opening, so the tooltip stays until closed in code or by the user
            // rather than on mouse-out.
            builder.AddAttribute(17, "IsSticky", true);
            builder.AddAttribute(18, "OpensOn", "Click");
            builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.AddMarkupContent(22, "\n\n                ");
                tooltipBuilder.OpenComponent<TooltipTemplates>(23);
                tooltipBuilder.AddAttribute(24, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(25, "\n\n                              ");
                    contentBuilder.OpenElement(26, "div");
                    contentBuilder.AddAttribute(27, "id", "democontent");
                    contentBuilder.AddAttribute(28, "class", "democontentGN");
                    contentBuilder.AddMarkupContent(29, "\n                        ");

                    contentBuilder.OpenElement(30, "div");
                    contentBuilder.AddAttribute(31, "class", "info");
                    contentBuilder.AddMarkupContent(32, "\n                    ");

                    contentBuilder.OpenElement(33, "h5");
                    contentBuilder.AddAttribute(34, "class", "row info");
                    contentBuilder.AddAttribute(35, "style", "margin-top:5px;font-size: small;font-weight: 400;");
                    contentBuilder.AddContent(36, dataPass);
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(37, "\n\n                    ");

                    contentBuilder.OpenElement(38, "div");
                    contentBuilder.AddAttribute(39, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(40);
                    contentBuilder.AddAttribute(41, "type", "button");
                    // Prevents the keypress default on the button so a key press does not trigger
                    // the button's default action.
                    contentBuilder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                    // Clicking runs dismissTT, which records completion and hides the tooltip.
                    contentBuilder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(44, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(45, "\n                        ");

                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(46, "\n                    ");
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(47, "\n                    ");
                }));
                tooltipBuilder.CloseComponent();
                tooltipBuilder.AddMarkupContent(48, "\n\n\n\n    ");
            }));
            // The reference is assigned only after this frame is rendered, so toolTipG is null
            // before the first render; every use checks for that.
            builder.AddComponentReferenceCapture(49, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            builder.AddMarkupContent(50, "\n\n");
            builder.AddContent(51, ChildContent);
            builder.AddMarkupContent(52, "\n\n\n");

            builder.OpenElement(53, "style");
            // Style rules are rebuilt on each render with zind inserted, so a new zind value takes
            // effect at the next render.
            builder.AddMarkupContent(54, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guide-materialslistplanspage {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(55, zind);
            builder.AddMarkupContent(56, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guide-materialslistplanspage-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(57, zind);
            builder.AddMarkupContent(58, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutmaterialstakeoffplanspage {\n        z-index: ");
            builder.AddContent(59, zind);
            builder.AddMarkupContent(60, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n\n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Jordan's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Jordan's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
            builder.CloseElement();
        }

        /// <summary>
        /// Unsubscribing must come before clearing, since cleared guides could no longer be
        /// reached; a handler left attached would keep calling checkVisX on a disposed component.
        /// Clearing empties the list for every holder of the same guide methods instance.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var guideAll in gm.guides)
            {
                if (guideAll != null)
                {
                    guideAll.PropertyChanged -= checkVisX;
                }
            }

            if (gm != null)
            {
                if (gm.guides != null)
                {
                    gm.guides.Clear();
                }
            }


            if (toolTipG != null)
            {

                toolTipG.Dispose();
            }
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Same steps as DisposeAsync: unsubscribe from each guide, clear the shared list, dispose
        /// the tooltip and the object reference.
        /// </summary>
        public async void Dispose()
        {
            foreach (var guideAll in gm.guides)
            {
                if (guideAll != null)
                {
                    guideAll.PropertyChanged -= checkVisX;
                }
            }

            if (gm != null)
            {
                if (gm.guides != null)
                {
                    gm.guides.Clear();
                }
            }

            if (toolTipG != null)
            {

                toolTipG.Dispose();
            }
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
    }
}
#pragma warning restore 1591
