/*
 * Shows a guide tooltip for one guide id and keeps its visibility in step with guide records held
 * by the injected guide helper. On the first render it sets the HTTP token, reads a company id
 * string from an endpoint, and asks the helper for the next guide popup for this id and company.
 * It adds the result to the helper's guides list and subscribes to change notifications on guides
 * not yet completed. Each such change fetches the guide again and updates the text and the
 * visibles flag. Dismissing or completing marks the matching guidesLocal entry as "1" and sends an
 * update, and disposal detaches the handlers and clears the guides list.
 */
using Syncfusion.Blazor.Data;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components;
using System.ComponentModel;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public partial class GuideNotificationBasicTakeOffsMeasure : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<GuideNotificationBasicTakeOffsMeasure> ObjectReference = null;
        private bool shouldRender;
        public bool isOpen = false;
        public string warningText;
        private SfToast ToastObjHE;
        public bool? styleCol = null;
        private SfTooltip toolTipG;
        public string companyID;
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public string targetID { get; set; }
        [Parameter] public Position position { get; set; }
        [Parameter] public Action<string> guideOpened { get; set; }
        public ScreenSizeJSInterop JSscreen { get; set; }
        [Parameter] public bool hiZ { get; set; } = false;
        [Parameter] public string? zind { get; set; } = "1222";
        [Parameter] public bool greyedOut { get; set; } = true;

        [Parameter] public string id { get; set; }

        public string idPassPrev { get; set; } = null;
        public bool menuStatePrev { get; set; } = false;
        private int? CustomCustDropValuePrev { get; set; } = null;
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Holds the guide message text, overwritten from the guide record each time visibility is
        /// evaluated.
        /// </summary>
        [Parameter] public string dataPass { get; set; } = "";
        /// <summary>
        /// Visibility flag for the tooltip; the trigger methods, the guide's show value and the
        /// dismiss paths all set it.
        /// </summary>
        [Parameter] public bool visibles { get; set; } = false;
        [Parameter] public bool absol { get; set; } = false;
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private mibetix.shared.Helpers.GuideMethodsTakeOffsMeasure gm { get; set; }
        public bool overrideren { get; set; }
        [Parameter] public bool isTopTooltip { get; set; } = false;
        [Parameter] public double? closeDelayShut { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string conelement { get; set; } = "body";
        [Parameter] public bool top { get; set; } = true;

        public bool CanRender { get; set; } = false;
        /// <summary>
        /// Fades the tooltip in and out over 150 ms each, with no delay.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel()
        {
            Open = new TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeIn
            },
            Close = new TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Effect.FadeOut
            }
        };

        private int ddParentID { get; set; } = 0;

        public void OnTooltipRender(TooltipEventArgs args)
        {
        }
        private async void OnCollisions(TooltipEventArgs args)
        {
        }
        /// <summary>
        /// A new ScreenSizeJSInterop is made on every open and given the event args; exceptions are
        /// caught here because an async void method cannot pass them to a caller.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.Open(args);
            }
            catch (Exception e)
            {
            }
        }

        private async void Opened(TooltipEventArgs args)
        {
        }
        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Sets the flag and requests a render; the method finishes without awaiting anything and
        /// always returns true.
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
        /// <summary>
        /// Behaves the same as triggerReOpen.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            //here we want all ajax stuff including place tool tips after everything is rendered to screen

            if (firstRender)
            {
                // The token is set before the company id request and the guide lookups that
                // follow.
                await httpService.setToken();
                CancellationToken cancellationToken = default;
                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The whole response body is used as the company id string with no parsing.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);

                // A null result is not added, so the lookup below can only find an entry the
                // guides list already holds, or none.
                var guide = await gm.getNextGuidePopup(id, companyID.ToString());

                if (guide != null)
                {
                    gm.guides.Add(guide);
                }

                try
                {
                    // If several entries share this id, the first one in the list is used.
                    guideMessageData? gm1 = gm.guides.FirstOrDefault(x => x.id == id);
                    if (gm1 != null)
                    {
                        // Only guides with hasCompleted "0" get the change handler; completed
                        // guides still get one visibility pass through checkVisXInit.
                        if (gm1.hasCompleted == "0")
                        {
                            gm1.PropertyChanged += checkVisX;

                        }
                        checkVisXInit();
                    }
                }
                catch (Exception e)
                {

                }
                shouldRender = true;
            }
        }
        /// <summary>
        /// Reads the guide for this id from the list; if none exists, guide is null and the
        /// resulting exception is swallowed, leaving visibles unchanged.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == id);
                dataPass = guide.guideMessage;
                // When show is false the flag is cleared, but this method requests no render for
                // that case.
                if (!guide.show)
                {
                    visibles = false;
                }
                if (guide.show)
                {
                    visibles = true;
                    if (toolTipG != null)
                    {
                        await toolTipG.OpenAsync();

                    }
                    // InvokeAsync runs StateHasChanged on the renderer's context, since this async
                    // void method may continue elsewhere after its awaits.
                    await InvokeAsync(() => StateHasChanged());
                }
            }
            catch(Exception e)
            {

            }
        }
        /// <summary>
        /// Runs on any property change of a subscribed guide, but ignores the changed object and
        /// asks the helper for a fresh guide; that guide is not added to the list.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            var guide = await gm.getNextGuidePopup(id, companyID.ToString());
            // A null guide leaves the text, the flag and the tooltip as they were.
            if (guide == null)
            {
                return;
            }
            dataPass = guide.guideMessage;
            if (!guide.show)
            {
                visibles = false;
                await InvokeAsync(() => StateHasChanged());
            }
            if (guide.show)
            {
                visibles = true;
                if (toolTipG != null)
                {
                    await toolTipG.OpenAsync();

                }
                await InvokeAsync(() => StateHasChanged());
            }
        }


        /// <summary>
        /// Returns false when companyID is the empty string or the helper call throws. A null
        /// companyID passes the check, then its ToString throws inside the try, so it also returns
        /// false.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());
                    // The tooltip is closed only after the wait flag call succeeds.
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
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Completion is recorded only if the tooltip is currently visible; the tooltip is hidden
        /// either way.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles)
                {
                    try
                    {

                        // Marks the local entry completed before sending "1" and its tableName;
                        // with no entry for this id the exception is swallowed and no update is
                        // sent.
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
        /// Same completion path as dismissTT, with an optional wait first. For example, delay 500
        /// waits half a second, then marks the guide. Visibility is checked before the wait, so the
        /// update still runs if the tooltip was hidden during it.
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
                    catch (Exception e)
                    {

                    }
                }
                ; visibles = false;
                StateHasChanged();

            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Disposes only the object reference, leaving the guide handlers and the tooltip in place.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Handlers are detached from each guide before the list is cleared; clearing first would
        /// drop the references while the guides still point back to this component.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var srcPage in gm.guides)
            {
                if (srcPage != null)
                {
                    srcPage.PropertyChanged -= checkVisX;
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
        /// Repeats the DisposeAsync steps so that the same cleanup happens on the synchronous
        /// dispose path.
        /// </summary>
        public async void Dispose()
        {

            foreach (var srcPage in gm.guides)
            {
                if (srcPage != null)
                {
                    srcPage.PropertyChanged -= checkVisX;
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
        public bool Checked { get; set; } = true;
        public string zStyle = "e-tooltip-css-guide";
        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
            IsPrimary = true
        };

    }
}
