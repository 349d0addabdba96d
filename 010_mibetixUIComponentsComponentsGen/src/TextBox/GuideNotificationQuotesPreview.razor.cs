/*
 * Shows a guide message in a tooltip-style popup whose visibility follows a guide record held by
 * the injected GuideMethodsQuotePreview service. On first render it sets the HTTP token, reads the
 * company id as a plain string from the server, fetches the next guide popup for this component's
 * id and adds it to the service's guides list. The matching record decides whether the popup
 * shows. Incomplete records are watched through PropertyChanged, so each change fetches the guide
 * again and updates the message and visibility. Dismissing or completing marks the local record
 * with "1" and posts the update, and disposal unhooks the handlers and clears the guides list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using System;
using System.Linq;
using System.Threading.Tasks;

using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using System.ComponentModel;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http;
using System.Threading;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/TextBox")]
    public partial class GuideNotificationQuotesPreview : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Released by DisposeOld and by both dispose paths when it is not null.
        /// </summary>
        private DotNetObjectReference<GuideNotificationQuotesPreview> ObjectReference;

        [Parameter]
        public bool greyedOut { get; set; } = true;
        [Parameter]
        public string zind { get; set; } = "1222";
        /// <summary>
        /// Holds the guide message text; checkVisXInit and checkVisX overwrite it with the fetched
        /// guideMessage, so a value passed in by the parent is replaced once a guide is found.
        /// </summary>
        [Parameter]
        public string dataPass { get; set; } ="";
        /// <summary>
        /// BodyContainer property
        /// </summary>
        [Parameter]
        public string conelement { get; set; } = "body";

        /// <summary>
        /// Boolean isOpen
        /// </summary>
        public bool isOpen = false;

        /// <summary>
        /// Top flag
        /// </summary>
        [Parameter]
        public bool top { get; set; } = true;

        /// <summary>
        /// Used for manual validation by passing the matching bool value
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        /// <summary>
        /// warningtext property
        /// </summary>
        public string warningText;

        /// <summary>
        /// Set to true at the end of the first-render setup, even when the guide lookup failed.
        /// </summary>
        private bool shouldRender = false;
        /// <summary>
        /// ToastEx instance
        /// </summary>
        private SfToast ToastObjHE;
        /// <summary>
        /// guidetext 
        /// </summary>
        [Parameter]
        public Action<string> guideOpened { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// stylecol
        /// </summary>
        public bool? styleCol = null;

        // Tooltip
        /// <summary>
        /// Tooltip
        /// </summary>
        [Parameter]
        public string targetID { get; set; }

        /// <summary>
        /// Tooltip reference
        /// </summary>
        SfTooltip toolTipG;
        [Parameter]
        /// <summary>
        /// Popup position
        /// </summary>
        public Position position { get; set; }

        /// <summary>
        /// /Js instance
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        ///to prevhiding on searchbar enter hit
        /// </summary>
        [Parameter]
        public bool hiZ { get; set; }

        /// <summary>
        /// Animation with delay
        /// </summary>
        public AnimationModel Animation { get; set; } = new AnimationModel
        {
            Open = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Effect.FadeIn },
            Close = new TooltipAnimationSettings { Delay = 0, Duration = 150, Effect = Effect.FadeOut }
        };

        /// <summary>
        /// Save button
        /// </summary>
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

        /// <summary>
        /// Manual validation filed name
        /// </summary>
        [Parameter]
        public string id { get; set; }
        /// <summary>
        /// prev passed value
        /// </summary>
        public string idPassPrev { get; set; }
        /// <summary>
        /// prev state
        /// </summary>
        public bool menuStatePrev { get; set; }
        /// <summary>
        /// prevstate
        /// </summary>
        private int? CustomCustDropValuePrev { get; set; } = null;
        /// <summary>
        /// value
        /// </summary>
        public bool Checked { get; set; } = true;

        /// <summary>
        /// INstance
        /// </summary>
        [Inject]
        HttpService httpService { get; set; }
        /// <summary>
        /// Visible
        /// </summary>
        [Parameter]
        public bool visibles { get; set; }
        /// <summary>
        /// Absol
        /// </summary>
        [Parameter]
        public bool absol { get; set; }
        /// <summary>
        /// Used in this class only for the company id request on first render.
        /// </summary>
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Guide methods instance
        /// </summary>
        [Inject]
        GuideMethodsQuotePreview gm { get; set; }

        public string zStyle = "e-tooltip-css-guide";

        /// <summary>
        /// overriden
        /// </summary>
        public bool overrideren { get; set; } = false;

        [Parameter]
		public bool isTopTooltip { get; set; } = false;

		[Parameter]
		public double? closeDelayShut { get; set; } = null;

		public bool CanRender { get; set; } = false;

        private int ddParentID { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Raw response body of the company id request; it stays null until the first render has
        /// fetched it, and updateWaitFlag proceeds only when it is not the empty string.
        /// </summary>
        public string companyID;

        /// <summary>
        /// Tooltip render event
        /// </summary>
        /// <param name="args">Args</param>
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
        /// Reports the target id to the parent with every '#' removed, so "#quoteBtn" becomes
        /// "quoteBtn"; nothing is reported when either the callback or targetID is null.
        /// </summary>
        private async void OnOpen(TooltipEventArgs args)
        {
            if (guideOpened != null && targetID != null)
            {
                guideOpened(targetID.Replace("#", ""));
            }
        }


        protected async override Task OnInitializedAsync()
        {
           
        }


		

       
		/// <summary>
		/// The three trigger methods only set visibles and request a re-render; they always return
		/// true and never call the tooltip's own open or close methods.
		/// </summary>
		public async Task<bool> triggerReOpen()
		{
            visibles= true;   
			StateHasChanged();
            return true;
		}
		public async Task<bool> triggerClose()
        {
			visibles= false; 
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
        /// loads the company id and the next guide popup on first render
        /// </summary>
        /// <param name="firstRender"></param>
        /// <returns></returns>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs before the company id and guide requests below.
                await httpService.setToken();




				// A default token can never be cancelled, so the request runs until it completes
				// or the HttpClient's own timeout ends it.
				CancellationToken cancellationToken = new CancellationToken();

               
                 // The response body is used as the company id exactly as returned and is passed
                 // to every later guide call.
                 companyID = await _httpClient.GetStringAsync($"/GetAllCompanyCatId", cancellationToken);

		
				

				// A null result is not added, so the lookup below finds only a record already in
				// the list, if there is one.
				guideMessageData guidePopupsData = await gm.getNextGuidePopup(id, companyID.ToString());
                if (guidePopupsData != null)
                {
                    gm.guides.Add(guidePopupsData);
                }
                try
                {
                    // FirstOrDefault takes the first record with this id, so a record already in
                    // the list for this id wins over the one just added.
                    var guide = gm.guides.FirstOrDefault(x => x.id == id);
                    if (guide != null)
                    {
                        // Only incomplete records ("0") are watched for changes; completed ones
                        // get their visibility set once by checkVisXInit and are not re-evaluated.
                        if (guide.hasCompleted == "0")
                        {
                            guide.PropertyChanged += checkVisX;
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
        /// Applies the record already in the list: it copies the message, sets visibles from show,
        /// opens the tooltip when shown and the reference exists, then re-renders through
        /// InvokeAsync. A missing record throws inside the try and is ignored, leaving the state
        /// unchanged.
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
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception)
            {
            }
		}
      
        /// <summary>
        /// Runs on every property change of a watched record and ignores which property changed; it
        /// asks the service for the next guide for this id and company instead of reading the
        /// sender. A null result leaves the message and visibility as they were, and the fetched
        /// record is not added to the list.
        /// </summary>
        private async void checkVisX(object sender, PropertyChangedEventArgs e)
        {


           


            var guide = await gm.getNextGuidePopup(id, companyID.ToString());
            if (guide == null)
            {
                return;
            }
            dataPass = guide.guideMessage;
            if (!guide.show)
            {
                visibles= false;
                await InvokeAsync(StateHasChanged);

            }
            if (guide.show)
            {
                visibles = true;
                if (toolTipG != null){
                    await toolTipG.OpenAsync();
                }
                await InvokeAsync(StateHasChanged);
                
            }
        }
        /// <summary>
        /// Returns false without a call when the company id is empty, and also when the wait-flag
        /// call or the tooltip close throws; isOpen is cleared only on success.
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
                catch (Exception)
                {
                    return false;
                }
            }
            else { return false; }
        }
        /// <summary>
        /// Marks this guide completed only while it is visible, then always hides the popup and
        /// re-renders, even when the update failed.
        /// </summary>
        public async void dismissTT(MouseEventArgs args)
        {

            try
            {
                if (visibles)
                {
                    try
                    {
                        // If guidesLocal has no record with this id, FirstOrDefault returns null
                        // and the access throws; the inner catch ignores this, so no update is
                        // posted but the popup still hides.
                        gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
                        await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
                    }
                    catch (Exception)
                    { }

                }



                visibles = false;

                StateHasChanged();
            }
            catch (Exception)
            {
            }
        }
		/// <summary>
		/// Works like dismissTT but can wait first; the visibles check happens before the wait, so
		/// a popup hidden during the delay is still marked completed.
		/// </summary>
		public async Task updateCompleted(int? delay = null)
		{


			try
			{
			if (visibles)
			{
				try
				{
						// The delay is in milliseconds, so updateCompleted(500) waits half a
						// second before marking and posting.
						if (delay != null)
						{
							await Task.Delay(delay.Value);
						}
					gm.guidesLocal.FirstOrDefault(x => x.id == id).hasCompleted = "1";
					await gm.updateGuidePopups(null, id, "1", null, companyID, gm.guidesLocal.FirstOrDefault(x => x.id == id).tableName);
				}
				catch (Exception)
				{ }

			}



			visibles = false;

			StateHasChanged();
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Releases only the .NET object reference and leaves the handlers and the guides list
		/// untouched.
		/// </summary>
		public async void DisposeOld()
        {
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Handlers are removed before the list is cleared, because once it is cleared the records
        /// can no longer be reached to unhook them. Clear empties gm.guides as a whole, including
        /// any records added by others sharing the same service instance.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

                foreach (var guide in gm.guides)
                {

                    if (guide != null)
                    {
                        guide.PropertyChanged -= checkVisX;
                    }

                }

            if (gm != null && gm.guides != null)
            {
                gm.guides.Clear();
            }
            if (toolTipG != null){
                toolTipG.Dispose();
            }
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Repeats the DisposeAsync cleanup step for step: unhook handlers, clear the list, dispose
        /// the tooltip and the object reference.
        /// </summary>
        public async void Dispose()
        {

                foreach (var guide in gm.guides)
                {

                    if (guide != null)
					{
						guide.PropertyChanged -= checkVisX;
					}

                }

            if (gm != null && gm.guides != null)
            {
                gm.guides.Clear();
            }
            

            if (toolTipG != null){
                toolTipG.Dispose();
            }
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }
    }
}
