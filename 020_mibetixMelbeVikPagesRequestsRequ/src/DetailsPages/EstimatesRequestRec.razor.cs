/*
 * A Blazor page that shows a dialog listing job request records for a set of quick-estimate item
 * selections and opens child dialogs to view or edit one record. openDialog shows the dialog and
 * spinner, stores the order and selections, posts the selections to the server and keeps the
 * returned records for rendering. openQR and editQR fetch one record by its ID, set a render flag
 * so the child component appears, wait briefly on non-mobile platforms, then call into that child.
 * acceptedBuidlers reloads the records from the category's grid items and notifies the view.
 * Disposal clears the shared static inventory list and releases the .NET object reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;

[Route("/Requests/RequestsPages/EstimatesRequestRec")]

public partial class EstimatesRequestRec : IDisposable, IAsyncDisposable
{
    [CascadingParameter(Name = "renameFields")]
    List<RenameField> renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }
    /// <summary>
    /// Created on the first render and released by DisposeOld, Dispose or DisposeAsync.
    /// </summary>
    private DotNetObjectReference<EstimatesRequestRec> ObjectReference;

    [Parameter] public Action<bool> dialogClosed { get; set; }
    private mibetix.UIComponents.Components.GenericControls.TextBox.DurationField durfield;
    public Boolean Checked { get; set; } = true;
    SfColorPicker colorpick;
    List<JobRequests_Rec> jobRequests { get; set; } = new List<JobRequests_Rec>();
    public DialogButton saveBtn = new DialogButton { Content = "Save", IsPrimary = true };
    public DialogButton updateBtn = new DialogButton { Content = "No", IsPrimary = false };
    public DialogButton CancelBtn = new DialogButton { Content = "No" };
    [Inject] private HttpService httpService { get; set; }

    public string Xvalue = "center";
    public string Yvalue = "center";
    int? days = 0, hours = 0, seconds = 0, minutes = 0;
    SfDialog DialogObj;
    EstimatesRequestView estimatesRequestView;
    Orders order = new Orders();
    public bool canRenderQuoteReqV = false;
    [Inject] private HttpClient? _httpClient { get; set; }

    public int countt = 0;
    public Orders_Items_Cats cat = new Orders_Items_Cats();
    public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();

    private Guid?[] selectVals;

    [Parameter] public Action<JobRequests_Rec, Orders> acceptRequest2 { get; set; }

    [Parameter] public Action<JobRequests_Rec, Orders> declineRequest2 { get; set; }

    [Parameter]
    public Action<JobRequests_Rec, Orders, JobRequest_Parts, Orders_Items_Cats>
        addRequestItem2 { get; set; }

    /// <summary>
    /// The dialog and spinner are shown before loading so progress is visible. qei is stored here
    /// because estimateQuoteRequestClosedAlert later posts the same selections again, and cat is
    /// kept for editQRs and acceptedBuidlers.
    /// </summary>
    public async void openDialog(Orders _order = null, Orders_Items_Cats _cat = null,
        List<QuickEstimateItemSelection> _qei = null)
    {
        await DialogObj.ShowAsync();
        await SpinnerObj2.ShowAsync();
        countt = 0;
        order = _order;
        qei = _qei;
    
 await httpService.setToken();
 // ReferenceHandler.Preserve reads and writes $id/$ref metadata so object graphs with cycles
 // round-trip, and the server must use the same format. Property names are matched
 // case-sensitively, and the same options serve both the request and the response.
 var options = new JsonSerializerOptions
 {
     PropertyNameCaseInsensitive = false,
     ReferenceHandler = ReferenceHandler.Preserve,
     MaxDepth = 128
 };
 var result = await _httpClient.PostAsJsonAsync<List<mibetix.shared.ModelsCore.QuickEstimateItemSelection>>("/GetJobRequestRecinReq", qei, options);
 // Replaces the whole list with the server's answer, which the markup renders after
 // StateHasChanged.
 jobRequests = await result.Content.ReadFromJsonAsync<List<JobRequests_Rec>>(options);

        cat = _cat;
        StateHasChanged();
        await SpinnerObj2.HideAsync();
    }

    public async Task addedPart()
    {
        await estimatesRequestView.addedPart();
    }
    public List<QuickEstimateItemSelection> qei;

    public void setMessageStore(EditContext args, string fieldN)
    {

    }
    /// <summary>
    /// Reloads the records with the stored qei so the list reflects changes made in the closed
    /// request dialog.
    /// </summary>
    public async void estimateQuoteRequestClosedAlert(bool args)
    {
        await httpService.setToken();
 var options = new JsonSerializerOptions
 {
     PropertyNameCaseInsensitive = false,
     ReferenceHandler = ReferenceHandler.Preserve,
     MaxDepth = 128
 };
 var result = await _httpClient.PostAsJsonAsync<List<mibetix.shared.ModelsCore.QuickEstimateItemSelection>>("/GetJobRequestRecinReq", qei, options);
 jobRequests = await result.Content.ReadFromJsonAsync<List<JobRequests_Rec>>(options);
        
        StateHasChanged();
    }

    public async Task acceptedBuidlers()
    {
        jobRequests.Clear();
        jobRequests = new List<JobRequests_Rec>();
        await httpService.setToken();

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // Posts the category's current grid items rather than the stored qei, so cat must already
        // have been set by openDialog.
        var result = await _httpClient.PostAsJsonAsync<List<mibetix.shared.ModelsCore.QuickEstimateItemSelection>>("/GetJobRequestRecinReq", cat.QuoteItemsGridData.ToList(), options);
        jobRequests = await result.Content.ReadFromJsonAsync<List<JobRequests_Rec>>(options);
        // Runs only after the reload so the view is notified once the new records are in place.
        estimatesRequestView.acceptedBuidler();
    }

    public async Task failedBuidlers()
    {
        estimatesRequestView.failedBuidler();
    }

    /// <summary>
    /// Fetches a fresh copy of the record by RecID before editing, rather than using the row object
    /// passed in.
    /// </summary>
    private async void editQR(JobRequests_Rec rq)
    {
        await httpService.setToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var jobRequest =
            await _httpClient.GetFromJsonAsync<JobRequests_Rec>("/GetJobRequestRecByID?id=" + rq.RecID.ToString(), options);
        await editQRs(jobRequest);
        StateHasChanged();
    }

    public async void qrDialogClosed(JobRequests args, ObservableCollection<QuickEstimateItemSelection> qui)
    {
    }

    public async void DialogFinishedOpen(bool args)
    {
if(SpinnerObj2 !=null)
{
        await SpinnerObj2.HideAsync();
}
    }
    /// <summary>
    /// Setting canRenderQR and forcing a render lets the markup create the quote request component.
    /// The delay on non-mobile platforms gives quoteRequestPage time to be assigned before it is
    /// called. Only grid items referenced by a part of the record are passed. For example, with
    /// grid items A, B and C and parts pointing to A and C, current becomes [A, C].
    /// </summary>
    public async Task<bool> editQRs(JobRequests_Rec jobRec)
    {
        await SpinnerObj2.ShowAsync();
        canRenderQR = true;
        await InvokeAsync(StateHasChanged);

        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(2000);
        }
        var current = new List<QuickEstimateItemSelection>();
        foreach (var itm in cat.QuoteItemsGridData.ToList())
        {
            if (jobRec.JobRequest_Parts.Any(x => x.Order_ItemsID == itm.OrderItemID))
            {
                current.Add(itm);
            }
        }


        quoteRequestPage.openDialog(current, order, null, "");
        return true;
    }

    public bool canRenderQR = false;

    /// <summary>
    /// Works like editQR but enables the request view, uses a 500 ms delay and passes the order and
    /// category along with the record.
    /// </summary>
    private async void openQR(JobRequests_Rec rq)
    {
        await httpService.setToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var jobRequest =
            await _httpClient.GetFromJsonAsync<JobRequests_Rec>("/GetJobRequestRecByID?id=" + rq.RecID.ToString(), options);
        canRenderQuoteReqV = true;
        await InvokeAsync(StateHasChanged);

        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(500);
        }
        estimatesRequestView.openDialog(jobRequest, order, cat);
        StateHasChanged();
    }

    /// <summary>
    /// Splits the value's text on spaces: the first token becomes Xvalue, and Yvalue changes only
    /// if a second token exists. A bool gives "True" or "False", a single token, so Yvalue keeps
    /// its value.
    /// </summary>
    void OnChangeHandler(ChangeArgs<bool> arg)
    {
        var parts = arg.Value.ToString().Split(' ');
        Xvalue = parts[0];
        Yvalue = parts.Length > 1 ? parts[1] : Yvalue;
        StateHasChanged();
    }

    /// <summary>
    /// The dialog is hidden before the parent callback receives true.
    /// </summary>
    async void OnSaveClick()
    {
        await DialogObj.HideAsync();
        dialogClosed.Invoke(true);
    }

    void OnCancelClick()
    {
        DialogObj.HideAsync();
    }

    protected override async Task OnInitializedAsync()
    {
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Created once only, because later renders would otherwise replace the reference
            // without releasing the old one.
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }

    SfSpinner SpinnerObj2;


    public async void DisposeOld()
    {
        if(ObjectReference != null)
        {
ObjectReference?.Dispose();
        }
    }
    EstimatesQuoteRequest quoteRequestPage;

    /// <summary>
    /// Static, so every instance of the page shares this list, and disposing any instance empties
    /// it for all the others.
    /// </summary>
    public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();


    /// <summary>
    /// Performs the same cleanup as Dispose, clearing the shared list and releasing the object
    /// reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        inventoryCharges.Clear();
       
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void Dispose()
    {
        inventoryCharges.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
