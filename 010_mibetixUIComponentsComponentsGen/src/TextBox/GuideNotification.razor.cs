/*
 * Wraps the child content with a Syncfusion tooltip that shows a guide message for a target
 * element until the server records the guide as dismissed. On the first render it fetches a
 * company id and loads the guide record for `id`; when that record says the guide is completed, it
 * sets `styleCol` so the tooltip is left out of the render tree. OnParametersSet checks the record
 * again when `id` or the cascaded menu state changes, or when `overrideren` is set, and opens or
 * closes the tooltip from `hasCompleted` and `waitflag`. The `shouldRender` field is set in those
 * lifecycle steps and returned by ShouldRender, so it also decides whether later StateHasChanged
 * calls re-render. Callers open and close the guide through the public trigger and update methods,
 * and the Dismiss button records completion through updateCompleted.
 */
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net.Http;
using Syncfusion.Blazor.Notifications;
using Microsoft.JSInterop;
using System.Threading;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Global;
using mibetix.shared.ModelsEx;


namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public class GuideNotification : ComponentBase, IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<GuideNotification> ObjectReference;
        /// <summary>
        /// Set from the change check in OnParametersSet and forced to true after the first-render
        /// load. ShouldRender returns it, so StateHasChanged calls from the trigger methods
        /// re-render only while it is still true.
        /// </summary>
        private bool shouldRender;

        /// <summary>
        /// Records whether this component last opened the tooltip. The trigger methods open only
        /// when it is false, and each close path in the file sets it back to false.
        /// </summary>
        public bool isOpen = false;
        /// <summary>
        /// A change in this cascaded value, compared with `menuStatePrev`, makes OnParametersSet
        /// load the guide record again even when `id` is unchanged.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }


        [Parameter]
        public int tabIDs { get; set; } = -1;
        /// <summary>
        /// Passed to the tooltip as its Target. OnOpen removes every '#' before reporting it, so
        /// "#saveBtn" is reported as "saveBtn".
        /// </summary>
        [Parameter]
        public string targetID { get; set; }

        /// <summary>
        /// Called from OnOpen with the target id after the '#' characters are removed; nothing is
        /// called when it is null.
        /// </summary>
        [Parameter]
        public Action<string> guideOpened { get; set; }



        public string warningText;
        SfToast ToastObjHE;

        public string companyID;


        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// When true, the trigger methods switch to the e-tooltip-css-highZ class (z-index 3001)
        /// instead of e-tooltip-css-guide (z-index 3102) before opening.
        /// </summary>
        [Parameter]
        public bool hiZ { get; set; }

        /// <summary>
        /// Key of the guide record, passed to getGuidePopup and to every update call together with
        /// the company id.
        /// </summary>
        [Parameter]
        public string id { get; set; }
        public string idPassPrev { get; set; }
        public bool menuStatePrev { get; set; }
        /// <summary>
        /// Null until the first-render load finishes. BuildRenderTree tests `!= true`, so the
        /// tooltip is rendered while this is null or false and dropped only when it is true.
        /// </summary>
        public bool? styleCol;
        SfTooltip toolTipG;
        private int? CustomCustDropValuePrev { get; set; }

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        /// <summary>
        /// One-shot flag: setting it to true makes the next OnParametersSet run the check even when
        /// `id` and menu state are unchanged. That same call sets it back to false straight away.
        /// </summary>
        public bool overrideren { get; set; }

        [Parameter] public bool isTopTooltip { get; set; }
        /// <summary>
        /// Passed as CloseDelay only when it has a value; otherwise the tooltip keeps its own
        /// default.
        /// </summary>
        [Parameter] public double? closeDelayShut { get; set; }

        protected override async void OnParametersSet()
        {
            // The check is needed when `id` differs from the last stored id, when menu state
            // flips, or when the override flag is set. When none of these hold, both the lookup
            // and rendering are skipped.
            shouldRender = id != idPassPrev || menuState != menuStatePrev || overrideren;
            menuStatePrev = menuState;
            // A null id is stored as "". Because null != "", a component whose id stays null
            // counts as changed on every parameter set.
            idPassPrev = id == null ? "" : id;
            overrideren = false;
            if (shouldRender)
            {
                // Does nothing until BuildRenderTree has captured `toolTipG`, so the check cannot
                // run before the tooltip has rendered at least once.
                if (toolTipG != null)
                {
                    // Any failure in the token, company-id, lookup or tooltip calls is swallowed,
                    // and the tooltip stays in whatever state it already had.
                    try
                    {

                    await httpService.setToken();
                    CancellationToken ct = new CancellationToken();
                    JsonSerializerOptions op = new JsonSerializerOptions();
                    op.PropertyNameCaseInsensitive = false;
                    op.ReferenceHandler = ReferenceHandler.Preserve;
                    op.MaxDepth = 128;
                    // The raw response string becomes `companyID`. It is fetched again on each
                    // check and later reused by the update and trigger methods.
                    companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", ct);
                    mibetix.shared.Helpers.GuideMethods gm = new mibetix.shared.Helpers.GuideMethods();
                    mibetix.shared.ModelsEx.guideMessageData guidedata = await gm.getGuidePopup(id, companyID.ToString());
                    // Decision table: hasCompleted "0" with waitflag other than "1" opens the
                    // tooltip; hasCompleted "0" with waitflag "1" closes it; hasCompleted "1"
                    // closes it. Any other value, or a null record, changes nothing.
                    if(guidedata != null)
                    {
                        if( guidedata.hasCompleted == "0")
                        {
                            if (guidedata.waitflag != "1")
                            {
                                if (toolTipG != null)
                                {
                                    // The position is recalculated and the tooltip refreshed
                                    // before opening, so it is placed against the target as it is
                                    // now.
                                    await toolTipG.RefreshPositionAsync();
                                    await toolTipG.RefreshAsync();
                                    await toolTipG.OpenAsync();
                                }
                                isOpen = true;
                            }
                            else
                            {
                                if (toolTipG != null)
                                {
                                    await toolTipG.CloseAsync();
                                }
                                isOpen = false;
                            }
                        }
                        if (guidedata.hasCompleted == "1")
                        {
                            if (toolTipG != null)
                            {
                                await toolTipG.CloseAsync();
                            }
                            isOpen = false;
                        }
                    }
                    }
                    catch (Exception)
                    {
                    }
                 

                }

            }
        }
        /// <summary>
        /// Controls re-renders only. Blazor ignores it for the first render, so the first-render
        /// load always has a rendered tooltip to work with.
        /// </summary>
        protected override bool ShouldRender()
        {

            return shouldRender;

        }

        public bool CanRender { get; set; }
        private int ddParentID { get; set; } = 0;



        /// <summary>
        /// Only stores the selector and does not re-render. The tooltip's Target changes on the
        /// next render that rebuilds its attributes.
        /// </summary>
        public async void setTargetID(string id)
        {
            targetID = id;
        }


        public bool Checked { get; set; } = true;
        /// <summary>
        /// Handler for the Dismiss button. The Task&lt;bool&gt; result from updateCompleted is not
        /// checked here.
        /// </summary>
        public async void OnClickHandler()
        {

            await updateCompleted();

        }
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton()
        {
            Content = "Save",
            IsPrimary = true,
        };


        /// <summary>
        /// Open and close both run for 500 ms with no delay and no visual effect.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel
        {
            Open = new TooltipAnimationSettings { Delay = 0, Duration = 500, Effect = Effect.None },
            Close = new TooltipAnimationSettings { Delay = 0, Duration = 500, Effect = Effect.None }
        };
        /// <summary>
        /// CSS class applied to the tooltip. triggerOpen and triggerReOpen overwrite it from `hiZ`
        /// just before opening.
        /// </summary>
        public string zStyle = "e-tooltip-css-guide";
        /// <summary>
        /// Message text shown in the tooltip's heading. It stays empty until a trigger method
        /// copies `guideMessage` from the record.
        /// </summary>
        public string dataPass = "";


        /// <summary>
        /// Runs on each tooltip render and asks it to recompute its position; the returned task is
        /// not awaited.
        /// </summary>
        public void OnTooltipRender(TooltipEventArgs args)
        {
            toolTipG.RefreshPositionAsync();
        }
        private async void Opened(TooltipEventArgs args)
        {
        }
        /// <summary>
        /// Reports the opened target to the parent, but only when both the callback and `targetID`
        /// are set.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
            {
                guideOpened(targetID.Replace("#", ""));
            }
        }

        /// <summary>
        /// styleCol = true makes BuildRenderTree leave out the tooltip, so after this only
        /// ChildContent and the styles render. Then sends "1" for this id to record completion.
        /// Returns false if closing or the call throws.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> updateCompleted()
        {
            try
            {
                mibetix.shared.Helpers.GuideMethods gm = new mibetix.shared.Helpers.GuideMethods();
                if (toolTipG != null) { await toolTipG.CloseAsync(); }
                isOpen = false;
                styleCol = true;
                this.StateHasChanged();
                // Uses the `companyID` loaded during a lifecycle step. If none has been loaded
                // yet, calling ToString on null throws and the method returns false.
                await gm.uncompleteGuidePopups(null, id, "1", companyID.ToString());
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores "0" for this id so the guide counts as not completed, then closes the tooltip.
        /// The server call comes first, so if it throws the tooltip stays open and false is
        /// returned. Because `styleCol` is untouched, the tooltip stays in the render tree and can
        /// be reopened.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> updateUnCompleted()
        {
            try
            {
                mibetix.shared.Helpers.GuideMethods gm = new mibetix.shared.Helpers.GuideMethods();
                await gm.uncompleteGuidePopups(null, id, "0", companyID.ToString());
                if (toolTipG != null) { await toolTipG.CloseAsync(); }
                isOpen = false;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Calls the wait-flag update with "0" for this id and then closes the tooltip. As in
        /// updateUnCompleted, a failing call leaves the tooltip open and returns false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> updateWaitFlag()
        {
            try
            {
                mibetix.shared.Helpers.GuideMethods gm = new mibetix.shared.Helpers.GuideMethods();
                await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());
                if (toolTipG != null) { await toolTipG.CloseAsync(); }
                isOpen = false;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }





        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Closes first so `isOpen` is false, then reloads the record and opens again if it still
        /// qualifies. A null record or a missing tooltip reference ends in the catch and returns
        /// false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> triggerReOpen()
        {
            if (toolTipG != null)
            {
                await toolTipG.CloseAsync();
                isOpen = false;
            }
            try
            {
                // A null or empty id does no lookup and returns true.
                if(id != null && id != "")
                {
                    mibetix.shared.Helpers.GuideMethods gm = new mibetix.shared.Helpers.GuideMethods();
                    mibetix.shared.ModelsEx.guideMessageData guidedata = await gm.getGuidePopup(id, companyID.ToString());
                    dataPass = guidedata.guideMessage;

                    if (guidedata.hasCompleted == "0" && guidedata.waitflag != "1" && !isOpen)
                    {

                        if (!hiZ)
                        {
                            zStyle = "e-tooltip-css-guide";

                        }
                        else
                        {
                            zStyle = "e-tooltip-css-highZ";

                        }

                        await toolTipG.OpenAsync();
                        isOpen = true;
                        this.StateHasChanged();
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Closes only when the tooltip reference exists, and always returns true.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> triggerClose()
        {
            if (toolTipG != null)
            {
                await toolTipG.CloseAsync();
                isOpen = false;
            }

            return true;
        }
        /// <summary>
        /// Unlike triggerReOpen, it does not close first, so a guide that is already open (`isOpen`
        /// true) is left alone. A null record is skipped and the method returns true.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> triggerOpen(bool fromParts = false)
        {
            try
            {
                if(id != null && id != "")
                {
                    mibetix.shared.Helpers.GuideMethods gm = new mibetix.shared.Helpers.GuideMethods();
                    mibetix.shared.ModelsEx.guideMessageData guidedata = await gm.getGuidePopup(id, companyID.ToString());
                    if(guidedata != null)
                    {
                        dataPass = guidedata.guideMessage;
                    }

                    if(guidedata != null)
                    {
                        if (guidedata.hasCompleted == "0" && guidedata.waitflag != "1" && !isOpen)
                        {

                            if (!hiZ)
                            {
                                zStyle = "e-tooltip-css-guide";

                            }
                            else
                            {
                                zStyle = "e-tooltip-css-highZ";

                            }
                            // With `fromParts`, the tooltip opens only if JavaScript reports that
                            // the target element exists. If it does not exist, the tooltip is
                            // closed instead.
                            if (fromParts)
                            {
                                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                                bool isExists = await JSscreen.guideTargetExists(targetID);
                                if (isExists)
                                {
                                    if (toolTipG != null)
                                    {
                                        await toolTipG.OpenAsync();
                                    }
                                    isOpen = true;
                                }
                                else
                                {
                                    if (toolTipG != null)
                                    {
                                        await toolTipG.CloseAsync();
                                    }
                                    isOpen = false;
                                }
                            }
                            else
                            {
                                if (toolTipG != null)
                                {
                                    await toolTipG.OpenAsync();
                                }
                                isOpen = true;
                            }




                            // Pushes the new `zStyle` and `dataPass` into the markup, but this
                            // only takes effect while ShouldRender returns true.
                            this.StateHasChanged();
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }



        /// <summary>
        /// Runs the guide lookup once, after the first render. A completed record hides the
        /// tooltip; a null record or any other state keeps it. Forcing `shouldRender` to true makes
        /// the StateHasChanged that follows actually render the new `styleCol`.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender == true)
            {

                await httpService.setToken();
                CancellationToken ct = new CancellationToken();
                JsonSerializerOptions op = new JsonSerializerOptions();
                op.PropertyNameCaseInsensitive = false;
                op.ReferenceHandler = ReferenceHandler.Preserve;
                op.MaxDepth = 128;
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", ct);
                mibetix.shared.Helpers.GuideMethods gm = new mibetix.shared.Helpers.GuideMethods();
                mibetix.shared.ModelsEx.guideMessageData guidedata = await gm.getGuidePopup(id, companyID.ToString());
                // For example, hasCompleted "1" gives styleCol true and the tooltip is removed;
                // hasCompleted "0", or no record, gives false and the tooltip stays.
                if (guidedata != null && guidedata.hasCompleted == "1")
                {
                    styleCol = true;
                }
                else
                {
                    styleCol = false;
                }
                shouldRender = true;
                this.StateHasChanged();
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
        /// Sequence numbers are fixed literals, so the conditional CloseDelay at 10 and the whole
        /// optional tooltip block keep stable positions across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (styleCol != true)
            {
                builder.OpenComponent<SfTooltip>(0);
                builder.AddAttribute(1, "WindowCollision", true);
                builder.AddAttribute(2, "Animation", Animation);
                builder.AddAttribute(3, "Target", targetID);
                // The style block below gives #tooltip-menu `visibility: collapse`.
                builder.AddAttribute(4, "ID", "tooltip-menu");
                builder.AddAttribute(5, "Height", "132px");
                builder.AddAttribute(6, "Width", "250px");
                builder.AddAttribute(7, "CssClass", zStyle);
                builder.AddAttribute(8, "OnRender", EventCallback.Factory.Create<TooltipEventArgs>(this, OnTooltipRender));
                builder.AddAttribute(9, "IsSticky", true);
                if (closeDelayShut.HasValue)
                {
                    builder.AddAttribute(10, "CloseDelay", closeDelayShut.Value);
                }
                builder.AddAttribute(11, "OpensOn", "Click");
                builder.AddAttribute(12, "Opened", EventCallback.Factory.Create<TooltipEventArgs>(this, Opened));
                builder.AddAttribute(13, "OnOpen", EventCallback.Factory.Create<TooltipEventArgs>(this, OnOpen));
                // The template content holds the message heading and a Dismiss button wired to
                // OnClickHandler.
                builder.AddAttribute(14, "ChildContent", (RenderFragment)(tooltipBuilder =>
                {
                    tooltipBuilder.OpenComponent<TooltipTemplates>(15);
                    tooltipBuilder.AddAttribute(16, "Content", (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.OpenElement(17, "div");
                        contentBuilder.AddAttribute(18, "id", "democontent");
                        contentBuilder.AddAttribute(19, "class", "democontentGN");
                        contentBuilder.OpenElement(20, "div");
                        contentBuilder.AddAttribute(21, "class", "info");
                        contentBuilder.OpenElement(22, "h5");
                        contentBuilder.AddAttribute(23, "style", "margin-top:5px;font-size: small;font-weight: 400");
                        contentBuilder.AddContent(24, dataPass);
                        contentBuilder.CloseElement();
                        contentBuilder.OpenComponent<SfButton>(25);
                        contentBuilder.AddAttribute(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClickHandler()));
                        contentBuilder.AddAttribute(27, "CssClass", "butItem e-warning mb-2 e-large");
                        contentBuilder.AddAttribute(28, "Content", "Dismiss");
                        contentBuilder.CloseComponent();
                        contentBuilder.CloseElement();
                        contentBuilder.CloseElement();
                    }));
                    tooltipBuilder.CloseComponent();
                }));
                // Stores the rendered tooltip instance that the lifecycle and trigger methods call
                // into; it stays null until the tooltip has rendered.
                builder.AddComponentReferenceCapture(29, value => toolTipG = (SfTooltip)value);
                builder.CloseComponent();
            }
            // Child content and styles are emitted after the optional tooltip, so they still
            // render when `styleCol` removes it.
            builder.AddContent(30, ChildContent);
            builder.AddMarkupContent(31, GuideStyles);
        }

        /// <summary>
        /// Emitted on every render, so while the component is on the page these rules apply
        /// page-wide, including `overflow: hidden` on html, body and #container.
        /// </summary>
        private const string GuideStyles = @"<style>
    html,
    body,
    #container {
        overflow: hidden;
    }

      .ToastTopE {
        background-color: #4caf508f !important;
    }


     .e-tooltip-css-guide {
       /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: 3102!important;
        border-radius: 10px;
       /* overflow:hidden;*/
    }


    #tooltip-menu2{
        Visibility:visible;
    }

    #tooltip-menu{
        visibility:collapse;
    }

     .e-tooltip-css-highZ {
       /* filter: drop-shadow(2px 5px 5px rgba(0, 0, 0, 0.25));*/
        border: none !important;
        background-color: #a734aec7 !important;
        opacity: 1 !important;
        z-index: 3001 !important;
        border-radius: 10px;
        }

    .text {
        text-transform: capitalize;
        width: 155px;
    }
    .democontentGN {
        display: flex;
        align-items: center;
        justify-content: center;
        height: 100%;
        overflow:hidden;
    }
    #bird {
        padding-top: 4px;
    }
    .info a {
        color: #2FA1E3;
    }
    .info {
        padding-left: 11px;
        padding-right: 11px;
    }

    .butItem {
        font-size: small !important;
    }

    .e-tooltip-wrap .e-tip-content {
        border-radius: 10px;
    }

    .pTTBC{
        border-radius: 10px;
    }

</style>";

        [Parameter]
        public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// Both disposal paths release the same object reference, but only when it has been set.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }
        }
    }
}
