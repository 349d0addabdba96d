/*
 * Shows a one-time guide popup as a Syncfusion tooltip attached to a target element, with an
 * optional tinted overlay behind it. On first render it sets the HTTP token, fetches a company id
 * string, asks the injected guide helper for the next guide popup for this component's id, adds
 * the result to the helper's guides list, and subscribes to that guide's PropertyChanged while it
 * is not completed. The visibles flag decides whether the overlay div is rendered and which CSS
 * class the tooltip gets, and it is set by the trigger methods, by the guide's show flag and by
 * dismissal. Dismissing marks the matching guidesLocal entry as completed ("1") and sends the
 * update through the helper. Disposal detaches the handler from every entry in the helper's guides
 * list and then empties that list.
 */
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using System.ComponentModel;
using Microsoft.JSInterop;
using System.Net.Http;
using Syncfusion.Blazor;
using System.Dynamic;
using Newtonsoft.Json;

using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;



/// <summary>
/// The route attribute makes the component reachable as a page at this path, and it can also be
/// placed inside other markup.
/// </summary>
[Route("/GenericControls/TextBox")]
public class GuideNotificationSupplierCreate : ComponentBase, IDisposable, IAsyncDisposable
{

    /// <summary>
    /// Spliced into the style block as the z-index of the visible tooltip class, the hidden tooltip
    /// class and the overlay class.
    /// </summary>
    [Parameter]
    public string zind { get; set; } = "1222";

    /// <summary>
    /// Text shown in the tooltip's heading. checkVisXInit and checkVisX overwrite it with the
    /// guide's guideMessage, so a value passed in lasts only until a guide is loaded.
    /// </summary>
    [Parameter]
    public string dataPass { get; set; } = "";

    /// <summary>
    /// Passed as the tooltip's Container, so the popup is placed inside the element this selector
    /// matches.
    /// </summary>
    [Parameter]
    public string conelement { get; set; } = "body";

    [Parameter]
    public bool top { get; set; } = true;


    [CascadingParameter(Name = "MenuState")]
    protected bool menuState { get; set; }

    private DotNetObjectReference<GuideNotificationSupplierCreate> ObjectReference;

    bool shouldRender;



    /// <summary>
    /// Callback raised from OnOpen with the target id, minus any '#' characters.
    /// </summary>
    [Parameter]
    public System.Action<string> guideOpened { get; set; }

    [Inject]
    public IJSRuntime JsRuntime { get; set; }

    /// <summary>
    /// Selector passed as the tooltip's Target. OnOpen strips '#' before handing it to guideOpened,
    /// so "#btnSave" becomes "btnSave".
    /// </summary>
    [Parameter]
    public string targetID { get; set; }

    [Parameter]
    public Position position { get; set; }

    public Boolean isOpen;

    public string warningText;

    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// When true, the overlay div gets greyOutguidesupcre, a fixed layer tinted and sized past the
    /// viewport. When false, the div is still rendered while visible, but with an empty class.
    /// </summary>
    [Parameter]
    public bool greyedOut { get; set; } = true;

    [Parameter]
    public bool hiZ { get; set; }





    [Parameter]
    public string id { get; set; }

    public string idPassPrev { get; set; }

    public bool menuStatePrev { get; set; }

    private SfToast ToastObjHE;

    private int? CustomCustDropValuePrev { get; set; }

    [Inject]
    private mibetix.shared.ModelsEx.HttpService httpService { get; set; }


    /// <summary>
    /// The main display switch. It gates the overlay div and swaps the tooltip between the visible
    /// and hidden CSS classes. It is also the guard that decides whether dismissTT and
    /// updateCompleted send a completion.
    /// </summary>
    [Parameter]
    public bool visibles { get; set; }

    [Parameter]
    public bool absol { get; set; }



    [Inject]
    private HttpClient _httpClient { get; set; }

