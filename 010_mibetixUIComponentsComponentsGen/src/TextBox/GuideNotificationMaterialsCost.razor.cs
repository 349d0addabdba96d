/*
 * Shows a one-time guide message as a sticky Syncfusion tooltip attached to a target element,
 * optionally over a grey full-screen overlay. After the first render it sets the HTTP service
 * token, fetches a company id string, asks the injected guide service for this component's guide,
 * and adds the result to that service's shared guides list. If a guide with this id is found, the
 * component subscribes to its PropertyChanged while it is not completed and applies its show flag
 * and message. The "OK, got it" button and updateCompleted mark the guide completed and send an
 * update, while updateWaitFlag sends a wait-flag call and closes the tooltip. Disposal
 * unsubscribes the handlers and clears the shared guides list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsEx;
using System.Threading;
using mibetix.shared.Helpers;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The route makes the component reachable as a page at this path, in addition to being placed
    /// inside other components.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationMaterialsCost : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Disposed by DisposeOld, DisposeAsync and Dispose whenever it has been set.
        /// </summary>
        private DotNetObjectReference<GuideNotificationMaterialsCost> ObjectReference;
        /// <summary>
        /// Set to true once the first-render setup in OnAfterRenderAsync has finished.
        /// </summary>
        private bool shouldRender;
        /// <summary>
        /// Reset to false by updateWaitFlag after the wait flag has been sent.
        /// </summary>
        public bool isOpen = false;
        /// <summary>
        /// When true and the guide is visible, the overlay div gets the grey-out class, which
        /// covers the fixed viewport at z-index zind.
        /// </summary>
        [Parameter] public bool greyedOut { get; set; } = true;
        /// <summary>
        /// Inserted verbatim into three z-index declarations in the style block, so "1222" yields
        /// "z-index: 1222 !important;" for both tooltip classes and the overlay.
        /// </summary>
        [Parameter] public string zind { get; set; } = "1222";

        public string warningText;
        private SfToast? ToastObjHE;
        /// <summary>
        /// Cascaded from an ancestor by the name "MenuState".
        /// </summary>
        [CascadingParameter(Name = "MenuState")] protected bool menuState { get; set; }
        public bool? styleCol;

        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Passed as the tooltip Target selector. OnOpen removes every '#' before reporting it, so
        /// "#saveBtn" is reported as "saveBtn".
        /// </summary>
        [Parameter]
        public string targetID { get; set; }

        /// <summary>
        /// Text shown in the tooltip heading. It is overwritten with the guide's guideMessage
        /// whenever a guide is applied.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } = "";

        /// <summary>
        /// Selector of the element the tooltip is placed in, "body" by default.
        /// </summary>
        [Parameter]
        public string conelement { get; set; } = "body";

        [Parameter]
        public bool top { get; set; } = true;
        [Parameter]
        public Syncfusion.Blazor.Popups.Position position { get; set; }

        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Filled by the component reference capture during rendering, so it is null until the
        /// first render. Every use checks for null first.
        /// </summary>
        SfTooltip toolTipG;
        [Parameter]
        public bool hiZ { get; set; }
        /// <summary>
        /// Called from OnOpen with the target id after '#' characters have been removed.
        /// </summary>
        [Parameter]
        public Action<String> guideOpened { get; set; }
        /// <summary>
        /// Key matched against the id of entries in gm.guides and gm.guidesLocal.
        /// </summary>
        [Parameter]
        public string id { get; set; }
        public string idPassPrev { get; set; }
        /// <summary>
        /// Raw response string of GET /GetAllCompanyCatId. It is null until the first-render
        /// request completes, and it is passed to every guide service call.
        /// </summary>
        public string companyID;
        public bool menuStatePrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Fades in and out over 150 ms with no delay.
        /// </summary>
        public Syncfusion.Blazor.Popups.AnimationModel Animation { get; set; } = new Syncfusion.Blazor.Popups.AnimationModel()
        {
            Open = new Syncfusion.Blazor.Popups.TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Syncfusion.Blazor.Popups.Effect.FadeIn },
            Close = new Syncfusion.Blazor.Popups.TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Syncfusion.Blazor.Popups.Effect.FadeOut }
        };
        /// <summary>
        /// Drives the overlay div and switches the tooltip CssClass between the visible class and
        /// the hidden class. It is set by the trigger methods, by the guide's show flag, and by
        /// dismissal.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; } = false;
        [Parameter]
        public bool absol { get; set; } = false;
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton { Content = "Save", IsPrimary = true };
        [Inject]
        private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Service that holds the guides and guidesLocal lists. This component appends to guides
        /// and clears it on disposal.
        /// </summary>
        [Inject]
        private GuideMethodsMaterialsCost gm { get; set; }
        public bool overrideren { get; set; } = false;

        public bool Checked { get; set; } = true;
        public string zStyle = "e-tooltip-css-guide";

        [Parameter]
        public bool isTopTooltip { get; set; }
        [Parameter]
        public double? closeDelayShut { get; set; }
        /// <summary>
        /// Wired to the tooltip's OnRender event. The body is empty.
        /// </summary>
        public void OnTooltipRender(Syncfusion.Blazor.Popups.TooltipEventArgs args)
        {

        }

        private async void Opened(TooltipEventArgs args)
        {
        }
        private async void OnCollisions(TooltipEventArgs args)
        {
        }
        /// <summary>
        /// Runs when the tooltip opens. It notifies guideOpened only when both the callback and
        /// targetID are set.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
            {
                guideOpened.Invoke(targetID.Replace("#", ""));

            }
        }

        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Shows the tooltip and requests a render. It contains no await, so it finishes
        /// synchronously and returns true.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Hides the tooltip and overlay and requests a render, returning true.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Does the same as triggerReOpen, whatever the value of fromParts.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {

            visibles = true;
            StateHasChanged();
            return true;
        }
        public bool CanRender { get; set; }
        private int ddParentID { get; set; } = 0;

        /// <summary>
        /// All work happens only on the first render, once the tooltip reference has been captured.
        /// setToken is awaited before the company id request and the guide lookup.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128
                };

                // The company id is read as a plain string and reused for every later guide
                // service call.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);

                // A non-null guide is appended to the shared list so the lookup below can find it.
                // If an entry with the same id is already present, FirstOrDefault returns the
                // earlier entry.
                var gmx = await gm.getNextGuidePopup(this.id, companyID.ToString());
                if (gmx != null) { gm.guides.Add(gmx); }

                try
                {
                    var gx = gm.guides.FirstOrDefault(x => x.id == this.id);
                    if (gx != null)
                    {
                        // Only guides whose hasCompleted is "0" are watched for changes. Completed
                        // guides still get their initial visibility applied by checkVisXInit.
                        if (gx.hasCompleted == "0")
                        {
                            gx.PropertyChanged += checkVisX;
                        }
                        // This is an async void call that is not awaited. It runs on its own, and
                        // any exception is handled inside it.
                        checkVisXInit();

                    }
                }
                catch (Exception e)
                {

                }

                shouldRender = true;
            }

        }
        /// <summary>
        /// Applies the guide currently in gm.guides. If no entry matches, the null dereference is
        /// caught and state is left unchanged. A false show flag hides without requesting a render.
        /// A true flag opens the tooltip and then renders through InvokeAsync, because this can run
        /// outside the render flow.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == this.id);
                dataPass = guide.guideMessage;
                if (!guide.show) { visibles = false; }
                if (guide.show)
                {
                    visibles = true;
                    if (toolTipG != null) { await toolTipG.OpenAsync(); }
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Handler for any property change on the watched guide. It ignores the sender and fetches
        /// the guide again from the service, returning early on null. Unlike checkVisXInit, it
        /// requests a render in both branches and has no try block.
        /// </summary>
        private async void checkVisX(object? sender, PropertyChangedEventArgs e)
        {
            var guide = await gm.getNextGuidePopup(this.id, companyID.ToString());
            if (guide == null) { return; }
            dataPass = guide.guideMessage;
            if (!guide.show) { visibles = false; await InvokeAsync(StateHasChanged); }
            if (guide.show)
            {
                visibles = true;
                if (toolTipG != null) { await toolTipG.OpenAsync(); }
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Returns false without any call when companyID is the empty string, or when the service
        /// call throws. On success it closes the tooltip, clears isOpen and returns true, leaving
        /// visibles unchanged.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    // Sends the wait flag as "0" for this guide id.
                    await gm.waitflagGuidePopups(null, this.id, "0", companyID.ToString());

                    if (toolTipG != null) { await toolTipG.CloseAsync(); }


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
        /// Click handler of the "OK, got it" button. While visible, it marks the local guide entry
        /// "1" and sends an update using that entry's tableName. A missing entry throws and is
        /// caught, and the update is skipped. It hides afterwards in every case.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles)
                {
                    try
                    {
                        // The local flag is set before the server update, so it stays "1" even if
                        // the update fails.
                        gm.guidesLocal.FirstOrDefault(x => x.id == this.id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, this.id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == this.id).tableName);
                    }
                    catch (Exception e)
                    {

                    }
                }

                visibles = false;
                StateHasChanged();
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Awaitable version of dismissTT with an optional delay in milliseconds before marking
        /// completion. For example, updateCompleted(500) waits half a second. visibles is checked
        /// before the delay, so hiding during the wait does not stop the update.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {
            try
            {
                if (visibles)
                {
                    try
                    {
                        if (delay != null)
                        {

                            await Task.Delay(delay.Value);
                        }

                        gm.guidesLocal.FirstOrDefault(x => x.id == this.id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, this.id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == this.id).tableName);
                    }
                    catch (Exception e)
                    {

                    }
                }

                visibles = false;
                // Hiding runs whether or not the completion update succeeded.
                StateHasChanged();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Disposes the DotNetObjectReference if one is held, without touching guide subscriptions.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Renders in this order: the overlay, the tooltip, the child content and the style block.
        /// The sequence numbers are fixed constants, so the diffing stays stable across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay div exists only while visible. With greyedOut false it renders with an
            // empty class and has no effect.
            if (visibles)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", greyedOut ? "greyOutguidematerialscost" : "");
                builder.CloseElement();
            }

            builder.OpenComponent<SfTooltip>(6);
            builder.AddAttribute(7, "Container", conelement);
            builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(9, "Animation", Animation);
            builder.AddAttribute(10, "Position", position);
            builder.AddAttribute(11, "WindowCollision", true);
            builder.AddAttribute(12, "Target", targetID);
            builder.AddAttribute(13, "Height", "108px");
            builder.AddAttribute(14, "Width", "250px");
            // The tooltip stays in the tree when hidden. The -inv class keeps the same styling but
            // sets visibility:hidden.
            builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guidematerialscost" : "e-tooltip-css-guidematerialscost-inv");
            builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // Sticky with click opening, so the tooltip remains until it is closed in code or by
            // the user.
            builder.AddAttribute(17, "IsSticky", true);
            builder.AddAttribute(18, "OpensOn", "Click");
            builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<TooltipTemplates>(23);
                tooltipBuilder.AddAttribute(24, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(26, "div");
                    contentBuilder.AddAttribute(27, "id", "democontent");
                    contentBuilder.AddAttribute(28, "class", "democontentGN");

                    contentBuilder.OpenElement(30, "div");
                    contentBuilder.AddAttribute(31, "class", "info");

                    contentBuilder.OpenElement(33, "h5");
                    contentBuilder.AddAttribute(34, "class", "row info");
                    contentBuilder.AddAttribute(35, "style", "margin-top:5px;font-size: small;font-weight: 400;");
                    contentBuilder.AddContent(36, dataPass);
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(38, "div");
                    contentBuilder.AddAttribute(39, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(40);
                    contentBuilder.AddAttribute(41, "type", "button");
                    // Key presses on the button have their default browser action suppressed. Only
                    // clicks call dismissTT.
                    contentBuilder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                    contentBuilder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(44, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                tooltipBuilder.CloseComponent();
            }));
            // Captures the SfTooltip instance so OpenAsync and CloseAsync can be called from the
            // guide handlers.
            builder.AddComponentReferenceCapture(49, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            // Child content is rendered after the tooltip, so the element matched by targetID can
            // be supplied inside it.
            builder.AddContent(51, ChildContent);

            builder.OpenElement(53, "style");
            // The style markup is split into pieces so that zind can be inserted into each z-index
            // value. It also sets overflow hidden on html and body while this component is
            // rendered.
            builder.AddMarkupContent(54, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guidematerialscost {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(55, zind);
            builder.AddMarkupContent(56, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guidematerialscost-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(57, zind);
            builder.AddMarkupContent(58, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutguidematerialscost {\n        z-index: ");
            builder.AddContent(59, zind);
            builder.AddMarkupContent(60, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Morgan's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Morgan's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
            builder.CloseElement();
        }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        /// <summary>
        /// Removes the checkVisX handler from each guide in the shared list and then clears the
        /// list. This removes entries added by any caller of the same service instance. It also
        /// disposes the tooltip and the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var item in gm.guides)
            {
                if (item != null) { item.PropertyChanged -= checkVisX; }
            }
            if (gm != null && gm.guides != null) { gm.guides.Clear(); }
            if (toolTipG != null) { toolTipG.Dispose(); }



            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Performs the same teardown as DisposeAsync for synchronous disposal.
        /// </summary>
        public async void Dispose()
        {
            foreach (var item in gm.guides)
            {
                if (item != null) { item.PropertyChanged -= checkVisX; }
            }
            if (gm != null && gm.guides != null) { gm.guides.Clear(); }
            if (toolTipG != null) { toolTipG.Dispose(); }


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
