/*
 * A Blazor component's code-behind that shows a guide tooltip for the guide entry whose id matches
 * the `id` parameter. On the first render it sets the HTTP token, reads a company id string from
 * the server and asks the injected guide helper for the next guide popup. It adds that popup to
 * the helper's `guides` list and subscribes to the matching entry's PropertyChanged events while
 * that entry is not completed. Visibility is held in `visibles`: it follows the guide's `show`
 * value and the public trigger methods, and it is cleared on dismiss or completion, which also
 * marks the local guide entry completed and sends an update. Disposal unsubscribes from every
 * listed guide and clears the helper's list.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public partial class GuideNotificationEstimateLocation : IAsyncDisposable, IDisposable
    {
        #region Cascading Parameter for open Menu
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        #endregion
        /// <summary>
        /// Released by DisposeOld, DisposeAsync and Dispose whenever it is non-null.
        /// </summary>
        private DotNetObjectReference<GuideNotificationEstimateLocation> ObjectReference;
        private bool shouldRender;
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

       
        [Parameter] public string targetID { get; set; }
        [Parameter] public Position position { get; set; }
        [Parameter] public string zind { get; set; } = "1222";
        [Parameter] public string dataPass { get; set; } = "";
        /// <summary>
        /// Receives targetID with every '#' removed, so "#saveBtn" arrives as "saveBtn".
        /// </summary>
        [Parameter] public Action<string> guideOpened { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Opening and closing both fade over 150 ms with no delay.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel()
        {
            Open = new TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Syncfusion.Blazor.Popups.Effect.FadeIn
            },
            Close = new TooltipAnimationSettings()
            {
                Delay = 0,
                Duration = 150,
                Effect = Syncfusion.Blazor.Popups.Effect.FadeOut
            }
        };

        public ScreenSizeJSInterop JSscreen { get; set; }
        [Parameter]
        public bool hiZ { get; set; }
        [Parameter]
        public string id { get; set; }
        public string idPassPrev { get; set; }


        public bool menuStatePrev { get; set; }
        private int? CustomCustDropValuePrev { get; set; }
        public bool Checked { get; set; } = true;
        public string zStyle = "e-tooltip-css-guide";

        [Parameter]
        public bool greyedOut { get; set; } = true;
        [Parameter]
        public string conelement { get; set; } = "body";
        private SfToast ToastObjHE;
        [Inject]
        private HttpService httpService { get; set; }
        [Parameter]
        public bool visibles { get; set; }
        [Parameter]
        public bool absol { get; set; }

        [Parameter]
        public bool top { get; set; } = true;

        [Inject] HttpClient _httpClient { get; set; }
        [Inject] mibetix.shared.Helpers.GuideMethodsEstimateLocation gm { get; set; }

        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
            IsPrimary = true
        };

        public bool overrideren { get; set; } = false;
        [Parameter]
        public bool isTopTooltip { get; set; } = false;
        public bool? styleCol;
        SfTooltip toolTipG;
        [Parameter]
        public double? closeDelayShut { get; set; } = null;

        public bool isOpen = false;
        public bool CanRender { get; set; } = false;

        private int ddParentID { get; set; } = 0;
        public string warningText;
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
        /// The callback fires only when both guideOpened and targetID are set.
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
        /// Like triggerOpen and triggerClose, this only sets visibles, requests a re-render and
        /// always returns true.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true;
            this.StateHasChanged();
            return true;
        }
        public async Task<bool> triggerClose()
        {
            visibles = false;
            this.StateHasChanged();
            return true;

        }

        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            this.StateHasChanged();
            return true;
        }

        /// <summary>
        /// Setup runs once, after the first render, so a component reference such as toolTipG can
        /// already be bound when checkVisXInit tries to open it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions();
                options.PropertyNameCaseInsensitive = false;
                options.ReferenceHandler = ReferenceHandler.Preserve;
                options.MaxDepth = 128;

                // The raw response body is kept as the company id and passed to every later guide
                // helper call.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);

                // A null result is not added, so the lookup below only finds an entry that came
                // from this call or was already in the list.
                guideMessageData gg = await gm.getNextGuidePopup(id, companyID.ToString());
                if (gg != null)
                {
                    gm.guides.Add(gg);
                }

                // Any exception in the lookup or subscription is swallowed, and shouldRender is
                // still set afterwards.
                try
                {
                    // If several entries share this id, only the first one is used.
                    guideMessageData gd = gm.guides.FirstOrDefault(x => x.id == this.id);
                    if (gd != null)
                    {
                    // Only entries whose hasCompleted is the string "0" get the change handler,
                    // but checkVisXInit runs for completed entries too, so their initial
                    // visibility is still applied.
                    if (gd.hasCompleted == "0")
                    {
                        gd.PropertyChanged += checkVisX;
                    }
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
        /// Reads the cached entry instead of fetching again. If no entry matches, guide is null,
        /// the resulting exception is swallowed and visibles stays unchanged.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == this.id);
                dataPass = guide.guideMessage;
                if (!guide.show)
                {
                    visibles = false;
                }
                if (guide.show)
                {
                    visibles = true;
                    if (this.toolTipG != null)
                        await this.toolTipG.OpenAsync();
                    // InvokeAsync runs the re-render on the renderer's context, which matters
                    // because this async void method may continue after an await.
                    await InvokeAsync(StateHasChanged);
                }

            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Any property change on the subscribed entry triggers a fresh fetch from the guide helper
        /// rather than a read of the changed object. A null result leaves visibility and text as
        /// they were.
        /// </summary>
        private async void checkVisX(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            guideMessageData guide = await gm.getNextGuidePopup(this.id, companyID.ToString());
            if (guide == null)
                return;

            dataPass = guide.guideMessage;

            if (!guide.show)
                {
                    visibles = false;
                    await InvokeAsync(StateHasChanged);
                }
            if (guide.show == true)
                {
                    visibles = true;
                    if (this.toolTipG != null)
                        await this.toolTipG.OpenAsync();
                    await InvokeAsync(StateHasChanged);
                }

        }
        /// <summary>
        /// Sends the wait flag "0" for this guide, then closes the tooltip. It returns false when
        /// companyID is the empty string or when any step throws, for example when companyID is
        /// still null because first-render setup has not finished.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {

                    await gm.waitflagGuidePopups(null, this.id, "0", companyID.ToString());
                    if (this.toolTipG != null)
                        await this.toolTipG.CloseAsync();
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
        /// Only a visible tooltip marks its guidesLocal entry as completed ("1") and sends the
        /// update with that entry's tableName. Failures such as a missing local entry are
        /// swallowed, and the tooltip is hidden either way.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                //set all complete
                if (visibles)
                {
                    try
                    {
                        gm.guidesLocal.FirstOrDefault(x => x.id == this.id).hasCompleted = "1";

                        await gm.updateGuidePopups(null, this.id.ToString(), "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == this.id).tableName);
                    }
                    catch (Exception)
                    {

                    }
                }
                visibles = false;
                this.StateHasChanged();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// An awaitable version of dismissTT with an optional delay in milliseconds. For example,
        /// updateCompleted(2000) checks visibles first, then waits two seconds before marking the
        /// guide completed and hiding it.
        /// </summary>
        public async Task updateCompleted(int? delay =null)
        {
            try
            {
                //set all complete
                if (visibles)
                {
                    try
                    {
                        if (delay != null)
                        {
                           await Task.Delay((int)delay);
                        }

                        gm.guidesLocal.FirstOrDefault(x => x.id == this.id).hasCompleted = "1";

                        await gm.updateGuidePopups(null, this.id.ToString(), "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == this.id).tableName);
                    }
                    catch (Exception)
                    {

                    }
                }
                visibles = false;
                this.StateHasChanged();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Releases only the object reference and leaves the guide subscriptions in place.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Handlers are detached while the entries are still reachable through the list, since
        /// clearing the list first would leave them subscribed with no way to find them.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (guideMessageData g in gm.guides)
            {
                if (g != null)
                {
                    g.PropertyChanged -= checkVisX;
                }
            }
            if (gm != null && gm.guides != null)
            { 
                gm.guides.Clear();
            }
            // The tooltip is disposed here as well as by the framework's own component teardown.
            if (toolTipG != null)
                toolTipG.Dispose();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Performs the same teardown as DisposeAsync for callers that use the synchronous
        /// interface.
        /// </summary>
        public async void Dispose()
        {
            foreach (guideMessageData g in gm.guides)
            {
                if (g != null)
                {
                    g.PropertyChanged -= checkVisX;
                }
            }
            if (gm != null && gm.guides != null)
            { 
                gm.guides.Clear();
            }
            if (toolTipG != null)
                toolTipG.Dispose();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
