/*
 * Shows a guide tooltip for one guide id and keeps its visibility in step with guide records held
 * by the injected `gm` service. On first render it sets the HTTP token, reads a company id string
 * from `/GetAllCompanyCatId`, and asks `gm` for the next guide popup for this id. Any result is
 * added to `gm.guides`, and the tooltip's visibility is then set from that guide's `show` flag. If
 * the guide is not yet completed, each of its property changes re-queries `gm` and updates
 * visibility again. Dismissing marks the matching `gm.guidesLocal` entry completed and posts that
 * to `gm`; disposal detaches the handlers and clears `gm.guides`.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

using Syncfusion.Blazor.Buttons;

using System.ComponentModel;
using System.Threading.Tasks;

using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;

using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using mibetix.shared;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public partial class GuideNotificationBasicTakeOffs : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Never assigned here; each dispose path releases it only when it is not null.
        /// </summary>
        private DotNetObjectReference<GuideNotificationBasicTakeOffs> ObjectReference;
        private bool shouldRender;
        /// <summary>
        /// Set back to false by `updateWaitFlag` once the wait flag has been posted and the tooltip
        /// closed.
        /// </summary>
        public bool isOpen = false;

        public string warningText;
        private Syncfusion.Blazor.Notifications.SfToast ToastObjHE;
        public bool? styleCol;

        [CascadingParameter(Name = "MenuState")] protected bool menuState { get; set; }

        private Syncfusion.Blazor.Popups.SfTooltip toolTipG;

        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public string targetID { get; set; }
        [Parameter]
        public Position position { get; set; }
        [Parameter]
        public Action<string> guideOpened { get; set; }

        [Parameter]
        public bool greyedOut { get; set; } = true;
        [Parameter]
        public string zind { get; set; } = "1222";
        /// <summary>
        /// Replaced with a new instance on every tooltip open in `OnOpen`.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }


        [Parameter]
        public string dataPass { get; set; } = "";
        [Parameter]
        public bool hiZ { get; set; }


        [Parameter]
        public string id { get; set; }

        public string idPassPrev { get; set; }

        [Parameter]
        public string conelement { get; set; } = "body";

        public bool menuStatePrev { get; set; }

        private int? CustomCustDropValuePrev { get; set; }

        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Holds the raw string body of `/GetAllCompanyCatId`, read once after first render and
        /// passed to every `gm` call; it stays null until that request finishes.
        /// </summary>
        public string companyID;
        [Parameter]
        public bool visibles { get; set; }
        [Parameter]
        public bool absol { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private GuideMethodsTakeOffs gm { get; set; }
        public bool overrideren { get; set; }
        [Parameter]
        public bool top { get; set; } = true;
        [Parameter]
        public bool isTopTooltip { get; set; }
        /// <summary>
        /// Fades the tooltip in and out over 150 ms each, with no delay before either starts.
        /// </summary>
        public Syncfusion.Blazor.Popups.AnimationModel Animation { get; set; } = new AnimationModel
        {
            Open = new TooltipAnimationSettings()
            { Delay = 0, Duration = 150, Effect = Effect.FadeIn },
            Close = new TooltipAnimationSettings()
            { Delay = 0, Duration = 150, Effect = Effect.FadeOut },
        };

        [Parameter]
        public double? closeDelayShut { get; set; }


        public bool CanRender { get; set; }

        private int ddParentID { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton()
        {
            Content = "Save",
            IsPrimary = true
        };
        public bool Checked { get; set; } = true;

        public string zStyle = "e-tooltip-css-guide";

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
        /// Builds a fresh interop wrapper on each open and passes the tooltip event to its `Open`;
        /// any exception from JS interop is caught here, so the tooltip still opens.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            try
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.Open(args);
            }
            catch (Exception ex)
            {

            }
        }

        protected async override Task OnInitializedAsync()
        {
        }


        /// <summary>
        /// Shows the tooltip and requests a re-render; the returned true carries no other
        /// information.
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

        /// <summary>
        /// `fromParts` does not change the result, so this behaves like `triggerReOpen`.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {

           
                visibles = true;




            this.StateHasChanged();
            return true;

        }



        protected override async Task OnAfterRenderAsync(bool firstRender)
        {



            if (firstRender)
            {

                // The token must be set before the company id request that follows.
                await httpService.setToken();

                // A default `CancellationToken` can never be cancelled, so the request runs to
                // completion or fails.
                var CTST = new System.Threading.CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", CTST);

                // A null result adds nothing, so the lookup below may still find an entry added
                // earlier under the same id.
                guideMessageData vv  =  await gm.getNextGuidePopup(id, companyID.ToString());
                if (vv != null)
                {
                    gm.guides.Add(vv);

                }

                try
                {

                    guideMessageData? localCheck = gm.guides.FirstOrDefault(x => x.id == id);

                    if (localCheck != null)
                    {

                        // Only guides whose `hasCompleted` is "0" get a change handler; completed
                        // guides are evaluated once below and then left alone.
                        if (localCheck.hasCompleted == "0")
                        {
                            localCheck.PropertyChanged += checkVisX;
                        }

                        // Runs whether or not a handler was attached, so the first visibility
                        // state is always taken from the stored guide.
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
        /// Reads the guide already stored in `gm.guides` instead of fetching again. If `show` is
        /// null, neither branch runs and visibility is left as it was.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {
                guideMessageData guide = gm.guides.FirstOrDefault(x => x.id == id);

                dataPass = guide.guideMessage;
                if (guide.show == false)
                {
                    visibles = false;

                }
            else  if (guide.show == true)
                {
                    visibles = true;

                    if (toolTipG != null)
                    {
                        // The tooltip reference exists only after it has rendered, so the open
                        // call is skipped until then.
                        await toolTipG.OpenAsync();

                    }

                    await InvokeAsync(StateHasChanged);

                }





            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The sender and property name are not used; any change on a subscribed guide triggers a
        /// fresh `getNextGuidePopup` call. A null result leaves the message and visibility
        /// unchanged.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            guideMessageData guide = await gm.getNextGuidePopup(id, companyID.ToString());

            if (guide == null)
            {
                return;
            }

            dataPass = guide.guideMessage;

            if (guide.show == false)
            {
                visibles = false;

                // The change event can be raised outside the renderer's context, so the re-render
                // is marshalled through `InvokeAsync`.
                await InvokeAsync(StateHasChanged);

            }
            else if (guide.show == true)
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
        /// Posts a wait flag of "0" for this guide and closes the tooltip. It returns false when
        /// `companyID` is empty or the call throws, and true otherwise.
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

            return false;

        }

        /// <summary>
        /// Only a visible guide is marked completed: its `gm.guidesLocal` entry gets "1", and the
        /// same value is posted with that entry's table name. The tooltip is hidden in every case,
        /// even when the update fails.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles)
                {
                    try
                    {

                        (gm.guidesLocal.FirstOrDefault(x => x.id == id)).hasCompleted = "1";

                        await gm.updateGuidePopups(null, id, "1",null,
                            companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                    }
                    catch (Exception ex)
                    {

                    }
                }

                visibles = false;
                StateHasChanged();
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Does the same as `dismissTT` but can be awaited and can wait first. For example,
        /// `updateCompleted(500)` waits half a second before marking the guide completed, and with
        /// no argument it marks it at once.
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

                        (gm.guidesLocal.FirstOrDefault(x => x.id == id)).hasCompleted = "1";

                        await gm.updateGuidePopups(null, id, "1", null , 
                            companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                    }
                    catch (Exception ex)
                    {

                    }
                }

                // Hiding happens even when the guide was not visible or the update threw.
                visibles = false;
                StateHasChanged();
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Releases only the object reference; guide handlers and the tooltip are left untouched.
        /// </summary>
        public async void DisposeOld()
        {



            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// The handlers must be detached before the list is cleared, because once the list is empty
        /// its guides can no longer be reached to unsubscribe them.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            if (gm.guides != null)
            {
                foreach (var item in gm.guides)
                {
                        if (item != null)
                        {
                            item.PropertyChanged -= checkVisX;

                        }
                 

                }

            }

            if (gm != null && gm.guides != null)
            {
                // Clearing empties the list on the injected `gm`, so anything else holding that
                // same instance sees no guides afterwards.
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
        /// Performs the same cleanup as `DisposeAsync`: detach handlers, clear the list, dispose
        /// the tooltip and release the reference.
        /// </summary>
        public async void Dispose()
        {

            if (gm.guides != null)
            {
                foreach (var item in gm.guides)
                {
                    if (item != null)
                    {
                        item.PropertyChanged -= checkVisX;

                    }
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
