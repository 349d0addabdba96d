/*
 * A Blazor component that shows a one-time guide message in a Syncfusion tooltip attached to the
 * element matched by targetID, with an optional grey overlay behind it. On its first render it
 * fetches a company id over HTTP and asks the injected gm service for the next guide popup for id.
 * It adds that guide to the shared gm.guides list and, if the guide is not yet completed,
 * subscribes checkVisX to the guide's PropertyChanged. Visibility comes from the visibles flag:
 * checkVisXInit and checkVisX set it from the guide's show field, dismissTT and updateCompleted
 * clear it after marking the guide completed, and the trigger methods let a parent toggle it.
 * Disposal unhooks checkVisX from each non-null guide in gm.guides and then empties that list.
 */
using Syncfusion.Blazor.Popups;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using Syncfusion.Blazor.Buttons;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using System.ComponentModel;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;



namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The route makes the component reachable at this path as a page, and it can also be placed as
    /// a child component with parameters.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationBasicMaterialsEdit : ComponentBase, IAsyncDisposable,IDisposable
    {
        [CascadingParameter(Name = "MenuState")] protected bool menuState { get; set; }
        private DotNetObjectReference<GuideNotificationBasicMaterialsEdit> ObjectReference;

        bool shouldRender;
        [Inject] public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Passed to SfTooltip as Target, so it must be a selector for the element the guide bubble
        /// attaches to.
        /// </summary>
        [Parameter] public string targetID { get; set; }
        [Parameter] public Position position { get; set; }
        [Parameter] public Action<string> guideOpened { get; set; }
        public ScreenSizeJSInterop JSscreen { get; set; }
        [Parameter] public bool hiZ { get; set; } = false;
        /// <summary>
        /// Key used to find this component's guide in gm.guides and gm.guidesLocal and to request
        /// it from gm; lookups take the first entry with a matching id.
        /// </summary>
        [Parameter] public string id { get; set; }
        public string idPassPrev { get; set; }
        public bool menuStatePrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        public bool isOpen = false;
        public string warningText;
        private SfToast ToastObjHE;
        public bool? styleCol;
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Drives both the overlay div and the tooltip CssClass in BuildRenderTree; the tooltip
        /// itself stays mounted when this is false and is only hidden by CSS.
        /// </summary>
        [Parameter] public bool visibles { get; set; } = false;
        [Parameter] public bool absol { get; set; } = false;
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private GuideMethodsMatEdit gm { get; set; }
        public bool overrideren { get; set; } = false;
        [Parameter] public bool isTopTooltip { get; set; } = false;
        [Parameter] public double? closeDelayShut { get; set; }
        public bool CanRender { get; set; }
        private int ddParentID { get; set; } = 0;
        /// <summary>
        /// Inserted raw into the inline style block as the z-index of both tooltip classes and the
        /// overlay, so it must be a valid CSS z-index value.
        /// </summary>
        [Parameter] public string zind { get; set; } = "1222";
        private SfTooltip toolTipG;
        /// <summary>
        /// Text shown in the bubble's heading; replaced by guide.guideMessage whenever a guide is
        /// loaded.
        /// </summary>
        [Parameter] public string dataPass { get; set; } = "";
        [Parameter] public string conelement { get; set; } = "body";
        [Parameter] public bool top { get; set; } = true;
        /// <summary>
        /// When true and visibles is set, the overlay div gets the greyOutmaterialsedit class;
        /// otherwise it renders with an empty class.
        /// </summary>
        [Parameter] public bool greyedOut { get; set; } = true;

        /// <summary>
        /// Holds the raw response body of /GetAllCompanyCatId; it stays null if that request
        /// throws, because OnAfterRenderAsync returns before setting it.
        /// </summary>
        public string companyID;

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
        /// Builds a new ScreenSizeJSInterop on each open and passes it the event args; because the
        /// method is async void, the catch keeps JS interop errors from escaping.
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





        protected override async Task OnInitializedAsync()
        {



        }

        /// <summary>
        /// Sets the flag and re-renders without calling OpenAsync, so the tooltip appears through
        /// the CssClass switch to the visible class; it always returns true.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {

            visibles = true;
               
            StateHasChanged();
            return true;

        }

        /// <summary>
        /// Hides through the invisible CssClass and removes the overlay; it does not mark the guide
        /// completed, so a later show can bring it back.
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
        /// The lookup runs on the first render only, and it runs after rendering so that toolTipG
        /// has already been captured when checkVisXInit calls OpenAsync.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {


            if (firstRender)
            {
                // Sets the token on httpService before the company request.
                await httpService.setToken();
                // A default CancellationToken never cancels, so the request runs until the
                // HttpClient's own timeout.
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                options.MaxDepth = 128;
                // The response body is taken as-is as the company id. A non-success status makes
                // GetStringAsync throw, and the catch then skips the guide lookup for this
                // render.
                try
                {
                    companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                }
                catch (Exception)
                {
                    return;
                }


                // Returns either a guide or null; null skips the Add, and the lookup below may
                // still find an entry that is already in gm.guides.
                var next = await gm.getNextGuidePopup(id, companyID.ToString());

                if (next != null)
                {
                    // Appended without checking for an existing entry with the same id;
                    // FirstOrDefault below then returns whichever matching entry was added first.
                    gm.guides.Add(next);
                   
                }
                try
                {
                    var guideShow = gm.guides.FirstOrDefault(x => x.id == id);

                    if (guideShow != null)
                    {

                        // hasCompleted is compared as the string "0"; only incomplete guides get
                        // the change handler, so a completed guide does not react to later
                        // property changes.
                        if (guideShow.hasCompleted == "0")
                        {


                            guideShow.PropertyChanged += checkVisX;

                        }

                        // Runs whatever the completion state is, so a completed guide whose show
                        // is true still opens once.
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
        /// Reads the cached guide from gm.guides instead of fetching it again; if no entry matches,
        /// guide.guideMessage throws a NullReferenceException and the catch leaves the component
        /// unchanged.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == id);


                dataPass = guide.guideMessage;
                if (!guide.show)
                {
                    // The hidden branch does not re-render; the new value takes effect on the next
                    // render.
                    visibles = false;


                }
                if (guide.show)
                {
                    visibles = true;
                    // toolTipG is null until the reference capture in BuildRenderTree has run;
                    // OpenAsync is needed because the tooltip otherwise opens only on a click.
                    if (toolTipG != null)
                    {

                        await toolTipG.OpenAsync();

                    }


                    // InvokeAsync brings the re-render back onto the renderer's context, because
                    // the code after an await may resume elsewhere.
                    await InvokeAsync(StateHasChanged);
                }


                // Every failure is
                // swallowed, because exceptions from an async void method would otherwise go to
                // the synchronization context.
            }
            catch (Exception)
            {


            }

        }

        /// <summary>
        /// Runs on any property change of the subscribed guide, whatever the property, and fetches
        /// the next guide from gm again rather than reading the sender; a null result leaves
        /// dataPass and visibles as they were.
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
                // Unlike checkVisXInit, the hidden case re-renders at once, so the overlay and
                // bubble disappear as soon as the fetched guide reports show as false.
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
        /// Calls waitflagGuidePopups with "0" and closes the tooltip; it returns true on success
        /// and false on an exception or an empty companyID. A null companyID passes the check,
        /// throws on ToString inside the try, and so also returns false.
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

                    // isOpen is cleared here in the shown code and is not set elsewhere in this
                    // class.
                    isOpen = false;
                    return true;
                }
                catch (Exception ex) { return false; }
            }
            else return false;
        }


        /// <summary>
        /// Wired to the bubble's OK button. When the guide is showing, it marks the local entry
        /// completed and saves that through updateGuidePopups; whether that succeeds or not, the
        /// bubble is then hidden.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles)
                {
                    try
                    {
                        // The local entry is changed before the server call, so it reads as
                        // completed even if the update throws; a missing entry throws
                        // NullReferenceException here, the inner catch takes it, and the server is
                        // not called.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";

                        // The guide is found in guidesLocal a second time to get its tableName;
                        // "1" marks it completed and companyID identifies the company.
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);



                    }
                    catch (Exception) { }

                }

                // Hides even when the guide was not showing or the update failed, so the OK button
                // always closes the bubble.
                visibles = false;
                StateHasChanged();
            }
            catch (Exception e)
            {

            }

          }

        /// <summary>
        /// Same completion path as dismissTT, but awaitable and with an optional wait in
        /// milliseconds first; for example, delay 3000 waits three seconds and then marks and saves
        /// the guide. The visibles check happens before the wait, so a guide hidden during the wait
        /// is still marked.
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
                            // The nullable int is cast only after the null check, so no delay
                            // means the update runs at once.
                            await Task.Delay((int)delay);
                        }
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";

                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);



                    }
                    catch (Exception) { }

                }

                visibles = false;
                StateHasChanged();
            }
            catch (Exception e)
            {

            }         

         }
        /// <summary>
        /// Releases the DotNetObjectReference when one is held, the same step that ends both
        /// dispose methods.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            

        }

        /// <summary>
        /// Sequence numbers are fixed literals tied to each source position, which Blazor's diff
        /// needs to match frames between renders; the overlay frames, 0 and 1, are emitted only
        /// while visibles is true.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (visibles)
            {
                // The greyOutmaterialsedit rules make this a fixed 110% by 110% layer at the top
                // left, stacked at the zind z-index.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", greyedOut ? "greyOutmaterialsedit" : "");
                builder.CloseElement();
            }

            builder.OpenComponent<SfTooltip>(2);
            builder.AddAttribute(3, "Container", conelement);
            builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(5, "Animation", Animation);
            builder.AddAttribute(6, "Position", position);
            builder.AddAttribute(7, "WindowCollision", true);
            builder.AddAttribute(8, "Target", targetID);
            builder.AddAttribute(9, "Height", "128px");
            builder.AddAttribute(10, "Width", "250px");
            // The -inv class sets visibility:hidden, so hiding keeps the SfTooltip instance and
            // its captured reference alive instead of unmounting it.
            builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guide-materialsedit" : "e-tooltip-css-guide-materialsedit-inv");
            builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // Sticky together with click-to-open means the bubble stays until it is closed through
            // code or the OK button.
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
                    contentBuilder.AddContent(28, dataPass);
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(29, "div");
                    contentBuilder.AddAttribute(30, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(31);
                    contentBuilder.AddAttribute(32, "type", "button");
                    // Stops the browser's default keypress action on the button.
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
            // Stores the rendered SfTooltip so checkVisXInit, checkVisX and updateWaitFlag can
            // open or close it, and so disposal can release it.
            builder.AddComponentReferenceCapture(36, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            // Wrapped content renders after the tooltip as a sibling, not inside the bubble.
            builder.AddContent(37, ChildContent);

            // The style element is emitted on every render, so changing zind restyles the tooltip
            // and overlay classes on the next render.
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




    .e-tooltip-css-guide-materialsedit {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ");
            builder.AddContent(40, zind);
            builder.AddMarkupContent(41, @" !important;
        border-radius: 10px;
        visibility: visible;
        /* overflow:hidden;*/
    }

    .e-tooltip-css-guide-materialsedit-inv {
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

    .greyOutmaterialsedit {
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
        /// Removes checkVisX from each non-null guide before clearing, so cleared guides keep no
        /// reference to this component; the list emptied is the one held by the injected gm
        /// service, not a copy.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            foreach (var x in gm.guides)
            {
                if (x != null)
                {
                    x.PropertyChanged -= checkVisX;
                }
            }

            if (gm != null && gm.guides != null)
            {
                // Clearing removes every entry, including ones that other users of the same gm
                // service may have added.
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


        [Parameter] public RenderFragment? ChildContent { get; set; }
        /// <summary>
        /// Both open and close fade over 150 ms with no delay before they start.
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
                Duration = 150,
                Effect = Effect.FadeOut
            }
        };

        public SfButton OkBtn = new SfButton
        {
            Content = "Save",
            IsPrimary = true
        };

        public bool Checked { get; set; } = true;

        public string zStyle = "e-tooltip-css-guide";
        /// <summary>
        /// Repeats the DisposeAsync steps so either disposal interface unhooks the handlers;
        /// unsubscribing a handler that is not attached does nothing, and clearing an empty list
        /// changes nothing.
        /// </summary>
        public async void Dispose()
        {
            foreach (var x in gm.guides)
            {
                if (x != null)
                {
                    x.PropertyChanged -= checkVisX;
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
