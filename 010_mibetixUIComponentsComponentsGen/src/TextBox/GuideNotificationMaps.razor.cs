/*
 * Renders a guide tooltip attached to the element named by targetID, with an optional grey overlay
 * behind it, an "OK, got it" button, and a style block whose z-index values come from zind. After
 * the first render it sets a token on httpService, reads a company ID string from
 * /GetAllCompanyCatId, and asks gm.getNextGuidePopup for the guide matching id. It adds that guide
 * to gm.guides and shows or hides the tooltip from the guide's show flag. When hasCompleted is
 * "0", a PropertyChanged handler fetches the guide again on each change and reapplies it.
 * Dismissing sets the guidesLocal entry's hasCompleted to "1", sends it through
 * gm.updateGuidePopups, and hides the tooltip. Disposal detaches the handler from every entry in
 * gm.guides and clears that list.
 */
using System.ComponentModel;
using System.Net.Http.Json;
using System.Text.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;


namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    /// <summary>
    /// The route makes this reachable as a page at /GenericControls/TextBox, and its parameters let
    /// a parent place it as a child component.
    /// </summary>
    [Route("/GenericControls/TextBox")]
    public class GuideNotificationMaps : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Disposed by DisposeOld, Dispose and DisposeAsync whenever it is not null.
        /// </summary>
        private DotNetObjectReference<GuideNotificationMaps> ObjectReference;
        /// <summary>
        /// When visibles is true, the overlay div gets the greyOutguidemaps class: a fixed layer at
        /// 110% width and height, at z-index zind. When this is false the div still renders, but
        /// with an empty class.
        /// </summary>
        [Parameter] public bool greyedOut { get; set; } = true;
        /// <summary>
        /// Inserted as raw text into the style block three times: as the z-index of the visible
        /// tooltip class, the hidden tooltip class and the overlay. It must therefore be a valid
        /// CSS z-index such as the default 1222.
        /// </summary>
        [Parameter] public string zind { get; set; } = "1222";
        /// <summary>
        /// Text shown in the tooltip heading. It is overwritten with the guide's guideMessage
        /// whenever checkVisXInit or checkVisX applies a guide.
        /// </summary>
        [Parameter] public string dataPass { get; set; } = "";
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// Passed to SfTooltip as its Container selector, defaulting to body.
        /// </summary>
        [Parameter] public string conelement { get; set; } = "body";
        [Parameter] public bool top { get; set; } = true;
        /// <summary>
        /// Set to true at the end of the first OnAfterRenderAsync pass.
        /// </summary>
        private bool shouldRender;
        [CascadingParameter(Name = "MenuState")] protected bool menuState { get; set; }
        public bool isOpen = false;
        public string warningText;

        private SfToast ToastObjHE;
        private Syncfusion.Blazor.Popups.SfTooltip toolTipG;
        public bool? styleCol = null;
        /// <summary>
        /// Filled once from the /GetAllCompanyCatId response body after the first render. It stays
        /// null until that request returns.
        /// </summary>
        public string companyID;

        /// <summary>
        /// Called from OnOpen with targetID after every '#' is stripped. A target of "#mapPanel" is
        /// reported as "mapPanel".
        /// </summary>
        [Parameter]
        public Action<string> guideOpened { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Selector of the element the tooltip attaches to, passed as the SfTooltip Target.
        /// </summary>
        [Parameter] public string targetID { get; set; }
        [Parameter] public Position position { get; set; }
        public ScreenSizeJSInterop JSscreen { get; set; }

        [Parameter]
        public bool hiZ { get; set; }

        /// <summary>
        /// Key matched against the id of entries in gm.guides and gm.guidesLocal, and passed to
        /// each gm call.
        /// </summary>
        [Parameter]
        public string id { get; set; }

        public string idPassPrev { get; set; }
        public bool menuStatePrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Drives what BuildRenderTree emits. When true, the overlay div renders and the tooltip
        /// uses its visible CSS class; when false, the tooltip uses the class with visibility
        /// hidden. Methods here set it directly, so a parent re-render that supplies a value
        /// replaces it.
        /// </summary>
        [Parameter]
        public bool visibles { get; set; }
        [Parameter] public bool absol { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Its guides list is searched, appended to and cleared by this component, and its
        /// guidesLocal list is updated on dismissal.
        /// </summary>
        [Inject] private GuideMethodsMaps gm { get; set; }

        /// <summary>
        /// Fades in and out over 150 ms with no delay; passed to SfTooltip on each render.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel
        {
            Open = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Effect.FadeIn },
            Close = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Effect.FadeOut }
        };
        public SfButton OkBtn = new() { Content = "Save", IsPrimary = true };
        public bool Checked { get; set; } = true;
        public bool overrideren { get; set; } = false;
        [Parameter] public bool isTopTooltip { get; set; }
        [Parameter] public double? closeDelayShut { get; set; }

        public string zStyle = "e-tooltip-css-guide";
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }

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
        /// Raised by the tooltip as it opens. The parent is told only when both guideOpened and
        /// targetID are set.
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
        /// Sets visibles and re-renders, so the overlay appears and the tooltip switches to its
        /// visible class. It always returns true and does not call OpenAsync on toolTipG.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Hides through visibles alone. Unlike updateWaitFlag, it does not call CloseAsync on
        /// toolTipG. It always returns true.
        /// </summary>
        public async Task<bool> triggerClose()
        {
            visibles = false;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Same effect as triggerReOpen.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Loading happens after the first render. By then the reference capture in BuildRenderTree
        /// has set toolTipG, so checkVisXInit can open it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Awaited before the company ID request, so that request starts only after
                // setToken completes.
                await httpService.setToken();

                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,

                };
                // A default CancellationToken can never be cancelled, so the request runs until
                // HttpClient completes or times out.
                CancellationToken cts = new CancellationToken();
                // The whole response body becomes the company ID string. A failure status throws
                // from GetStringAsync; outside any try, that ends this method before any guide is
                // loaded.
                companyID = await _httpClient.GetStringAsync($"/GetAllCompanyCatId", cts);



                // Fetches the guide for this id and company. A null result is skipped rather than
                // added to gm.guides.
                guideMessageData? guideX = await gm.getNextGuidePopup(id, companyID.ToString());
                if (guideX != null)
                {
                    gm.guides.Add(guideX);

                }

                try
                {

                    // Looks the guide up again in gm.guides by id. This finds an entry already in
                    // the list even when getNextGuidePopup returned null. With duplicate ids, the
                    // first match wins.
                    guideMessageData? guideZ = gm.guides.FirstOrDefault(x => x.id == id);
                    if (guideZ != null)
                    {
                        // Only a guide whose hasCompleted is "0" gets the checkVisX subscription.
                        // Other guides are still shown or hidden once by checkVisXInit.
                        if (guideZ.hasCompleted == "0")
                            guideZ.PropertyChanged += checkVisX;

                        checkVisXInit();

                    }



                }
                catch (Exception x)
                { }




                shouldRender = true;

            }

        }


        /// <summary>
        /// Applies the guide cached in gm.guides without a network call: it copies the message into
        /// dataPass and sets visibles from show. When show is false, no re-render is requested
        /// here. When show is true, it opens the captured tooltip if present and re-renders through
        /// InvokeAsync. If no guide matches id, reading guideMessage throws, the catch absorbs it,
        /// and dataPass and visibles keep their values.
        /// </summary>
        private async void checkVisXInit()
        {

            try
            {
                guideMessageData? guide = gm.guides.FirstOrDefault(x => x.id == id);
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

                    await InvokeAsync(StateHasChanged);
                }

            }
            catch (Exception x)
            { }
        }

        /// <summary>
        /// Runs on any property change of the subscribed guide, whichever property changed. It
        /// fetches through getNextGuidePopup instead of reading the cached entry, and a null result
        /// leaves the state as is. Unlike checkVisXInit, both branches re-render. InvokeAsync runs
        /// StateHasChanged on the component's synchronization context, whatever thread raised the
        /// event.
        /// </summary>
        private async void checkVisX(object? sender, PropertyChangedEventArgs e)
        {

            guideMessageData guide = await gm.getNextGuidePopup(id, companyID.ToString());
            if (guide == null)
                return;

            dataPass = guide.guideMessage;
            if (guide.show == false)
            {
                visibles = false;
                await InvokeAsync(StateHasChanged);

            }


            if (guide.show == true)
            {
                visibles = true;
                if (toolTipG != null)
                    await toolTipG.OpenAsync();
                await InvokeAsync(StateHasChanged);
            }


        }
        /// <summary>
        /// Calls gm.waitflagGuidePopups with "0" for this guide, then closes the tooltip and clears
        /// isOpen; visibles is left as it was. It returns false when companyID is the empty string
        /// or the call throws. A null companyID passes the empty-string check, throws at ToString
        /// inside the try, and also yields false.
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
                catch (Exception x)
                {

                    return false;
                }
            }
            else

                return false;

        }

        /// <summary>
        /// Click handler for the "OK, got it" button. Only while the tooltip is visible does it set
        /// the guidesLocal entry's hasCompleted to "1" and send that, with the entry's tableName,
        /// to gm.updateGuidePopups. If no guidesLocal entry matches id, the property access throws
        /// and is caught.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles == true)
                {
                    try
                    {
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                    }
                    catch (Exception x) { }



                }


                // Runs even when the update threw, so a failed save still hides the guide and
                // re-renders.
                visibles = false;
                StateHasChanged();


            }
            catch (Exception x)
            { }



        }

        /// <summary>
        /// The same steps as dismissTT, but awaitable, with an optional wait in milliseconds first.
        /// For example, updateCompleted(2000) waits two seconds before marking the guide. visibles
        /// is checked before the wait, so the guide is still marked even if something hides it
        /// during the delay.
        /// </summary>
        public async Task updateCompleted(int? delay = null)
        {
            try
            {
                if (visibles == true)
                {
                    try
                    {
                        if (delay != null)
                        {
                            await Task.Delay(delay.Value);
                        }

                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                    }
                    catch (Exception x) { }



                }


                visibles = false;
                StateHasChanged();


            }
            catch (Exception x)
            { }



        }


        /// <summary>
        /// Releases only the object reference; the checkVisX subscriptions and gm.guides are left
        /// as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match nodes across renders. The
        /// overlay div appears only while visibles is true. The tooltip, ChildContent and the style
        /// block render every time.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (visibles)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", greyedOut ? "greyOutguidemaps" : "");
                builder.CloseElement();
            }

            builder.OpenComponent<SfTooltip>(2);
            builder.AddAttribute(3, "Container", conelement);
            builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
            builder.AddAttribute(5, "Animation", Animation);
            builder.AddAttribute(6, "Position", position);
            builder.AddAttribute(7, "WindowCollision", true);
            // Target is the targetID selector; with OpensOn Click below, a click on that element
            // opens the tooltip.
            builder.AddAttribute(8, "Target", targetID);
            builder.AddAttribute(9, "Height", "108px");
            builder.AddAttribute(10, "Width", "250px");
            // The two classes differ in visibility, hidden or visible, so when visibles is false
            // an opened tooltip stays placed but cannot be seen.
            builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guidemaps" : "e-tooltip-css-guidemaps-inv");
            builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
            // IsSticky keeps an opened tooltip up until it is closed, rather than hiding it when
            // the pointer leaves.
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
                    // Shows the current dataPass, which is the guide message once a guide has been
                    // applied.
                    contentBuilder.AddContent(28, dataPass);
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(29, "div");
                    contentBuilder.AddAttribute(30, "class", "row mt-2 info");
                    contentBuilder.OpenComponent<SfButton>(31);
                    contentBuilder.AddAttribute(32, "type", "button");
                    contentBuilder.AddEventPreventDefaultAttribute(33, "onkeypress", true);
                    // Wires the button to dismissTT, which marks the guide completed and hides the
                    // tooltip.
                    contentBuilder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                    contentBuilder.AddAttribute(35, "Content", "OK, got it");
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                tooltipBuilder.CloseComponent();
            }));
            // Stores the rendered SfTooltip in toolTipG. The open and close calls elsewhere check
            // it for null because it is unset until the first render finishes.
            builder.AddComponentReferenceCapture(36, value => toolTipG = (SfTooltip)value);
            builder.CloseComponent();

            // Child content renders after the tooltip and outside it, so the tooltip does not wrap
            // the page content.
            builder.AddContent(37, ChildContent);

            // Emitted on every render with zind spliced into three rules. Its first rule hides
            // overflow on html and body while this component is on the page.
            builder.OpenElement(38, "style");
            builder.AddMarkupContent(39, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guidemaps {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(40, zind);
            builder.AddMarkupContent(41, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guidemaps-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
            builder.AddContent(42, zind);
            builder.AddMarkupContent(43, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n   \n    .greyOutguidemaps {\n        z-index: ");
            builder.AddContent(44, zind);
            builder.AddMarkupContent(45, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n\n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Morgan's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Morgan's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
            builder.CloseElement();
        }



        /// <summary>
        /// Detaches checkVisX from every guide in gm.guides, then clears that list. Clearing
        /// empties it for any other holder of the same gm instance. It then disposes the tooltip
        /// and the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            // Unsubscribing has to happen before Clear. Once the list is emptied, guides held
            // elsewhere could not be reached to remove the handler, and they would keep calling
            // checkVisX on this component.
            foreach (guideMessageData x in gm.guides)
            {
                if (x != null)
                    x.PropertyChanged -= checkVisX;
            }
            if (gm != null && gm.guides != null)
                gm.guides.Clear();

            if (toolTipG != null)
                toolTipG.Dispose();


            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        /// <summary>
        /// Repeats the DisposeAsync steps synchronously, for callers that dispose through
        /// IDisposable.
        /// </summary>
        public async void Dispose()
        {

            foreach (guideMessageData x in gm.guides)
            {
                if (x != null)
                    x.PropertyChanged -= checkVisX;
            }
            if (gm != null && gm.guides != null)
                gm.guides.Clear();

            if (toolTipG != null)
                toolTipG.Dispose();


            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
    }
}
