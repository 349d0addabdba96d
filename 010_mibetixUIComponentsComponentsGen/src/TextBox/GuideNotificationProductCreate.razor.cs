/*
 * Shows a guide message in a Syncfusion tooltip attached to the element selected by targetID. The
 * tooltip has an "OK, got it" button, an optional grey page overlay while it is visible, and
 * inline CSS whose z-index comes from zind. On first render it sets the HTTP token and fetches a
 * company id string. It then asks the injected guide service for this id's next popup, adds it to
 * the shared guides list and, if the guide is not completed, re-checks visibility whenever the
 * guide raises PropertyChanged. Dismissing marks the local guide entry completed and sends the
 * update. Disposal detaches the handlers and clears the shared list.
 */
using Accelist.FluentValidation.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.SplitButtons;
using System.ComponentModel;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;

/// <summary>
/// The component can be reached at this route as a page, and can also be placed inside other markup
/// with its own parameters.
/// </summary>
[Route("/GenericControls/TextBox")]
public class GuideNotificationProductCreate : ComponentBase, IAsyncDisposable, IDisposable
{
    #region MenuState

    [CascadingParameter(Name = "MenuState")]
    protected bool menuState { get; set; }

    #endregion

    #region Rest Vars

    /// <summary>
    /// Only disposed, by DisposeOld and by both dispose methods, each of which checks it for null
    /// first.
    /// </summary>
    private DotNetObjectReference<GuideNotificationProductCreate> ObjectReference;
    /// <summary>
    /// Set to true once the first-render setup in OnAfterRenderAsync has finished.
    /// </summary>
    private bool shouldRender;
    /// <summary>
    /// A z-index value spliced as text into three CSS rules in BuildRenderTree: the visible
    /// tooltip, the hidden tooltip and the overlay.
    /// </summary>
    [Parameter]
    public string zind { get; set; } = "1222";

    /// <summary>
    /// The text shown in the tooltip's h5. checkVisXInit and checkVisX overwrite it with
    /// guideMessage, so a value passed by the parent is replaced once a guide is found.
    /// </summary>
    [Parameter]
    public string dataPass { get; set; } = "";

    /// <summary>
    /// Controls only the overlay's class. When this is false, the overlay div is still rendered
    /// while visible, but with an empty class.
    /// </summary>
    [Parameter]
    public bool greyedOut { get; set; } = true;

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    public bool? styleCol;

    /// <summary>
    /// Fade in and fade out, each 150 ms with no delay, handed to the tooltip as its Animation.
    /// </summary>
    public AnimationModel Animation { get; set; } = new AnimationModel
    {
        Open = new TooltipAnimationSettings
        {
            Delay = 0,
            Duration = 150,
            Effect = Syncfusion.Blazor.Popups.Effect.FadeIn
        },
        Close = new TooltipAnimationSettings
        {
            Delay = 0,
            Duration = 150,
            Effect = Syncfusion.Blazor.Popups.Effect.FadeOut
        }
    };

