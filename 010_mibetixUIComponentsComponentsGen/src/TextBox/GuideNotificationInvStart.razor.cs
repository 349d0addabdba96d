/*
 * Shows a one-time guide tooltip for the element with this component's id, driven by guide records
 * held in the injected GuideMethodsInvStart service. After the first render it loads a company id
 * over HTTP, asks the service for the next guide popup, adds it to the service's guides list and,
 * for an uncompleted guide, subscribes to its PropertyChanged so later changes refetch the guide
 * and reapply visibility. The visibles flag and dataPass text come from the guide's show flag and
 * message, and the tooltip is opened when it exists. Dismissing or completing marks the matching
 * guidesLocal record as completed and reports it through the service, while updateWaitFlag reports
 * a wait state and closes the tooltip. Disposal unsubscribes from every guide and clears the
 * shared guides list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public partial class GuideNotificationInvStart: IDisposable, IAsyncDisposable
    {
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        private DotNetObjectReference<GuideNotificationInvStart> ObjectReference;
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public string targetID { get; set; }
        [Parameter] public Syncfusion.Blazor.Popups.Position position { get; set; }
        /// <summary>
        /// Called from OnOpen with the target id stripped of every '#'.
        /// </summary>
        [Parameter] public Action<string> guideOpened { get; set; }
        public ScreenSizeJSInterop JSscreen { get; set; }
        private bool shouldRender;
        public bool isOpen;
        [Parameter] public bool hiZ { get; set; } = false;
        [Parameter] public string zind { get; set; } = "1222";
        [Parameter] public bool greyedOut { get; set; } = true;
        [Parameter] public string id { get; set; }
        public string idPassPrev { get; set; }
        public bool menuStatePrev { get; set; }
        int? CustomCustDropValuePrev { get; set; } = null;
        public string warningText;

        [Inject]
        mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        /// <summary>
        /// Drives whether the tooltip is shown; the trigger methods, the guide checks and the
        /// dismiss paths all write it and then re-render.
        /// </summary>
        [Parameter] public bool visibles { get; set; } = false;
        [Parameter] public bool absol { get; set; }
        /// <summary>
        /// Holds the guide message text, replaced from the guide record whenever visibility is
        /// rechecked.
        /// </summary>
        [Parameter] public string dataPass { get; set; } = "";
        SfToast ToastObjHE;
        [Parameter] public string conelement { get; set; } = "body";
        [Parameter] public bool top { get; set; } = true;
        [Parameter] public RenderFragment ChildContent { get; set; }
        /// <summary>
        /// Both fade effects start with no delay and run for 150 ms.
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
        public SfButton OkBtn = new SfButton()
        {
            Content = "Save",
            IsPrimary = true
        };
        public bool Checked { get; set; } = true;
        public bool? styleCol = null;
        public string zStyle = "e-tooltip-css-guide";
        [Inject] private System.Net.Http.HttpClient _httpClient { get; set; }
        public bool overrideren { get; set; } = false;
        [Inject] private GuideMethodsInvStart gm { get; set; }
        [Parameter] public bool isTopTooltip { get; set; } = false;
        [Parameter] public double? closeDelayShut { get; set; }
        private int ddParentID { get; set; }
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
        /// For targetID "#saveBtn", guideOpened receives "saveBtn"; nothing is raised when either
        /// the callback or targetID is null.
        /// </summary>
        async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID!=null)
            {
                guideOpened(targetID.Replace("#", ""));
            }
        }
        private SfTooltip toolTipG;
        public string companyID;
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Only sets visibles and re-renders; the returned true carries no other outcome.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true; //always do on button clicks etc., as things may be hidden when rendered - cannot keep track of everything! - hire ep could have gotten to any popup!
            StateHasChanged();

            return true;

        }
        public async Task<bool> triggerClose()
        {

            visibles = false; //always do on button clicks etc., as things may be hidden when rendered - cannot keep track of everything! - hire ep could have gotten to any popup!
            StateHasChanged();


            return true;

        }

        /// <summary>
        /// fromParts is accepted but does not change the result; this behaves like triggerReOpen.
        /// </summary>
        public async Task<bool> triggerOpen(bool fromParts = false)
        {
            visibles = true;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// The loading runs only once, after the first render, so toolTipG can already be bound
        /// when checkVisXInit tries to open it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await httpService.setToken();
                CancellationToken ct = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // The company id is kept as a string and passed with every later service call.
                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", ct);

                // A null result adds nothing, so the lookup below finds only a guide already held
                // in the shared list.
                guideMessageData gud = await gm.getNextGuidePopup(id, companyID.ToString());
                if (gud != null)
                {
                    gm.guides.Add(gud);
                }
                try
                {
                    var guideS = gm.guides.FirstOrDefault(x => x.id == id);
                    if(guideS != null)
                    {
                        // Only a guide whose hasCompleted is the string "0" gets the change
                        // handler; a completed guide is still checked once for visibility below.
                        if (guideS.hasCompleted=="0")
                        {

                            guideS.PropertyChanged += checkVisX;
                        }
                       

                        // Runs without being awaited, so the first-render work continues before
                        // the tooltip is opened.
                        checkVisXInit();
                    }
                    
                }
                catch(System.Exception  Ex)
                {

                }
                shouldRender = true;

            }
        }

        /// <summary>
        /// Reads the guide from the shared list rather than fetching it again; if no guide with
        /// this id exists, the resulting exception is caught and visibility is left unchanged.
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

                    // InvokeAsync is used because this async void method resumes after awaits and
                    // must re-render through the component's dispatcher.
                    if (toolTipG != null)
                        await toolTipG.OpenAsync();
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (System.Exception Ex)
            {

            }
        }

        /// <summary>
        /// Fires whenever the subscribed guide raises PropertyChanged; it ignores sender and asks
        /// the service for the guide again, then applies its show flag and message the same way as
        /// checkVisXInit.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {
            var guide = await gm.getNextGuidePopup(id, companyID.ToString());
            // A null fetch leaves the current visibility and message untouched.
            if (guide == null)
                return;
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
                    await toolTipG.OpenAsync();
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Returns true only when the wait-flag call and the close both complete without throwing.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {

            // Before the first render has loaded companyID it is null, so this test passes, the
            // ToString call throws inside the try, and false is returned.
            if (companyID != "")
            {
                try
                {
                    // Passes "0" where the completion paths pass "1".
                    await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());
                    if (toolTipG != null)
                        await toolTipG.CloseAsync();
                    isOpen = false;
                    return true;
                }
                catch (System.Exception Ex)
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
        /// Click handler: when visible, the guidesLocal record for this id is marked "1" and the
        /// update is sent with that record's tableName; a missing record throws inside the inner
        /// try, yet the tooltip is still hidden.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles)
                {
                        try
                        {
                            var guide = gm.guidesLocal.FirstOrDefault(x => x.id == id);
                            guide.hasCompleted = "1";

                            await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                        }
                        catch (System.Exception Ex)
                        {

                        }
                }
                visibles = false;//always do on button clicks etc., as things may be hidden when rendered - cannot keep track of everything! - hire ep could have gotten to any popup!
                StateHasChanged();
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// Same as dismissTT but may wait first; with delay 2000 it pauses 2000 ms before marking
        /// the guide completed, and hides the tooltip only after that pause.
        /// </summary>
        public async Task updateCompleted(int? delay=null)
        {

            try
            {
                if (visibles)
                {
                        try
                        {
                        if (delay != null)
                            await Task.Delay((int)delay);
                        var guide = gm.guidesLocal.FirstOrDefault(x => x.id == id);
                            guide.hasCompleted = "1";

                            await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);

                        }
                        catch (System.Exception Ex)
                        {

                        }
                }
                visibles = false;//always do on button clicks etc., as things may be hidden when rendered - cannot keep track of everything! - hire ep could have gotten to any popup!
                StateHasChanged();
            }
            catch (System.Exception ex)
            {
            }
        }
        /// <summary>
        /// Handlers are removed before the list is cleared, since after clearing the guides could
        /// no longer be reached to unsubscribe.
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
            // The list belongs to the injected service, so clearing it also removes guides that
            // any other holder of that service sees.
            if (gm != null && gm.guides != null)
                gm.guides.Clear();

            if (toolTipG != null)
                toolTipG.Dispose();
            if (ObjectReference != null)
                ObjectReference?.Dispose();


        }

        /// <summary>
        /// Delegates to Dispose so both disposal paths run the same cleanup.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            Dispose();
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        public bool CanRender { get; set; }
    }
}
