/*
 * Shows a one-time onboarding guide as a Syncfusion tooltip anchored to a target element, with an
 * optional grey overlay and a style block built at render time. On first render it fetches a
 * company id and asks the injected guide service `gm` for the popup that matches `id`. It adds
 * that popup to the shared `gm.guides` list and watches it for changes, so `visibles` and the
 * message can follow the service. The OK button or `updateCompleted` marks the matching
 * `gm.guidesLocal` entry as completed, sends that to the service and hides the guide. Disposal
 * unsubscribes from every guide in `gm.guides` and clears the list.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Syncfusion.XlsIO;
using System.IO;


using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using System.Linq;
using Microsoft.AspNetCore.Components.Forms;
using Recurly;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Lists;
using System.Runtime.ConstrainedExecution;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.Helpers;
using System.ComponentModel;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;

/// <summary>
/// Because of the route attribute, the component can be reached as a page as well as used inside
/// other markup.
/// </summary>
[Route("/GenericControls/TextBox")]
public class GuideNotificationBasicInvMaterialsEdit : ComponentBase, IDisposable, IAsyncDisposable
{
    private DotNetObjectReference<GuideNotificationBasicInvMaterialsEdit>? ObjectReference;

    private bool shouldRender;

    public bool isOpen = false;
    public String warningText;

    private SfToast? ToastObjHE;
    public bool? styleCol;
    /*+++++++++++++++++++++++++++++++++++
      *+*+GuideNotificationBasicInvMaterialsEdit*
      *++++++++++++++++++++++++++++++++++*/


    [CascadingParameter(Name = "MenuState")] protected bool menuState { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }

    /// <summary>
    /// Passed as the tooltip's Target, so it selects the element the bubble is anchored to and
    /// whose click opens it.
    /// </summary>
    [Parameter] public string targetID { get; set; }
    /// <summary>
    /// Z-index text, written three times into the generated style block: for the visible tooltip
    /// class, the hidden tooltip class and the grey overlay.
    /// </summary>
    [Parameter] public string zind { get; set; } = "1222";
    [Parameter] public Position position { get; set; }
    [Parameter] public Action<string>? guideOpened { get; set; }

    private SfTooltip toolTipG;
    public ScreenSizeJSInterop JSscreen { get; set; }

    public string companyID;

    /// <summary>
    /// Text shown in the bubble's heading. The guide checks overwrite it with the guide's
    /// guideMessage.
    /// </summary>
    [Parameter] public string dataPass { get; set; } = "";

    [Parameter] public bool hiZ { get; set; } = false; // default

    /// <summary>
    /// Key used to find this guide in `gm.guides` and `gm.guidesLocal`, and sent with every
    /// guide-service call.
    /// </summary>
    [Parameter] public string id { get; set; }

    public string idPassPrev { get; set; }
    public bool menuStatePrev { get; set; }
    /// <summary>
    /// Container selector handed to the tooltip. It defaults to the document body.
    /// </summary>
    [Parameter] public string conelement { get; set; } = "body";
    private int? CustomCustDropValuePrev { get; set; }


    [Inject] HttpService httpService { get; set; }
    /// <summary>
    /// Drives the overlay, the tooltip CSS class and whether dismissing records completion. The
    /// parent can set it, and so can the trigger methods and the guide checks.
    /// </summary>
    [Parameter] public bool visibles { get; set; }
    [Parameter] public bool absol { get; set; } = false;
    [Inject]
    private HttpClient _httpClient { get; set; }
    [Inject]
    private GuideMethodsMatInvEdit gm { get; set; }

    public bool overrideren { get; set; } = false;
    [Parameter] public bool isTopTooltip { get; set; }
    [Parameter] public double? closeDelayShut { get; set; }
    public bool CanRender { get; set; } = false;
    private int ddParentID { get; set; }
    [Parameter] public bool top { get; set; } = true;
    /// <summary>
    /// Only matters while `visibles` is true. Then the overlay div gets the grey-out class; when
    /// this is false, the div is rendered with an empty class.
    /// </summary>
    [Parameter] public bool greyedOut { get; set; } = true;
    /// <summary>
    /// Rendered after the tooltip as a sibling, not inside the bubble.
    /// </summary>
    [Parameter] public RenderFragment ChildContent { get; set; }
    /*++++++++++++++++++++++++++++
      *Animate Parameters
      *+++++++++++++++++++++++++++*/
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

    public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
    public bool Checked { get; set; } = true;

    public string zStyle = "e-tooltip-css-guide";

    /// <summary>
    /// The four style constants are joined in BuildRenderTree with `zind` between each pair. With
    /// the default "1222", the visible class, the hidden class and the overlay all end up with
    /// "z-index: 1222 !important".
    /// </summary>
    private const string StyleStart = "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n\n\n\n    .e-tooltip-css-guide-invmaterialsedit {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ";

    /// <summary>
    /// Closes the visible tooltip class and opens the hidden variant, which differs in its
    /// visibility rule.
    /// </summary>
    private const string StyleAfterVisible = " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guide-invmaterialsedit-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ";

    /// <summary>
    /// Closes the hidden tooltip class and opens the overlay class, whose z-index comes next.
    /// </summary>
    private const string StyleAfterHidden = " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutinvmaterialsedit {\n        z-index: ";

    /// <summary>
    /// Closes the overlay rule and holds the fixed layout rules for the bubble content and wrapper.
    /// </summary>
    private const string StyleEnd = " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Morgan's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Morgan's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n";


    public void OnTooltipRender(TooltipEventArgs args)
    {
    }


    private async void Opened(TooltipEventArgs args)
    {
    }

    private async void OnCollisions(TooltipEventArgs args)
    {
    }

    //when span is clicked
    private async void OnOpen(TooltipEventArgs args)
    {
        try
        {
            // A new interop wrapper is created on every open. Any failure in the JS call is
            // swallowed, so the tooltip still opens.
            JSscreen = new(JsRuntime);
            await JSscreen.Open(args);
        }
        catch (Exception e)
        {
        }
    }


    protected override async Task OnInitializedAsync()
    {
       

    }

    /// <summary>
    /// Only sets `visibles` and asks for a re-render, which shows the overlay and switches the CSS
    /// class. It does not call OpenAsync on the tooltip, and it always returns true.
    /// </summary>
    public async Task<bool> triggerReOpen()
    {
        visibles = true;

        StateHasChanged();
        return true;
    }


    /// <summary>
    /// Hides the overlay and switches the tooltip to its hidden class without touching the guide
    /// service. It always returns true.
    /// </summary>
    public async Task<bool> triggerClose()
    {
        visibles = false;

        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Behaves the same as triggerReOpen, whatever `fromParts` is.
    /// </summary>
    public async Task<bool> triggerOpen(bool fromParts = false)
    {
        visibles = true;

        StateHasChanged();
        return true;
    }

    /// <summary>
    /// The guide setup runs here, on the first render only, because `toolTipG` is captured only
    /// once the tooltip has been rendered. Only then can the guide checks call OpenAsync on it.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await httpService.setToken();
            // A default CancellationToken can never be cancelled, so the request below runs until
            // it completes or fails.
            var it = new CancellationToken();

            JsonSerializerOptions jsonOptions = new();
            jsonOptions.PropertyNameCaseInsensitive = false;
            jsonOptions.ReferenceHandler = ReferenceHandler.Preserve;
            jsonOptions.MaxDepth = 128;


            // The raw response body is used as the company id in every later guide-service call.
            // This call sits outside the try, so a failed request ends the first-render setup with
            // an exception.
            companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", it);

         
            // A non-null popup is appended to the shared list. If an entry with the same id is
            // already there, the FirstOrDefault lookups pick the earlier one.
            var guidePop = await gm.getNextGuidePopup(id, companyID.ToString());
            if (guidePop != null)
            {
                gm.guides.Add(guidePop);
            }
            try
            {
                var guideLocal = gm.guides.FirstOrDefault(x => x.id == id);
                if (guideLocal != null)
                {
                     // Only guides not yet completed ("0") get a change subscription. Completed
                     // guides are still checked once below.
                     if (guideLocal.hasCompleted == "0") {
                        guideLocal.PropertyChanged += checkVisX;
                    }
                    // checkVisXInit is async void and is not awaited, so `shouldRender` is set
                    // before its OpenAsync and re-render have finished.
                    checkVisXInit(); }




            }
            catch (Exception e)
            {
            }



            //Onload
            shouldRender = true;


        }
    }

    /// <summary>
    /// Reads this guide from `gm.guides`, copies its message, and then either hides the component
    /// or makes it visible and opens the tooltip. If no guide matches, the null access is caught
    /// and nothing changes.
    /// </summary>
    private async void checkVisXInit()
    {
        try
        {
            var guide = (gm.guides.FirstOrDefault(x => x.id == id));
            dataPass = guide.guideMessage;
            if (!guide.show)
            {
                visibles = false;
                // InvokeAsync runs StateHasChanged on the renderer's context, because this method
                // continues after awaits outside a normal event callback.
                await InvokeAsync(StateHasChanged);
            }
            if (guide.show)
            {
                visibles = true;
                if (toolTipG != null)
                {
                    // Opening the tooltip from code is needed because it otherwise opens only on a
                    // click on the target.
                    await toolTipG.OpenAsync();
                }

                await InvokeAsync(StateHasChanged);
            }

        }
        catch (Exception e)
        {
        }




    }

    /// <summary>
    /// Runs whenever a watched guide raises PropertyChanged. It re-queries the service for this id
    /// instead of reading the sender. A null result leaves the message and visibility as they were.
    /// </summary>
    private async void checkVisX(System.Object sender, PropertyChangedEventArgs e)
    {
        var guide =  await gm.getNextGuidePopup(id, companyID.ToString());
        if (guide == null)
        {
            return;
        }
        dataPass = guide.guideMessage;
        if (!guide.show)
        {
            visibles = false;
            // The event can fire off the renderer's context, so the re-render is marshalled
            // through InvokeAsync.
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
    /// Sends "0" for this guide to the service's wait-flag call, closes the tooltip and clears
    /// `isOpen`. It returns false when `companyID` is empty or the call throws, and true otherwise.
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
    /// Click handler of the "OK, got it" button. It records completion only while the guide is
    /// visible, and it always hides the guide afterwards.
    /// </summary>
    public async void dismissTT(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        try
        {
            if (visibles)
            {
                try
                {
                    // Completion is written to `gm.guidesLocal`, a list separate from `gm.guides`,
                    // and that entry's tableName goes to the service. With no matching entry the
                    // null access is caught and the guide is still hidden.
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
    /// An awaitable version of dismissTT, for callers that close the guide from code.
    /// </summary>
    public async Task updateCompleted(int? delay = null)
    {
        try
        {
            // Visibility is checked before the delay, so the bubble stays visible while it waits.
            if (visibles)
            {


                try
                {
                    if (delay != null)
                    {
                        // The delay is in milliseconds. For example, 2000 waits two seconds before
                        // the guide is marked "1" and hidden.
                        await Task.Delay(delay.Value);
                    }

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
    /// Releases the .NET object reference if one was created. Otherwise it does nothing.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Builds the render tree by hand in a fixed order: the overlay (only while visible), the
    /// tooltip, the child content, then the style block. The sequence numbers are constants, so
    /// Blazor's diff can match each node across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (visibles)
        {
            // dims the page behind the guide
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", greyedOut ? "greyOutinvmaterialsedit" : "");
            builder.CloseElement();
        }

        builder.OpenComponent<SfTooltip>(2);
        builder.AddAttribute(3, "Container", conelement);
        builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
        builder.AddAttribute(5, "Animation", Animation);
        builder.AddAttribute(6, "Position", position);
        builder.AddAttribute(7, "WindowCollision", true);
        builder.AddAttribute(8, "Target", targetID);
        builder.AddAttribute(9, "Height", "108px");
        builder.AddAttribute(10, "Width", "250px");
        // The hidden class sets visibility to hidden, so when `visibles` is false the bubble stays
        // in the DOM but cannot be seen.
        builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guide-invmaterialsedit" : "e-tooltip-css-guide-invmaterialsedit-inv");
        builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
        // A sticky tooltip stays open until it is closed by the button, by updateWaitFlag or by a
        // class change, not by moving the mouse away.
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
                // Added as text content, so the message is HTML-encoded rather than parsed as
                // markup.
                contentBuilder.AddContent(28, dataPass);
                contentBuilder.CloseElement();

                contentBuilder.OpenElement(29, "div");
                contentBuilder.AddAttribute(30, "class", "row mt-2 info");
                contentBuilder.OpenComponent<SfButton>(31);
                contentBuilder.AddAttribute(32, "type", "button");
                // Stops the browser's default keypress action on the button.
                contentBuilder.AddEventPreventDefaultAttribute(33, "onkeypress", true);
                contentBuilder.AddAttribute(34, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, dismissTT));
                contentBuilder.AddAttribute(35, "Content", "OK, got it");
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();

                contentBuilder.CloseElement();
                contentBuilder.CloseElement();
            }));
            tooltipBuilder.CloseComponent();
        }));
        // Captures the rendered tooltip instance. It stays null until the first render, which is
        // why every OpenAsync and CloseAsync call is guarded.
        builder.AddComponentReferenceCapture(36, value => toolTipG = (SfTooltip)value);
        builder.CloseComponent();

        builder.AddContent(37, ChildContent);

        // The z-index pieces are added as text between the markup constants, so `zind` is encoded
        // and cannot add rules of its own.
        builder.OpenElement(38, "style");
        builder.AddMarkupContent(39, StyleStart);
        builder.AddContent(40, zind);
        builder.AddMarkupContent(41, StyleAfterVisible);
        builder.AddContent(42, zind);
        builder.AddMarkupContent(43, StyleAfterHidden);
        builder.AddContent(44, zind);
        builder.AddMarkupContent(45, StyleEnd);
        builder.CloseElement();
    }

    /// <summary>
    /// Detaches checkVisX from every entry in `gm.guides`, clears that list, disposes the tooltip
    /// and releases the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {

        foreach(var item in gm.guides)
        {
            if(item != null)
            {
                item.PropertyChanged -= checkVisX;
            }
        }
        if(gm != null && gm.guides != null)
        {
            // Clearing removes every guide in the shared list, not only the one with this
            // component's id.
            gm.guides.Clear();
        }

        if(toolTipG != null)
        {
            toolTipG.Dispose();
        }


        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Runs the same clean-up steps as DisposeAsync, synchronously.
    /// </summary>
    public async void Dispose()
    {

        foreach (var item in gm.guides)
        {
            if (item != null)
            {
                item.PropertyChanged -= checkVisX;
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