    public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };

    public bool Checked { get; set; } = true;

    public string zStyle = "e-tooltip-css-guide";

    #endregion


    #region Functions

    #region Tooltip

    public bool isOpen = false;
    public string warningText;

    private SfToast ToastObjHE;

    /// <summary>
    /// Bound to the tooltip's OnRender event; it has no body, so rendering is left to the tooltip's
    /// defaults.
    /// </summary>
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
    /// Reports the opened guide to the parent by calling guideOpened with targetID stripped of
    /// every '#', for example "#saveBtn" becomes "saveBtn". Nothing is sent unless both the
    /// callback and the target are set.
    /// </summary>
    private async void OnOpen(TooltipEventArgs args)
    {
        if (guideOpened != null && targetID != null)
        {
            guideOpened.Invoke(targetID.Replace("#", ""));
        }
    }





    /// <summary>
    /// A selector passed to the tooltip as Target, so it decides which element the guide attaches
    /// to.
    /// </summary>
    [Parameter]
    public string targetID { get; set; }
    /// <summary>
    /// Drives the overlay, the tooltip's CSS class and the dismiss logic. It is a parameter but is
    /// also changed inside the component, so a later parent render that passes a value replaces the
    /// internal state.
    /// </summary>
    [Parameter]
    public bool visibles { get; set; }

    [Parameter]
    public bool absol { get; set; }


    [Parameter]
    public bool top { get; set; } = true;

    [Parameter]
    public Position position { get; set; }
    [Parameter]
    public Action<string> guideOpened { get; set; }

    #endregion

    #region AppStuff

    public ScreenSizeJSInterop JSscreen { get; set; }



    #endregion

    #region Services


    [Inject]
    private HttpClient _httpClient { get; set; }
    /// <summary>
    /// The guide service that holds the guides list (read and cleared here) and guidesLocal (where
    /// completion is recorded), and that makes the server calls.
    /// </summary>
    [Inject]
    private GuideMethodsLogProductCreate gm { get; set; }




    public bool overrideren { get; set; } = false;



    #endregion

    #endregion

    #region GuideToolTip

    [Inject]
    public IJSRuntime JsRuntime { get; set; }

    [Parameter]
    public bool hiZ { get; set; }
    /// <summary>
    /// The key used to find this component's guide in gm.guides and gm.guidesLocal, and sent with
    /// every guide request.
    /// </summary>
    [Parameter]
    public string id { get; set; }

    public string idPassPrev { get; set; }
    public bool menuStatePrev { get; set; }



    private int? CustomCustDropValuePrev { get; set; } = null;



    [Inject]
    private HttpService httpService { get; set; }




    [Parameter]
    public bool isTopTooltip { get; set; } = false;

    [Parameter]
    public double? closeDelayShut { get; set; }

    /// <summary>
    /// Left empty because all loading happens after the first render, by which time toolTipG has
    /// been captured, so checkVisXInit can call OpenAsync on it.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Awaited before any request is made in this method.
            await httpService.setToken();
            // A default token is never cancelled, so the request below runs until it completes or
            // fails.
            var cancellationToken = new CancellationToken();


            var opt = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The response body is kept as a string and passed to every later guide call. This
            // call is outside the try below, so a failure here leaves the method before any guide
            // is loaded.
            companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);

            // A null result adds nothing, and the lookup below then finds only entries that were
            // already in gm.guides.
            var res = await gm.getNextGuidePopup(id, companyID.ToString());

            if (res != null)
            {

                // Entries are appended without a duplicate check. If the list already holds an
                // entry with this id, FirstOrDefault below returns the older one, not res.
                gm.guides.Add(res);

            }

            try
            {
                var Guide = gm.guides.FirstOrDefault(x => x.id == id);

                if (Guide != null)
                {
                    // Only a guide with hasCompleted equal to "0" subscribes to changes, so a
                    // completed guide is shown at most once through checkVisXInit.
                    if (Guide.hasCompleted == "0")
                    {
                        Guide.PropertyChanged += checkVisX;
                    }

                    // The method returns void, so it is not awaited: shouldRender is set before
                    // the tooltip may have opened.
                    checkVisXInit();

                }
            }
            catch (Exception ex)
            {


            }







            shouldRender = true;

        }
    }


    public string companyID;


    /// <summary>
    /// Applies the already loaded guide to the view. If no guide with this id exists, the resulting
    /// exception is caught and nothing changes.
    /// </summary>
    private async void checkVisXInit()
    {
        try
        {
            var guide = gm.guides.FirstOrDefault(x => x.id == id);
            // The message is copied before visibles changes, so the render it triggers already
            // shows the new text.
            dataPass = guide.guideMessage;
            // The two checks are separate, so only an explicit true or false changes visibles. The
            // false branch does not request a render here, unlike checkVisX.
            if (guide.show == false)
            {
                visibles = false;
            }
            if (guide.show == true)
            {
                visibles = true;

                if (toolTipG != null)
                {
                    // The tooltip is opened before the re-render is requested, and only once the
                    // reference capture has set toolTipG.
                    await toolTipG.OpenAsync();
                }

                // InvokeAsync moves StateHasChanged onto the renderer's dispatcher, because this
                // method can run after an await outside it.
                await InvokeAsync(StateHasChanged);
            }
        }
        catch (Exception)
        {


        }
    }


    /// <summary>
    /// Handles PropertyChanged on a subscribed guide for any property. It ignores the sender and
    /// fetches the next popup from gm again, and the fetched guide is not added to gm.guides.
    /// </summary>
    private async void checkVisX(object? sender, PropertyChangedEventArgs e)
    {
        try
        {
            var guide = await gm.getNextGuidePopup(id, companyID.ToString());
            if (guide == null)
            {
                // With no next popup, the current message and visibility stay as they are.
                return;
            }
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
                {
                    await toolTipG.OpenAsync();
                }

                await InvokeAsync(StateHasChanged);
            }
        }
        catch (Exception)
        {
        }




    }

    public bool CanRender { get; set; }


    private int ddParentID { get; set; }
    /// <summary>
    /// The container selector for the tooltip's popup, "body" by default.
    /// </summary>
    [Parameter]
    public string? conelement { get; set; } = "body";

    /// <summary>
    /// Set by the reference capture in BuildRenderTree and null until the first render, hence the
    /// null checks before OpenAsync and CloseAsync.
    /// </summary>
    private SfTooltip? toolTipG;



    /// <summary>
    /// Sends wait flag "0" for this id, closes the tooltip and clears isOpen, returning true. It
    /// returns false when companyID is "" or the call throws. If companyID is still null, the check
    /// passes, ToString throws inside the try, and the result is also false.
    /// </summary>
    public async Task<bool> updateWaitFlag()
    {
        if (companyID != "")
        {
            try
            {

                await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());
                if (toolTipG != null) await toolTipG.CloseAsync();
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
    /// Handler for the "OK, got it" button. The completion update is sent only while the guide is
    /// visible. If guidesLocal has no entry for this id, the exception is caught and the update is
    /// skipped, but the guide is still hidden.
    /// </summary>
    public async void dismissTT(MouseEventArgs args)
    {
        try
        {

            if (visibles)
            {
                try
                {
                    // The local flag is set before the server call, so later reads of guidesLocal
                    // see the guide as completed even if the update fails.
                    gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                    await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                }
                catch (Exception)
                {


                }
            }
            // The guide is hidden whether or not the update succeeded.
            visibles = false;


            StateHasChanged();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Does the same as dismissTT, but the parent can call and await it. An optional delay in
    /// milliseconds applies only when visible: updateCompleted(500) waits half a second, then marks
    /// the entry completed and sends the update.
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
                        await Task.Delay((int)delay);
                    }

                    gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                    await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                }
                catch (Exception)
                {

                }
            }

            // Runs after any delay, so the guide is hidden even if something showed it again while
            // the delay was waiting.
            visibles = false;
            StateHasChanged();
        }
        catch (Exception)
        {
        }
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Sequence numbers are fixed constants, as the diffing needs. The overlay div appears only
    /// while visible, but the tooltip is always rendered, so toolTipG stays valid and visibility is
    /// switched by CSS class.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (visibles)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", greyedOut ? "greyOutguideprodcre" : "");
            builder.CloseElement();
        }

        // The tooltip is emitted before the ChildContent placeholder, and its captured reference
        // is what the open and close calls use.
        builder.OpenComponent<SfTooltip>(2);
        builder.AddAttribute(3, "Container", conelement);
        builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
        builder.AddAttribute(5, "Animation", Animation);
        builder.AddAttribute(6, "Position", position);
        builder.AddAttribute(7, "WindowCollision", true);
        builder.AddAttribute(8, "Target", targetID);
        builder.AddAttribute(9, "Height", "138px");
        builder.AddAttribute(10, "Width", "250px");
        // The "-inv" class sets visibility to hidden, which keeps the tooltip mounted but unseen
        // while visibles is false.
        builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guideprodcre" : "e-tooltip-css-guideprodcre-inv");
        builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
        builder.AddAttribute(13, "IsSticky", true);
        // IsSticky keeps the tooltip open until it is closed, and besides the click it is also
        // opened from code through OpenAsync.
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
                // Suppresses the browser's default keypress action on the button.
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
        // Stores the rendered SfTooltip instance in toolTipG after each render.
        builder.AddComponentReferenceCapture(36, value => toolTipG = (SfTooltip)value);
        builder.CloseComponent();

        builder.AddContent(37, ChildContent);

        // The style block is emitted again on each render with zind inserted three times. Its
        // rules also set overflow hidden on html and body, which applies to the whole page while
        // this component is rendered.
        builder.OpenElement(38, "style");
        builder.AddMarkupContent(39, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guideprodcre {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
        builder.AddContent(40, zind);
        builder.AddMarkupContent(41, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guideprodcre-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
        builder.AddContent(42, zind);
        builder.AddMarkupContent(43, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutguideprodcre {\n        z-index: ");
        builder.AddContent(44, zind);
        builder.AddMarkupContent(45, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Dana's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Dana's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
        builder.CloseElement();
    }

    #endregion

    #region Dispose



    /// <summary>
    /// Disposes only ObjectReference; neither dispose method calls it.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }

    /// <summary>
    /// Detaches checkVisX from every guide in gm.guides and then clears the list. The list belongs
    /// to gm, so clearing it also removes entries for any other component that uses the same gm
    /// instance.
    /// </summary>
    public async ValueTask DisposeAsync()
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

    /// <summary>
    /// Repeats the steps of DisposeAsync synchronously. Running both does no harm: removing a
    /// handler that is not attached has no effect, and clearing an empty list is a no-op.
    /// </summary>
    public void Dispose()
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

    #endregion

    /// <summary>
    /// Only sets visibles and re-renders: it neither opens the tooltip through toolTipG nor calls
    /// the server. It always returns true.
    /// </summary>
    public async Task<bool> triggerReOpen()
    {
        visibles = true;
        StateHasChanged();

        return true;
    }

    /// <summary>
    /// Hides the guide locally without recording completion, so checkVisX can show it again later.
    /// It always returns true.
    /// </summary>
    public async Task<bool> triggerClose()
    {
        visibles = false;
        StateHasChanged();

        return true;

    }

    /// <summary>
    /// Behaves the same as triggerReOpen, because fromParts is never read. StateHasChanged is
    /// called directly, so callers must already be on the renderer's dispatcher.
    /// </summary>
    public async Task<bool> triggerOpen(bool fromParts = false)
    {

        visibles = true;
        StateHasChanged();

        return true;

    }
}
