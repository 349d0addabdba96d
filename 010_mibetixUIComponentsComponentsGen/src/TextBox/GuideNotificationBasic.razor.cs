/*
 * Shows a guide message in a sticky Syncfusion tooltip attached to the element that targetID
 * selects, with an optional grey overlay behind it and an "OK, got it" button. After the first
 * render it fetches a company ID string and the next guide popup from the injected gm service,
 * then adds that guide to the service's guides list. If the guide is not yet completed, it
 * subscribes to the guide's PropertyChanged so later changes ask the service again and reopen or
 * hide the tooltip. The visibles flag drives the overlay, the tooltip's visible or hidden CSS
 * class, and dismissal, where dismissTT and updateCompleted mark the guide completed through the
 * service. Disposal unsubscribes from every guide in the service's list and empties it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Microsoft.JSInterop;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Buttons;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Makes the component routable at this path as well as usable as a child component.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationBasic : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// CSS z-index value written into the three z-index rules of the generated style block, so
        /// it must be valid CSS, such as the default "1222".
        /// </summary>
        [Parameter]
        public string zind { get; set; } = "1222";

        private DotNetObjectReference<GuideNotificationBasic>? ObjectReference = null;

        /// <summary>
        /// Text shown in the tooltip body; checkVisXInit and checkVisX overwrite it with the
        /// guide's guideMessage.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } = "";

        /// <summary>
        /// When true, the full-screen overlay div shown while visibles is set gets the greyOutguide
        /// class, which tints the page behind the tooltip.
        /// </summary>
        [Parameter]
        public bool greyedOut { get; set; } = true;

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        private bool shouldRender = false;

        /// <summary>
        /// Passed unchanged as the tooltip's Target selector, and reported without its '#'
        /// characters through guideOpened when the tooltip opens.
        /// </summary>
        [Parameter]
        public string targetID { get; set; }

        [Parameter]
        public Syncfusion.Blazor.Popups.Position position { get; set; }

        /// <summary>
        /// Fade in and fade out of 150 ms each, with no delay, handed to the tooltip on every
        /// render.
        /// </summary>
        public Syncfusion.Blazor.Popups.AnimationModel Animation { get; set; } = new Syncfusion.Blazor.Popups.AnimationModel()
        {
            Open = new Syncfusion.Blazor.Popups.TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeIn
            },
            Close = new Syncfusion.Blazor.Popups.TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeOut
            }
        };

        public bool isOpen = false;
        public string warningText;

        /// <summary>
        /// Optional callback told which target opened; OnOpen skips it when either it or targetID
        /// is null.
        /// </summary>
        [Parameter]
        public Action<string> guideOpened { get; set; }

        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new SfButton
        {
            Content = "Save",
            IsPrimary = true
        };


        public ScreenSizeJSInterop JSscreen { get; set; }

        [Parameter]
        public bool hiZ { get; set; }

        private Syncfusion.Blazor.Notifications.SfToast ToastObjHE;

        public bool? styleCol;

        [Parameter]
        public string id { get; set; }

        public string idPassPrev { get; set; }
        public bool menuStatePrev { get; set; } = false;

       
       
	    private int? CustomCustDropValuePrev { get; set; }

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        /// <summary>
        /// Main visibility switch: controls the overlay, selects the visible or hidden tooltip CSS
        /// class, and gates whether dismissal writes completion to the service.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; }

        [Parameter]
        public bool absol { get; set; } = false;
        [Inject]
        private System.Net.Http.HttpClient _httpClient { get; set; }

        public bool Checked { get; set; } = true;


        [Inject]
        private mibetix.shared.Helpers.GuideMethods gm { get; set; }

        public bool overrideren { get; set; } = false;

        [Parameter] public bool isTopTooltip { get; set; } = false;

        /// <summary>
        /// Optional delay in milliseconds; updateCompleted takes its own delay argument instead.
        /// </summary>
        [Parameter]
        public double? closeDelayShut { get; set; } = null;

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
        /// Strips every '#' from the selector before the callback, so a targetID of "#saveBtn" is
        /// reported as "saveBtn".
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
            {
                guideOpened(targetID.Replace("#", ""));
            }
        }


        public string zStyle = "e-tooltip-css-guide";

     
        public bool CanRender { get; set; }


        [Parameter] public bool top { get; set; } = true;
        /// <summary>
        /// Tooltip Container value; the tooltip is placed inside the element this selector matches,
        /// the page body by default.
        /// </summary>
        [Parameter] public string conelement { get; set; } = "body";


        int ddParentID { get; set; } = 0;
        /// <summary>
        /// Does nothing; all loading waits for OnAfterRenderAsync, by which time the tooltip
        /// reference in toolTipG has been captured.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            return;
        }

        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// Shows the guide and re-renders. These trigger methods call StateHasChanged directly, so
        /// callers must already be on the component's dispatcher, unlike checkVisX, which goes
        /// through InvokeAsync.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Hides the overlay and switches the tooltip to its hidden class, without writing
        /// completion to the service as dismissTT does.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();
            return true;
        }
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }



        /// <summary>
        /// Runs the guide setup once, on the first render only; later renders skip it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {

                // Awaited before both requests below, so neither starts until it completes.
                await httpService.setToken();
                CancellationToken cancellationToken;
                JsonSerializerOptions options;

                cancellationToken = default;
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve
                };
                options.MaxDepth = 128;              
                // The response body is kept as a raw string; updateWaitFlag later compares it with
                // the empty string.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                var z2 = await gm.getNextGuidePopup(id,companyID.ToString());
                // A null result is not added, so the lookup below can still find a guide for this
                // id that is already in the list.
                if (z2 != null) { gm.guides.Add(z2); }
                try
                {
                    var z = gm.guides.FirstOrDefault(x => x.id == id);
                    if (z != null)
                    {
                        // Only guides whose hasCompleted is exactly "0" are watched for changes;
                        // any other value still gets the one-time check below.
                        if (z.hasCompleted == "0")
                        {
                            z.PropertyChanged += checkVisX;
                        }
                        // Called without await because it is async void, so shouldRender is set
                        // before the tooltip may have finished opening.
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
        /// Applies the matching guide's message and show flag once. If no guide matches, reading
        /// guideMessage throws, and the catch leaves the component unchanged; the try/catch matters
        /// because an exception escaping an async void method reaches no caller.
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
                    {
                        await toolTipG.OpenAsync();
                    }
                    // Marshals the re-render onto the component's dispatcher, since this method is
                    // not awaited by the render pipeline.
                    await InvokeAsync(StateHasChanged);
                }
        }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// PropertyChanged handler for the watched guide. It ignores the sender and asks the
        /// service for the next popup for this id, so the displayed guide is whatever the service
        /// now returns. A null answer leaves the current state untouched.
        /// </summary>
        private async void checkVisX(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                var guide = await gm.getNextGuidePopup(id, companyID.ToString());
                if (guide == null)
                {
                    return;
                }
                // The event may be raised off the dispatcher, so all state changes, the tooltip
                // call and StateHasChanged run inside InvokeAsync.
                await InvokeAsync(async () =>
                {
                    dataPass = guide.guideMessage;
                    if (guide.show == false)
                    {
                        visibles = false;
                        StateHasChanged();
                    }
                    if (guide.show == true)
                    {
                        visibles = true;
                        if (toolTipG != null)
                        {
                            await toolTipG.OpenAsync();
                        }
                        StateHasChanged();
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        public string companyID;
        /// <summary>
        /// Records a wait state of "0" for this guide through the service and closes the tooltip,
        /// returning true on success. It returns false when companyID is "" or when any step
        /// throws. A null companyID passes the check, then its ToString call throws inside the try,
        /// so the result is also false.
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
        /// Click handler for the "OK, got it" button. When the guide is showing, it marks the local
        /// guide entry completed ("1") and sends that state with the entry's tableName. It then
        /// always hides the guide, even if the update failed.
        /// </summary>
        public async void  dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles)
                {
                    try
                    {


                        // Throws, and is swallowed by the inner catch, if guidesLocal holds no
                        // entry for this id; the guide is still hidden below.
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
        /// Same completion path as dismissTT, but awaitable and with an optional delay in
        /// milliseconds. With delay 500, visibles is checked first, then the method waits 500 ms
        /// before marking and sending. The guide is then hidden whether or not the update
        /// succeeded.
        /// </summary>
        public async Task updateCompleted(int? delay=null)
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
        /// Disposes only the object reference, and leaves the guide subscriptions and the tooltip
        /// in place.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        } 

        /// <summary>
        /// Detaches checkVisX from every guide in the service's list, then clears the list.
        /// gm.guides belongs to the injected service, so clearing it also empties the list for any
        /// other user of that service instance.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var item in gm.guides)
            {
                if (item != null)
                    item.PropertyChanged -= checkVisX;
            }
            if (gm != null && gm.guides != null)
            {
                gm.guides.Clear();
            }
            if(toolTipG!=null)
                toolTipG.Dispose();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        /// <summary>
        /// Repeats the DisposeAsync teardown for callers that use synchronous disposal.
        /// </summary>
        public async void Dispose()
        {
            foreach (var item in gm.guides)
            {
                if (item != null)
                    item.PropertyChanged -= checkVisX;
            }
            if (gm != null && gm.guides != null)
            {
                gm.guides.Clear();
            }
            if (toolTipG != null)
                toolTipG.Dispose();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Builds the markup in a fixed order: an optional overlay div, the tooltip, the caller's
        /// ChildContent, then a style block. The sequence numbers are fixed literals so that
        /// Blazor's diffing can match elements across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (visibles)
            {
                // The overlay exists only while visibles is true, so hiding the guide removes it
                // from the page instead of just restyling it.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "id", "greyOutguide");
                builder.AddAttribute(2, "class", greyedOut ? "greyOutguide" : "");
                builder.CloseElement();
            }

            builder.OpenComponent<SfTooltip>(3);
            builder.AddAttribute(4, "Container", conelement);
            builder.AddAttribute(5, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(6, "Animation", Animation);
            builder.AddAttribute(7, "Position", position);
            builder.AddAttribute(8, "WindowCollision", true);
            builder.AddAttribute(9, "Target", targetID);
            builder.AddAttribute(10, "Height", "138px");
            builder.AddAttribute(11, "Width", "250px");
            // The -inv class sets visibility:hidden, so a tooltip that is already open stays in
            // the page but is hidden while visibles is false.
            builder.AddAttribute(12, "CssClass", visibles ? "e-tooltip-css-guide" : "e-tooltip-css-guide-inv");
            builder.AddAttribute(13, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // With sticky mode on and opening bound to clicks, the tooltip stays open until it is
            // closed in code, for example by updateWaitFlag, or hidden by the class switch above.
            builder.AddAttribute(14, "IsSticky", true);
            builder.AddAttribute(15, "OpensOn", "Click");
            builder.AddAttribute(16, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(17, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(templatesBuilder =>
            {
                templatesBuilder.OpenComponent<TooltipTemplates>(19);
                templatesBuilder.AddAttribute(20, "Content", (RenderFragment)BuildGuideContent);
                templatesBuilder.CloseComponent();
            }));
            // Stores the rendered tooltip instance so the other methods can call OpenAsync,
            // CloseAsync and Dispose on it; it stays null until the first render.
            builder.AddComponentReferenceCapture(21, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            builder.AddContent(22, ChildContent);

            builder.OpenElement(23, "style");
            builder.AddMarkupContent(24, "\r\n    html,\r\n    body,\r\n    #container {\r\n        overflow: hidden;\r\n    }\r\n\r\n    .ttwab{\r\n        z-index: 100000;\r\n        position: absolute;\r\n    }\r\n\r\n    .ttwnone {\r\n        z-index: 100000;\r\n    }\r\n\r\n\r\n\r\n\r\n    .e-tooltip-css-guide {\r\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\r\n        border: none !important;\r\n        background-color: #a734aec7 !important;\r\n        opacity: 1 !important;\r\n        z-index: ");
            // The z-index is inserted between fixed CSS fragments, making the rule end with zind
            // followed by " !important".
            builder.AddContent(25, zind);
            builder.AddMarkupContent(26, " !important;\r\n        border-radius: 10px;\r\n        visibility: visible;\r\n        /* overflow:hidden;*/\r\n    }\r\n\r\n    .e-tooltip-css-guide-inv {\r\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\r\n        border: none !important;\r\n        background-color: #a734aec7 !important;\r\n        opacity: 1 !important;\r\n        z-index: ");
            builder.AddContent(27, zind);
            builder.AddMarkupContent(28, " !important;\r\n        border-radius: 10px;\r\n        visibility:hidden;\r\n        /* overflow:hidden;*/\r\n    }\r\n\r\n    .greyOutguide {\r\n        z-index: ");
            builder.AddContent(29, zind);
            builder.AddMarkupContent(30, " !important;\r\n        background-color: #42424273 !important;\r\n        height: 110% !important;\r\n        position: fixed;\r\n        width: 110% !important;\r\n        top: 0px;\r\n        left: 0px;\r\n    }\r\n   \r\n    .wrapper {\r\n     /*   text-transform: uppercase;*/\r\n       /* background: #ececec;*/\r\n     /*   color: #555;*/\r\n      /*  cursor: help;*/\r\n        font-family: Roboto !important;\r\n        font-size: 18px !important;\r\n       /* margin: 100px 75px 10px 75px;\r\n        padding: 15px 20px;*/\r\n        position: relative;\r\n        /*text-align: center;\r\n        width: 200px;*/\r\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\r\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\r\n    }\r\n\r\n    .democontentGN {\r\n        display: flex;\r\n        align-items: center;\r\n        justify-content: center;\r\n        height: 100%;\r\n        overflow: hidden;\r\n    }\r\n\r\n    .info a {\r\n        color: #2FA1E3;\r\n    }\r\n\r\n    .info {\r\n        padding-left: 11px;\r\n        padding-right: 11px;\r\n    }\r\n\r\n\r\n        .wrapper .tooltip {\r\n            background: #1496bb;\r\n            bottom: 100%;\r\n            color: #fff;\r\n            display: block;\r\n            left: -50px;\r\n            margin-bottom: 15px;\r\n            opacity: 0;\r\n            padding: 20px;\r\n     /*       pointer-events: none;*/\r\n            position: absolute;\r\n            border-radius: 5px;\r\n            width: 200px;\r\n            -webkit-transform: translateY(10px);\r\n            -moz-transform: translateY(10px);\r\n            -ms-transform: translateY(10px);\r\n            -o-transform: translateY(10px);\r\n            transform: translateY(10px);\r\n            -webkit-transition: all .25s ease-out;\r\n            -moz-transition: all .25s ease-out;\r\n            -ms-transition: all .25s ease-out;\r\n            -o-transition: all .25s ease-out;\r\n            transition: all .25s ease-out;\r\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            opacity: 1;\r\n             font-size: 18px !important;\r\n            font-family: Roboto !important;\r\n         }\r\n\r\n\r\n        .wrapper .tooltipbottom {\r\n            background: #1496bb;\r\n            bottom: 100%;\r\n            color: #fff;\r\n            display: block;\r\n            left: -50px;\r\n            margin-bottom: 5px;\r\n            opacity: 0;\r\n            padding: 20px;\r\n            /*       pointer-events: none;*/\r\n            position: absolute;\r\n            border-radius: 5px;\r\n            width: 200px;\r\n            -webkit-transform: translateY(140%);\r\n            -moz-transform: translateY(140%);\r\n            -ms-transform: translateY(140%);\r\n            -o-transform: translateY(140%);\r\n            transform: translateY(140%);\r\n            -webkit-transition: all .25s ease-out;\r\n            -moz-transition: all .25s ease-out;\r\n            -ms-transition: all .25s ease-out;\r\n            -o-transition: all .25s ease-out;\r\n            transition: all .25s ease-out;\r\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\r\n            opacity: 1;\r\n            font-size: 18px !important;\r\n            font-family: Roboto !important;\r\n        }\r\n\r\n\r\n\r\n\r\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\r\n            .wrapper .tooltip:before {\r\n                bottom: -20px;\r\n                content: \" \";\r\n                display: block;\r\n                height: 20px;\r\n                left: 0;\r\n                position: absolute;\r\n                width: 100%;\r\n            }\r\n\r\n            /* CSS Triangles - see Sam's post */\r\n            .wrapper .tooltip:after {\r\n                border-left: solid transparent 10px;\r\n                border-right: solid transparent 10px;\r\n                border-top: solid #1496bb 10px;\r\n                bottom: -10px;\r\n                content: \" \";\r\n                height: 0;\r\n                left: 50%;\r\n                margin-left: -13px;\r\n                position: absolute;\r\n                width: 0;\r\n            }\r\n\r\n\r\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\r\n        .wrapper .tooltipbottom:before {\r\n            bottom: 100%;\r\n            content: \" \";\r\n            display: block;\r\n            height: 20px;\r\n            left: 0;\r\n            position: absolute;\r\n            width: 100%;\r\n        }\r\n\r\n        /* CSS Triangles - see Sam's post */\r\n        .wrapper .tooltipbottom:after {\r\n            border-left: solid transparent 10px;\r\n            border-right: solid transparent 10px;\r\n            border-bottom: solid #1496bb 10px;\r\n            bottom: 100%;\r\n            content: \" \";\r\n            height: 0;\r\n            left: 50%;\r\n            margin-left: -13px;\r\n            position: absolute;\r\n            width: 0;\r\n        }\r\n\r\n      /*  .wrapper:hover .tooltip {\r\n            opacity: 1;\r\n            pointer-events: auto;\r\n            -webkit-transform: translateY(0px);\r\n            -moz-transform: translateY(0px);\r\n            -ms-transform: translateY(0px);\r\n            -o-transform: translateY(0px);\r\n            transform: translateY(0px);\r\n        }*/\r\n\r\n    /* IE can just show/hide with no transition */\r\n    .lte8 .wrapper .tooltip {\r\n        display: none;\r\n    }\r\n\r\n    .lte8 .wrapper:hover .tooltip {\r\n        display: block;\r\n    }\r\n\r\n\r\n\r\n\r\n");
            builder.CloseElement();
        }

        /// <summary>
        /// Tooltip body: the dataPass text in a small heading, then the button that calls
        /// dismissTT.
        /// </summary>
        private void BuildGuideContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "democontent");
            builder.AddAttribute(2, "class", "democontentGN");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "info");

            builder.OpenElement(5, "h5");
            builder.AddAttribute(6, "class", "row info");
            builder.AddAttribute(7, "style", "margin-top:5px;font-size: small;    font-weight: 400;");
            builder.AddContent(8, dataPass);
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row mt-2 info");
            builder.OpenComponent<SfButton>(11);
            builder.AddAttribute(12, "type", "button");
            // Cancels the browser's default keypress action on the button; the button's click
            // still reaches dismissTT.
            builder.AddEventPreventDefaultAttribute(13, "onkeypress", true);
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
            builder.AddAttribute(15, "Content", "OK, got it");
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private SfTooltip toolTipG;

    }
}
