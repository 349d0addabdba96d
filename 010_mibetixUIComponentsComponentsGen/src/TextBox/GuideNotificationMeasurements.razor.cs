/*
 * Shows one step of an onboarding guide as a click-opened Syncfusion tooltip, anchored to the
 * element chosen by targetID, with an optional full-screen grey overlay behind it. After the first
 * render it fetches a company id over HTTP, asks gm for the next guide popup for this id and finds
 * the matching entry in gm.guides. If that entry is not completed, it subscribes to the entry's
 * PropertyChanged so that later changes refetch and re-show the step. The visibles flag drives
 * both the overlay and the tooltip's visible or hidden CSS class. dismissTT and updateCompleted
 * mark the step done in gm.guidesLocal and through gm before hiding, updateWaitFlag closes the
 * tooltip with a wait flag instead, and both dispose paths unhook the handlers and clear
 * gm.guides.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System.Text.Json;
using System.Timers;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// Routable as a page as well as usable as a child component; when navigated to directly, no
    /// parent supplies id or targetID, so both stay null.
    /// </summary>
    [Route("/GenericControls/TextBox")]


    public class GuideNotificationMeasurements : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Released by DisposeOld and by both dispose methods, each of which checks for null first,
        /// so they do nothing when no reference exists.
        /// </summary>
        private DotNetObjectReference<GuideNotificationMeasurements>? ObjectReference;
        private bool shouldRender;



        #region Fields

        #endregion

        #region Public

        #endregion

        #region Public Variables


        #region BOOL FIELDS

        /// <summary>
        /// Cleared by updateWaitFlag after it closes the tooltip.
        /// </summary>
        public bool isOpen = false;

        #endregion



        #region STRING FIELDS


        public string warningText;


        #endregion


        #region TOOLTIP FIELD

        private SfToast? ToastObjHE;

        public bool? styleCol = null!;

        #endregion





        /// <summary>
        /// Filled by the component reference capture in BuildRenderTree once the tooltip has
        /// rendered and null before then, which is why every OpenAsync and CloseAsync call checks
        /// it first.
        /// </summary>
        SfTooltip? toolTipG;

        /// <summary>
        /// Raw response body of /GetAllCompanyCatId, passed to every gm call. It is null until the
        /// first-render fetch completes; updateWaitFlag then passes its empty-string check, throws
        /// on ToString inside its try, and returns false.
        /// </summary>
        public string companyID;

        #endregion

        #region Cascading Parameters

        #region BOOL FIELDS

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; } = false!;
        #endregion

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        #region STRING FIELDS

        /// <summary>
        /// Selector of the element the tooltip attaches to. OnOpen strips every '#' before
        /// reporting it, so "#saveBtn" is reported as "saveBtn".
        /// </summary>
        [Parameter]
        public string targetID { get; set; } = null;


        #endregion
        #endregion


        #region Parameters
        [Parameter]
        public Position position { get; set; }

        public ScreenSizeJSInterop JSscreen { get; set; }


        [Parameter]
        public bool hiZ { get; set; }


        /// <summary>
        /// Callback told which target opened. It is skipped when either the callback or targetID is
        /// null.
        /// </summary>
        [Parameter]
        public Action<string> guideOpened { get; set; }



        /// <summary>
        /// Key matched against guideMessageData.id in gm.guides and gm.guidesLocal, and sent with
        /// each gm call.
        /// </summary>
        [Parameter]
        public string id { get; set; }
        public string idPassPrev { get; set; }

        public bool menuStatePrev { get; set; } = false;



        private int? CustomCustDropValuePrev { get; set; } = null!;

        private int ddParentID { get; set; }

        #region DEPENDANCIES

        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// Main switch for the step. True renders the overlay and the visible tooltip class. It
        /// also guards completion: dismissTT and updateCompleted record completion only while it is
        /// true.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; } = false;

        [Parameter]
        public bool absol { get; set; } = false;


        [Inject]
        private HttpClient _httpClient { get; set; }


        [Inject]
        private GuideMethodsMeasurements gm { get; set; }


        #endregion


        public bool overrideren { get; set; } = false;






        #region REM PARAMETERS

        /// <summary>
        /// When false, an empty-class div is still rendered while the step is visible, so there is
        /// no dimming.
        /// </summary>
        [Parameter]
        public bool greyedOut { get; set; } = true;


        /// <summary>
        /// Spliced as raw text into three CSS z-index rules in BuildRenderTree, so it must be a
        /// plain CSS integer such as the default "1222".
        /// </summary>
        [Parameter]
        public string zind { get; set; } = "1222";



        /// <summary>
        /// Overwritten with the guide's message by checkVisXInit and checkVisX, and rendered as
        /// encoded text inside the tooltip's h5.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } = "";


        #endregion

        #region DIMENSIONS

        /// <summary>
        /// Passed to the tooltip as its Container selector.
        /// </summary>
        [Parameter]
        public string conelement { get; set; } = "body";



        [Parameter]
        public bool isTopTooltip { get; set; }
        #endregion

        #region Animation
        /// <summary>
        /// 150 ms fade in and fade out with no delay, handed to the tooltip on every render.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel()
        {
            Open = new TooltipAnimationSettings
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeIn,
            },
            Close = new TooltipAnimationSettings
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeOut
            }
        };


        public SfButton OkBtn = new SfButton()
        { Content = "Save", IsPrimary = true };

        [Parameter]
        public bool top { get; set; } = true;


        #endregion

        #region BOOL FIELDS

        public bool Checked { get; set; } = true;

        #endregion

        #region DELAY CLOSE

        [Parameter]
        public double? closeDelayShut { get; set; } = null!;


        #endregion


        #region HICONTRAST STYLING FIELDS

        public string zStyle = "e-tooltip-css-guide";




        #endregion


        #endregion

        #region CASCADING

        #endregion

        public bool CanRender { get; set; } = false!;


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
        /// Runs as the tooltip begins to open and reports the bare target id to the parent.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null)
            {
                if (targetID != null)
                {
                    // Replace removes every '#', not only a leading one.
                    guideOpened(targetID.Replace("#", ""));
                }
            }
        }



        protected override async Task OnInitializedAsync()
        {


        }



        /// <summary>
        /// Like triggerOpen, this only sets visibles and re-renders; it does not call
        /// toolTipG.OpenAsync itself. It always returns true.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Hides the overlay and switches the tooltip to its hidden class. Nothing is recorded
        /// through gm.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();

            return true;
        }



        // -- method to trigger tooltip programatically

        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();

            return true;
        }


        /// <summary>
        /// All setup happens once, after the first render, because toolTipG is captured only by
        /// then and checkVisXInit needs it to open the tooltip.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();
                CancellationToken cancellationToken = default(CancellationToken);
                JsonSerializerOptions val = new JsonSerializerOptions();
                val.PropertyNameCaseInsensitive = false;
                val.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                val.MaxDepth = 128;
                // Uses the response body unchanged as the company id; a failed request throws
                // here, outside the try below, and nothing after it runs.
                companyID= await this._httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                // May return null, in which case nothing is appended. There is no duplicate check,
                // so if gm.guides already holds an entry with this id, the lookup below still
                // finds the older entry first.
                guideMessageData nextFlow = await gm.getNextGuidePopup(id, companyID.ToString());
                if(nextFlow != null)
                    gm.guides.Add(nextFlow);


                // Errors from the lookup, the subscription or checkVisXInit's synchronous part are
                // swallowed, so the step simply stays hidden.
                try
                {
                    // Null when no entry has this id; then no handler is attached and visibles
                    // stays false.
                    guideMessageData tt = gm.guides.FirstOrDefault(x => x.id == id);
                    if (tt != null)
                    {
                        // Subscribes only while hasCompleted is exactly "0". For "1" or any other
                        // string there is no subscription, but checkVisXInit still runs, so a
                        // completed entry whose show is true still opens once.
                        if (tt.hasCompleted == "0")
                            tt.PropertyChanged += new(checkVisX);

                        checkVisXInit();
                    }

                }
                catch(Exception e)
                {
                }

                shouldRender = true;
            }
        }

        // -- tooltip event method
        private async void checkVisXInit()
        {
            // async void: exceptions cannot reach the caller, so they are caught here. A missing
            // entry throws at guide.guideMessage and leaves the message and visibility unchanged.
            try
            {


                // Reads the same first matching entry that OnAfterRenderAsync found, not the fresh
                // getNextGuidePopup result.
                guideMessageData guide = gm.guides.FirstOrDefault(x => x.id == id);

                dataPass = guide.guideMessage;

                // When show is false, no re-render is requested, because visibles is already false
                // on first render.
                if (!guide.show)
                    visibles = false;

                if (guide.show)
                {
                    visibles = true;

                    if (toolTipG != null)
                        await toolTipG.OpenAsync();
                    // Re-renders through the dispatcher because this continues after awaits
                    // outside the normal render cycle.
                    await InvokeAsync(StateHasChanged);
                }




            }
            catch (Exception e)
            {
            }
        }
        // -- tooltip event method
        private async void checkVisX(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Ignores sender and e and always refetches through gm, so any property change on
                // the subscribed entry triggers a refresh.
                guideMessageData guide = await gm.getNextGuidePopup(id, companyID.ToString());

                // A null result leaves the current message and visibility as they are.
                if (guide == null)
                    return;

                dataPass = guide.guideMessage;

                // Unlike the init path, hiding re-renders here too, since the step may already be
                // on screen.
                if (!guide.show)
                {
                    visibles = false;
                    // The PropertyChanged event may be raised outside the renderer's dispatcher,
                    // so state changes are pushed through InvokeAsync.
                    await InvokeAsync(StateHasChanged);
                }

                if (guide.show)
                {
                    visibles = true;

                    if (toolTipG != null)
                        await toolTipG.OpenAsync();
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception)
            {
            }
        }


        // -- tooltip function
        public async Task<bool> updateWaitFlag()
        {
            // Only the empty string is rejected here; a null companyID is caught below instead.
            if (companyID != "")
            {
                try
                {
                    // Sends "0" for this id, then closes the tooltip. visibles is left as it is,
                    // so the overlay and the visible CSS class remain until something else clears
                    // it.
                    await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());

                    if (toolTipG != null)
                        await toolTipG.CloseAsync();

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




        // -- tooltip function
        public async void dismissTT(MouseEventArgs args)
        {
            // Handler of the tooltip's "OK, got it" button.
            try
            {
                // A click after the step is already hidden skips the completion update and only
                // re-renders.
                if (visibles == true)
                {
                    try
                    {
                        // Marks the entry in gm.guidesLocal, a separate list from gm.guides. If no
                        // entry has this id, the NullReferenceException is caught and the step is
                        // still hidden.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        // The entry is looked up a second time to read its tableName for the
                        // update call.
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception e)
                    {

                    }


                }
                // Hides unconditionally, whether or not the update succeeded.
                visibles = false;
                StateHasChanged();
            }
            catch (Exception e)
            {
            }
        }





        // -- tooltip function
        public async Task updateCompleted(int? delay=null)
        {




            // Same flow as dismissTT, with an optional wait in milliseconds before marking. For
            // delay 2000, visibles is checked first, then two seconds pass, then the step is
            // marked, even if it was hidden during the wait.
            try
            {
                if (visibles == true)
                {
                    try
                    {

                        if (delay != null)
                            await Task.Delay((int)delay);
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception e)
                    {

                    }

                }
                visibles = false;
                StateHasChanged();
            }
            catch (Exception e)
            {
            }
        }



        /// <summary>
        /// Disposes the .NET object reference if one exists; it leaves the handlers and gm.guides
        /// untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }


        /// <summary>
        /// The sequence numbers are fixed literals so the renderer can diff the overlay, tooltip
        /// and style block across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The overlay div exists only while the step is visible, so its fixed 110% grey cover
            // disappears as soon as visibles turns false.
            if (visibles)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", greyedOut ? "greyOutguidestart" : "");
                builder.CloseElement();
            }

            // The tooltip is always rendered so that toolTipG is captured on the first render;
            // visibility is switched through its CssClass instead.
            builder.OpenComponent<SfTooltip>(2);
            builder.AddAttribute(3, "Container", conelement);
            builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(5, "Animation", Animation);
            builder.AddAttribute(6, "Position", position);
            builder.AddAttribute(7, "WindowCollision", true);
            builder.AddAttribute(8, "Target", targetID);
            builder.AddAttribute(9, "Height", "108px");
            builder.AddAttribute(10, "Width", "250px");
            // The -inv class differs only by visibility:hidden, so a tooltip that is open stays in
            // place but is not shown.
            builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guidestart" : "e-tooltip-css-guidestart-inv");
            builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // Sticky and click-opened: it stays open until closed through toolTipG or hidden
            // through visibles, and does not close on mouse leave.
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
                    // AddContent encodes dataPass, so markup in a guide message is shown as text.
                    contentBuilder.AddContent(28, dataPass);
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(29, "div");
                    contentBuilder.AddAttribute(30, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(31);
                    contentBuilder.AddAttribute(32, "type", "button");
                    // Cancels the browser's default key-press action on the button.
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
            // Stores the rendered SfTooltip instance for the OpenAsync and CloseAsync calls
            // elsewhere.
            builder.AddComponentReferenceCapture(36, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            // The parent's own content renders after the tooltip, inside this component's output.
            builder.AddContent(37, ChildContent);

            // The style block is global to the page. It also sets overflow hidden on html and body
            // for as long as this component is rendered.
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

    .e-tooltip-css-guidestart {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ");
            // zind is inserted as text between markup pieces; the same value sets the z-index of
            // both tooltip classes and the overlay.
            builder.AddContent(40, zind);
            builder.AddMarkupContent(41, @" !important;
        border-radius: 10px;
        visibility: visible;
        /* overflow:hidden;*/
    }

    .e-tooltip-css-guidestart-inv {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ");
            builder.AddContent(42, zind);
            builder.AddMarkupContent(43, @" !important;
        border-radius: 10px;
        visibility:hidden;
        /* overflow:hidden;*/
    }
   
    .greyOutguidestart {
        z-index: ");
            builder.AddContent(44, zind);
            builder.AddMarkupContent(45, @" !important;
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

            /* CSS Triangles - see Dana's post */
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

        /* CSS Triangles - see Dana's post */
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


        /// <summary>
        /// Content supplied by the parent, rendered after the tooltip.
        /// </summary>
        [Parameter] public RenderFragment ChildContent { get; set; } = null!;

        /// <summary>
        /// Removes the handler from every entry before clearing the list. A new delegate built from
        /// the same method and instance compares equal to the subscribed one, so -= removes it.
        /// </summary>
        public async ValueTask DisposeAsync() // uses ValueTask instead of Task
        {

            foreach (guideMessageData guide in gm.guides)
            {
                if (guide != null)
                    guide.PropertyChanged -= new(checkVisX);
            }


            if (gm != null && gm.guides != null)
            {
                // Clears every entry in gm.guides, including any added by other users of the same
                // gm instance.
                gm.guides.Clear();
            }

            if (toolTipG != null)
                toolTipG.Dispose();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }



        /// <summary>
        /// Repeats DisposeAsync step for step, so either disposal path unhooks the handlers, clears
        /// gm.guides and disposes the tooltip.
        /// </summary>
        public async void Dispose()
        {

            foreach (guideMessageData guide in gm.guides)
            {
                if (guide != null)
                    guide.PropertyChanged -= new(checkVisX);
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
    }
}