    /// <summary>
    /// Guide helper holding the guides list (used for lookup and subscription) and the guidesLocal
    /// list (used when recording completion). This component reads and changes both.
    /// </summary>
    [Inject]
    private mibetix.shared.Helpers.GuideMethodsSupplierCreate gm { get; set; }


    public bool? styleCol;




    public bool overrideren { get; set; }

    [Parameter]
    public bool isTopTooltip { get; set; }

    [Parameter]
    public double? closeDelayShut { get; set; }

    public bool CanRender { get; set; } = false;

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
    /// Syncfusion raises this as the tooltip begins to open. The callback fires only when both
    /// guideOpened and targetID are set.
    /// </summary>
    private async void OnOpen(Syncfusion.Blazor.Popups.TooltipEventArgs args)
    {
        if (this.guideOpened != null && targetID != null)
        {
            this.guideOpened(targetID.Replace("#", ""));
        }
    }

    /// <summary>
    /// Filled by the reference capture in BuildRenderTree, so it is null until the first render has
    /// been applied. Every OpenAsync and CloseAsync call checks it first.
    /// </summary>
    SfTooltip? toolTipG;
    int ddParentID { get; set; } = 0;

    /// <summary>
    /// Raw response body of /GetAllCompanyCatId, stored on first render. It is passed to every
    /// helper call, and updateWaitFlag tests it against "".
    /// </summary>
    public string companyID;
    protected override async Task OnInitializedAsync()
    {
       
    }

    /// <summary>
    /// Sets visibles and re-renders. It always returns true, and the awaited task completes
    /// synchronously.
    /// </summary>
    public async Task<bool> triggerReOpen()
    {
        visibles = true;
        this.StateHasChanged();
        return true;
    }

    /// <summary>
    /// Hides the overlay and switches the tooltip to its hidden class. It does not call CloseAsync
    /// on the tooltip, and it always returns true.
    /// </summary>
    public async Task<bool> triggerClose()
    {
        visibles = false;
        this.StateHasChanged();
        return true;
    }

    /// <summary>
    /// Same effect as triggerReOpen. The fromParts argument is not read.
    /// </summary>
    public async Task<bool> triggerOpen(bool fromParts = false)
    {
        visibles = true;
        this.StateHasChanged();

        return true;
    }

    /// <summary>
    /// Startup runs only once, on the first render, because the component has to exist before
    /// toolTipG can be captured and opened. setToken is awaited before the company id request, and
    /// the company id is then needed by getNextGuidePopup.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await this.httpService.setToken();

            var cts = new CancellationTokenSource();
            var token = cts.Token;

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            companyID = await this._httpClient.GetStringAsync("/GetAllCompanyCatId", token);
            // A non-null guide is appended without removing earlier entries. FirstOrDefault below
            // takes the first entry with this id, so if the list already held one, that older
            // entry is the one used.
            var guide = await this.gm.getNextGuidePopup(id, companyID.ToString());
            if (guide != null)
            {
                this.gm.guides.Add(guide);
            }

