/*
 * Shows a one-time guide popup, a Syncfusion tooltip attached to the element selected by targetID,
 * with an optional grey overlay behind it. After the first render, OnAfterRenderAsync loads a
 * company id, fetches this id's guide through gm, adds it to gm.guides, subscribes checkVisX to it
 * if it is not yet completed, and then applies it with checkVisXInit. The single flag visibles
 * drives the overlay, the tooltip's CSS class and whether dismissing reports completion. The OK
 * button or updateCompleted marks the guide done through gm, while the trigger methods only toggle
 * visibles. Disposal detaches the handlers and empties gm.guides.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.XlsIO;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Notifications;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Calendars;
using Newtonsoft.Json.Linq;
using SixLabors.ImageSharp;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using mibetix.shared.ModelsEx;
using System.Net.Http;
using System.Net.Http.Json;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;

/// <summary>
/// Implements both IDisposable and IAsyncDisposable, and the two run identical cleanup.
/// </summary>
[Route("/GenericControls/TextBox")]
public class GuideNotificationProductCosting : ComponentBase, IDisposable, IAsyncDisposable
{




    DotNetObjectReference<GuideNotificationProductCosting> ObjectReference;
    bool shouldRender;



    [CascadingParameter(Name = "MenuState")]
    protected bool menuState { get; set; }
    [Inject]
    public IJSRuntime JsRuntime { get; set; }
    [Parameter]
    public string targetID { get; set; }


    [Parameter]
    public Syncfusion.Blazor.Popups.Position position { get; set; }
    /// <summary>
    /// Inserted as it stands into the z-index of the visible, hidden and overlay CSS rules, so the
    /// default "1222" yields "z-index: 1222 !important".
    /// </summary>
    [Parameter]
    public string zind { get; set; } = "1222";
    /// <summary>
    /// Text shown in the tooltip's h5; checkVisXInit and checkVisX replace it with
    /// guide.guideMessage, so a value from the parent holds only until the guide loads.
    /// </summary>
    [Parameter]
    public string dataPass { get; set; } = "";
    /// <summary>
    /// When visibles is true, the overlay div gets greyOutguideprodcost, a fixed 110% cover at the
    /// zind layer; when this is false the div still renders, but with an empty class.
    /// </summary>
    [Parameter]
    public bool greyedOut { get; set; } = true;
    /// <summary>
    /// Invoked from OnOpen with targetID stripped of '#'.
    /// </summary>
    [Parameter]
    public Action<string> guideOpened { get; set; } = null;
    /// <summary>
    /// Selector passed to the tooltip as its Container.
    /// </summary>
    [Parameter]
    public string conelement { get; set; } = "body";
    [Parameter]
    public bool top { get; set; } = true;

    public ScreenSizeJSInterop JSscreen { get; set; }

    [Parameter]
    public bool hiZ { get; set; }
    /// <summary>
    /// Key matched against guideMessageData.id in gm.guides and gm.guidesLocal, and sent with every
    /// gm call.
    /// </summary>
    [Parameter]
    public string id { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }







    public string idPassPrev { get; set; }

    public bool menuStatePrev { get; set; }
    private int? CustomCustDropValuePrev { get; set; }


    [Inject]
    private HttpService httpService { get; set; }
    /// <summary>
    /// The single visibility switch, set from guide.show and by the trigger methods; as a parameter
    /// it is reassigned whenever the parent re-renders and passes it.
    /// </summary>
    [Parameter]
    public bool visibles { get; set; }
    [Parameter]
    public bool absol { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }



    /// <summary>
    /// Holds guides (filled and read here, cleared on dispose) and guidesLocal (used when marking
    /// completion), and performs the guide server calls.
    /// </summary>
    [Inject]
    private mibetix.shared.Helpers.GuideMethodsLogProductCosting gm { get; set; }
    public bool overrideren { get; set; }


    [Parameter]
    public bool isTopTooltip { get; set; }

    [Parameter]
    public double? closeDelayShut { get; set; }
    public bool CanRender { get; set; }


    private int ddParentID { get; set; }

    /// <summary>
    /// Fade-in and fade-out of 150 ms with no delay, handed to the tooltip in BuildRenderTree.
    /// </summary>
    public AnimationModel Animation { get; set; } = new AnimationModel
    {
        Open = new TooltipAnimationSettings
        {
            Delay = 0,
            Effect = Effect.FadeIn,
            Duration = 150
        },
        Close = new TooltipAnimationSettings
        {
            Delay = 0,
            Effect = Effect.FadeOut,
            Duration = 150
        }
    };
    /// <summary>
    /// Captured by AddComponentReferenceCapture once the tooltip renders; it is null before the
    /// first render, hence the null checks before OpenAsync and CloseAsync.
    /// </summary>
    Syncfusion.Blazor.Popups.SfTooltip toolTipG;
    private Syncfusion.Blazor.Notifications.SfToast ToastObjHE;
    public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton()
    {
        Content = "Save",
        IsPrimary = true
    };

    public bool Checked { get; set; } = true;
    public string zStyle = "e-tooltip-css-guide";
    public bool? styleCol = null;


    /// <summary>
    /// Wired to the tooltip's OnRender; its empty body leaves rendering unchanged.
    /// </summary>
    public void OnTooltipRender(TooltipEventArgs args)
    {
    }


    async void Opened(TooltipEventArgs args)
    {
    }

    async void OnCollisions(TooltipEventArgs args)
    {
    }
    /// <summary>
    /// Reports the opened target with every '#' removed, so "#saveBtn" is passed as "saveBtn";
    /// nothing is reported when the callback or targetID is null.
    /// </summary>
    async void OnOpen(TooltipEventArgs args)
    {
        if (guideOpened != null)
        {
            if (this.targetID != null)
            {
                guideOpened(this.targetID.Replace("#", ""));
            }
        }
    }

    /// <summary>
    /// All loading waits for OnAfterRenderAsync, where toolTipG can already be captured.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
    }


    /// <summary>
    /// Only sets visibles and re-renders, without calling OpenAsync, so the change shows through
    /// the overlay and the CssClass swap; with no await, the task completes synchronously.
    /// </summary>
    public async Task<bool> triggerReOpen()
    {
        this.visibles = true;
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Hides through the same CSS swap and removes the overlay, but does not report completion to
    /// gm.
    /// </summary>
    public async Task<bool> triggerClose()
    {
        this.visibles = false;
        StateHasChanged();

        return true;
    }
    /// <summary>
    /// Same effect as triggerReOpen; fromParts does not change the result.
    /// </summary>
    public async Task<bool> triggerOpen(bool fromParts = false)
    {
        this.visibles = true;
        StateHasChanged();

        return true;
    }


    public bool isOpen;
    public string warningText;

    public string companyID;

    /// <summary>
    /// Runs the loading sequence only once, after the first render, so checkVisXInit can open the
    /// already captured tooltip.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Awaited before any request, so whatever setToken prepares is in place for the
            // company and guide calls below.
            await httpService.setToken();

            // A default token is never cancelled, so the request runs until it completes or fails.
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128

            };
            // The raw response body becomes the company id reused by every later gm call; this
            // call sits outside the try, so its failure leaves OnAfterRenderAsync.
            companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);


            // A null result adds nothing, and the lookup below then depends on entries already in
            // gm.guides.
            guideMessageData guideMessage = await gm.getNextGuidePopup(this.id, companyID.ToString());
            if (guideMessage != null)
            {
                gm.guides.Add(guideMessage);
            }

            try
            {
                // FirstOrDefault takes the first entry with this id, so later duplicates with the
                // same id are not used here.
                guideMessageData targeted = gm.guides.FirstOrDefault(x => x.id == this.id);
                if (targeted != null)
                {
                    // Only guides still marked "0" are watched for changes; completed ones are
                    // still applied once by checkVisXInit.
                    if (targeted.hasCompleted == "0")
                    {
                        targeted.PropertyChanged += checkVisX;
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
    /// Applies the stored guide: show false hides, show true shows and opens the tooltip, then the
    /// message replaces dataPass. Being async void, it is not awaited by OnAfterRenderAsync; if no
    /// guide matches, the null dereference is caught and nothing changes.
    /// </summary>
    private async void checkVisXInit()
    {
        try
        {
            guideMessageData guide = gm.guides.FirstOrDefault(x => x.id == this.id);
            if (guide.show == false)
            {
                this.visibles = false;
            }
            if (guide.show == true)
            {
                this.visibles = true;

                if (this.toolTipG != null)
                {
                    await this.toolTipG.OpenAsync();
                }
            }
            this.dataPass = guide.guideMessage;
            // InvokeAsync queues the re-render on the renderer's context, because this method can
            // resume after an await.
            await InvokeAsync(StateHasChanged);
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// PropertyChanged handler for a watched guide. It ignores which property changed and asks
    /// gm.getNextGuidePopup afresh, applying the answer as checkVisXInit does; a null answer leaves
    /// the component unchanged.
    /// </summary>
    private async void checkVisX(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        try
        {
            // The subscription is only made after companyID is assigned in OnAfterRenderAsync,
            // which is why the null-forgiving operator is used.
            guideMessageData guide = await gm.getNextGuidePopup(this.id, companyID!.ToString());
            if (guide == null)
            {
                return;
            }
            if (guide.show == false)
            {
                this.visibles = false;
            }
            if (guide.show == true)
            {
                this.visibles = true;

                if (this.toolTipG != null)
                {
                    await this.toolTipG.OpenAsync();
                }
            }
            this.dataPass = guide.guideMessage;
            // The event can be raised from outside the renderer, so the re-render goes through
            // InvokeAsync.
            await InvokeAsync(StateHasChanged);
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Sends wait state "0" for this guide, closes the tooltip and clears isOpen, returning true
    /// only if all of that succeeds. An empty companyID returns false without a call; a null one,
    /// before loading finishes, passes the check but throws inside the try and also returns false.
    /// </summary>
    public async Task<bool> updateWaitFlag()
    {
        if (companyID != "")
        {

            try
            {
                //set guide waitstate to 0

                await gm.waitflagGuidePopups(null, this.id, "0", companyID.ToString());
                if (this.toolTipG != null)
                {
                    await this.toolTipG.CloseAsync();
                }
                this.isOpen = false;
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
    /// Click handler of the OK button: while visible it marks the guidesLocal entry "1" and reports
    /// it with that entry's tableName, then always clears visibles and re-renders.
    /// </summary>
    public async void dismissTT(MouseEventArgs args)
    {

        try
        {
            if (visibles)
            {
                try
                {
                    // The local flag is set before the server call, so it stays "1" even if
                    // updateGuidePopups fails; a missing guidesLocal entry throws here and skips
                    // the call.
                    gm.guidesLocal.FirstOrDefault(x => x.id == this.id).hasCompleted = "1";

                    await gm.updateGuidePopups(null, this.id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == this.id).tableName);
                }
                catch (Exception ex)
                {

                }
            }

            this.visibles = false;

            StateHasChanged();
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Same completion path as dismissTT but awaitable, with an optional wait in milliseconds
    /// before marking; for example, delay 2000 waits two seconds.
    /// </summary>
    public async Task updateCompleted(int? delay = null)
    {

        try
        {
            // visibles is checked once before the wait, so a guide hidden during the delay is
            // still marked complete, and no wait happens when it is not visible.
            if (visibles)
            {
                try
                {
                    if (delay != null)
                    {
                        await Task.Delay((int)delay);
                    }

                    gm.guidesLocal.FirstOrDefault(x => x.id == this.id).hasCompleted = "1";

                    await gm.updateGuidePopups(null, this.id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == this.id).tableName);
                }
                catch (Exception ex)
                {

                }
            }

            this.visibles = false;

            StateHasChanged();
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Releases only ObjectReference, leaving the guide subscriptions and gm.guides untouched.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {

            ObjectReference?.Dispose();

        }
    }

    /// <summary>
    /// Writes the markup by hand with fixed sequence numbers, so the overlay's 0 and 1 can appear
    /// and disappear with visibles while the diff still matches every other element.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (visibles)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", greyedOut ? "greyOutguideprodcost" : "");
            builder.CloseElement();
        }

        // The tooltip is rendered even while hidden, so toolTipG stays captured and OpenAsync and
        // CloseAsync can reach it.
        builder.OpenComponent<Syncfusion.Blazor.Popups.SfTooltip>(2);
        builder.AddAttribute(3, "Container", conelement);
        builder.AddAttribute(4, "OnCollision", EventCallback.Factory.Create<TooltipEventArgs>(this, OnCollisions));
        builder.AddAttribute(5, "Animation", Animation);
        builder.AddAttribute(6, "Position", position);
        builder.AddAttribute(7, "WindowCollision", true);
        builder.AddAttribute(8, "Target", targetID);
        builder.AddAttribute(9, "Height", "138px");
        builder.AddAttribute(10, "Width", "250px");
        builder.AddAttribute(11, "CssClass", visibles ? "e-tooltip-css-guideprodcost" : "e-tooltip-css-guideprodcost-inv");
        builder.AddAttribute(12, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
        // With IsSticky the tooltip stays open once shown instead of closing when the pointer
        // leaves, and it opens on click of the target.
        builder.AddAttribute(13, "IsSticky", true);
        builder.AddAttribute(14, "OpensOn", "Click");
        builder.AddAttribute(15, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
        builder.AddAttribute(16, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(templatesBuilder =>
        {
            templatesBuilder.OpenComponent<Syncfusion.Blazor.Popups.TooltipTemplates>(18);
            templatesBuilder.AddAttribute(19, "Content", (RenderFragment)(contentBuilder =>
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
                contentBuilder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(31);
                contentBuilder.AddAttribute(32, "type", "button");
                // Blocks the browser's default keypress action on the button, so only the click
                // callback acts.
                contentBuilder.AddEventPreventDefaultAttribute(33, "onkeypress", true);
                contentBuilder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, dismissTT));
                contentBuilder.AddAttribute(35, "Content", "OK, got it");
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();
            }));
            templatesBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(36, value => toolTipG = (Syncfusion.Blazor.Popups.SfTooltip)value);
        builder.CloseComponent();

        // ChildContent renders after the tooltip as a sibling, not inside it.
        builder.AddContent(37, ChildContent);

        // The -inv rule differs from the visible one only by visibility:hidden, which is how
        // visibles hides the tooltip without unmounting it; the html and body overflow rule
        // applies to the whole page while this block is present.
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

    .e-tooltip-css-guideprodcost {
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

    .e-tooltip-css-guideprodcost-inv {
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

    .greyOutguideprodcost {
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
    /// Detaches checkVisX from every guide before emptying gm.guides, which OnAfterRenderAsync
    /// refills, because after Clear those guides can no longer be reached to unsubscribe; it then
    /// disposes the tooltip and ObjectReference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        foreach (var guide in gm.guides)
        {
            if (guide != null)
            {
                guide.PropertyChanged -= this.checkVisX;
            }
        }
        if (gm != null)
        {
            if (gm.guides != null)
            {
                gm.guides.Clear();
            }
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
    /// Mirrors DisposeAsync step for step, so a change to either cleanup path has to be made in
    /// both.
    /// </summary>
    public async void Dispose()
    {
        foreach (var guide in gm.guides)
        {
            if (guide != null)
            {
                guide.PropertyChanged -= this.checkVisX;
            }
        }
        if (gm != null)
        {
            if (gm.guides != null)
            {
                gm.guides.Clear();
            }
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
