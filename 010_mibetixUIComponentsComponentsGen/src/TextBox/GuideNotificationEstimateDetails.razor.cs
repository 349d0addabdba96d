/*
 * Shows a one-step onboarding guide as a click-opened Syncfusion tooltip attached to the element
 * in targetID. It can also cover the page with an optional grey overlay and offers an "OK, got it"
 * button. On the first render it fetches the company id over HTTP, asks the injected gm helper for
 * the guide popup matching id, and adds it to gm.guides. It subscribes to that guide's
 * PropertyChanged only while its hasCompleted is "0", then applies the guide's show flag. Later
 * property changes re-query gm and open or close the tooltip. The visibles flag is the shared
 * state that BuildRenderTree reads to pick the overlay and the tooltip's visible or hidden CSS
 * class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using System.ComponentModel;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The route attribute lets the component be reached directly at this path, besides being used
    /// as a child component.
    /// </summary>
    [Route("/GenericControls/TextBox")]

    public class GuideNotificationEstimateDetails : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<GuideNotificationEstimateDetails> ObjectReference;

        private bool shouldRender;
        public bool isOpen = false;
        public string warningText;
        private Syncfusion.Blazor.Notifications.SfToast ToastObjHE;
        public bool? styleCol=null;
        private Syncfusion.Blazor.Popups.SfTooltip? toolTipG = null;
        public string companyID;

        /// <summary>
        /// This binds only to a CascadingValue whose Name is exactly "MenuState".
        /// </summary>
        [CascadingParameter(Name ="MenuState")] protected bool menuState { get; set; }


        [Inject] public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// This is the selector of the element the tooltip attaches to. OnOpen strips every '#'
        /// before reporting it, so "#btnSave" is passed to guideOpened as "btnSave".
        /// </summary>
        [Parameter] public string? targetID { get; set; } = null;
        [Parameter] public Syncfusion.Blazor.Popups.Position position { get; set; }
        /// <summary>
        /// The string is written verbatim as the z-index of the overlay class and both tooltip
        /// classes in the emitted style block. It must therefore be valid CSS for z-index.
        /// </summary>
        [Parameter] public string? zind { get; set; } = "1222";
        /// <summary>
        /// This is the text shown in the tooltip body. checkVisXInit and checkVisX replace it with
        /// the guide's guideMessage. A later parent re-render that passes dataPass again sets it
        /// back to the parent's value.
        /// </summary>
        [Parameter] public string? dataPass { get; set; } = "";
        /// <summary>
        /// When false, the overlay div is still emitted while visible, but with an empty class, so
        /// it has no styling.
        /// </summary>
        [Parameter] public bool greyedOut { get; set; } = true;
        [Parameter] public string conelement { get; set; } = "body";
        /// <summary>
        /// This is called from OnOpen with the target id without '#'. It is only called when both
        /// it and targetID are non-null.
        /// </summary>
        [Parameter] public Action<string>? guideOpened { get; set; } = null;
        public ScreenSizeJSInterop JSscreen { get; set; }
        [Parameter] public bool hiZ { get; set; }

        [Parameter] public string? id { get; set; } = null;

        public string? idPassPrev { get; set; } = null;
        public bool menuStatePrev { get; set; }

        private int? CustomCustDropValuePrev
        {
            get;
            set;
        } = null;


        [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        /// <summary>
        /// This flag drives the overlay and the tooltip's CSS class. It is a parameter but is also
        /// changed inside the component, so a parent re-render that supplies visibles overrides the
        /// internal state.
        /// </summary>
        [Parameter] public bool visibles { get; set; } = false;
        [Parameter] public bool absol { get; set; } = false;
        [Parameter] public bool top { get; set; } = true;

        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private mibetix.shared.Helpers.GuideMethodsEstimateDetails gm { get; set; }
        public bool overrideren { get; set; } = false;
        [Parameter] public bool isTopTooltip { get; set; }
        [Parameter] public double? closeDelayShut { get; set; } = null;

        /// <summary>
        /// The tooltip fades in and out over 150 ms each, with no delay before either.
        /// </summary>
        public Syncfusion.Blazor.Popups.AnimationModel Animation { get; set; } = new Syncfusion.Blazor.Popups.AnimationModel()
        {
            Open = new Syncfusion.Blazor.Popups.TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Syncfusion.Blazor.Popups.Effect.FadeIn
            },
            Close = new Syncfusion.Blazor.Popups.TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Syncfusion.Blazor.Popups.Effect.FadeOut
            }
        };

        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new()
        {
            Content = "Save",
            IsPrimary = true,
        };

        public bool Checked { get; set; } = true;
        public string zStyle = "e-tooltip-css-guide";
        public bool CanRender { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }




        int ddParentID { get; set; }


        public void OnTooltipRender(Syncfusion.Blazor.Popups.TooltipEventArgs args)
        {
        }

        private async void Opened(Syncfusion.Blazor.Popups.TooltipEventArgs args)
        {
        }

        private async void OnCollisions(Syncfusion.Blazor.Popups.TooltipEventArgs args)
        {
        }

        /// <summary>
        /// This fires when the tooltip begins to open, which is a click on the target because
        /// OpensOn is "Click".
        /// </summary>
        private async void OnOpen(Syncfusion.Blazor.Popups.TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
                guideOpened(targetID.Replace("#", ""));
        }




        protected override async Task OnInitializedAsync()
        {
        }



        /// <summary>
        /// triggerReOpen, triggerClose and triggerOpen only set visibles and request a render, and
        /// each returns true. They do not call toolTipG.OpenAsync or CloseAsync, so they change the
        /// overlay and CSS class but not the tooltip's own open state.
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

        public async Task<bool> triggerOpen(bool fromParts=false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }


        /// <summary>
        /// Guide loading waits for the first render so that the reference capture in
        /// BuildRenderTree has already set toolTipG before checkVisXInit tries to open it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // This is awaited before the HTTP calls below, so httpService's token step
                // finishes first.
                await httpService.setToken();

                // A default CancellationToken never signals, so the request runs until it
                // completes or throws.
                CancellationToken token = new CancellationToken();

                var jsonOptions = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // The raw response body becomes companyID and is passed as a string to every later
                // gm call.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", token);

                // A null result is not added. In that case the lookup below finds no entry and
                // visibility is left untouched.
                guideMessageData tem = await gm.getNextGuidePopup(id, companyID.ToString());
                if (tem != null)
                    gm.guides.Add(tem);

                try
                {
                    // Each lookup takes the first entry with this id. If several instances with
                    // the same id add entries, the subscription attaches to the earliest one. A
                    // guide whose hasCompleted is not "0" still gets its show flag applied once,
                    // but it does not react to later changes.
                    if (gm.guides.FirstOrDefault(x => x.id == id) != null)
                    {
                        if (gm.guides.FirstOrDefault(x => x.id == id).hasCompleted == "0")
                            gm.guides.FirstOrDefault(x => x.id == id).PropertyChanged += checkVisX;

                        checkVisXInit();
                    }
                }
                catch (Exception fex) { }
                // This is set once, after guide loading, whether or not the loading step threw.
                shouldRender = true;
            }

        }


        /// <summary>
        /// This reads the cached entry in gm.guides rather than querying gm again. It is async
        /// void, so callers cannot await it. If no entry exists, the resulting exception is caught
        /// and nothing changes.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == id);
                dataPass = guide.guideMessage;
                // The false branch only clears the flag and requests no render, so the hidden
                // state appears at the next render for another reason.
                if (!guide.show)
                {
                    visibles = false;
                }
                if (guide.show)
                {
                    visibles = true;
                    if (toolTipG != null)
                    {
                        // The tooltip is opened with no explicit target element.
                        await toolTipG.OpenAsync(null, null);

                    }
                    // The render request is sent through InvokeAsync because the code may resume
                    // after the await outside the renderer's context.
                    await InvokeAsync(() => StateHasChanged());
                }
            }
            catch (Exception fex) { }
        }
        /// <summary>
        /// This handles PropertyChanged on the subscribed guide and ignores which property changed.
        /// Every change causes a new getNextGuidePopup call, and the fresh result, not the changed
        /// object, decides visibility. If that call returns null, the exception is caught and the
        /// state stays as it was.
        /// </summary>
        private async void checkVisX(object? sender, System.ComponentModel.PropertyChangedEventArgs? e)
        {
            try
            {
                guideMessageData guide = await gm.getNextGuidePopup(id, companyID.ToString());
                dataPass = guide.guideMessage;
                if (!guide.show)
                {
                    visibles = false;
                    // Unlike the initial check, hiding here also closes the tooltip and requests a
                    // render.
                    if (toolTipG != null)
                    {
                        await toolTipG.CloseAsync(null);
                    }
                    await InvokeAsync(() => StateHasChanged());
                }
                if (guide.show)
                {
                    visibles = true;
                    if (toolTipG != null)
                    {
                        await toolTipG.OpenAsync(null, null);

                    }
                    await InvokeAsync(() => StateHasChanged());
                }
            }
            catch (Exception fex) { }
        }




        /// <summary>
        /// This records the guide's wait flag as "0" through gm and closes the tooltip. It returns
        /// true on success. It returns false when companyID is "" or when either call throws. It
        /// leaves visibles unchanged.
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
                        await toolTipG.CloseAsync(null);

                    }

                    isOpen = false;
                    return true;
                }
                catch (Exception ex) { return false; }
            }
            else
                return false;



        }



        /// <summary>
        /// This is bound to the tooltip's "OK, got it" button. It is async void, so the click
        /// handler does not wait for the update to finish.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                // The guide is marked completed only when it is currently shown. Clicking while
                // hidden just hides and re-renders.
                if (visibles)
                {
                    try
                    {
                        // The completion flag and tableName come from gm.guidesLocal, not
                        // gm.guides. If no local entry has this id, the exception is caught,
                        // nothing is saved, and the tooltip still hides.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                    }
                    catch (Exception fex) { }
                }

                visibles = false;
                StateHasChanged();


            }
            catch (Exception ex) { }
        }




        /// <summary>
        /// This is the awaitable form of dismissTT with an optional delay in milliseconds. For
        /// example, updateCompleted(500) waits 500 ms, then marks the guide "1", saves it, and
        /// hides.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {
            try
            {
                // visibles is checked before the delay. A guide hidden during the wait is
                // therefore still marked completed once the delay ends.
                if (visibles)
                {
                    try
                    {
                        if (delay != null)
                            await Task.Delay((int)delay);

                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                    }
                    catch (Exception fex) { }
                }
                visibles = false;
                StateHasChanged();



            }
            catch (Exception ex) { }
        }






        /// <summary>
        /// This is not part of IDisposable or IAsyncDisposable, so it runs only when something
        /// calls it explicitly.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }


        /// <summary>
        /// The sequence numbers are fixed constants so Blazor's diff can match each node across
        /// renders. The tooltip is emitted on every render, visible or not, which keeps toolTipG
        /// bound. Visibility is switched by CssClass, since the two classes differ only in
        /// visibility.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (visibles)
            {
                // The overlay is an empty div whose class gives a fixed, page-covering grey layer.
                // It is emitted only while visibles is true.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", greyedOut ? "greyOutguideestdetails" : "");
                builder.CloseElement();
            }

            builder.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(2);
            builder.AddAttribute(3, "Container", conelement);
            builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(5, "Animation", Animation);
            builder.AddAttribute(6, "Position", position);
            builder.AddAttribute(7, "WindowCollision", true);
            builder.AddAttribute(8, "Target", targetID);
            builder.AddAttribute(9, "Height", "108px");
            builder.AddAttribute(10, "Width", "250px");
            builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guideestdet" : "e-tooltip-css-guideestdet-inv");
            builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.TooltipEventArgs>(this, OnTooltipRender));
            // Sticky plus click-to-open means the tooltip opens on a click of the target and stays
            // open until it is closed in code.
            builder.AddAttribute(13, "IsSticky", true);
            builder.AddAttribute(14, "OpensOn", "Click");
            builder.AddAttribute(15, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.TooltipEventArgs>(this, Opened));
            builder.AddAttribute(16, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.TooltipEventArgs>(this, OnOpen));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<Syncfusion.Blazor.Popups.TooltipTemplates>(18);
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
                    // AddContent with a string writes the value as encoded text, so any markup in
                    // the guide message appears literally.
                    contentBuilder.AddContent(28, dataPass);
                    contentBuilder.CloseElement();
                    contentBuilder.OpenElement(29, "div");
                    contentBuilder.AddAttribute(30, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(31);
                    contentBuilder.AddAttribute(32, "type", "button");
                    // Default handling of keypress is prevented on the button.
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
            // The capture runs when the SfTooltip instance is created, so toolTipG is null until
            // after the first render.
            builder.AddComponentReferenceCapture(36, value => toolTipG = (Syncfusion.Blazor.Popups.SfTooltip)value);
            builder.CloseComponent();

            // The caller's content is rendered as a sibling after the tooltip, not inside it.
            builder.AddContent(37, ChildContent);

            // The style block is split around zind so the parameter can be spliced into three
            // z-index rules. A change to zind re-renders only those text nodes.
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

    .e-tooltip-css-guideestdet {
        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: ");
            // The value is inserted as text content of the style element and ends the z-index
            // declaration that the next markup finishes with !important.
            builder.AddContent(40, zind);
            builder.AddMarkupContent(41, @" !important;
        border-radius: 10px;
        visibility: visible;
        /* overflow:hidden;*/
    }

    .e-tooltip-css-guideestdet-inv {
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

    .greyOutguideestdetails {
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


        /// <summary>
        /// This detaches checkVisX from every guide in gm.guides and then empties the whole list,
        /// not only this component's entry. Other instances using the same gm find no entries
        /// afterwards. Removing a handler that was never attached has no effect.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            foreach (var guide in gm.guides)
            {
                if (guide != null)
                    guide.PropertyChanged -= checkVisX;
            }
            if (gm != null && gm.guides != null) gm.guides.Clear();
            // The captured tooltip is disposed here, so toolTipG must not be used after disposal.
            if (this.toolTipG != null) this.toolTipG.Dispose();

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }




        /// <summary>
        /// This does the same cleanup as DisposeAsync, synchronously. Running both is harmless for
        /// the handlers because the list is already empty on the second pass.
        /// </summary>
        public async void Dispose()
        {

            foreach(var guide in gm.guides) {
                if(guide != null)
                    guide.PropertyChanged -= checkVisX;
            }
            if (gm != null && gm.guides != null) gm.guides.Clear();
            if (this.toolTipG != null) this.toolTipG.Dispose();
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }


    }
}
