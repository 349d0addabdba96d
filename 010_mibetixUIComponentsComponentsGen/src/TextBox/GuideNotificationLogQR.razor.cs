/*
 * Shows a guide message in a Syncfusion tooltip for the guide whose id matches the id parameter,
 * with visibility driven by the visibles flag. After the first render it sets the HTTP token,
 * reads the company id from the server, asks the injected GuideMethodsLogQR service for the next
 * guide popup and adds it to that service's guides list. If the guide is not yet completed, a
 * PropertyChanged handler fetches the next popup again whenever the guide changes, so the tooltip
 * text and visibility follow the service. Dismissing marks the guide completed in guidesLocal and
 * reports it, and disposal unsubscribes the handler before clearing the guides list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using mibetix.shared;
using System.Security.Claims;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.Lists;
using System.Linq.Expressions;
using Syncfusion.Blazor.Grids;
using System.Net.Http;
using Syncfusion.Blazor.Buttons;
using System.Threading;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Notifications;
using System.Net.Http.Json;
using System.Web;
using Syncfusion.Blazor.Navigations;
using Microsoft.AspNetCore.Http;


namespace mibetix.UIComponents.Components.GenericControls.TextBox;

[Route("/GenericControls/TextBox")]
public partial class GuideNotificationLogQR : ComponentBase, IDisposable, IAsyncDisposable
{
    DotNetObjectReference<GuideNotificationLogQR>? ObjectReference;
    bool shouldRender;
    public bool isOpen = false;
    public string warningText;

    private SfToast ToastObjHE;
    public bool ? styleCol = null;

    /// <summary>
    /// Reference to the rendered tooltip; it stays null until the markup binds it, so every
    /// OpenAsync and CloseAsync call checks it first.
    /// </summary>
    private SfTooltip toolTipG;
    /// <summary>
    /// Raw string returned by /GetAllCompanyCatId after the first render; it is passed to every
    /// guide service call, so methods that run before that render see it unset.
    /// </summary>
    public string companyID;

    [CascadingParameter(Name = "MenuState")] protected bool menuState { get; set; }

    [Inject]
    public IJSRuntime JsRuntime { get; set; }
    [Parameter]
    public string zind { get; set; } = "1222";
    [Parameter]
    public string targetID { get; set; }
    /// <summary>
    /// Message shown in the tooltip, overwritten with guideMessage whenever the guide is checked.
    /// </summary>
    [Parameter]
    public string dataPass { get; set; } = "";
    [Parameter]
    public Position position { get; set; }
    [Parameter]
    public Action<string> guideOpened { get; set; }

    public ScreenSizeJSInterop JSscreen { get; set; }
    [Parameter]
    public bool greyedOut { get; set; } = true;
    [Parameter]
    public string conelement { get; set; } = "body";
    [Parameter]
    public bool hiZ { get; set; }
    /// <summary>
    /// Key matched against guide ids in both guides and guidesLocal; this component's guide is the
    /// first entry with this id.
    /// </summary>
    [Parameter]
    public string id { get; set; }
    public string idPassPrev { get; set; }
    public bool menuStatePrev { get; set; }
    private int? CustomCustDropValuePrev { get; set; }

    [Inject]
    private HttpService httpService { get; set; }

    [Parameter]
    public bool top { get; set; } = true;

    /// <summary>
    /// Decides whether the guide is shown; the trigger methods, the guide checks and the dismiss
    /// paths all set it and then request a render.
    /// </summary>
    [Parameter]
    public bool visibles { get; set; }
    [Parameter]
    public bool absol { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    [Inject]
    private GuideMethodsLogQR gm { get; set; }

    public bool overrideren { get; set; }

    [Parameter]
    public bool isTopTooltip { get; set; }
    [Parameter]
    public double? closeDelayShut { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    public AnimationModel Animation { get; set; } = new AnimationModel()
    {
        Open = new TooltipAnimationSettings()
        {
            Delay = 0,
            Duration = 150,
            Effect = Syncfusion.Blazor.Popups.Effect.SlideDown
        },
        Close = new TooltipAnimationSettings()
        {
            Delay = 0,
            Duration = 150,
            Effect = Syncfusion.Blazor.Popups.Effect.SlideUp
        }
    };

    public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };

    public bool Checked { get; set; } = true;

    public string zStyle = "e-tooltip-css-guide";

    public bool CanRender { get; set; }

    private int ddParentID { get; set; }

    public void OnTooltipRender(TooltipEventArgs args)
    {
    }

    private async void Opened(TooltipEventArgs args)
    {
    }

    private async void OnCollisions(TooltipEventArgs args)
    {
    }

    private async void OnOpen(Syncfusion.Blazor.Popups.TooltipEventArgs args)
    {
        // Nothing is reported unless both the callback and targetID are set. Every # is removed,
        // so a targetID of "#step1" is passed as "step1".
        if (guideOpened != null && targetID != null)
        {
            guideOpened(targetID.Replace("#", ""));
        }

    }


    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Sets visibles and rerenders; the returned true only tells the caller that the request was
    /// made.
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



    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs once, in order: the token is set before the company id request, and the company id
        // must be known before the guide fetch that uses it.
        if (firstRender == true)
        {
            await httpService.setToken();

            CancellationToken ct = new CancellationToken();

            var option = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            companyID = await _httpClient.GetStringAsync("/GetAllCompanyCatId", ct);

            var fetchGD = await gm.getNextGuidePopup(id, companyID.ToString());

            // A null result adds nothing, so the lookup below may still find a guide added
            // earlier, or find none.
            if (fetchGD != null)
            {
                gm.guides.Add(fetchGD);
            }

            try
            {
                var myGuide = gm.guides.FirstOrDefault(x => x.id == id);
                if (myGuide != null)
                {
                    // Only a guide whose hasCompleted is "0" gets the change handler; a completed
                    // guide is still checked once below but is never fetched again.
                    if (myGuide.hasCompleted == "0")
                    {
                        myGuide.PropertyChanged += checkVisX;    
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
    /// Copies the message and show flag from the first guide with this id; if no such guide exists,
    /// the dereference throws and the catch leaves the state as it was. The tooltip is opened only
    /// when show is true.
    /// </summary>
    private async void checkVisXInit()
    {
        try
        {          

            guideMessageData guide;

            guide = gm.guides.FirstOrDefault(x => x.id == id);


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

                // InvokeAsync dispatches the render request onto the component's dispatcher, since
                // this async void method resumes after awaits outside the normal lifecycle.
                await InvokeAsync(StateHasChanged);
            }


        }
        catch (Exception ex)
        {
        }

    }

    /// <summary>
    /// Ignores which property changed and asks the service for the next popup again. A null result
    /// leaves the text and visibility unchanged; otherwise the guide's show flag hides the tooltip
    /// or opens it.
    /// </summary>
    private async void checkVisX(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        guideMessageData guide;

        guide = await gm.getNextGuidePopup(id, companyID.ToString());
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
            {
                await toolTipG.OpenAsync();
            }

            await InvokeAsync(StateHasChanged);
        }


    }

    /// <summary>
    /// Sends the "0" flag for this guide through waitflagGuidePopups and closes the tooltip.
    /// Returns true on success, and false if the call throws or companyID equals "".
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
    /// Marks the guide completed only while it is visible: sets hasCompleted to "1" on the
    /// guidesLocal entry and sends the same flag with that entry's tableName. A missing entry or a
    /// failed call is swallowed, and the tooltip is hidden either way.
    /// </summary>
    public async void dismissTT(MouseEventArgs args)
    {

        try
        {
            if (visibles)
            {
                try
                {
                    var myGuide2 = gm.guidesLocal.FirstOrDefault(x => x.id == id);
                    myGuide2.hasCompleted = "1";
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



    /// <summary>
    /// Same completion path as dismissTT, but awaitable and with an optional wait first;
    /// updateCompleted(500) waits 500 ms, then marks and reports the guide before hiding it.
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
                        await Task.Delay(delay.Value);
                    }
                    var myGuide2 = gm.guidesLocal.FirstOrDefault(x => x.id == id);
                    myGuide2.hasCompleted = "1";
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

    /// <summary>
    /// Releases only the JS object reference, leaving the guide handlers and the tooltip untouched.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async ValueTask DisposeAsync()
    {
        // Handlers are detached from every guide before the list is cleared; clearing first would
        // leave no references through which to unsubscribe.
        foreach (var guide in gm.guides)
        {
            if (guide != null)
            {
                guide.PropertyChanged -= checkVisX;
            }
        }

        // The list belongs to the injected service, so clearing it also empties it for any other
        // holder of the same service instance.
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
    /// Performs the same cleanup as DisposeAsync for callers that use the synchronous interface.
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
