/*
 * Shows a one-time guide message as a Syncfusion tooltip anchored to the element named by
 * targetID, with an optional grey full-screen overlay behind it and an "OK, got it" button. After
 * the first render it sets a token, fetches a company id over HttpClient, asks the injected gm
 * service for the next guide popup for this id, and adds any result to gm.guides. If that guide is
 * not yet completed, the component subscribes to its PropertyChanged so later changes re-query gm
 * and update the message and visibility. The visibles flag drives both the overlay and the
 * tooltip's CSS class, and the tooltip reference captured during rendering is used to open or
 * close it. Dismissing marks the matching gm.guidesLocal entry completed and reports it through
 * gm; disposal unsubscribes the handlers and clears gm.guides.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;

using System.ComponentModel;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http;
using Syncfusion.Blazor.DropDowns;

using MatBlazor;
using Syncfusion.Blazor.Data;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The route lets the component be reached by URL as a page, while its [Parameter] members also
    /// let a parent host it as a child component.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationBasicMaterialsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Disposed in DisposeOld and in both dispose methods whenever it is non-null.
        /// </summary>
        DotNetObjectReference<GuideNotificationBasicMaterialsList> ObjectReference;

        /// <summary>
        /// Set to true only after the first-render setup in OnAfterRenderAsync reaches its end.
        /// </summary>
        bool shouldRender = false;

        public Boolean isOpen = false;
        public String warningText;
        [CascadingParameter(Name = "MenuState")]
        protected Boolean menuState { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        SfToast ToastObjHE;
        public bool? styleCol;

        /// <summary>
        /// Written into the generated style block three times, as the z-index of the overlay and of
        /// both tooltip classes; with the default "1600" each becomes "z-index: 1600 !important;".
        /// </summary>
        [Parameter]
        public string zind { get; set; } = "1600";

        /// <summary>
        /// Handed to the tooltip as its Target, so it must match an element the tooltip can find in
        /// the page.
        /// </summary>
        [Parameter]
        public string targetID { get; set; }
        [Parameter]
        public Position position { get; set; }
        [Parameter]
        public Action<string> guideOpened { get; set; }
        /// <summary>
        /// Replaced with a fresh instance every time OnOpen runs.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }
        [Parameter]
        public bool hiZ { get; set; }
         [Parameter]
        public string id{ get; set; }
        public String idPassPrev { get; set; }
        public Boolean menuStatePrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        [Inject]
        HttpService httpService { get; set; }
      
        /// <summary>
        /// Central visibility flag: when true the overlay div is rendered and the tooltip gets its
        /// visible class; when false the overlay is omitted and the tooltip switches to the "-inv"
        /// class with visibility hidden, so it stays in the render tree but is not seen.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; } = true;
        [Parameter]
        public bool absol { get; set; } = false;
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private GuideMethodsMatList gm { get; set; }

        public bool overrideren { get; set; } = false;

        [Parameter]
        public bool isTopTooltip { get; set; }=false;
        [Parameter]
        public double? closeDelayShut { get; set; }=null;

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public string dataPass { get; set; } = "";
        /// <summary>
        /// Passed as the tooltip's Container, so by default the popup is placed under body.
        /// </summary>
        [Parameter]
        public string conelement { get; set; } = "body";
        public bool CanRender { get; set; }

        [Parameter]
        public bool top { get; set; } = true;
        /// <summary>
        /// Fades in and out over 150 ms with no delay in either direction.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel
        {
            Open = new TooltipAnimationSettings
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeIn
            },
            Close = new TooltipAnimationSettings
            {
                Delay = 0,
                Duration =150,
                Effect = Effect.FadeOut
            }
        };

        /// <summary>
        /// When false the overlay div is still emitted while visible, but with an empty class, so
        /// it draws nothing.
        /// </summary>
        [Parameter]
        public bool greyedOut { get; set; } = true;
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

        public bool Checked { get; set; } = true;
        public string zStyle = "e-tooltip-css-guide";

        /// <summary>
        /// Null until the GET in OnAfterRenderAsync succeeds, and it stays null if that request
        /// throws.
        /// </summary>
        public string companyID;

        public void OnTooltipRender(TooltipEventArgs args)
        {
        }
        SfTooltip toolTipG;
        private async void Opened(TooltipEventArgs args)
        {
        }
        private async void OnCollisions(TooltipEventArgs args)
        {
        }

        /// <summary>
        /// Builds a new interop wrapper on each open and forwards the event args; any exception is
        /// swallowed, so the open itself still proceeds.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.Open(args);
            }
            catch (Exception)
            {
            }
        }


        private int ddParentID { get; set; }
        /// <summary>
        /// Empty, so no data is loaded before the first render; all setup happens in
        /// OnAfterRenderAsync.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Has no await, so it completes synchronously: it sets the flag, queues a re-render and
        /// always returns true.
        /// </summary>
        public async Task<Boolean> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Hides the guide only through the visibles flag and CSS class; the tooltip is not closed
        /// through toolTipG here.
        /// </summary>
        public async Task<Boolean> triggerClose()
        {
            visibles = false;
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Behaves the same as triggerReOpen whatever fromParts is.
        /// </summary>
        public async Task<Boolean> triggerOpen(Boolean fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;


        }

        /// <summary>
        /// The setup runs only once, on the first render, when the tooltip reference has already
        /// been captured.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The token is set before the company request below is made.
                await httpService.setToken();
                // A default-constructed token can never be cancelled, so the GET below is not
                // cancellable.
                CancellationToken cancellationToken = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                try
                {
                    // The response body is taken as the company id string; if the request throws,
                    // the method returns before any guide lookup or subscription, so visibles
                    // keeps its parameter value and shouldRender stays false.
                    companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                }
                catch (Exception)
                {
                    return;
                }
                // A null result adds nothing, but the lookup below can still find an entry for
                // this id that was added to gm.guides earlier.
                var result2 = await gm.getNextGuidePopup(id, companyID.ToString());
                if (result2 != null)
                {
                    gm.guides.Add(result2);
                }

                try
                {
                    // FirstOrDefault picks the first entry with this id, so if several were added
                    // for the same id, the earliest one is used.
                    var preGm = gm.guides.FirstOrDefault(x => x.id == id);
                    if (preGm != null)
                    {
                        // Only guides whose hasCompleted is "0" get the change handler; completed
                        // guides still have their state applied once through checkVisXInit but do
                        // not react to later changes.
                        if (preGm.hasCompleted == "0")
                        {
                            preGm.PropertyChanged += checkVisX;
                        }
                        // checkVisXInit is async void, so it is not awaited, and shouldRender is
                        // set below before it finishes.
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
        /// Applies the state of the guide already held in gm.guides, without a network call: it
        /// copies its message into dataPass and sets visibles from show. Any exception, for example
        /// when no entry has this id, is swallowed and leaves the state unchanged.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var preGm = gm.guides.FirstOrDefault(x => x.id == id);
                dataPass = preGm.guideMessage;
                if (!preGm.show)
                {
                    visibles = false;
                    // InvokeAsync makes StateHasChanged run on the renderer's synchronization
                    // context, because this method is not called from a Blazor event handler.
                    await InvokeAsync(StateHasChanged);
                }
                if (preGm.show)
                {
                    visibles = true;
                    if (toolTipG != null)
                    {
                        // The tooltip opens on a click, so when the guide should show it is opened
                        // here from code instead of waiting for the user to click the target.
                        await toolTipG.OpenAsync();
                    }

                    await InvokeAsync(StateHasChanged);

                }
            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Runs on any property change of a subscribed guide. It ignores the sender and re-queries
        /// gm for the next guide for this id, so the message shown comes from the returned guide,
        /// which need not be the one that changed. A null result leaves the current message and
        /// visibility as they are.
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
                {
                    await toolTipG.OpenAsync();
                }

                await InvokeAsync(StateHasChanged);
                
            }
        }

        /// <summary>
        /// Calls gm with the flag "0" for this id, closes the tooltip and clears isOpen. It returns
        /// true on success and false when companyID is "" or when anything in the try throws. For
        /// example, a null companyID passes the check, because null != "", then throws on ToString
        /// inside the try and yields false.
        /// </summary>
        public async Task<Boolean> updateWaitFlag()
        {
           
            if(companyID != "")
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
            return false;
        }

        /// <summary>
        /// Bound to the OK button. Only while the guide is visible does it mark the local entry
        /// completed ("1") and report that to gm. Failures there, such as no entry with this id,
        /// are swallowed, and the guide is hidden afterward in every case.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {

            try
            {
                if (visibles)
                {
                    try
                    {
                        var hlist = gm.guidesLocal.FirstOrDefault(x => x.id == id);
                        // gm.guidesLocal is searched here rather than gm.guides, which holds the
                        // entries used for display.
                        hlist.hasCompleted = "1";

                        // This looks up the same entry again and passes its tableName as the last
                        // argument of the update.
                        string? timeout2 = gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName;
                        await gm.updateGuidePopups(null, id, "1", null, companyID, timeout2);
                    }
                    catch (Exception e) { }
                }
                visibles = false;
                StateHasChanged();
               
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Does the same work as dismissTT but returns a Task, so callers can await it. The
        /// optional delay is in milliseconds: with delay 2000 it waits two seconds before marking
        /// the guide completed and hiding it. If the guide is already hidden, it skips both the
        /// delay and the update.
        /// </summary>
        public async Task updateCompleted(Int32? delay = null)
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

                        var hlist = gm.guidesLocal.FirstOrDefault(x => x.id == id);
                        hlist.hasCompleted = "1";

                        string? timeout2 = gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName;
                        await gm.updateGuidePopups(null, id, "1", null, companyID, timeout2);
                    }
                    catch (Exception e) { }
                }
                visibles = false;
                StateHasChanged();

            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Releases only the object reference; the guide subscriptions and gm.guides are left as
        /// they are.
        /// </summary>
        public async void DisposeOld()
        {


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// The sequence numbers are fixed constants, so Blazor's diff can match each element and
        /// attribute across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay is emitted before the tooltip and only while the guide is visible.
            if (visibles)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", greyedOut ? "greyOutmaterialslist" : "");
                builder.CloseElement();
            }

            // The tooltip is rendered whatever visibles is, so the captured reference stays valid
            // and hiding is handled by the CSS class switch below.
            builder.OpenComponent<SfTooltip>(2);
            builder.AddAttribute(3, "Container", conelement);
            builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(5, "Animation", Animation);
            builder.AddAttribute(6, "Position", position);
            // WindowCollision makes the tooltip take the browser window into account when it
            // positions itself.
            builder.AddAttribute(7, "WindowCollision", true);
            builder.AddAttribute(8, "Target", targetID);
            builder.AddAttribute(9, "Height", "130px");
            builder.AddAttribute(10, "Width", "250px");
            builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guide-materialslist" : "e-tooltip-css-guide-materialslist-inv");
            builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // A sticky tooltip stays open until it is closed, rather than closing when the pointer
            // leaves the target.
            builder.AddAttribute(13, "IsSticky", true);
            builder.AddAttribute(14, "OpensOn", "Click");
            builder.AddAttribute(15, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
            builder.AddAttribute(16, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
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
                    // AddContent renders the message as text, so any markup in the guide message
                    // is shown literally rather than interpreted.
                    contentBuilder.AddContent(28, dataPass);
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(29, "div");
                    contentBuilder.AddAttribute(30, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(31);
                    contentBuilder.AddAttribute(32, "type", "button");
                    // Prevents the browser's default keypress action on the button.
                    contentBuilder.AddEventPreventDefaultAttribute(33, "onkeypress", true);
                    contentBuilder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(35, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                tooltipBuilder.CloseComponent();
            }));
            // toolTipG is assigned only once the tooltip has been rendered, which is why every use
            // of it checks for null first.
            builder.AddComponentReferenceCapture(36, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            // Child content is rendered next to the tooltip, not inside it.
            builder.AddContent(37, ChildContent);

            // The style block is split around zind so the parameter value can be placed in each
            // z-index declaration. It also hides overflow on html, body and #container while the
            // component is rendered.
            builder.OpenElement(38, "style");
            builder.AddMarkupContent(39, @"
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

    .greyOutmaterialslist {
        z-index: ");
            builder.AddContent(40, zind);
            builder.AddMarkupContent(41, @" !important;
        background-color: #42424273 !important;
        height: 110% !important;
        position: fixed;
        width: 110% !important;
        top: 0px;
        left: 0px;
    }

    .e-tooltip-css-guide-materialslist {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ");
            builder.AddContent(42, zind);
            builder.AddMarkupContent(43, @" !important;
        border-radius: 10px;
        visibility: visible;
        /* overflow:hidden;*/
    }

    .e-tooltip-css-guide-materialslist-inv {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ");
            builder.AddContent(44, zind);
            builder.AddMarkupContent(45, @" !important;
        border-radius: 10px;
        visibility:hidden;
        /* overflow:hidden;*/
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




");
            builder.CloseElement();
        }

        #region Dispose
        /// <summary>
        /// Removes checkVisX from every guide in gm.guides before clearing the list. In the reverse
        /// order the loop would find nothing to unsubscribe, and the handlers would stay attached
        /// to guide objects still held elsewhere. The Clear empties the list held by the injected
        /// service itself.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach(var gmGuide in this.gm.guides)
            {
                if (gmGuide != null)
                {
                    gmGuide.PropertyChanged -= checkVisX;
                }
            }
            if(gm != null && gm.guides != null)
            {
                gm.guides.Clear();
            }
            // The captured tooltip is disposed here along with the rest.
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
        /// Performs the same steps as DisposeAsync. Running both is harmless for the subscriptions
        /// and the list: removing a handler that is not attached does nothing, and clearing an
        /// empty list is a no-op.
        /// </summary>
        public async void Dispose()
        {
            foreach (var gmGuide in this.gm.guides)
            {
                if (gmGuide != null)
                {
                    gmGuide.PropertyChanged -= checkVisX;
                }
            }
            if (gm != null && gm.guides != null )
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
