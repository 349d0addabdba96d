/*
 * Shows a one-time guide popup as a Syncfusion tooltip anchored to a target element, with an
 * optional grey overlay covering the page while it is visible. On the first render the component
 * sets the HTTP token, fetches a company id, asks the injected guide service for the next guide
 * popup with this component's id and adds it to the service's guides list. It then copies that
 * guide's message and show flag into its own state, and re-queries the service whenever an
 * unfinished guide raises PropertyChanged. Clicking the OK button marks the guide completed in
 * guidesLocal, persists that through the service and hides the popup. Disposal detaches the
 * handlers and clears the service's guides list.
 */
#nullable disable
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using System.Net.Http.Json;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.Helpers;
using System.ComponentModel;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Dispose and DisposeAsync run the same cleanup, so the result is the same whichever one the
    /// framework calls.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationCoverage : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<GuideNotificationCoverage> ObjectReference;
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; } = false;
        private bool shouldRender = false;
        [Inject]public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Passed as the tooltip's Target, so it selects the element the popup is anchored to.
        /// </summary>
        [Parameter] public string targetID { get; set; }
        [Parameter] public Syncfusion.Blazor.Popups.Position position { get; set; }
        [Parameter] public Action<string> guideOpened { get; set; }
        public ScreenSizeJSInterop JSscreen { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// When true and visibles is set, the overlay div gets the greyOutcoverage class, a fixed
        /// 110% by 110% layer from the top-left corner; when false the div is still rendered but
        /// has no class.
        /// </summary>
        [Parameter] public bool greyedOut { get; set; } = true;
        /// <summary>
        /// Inserted as raw text into three z-index declarations in the generated style block
        /// (coverage tooltip, hidden tooltip and overlay), so it must be a bare CSS value such as
        /// the default 1222.
        /// </summary>
        [Parameter] public string zind { get; set; } = "1222";
        /// <summary>
        /// Text shown in the tooltip body; checkVisXInit and checkVisX overwrite it with the
        /// guide's guideMessage, so a value set from outside only holds until a guide is found.
        /// </summary>
        [Parameter] public string dataPass { get; set; } = "";
        [Parameter] public bool hiZ { get; set; } = false;
        /// <summary>
        /// Key matched against each guide's id in gm.guides and gm.guidesLocal and passed to every
        /// service call; if several guides share the id, FirstOrDefault picks the first.
        /// </summary>
        [Parameter] public string id { get; set; }
        public string idPassPrev { get; set; }
        public bool menuStatePrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Drives the overlay, the choice between the visible and hidden tooltip CSS classes, and
        /// whether dismissal writes a completion back to the service.
        /// </summary>
        [Parameter] public bool visibles { get; set; } = false;
        [Parameter] public bool absol { get; set; } = false;
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// The guides list belongs to the service, not to this component, so anything that clears
        /// it clears it for every holder of the same service instance.
        /// </summary>
        [Inject] private GuideMethodsCoverage gm { get; set; }
        public bool overrideren { get; set; } = false;
        [Parameter] public bool isTopTooltip { get; set; } = false;
        /// <summary>
        /// Used as the tooltip's Container; the default "body" places the popup at document level.
        /// </summary>
        [Parameter] public string conelement { get; set; } = "body";
        [Parameter] public double? closeDelayShut  {  get; set; }
        [Parameter] public bool top { get; set; } = true;
        public bool CanRender { get; set; } = false;
        private int ddParentID { get; set; } = 0;
        private SfToast ToastObjHE;
        public bool isOpen = false;
        public string warningText;
        /// <summary>
        /// Fades the popup in and out over 150 ms with no delay in either direction.
        /// </summary>
        public Syncfusion.Blazor.Popups.AnimationModel Animation { get; set; } = new Syncfusion.Blazor.Popups.AnimationModel { Open = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Syncfusion.Blazor.Popups.Effect.FadeIn }, Close = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Syncfusion.Blazor.Popups.Effect.FadeOut } };
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
        public bool Checked { get; set; } = true;
        public string zStyle = "e-tooltip-css-guide";
        public void OnTooltipRender(TooltipEventArgs args)
        {

        }
        private void Opened(TooltipEventArgs args)
        {

        }
        private void OnCollisions(TooltipEventArgs args)
        {

        }
        /// <summary>
        /// Builds a fresh ScreenSizeJSInterop on every open and passes it the open event; any
        /// exception is ignored, so the tooltip opens whether or not the interop call succeeds.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await this.JSscreen.Open(args);

            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree, so it stays null until the
        /// first render completes; that is why each use checks for null.
        /// </summary>
        private SfTooltip? toolTipG;
        /// <summary>
        /// Raw string returned by /GetAllCompanyCatId; it is passed to every service call, and
        /// updateWaitFlag tests it against the empty string.
        /// </summary>
        public string companyID;
        public  bool? styleCol = null;
        protected override async Task OnInitializedAsync()
        {
            
        }
        /// <summary>
        /// Only flips visibles and re-renders, so the overlay and visible CSS class appear; the
        /// tooltip itself is not opened here. Always returns true.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Hides the overlay and switches the tooltip to its hidden CSS class without closing it or
        /// telling the service; always returns true.
        /// </summary>
        public async Task<bool> triggerClose()
        {

            visibles = false;

            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Same effect as triggerReOpen; the fromParts argument is not read.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // All loading happens after the first render only, so toolTipG has already been
            // captured by the time checkVisXInit tries to open it.
            if (firstRender)
            {
                // Awaited before the company request so that it finishes before any request is
                // sent.
                await httpService.setToken();
                // A default CancellationToken can never be cancelled, so the request runs until it
                // completes or fails.
                var cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                // A null result adds nothing, and the lookup below then finds only a guide that
                // was already in the shared list.
                var guideZ = await gm.getNextGuidePopup(id, companyID.ToString());
                if (guideZ != null)
                {
                    gm.guides.Add(guideZ);
                }
                try {
                    var guideinfo =  gm.guides.FirstOrDefault(x => x.id == this.id);
                    if(guideinfo != null)
                    {
                        // Only guides whose hasCompleted is "0" get the change handler, so a
                        // finished guide is applied once and never reacts to later changes.
                        if (guideinfo.hasCompleted == "0")
                        {
                            guideinfo.PropertyChanged  += checkVisX;
                        }
                        // Runs whether or not the handler was attached. It is async void and not
                        // awaited, so this method carries on and sets shouldRender before the
                        // guide is applied.
                        checkVisXInit();
                    }
                 }catch (Exception) { }
           
                shouldRender = true;
            }

        }

        /// <summary>
        /// When no guide with this id is in gm.guides, reading guideMessage throws and the catch
        /// leaves dataPass and visibles as they were. A hidden guide clears visibles without a
        /// re-render, so the page only changes on the next render.
        /// </summary>
        private async void checkVisXInit() {
            try
            {
                var guide =  gm.guides.FirstOrDefault(x => x.id == this.id);
                dataPass =  guide.guideMessage;
                if (!guide.show)
                {
                    visibles = false;
                }
                if (guide.show)
                {
                    visibles = true;
                    // Opens the popup on its configured Target without a user click; skipped if
                    // the reference has not been captured yet.
                    if (toolTipG != null)
                        await this.toolTipG.OpenAsync(null);

                    // Goes through InvokeAsync because, after the awaits, this async void method
                    // may be running off the renderer's synchronization context.
                    await InvokeAsync(StateHasChanged);
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles PropertyChanged from any subscribed guide and ignores which property or sender
        /// changed; it fetches the current guide from the service again instead of reading the
        /// sender. Unlike the initial pass, hiding here re-renders at once.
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
                await InvokeAsync(StateHasChanged);
            }
            if (guide.show)
            {
                visibles = true;
                if (toolTipG != null)
                    await this.toolTipG.OpenAsync(null);

                await InvokeAsync(StateHasChanged);
            }

        }
        
        /// <summary>
        /// Sends a wait flag of "0" for this guide, then closes the tooltip and clears isOpen.
        /// Returns false when companyID is empty or when any step throws; a null companyID passes
        /// the empty check, then throws on ToString and also yields false.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());
                    if (toolTipG != null)
                        await this.toolTipG.CloseAsync();
                    isOpen = false;
                    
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
        /// Bound to the OK button. Only a visible guide is written back: its guidesLocal entry is
        /// set to "1" before updateGuidePopups persists it with that entry's tableName. If there is
        /// no entry, the throw is ignored, but the popup is still hidden and re-rendered.
        /// </summary>
        public async void dismissTT(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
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
                    catch (Exception) {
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
        /// Same write-back as dismissTT, but awaitable and with an optional delay in milliseconds.
        /// visibles is checked before waiting, so updateCompleted(2000) still marks the guide after
        /// two seconds even if it was dismissed during the wait.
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
                            await Task.Delay((int)delay);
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
        public async void Dispose()
        {
            // Handlers are detached before the list is cleared; once Clear runs, the guides are no
            // longer reachable from here but would still hold checkVisX and call back into this
            // disposed component.
            foreach (var tempX in gm.guides)
            {
                if (tempX != null)
                {
                    tempX.PropertyChanged -=  checkVisX;
                }
            }
            if (gm != null)
            {
                if (gm.guides != null)
                    gm.guides.Clear();
            }
            if (toolTipG != null)
            {
                this.toolTipG.Dispose();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Releases only the object reference; it leaves the guide handlers, the shared list and
        /// the tooltip alone.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Same steps in the same order as Dispose, for callers that dispose asynchronously.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var tempX in gm.guides)
            {
                if (tempX != null)
                {
                    tempX.PropertyChanged -=  checkVisX;
                }
            }
            if (gm != null)
            {
                if (gm.guides != null)
                    gm.guides.Clear();
            }
            if (toolTipG != null)
            {
                this.toolTipG.Dispose();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// The sequence numbers are fixed literals so the renderer can match elements between
        /// renders; inserting a node means choosing new, unused numbers rather than renumbering by
        /// position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay div exists only while visibles is set, so hiding the guide removes it
            // from the DOM rather than restyling it.
            if (visibles)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", greyedOut ? "greyOutcoverage" : "");
                builder.CloseElement();
            }

            builder.OpenComponent<SfTooltip>(6);
            builder.AddAttribute(7, "Container", conelement);
            builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(9, "Animation", Animation);
            builder.AddAttribute(10, "Position", position);
            builder.AddAttribute(11, "WindowCollision", true);
            builder.AddAttribute(12, "Target", targetID);
            builder.AddAttribute(13, "Height", "138px");
            builder.AddAttribute(14, "Width", "250px");
            // The hidden variant keeps the tooltip mounted with the same z-index but sets
            // visibility:hidden, so it can be shown again by flipping visibles without re-creating
            // the component.
            builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guide-coverage" : "e-tooltip-css-guide-coverage-inv");
            builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // With click opening and IsSticky, the popup stays open until it is closed in code or
            // by the OK button, not when the pointer leaves.
            builder.AddAttribute(17, "IsSticky", true);
            builder.AddAttribute(18, "OpensOn", "Click");
            builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            // The tooltip body is a TooltipTemplates Content fragment holding the message heading
            // and the OK button in one flex container.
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
                    // Stops the browser's default keypress action on the button, so only the click
                    // handler below reacts.
                    contentBuilder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                    contentBuilder.AddAttribute(43, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(44, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                tooltipBuilder.CloseComponent();
            }));
            // The capture sits inside the SfTooltip component frame, before CloseComponent, so
            // toolTipG refers to this tooltip instance.
            builder.AddComponentReferenceCapture(49, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            // Rendered after the tooltip, outside it, so whatever the parent wraps in this
            // component sits next to the popup in the DOM.
            builder.AddContent(51, ChildContent);

            // The style block is stitched together from four constant fragments with zind placed
            // between them three times; with zind "1222" each gap becomes "z-index: 1222
            // !important;". The fragments must stay in this order because each one ends in the
            // middle of a declaration.
            builder.OpenElement(53, "style");
            builder.AddMarkupContent(54, GuideStyleStart);
            builder.AddContent(55, zind);
            builder.AddMarkupContent(56, GuideStyleHidden);
            builder.AddContent(57, zind);
            builder.AddMarkupContent(58, GuideStyleGreyOut);
            builder.AddContent(59, zind);
            builder.AddMarkupContent(60, GuideStyleEnd);
            builder.CloseElement();
        }

        /// <summary>
        /// Ends right after "z-index: " so that zind completes the declaration. The html and body
        /// overflow rule applies whenever this component is rendered, visible or not.
        /// </summary>
        private const string GuideStyleStart = @"
    html,
    body,
    #container {
        overflow: hidden;
    }

    .ttwab{
        z-index: 100000;
        position: absolute;
    }

    .ttwnone {
        z-index: 100000;
    }

    .e-tooltip-css-guide-coverage {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ";

        /// <summary>
        /// Begins with " !important;" to close the z-index declaration that zind opened, then
        /// starts the hidden tooltip class.
        /// </summary>
        private const string GuideStyleHidden = @" !important;
        border-radius: 10px;
        visibility: visible;
        /* overflow:hidden;*/
    }

    .e-tooltip-css-guide-coverage-inv {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ";

        /// <summary>
        /// Closes the hidden class's z-index and starts the overlay rule, whose z-index is the
        /// third place zind is inserted.
        /// </summary>
        private const string GuideStyleGreyOut = @" !important;
        border-radius: 10px;
        visibility:hidden;
        /* overflow:hidden;*/
    }

    .greyOutcoverage {
        z-index: ";

        /// <summary>
        /// Closes the overlay's z-index and holds the remaining fixed rules, which contain no
        /// inserted values.
        /// </summary>
        private const string GuideStyleEnd = @" !important;
        background-color: #42424273 !important;
        height: 110% !important;
        position: fixed;
        width: 110% !important;
        top: 0px;
        left: 0px;
    }
   
    .wrapper {
     /*   text-transform: uppercase;*/
       /* background: #ececec;*/
     /*   color: #555;*/
      /*  cursor: help;*/
        font-family: Roboto !important;
        font-size: 18px !important;
       /* margin: 100px 75px 10px 75px;
        padding: 15px 20px;*/
        position: relative;
        /*text-align: center;
        width: 200px;*/
        -webkit-transform: translateZ(0); /* webkit flicker fix */
        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */
    }

    .democontentGN {
        display: flex;
        align-items: center;
        justify-content: center;
        height: 100%;
        overflow: hidden;
    }

    .info a {
        color: #2FA1E3;
    }

    .info {
        padding-left: 11px;
        padding-right: 11px;
    }


        .wrapper .tooltip {
            background: #1496bb;
            bottom: 100%;
            color: #fff;
            display: block;
            left: -50px;
            margin-bottom: 15px;
            opacity: 0;
            padding: 20px;
     /*       pointer-events: none;*/
            position: absolute;
            border-radius: 5px;
            width: 200px;
            -webkit-transform: translateY(10px);
            -moz-transform: translateY(10px);
            -ms-transform: translateY(10px);
            -o-transform: translateY(10px);
            transform: translateY(10px);
            -webkit-transition: all .25s ease-out;
            -moz-transition: all .25s ease-out;
            -ms-transition: all .25s ease-out;
            -o-transition: all .25s ease-out;
            transition: all .25s ease-out;
            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            opacity: 1;
             font-size: 18px !important;
            font-family: Roboto !important;
         }


        .wrapper .tooltipbottom {
            background: #1496bb;
            bottom: 100%;
            color: #fff;
            display: block;
            left: -50px;
            margin-bottom: 5px;
            opacity: 0;
            padding: 20px;
            /*       pointer-events: none;*/
            position: absolute;
            border-radius: 5px;
            width: 200px;
            -webkit-transform: translateY(140%);
            -moz-transform: translateY(140%);
            -ms-transform: translateY(140%);
            -o-transform: translateY(140%);
            transform: translateY(140%);
            -webkit-transition: all .25s ease-out;
            -moz-transition: all .25s ease-out;
            -ms-transition: all .25s ease-out;
            -o-transition: all .25s ease-out;
            transition: all .25s ease-out;
            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);
            opacity: 1;
            font-size: 18px !important;
            font-family: Roboto !important;
        }




            /* This bridges the gap so you can mouse into the tooltip without it disappearing */
            .wrapper .tooltip:before {
                bottom: -20px;
                content: "" "";
                display: block;
                height: 20px;
                left: 0;
                position: absolute;
                width: 100%;
            }

            /* CSS Triangles - see Morgan's post */
            .wrapper .tooltip:after {
                border-left: solid transparent 10px;
                border-right: solid transparent 10px;
                border-top: solid #1496bb 10px;
                bottom: -10px;
                content: "" "";
                height: 0;
                left: 50%;
                margin-left: -13px;
                position: absolute;
                width: 0;
            }


        /* This bridges the gap so you can mouse into the tooltip without it disappearing */
        .wrapper .tooltipbottom:before {
            bottom: 100%;
            content: "" "";
            display: block;
            height: 20px;
            left: 0;
            position: absolute;
            width: 100%;
        }

        /* CSS Triangles - see Morgan's post */
        .wrapper .tooltipbottom:after {
            border-left: solid transparent 10px;
            border-right: solid transparent 10px;
            border-bottom: solid #1496bb 10px;
            bottom: 100%;
            content: "" "";
            height: 0;
            left: 50%;
            margin-left: -13px;
            position: absolute;
            width: 0;
        }

      /*  .wrapper:hover .tooltip {
            opacity: 1;
            pointer-events: auto;
            -webkit-transform: translateY(0px);
            -moz-transform: translateY(0px);
            -ms-transform: translateY(0px);
            -o-transform: translateY(0px);
            transform: translateY(0px);
        }*/

    /* IE can just show/hide with no transition */
    .lte8 .wrapper .tooltip {
        display: none;
    }

    .lte8 .wrapper:hover .tooltip {
        display: block;
    }




";
    }
}
