/*
 * A Blazor component, reachable at its route, that wraps a Syncfusion tooltip to show a one-time
 * guide message over a target element, with an optional grey overlay and an "OK, got it" button.
 * After the first render it sets the HTTP token, fetches a company id string, asks the injected
 * guide service for the next guide popup for this component's id and adds it to the service's
 * guides list. If that guide is not completed, the component listens for its changes. The visibles
 * field drives what is shown; trigger methods, guide show flags and the dismiss paths set it and
 * then rerender. Dismissing marks the local guide completed and sends that update through the
 * service, and disposal unsubscribes and clears the service's guides list.
 */
#pragma warning disable CA1416 // Validate platform compatibility
using System.Net.Http;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using System.Text.Json;
using System.Text.Json.Serialization;

#nullable enable

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationMaterials : ComponentBase, IDisposable, IAsyncDisposable
    {
        public string zStyle = "e-tooltip-css-guide";
        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
        IsPrimary = true
        };


        [CascadingParameter(Name = "MenuState")] protected bool menuState { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public string targetID { get; set; }
        [Parameter] public Position position { get; set; }

        /// <summary>
        /// Only matters while visibles is true: true gives the overlay div the
        /// greyOutguidematerials class, a fixed layer covering the page at the zind z-index; false
        /// gives it an empty class, so nothing covers the page.
        /// </summary>
        [Parameter] public bool greyedOut { get; set; } = true;

        /// <summary>
        /// Called from OnOpen with targetID stripped of every '#', e.g. "#saveBtn" is passed as
        /// "saveBtn".
        /// </summary>
        [Parameter] public Action<string> guideOpened { get; set; }
        public ScreenSizeJSInterop JSscreen { get; set; }

        [Parameter] public bool hiZ { get; set; } = false;
        /// <summary>
        /// Inserted as text into three CSS rules as their z-index value, so it must be something
        /// CSS accepts there, e.g. "1222".
        /// </summary>
        [Parameter] public string zind { get; set; } = "1222";
        private DotNetObjectReference<GuideNotificationMaterials> ObjectReference;
        /// <summary>
        /// Key used to find this component's guide in gm.guides and gm.guidesLocal, and passed to
        /// every guide service call.
        /// </summary>
        [Parameter] public string id { get; set; }
        public string idPassPrev { get; set; } = null;
        public bool menuStatePrev { get; set; }

        private int? CustomCustDropValuePrev { get; set; } = null;
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Main visibility switch: the render reads it for the overlay and to pick the visible or
        /// hidden tooltip CSS class.
        /// </summary>
        [Parameter] public bool visibles { get; set; } = false;
        [Parameter] public bool absol { get; set; } = false;
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private GuideMethodsMaterials gm { get; set; }
        public bool overrideren { get; set; }
        [Parameter] public bool isTopTooltip { get; set; }
        private bool shouldRender = false;
        /// <summary>
        /// Text shown in the tooltip heading; replaced by the guide's guideMessage whenever a guide
        /// is loaded or changes.
        /// </summary>
        [Parameter] public string dataPass { get; set; } = "";
        [Parameter] public string conelement { get; set; } = "body";
        public bool isOpen = false;
        public string warningText;
        [Parameter] public RenderFragment ChildContent { get; set; }

        [Parameter] public double? closeDelayShut { get; set; } = null;
        [Parameter] public bool top { get; set; } = true;
        private int ddParentID { get; set; }

        public bool CanRender { get; set; }

        /// <summary>
        /// 150 ms fade in and fade out with no delay, handed to the tooltip as its Animation.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel()
        {
            Open = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Effect.FadeIn },
            Close = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Effect.FadeOut }
        };

        public bool Checked { get; set; } = true;
        private SfToast ToastObjHE;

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
        /// Filled by the reference capture during rendering, so it is null until the tooltip has
        /// rendered once; every use checks it first.
        /// </summary>
        private SfTooltip? toolTipG;
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Only sets visibles and rerenders; it does not call OpenAsync on the tooltip and always
        /// returns true.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Hides through the CSS class and overlay only; the tooltip is not closed through its API,
        /// and the result is always true.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Same effect as triggerReOpen: visibles becomes true, the component rerenders, and the
        /// result is true.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Stays null until the first render stores the server response; updateWaitFlag and the
        /// guide service calls depend on it.
        /// </summary>
        public string companyID;
        /// <summary>
        /// All loading happens once, after the first render, so the tooltip reference has already
        /// been captured when checkVisXInit tries to open it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Awaited before the HTTP calls below so they run after the token has been set.
                await httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // A relative path, resolved against the injected HttpClient's base address; the
                // whole response body becomes companyID.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                // May return null, in which case nothing is added and the lookup below only finds
                // a guide already in the list.
                var obj = await gm.getNextGuidePopup(id, companyID.ToString());

                if (obj != null)
                {
                    gm.guides.Add(obj);
                }
                try
                {
                    // FirstOrDefault takes the first entry with this id, so if the list already
                    // held one, that older entry wins over the one just added.
                    var guide = gm.guides.FirstOrDefault(x => x.id == id);
                    if (guide != null)
                    {
                        // hasCompleted is a string flag; only "0" subscribes, so a completed guide
                        // does not react to later property changes but is still evaluated once
                        // below.
                        if (guide.hasCompleted == "0")
                        {
                            guide.PropertyChanged += checkVisX;
                        }
                        // An async void call: it is not awaited, so this method goes on while
                        // checkVisXInit may still be opening the tooltip.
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
        /// Sets the initial state from the guide in the shared list: copies its message, hides on
        /// show == false (without rerendering), or shows, opens the tooltip if rendered, and
        /// rerenders. A missing guide throws on guide.guideMessage and the catch leaves everything
        /// unchanged.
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
                    // InvokeAsync routes the rerender through the renderer's dispatcher, since
                    // this runs after awaits outside a normal lifecycle call.
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// PropertyChanged handler: it ignores sender and the event args and fetches the next guide
        /// from the service again, so the server's answer decides visibility. A null answer leaves
        /// the message and visibility as they were.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            var guide = await gm.getNextGuidePopup(id, companyID.ToString());

            if (guide == null)
            {
                return;
            }
            dataPass = guide.guideMessage;

            // Unlike checkVisXInit, the hide path rerenders here too, so a guide switched off by a
            // change is removed from the screen at once.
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
        /// Returns true only if companyID is not "" and the wait-flag call succeeds; then the
        /// tooltip is closed and isOpen cleared. An empty companyID returns false; a null one
        /// passes the check, throws on ToString, and the catch returns false.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {

            if (companyID != "")
            {
                try
                {
                    // The "0" argument and null first argument go to the guide service unchanged;
                    // their meaning lies in that service.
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

            return false;

        }

        /// <summary>
        /// Bound to the "OK, got it" button. When visible, it marks the matching gm.guidesLocal
        /// entry completed with "1" and sends that, with the entry's tableName, to the service. It
        /// then always hides and rerenders, even if the update failed or no local entry exists; the
        /// inner catch takes those errors.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles == true)
                {
                    try
                    {
                        // If no local entry matches id, this throws NullReferenceException and the
                        // update call is skipped.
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
        /// Awaitable form of dismissTT with an optional wait in milliseconds before the guide is
        /// marked completed. For example, delay 2000 keeps visibles true for two seconds, then
        /// marks and updates the entry, then hides. With no delay it runs at once; a hidden
        /// component only rerenders hidden.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {

            try
            {


                if (visibles == true)
                {
                    try
                    {
                        if (delay.HasValue)
                        {
                            // The wait happens inside the visible branch, so the popup stays shown
                            // for the whole delay.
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
        /// Tooltip OnOpen callback: reports the opened target to the parent only when both the
        /// callback and targetID are set.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
            {
                guideOpened(targetID.Replace("#", ""));
            }
        }

        /// <summary>
        /// Disposes the .NET object reference if one is held; the null check keeps this a no-op
        /// otherwise.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public bool? styleCol = null;

        /// <summary>
        /// The overlay div is emitted only while visible, but the tooltip is always emitted so its
        /// reference and state survive; its visibility is switched by CssClass instead. The
        /// sequence numbers are fixed constants so the renderer can match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (visibles)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", greyedOut ? "greyOutguidematerials" : "");
                builder.CloseElement();
            }

            // The tooltip is attached by selector to targetID and placed inside the conelement
            // container.
            builder.OpenComponent<SfTooltip>(6);
            builder.AddAttribute(7, "Container", conelement);
            builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(9, "Animation", Animation);
            builder.AddAttribute(10, "Position", position);
            builder.AddAttribute(11, "WindowCollision", true);
            builder.AddAttribute(12, "Target", targetID);
            builder.AddAttribute(13, "Height", "108px");
            builder.AddAttribute(14, "Width", "250px");
            // The -inv class has the same look but visibility:hidden, so a hidden guide keeps its
            // tooltip in the DOM without showing it.
            builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guidematerials" : "e-tooltip-css-guidematerials-inv");
            builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // Sticky and click-opened: once open, the tooltip stays until closed through its API
            // or hidden through the CSS class.
            builder.AddAttribute(17, "IsSticky", true);
            builder.AddAttribute(18, "OpensOn", "Click");
            builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
            // Tooltip body: a centered flex box holding the dataPass heading and one button row.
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
                    // callback drives dismissal.
                    contentBuilder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                    // Clicking runs dismissTT, which records completion and hides the guide.
                    contentBuilder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(44, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                tooltipBuilder.CloseComponent();
            }));
            // Stores the rendered SfTooltip so checkVisXInit, checkVisX and updateWaitFlag can
            // call OpenAsync or CloseAsync on it.
            builder.AddComponentReferenceCapture(49, reference => toolTipG = (SfTooltip)reference);
            builder.CloseComponent();

            // The wrapped content is rendered after the tooltip, unaffected by visibility.
            builder.AddContent(51, ChildContent);

            // Each instance writes its own style block; fixed markup pieces are split so zind can
            // be inserted three times as the z-index of the visible, hidden and overlay classes.
            builder.OpenElement(53, "style");
            builder.AddMarkupContent(54, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guidematerials {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            // Added with AddContent, so zind is emitted as encoded text inside the style element,
            // not as raw markup.
            builder.AddContent(55, zind);
            builder.AddMarkupContent(56, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guidematerials-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(57, zind);
            builder.AddMarkupContent(58, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutguidematerials {\n        z-index: ");
            builder.AddContent(59, zind);
            builder.AddMarkupContent(60, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Alex's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Alex's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
            builder.CloseElement();
        }

        /// <summary>
        /// Detaches checkVisX from every guide in the service's list before clearing that list;
        /// clearing empties it for anything else holding the same service instance. Then the
        /// tooltip and any object reference are disposed.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Iterates gm.guides before the null checks below, so gm and its list must exist when
            // disposal runs.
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
                toolTipG.Dispose();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same cleanup as DisposeAsync for callers that use the synchronous IDisposable path.
        /// </summary>
        public async void Dispose()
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
                toolTipG.Dispose();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }

}
