/*
 * Shows a one-step guide popup as a sticky Syncfusion tooltip attached to a target element, with
 * an optional grey full-screen overlay behind it. On first render it fetches a company identifier
 * over HTTP. It then asks the injected guide service for this component's guide by id and adds the
 * result to the service's shared guides list. If the guide is not yet completed, it subscribes to
 * that guide's property changes. The visibles flag drives both the overlay and the tooltip's CSS
 * class: the guide's show value, the trigger methods and the dismiss path all set it, and the
 * dismiss path also marks the guide completed through the service. Disposal unsubscribes the
 * handlers and clears the shared guides list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Notifications;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.Helpers;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Registered as a routable page, so it can be rendered directly at this path as well as
    /// embedded as a child component.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationStart : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<GuideNotificationStart> ObjectReference;

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        /// <summary>
        /// Raw CSS value spliced into three z-index declarations in the generated style block; it
        /// must be a bare value, because each insertion point is followed by " !important;".
        /// </summary>
        [Parameter]
        public string zind { get; set; } = "1222";

        /// <summary>
        /// When true and visibles is set, the overlay div gets the greyOutguidestarts class, which
        /// the embedded CSS styles as a fixed translucent layer larger than the viewport.
        /// </summary>
        [Parameter]
        public bool greyedOut { get; set; } = true;

        public bool isOpen = false;

        /// <summary>
        /// Invoked from OnOpen with targetID stripped of every '#', e.g. "#saveBtn" is passed as
        /// "saveBtn".
        /// </summary>
        [Parameter]
        public Action<string> guideOpened { get; set; }
       
        [Inject] public IJSRuntime JsRuntime { get; set; }
        
        /// <summary>
        /// Message text shown in the tooltip heading; overwritten with the guide's guideMessage by
        /// checkVisXInit and checkVisX.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } = "";

        public string warningText;
       
        /// <summary>
        /// Selector handed to the tooltip as its Target; the tooltip attaches to the element it
        /// matches.
        /// </summary>
        [Parameter]
        public string targetID { get; set; }
              
        [Parameter]
        public string conelement { get; set; } = "body";

        [Parameter]
        public bool top { get; set; } = true;

        [Parameter]
        public Position position { get; set; }

        public ScreenSizeJSInterop JSscreen { get; set; }

        private SfToast ToastObjHE;

        [Parameter]
        public bool hiZ { get; set; }

        /// <summary>
        /// Key used to find this component's record in gm.guides and gm.guidesLocal, and passed to
        /// every guide service call.
        /// </summary>
        [Parameter]
        public string id { get; set; }

        public string idPassPrev { get; set; }

        public bool? styleCol = null;

        public bool menuStatePrev { get; set; }

        private int? CustomCustDropValuePrev { get; set; }

        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// Central visibility flag: it decides whether the overlay is emitted and which tooltip CSS
        /// class applies, and it gates the completion updates in dismissTT and updateCompleted.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; }

        [Parameter]
        public bool absol { get; set; }

        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Shared guide service; this component adds its guide to gm.guides, reads guidesLocal when
        /// marking completion, and clears gm.guides on disposal.
        /// </summary>
        [Inject] private GuideMethodsStart gm { get; set; }

        public bool overrideren { get; set; } = false;

        
        [Parameter]
        public bool isTopTooltip { get; set; }

        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree, so it stays null until the
        /// first render has been applied; every use is guarded by a null check.
        /// </summary>
        private SfTooltip toolTipG;

        [Parameter]
        public double? closeDelayShut { get; set; }

        public bool CanRender { get; set; }

        private int ddParentID { get; set; }

        /// <summary>
        /// Response body of the company request made on first render; it is an input to all guide
        /// service calls, and updateWaitFlag refuses to act while it is empty.
        /// </summary>
        public string companyID;

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Fades the tooltip in and out over 150 ms each, with no delay before either animation
        /// starts.
        /// </summary>
        public Syncfusion.Blazor.Popups.AnimationModel Animation { get; set; } = new Syncfusion.Blazor.Popups.AnimationModel()
        {
            Open = new TooltipAnimationSettings() { Delay = 0, Duration = 150, Effect = Effect.FadeIn, },
            Close = new TooltipAnimationSettings() { Delay = 0, Duration = 150, Effect = Effect.FadeOut, }
        };

        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
            IsPrimary = true,
        };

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
        /// Runs when the tooltip starts opening; it notifies the parent only when both the callback
        /// and the target are set.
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
        /// Sets visibles and re-renders, which shows the overlay and switches the tooltip to its
        /// visible class; it does not call OpenAsync, and it completes synchronously with true.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Clears visibles and re-renders, which removes the overlay and applies the hidden tooltip
        /// class; the guide's completion state is not touched.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Has the same effect as triggerReOpen: it sets visibles, re-renders and returns true.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        private bool shouldRender;

        /// <summary>
        /// The first-render steps depend on each other in order: the token setup, then the company
        /// id fetch, then the guide lookup that needs companyID, then the subscription and the
        /// initial visibility, which need the guide in gm.guides.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();

                // A default token is never signalled, so this request cannot be cancelled from
                // here.
                CancellationToken cancellation = new CancellationToken();

                System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                companyID = await _httpClient.GetStringAsync($"/GetAllCompanyCatId", cancellation);

                // A null result adds nothing; the lookup below can then only find a guide that is
                // already in gm.guides.
                var gdata = await gm.getNextGuidePopup(id, companyID.ToString());
                if (gdata != null)
                {
                    gm.guides.Add(gdata);
                }

                try
                {
                    // FirstOrDefault takes the first record with this id, so if the same id was
                    // added more than once, only the earliest entry is subscribed to and used.
                    var guideExisting = gm.guides.FirstOrDefault(x => x.id == id);
                    if (guideExisting != null)
                    {
                        // Completion is stored as a string flag, and "1" is what the dismiss path
                        // writes; only guides still at "0" subscribe, so a completed guide ignores
                        // later property changes.
                        if (guideExisting.hasCompleted == "0")
                        {
                            guideExisting.PropertyChanged += new PropertyChangedEventHandler(checkVisX);
                        }

                        // Runs for any guide that was found, completed or not, so the message text
                        // and the initial visibility are applied once on first render.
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
        /// Applies the found guide's state once: it copies the message, hides on show == false, and
        /// on show == true sets visibles, opens the tooltip in code and queues a render. Because
        /// the tooltip opens on click, OpenAsync is what makes it appear without user action. If no
        /// guide has this id, the exception is caught and nothing changes.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == id);

                dataPass = guide.guideMessage;
                if (guide.show == false)
                {
                    visibles = false;
                }

                if (guide.show == true)
                {
                    visibles = true;

                    if (toolTipG != null)
                        await toolTipG.OpenAsync();

                    // InvokeAsync routes the render through the component's dispatcher, because
                    // this method is started without being awaited and may resume off the
                    // renderer's context.
                    await InvokeAsync(StateHasChanged);
                
                }

            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// PropertyChanged handler for the subscribed guide. It ignores the sender and re-fetches
        /// the next guide from the service for this id and company, so the displayed state follows
        /// the service's answer rather than the changed object. A null answer leaves everything as
        /// it was.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            var guide = await gm.getNextGuidePopup(id, companyID.ToString());

            if (guide == null)
            {
                return;
            }

            if (guide.show == false)
            {
                visibles = false;
            }

            if (guide.show == true)
            {
                visibles = true;
                

                if (toolTipG != null)
                    await toolTipG.OpenAsync();

                await InvokeAsync(StateHasChanged);
            }

            // The message is assigned after the open step, so the text appears only with this
            // final render; a guide whose show is false still updates the text even though it is
            // hidden.
            dataPass = guide.guideMessage;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Calls the service's wait-flag update with "0" for this guide, then closes the tooltip
        /// and clears isOpen. It returns true on success and false when companyID is empty or the
        /// call throws. visibles is not changed, so the overlay stays until something else clears
        /// it.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());
                    if (toolTipG != null)
                        await toolTipG.CloseAsync();
                    isOpen = false;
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
        /// Click handler of the tooltip's button. Only while visible, it marks the guide completed
        /// in guidesLocal and persists that through updateGuidePopups with the record's tableName.
        /// It then hides and re-renders in every case, even when the record is missing and the
        /// marking throws.
        /// </summary>
        public async void dismissTT(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            try
            {
                // mark this guide as completed (hasCompleted = "1")

                if (visibles)
                {
                    try
                    {
                        // The local flag is set before the server call is awaited, so local state
                        // already reads completed even if the update then fails.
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
        /// Awaitable form of dismissTT with an optional wait in milliseconds before marking
        /// completion, e.g. updateCompleted(2000) waits two seconds. visibles is checked before the
        /// wait, so hiding the guide during the delay does not stop the completion update.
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

        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Removes checkVisX from every guide in the shared list; a newly created delegate still
        /// unsubscribes because delegates compare by target and method. Clearing gm.guides then
        /// empties the list for every component that shares this service instance.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var guide in gm.guides)
            {
                if (guide != null)
                    guide.PropertyChanged -= new PropertyChangedEventHandler(checkVisX);
            }

            if (gm != null && gm.guides != null)
                gm.guides.Clear();

            if (toolTipG != null)
                toolTipG.Dispose();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Repeats the DisposeAsync steps, so either entry point leaves the same state; on a second
        /// pass the list is already empty and the loop does nothing.
        /// </summary>
        public async void Dispose()
        {
            foreach (var guide in gm.guides)
            {
                if (guide != null)
                    guide.PropertyChanged -= new PropertyChangedEventHandler(checkVisX);
            }

            if (gm != null && gm.guides != null)
                gm.guides.Clear();

            if (toolTipG != null)
                toolTipG.Dispose();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Hand-written render tree. The sequence numbers are fixed per call site so the diff can
        /// match frames between renders, and any structural change needs new, unique, increasing
        /// numbers. The overlay appears only while visible. The tooltip is emitted on every render,
        /// so its reference and target binding persist and only its CSS class changes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (visibles)
            {
                builder.AddContent(0, "    ");
                builder.OpenElement(1, "div");
                // An empty class string leaves the overlay div unstyled when greyedOut is false,
                // so no grey layer is drawn.
                builder.AddAttribute(2, "class", greyedOut ? "greyOutguidestarts" : "");
                builder.AddMarkupContent(3, "\n    ");
                builder.CloseElement();
                builder.AddMarkupContent(4, "\n");
            }
            builder.AddMarkupContent(5, "\n");

            // The tooltip is sticky and opens on click, and it uses window collision handling, so
            // it stays open until closed in code and is repositioned to fit inside the window.
            builder.OpenComponent<SfTooltip>(6);
            builder.AddAttribute(7, "Container", conelement);
            builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(9, "Animation", Animation);
            builder.AddAttribute(10, "Position", position);
            builder.AddAttribute(11, "WindowCollision", true);
            builder.AddAttribute(12, "Target", targetID);
            builder.AddAttribute(13, "Height", "108px");
            builder.AddAttribute(14, "Width", "250px");
            // The -inv class gets visibility:hidden from the style block below, so hiding is done
            // by CSS while the tooltip component stays mounted.
            builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guidestart" : "e-tooltip-css-guidestart-inv");
            builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            builder.AddAttribute(17, "IsSticky", true);
            builder.AddAttribute(18, "OpensOn", "Click");
            builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            // Nested fragments keep numbering from the outer builder (22 onward), so no sequence
            // number is repeated within this component.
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
                    // AddContent writes dataPass as encoded text, so any markup in a guide message
                    // is shown literally and not parsed.
                    contentBuilder.AddContent(36, dataPass);
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(37, "\n\n                        ");

                    contentBuilder.OpenElement(38, "div");
                    contentBuilder.AddAttribute(39, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(40);
                    contentBuilder.AddAttribute(41, "type", "button");
                    // Suppresses the browser's default keypress action on the button, so only the
                    // click handler reacts.
                    contentBuilder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                    // Pressing the button goes through dismissTT, which marks the guide completed
                    // and hides it.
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
            // Captures the rendered tooltip instance so the code-behind can call OpenAsync,
            // CloseAsync and Dispose on it.
            builder.AddComponentReferenceCapture(49, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            builder.AddMarkupContent(50, "\n\n");
            // Wrapped content is rendered after the tooltip and outside it, so the page content
            // sits beside the overlay and not inside the popup.
            builder.AddContent(51, ChildContent);
            builder.AddMarkupContent(52, "\n\n\n");

            // Each constant ends right after "z-index: " and the next one starts with "
            // !important;", so with zind "1222" each insertion yields "z-index: 1222 !important;"
            // for the visible tooltip class, the hidden tooltip class and the overlay.
            builder.OpenElement(53, "style");
            builder.AddMarkupContent(54, GuideStyleStart);
            builder.AddContent(55, zind);
            builder.AddMarkupContent(56, GuideStyleInvisible);
            builder.AddContent(57, zind);
            builder.AddMarkupContent(58, GuideStyleGreyOut);
            builder.AddContent(59, zind);
            builder.AddMarkupContent(60, GuideStyleRest);
            builder.CloseElement();
        }

        /// <summary>
        /// Hides overflow on html, body and #container while this component is rendered, then opens
        /// the visible tooltip class up to its z-index value.
        /// </summary>
        private const string GuideStyleStart =
            "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guidestart {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ";

        /// <summary>
        /// Closes the visible class's rule and opens the hidden class, which is identical except
        /// for visibility.
        /// </summary>
        private const string GuideStyleInvisible =
            " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guidestart-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ";

        /// <summary>
        /// Closes the hidden class's rule with visibility:hidden and opens the overlay rule.
        /// </summary>
        private const string GuideStyleGreyOut =
            " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutguidestarts {\n        z-index: ";

        /// <summary>
        /// Finishes the overlay as a fixed layer anchored at the top-left corner. It then adds
        /// layout rules for the popup content, centring it with flexbox and padding the info
        /// blocks, plus styles for the wrapper tooltip classes.
        /// </summary>
        private const string GuideStyleRest =
            " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Jordan's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Jordan's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n";
    }
}
