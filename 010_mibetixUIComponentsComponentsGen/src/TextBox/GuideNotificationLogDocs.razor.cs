/*
 * Shows a one-step onboarding guide as a Syncfusion tooltip anchored to the element named by
 * targetID, with an optional full-screen grey overlay, driven by guide records held in the
 * injected gm service. On the first render it sets the HTTP token, fetches a company id string,
 * asks gm for the next guide popup for this component's id and adds it to gm.guides. It then
 * subscribes to PropertyChanged when that guide is not yet completed and applies its message and
 * show flag. Later property changes query gm again and reapply both. The "OK, got it" button and
 * updateCompleted mark the local record completed with "1", updateWaitFlag sends "0" and closes
 * the tooltip, and disposal unsubscribes from every guide and clears the shared gm.guides list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System.ComponentModel;
using System.Net.Mail;
using System.Runtime.Intrinsics.Arm;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Timers;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationLogDocs : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<GuideNotificationLogDocs> ObjectReference;
        private bool shouldRender;
        public bool isOpen;
        public string warningText;

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// CSS selector of the element the tooltip attaches to. OnOpen strips every '#' before
        /// reporting it, so "#btnSave" reaches guideOpened as "btnSave".
        /// </summary>
        [Parameter] public String targetID { get; set; }
        [Parameter] public Position position { get; set; }

        /// <summary>
        /// Invoked from OnOpen only when both this callback and targetID are set.
        /// </summary>
        [Parameter] public Action<string>? guideOpened { get; set; }

        [Parameter] public RenderFragment ChildContent { get; set; }

        #region Injection
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Inserted verbatim into the z-index of both tooltip classes and the overlay class in the
        /// style block, so the default 1222 applies to all three.
        /// </summary>
        [Parameter] public string zind { get; set; } = "1222";

        #endregion
        #region passing-Parameter

        /// <summary>
        /// Text shown in the tooltip's h5. It is overwritten from guide.guideMessage whenever a
        /// guide is applied, so a value passed in as a parameter lasts only until then.
        /// </summary>
        [Parameter] public string dataPass { get; set; } = "";
        [Parameter] public bool hiZ { get; set; }
        /// <summary>
        /// Key used to find this component's entry in gm.guides and gm.guidesLocal, and the id sent
        /// with every gm call made here.
        /// </summary>
        [Parameter] public string id { get; set; }

        public string idPassPrev { get; set; }
        public bool menuStatePrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }

        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// When true (the default), the overlay div emitted while visibles is set gets
        /// greyOutguidelogdocs, a fixed layer at 110% size with a translucent grey background. When
        /// false, the div is still emitted but with an empty class.
        /// </summary>
        [Parameter] public bool greyedOut { get; set; } = true;

        /// <summary>
        /// Main visibility switch. It adds the overlay div and picks the visible or hidden CSS
        /// class for the tooltip. Because it is a parameter, a parent re-render that passes a value
        /// overwrites what the methods here have set.
        /// </summary>
        [Parameter] public bool visibles { get; set; } = false;
        [Parameter] public bool absol { get; set; } = false;

        [Inject] private HttpClient _httpClient { get; set; }

        #endregion

        /// <summary>
        /// Clearing gm.guides on disposal affects every holder of this injected instance, not only
        /// this component.
        /// </summary>
        [Inject] private GuideMethodsLogDocs gm { get; set; }
        public bool overrideren { get; set; } = false;

        #region Tooltip
        [Parameter] public bool isTopTooltip { get; set; }
        [Parameter] public string conelement { get; set; } = "body";
        [Parameter] public bool top { get; set; } = true;

        [Parameter] public double? closeDelayShut { get; set; }
        /// <summary>
        /// Passed to the tooltip as a 150 ms fade-in on open and a 150 ms fade-out on close, each
        /// with no start delay.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel{ Open = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Syncfusion.Blazor.Popups.Effect.FadeIn }, Close = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Syncfusion.Blazor.Popups.Effect.FadeOut } };
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the first
        /// render. Every OpenAsync and CloseAsync call checks it first.
        /// </summary>
        private SfTooltip toolTipG { get; set; }
        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        private SfToast ToastObjHE;
        public bool? styleCol;
        public bool Checked { get; set; } = true;
        public string zStyle = "e-tooltip-css-guide";

        /// <summary>
        /// Receives the tooltip's OnRender event and leaves the arguments unchanged. The two
        /// handlers below do the same for Opened and OnCollision.
        /// </summary>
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
        /// Runs when the tooltip begins to open and reports the target id, without '#', to the
        /// parent.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
            {
                guideOpened(targetID.Replace("#", ""));
            }
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// triggerReOpen and triggerOpen are identical. Each only sets visibles and requests a
        /// render, which brings up the overlay and switches the tooltip to its visible class.
        /// OpenAsync is not called, and each returns true.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Hides by flag only: the overlay goes and the tooltip gets the hidden class. Nothing is
        /// written to gm and CloseAsync is not called. It always returns true.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// fromParts is not read, so both call forms behave the same.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        public bool CanRender { get; set; }
        int ddParentID { get; set; }
        public string companyID;

        /// <summary>
        /// Guide loading waits for the first render so that toolTipG has already been captured when
        /// checkVisXInit tries to open it. Later renders do nothing here.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            { 
                // Awaited first so that it finishes before the company id request and the gm calls
                // that follow.
                await httpService.setToken();
                // A default-constructed token can never be cancelled, so the request below runs
                // until it completes or fails.
                var CancellationToken1 = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The whole response body is kept as a string and reused as the company id in
                // every later gm call. The request sits outside the try block below, so if it
                // throws, the method ends before any guide is looked up.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", CancellationToken1);

                    // A null result adds nothing, and the lookup below can then find only entries
                    // already in gm.guides.
                    var gest =  await gm.getNextGuidePopup(id, companyID.ToString());
                    if (gest != null)
                    {
                        gm.guides.Add(gest);
                    }

                try
                {
                    // FirstOrDefault returns the earliest entry with this id, which may be one
                    // added before this component's fetch.
                    var guide = gm.guides.FirstOrDefault(x => x.id == id);
                    if (guide != null)
                    {
                        // Only a guide whose hasCompleted is exactly the string "0" is followed
                        // for later changes. Any other value, including null, skips the
                        // subscription, but the initial state below is still applied.
                        if(guide.hasCompleted == "0")
                        {
                            guide.PropertyChanged += checkVisX;
                        }
                        
                        // checkVisXInit is async void and not awaited, so shouldRender is set
                        // while it may still be waiting on OpenAsync.
                        checkVisXInit();

                    }
                }
                catch (Exception)
                {
                    
                }
                shouldRender = true;
            }
        }

        /// <summary>
        /// Applies the guide already in gm.guides without another service call: it copies the
        /// message, then shows or hides by guide.show. Unlike checkVisX, it requests a render only
        /// on the show branch, so a hide appears at the next render. Any exception, including a
        /// missing guide, is swallowed.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == id);
                dataPass = guide.guideMessage;
                // visibles is false by default, so this branch changes something only when a
                // parent passed visibles as true.
                if (!guide.show)
                {
                    visibles = false;
                }

                if (guide.show)
                {
                    visibles = true;
                    if (toolTipG != null)
                    {
                        await toolTipG.OpenAsync();
                    }
                    await InvokeAsync(StateHasChanged);
                }
                // The message is assigned before the open call, so the render just requested
                // already shows it.
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// PropertyChanged handler for the watched guide. It ignores which property changed and
        /// does not read the sender. Instead it asks gm for the next guide again, so the message
        /// and show flag come from that fresh result. A null result leaves the current message and
        /// visibility untouched.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            var guide = await gm.getNextGuidePopup(id, companyID.ToString());
            if (guide == null)
            {
                return;
            }
            dataPass = guide.guideMessage;
            if (!guide.show)
            {
                visibles = false;
                // InvokeAsync routes the render request through the component's dispatcher, as
                // PropertyChanged can be raised from outside it.
                await InvokeAsync(StateHasChanged);
            }

            if (guide.show)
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
        /// Sends "0" for this id to gm.waitflagGuidePopups and then closes the tooltip. The local
        /// guide record is not touched. It returns true only when all steps finish, and false when
        /// companyID is empty or any step throws. A null companyID passes the check but throws on
        /// ToString inside the try, so it also returns false.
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
                    // visibles is cleared too, so the overlay goes away with the tooltip.
                    isOpen = false;
                    visibles = false;
                    await InvokeAsync(StateHasChanged);

                    return true;
                }
                catch (Exception)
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
        /// Click handler of the "OK, got it" button. Only while visibles is set does it mark the
        /// first gm.guidesLocal entry for this id as "1" and send the update with that entry's
        /// tableName. If no entry exists, the inner try swallows the error and skips the update,
        /// but the guide is hidden either way.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles)
                {
                    try
                    {
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception)
                    {

                    }
                }

                visibles = false;
                StateHasChanged();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Awaitable form of dismissTT with an optional delay in milliseconds. For example,
        /// updateCompleted(2000) checks visibles, waits two seconds, then writes "1" and hides. The
        /// visibles check happens before the wait, so a guide hidden during the wait is still
        /// marked complete.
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
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception)
                    {

                    }
                }

                visibles = false;
                StateHasChanged();
            }
            catch (Exception)
            {

            }

        }



        /// <summary>
        /// Releases only ObjectReference. It neither unsubscribes from guides nor clears gm.guides.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Hand-written render tree. Each sequence number must stay fixed at its position so
        /// Blazor's diff can match frames between renders. Numbers 22-24 and 48 are used inside the
        /// tooltip fragment, and 25-47 inside BuildTooltipContent.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (visibles)
            {
                builder.AddContent(0, "    ");
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", greyedOut ? "greyOutguidelogdocs" : "");
                builder.AddMarkupContent(3, "\n    ");
                builder.CloseElement();
                builder.AddMarkupContent(4, "\n");
            }
            builder.AddMarkupContent(5, "\n");

            // The tooltip is rendered even when visibles is false. Hiding is done by the -inv
            // class, which sets visibility to hidden, so the reference capture and the target
            // binding stay in place.
            builder.OpenComponent<SfTooltip>(6);
            builder.AddAttribute(7, "Container", conelement);
            builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(9, "Animation", Animation);
            builder.AddAttribute(10, "Position", position);
            builder.AddAttribute(11, "WindowCollision", true);
            builder.AddAttribute(12, "Target", targetID);
            builder.AddAttribute(13, "Height", "108px");
            builder.AddAttribute(14, "Width", "250px");
            builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guidelogdocs" : "e-tooltip-css-guidelogdocs-inv");
            builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            builder.AddAttribute(17, "IsSticky", true);
            // With Click as the trigger and IsSticky set, a click on the target opens the tooltip
            // and it stays open until it is closed rather than when the pointer leaves.
            builder.AddAttribute(18, "OpensOn", "Click");
            builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.AddMarkupContent(22, "\n\n        ");
                tooltipBuilder.OpenComponent<TooltipTemplates>(23);
                tooltipBuilder.AddAttribute(24, "Content", (RenderFragment)BuildTooltipContent);
                tooltipBuilder.CloseComponent();
                tooltipBuilder.AddMarkupContent(48, "\n\n\n\n    ");
            }));
            // Reassigned on every render. checkVisXInit, checkVisX and updateWaitFlag call
            // OpenAsync or CloseAsync through it.
            builder.AddComponentReferenceCapture(49, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            builder.AddMarkupContent(50, "\n\n");
            builder.AddContent(51, ChildContent);
            builder.AddMarkupContent(52, "\n\n\n");

            // The style element is rebuilt on each render with zind spliced into three z-index
            // rules. It also sets overflow hidden on html and body for the whole page while this
            // component is rendered.
            builder.OpenElement(53, "style");
            builder.AddMarkupContent(54, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guidelogdocs {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(55, zind);
            builder.AddMarkupContent(56, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guidelogdocs-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(57, zind);
            builder.AddMarkupContent(58, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutguidelogdocs {\n        z-index: ");
            builder.AddContent(59, zind);
            builder.AddMarkupContent(60, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Morgan's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Morgan's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the tooltip body: the dataPass text in an h5 and the button wired to dismissTT.
        /// It is passed as the Content fragment, so dataPass is read each time the content renders.
        /// </summary>
        private void BuildTooltipContent(RenderTreeBuilder content)
        {
            content.AddMarkupContent(25, "\n\n                ");
            content.OpenElement(26, "div");
            content.AddAttribute(27, "id", "democontent");
            content.AddAttribute(28, "class", "democontentGN");
            content.AddMarkupContent(29, "\n                    ");

            content.OpenElement(30, "div");
            content.AddAttribute(31, "class", "info");
            content.AddMarkupContent(32, "\n                    ");

            content.OpenElement(33, "h5");
            content.AddAttribute(34, "class", "row info");
            content.AddAttribute(35, "style", "margin-top:5px;font-size: small;font-weight: 400;");
            content.AddContent(36, dataPass);
            content.CloseElement();
            content.AddMarkupContent(37, "\n\n                        ");

            content.OpenElement(38, "div");
            content.AddAttribute(39, "class", "row mt-2 info");
            content.OpenComponent<SfButton>(40);
            content.AddAttribute(41, "type", "button");
            // The default keypress action is prevented on the button, while clicks still reach
            // dismissTT.
            content.AddEventPreventDefaultAttribute(42, "onkeypress", true);
            content.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
            content.AddAttribute(44, "Content", "OK, got it");
            content.CloseComponent();
            content.CloseElement();

            content.AddMarkupContent(45, "\n                    ");
            content.CloseElement();
            content.AddMarkupContent(46, "\n                ");
            content.CloseElement();
            content.AddMarkupContent(47, "\n            ");
        }

        /// <summary>
        /// Removes checkVisX from every entry in gm.guides, not only this component's, then clears
        /// the whole list, disposes the tooltip and releases ObjectReference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            // Removing a handler that was never added has no effect, so entries this component did
            // not watch are unchanged.
            foreach (var guide in gm.guides)
            {
                if (guide != null)
                {
                    guide.PropertyChanged -= this.checkVisX;
                }
            }


            if (gm != null && gm.guides != null)
            {
                // After this clear, a later instance starts from an empty gm.guides and has to
                // fetch its guide again on its first render.
                gm.guides.Clear();
            }

            if (toolTipG != null)
            {
                toolTipG.Dispose();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Repeats the DisposeAsync steps in the same order, for synchronous disposal.
        /// </summary>
        public async void Dispose()
        {
            foreach (var guide in gm.guides)
            {
                if (guide != null)
                {
                    guide.PropertyChanged -= this.checkVisX;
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
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion


    }



}
