/*
 * Shows a one-step onboarding guide as a Syncfusion tooltip attached to the element named by
 * targetID, with an optional grey overlay behind it. On first render the component loads the
 * company id over HTTP and asks the injected gm service for the guide entry matching id. It copies
 * that entry's message into dataPass and its show flag into visibles. For entries not yet
 * completed, it also subscribes to the entry's PropertyChanged so later changes re-query the
 * service and re-show or hide the tooltip. The "OK, got it" button and updateCompleted mark the
 * entry completed through gm, and Dispose detaches the handlers and clears the shared gm.guides
 * list.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using System.ComponentModel;


namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    //    Here we register the relative path to the component.
    [Route("/GenericControls/TextBox")]//Change route according to your component
    public class GuideNotificationBasicTakeOffsMeasurements : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Released by DisposeOld, Dispose and DisposeAsync, each only when it is non-null.
        /// </summary>
        private DotNetObjectReference<GuideNotificationBasicTakeOffsMeasurements>? ObjectReference;
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }                         //Gets the state of the sidebar menu (for devices)
        private bool shouldRender = false;
        /// <summary>
        /// Cleared together with visibles by updateWaitFlag.
        /// </summary>
        public bool isOpen = false;
        public string warningText;
        private SfToast? ToastObjHE;
        public bool? styleCol = null;
        /// <summary>
        /// Filled on first render from the "/GetAllCompanyCatId" response and passed to every gm
        /// call. updateWaitFlag refuses to run while it equals the empty string.
        /// </summary>
        public string companyID;

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Passed to the tooltip as its Target, so the guide anchors to whatever element this
        /// selector matches.
        /// </summary>
        [Parameter]
        public string targetID { get; set; }

        [Parameter]
        public Position position { get; set; }

        /// <summary>
        /// Inserted as the z-index of three rules in the generated style block: the visible tooltip
        /// class, the hidden tooltip class and the grey overlay. With the default "1222" all three
        /// get "z-index: 1222 !important".
        /// </summary>
        [Parameter]
        public string zind { get; set; } = "1222";

        [Parameter]
        public Action<string> guideOpened { get; set; }

        /// <summary>
        /// Replaced by a new instance every time the tooltip raises OnOpen.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// When true and visibles is true, the overlay div gets the
        /// greyOutmaterialstakeoffmeasurements class, a fixed, 110%-sized translucent layer. When
        /// false, the div is still rendered but has an empty class.
        /// </summary>
        [Parameter]
        public bool greyedOut { get; set; } = true;

        [Parameter]
        public bool hiZ { get; set; }

        /// <summary>
        /// Key used to find this component's entry in gm.guides and gm.guidesLocal, and sent to
        /// every gm call.
        /// </summary>
        [Parameter]
        public string id { get; set; }

        public string idPassPrev { get; set; }

        public bool menuStatePrev { get; set; } = false;

        /// <summary>
        /// satelite widget parts 
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Drives rendering: it decides whether the overlay div exists and which CSS class the
        /// tooltip gets. The -inv class sets visibility hidden, so the tooltip stays in the tree
        /// even when this is false.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; } = false;
        [Parameter]
        public bool absol { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        int? CustomCustDropValuePrev { get; set; }

        /// <summary>
        /// Shared guide service. Its guides list is appended to on first render, searched by id,
        /// and cleared on dispose.
        /// </summary>
        [Inject]
        private GuideMethodsTakeOffsMeasurements gm { get; set; }

        public bool overrideren { get; set; } = false;

        /// <summary>
        /// Guide message shown as the tooltip text. It is overwritten from guideMessage whenever
        /// the guide entry is read.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } = "";

        /// <summary>
        /// Element the tooltip is rendered into. It defaults to the page body.
        /// </summary>
        [Parameter]
        public string conelement { get; set; } = "body";

        [Parameter]
        public bool top { get; set; } = true;

        public bool Checked { get; set; } = true;

        public string zStyle = "e-tooltip-css-guide";

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it is null until the first
        /// render completes. Every use is guarded by a null check.
        /// </summary>
        private SfTooltip toolTipG;

        [Parameter]
        public bool isTopTooltip { get; set; }

        [Parameter]
        public double? closeDelayShut { get; set; }

        /// <summary>
        /// Rendered right after the tooltip, so the wrapped markup appears alongside the guide.
        /// </summary>
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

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
        /// Runs whenever the tooltip starts to open. Any error from the interop call is swallowed
        /// so the opening is not interrupted.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.Open(args);
            }
            catch (Exception ex)
            {

            }
        }

        public bool CanRender { get; set; } = false;
        /// <summary>
        /// Fade-in and fade-out of 150 ms each, with no delay, passed to the tooltip on every
        /// render.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel()
        {
            Open = new TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeIn
            },
            Close = new TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeOut
            }
        };

        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
            IsPrimary = true
        };


        protected override async Task OnInitializedAsync()
        {
            try
            {
            }
            catch { }
        }

        /// <summary>
        /// Shows the guide by setting visibles and re-rendering. It does not call the tooltip's
        /// OpenAsync, so only the CSS class and overlay change.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Hides the guide only through the visible flag and a re-render. No gm call is made, so
        /// the entry's completion state is untouched.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Behaves the same as triggerReOpen.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {

            visibles = true;
            StateHasChanged();
            return true;
        }

        private int ddParentID { get; set; }

        /// <summary>
        /// All guide loading is deferred to the first render. By then the tooltip reference has
        /// been captured, so checkVisXInit can call OpenAsync on it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The token must be set before the HTTP request below.
                await httpService.setToken();

                CancellationToken cancellationToken = default(CancellationToken);
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // GetStringAsync throws on a non-success status. This call sits outside the try,
                // so a failure skips the guide lookup and visibles stays at its parameter value.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                // A non-null result is appended to the shared list even if an entry with the same
                // id is already there. The lookup below uses FirstOrDefault, so the earliest
                // matching entry wins.
                guideMessageData? guideDataStart = await gm.getNextGuidePopup(id, companyID.ToString());


                if (guideDataStart != null)
                {
                    gm.guides.Add(guideDataStart);
                }

                try
                {
                    guideMessageData? guide = gm.guides.FirstOrDefault(x => x.id == id);
                    if (guide != null)
                    {
                        // Only entries still marked "0" get the change subscription. Completed
                        // ones are read once by checkVisXInit and then left alone.
                        if (guide.hasCompleted == "0")
                        {

                            guide.PropertyChanged += checkVisX;
                        }
                        // Runs for completed and uncompleted entries alike, so a completed entry
                        // with show true still opens the tooltip.
                        checkVisXInit();
                    }
                }
                catch (Exception ex)
                {

                }
                shouldRender = true;
            }
        }

        /// <summary>
        /// Reads the entry from the shared list rather than calling gm again. If no entry matches
        /// id, the dereference below throws and the empty catch leaves the component unchanged.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                guideMessageData? guide = gm.guides.FirstOrDefault(x => x.id == id);
                dataPass = guide.guideMessage;
                // When show is false the flag is cleared but no re-render is requested here. The
                // change shows on the next render.
                if (guide.show == false)
                {
                    visibles = false;
                }
                if (guide.show == true)
                {
                    visibles = true;
                 
                    // Opening the Syncfusion tooltip programmatically is needed because it
                    // otherwise opens only on click of the target.
                    if (toolTipG != null)
                    {
                        await toolTipG.OpenAsync();
                    }
                    // InvokeAsync is used because this async void method may continue off the
                    // renderer's synchronization context after the awaits.
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Handler attached to a guide entry's PropertyChanged. Whatever property changed, it
        /// ignores sender and e and asks gm again for the guide with this id and companyID.
        /// </summary>
        private async void checkVisX(object? sender, PropertyChangedEventArgs e)
        {
            guideMessageData? guide = await gm.getNextGuidePopup(id, companyID.ToString());
            // A null answer leaves visibles and dataPass unchanged.
            if (guide == null)
            {
                return;
            }
            dataPass = guide.guideMessage;
            // Unlike checkVisXInit, hiding here re-renders at once.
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
        /// Sends a waitflag of "0" for this guide through gm, then closes the tooltip and hides the
        /// guide. It returns true only when that whole sequence completes. It returns false when
        /// companyID is empty or any step throws; a null companyID also throws inside the try and
        /// so returns false.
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
                        // The tooltip is closed explicitly because clearing visibles only swaps
                        // its CSS class.
                        await toolTipG.CloseAsync();
                    }
                    isOpen = false;
                    visibles = false;
                    await InvokeAsync(StateHasChanged);


                    return true;
                }
                catch (Exception ex)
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
        /// Click handler of the "OK, got it" button. It marks the guide completed and hides it.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                // Completion is recorded only while the guide is visible, so a click on a hidden
                // guide just re-renders.
                if (visibles == true)
                {
                    try
                    {
                        // Works on gm.guidesLocal, not gm.guides. If no local entry has this id,
                        // the null dereference is caught by the inner catch and the guide is still
                        // hidden below.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        // Sends the completed flag "1" with the company id and the local entry's
                        // tableName.
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception ex)
                    {

                    }

                }
                // Runs whether or not the update succeeded, so the guide always disappears after
                // the click.
                visibles = false;
                StateHasChanged();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same completion path as dismissTT, but awaitable and with an optional wait first. For
        /// example, updateCompleted(500) waits 500 ms, then marks the entry "1" and hides the
        /// guide.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {
            try
            {
                if (visibles == true)
                {
                    try
                    {
                        // The delay runs only when the guide is visible. A hidden guide is
                        // re-rendered at once without waiting.
                        if (delay != null)
                        {
                            await Task.Delay((int)delay);
                        }

                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);



                    }
                    catch (Exception ex)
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
        /// Releases the .NET object reference if one exists, without touching the guide
        /// subscriptions.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }
        }

        /// <summary>
        /// Sequence numbers 0 to 45 are fixed literals so Blazor can match each node across renders
        /// when diffing; they must stay constant per source position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay is a separate empty div before the tooltip. Its z-index comes from zind
            // through the generated style block.
            if (visibles)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", greyedOut ? "greyOutmaterialstakeoffmeasurements" : "");
                builder.CloseElement();
            }

            // The tooltip is rendered on every pass; visibility is switched only through its
            // CssClass.
            builder.OpenComponent<SfTooltip>(2);
            builder.AddAttribute(3, "Container", conelement);
            builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(5, "Animation", Animation);
            builder.AddAttribute(6, "Position", position);
            builder.AddAttribute(7, "WindowCollision", true);
            builder.AddAttribute(8, "Target", targetID);
            builder.AddAttribute(9, "Height", "138px");
            builder.AddAttribute(10, "Width", "250px");
            // The -inv class is identical except for visibility hidden, so a hidden guide keeps
            // its tooltip instance and captured reference.
            builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guide-materialstakeoffmeasurements" : "e-tooltip-css-guide-materialstakeoffmeasurements-inv");
            builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // Sticky plus click-to-open means the tooltip stays until closed by code or its own
            // close control, not on mouse-out.
            builder.AddAttribute(13, "IsSticky", true);
            builder.AddAttribute(14, "OpensOn", "Click");
            builder.AddAttribute(15, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(16, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            // Tooltip content: the message in an h5, then a row holding the dismiss button.
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<TooltipTemplates>(18);
                tooltipBuilder.AddAttribute(19, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(20, "div");
                    contentBuilder.AddAttribute(21, "id", "democontent");
                    contentBuilder.AddAttribute(22, "class", "democontentGN");

                    contentBuilder.OpenElement(23, "div");
                    contentBuilder.AddAttribute(24, "class", "info");

                    contentBuilder.OpenElement(25, "h5");
                    contentBuilder.AddAttribute(26, "class", "row info");
                    contentBuilder.AddAttribute(27, "style", "margin-top:5px;font-size: small;font-weight: 400;");
                    // AddContent HTML-encodes the text, so markup inside guideMessage is shown
                    // literally.
                    contentBuilder.AddContent(28, dataPass);
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(29, "div");
                    contentBuilder.AddAttribute(30, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(31);
                    contentBuilder.AddAttribute(32, "type", "button");
                    contentBuilder.AddEventPreventDefaultAttribute(33, "onkeypress", true);
                    // Wires the button click to dismissTT, which records completion and hides the
                    // guide.
                    contentBuilder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(35, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                tooltipBuilder.CloseComponent();
            }));
            // Stores the rendered tooltip instance so checkVisXInit, checkVisX and updateWaitFlag
            // can open or close it.
            builder.AddComponentReferenceCapture(36, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            builder.AddContent(37, ChildContent);

            // Builds one style element by alternating the constant CSS fragments with zind. Each
            // fragment ends just after "z-index: " and the next begins with " !important;", so the
            // fragments are only valid in this exact order.
            builder.OpenElement(38, "style");
            builder.AddMarkupContent(39, StyleBeforeVisibleZIndex);
            builder.AddContent(40, zind);
            builder.AddMarkupContent(41, StyleBeforeHiddenZIndex);
            builder.AddContent(42, zind);
            builder.AddMarkupContent(43, StyleBeforeGreyOutZIndex);
            builder.AddContent(44, zind);
            builder.AddMarkupContent(45, StyleAfterGreyOutZIndex);
            builder.CloseElement();
        }

        /// <summary>
        /// First fragment: page-level overflow rules and the start of the visible tooltip class,
        /// ending where its z-index value goes.
        /// </summary>
        private const string StyleBeforeVisibleZIndex = @"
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

    .e-tooltip-css-guide-materialstakeoffmeasurements {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ";

        /// <summary>
        /// Closes the visible class and opens the hidden -inv class up to its z-index.
        /// </summary>
        private const string StyleBeforeHiddenZIndex = @" !important;
        border-radius: 10px;
        visibility: visible;
        /* overflow:hidden;*/
    }

    .e-tooltip-css-guide-materialstakeoffmeasurements-inv {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ";

        /// <summary>
        /// Closes the -inv class with visibility hidden and opens the overlay class up to its
        /// z-index.
        /// </summary>
        private const string StyleBeforeGreyOutZIndex = @" !important;
        border-radius: 10px;
        visibility:hidden;
        /* overflow:hidden;*/
    }

    .greyOutmaterialstakeoffmeasurements {
        z-index: ";

        /// <summary>
        /// Closes the overlay rule and adds the remaining static rules, including democontentGN,
        /// which centers the tooltip content.
        /// </summary>
        private const string StyleAfterGreyOutZIndex = @" !important;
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

            /* CSS Triangles - see Jordan's post */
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

        /* CSS Triangles - see Jordan's post */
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

        /// <summary>
        /// Detaches checkVisX from every entry in the shared list before clearing it. After Clear
        /// there would be no references left to unsubscribe through, and the entries would keep
        /// calling into this disposed component.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var guidePopup in gm.guides)
            {
                if (guidePopup != null)
                {
                    guidePopup.PropertyChanged -= checkVisX;
                }
            }

            // Clearing empties the list held by gm itself, not a copy, so any other user of the
            // same gm instance loses its entries too.
            if (gm != null && gm.guides != null)
            {
                gm.guides.Clear();
            }

            // Disposes the captured tooltip instance if the component ever rendered.
            if (toolTipG != null)
            {
                toolTipG.Dispose();
            }
            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }

        }

        /// <summary>
        /// Same teardown as DisposeAsync: unsubscribe, clear the shared list, dispose the tooltip
        /// and the object reference.
        /// </summary>
        public async void Dispose()
        {
            foreach (var guidePopup in gm.guides)
            {
                if (guidePopup != null)
                {
                    guidePopup.PropertyChanged -= checkVisX;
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
            { ObjectReference?.Dispose(); }
        }
    }
}
