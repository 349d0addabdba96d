/*
 * Shows a guide tooltip for the element named by targetID and keeps its visibility in step with
 * guide records held by the injected gm. After the first render it sets a token, reads a company
 * value from "/GetAllCompanyCatId", asks gm.getNextGuidePopup for the guide matching id, adds it
 * to gm.guides and takes its initial visibility and message from that record. While the record's
 * hasCompleted is "0", any change to it re-fetches the guide and shows or hides the tooltip again.
 * Dismissing marks the matching gm.guidesLocal entry "1" and sends the update. Disposal
 * unsubscribes the handlers and clears gm.guides.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Buttons;
using System.ComponentModel;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using Newtonsoft.Json;
using System.Net.Http.Json;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.RichTextEditor;
using Microsoft.JSInterop;



namespace mibetix.UIComponents.Components.GenericControls.TextBox
{

    [Route("/GenericControls/TextBox")]
    public partial class GuideNotificationTrades : ComponentBase, IDisposable, IAsyncDisposable
    {


        #region GuideNotificationSide
        /// <summary>
        /// Both disposal paths dispose this with a null-conditional call, so it may stay null.
        /// </summary>
        private DotNetObjectReference<GuideNotificationTrades> ObjectReference;
        /// <summary>
        /// Set to true only at the end of the first-render setup in OnAfterRenderAsync.
        /// </summary>
        private bool shouldRender;
        public bool isOpen = false;
        public string warningText;
        private SfToast? ToastObjHE;
        public void OnTooltipRender(TooltipEventArgs args)
        {

        }
        public bool? styleCol = null;
        private SfTooltip toolTipG;
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; } = false;
        [Parameter] public Action<string> guideOpened { get; set; }
        private async void Opened(TooltipEventArgs args)
        {



        }
        private async void OnCollisions(TooltipEventArgs args)
        {




        }
        /// <summary>
        /// Strips every '#' from targetID before raising guideOpened, so "#step1" is passed as
        /// "step1". Nothing is raised when the callback or targetID is null.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {

            if (guideOpened != null && targetID != null)
            {
                guideOpened(targetID.Replace("#", ""));
            }


        }
        [Parameter] public string zind { get; set; } = "1222";
        [Parameter] public string dataPass { get; set; } = "";

        [Parameter] public bool greyedOut { get; set; } = true;
        [Parameter] public string conelement { get; set; } = "body";
        [Parameter] public bool top { get; set; } = true;

        [Inject] public IJSRuntime JsRuntime { get; set; }



        [Parameter] public string targetID { get; set; }
        [Parameter] public Syncfusion.Blazor.Popups.Position position { get; set; }
        public ScreenSizeJSInterop JSscreen { get; set; }
        [Parameter] public bool hiZ { get; set; }
        [Parameter] public string id { get; set; }
        protected override async Task OnInitializedAsync()
        {

        }
        public string idPassPrev { get; set; } = null;
        public bool menuStatePrev { get; set; } = false;
        private int? CustomCustDropValuePrev { get; set; } = null;
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Drives whether the guide shows. The trigger methods, the guide handlers and the dismiss
        /// methods all write it.
        /// </summary>
        [Parameter] public bool visibles { get; set; } = false;
        [Parameter] public bool absol { get; set; } = false;
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private GuideMethodsTrades gm { get; set; }
        public bool overrideren { get; set; } = false;
        [Parameter] public bool isTopTooltip { get; set; } = false;
        [Parameter] public double? closeDelayShut { get; set; } = null;
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Opening fades in and closing fades out, each over 150 ms with no delay.
        /// </summary>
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
        public string zStyle = "e-tooltip-css-guide";































        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
            IsPrimary = true

        };
        [Parameter] public RenderFragment? ChildContent { get; set; }



        /// <summary>
        /// Detaches checkVisX from every guide before clearing the list, so no cleared record can
        /// still call back into this component.
        /// </summary>
        public async ValueTask DisposeAsync()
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
            toolTipG?.Dispose();

            ObjectReference?.Dispose();
        }

        public bool CanRender { get; set; } = false;
        public string companyID = "";
        private int ddParentID { get; set; }
        /// <summary>
        /// Only sets visibility and asks for a render. Unlike checkVisX, it does not call OpenAsync
        /// on the tooltip.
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
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// The setup runs once, on the first render. The token is set before the HTTP calls that
        /// follow.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)

            {
                await httpService.setToken();



                CancellationToken cancellationToken = default;
                System.Text.Json.JsonSerializerOptions jsonSerializerOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };


                // The response body is stored as is. updateWaitFlag does nothing while this is
                // still "".
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cancellationToken);
                // A null result adds nothing. If gm.guides already holds an entry with this id,
                // the FirstOrDefault below finds that earlier entry rather than next.
                var next = await gm.getNextGuidePopup(id, companyID.ToString());
                if (next != null)
                {
                    gm.guides.Add(next);
                }
                try
                {
                    var matchhere2 = gm.guides.FirstOrDefault(x => x.id == id);
                    if (matchhere2 != null)
                    {
                        // Only guides not yet completed get live updates. A completed guide still
                        // gets its initial visibility from checkVisXInit.
                        if (matchhere2.hasCompleted == "0")
                        {
                            matchhere2.PropertyChanged += checkVisX;

                        }
                        // This is async void and is not awaited, so shouldRender can become true
                        // before the tooltip has opened.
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
        /// Reads the guide already in gm.guides and does not fetch it again. If no entry matches
        /// id, the NullReferenceException is caught and nothing changes. Hiding here sets visibles
        /// without asking for a render.
        /// </summary>
        private async void checkVisXInit()
        {
            try
            {


                var guide = gm.guides.FirstOrDefault(x => x.id == id);
                dataPass = guide.guideMessage;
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
                    await InvokeAsync(() => StateHasChanged());
                }
            }
            catch (Exception ex)
            {

            }


        }
        /// <summary>
        /// Runs on any property change of a subscribed guide and fetches the next guide again
        /// instead of reading the sender. InvokeAsync is used because the event can fire outside
        /// the renderer's context. A null result leaves the display as it is.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            try
            {
            var guide = await gm.getNextGuidePopup(id, companyID.ToString());
            if (guide == null)
            {
                return;
            }
            dataPass = guide.guideMessage;
            if (!guide.show)
            {
                visibles = false;
                await InvokeAsync(StateHasChanged);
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
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Returns false when companyID is still empty or the call throws. Otherwise it passes "0"
        /// for this id, closes the tooltip, clears isOpen and returns true.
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
                catch (Exception e)
                {
                    return false;
                }



            }
            return false;
        }
        
        /// <summary>
        /// Only a visible guide is marked "1" in gm.guidesLocal and sent with that entry's
        /// tableName. If no local entry matches id, the assignment throws before the update is
        /// sent. The guide is still hidden, because that exception is caught inside.
        /// </summary>
        public async void dismissTT(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            try
            {



                if (visibles)
                {
                    try
                    {

                        // The same entry is looked up again on the next call to read its
                        // tableName.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";



                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);


                    }
                    catch (Exception r)
                    {

                    }
                }
                visibles = false;
                StateHasChanged();
            }
            catch (Exception r)
            {

            }

        }
        /// <summary>
        /// Works like dismissTT but first waits delay milliseconds when given, so 500 waits half a
        /// second. Visibility is checked before the wait, so a guide hidden during the delay is
        /// still marked "1".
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
                    catch (Exception r)
                    {

                    }
                }
                // Runs whether or not the update succeeded, so the guide always ends up hidden.
                visibles = false;
                StateHasChanged();
            }
            catch (Exception r)
            {

            }
        }


        /// <summary>
        /// Disposes only ObjectReference. It leaves the guide subscriptions and the tooltip in
        /// place.
        /// </summary>
        public async void DisposeOld()
        {


            ObjectReference?.Dispose();

        }
        /// <summary>
        /// Follows the same steps as DisposeAsync. If both run, the second pass finds gm.guides
        /// already empty, so its loop has nothing to detach.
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
            toolTipG?.Dispose();

            ObjectReference?.Dispose();
        }
        #endregion
    }
}
