/*
 * A Blazor component that shows one guide popup as a tooltip and keeps its visibility in step with
 * the guide service's data. On first render it sets the HTTP token, reads a company id from the
 * server, asks the injected guide service for the next guide for this component's id, and adds
 * that guide to the service's shared guide list. It then shows or hides the popup from the guide's
 * show flag, and watches guides that are not yet completed for property changes, which trigger a
 * fresh lookup. Dismissing or completing the popup marks the matching local guide as completed and
 * posts that to the service. Disposal unhooks the handlers and clears the shared list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.ComponentModel;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Buttons;
using System.Text.Json;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public partial class GuideNotificationProductDetails : IAsyncDisposable, IDisposable
    {
        private DotNetObjectReference<GuideNotificationProductDetails> ObjectReference;
        bool shouldRender;
        [Parameter]
        public string zind { get; set; } = "1222";
        [Parameter]
        public string dataPass { get; set; } = "";
        [Parameter]
        public bool greyedOut { get; set; } = true;

        /// <summary>
        /// Only updateWaitFlag writes this field, setting it to false.
        /// </summary>
        public bool isOpen = false;
        [Parameter]
        public string conelement { get; set; } = "body";

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }


        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public string targetID { get; set; }


        [Parameter]
        public Position position { get; set; }

        public string? warningText;

        private SfToast ToastObjHE;

        [Parameter]
        public bool top { get; set; } = true;
        public ScreenSizeJSInterop JSscreen { get; set; }

        public bool? styleCol = null;

        private SfTooltip toolTipG;

        [Parameter]
        public bool hiZ { get; set; }

        [Parameter]
        public string id { get; set; }

        /// <summary>
        /// Holds the raw response body of /GetAllCompanyCatId from first render and is passed
        /// unchanged to every guide service call.
        /// </summary>
        public string companyID;
        public string idPassPrev { get; set; }

        public bool menuStatePrev { get; set; }

        private int? CustomCustDropValuePrev { get; set; }

        [Inject] private HttpService httpService { get; set; }

        /// <summary>
        /// Receives the target id with every '#' removed, so "#step1" arrives as "step1".
        /// </summary>
        [Parameter]
        public Action<string> guideOpened { get; set; }
        [Parameter]
        public bool visibles { get; set; }

        [Parameter]
        public bool absol { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [Inject]
        private GuideMethodsLogProductDetails gm { get; set; }

        public bool overrideren { get; set; } = false;

        [Parameter]
        public bool isTopTooltip { get; set; }
        /// <summary>
        /// Fades the tooltip in and out over 150 ms with no delay.
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel()
        {
            Open = new TooltipAnimationSettings()
            {
                Effect = Effect.FadeIn,
                Delay = 0,
                Duration = 150
            },
            Close = new TooltipAnimationSettings()
            {
                Effect = Effect.FadeOut,
                Delay = 0,
                Duration = 150
            }
        };

        [Parameter]
        public double? closeDelayShut { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };

        public bool Checked { get; set; } = true;
        public bool CanRender { get; set; }

        int ddParentID { get; set; }

        public string zStyle = "e-tooltip-css-guide";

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
        /// Fires the callback only when both the callback and targetID are set.
        /// </summary>
        async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
                guideOpened(targetID.Replace("#", ""));
        }


        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Sets the popup visible and re-renders, always returning true; triggerOpen does the same.
        /// </summary>
        public async Task<bool> triggerReOpen()
        {
            visibles = true; 
            StateHasChanged(); 
            return true;
        }

        /// <summary>
        /// Hides the popup by clearing visibles and re-rendering, always returning true.
        /// </summary>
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
        /// All loading happens on the first render only, so later renders never refetch the company
        /// id or the guide.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if(firstRender)
            {
                // Awaited before either request is sent.
                await httpService.setToken();

                CancellationToken cToken;
                // A token created with new CancellationToken() can never be cancelled, so the
                // request runs to completion or failure.
                cToken = new CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };


                companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", cToken);

                // A null result is skipped. If a guide with the same id is already in the list,
                // FirstOrDefault below picks the earlier entry.
                var nextGuide = await gm.getNextGuidePopup(id, companyID.ToString());
                if (nextGuide != null)
                {
                    gm.guides.Add(nextGuide);
                }

                try
                {
                    // Only guides with hasCompleted "0" get the change handler, so a completed
                    // guide is still shown or hidden once here but never watched. checkVisXInit is
                    // async void and is not awaited.
                    var G1 = gm.guides.FirstOrDefault(x => x.id == id);
                    if (G1 != null)
                    {
                        if (G1.hasCompleted == "0")
                        {
                            G1.PropertyChanged += checkVisX;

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
        /// Reads the guide from the local list without a server call and copies its message into
        /// dataPass. If no guide matches this id, the null dereference is caught and nothing
        /// changes.
        /// </summary>
        async void checkVisXInit()
        {
            try
            {
                var guide = gm.guides.FirstOrDefault(x => x.id == id);
                dataPass = guide.guideMessage;
                if (!guide.show)
                {
                    // This branch only sets the field and does not ask for a re-render.
                    visibles = false;
                }
                if (guide.show)
                {
                    visibles = true;

                    if (toolTipG != null)
                        await toolTipG.OpenAsync();

                    // InvokeAsync runs StateHasChanged on the renderer's synchronization context,
                    // because this method continues after awaits.
                    await InvokeAsync(StateHasChanged);
                }


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs when a watched guide raises PropertyChanged. Unlike checkVisXInit, it fetches the
        /// guide again from the service with the stored companyID. A null result returns early and
        /// leaves visibility and message unchanged.
        /// </summary>
        async void checkVisX(object s, PropertyChangedEventArgs e)
        {
            try
            {
                var guide = await gm.getNextGuidePopup(id, companyID.ToString());
                if (guide == null)
                    return;
                dataPass = guide.guideMessage;
                if (!guide.show)
                {
                    visibles = false;
                }
                if (guide.show)
                {
                    visibles = true;

                    if (toolTipG != null)
                        await toolTipG.OpenAsync();
                }

                // Re-renders in both the shown and the hidden case. The call goes through
                // InvokeAsync because the event may be raised outside the renderer's context.
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Posts the wait flag "0" for this guide, closes the tooltip if it exists and clears
        /// isOpen, but leaves visibles as it is. Returns false when companyID is an empty string or
        /// when the service call throws.
        /// </summary>
        public async Task<bool> updateWaitFlag()
        {
            if (companyID != "")
            {
                try
                {
                    await gm.waitflagGuidePopups(null, id, "0", companyID.ToString());


                    if (toolTipG != null)
                        await toolTipG.CloseAsync();

                    isOpen = false;

                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// When visible, marks the local guide completed ("1") and posts that together with the
        /// guide's tableName. If no local guide matches, the inner catch swallows the exception. In
        /// every case the popup is then hidden and re-rendered.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {
            try
            {
                if (visibles)
                {
                    try
                    {
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName );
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
        /// Same as dismissTT, but can wait first. For example, delay 500 waits half a second before
        /// marking the guide completed. The wait only happens when the popup is visible, and the
        /// method returns only after the hide and re-render.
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
                            await Task.Delay(delay.Value);

                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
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

        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        /// <summary>
        /// Unhooks checkVisX from every guide before clearing the list. If the list were cleared
        /// first, guides held elsewhere would keep a handler pointing at this disposed component.
        /// The list belongs to the injected service, so clearing it also empties it for any other
        /// user of the same instance.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            foreach (var g in gm.guides)
            {
                if(g != null)
                     g.PropertyChanged -= checkVisX;
            }
            
            
            if (gm != null && gm.guides != null)
                gm.guides.Clear();


            if (toolTipG != null)
                toolTipG.Dispose();

                if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Performs the same unhook, clear and dispose steps as DisposeAsync, synchronously.
        /// </summary>
        public async void Dispose()
        {
            foreach (var g in gm.guides)
            {
                if (g != null)
                    g.PropertyChanged -= checkVisX;
            }
            if (gm != null && gm.guides != null)
                gm.guides.Clear();

            if (toolTipG != null)
                toolTipG.Dispose();

           

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
    }
}
