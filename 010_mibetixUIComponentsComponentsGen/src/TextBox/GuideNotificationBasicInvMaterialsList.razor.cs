/*
 * Shows a guide popup as a Syncfusion tooltip on the element named by targetID, and can dim the
 * page behind it. After the first render it fetches the string from /GetAllCompanyCatId and asks
 * the injected gm service for the guide matching this component's id. It adds that guide to the
 * shared gm.guides list and, if the guide is not completed, re-queries gm on each of its
 * PropertyChanged events to show or hide the tooltip. The visibles flag controls both the overlay
 * div and the tooltip's CSS class, so every path that shows or hides the popup works by setting it
 * and re-rendering. The "OK, got it" button and updateCompleted mark the matching gm.guidesLocal
 * entry as completed and report it through gm.updateGuidePopups, while updateWaitFlag sends a wait
 * flag and closes the tooltip. Disposal detaches the handlers and empties gm.guides.
 */
using Microsoft.AspNetCore.Components;

using Syncfusion.Blazor.Notifications;

using mibetix.Global;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;

using Microsoft.JSInterop;

using static System.Net.WebRequestMethods;
using System.ComponentModel;

using System.Net;

using Blazored.LocalStorage;
using System.Threading.Tasks;
using Syncfusion.Blazor.Navigations;
using Accelist.FluentValidation.Blazor;
using FluentValidation;
using System.Net.Http.Json;
using RestSharp;
using System.Text.Json.Serialization.Metadata;
using System.Text.Json.Serialization;
using System.Text.Json;
using Syncfusion.Blazor.Data;
using Microsoft.AspNetCore.Http.Features;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using Syncfusion.Blazor.RichTextEditor;

using System.Net.Http.Json;
using System.Text.Json;

using Recurly.Resources;
using System.Security.Policy;


using Syncfusion.Blazor;
using Newtonsoft.Json;
using Syncfusion.Blazor.Grids;
using Console = System.Console;
using FluentValidation;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

using System.Text.Json;

using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.ProgressBar;