            try
            {
                var tempy = this.gm.guides.FirstOrDefault(x => x.id == id);
                if (tempy != null)
                {
                    // hasCompleted is a string flag. Only a "0" guide gets the PropertyChanged
                    // subscription, so later changes re-check visibility. checkVisXInit runs
                    // either way to apply the current show state.
                    if (tempy.hasCompleted == "0")
                    {
                        tempy.PropertyChanged += checkVisX;
                    }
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
    /// Applies the stored guide's message and show flag without another request. If no entry
    /// matches, reading guide.guideMessage throws, the catch absorbs it, and dataPass and visibles
    /// stay as they were.
    /// </summary>
    private async void checkVisXInit()
    {
        try
        {
            var guide = this.gm.guides.FirstOrDefault(x => x.id == this.id);
            dataPass = guide.guideMessage;
            if (!guide.show)
            {
                visibles = false;
            }
            if (guide.show)
            {
                visibles = true;

                // The tooltip opens on Click, so a guide that should already be showing is opened
                // in code here.
                if (this.toolTipG != null)
                {
                    await this.toolTipG.OpenAsync();
                }

                // InvokeAsync runs StateHasChanged on the renderer's dispatcher, because this
                // async void method can resume after an await outside a render-triggering event.
                await this.InvokeAsync(this.StateHasChanged);
            }
        }
        catch (Exception ex)
        {
        }

    }



    /// <summary>
    /// PropertyChanged handler. It ignores the sender and the property name and asks the helper
    /// again for the next popup for this id. A null result leaves message and visibility unchanged.
    /// </summary>
    private async void checkVisX(object? sender, PropertyChangedEventArgs e)
    {
        var guide = await this.gm.getNextGuidePopup(id, companyID.ToString());
        if (guide == null)
        {
            return;
        }
        dataPass = guide.guideMessage;
        // The hide path re-renders right away. The show path first opens the tooltip, if captured,
        // and then re-renders, so both end with the markup matching visibles.
        if (!guide.show)
        {
            visibles = false;
            await InvokeAsync(StateHasChanged);
        }
        if (guide.show)
        {
            visibles = true;

            if (this.toolTipG != null)
            {
                await this.toolTipG.OpenAsync();
            }

            await this.InvokeAsync(this.StateHasChanged);
        }
    }

    /// <summary>
    /// Records the wait state ("0") for this guide through the helper and closes the tooltip. It
    /// returns true on success, and false when companyID equals "" or the helper or close call
    /// throws.
    /// </summary>
    public async Task<bool> updateWaitFlag()
    {


        // A null companyID passes this test because null differs from "". companyID.ToString()
        // then throws inside the try, so the method returns false.
        if (companyID != "")
        {
            try
            {
                await this.gm.waitflagGuidePopups(null, id, "0", companyID.ToString());

                if (this.toolTipG != null)
                {
                    await this.toolTipG.CloseAsync();
                }



                // visibles is not changed here, so the overlay and the tooltip's CSS class keep
                // their current state.
                this.isOpen = false;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }


        }
        return false;
    }

    /// <summary>
    /// Handler for the "OK, got it" button. Only a visible popup records completion, and the popup
    /// is hidden even if recording fails.
    /// </summary>
    public async void dismissTT(MouseEventArgs args)
    {
        try
        {
            if (this.visibles)
            {
                try
                {
                    // Completion is written to guidesLocal, not guides. If guidesLocal has no
                    // entry with this id, the dereference throws, the update call is skipped and
                    // the inner catch absorbs it.
                    this.gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                    // The tableName sent with the update is read from the same guidesLocal entry
                    // that was just marked "1".
                    await this.gm.updateGuidePopups(null, id, "1", null, companyID, this.gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                }
                catch (Exception ex)
                {
                }

            }
            visibles = false;
            this.StateHasChanged();

        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Awaitable form of dismissTT with an optional wait in milliseconds before recording. For
    /// example, updateCompleted(500) waits half a second, then marks the entry "1" and sends the
    /// update.
    /// </summary>
    public async Task updateCompleted(int? delay = null)
    {


        try
        {
            if (this.visibles)
            {
                try
                {
                    // visibles is checked before the wait, so hiding the popup during the delay
                    // does not stop the completion from being sent.
                    if (delay.HasValue) await Task.Delay(delay.Value);
                    this.gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                    await this.gm.updateGuidePopups(null, id, "1", null, companyID, this.gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                }
                catch (Exception ex)
                {
                }

            }
            // Runs whether or not a completion was sent, so the popup always ends hidden.
            visibles = false;
            this.StateHasChanged();

        }
        catch (Exception ex)
        {
        }
    }

    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }

    /// <summary>
    /// Hand-written render tree. Sequence numbers are fixed per call site so Blazor's diffing
    /// matches elements between renders. The overlay div exists only while visibles is true, but
    /// the tooltip is always rendered and toggled through its CSS class.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (visibles)
        {
            builder.AddContent(0, "    ");
            builder.OpenElement(1, "div");
            // A greyedOut of true gives the overlay class. False leaves the div classless.
            builder.AddAttribute(2, "class", !greyedOut ? "" : "greyOutguidesupcre");
            builder.AddMarkupContent(3, "\n    ");
            builder.CloseElement();
            builder.AddMarkupContent(4, "\n");
        }
        builder.AddMarkupContent(5, "\n");
        builder.OpenComponent<SfTooltip>(6);
        builder.AddAttribute(7, "Container", conelement);
        builder.AddAttribute(8, "OnCollision", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.TooltipEventArgs>(this, OnCollisions));
        builder.AddAttribute(9, "Animation", Animation);
        builder.AddAttribute(10, "Position", position);
        // WindowCollision keeps the fixed 250x108 popup inside the viewport. OnCollisions receives
        // the collision callback.
        builder.AddAttribute(11, "WindowCollision", true);
        builder.AddAttribute(12, "Target", targetID);
        builder.AddAttribute(13, "Height", "108px");
        builder.AddAttribute(14, "Width", "250px");
        // The -inv class differs from the visible one only in visibility: hidden, so a tooltip
        // that is still open stays in the DOM but cannot be seen.
        builder.AddAttribute(15, "CssClass", visibles ? "e-tooltip-css-guidesupcre" : "e-tooltip-css-guidesupcre-inv");
        builder.AddAttribute(16, "OnRender", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.TooltipEventArgs>(this, OnTooltipRender));
        // IsSticky keeps the tooltip open after it opens, until CloseAsync runs or the user closes
        // it. OpensOn Click means it does not open on hover.
        builder.AddAttribute(17, "IsSticky", true);
        builder.AddAttribute(18, "OpensOn", "Click");
        builder.AddAttribute(19, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.TooltipEventArgs>(this, Opened));
        builder.AddAttribute(20, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.TooltipEventArgs>(this, OnOpen));
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(tooltipBuilder =>
        {
            tooltipBuilder.AddMarkupContent(22, "\n\n        ");
            tooltipBuilder.OpenComponent<TooltipTemplates>(23);
            tooltipBuilder.AddAttribute(24, "Content", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.AddMarkupContent(25, "\n\n                ");
                contentBuilder.OpenElement(26, "div");
                contentBuilder.AddAttribute(27, "id", "democontent");
                contentBuilder.AddAttribute(28, "class", "democontentGN");
                contentBuilder.AddMarkupContent(29, "\n                    ");
                contentBuilder.OpenElement(30, "div");
                contentBuilder.AddAttribute(31, "class", "info");
                contentBuilder.AddMarkupContent(32, "\n                    ");
                contentBuilder.OpenElement(33, "h5");
                contentBuilder.AddAttribute(34, "class", "row info");
                contentBuilder.AddAttribute(35, "style", "margin-top:5px;font-size: small;font-weight: 400;");
                // AddContent renders dataPass as encoded text, so markup in a guide message is
                // shown literally rather than parsed.
                contentBuilder.AddContent(36, dataPass);
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(37, "\n\n                        ");
                contentBuilder.OpenElement(38, "div");
                contentBuilder.AddAttribute(39, "class", "row mt-2 info");
                contentBuilder.OpenComponent<SfButton>(40);
                contentBuilder.AddAttribute(41, "type", "button");
                // Prevents the browser default on keypress for the button.
                contentBuilder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                // The button's click goes to dismissTT, which records completion and hides the
                // popup.
                contentBuilder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                contentBuilder.AddAttribute(44, "Content", "OK, got it");
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(45, "\n                    ");
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(46, "\n                ");
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(47, "\n            ");
            }));
            tooltipBuilder.CloseComponent();
            tooltipBuilder.AddMarkupContent(48, "\n\n\n\n    ");
        }));
        // Captures the rendered SfTooltip into toolTipG once the component instance exists. The
        // captured instance lets later code call OpenAsync and CloseAsync.
        builder.AddComponentReferenceCapture(49, value => toolTipG = (SfTooltip)value);
        builder.CloseComponent();
        builder.AddMarkupContent(50, "\n\n");
        // ChildContent is rendered after the tooltip, as a sibling, not inside the popup.
        builder.AddContent(51, ChildContent);
        builder.AddMarkupContent(52, "\n\n\n");
        builder.OpenElement(53, "style");
        // The style block is emitted on every render, with zind spliced between the literal CSS
        // fragments. Its first rule hides overflow on html, body and #container for as long as
        // this component is on the page.
        builder.AddMarkupContent(54, "\n    html,\n    body,\n    #container {\n        overflow: hidden;\n    }\n\n    .ttwab{\n        z-index: 100000;\n        position: absolute;\n    }\n\n    .ttwnone {\n        z-index: 100000;\n    }\n\n    .e-tooltip-css-guidesupcre {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
        builder.AddContent(55, zind);
        builder.AddMarkupContent(56, " !important;\n        border-radius: 10px;\n        visibility: visible;\n        /* overflow:hidden;*/\n    }\n\n    .e-tooltip-css-guidesupcre-inv {\n        /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/\n        border: none !important;\n        background-color: #a734aec7 !important;\n        opacity: 1 !important;\n        z-index: ");
        builder.AddContent(57, zind);
        builder.AddMarkupContent(58, " !important;\n        border-radius: 10px;\n        visibility:hidden;\n        /* overflow:hidden;*/\n    }\n\n    .greyOutguidesupcre {\n        z-index: ");
        builder.AddContent(59, zind);
        builder.AddMarkupContent(60, " !important;\n        background-color: #42424273 !important;\n        height: 110% !important;\n        position: fixed;\n        width: 110% !important;\n        top: 0px;\n        left: 0px;\n    }\n   \n    .wrapper {\n     /*   text-transform: uppercase;*/\n       /* background: #ececec;*/\n     /*   color: #555;*/\n      /*  cursor: help;*/\n        font-family: Roboto !important;\n        font-size: 18px !important;\n       /* margin: 100px 75px 10px 75px;\n        padding: 15px 20px;*/\n        position: relative;\n        /*text-align: center;\n        width: 200px;*/\n        -webkit-transform: translateZ(0); /* webkit flicker fix */\n        -webkit-font-smoothing: antialiased; /* webkit text rendering fix */\n    }\n\n    .democontentGN {\n        display: flex;\n        align-items: center;\n        justify-content: center;\n        height: 100%;\n        overflow: hidden;\n    }\n\n    .info a {\n        color: #2FA1E3;\n    }\n\n    .info {\n        padding-left: 11px;\n        padding-right: 11px;\n    }\n\n\n        .wrapper .tooltip {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 15px;\n            opacity: 0;\n            padding: 20px;\n     /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(10px);\n            -moz-transform: translateY(10px);\n            -ms-transform: translateY(10px);\n            -o-transform: translateY(10px);\n            transform: translateY(10px);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n             font-size: 18px !important;\n            font-family: Roboto !important;\n         }\n\n\n        .wrapper .tooltipbottom {\n            background: #1496bb;\n            bottom: 100%;\n            color: #fff;\n            display: block;\n            left: -50px;\n            margin-bottom: 5px;\n            opacity: 0;\n            padding: 20px;\n            /*       pointer-events: none;*/\n            position: absolute;\n            border-radius: 5px;\n            width: 200px;\n            -webkit-transform: translateY(140%);\n            -moz-transform: translateY(140%);\n            -ms-transform: translateY(140%);\n            -o-transform: translateY(140%);\n            transform: translateY(140%);\n            -webkit-transition: all .25s ease-out;\n            -moz-transition: all .25s ease-out;\n            -ms-transition: all .25s ease-out;\n            -o-transition: all .25s ease-out;\n            transition: all .25s ease-out;\n            -webkit-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -moz-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -ms-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            -o-box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            box-shadow: 2px 2px 6px rgba(0, 0, 0, 0.28);\n            opacity: 1;\n            font-size: 18px !important;\n            font-family: Roboto !important;\n        }\n\n\n\n\n            /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n            .wrapper .tooltip:before {\n                bottom: -20px;\n                content: \" \";\n                display: block;\n                height: 20px;\n                left: 0;\n                position: absolute;\n                width: 100%;\n            }\n\n            /* CSS Triangles - see Sam's post */\n            .wrapper .tooltip:after {\n                border-left: solid transparent 10px;\n                border-right: solid transparent 10px;\n                border-top: solid #1496bb 10px;\n                bottom: -10px;\n                content: \" \";\n                height: 0;\n                left: 50%;\n                margin-left: -13px;\n                position: absolute;\n                width: 0;\n            }\n\n\n        /* This bridges the gap so you can mouse into the tooltip without it disappearing */\n        .wrapper .tooltipbottom:before {\n            bottom: 100%;\n            content: \" \";\n            display: block;\n            height: 20px;\n            left: 0;\n            position: absolute;\n            width: 100%;\n        }\n\n        /* CSS Triangles - see Sam's post */\n        .wrapper .tooltipbottom:after {\n            border-left: solid transparent 10px;\n            border-right: solid transparent 10px;\n            border-bottom: solid #1496bb 10px;\n            bottom: 100%;\n            content: \" \";\n            height: 0;\n            left: 50%;\n            margin-left: -13px;\n            position: absolute;\n            width: 0;\n        }\n\n      /*  .wrapper:hover .tooltip {\n            opacity: 1;\n            pointer-events: auto;\n            -webkit-transform: translateY(0px);\n            -moz-transform: translateY(0px);\n            -ms-transform: translateY(0px);\n            -o-transform: translateY(0px);\n            transform: translateY(0px);\n        }*/\n\n    /* IE can just show/hide with no transition */\n    .lte8 .wrapper .tooltip {\n        display: none;\n    }\n\n    .lte8 .wrapper:hover .tooltip {\n        display: block;\n    }\n\n\n\n\n");
        builder.CloseElement();
    }

    public bool Checked { get; set; } = true;
    public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
    public string zStyle = "e-tooltip-css-guide";
    /// <summary>
    /// Fade-in and fade-out of 150 ms each with no delay, passed to the tooltip's Animation
    /// attribute.
    /// </summary>
    public Syncfusion.Blazor.Popups.AnimationModel Animation { get; set; } = new Syncfusion.Blazor.Popups.AnimationModel
    {
        Open = new Syncfusion.Blazor.Popups.TooltipAnimationSettings
        {
            Delay = 0.0,
            Duration = 150,
            Effect = Effect.FadeIn
        },
        Close = new Syncfusion.Blazor.Popups.TooltipAnimationSettings
        {
            Delay = 0.0,
            Duration = 150,
            Effect = Effect.FadeOut
        }
    };

    /// <summary>
    /// Gets or sets the child content.
    /// </summary>
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    /// <summary>
    /// Unsubscribes checkVisX from every entry in the helper's guides list, not only the one for
    /// this id, then clears the list. Finally it disposes the captured tooltip and the object
    /// reference when present.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        foreach (var task in this.gm.guides)
        {
            if (task != null)
            {
                task.PropertyChanged -= checkVisX;
            }
        }
        if (this.gm != null && this.gm.guides != null)
        {
            this.gm.guides.Clear();
        }

        if (this.toolTipG != null)
        {
            this.toolTipG.Dispose();
        }
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Synchronous counterpart of DisposeAsync that runs the same steps in the same order.
    /// </summary>
    public async void Dispose()
    {
        foreach (var task in this.gm.guides)
        {
            if (task != null)
            {
                task.PropertyChanged -= checkVisX;
            }
        }
        if (this.gm != null && this.gm.guides != null)
        {
            this.gm.guides.Clear();
        }

        if (this.toolTipG != null)
        {
            this.toolTipG.Dispose();
        }
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