using System.Net.Mail;
using System.Net.Sockets;
using System.Threading;
using System.Net;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The component can be opened as a page at this route as well as placed inside another
    /// component; as a page its parameters keep their defaults, so greyedOut is true and zind is
    /// "1600". The render tree is built by hand in BuildRenderTree instead of from markup.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationBasicInvMaterialsList : ComponentBase, IDisposable, IAsyncDisposable
    {


        /// <summary>
        /// DisposeOld and both dispose methods release this reference, and only when it is
        /// non-null.
        /// </summary>
        private DotNetObjectReference<GuideNotificationBasicInvMaterialsList>? ObjectReference;
        private bool shouldRender;


      
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// updateWaitFlag clears this together with visibles.
        /// </summary>
        public bool isOpen = false;
        public string? warningText;


        private SfToast? ToastObjHE;
        public bool? styleCol;




        private SfTooltip? toolTipG;

        /// <summary>
        /// Chooses only the overlay div's class: when false the div is still emitted while visibles
        /// is true, but it carries no class and dims nothing.
        /// </summary>
        [Parameter] public bool greyedOut { get; set; } = true;
        /// <summary>
        /// Inserted as raw text into three z-index rules in the style block, so it must be a valid
        /// CSS integer; "1600" produces "z-index: 1600 !important".
        /// </summary>
        [Parameter] public string zind { get; set; } = "1600";
        public string? companyID;
        /// <summary>
        /// Text shown in the tooltip body. Each time a guide is applied it is overwritten with that
        /// guide's guideMessage, so a value passed by a parent lasts only until then.
        /// </summary>
        [Parameter] public string dataPass { get; set; } = "";

        [Parameter] public bool top { get; set; } = true;

        public void OnTooltipRender(TooltipEventArgs args)
        {

        }

        /// <summary>
        /// Fades the tooltip in and out over 150 ms each, with no delay before either.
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
            },
        };

        /// <summary>
        /// Passed to the tooltip as its Container, the element its popup is placed in.
        /// </summary>
        [Parameter]
        public string conelement { get; set; } = "body";
        private async void Opened(TooltipEventArgs args)
        {

        }
        /// <summary>
        /// Passed to the tooltip as Target, which selects the element or elements whose click opens
        /// it.
        /// </summary>
        [Parameter]
        public string targetID { get; set; }
        [Parameter]
        public Position position { get; set; }

        private async void OnCollisions(TooltipEventArgs args)
        {

        }
        [Parameter]
        public Action<string> guideOpened { get; set; }
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Runs each time the tooltip starts to open. It builds a new ScreenSizeJSInterop every
        /// time and passes it the event args, and ignores any exception so the handler never
        /// throws.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);

                await JSscreen.Open(args);
            }
            catch (Exception exception)
            {
            }

        }

        [Parameter]
        public bool hiZ { get; set; }

        /// <summary>
        /// Key used to find this component's guide in gm.guides and gm.guidesLocal, and sent with
        /// every gm call.
        /// </summary>
        [Parameter]
        public string id { get; set; }
        public string idPassPrev { get; set; }

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        public bool menuStatePrev { get; set; }

        private int? CustomCustDropValuePrev { get; set; }

        private int ddParentID { get; set; }




        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        /// <summary>
        /// The single show or hide switch for this component. Because it is a parameter, a parent
        /// that binds it writes its own value back over any change made here whenever the parent
        /// re-renders.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; }
        [Parameter]
        public bool absol { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Shared guide store: this component adds to and clears gm.guides, and reads
        /// gm.guidesLocal when marking a guide completed.
        /// </summary>
        [Inject]
        private GuideMethodsMatInvList gm { get; set; }

        public bool overrideren { get; set; } = false;

        protected override async Task OnInitializedAsync()
        {



        }


        [Parameter]
        public bool isTopTooltip { get; set; }
        [Parameter]
        public double? closeDelayShut { get; set; } 

        /// <summary>
        /// Like triggerClose and triggerOpen, this only sets visibles and re-renders, which
        /// switches the overlay and the tooltip's CSS class without calling the tooltip's own open
        /// or close methods. Each returns true whatever happens.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;

            StateHasChanged();
            return true;
        }

        public async Task<bool> triggerClose()
        {
            visibles = false;

            StateHasChanged();
            return true;

        }
        /// <summary>
        /// fromParts is accepted but not read, so this behaves like triggerReOpen.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;

            StateHasChanged();
            return true;

        }

        public bool CanRender { get; set; }
        /// <summary>
        /// Guide setup runs once, after the first render, so the tooltip reference captured during
        /// that render is already in toolTipG when checkVisXInit tries to open it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Awaited before the request below so that request runs only after it completes.
                await httpService.setToken();

                var ct = new CancellationToken();

                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,

                    MaxDepth = 128

                };

                // The raw response body becomes companyID. GetStringAsync throws on a non-success
                // status, and since this call is outside any try block the exception leaves this
                // method and the guide is never set up.
                companyID = await _httpClient.GetStringAsync(
                                requestUri: "/GetAllCompanyCatId",
                                cancellationToken: ct);



                // A null result adds nothing. Entries are added without checking for an existing
                // one with the same id, so duplicates can build up, and the lookup below always
                // picks the earliest.
                var toAdd = await gm.getNextGuidePopup(this.id, companyID.ToString());
                if (toAdd != null)
                {
                    gm.guides.Add(toAdd);
                }
                try
                {
                    var theGuide = gm.guides.FirstOrDefault(x => x.id == this.id);
                    if (theGuide != null)
                    {
                        // Compares against the string "0". A guide that is already completed is
                        // applied once through checkVisXInit but gets no handler, so later changes
                        // to it are ignored.
                        if (theGuide.hasCompleted == "0")
                        {
                            theGuide.PropertyChanged += checkVisX;
                        }
                         // checkVisXInit is async void and is not awaited, so this method goes on
                         // to set shouldRender before the tooltip has opened.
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
        /// Applies the guide already held in gm.guides without asking gm again. If no entry
        /// matches, the null dereference is caught and the component is left as it was.
        /// </summary>
        private async void checkVisXInit()
        {


            try
            {


              var  guide = gm.guides.FirstOrDefault(x => x.id == this.id);

                this.dataPass = guide.guideMessage;
                // Unlike checkVisX, this branch does not re-render, so hiding takes effect at the
                // next render.
                if (guide.show == false)
                {
                    visibles = false;
                }
                if (guide.show == true) 
                {
                    visibles = true;
                    // The reference can be null if the tooltip has not rendered yet; visibles
                    // still changes the CSS class below.
                    if (toolTipG != null) {
                        await toolTipG.OpenAsync();
                    }
                    // InvokeAsync runs the re-render on the renderer's dispatcher, because the
                    // code after the await may continue elsewhere.
                    await InvokeAsync(() =>
                    {

                        StateHasChanged();
                    });
                }

            }
            catch (Exception ex)
            {
            }


        }

        /// <summary>
        /// Runs on a change to any property of the subscribed guide. It does not read the sender;
        /// it fetches the current guide from gm again, and a null result leaves the popup as it is.
        /// </summary>
        private async void checkVisX(object? sender, PropertyChangedEventArgs e)
        {

 

              var  guide = await gm.getNextGuidePopup(this.id, companyID.ToString());

            if (guide == null)
            {
                return;
            }

            this.dataPass = guide.guideMessage;

            if (guide.show == false)
            {
                visibles = false;
                await InvokeAsync(StateHasChanged);
            }
            // Opens the tooltip before re-rendering, so the popup is open by the time the visible
            // CSS class is applied.
            if (guide.show == true)
            {
                visibles = true;
                if (toolTipG != null)
                {
                    await toolTipG.OpenAsync();
                }
                await InvokeAsync(() =>
                {

                    StateHasChanged();
                });
            }


        }
        /// <summary>
        /// Returns true only when the gm call and the close both succeed. An empty companyID
        /// returns false without calling gm, and a null companyID passes the check but throws on
        /// ToString inside the try, which also returns false.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    // Sends flag "0" for this id and company. Passing null as the first argument
                    // is the same pattern the completion calls use.
                    await gm.waitflagGuidePopups(null, this.id, "0", companyID.ToString());
                    // Closing here and clearing visibles both hide the popup: the first through
                    // the tooltip itself, the second through its CSS class and the overlay.
                    if (toolTipG != null) 
                    {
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
        /// Handler for the tooltip's button. Completion is reported only while the popup is
        /// visible, yet the popup is hidden and re-rendered either way. It does not call
        /// CloseAsync, so the tooltip disappears through its hidden CSS class.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles == true)
                {
                    try
                    {
                        // Looks in guidesLocal, not guides. If no entry matches, the null
                        // dereference is caught and nothing is sent to gm, but the popup is still
                        // hidden below.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, this.id, "1", null, this.companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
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
        /// Does the same as dismissTT, but returns a Task that callers can await. A delay in
        /// milliseconds, such as 2000, waits 2 s before marking and hiding; the wait only happens
        /// while the popup is visible, and a hidden popup is re-rendered at once.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {
            try
            {
                if (visibles == true)
                {
                    try
                    {
                        if (delay != null) { await Task.Delay(delay.Value); }
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, this.id, "1", null, this.companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception ex)
                    {
                    }

                }
               
                // Reached after the delay and the update, so the popup stays on screen during the
                // wait.
                visibles = false;
                StateHasChanged();
            }
            catch (Exception ex)
            {
            }

        }


        public bool Checked { get; set; } = true;

        public string zStyle = "e-tooltip-css-guide";


        public SfButton OkBtn = new SfButton
        {
            Content = "Save",
            IsPrimary = true
        };


        /// <summary>
        /// Releases ObjectReference on its own, without touching guides or the tooltip.
        /// </summary>
        public async void DisposeOld()
        {


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// The sequence numbers 0 to 59 are fixed literals, which Blazor's diff uses to match
        /// output between renders; when editing, keep each number tied to its position, unique, and
        /// in increasing order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay div is only emitted while visible; with greyedOut its class becomes a
            // fixed, full-screen dimmed layer.
            if (visibles)
            {
                builder.AddContent(0, "    ");
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", greyedOut ? "greyOutinvmaterialslist" : "");
                builder.AddMarkupContent(3, "\n\n\n        ");
                builder.CloseElement();
                builder.AddMarkupContent(4, "\n");
            }

            // The tooltip is always rendered, even when hidden; visibility comes from the CSS
            // class chosen below.
            builder.OpenComponent<SfTooltip>(5);
            builder.AddAttribute(6, "Container", conelement);
            builder.AddAttribute(7, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(8, "Animation", Animation);
            builder.AddAttribute(9, "Position", position);
            builder.AddAttribute(10, "WindowCollision", true);
            builder.AddAttribute(11, "Target", targetID);
            builder.AddAttribute(12, "Height", "130px");
            builder.AddAttribute(13, "Width", "250px");
            // The "-inv" class sets visibility:hidden, so an open tooltip disappears from view
            // when visibles turns false.
            builder.AddAttribute(14, "CssClass", visibles ? "e-tooltip-css-guide-invmaterialslist" : "e-tooltip-css-guide-invmaterialslist-inv");
            builder.AddAttribute(15, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // Sticky mode keeps the tooltip open until it is closed, and OpensOn Click means a
            // click on the target opens it.
            builder.AddAttribute(16, "IsSticky", true);
            builder.AddAttribute(17, "OpensOn", "Click");
            builder.AddAttribute(18, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(19, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.AddMarkupContent(21, "\n\n                ");
                // The Syncfusion TooltipTemplates wrapper supplies the popup body through its
                // Content fragment.
                tooltipBuilder.OpenComponent<TooltipTemplates>(22);
                tooltipBuilder.AddAttribute(23, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(24, "\n\n                              ");
                    contentBuilder.OpenElement(25, "div");
                    contentBuilder.AddAttribute(26, "id", "democontent");
                    contentBuilder.AddAttribute(27, "class", "democontentGN");
                    contentBuilder.AddMarkupContent(28, "\n                        ");
                    contentBuilder.OpenElement(29, "div");
                    contentBuilder.AddAttribute(30, "class", "info");
                    contentBuilder.AddMarkupContent(31, "\n                    ");
                    contentBuilder.OpenElement(32, "h5");
                    contentBuilder.AddAttribute(33, "class", "row info");
                    contentBuilder.AddAttribute(34, "style", "margin-top:5px;font-size: small;font-weight: 400;");
                    // AddContent encodes the string, so any markup in guideMessage is shown as
                    // literal text.
                    contentBuilder.AddContent(35, dataPass);
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(36, "\n\n                    ");
                    contentBuilder.OpenElement(37, "div");
                    contentBuilder.AddAttribute(38, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(39);
                    contentBuilder.AddAttribute(40, "type", "button");
                    // Stops the default action of key presses on the button.
                    contentBuilder.AddEventPreventDefaultAttribute(41, "onkeypress", true);
                    contentBuilder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(43, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(44, "\n                        ");
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(45, "\n                    ");
                    contentBuilder.CloseElement();
                    contentBuilder.AddMarkupContent(46, "\n                    ");
                }));
                tooltipBuilder.CloseComponent();
                tooltipBuilder.AddMarkupContent(47, "\n\n\n\n    ");
            }));
            // Stores the rendered tooltip in toolTipG, which is why every method checks it for
            // null before using it.
            builder.AddComponentReferenceCapture(48, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            builder.AddMarkupContent(49, "\n\n");
            // Child content is rendered after the tooltip, outside the overlay div.
            builder.AddContent(50, ChildContent);
            builder.AddMarkupContent(51, "\n\n\n");

            // Rules built in this render, with zind placed between fixed strings; they also set
            // overflow hidden on html and body for as long as the component is on the page.
            builder.OpenElement(52, "style");
            builder.AddMarkupContent(53, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .greyOutinvmaterialslist {\n        z-index: ");
            builder.AddContent(54, zind);
            builder.AddMarkupContent(55, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n\n    .e-tooltip-css-guide-invmaterialslist {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(56, zind);
            builder.AddMarkupContent(57, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guide-invmaterialslist-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(58, zind);
            builder.AddMarkupContent(59, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Robin's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Robin's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
            builder.CloseElement();
        }


        /// <summary>
        /// Detaches checkVisX from every guide, then clears the whole of gm.guides, including
        /// entries added by other components that use the same gm. It then disposes the tooltip and
        /// the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Runs before the null check on gm below, so it depends on gm and gm.guides being
            // non-null.
            foreach (var xm in gm.guides)
            {
                if (xm != null)
                {
                    xm.PropertyChanged -= checkVisX;
                }
            }
            if (gm != null)
            {
                if (gm.guides != null) { gm.guides.Clear(); }

            }



            // Disposes the tooltip directly, whether or not it is open.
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
        /// Repeats the steps of DisposeAsync for callers that use the synchronous interface;
        /// unsubscribing and clearing again do no harm.
        /// </summary>
        public async void Dispose()
        {
            foreach(var xm in gm.guides)
            {
                if(xm != null) 
                {
                    xm.PropertyChanged -= checkVisX;
                }
            }
            if (gm != null)
            {
                if (gm.guides != null) { gm.guides.Clear(); }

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
    }
}
