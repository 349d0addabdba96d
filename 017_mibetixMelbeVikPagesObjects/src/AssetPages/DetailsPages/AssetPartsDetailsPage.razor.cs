/*
 * Shows the traceable inventory items linked to one asset and lets the user add rows, pick stock
 * for new rows, remove rows and save every change to the server. Data enters through
 * setDataForPage, which fetches the asset and hands it to setDataSources; that stores it as
 * PageData and calls getTraceItems, which fills GridData through setTraceableItems and then pulls
 * a thumbnail for each row's first image document. Rows removed in the list wait in deletedData
 * until saveParts sends the deletes and then an update for every remaining row. The search text
 * and date bounds are kept in browser local storage and restored on the first render. The markup
 * is built by hand in BuildRenderTree, which shows a loader while GridData is null.
 */
using Syncfusion.Blazor.Buttons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http.Json;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components.Forms;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.SplitButtons;
using System.Net.Http;
using Microsoft.AspNetCore.Http;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages;

[Route("/Objects/AssetPages/AssetPartsDetailsPage")]
public class AssetPartsDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Bound as the list view's data source. Null means nothing has loaded yet, and the render
    /// shows the loader instead of the list. setTraceableItems replaces the whole collection with
    /// each load. CreatebundleDetails inserts new rows at index 0, and deleteItem removes them in
    /// place.
    /// </summary>
    public ObservableCollection<Warehouse_Bin_TraceableItems> GridData { get; set; }

    /// <summary>
    /// Created once, on the first render, and released by DisposeOld, Dispose and DisposeAsync.
    /// </summary>
    DotNetObjectReference<AssetPartsDetailsPage> ObjectReference;
    /// <summary>
    /// Captured from the list view in BuildRenderTree. MoreClick reads the checked rows through it,
    /// so it is null until the list has rendered, which needs GridData to be non-null.
    /// </summary>
    private SfListView<Warehouse_Bin_TraceableItems> traceGrid;
    /// <summary>
    /// Captured only while rendertraceable is true, because the details component is rendered only
    /// then. editTraceable depends on this capture before it calls openDialog.
    /// </summary>
    private InventoryTraceableDetailsPage inventoryTraceableDetailsPage;
    private SfDialog DialogObj;
    private EditForm mainForm;
    private SfCheckBox<bool?> expanderCheckbox;
    private SfToast ToastObjE;
    private SfTextBox searchBox;
    /// <summary>
    /// Captured from the AlertDialog in BuildRenderTree. deleteItem and MoreClick use it to show
    /// error messages.
    /// </summary>
    private AlertDialog AlertDialogs;
    private bool DlgVisible;
    public bool isLookingUp;
    public bool CanRenderDetails;
    private bool selDD;
    private bool isPressing;
    [Inject]
    private HttpService httpService { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }
    [Parameter] public bool isVisExp { get; set; }
    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }
    /// <summary>
    /// OnParametersSetAsync copies this into _isEditing each time parameters are set. The render
    /// tree reads the copy to decide whether to show the tab visibility checkbox.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }
    /// <summary>
    /// exvisCheckChanged calls this with the checkbox value and PanelGUID, without a null check, so
    /// the parent must supply it whenever the checkbox can be shown.
    /// </summary>
    [Parameter] public Action<bool, string> expanderChanged { get; set; }

    private bool _isEditing { get; set; } = false;
    [Parameter] public string PanelGUID { get; set; }
    /// <summary>
    /// The parent supplies this callback, but nothing in this class calls it.
    /// </summary>
    [Parameter] public Action<bool> tabRefresh { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }
    [Inject] public ILocalStorageService localStorage { get; set; }
    public bool firstNameField { get; set; } = false;
    /// <summary>
    /// The asset whose parts are listed. setDataSources sets it. Its AssetID selects the rows to
    /// load, and the whole object travels with every update and delete request in saveParts and
    /// MoreClick, so those calls expect it to be loaded.
    /// </summary>
    public Assets PageData { get; set; }

    /// <summary>
    /// Every rendered row captures its own dropdown into this one field, so after a render it holds
    /// the dropdown of the last row that rendered one.
    /// </summary>
    private StockAssetTraceDropDownListField stockAssetTraceDropDownListField { get; set; }
    /// <summary>
    /// Starts from isVisExp on the first render. exvisCheckChanged flips it on each change, and it
    /// drives the checkbox's Checked value.
    /// </summary>
    public bool isVisEx { get; set; } = false;
    /// <summary>
    /// Two-way bound to the search box. The first render seeds it from the stored search text.
    /// </summary>
    public string? searchName { get; set; }
    
    private bool Additive { get; set; } = false;
    public string Output { get; set; }
    [Inject] public PermissionsMethodsClient permMethods { get; set; }

    /// <summary>
    /// Returns an attribute dictionary holding disabled=true when the user lacks the EditAssets
    /// permission, and an empty dictionary otherwise, so spreading it onto an input adds nothing
    /// for users who may edit.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        var inputAttributes = new Dictionary<string, object>();

        if (!permMethods.Permission.EditAssets)
        {
            inputAttributes.Add("disabled", true);
        }

        return inputAttributes;
    }
    void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }
    /// <summary>
    /// Invoked without a null check by fieldUpdated and exvisCheckChanged, so the parent must set
    /// it.
    /// </summary>
    [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Passed to the traceable details component in BuildRenderTree. It ignores its argument and
    /// always reports true to the parent.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);
    }
    /// <summary>
    /// Builds a FieldIdentifier for the named property on PageData, then tells the EditContext that
    /// the field changed and that validation state changed, so validation messages refresh. A null
    /// field name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var fieldIdentifier = new FieldIdentifier(PageData, fieldN);

            if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
            {
                args.NotifyFieldChanged(fieldIdentifier);
                args.NotifyValidationStateChanged();
            }
        }
    }
    /// <summary>
    /// Passed to the AlertDialog as its dialogClosed callback. It only re-renders.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }
    public async void detailsDialogClosed(bool refresh)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Opens the details dialog for a clicked row. It fetches a fresh copy of the item by
    /// WhBinTraceableItemId, then opens only if the clicked row carries WhBinItem with Stock. The
    /// dialog gets the fetched copy together with the stock object from the clicked row. A row
    /// without stock still triggers the fetch, but nothing opens.
    /// </summary>
    private async void editTraceable(Warehouse_Bin_TraceableItems args)
    {
        await httpService.setToken();
        var cts = new CancellationToken();
        var opts = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        Warehouse_Bin_TraceableItems whb = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems>("/GetTraceableItemById?id=" + args.WhBinTraceableItemId.ToString(), opts, cts);
        if (args.WhBinItem != null && args.WhBinItem.Stock != null)
        {
            // The details component appears in the render tree only after this flag is set.
            // Forcing a render here makes Blazor capture inventoryTraceableDetailsPage before
            // openDialog uses it. Without this step the reference would still be null on the first
            // click.
            rendertraceable = true;
            await InvokeAsync(StateHasChanged);
            // Outside Android and iOS the dialog opens one second after the render. On those two
            // platforms it opens right away.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);
            inventoryTraceableDetailsPage.openDialog(whb, args.WhBinItem.Stock);
        }
    }
    private async void gridFailure(FailureEventArgs args)
    {

    }
    public void OnActionBegin(ActionEventArgs<ChangeLog> args)
    {

    }
    private bool avoidSaveOnEnter { get; set; }
    /// <summary>
    /// Only the Enter key sets avoidSaveOnEnter. Other keys leave it as it was.
    /// </summary>
    public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    /// <summary>
    /// When this is true on the first render, OnAfterRenderAsync clears deletedData and GridData,
    /// loads the asset for selContact and resets the flag to false.
    /// </summary>
    [Parameter]
    public bool ExpanderChangedd
    {
        get;
        set;
    }
    [Parameter]
    public Guid selContact { get; set; }
    protected override async Task OnInitializedAsync()
    {

    }
    /// <summary>
    /// Requests the thumbnail stored under the document's DocumentID plus ".jpg", with
    /// isThumb=true, and copies the whole response body into memory whatever the status code. The
    /// bytes become a jpg data URL on the document's tempImage. For example, a 3-byte body becomes
    /// 4 base64 characters after the comma, and an empty body leaves nothing after it. The
    /// component then re-renders, so images appear one by one as getTraceItems works through the
    /// rows.
    /// </summary>
    private async Task downloadImage(Documents args)
    {
        await httpService.setToken();
        var opts = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + ".jpg" + "&isThumb=true");

        using (var ms = new MemoryStream())
        {
            await result.Content.CopyToAsync(ms);
            var fileName = result.Content.Headers.Where(x => x.Key == "Content-Disposition");
            if (fileName.Any() && result.Content.Headers.ContentDisposition != null && result.StatusCode != HttpStatusCode.NoContent)
            {
                var fullFileName = result.Content.Headers.ContentDisposition.FileName;
            }


            if (result != null && ms != null)
            {
                var jsonBytes = ms.ToArray();
                if (jsonBytes != null)
                {
                    args.tempImage = "data:image/jpg;base64," + Convert.ToBase64String(jsonBytes);
                }
                StateHasChanged();
            }
        }
    }
    /// <summary>
    /// Adds the one menu entry that MoreClick recognises by exact text, so the two strings must
    /// match.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem() { Text = "Delete Traceable Inventory" });
    }
    public async void CreateTraceableDetails(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
    }
    public async void ViewTransferHistoryDetails(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
    }
    /// <summary>
    /// Called by the details component after it creates an item. It reloads the rows so the new
    /// item appears.
    /// </summary>
    public async void InventoryTraceableDetailsPageDialogCreatedAlert(bool args)
    {
            await getTraceItems();
            StateHasChanged();
    }
    /// <summary>
    /// Called when the details dialog closes. It reloads the rows so edits made in the dialog show
    /// in the list.
    /// </summary>
    public async void InventoryTraceableDetailsPageDialogClosedAlert(bool args)
    {
        await getTraceItems();
        StateHasChanged();
    }
    /// <summary>
    /// Runs after a row's stock dropdown reports a new traceable id. It fetches that traceable and
    /// copies its SerialNumber onto the row with the same id. ToList copies only the list, not the
    /// items, so the assignment changes the row that is bound to the list. It expects a row with
    /// that id to exist.
    /// </summary>
    private async void onRowFilterInvChange(long args)
    {
        await httpService.setToken();
        var cts = new CancellationToken();
        var opts = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        Warehouse_Bin_TraceableItems whp = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems>("/GetTraceableByIDAsync?traceID=" + args.ToString(), opts, cts);
        GridData.ToList().Where(x => x.WhBinTraceableItemId == args).FirstOrDefault().SerialNumber = whp.SerialNumber;

        StateHasChanged();
    }
    /// <summary>
    /// Sends all pending changes in two passes. It does nothing when GridData is null. The first
    /// pass goes through each row the user removed: it sends the asset, re-reads the traceable from
    /// the server and posts the delete with that server copy. The second pass sends an update for
    /// every row still in GridData, new rows included. done stays true only if every delete and
    /// update returns a success status and a body of true.
    /// </summary>
    public async void saveParts(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        if (GridData != null)
        {
            var done = true;
            JsonSerializerOptions opts;
            foreach (Warehouse_Bin_TraceableItems del in deletedData)
            {
                Warehouse_Bin_TraceableItems stockiTD = del;
                await httpService.setToken();
                var stH = new CancellationToken();
                opts = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                HttpResponseMessage asset = await _httpClient.PutAsJsonAsync<Assets>("/UpdateAsset", PageData, opts, stH);
                var asc = asset.IsSuccessStatusCode && await asset.Content.ReadFromJsonAsync<bool>(opts);


                await httpService.setToken();
                var cts = new CancellationToken();
                var getOpts = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The delete request carries the server's copy of the item, not the local row,
                // which for unsaved rows holds little more than a temporary id.
                Warehouse_Bin_TraceableItems stocki = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems>("/GetTraceableByIDAsync?traceID=" + stockiTD.WhBinTraceableItemId.ToString(), getOpts, cts);

                await httpService.setToken();
                var asteH = new CancellationToken();
                opts = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                deleteAssetTraceItemsData ast1 = new() { asset = PageData, whitems=stocki };
                HttpResponseMessage asset1 = await _httpClient.PostAsJsonAsync<deleteAssetTraceItemsData>("/DeleteAssetTraceableItems", ast1, opts, asteH);
                // done stays false once any response reports a failure.
                done &= asset1.IsSuccessStatusCode && await asset1.Content.ReadFromJsonAsync<bool>(opts);
            }
            // Unsaved rows added with Add New are sent here too, with their TTraceEditId and any
            // stock picked in the row's dropdown.
            foreach (Warehouse_Bin_TraceableItems del in GridData)
            {
                Warehouse_Bin_TraceableItems stockiTD = del;
               
                await httpService.setToken();
                var asteH = new CancellationToken();
                opts = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                updateAssetTraceItemsData ast1 = new() { asset = PageData, whitems=stockiTD };
                HttpResponseMessage asset1 = await _httpClient.PutAsJsonAsync<updateAssetTraceItemsData>("/UpdateTraceableAssetItem", ast1, opts, asteH);
                done &= asset1.IsSuccessStatusCode && await asset1.Content.ReadFromJsonAsync<bool>(opts);
            }

            // Reloading replaces GridData with the server's state, so the list shows what was
            // actually saved.
            await loadStocksList();
            await getTraceItems();

            // Cleared whether or not the calls succeeded. A failed delete is not sent again on the
            // next save; the error toast is the only signal. For example, with two removed rows
            // and three remaining rows, five results are combined, and one false among them shows
            // the toast.
            deletedData.Clear();
            if (done == false)
            {
                await ToastObjE.ShowAsync();
            }
        }
    }


    /// <summary>
    /// Makes the same thumbnail request and data-URL conversion as the one-argument overload. The
    /// result is stored on the document, not on the item passed first.
    /// </summary>
    private async Task downloadImage(Warehouse_Bin_TraceableItems bun, Documents args)
    {
        await httpService.setToken();
        var opts = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + ".jpg" + "&isThumb=true");
        using (var ms = new MemoryStream())
        {
            await result.Content.CopyToAsync(ms);
            var fileName = result.Content.Headers.Where(x => x.Key == "Content-Disposition");
            if (fileName.Any() && result.Content.Headers.ContentDisposition != null && result.StatusCode != HttpStatusCode.NoContent)
            {
                var fullFileName = result.Content.Headers.ContentDisposition.FileName;
            }


            if (result != null && ms != null)
            {
                var jsonBytes = ms.ToArray();
                if (jsonBytes != null)
                {
                    args.tempImage = "data:image/jpg;base64," + Convert.ToBase64String(jsonBytes);
                }
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// Reloads the rows so a change reported by a child shows in the list.
    /// </summary>
    public async void priceCreated(bool refresh)
    {
        await getTraceItems();
    }
    /// <summary>
    /// Loads up to 10000 stock records with an empty search text into _stocks. saveParts,
    /// searchEntity and the first render all call it.
    /// </summary>
    private async Task loadStocksList()
    {
        await httpService.setToken();
        var cts = new CancellationToken();
        var opts = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        _stocks = await _httpClient.GetFromJsonAsync<List<MiniAllStock>>("/TraceableStocksSearchMini?MaxResults=" + 10000 + "&searchText=" + "", opts, cts);
    }
    /// <summary>
    /// Drops the cached stock list by setting it to null.
    /// </summary>
    private async Task clearStocksList()
    {
        _stocks = null;
    }
    /// <summary>
    /// Removes a row from the list and queues it for saveParts. Unsaved rows from Add New are
    /// matched by TTraceEditId, and rows loaded from the server by WhBinTraceableItemId. The
    /// matched row goes into deletedData and is removed from GridData at its index. ToList keeps
    /// the order, so FindIndex gives the same position as in the collection. For example, with rows
    /// [new "150", loaded 42], deleting the loaded row finds index 1 and calls RemoveAt(1). Unsaved
    /// rows also reach deletedData, so saveParts sends delete requests for them.
    /// </summary>
    public async void deleteItem(Warehouse_Bin_TraceableItems selectedConts)
    {
        int countRemoved = 1;
        if (selectedConts.TTraceEditId != null)
        {
            deletedData.Add(GridData.ToList().FirstOrDefault(x => x.TTraceEditId == selectedConts.TTraceEditId));
            if (countRemoved > 0)
            {
                GridData.RemoveAt(GridData.ToList().FindIndex(x => x.TTraceEditId == selectedConts.TTraceEditId));
            }
        }
        else
        {
            deletedData.Add(GridData.ToList().FirstOrDefault(x => x.WhBinTraceableItemId == selectedConts.WhBinTraceableItemId));
            if (countRemoved > 0)
            {
                GridData.RemoveAt(GridData.ToList().FindIndex(x => x.WhBinTraceableItemId == selectedConts.WhBinTraceableItemId));
            }

        }

        if (countRemoved == 0)
        {
            AlertDialogs.openDialog("Error", "You can't remove a traceable item which is utilized.");
        }
        if (countRemoved > 0)
        {
            StateHasChanged();
        }
    }

    /// <summary>
    /// Unlike deleteItem, this deletes right away instead of queueing for saveParts. It posts one
    /// delete per checked row in the list view and counts every attempt whatever the server
    /// answers. After that it reloads the rows. With no rows checked, the alert dialog opens
    /// instead.
    /// </summary>
    public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {
        if (args.Item.Text == "Delete Traceable Inventory")
        {
            SelectedItems<Warehouse_Bin_TraceableItems> selectedRows = await traceGrid.GetCheckedItems();
            int countRemoved = 0;
            foreach (Warehouse_Bin_TraceableItems WBI in selectedRows.Data)
            {
                await httpService.setToken();
                var stH = new CancellationToken();
                JsonSerializerOptions cOpts = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,

                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                deleteAssetTraceItemsData ase = new deleteAssetTraceItemsData() { asset = PageData, whitems = WBI };
                HttpResponseMessage asetH = await _httpClient.PostAsJsonAsync<deleteAssetTraceItemsData>("/DeleteAssetTraceableItems", ase, cOpts, stH);
                var sareH = await asetH.Content.ReadFromJsonAsync<bool>(cOpts);

                countRemoved++;
            }
            if (countRemoved == 0)
            {
                AlertDialogs.openDialog("Error", "You can't delete a traceable item which is utilized.");
            }
            if (countRemoved > 0)
            {
                await getTraceItems();
                StateHasChanged();
            }
        }

    }
    /// <summary>
    /// Inserts a blank row at the top with Quantity 1. The row gets a temporary TTraceEditId drawn
    /// from 100 to 299, since the upper bound of Random.Next is excluded. That id is what
    /// deleteItem uses to find unsaved rows. Two new rows can draw the same value, and then
    /// deleteItem matches the first of them. A null or empty GridData is replaced by a new
    /// collection first.
    /// </summary>
    public void CreatebundleDetails(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        int Quantity = 1;
        if (GridData == null || GridData.Count() == 0)
        {
            GridData = new ObservableCollection<Warehouse_Bin_TraceableItems>();
        }
        var random = new Random();
        GridData.Insert(0, new() { TTraceEditId = random.Next(100, 300).ToString(), Quantity = Quantity });

        StateHasChanged();
    }

    /// <summary>
    /// Posts the asset id and reads back the asset with its details. It reloads the page only when
    /// nothing is loaded yet or the fetched asset is not Equal to PageData, so a repeat call for
    /// the same asset skips the row reload. It returns true in every path that completes.
    /// </summary>
    public async Task<bool> setDataForPage(Guid selectedContactsid)
    {
        await httpService.setToken();
        var stH = new CancellationToken();
        var opts = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        Assets selectedRows = await (await _httpClient.PostAsJsonAsync<Guid>("/GetAssetWithDetails", selectedContactsid, opts, stH)).Content.ReadFromJsonAsync<Assets>(opts);
        if (PageData == null || PageData.Equals(selectedRows) == false)
        {
            await setDataSources(selectedRows);

        }
        return true;
    }
    /// <summary>
    /// Copies the cascaded editing flag into the field that BuildRenderTree reads.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }
    /// <summary>
    /// Normalises the search text so that null and "" both end as null: null becomes "", and ""
    /// then becomes null. Other text, such as "abc", is kept. The result is stored under
    /// searchTraceIText, and the stocks and rows reload, so the search is sent with
    /// setTraceableItems.
    /// </summary>
    public async void searchEntity()
    {
        if (searchText == null)
        {
            searchText = "";
        }
        if (searchText == "")
        {
            searchText = null;
        }
        await localStorage.SetItemAsync("searchTraceIText", searchText);
        await loadStocksList();
        await getTraceItems();

    }
    public void Input(InputEventArgs args)
    {
        var newValue = args.Value;
    }
    /// <summary>
    /// Keeps searchText in step with the text box's committed value. The search runs only when the
    /// button calls searchEntity.
    /// </summary>
    private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        var newValue = args.Value;
        searchText = args.Value;
    }
    /// <summary>
    /// Stores both bounds from the range event. Only when both are present does it save them to
    /// local storage and reload, so a half-filled range changes the fields but triggers no search.
    /// </summary>
    private async void onChange(RangeEventArgs args)
    {
        StartValue = args.StartDate;
        EndValue = args.EndDate;
        if (StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                await localStorage.SetItemAsync("searchTraceIStartValue", StartValue);
                await localStorage.SetItemAsync("searchTraceIEndValue", EndValue);
                await getTraceItems();
                StateHasChanged();
            }
        }
    }
    /// <summary>
    /// Hold the stored bounds read on the first render. They are copied into StartValue and
    /// EndValue only when a value was stored.
    /// </summary>
    private System.DateTime? searchHistoryStartValue { get; set; }
    private System.DateTime? searchHistoryEndValue { get; set; }
    /// <summary>
    /// Sets the asset and loads its rows. setDataForPage calls it, and so can a parent that already
    /// holds the asset. It always returns true.
    /// </summary>
    public async Task<bool> setDataSources(Assets selectedContacts)
    {
        PageData = selectedContacts;
        await getTraceItems();

        StateHasChanged();
        return true;
    }
    /// <summary>
    /// Posts PageData's AssetID and the current search text, then replaces GridData with a new
    /// collection built from the response. It needs PageData to be set. A null response body makes
    /// the ObservableCollection constructor throw, so GridData keeps its previous value.
    /// </summary>
    public async Task<bool> setTraceableItems()
    {
        await httpService.setToken();
        var stH = new CancellationToken();
        var getAssetData = new getTraceItemForassetData { assetId = PageData.AssetID, SearchText = searchText };
        var opts = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var response = await (await _httpClient.PostAsJsonAsync<getTraceItemForassetData>("/GetTraceableItemsForSelectedAsset", getAssetData, opts, stH)).Content.ReadFromJsonAsync<List<Warehouse_Bin_TraceableItems>>(opts);

        GridData = new ObservableCollection<Warehouse_Bin_TraceableItems>(response);

        StateHasChanged();
        return true;
    }
    /// <summary>
    /// Makes the same thumbnail request as downloadImage, but stores the data URL on the item
    /// itself, and it includes a branch that clears the item's tempImage.
    /// </summary>
    private async Task downloadTraceImage(Warehouse_Bin_TraceableItems bun, Documents args)
    {
        await httpService.setToken();
        var opts = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,

            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + ".jpg" + "&isThumb=true");
        using (var ms = new MemoryStream())
        {
            await result.Content.CopyToAsync(ms);
            var fileName = result.Content.Headers.Where(x => x.Key == "Content-Disposition");
            if (fileName.Any() && result.Content.Headers.ContentDisposition != null && result.StatusCode != System.Net.HttpStatusCode.NoContent)
            {
                var fullFileName = result.Content.Headers.ContentDisposition.FileName;
            }


            if (result != null && ms != null)
            {
                var jsonBytes = ms.ToArray();
                if (jsonBytes != null)
                {
                    bun.tempImage = "data:image/jpg;base64," + Convert.ToBase64String(jsonBytes);
                }
                else
                {
                    bun.tempImage = null;
                }
                StateHasChanged();
            }
        }
    }
    public async Task<bool> setDropdownSources()
    {

        return true;
    }


    /// <summary>
    /// Flips isVisEx instead of reading the new state from args, so the two stay in step only while
    /// every change comes through this handler. The parent's expanderChanged is told only when the
    /// checkbox reports a non-null value. fieldUpdatedCasc is then called on every change.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked.HasValue)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }
        fieldUpdatedCasc(true);
        StateHasChanged();
    }
    /// <summary>
    /// Loads rows only when both bounds are set. The defaults of StartValue and EndValue make that
    /// true from the start. A bound earlier than the cutoff built below is replaced: the start
    /// becomes one year before now and the end becomes now. It returns true even when nothing was
    /// loaded.
    /// </summary>
    public async Task<bool> getTraceItems()
    {
        if (StartValue.HasValue)
        {
            if (EndValue.HasValue)
            {
                DateTime tempChange = new(1755, 8, 1, 0, 0, 0);
                if (DateTime.Compare(StartValue.Value, tempChange) < 0) //make sure we don't goo to small database wide date limit
                {
                    StartValue = DateTime.Now.AddYears(-1);
                }
                if (DateTime.Compare(EndValue.Value, tempChange) < 0) //make sure we don't goo to small database wide date limit
                {
                    EndValue = DateTime.Now;
                }
                await setTraceableItems();

                if (GridData != null)
                {
                    // Thumbnails are fetched one after another, one for each row's first image
                    // document. Each download re-renders, so images fill in as the loop runs.
                    foreach (var boot in GridData)
                    {
                        if (boot.Documents != null && boot.Documents.Count > 0)
                        {
                            var image = boot.Documents.FirstOrDefault(x => x.IsImage == true);
                            if (image != null)
                            {
                                await downloadImage(image);
                            }
                        }
                    }
                }
            }
        }

        return true;
    }
    private bool isdisab = false;
    /// <summary>
    /// Stays false until the first editTraceable. From then on the details component remains in the
    /// render tree.
    /// </summary>
    public bool rendertraceable = false;
    /// <summary>
    /// Does its setup on the first render only. It restores the visibility flag, the menu entry and
    /// the toolbar, and the stored search text: a missing value or the literal text "null" both end
    /// as "". Stored date bounds override the defaults only when present. When ExpanderChangedd is
    /// set, local rows are cleared and the asset for selContact is loaded. The stock list loads
    /// last.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            await loadActionList(); 
            toolBarForSpare = new List<string>() { "Search" };
            var storeSearch = await localStorage.GetItemAsync<string>("searchTraceIText");
            searchText = storeSearch;
            if (searchText == "null")
            {
                searchText = null;
            }
            if (searchText == null)
            {
                searchText = "";
            }
            searchName = searchText;
            searchHistoryStartValue = await localStorage.GetItemAsync<DateTime?>("searchTraceIStartValue");
            if (searchHistoryStartValue.HasValue)
            {
                StartValue = searchHistoryStartValue;
            }
            searchHistoryEndValue = await localStorage.GetItemAsync<DateTime?>("searchTraceIEndValue");
            if (searchHistoryEndValue.HasValue)
            {
                EndValue = searchHistoryEndValue;
            }
            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;
                if (deletedData != null) { deletedData.Clear(); }
                if (GridData != null && GridData!=null) { GridData.Clear(); }
                await setDataForPage(selContact);
            }
            await loadStocksList();
            StateHasChanged();
        }
    }

    /// <summary>
    /// Filled by loadStocksList and set to null by clearStocksList.
    /// </summary>
    private List<MiniAllStock> _stocks = new();
    public List<string> toolBarForSpare = new List<string>();
    /// <summary>
    /// Rows removed by deleteItem and not yet sent. saveParts drains it, and the first render
    /// clears it when ExpanderChangedd is set.
    /// </summary>
    public List<Warehouse_Bin_TraceableItems> deletedData = new List<Warehouse_Bin_TraceableItems>();
    /// <summary>
    /// Starts one year before construction time. Together with EndValue this lets getTraceItems run
    /// before any range is chosen.
    /// </summary>
    public DateTime? StartValue
    {
        get;
        set;
    } = DateTime.Now.AddYears(-1);


    /// <summary>
    /// Starts one day after construction time, so items from the current day fall inside the
    /// default range.
    /// </summary>
    public DateTime? EndValue
    {
        get;
        set;
    } = DateTime.Now.AddDays(1);
    private string ToastContent { get; set; } = "Succesfully Saved";
    /// <summary>
    /// The text shown by the error toast that saveParts opens when any request fails.
    /// </summary>
    private string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// Menu entries. loadActionList fills this on the first render, and both dispose methods clear
    /// it.
    /// </summary>
    public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems = new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();
    /// <summary>
    /// Releases only the object reference. The collections are left as they are.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    public bool Checked { get; set; } = true;
    public string defVal = "";
    public string nameOfString = "";
    /// <summary>
    /// Kept in step with the search box by searchChanged and sent with each item query. It is
    /// normalised by searchEntity and restored from storage on the first render.
    /// </summary>
    private string searchText = "";

    /// <summary>
    /// Builds the markup by hand, in this order: the alert dialog, the error toast, the details
    /// component (only once rendertraceable is set), and a container. The container holds the
    /// optional visibility checkbox, then either the loader or the search box, the Add New button,
    /// the item list and the Save button. Last come the spacer and the style block. The sequence
    /// numbers stay fixed for each position, because Blazor's diffing matches elements by them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AlertDialog>(0);
        builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        builder.OpenComponent<SfToast>(4);
        builder.AddAttribute(5, "Title", "Info");
        builder.AddAttribute(6, "CssClass", "ToastTopE");
        builder.AddAttribute(7, "Timeout", 1500);
        builder.AddAttribute(8, "ShowCloseButton", true);
        builder.AddAttribute(9, "ShowProgressBar", true);
        builder.AddAttribute(10, "Icon", "e-meeting");
        builder.AddAttribute(11, "Content", ToastContentE);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(toast =>
        {
            toast.OpenComponent<ToastAnimationSettings>(13);
            toast.AddAttribute(14, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(15);
                animation.AddAttribute(16, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(18);
                animation.AddAttribute(19, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            toast.CloseComponent();
            toast.OpenComponent<ToastPosition>(21);
            toast.AddAttribute(22, "X", "Right");
            toast.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(23, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        // The cascades here pass renameFields and regionalVocab to the details component and wire
        // its create, close and field-update callbacks back into this class.
        if (rendertraceable)
        {
            builder.OpenComponent<CascadingValue<List<RenameField>>>(24);
            builder.AddAttribute(25, "Value", renameFields);
            builder.AddAttribute(26, "Name", "renameFields");
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(renameScope =>
            {
                renameScope.OpenComponent<CascadingValue<List<RegionalVocab>>>(28);
                renameScope.AddAttribute(29, "Value", regionalVocab);
                renameScope.AddAttribute(30, "Name", "regionalVocab");
                renameScope.AddAttribute(31, "ChildContent", (RenderFragment)(vocabScope =>
                {
                    vocabScope.OpenComponent<InventoryTraceableDetailsPage>(32);
                    vocabScope.AddAttribute(33, "fieldUpdatedCasc", new Action<bool>(fieldUpdated));
                    vocabScope.AddAttribute(34, "additionalDetailsCreated", new Action<bool>(InventoryTraceableDetailsPageDialogCreatedAlert));
                    vocabScope.AddAttribute(35, "dialogClosed", new Action<bool>(InventoryTraceableDetailsPageDialogClosedAlert));
                    vocabScope.AddComponentReferenceCapture(36, value => inventoryTraceableDetailsPage = (InventoryTraceableDetailsPage)value);
                    vocabScope.CloseComponent();
                }));
                renameScope.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "id", "targetInventoryTraceablePage");
        // The tab visibility checkbox appears only in editing mode, and its change handler is
        // exvisCheckChanged.
        if (_isEditing)
        {
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "row mt-3 ml-2");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "col-md");
            builder.OpenComponent<SfCheckBox<bool?>>(43);
            builder.AddAttribute(44, "Label", "Tab Visibility");
            builder.AddAttribute(45, "LabelPosition", LabelPosition.After);
            builder.AddAttribute(46, "Checked", (bool?)isVisEx);
            builder.AddAttribute(47, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
            builder.AddComponentReferenceCapture(48, value => expanderCheckbox = (SfCheckBox<bool?>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.AddMarkupContent(49, "<div class=\"row mt-3 ml-1\"></div>\n\n    ");
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "container-fluid mt-3");
        // GridData stays null until the first load finishes, so the loader shows until then.
        if (GridData == null)
        {
            builder.OpenComponent<CubeLoader>(52);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "style", "width:400px");
            builder.AddAttribute(55, "title", "Search using entered text");
            builder.OpenComponent<SfTextBox>(56);
            builder.AddAttribute(57, "Placeholder", "Search");
            builder.AddAttribute(58, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
            builder.AddAttribute(59, "CssClass", "SearchOperationsDDDC");
            builder.AddAttribute(60, "ShowClearButton", true);
            builder.AddAttribute(61, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
            builder.AddAttribute(62, "Value", searchName);
            // The search box is bound two ways to searchName, while its ValueChange handler
            // separately updates searchText, which the query uses.
            builder.AddAttribute(63, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { searchName = value; }));
            builder.AddAttribute(64, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => searchName));
            builder.AddComponentReferenceCapture(65, value => searchBox = (SfTextBox)value);
            builder.CloseComponent();
            builder.OpenComponent<SfButton>(67);
            // The search button runs searchEntity, which saves the text and reloads both lists.
            builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, searchEntity));
            builder.AddAttribute(69, "CssClass", "mb-1 mt-1 e-flat");
            builder.AddAttribute(70, "IsPrimary", true);
            builder.AddAttribute(71, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(72, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "row mt-3 ml-1");
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "ml-2");
            builder.OpenComponent<SfButton>(77);
            // Add New only inserts a local row. Nothing is sent until Save.
            builder.AddAttribute(78, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CreatebundleDetails));
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(builder, 79, "onkeypress", true);
            builder.AddAttribute(80, "type", "button");
            builder.AddAttribute(81, "CssClass", "e-success");
            builder.AddAttribute(82, "ChildContent", (RenderFragment)(content => content.AddContent(83, "Add New")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", "row mt-3");
            builder.OpenComponent<SfListView<Warehouse_Bin_TraceableItems>>(86);
            // The list shows GridData directly, so rows inserted or removed there show after the
            // next render.
            builder.AddAttribute(87, "DataSource", GridData);
            builder.AddAttribute(88, "HeaderTitle", "Contacts");
            builder.AddAttribute(89, "ShowHeader", false);
            builder.AddAttribute(90, "CssClass", "e-list-template");
            builder.AddAttribute(91, "Width", "100%");
            builder.AddAttribute(92, "Height", "600");
            builder.AddAttribute(93, "ShowCheckBox", false);
            builder.AddAttribute(94, "ChildContent", (RenderFragment)(list =>
            {
                list.OpenComponent<ListViewFieldSettings<Warehouse_Bin_TraceableItems>>(95);
                list.AddAttribute(96, "Id", "TTraceEditId");
                list.AddAttribute(97, "Text", "TTraceEditId");
                list.CloseComponent();
                list.OpenComponent<ListViewTemplates<Warehouse_Bin_TraceableItems>>(99);
                list.AddAttribute(100, "HeaderTemplate", (RenderFragment)(header =>
                    header.AddMarkupContent(101, "<div class=\"headerContainer\"><span class=\"Header\">Individually tracked inventory items</span></div>")));
                // currentData captures this row, so the click and delete handlers act on the row
                // that was rendered and not on a later one.
                list.AddAttribute(102, "Template", (RenderFragment<Warehouse_Bin_TraceableItems>)(traceabledata => item =>
                {
                    var currentData = traceabledata;
                    item.OpenElement(103, "div");
                    item.AddAttribute(104, "class", "e-list-wrapper e-list-multi-line e-list-avatar");
                    item.OpenElement(105, "span");
                    item.AddAttribute(106, "class", "e-list-item-header");
                    item.AddAttribute(107, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (Microsoft.AspNetCore.Components.Web.MouseEventArgs e) => editTraceable(currentData)));
                    item.AddContent(108, "Serial No. : ");
                    item.AddContent(109, traceabledata.SerialNumber);
                    item.CloseElement();
                    // Rows without an OriginatingAssetID get a stock dropdown. Rows that have one
                    // show their Description as read-only text.
                    if (!traceabledata.OriginatingAssetID.HasValue)
                    {
                        item.OpenElement(110, "span");
                        item.AddAttribute(111, "class", "e-list-content");
                        item.OpenComponent<CascadingValue<Type>>(112);
                        item.AddAttribute(113, "Value", typeof(Assets));
                        item.AddAttribute(114, "Name", "entityType");
                        item.AddAttribute(115, "ChildContent", (RenderFragment)(typeScope =>
                        {
                            typeScope.OpenComponent<CascadingValue<List<RenameField>>>(116);
                            typeScope.AddAttribute(117, "Value", renameFields);
                            typeScope.AddAttribute(118, "Name", "renameFields");
                            typeScope.AddAttribute(119, "ChildContent", (RenderFragment)(renameScope =>
                            {
                                renameScope.OpenComponent<CascadingValue<List<RegionalVocab>>>(120);
                                renameScope.AddAttribute(121, "Value", regionalVocab);
                                renameScope.AddAttribute(122, "Name", "regionalVocab");
                                renameScope.AddAttribute(123, "ChildContent", (RenderFragment)(vocabScope =>
                                {
                                    vocabScope.OpenComponent<StockAssetTraceDropDownListField>(124);
                                    vocabScope.AddAttribute(125, "Disabled", permMethods.Permission.EditAssets);
                                    // Picking stock both writes the new id onto the row through
                                    // the binding below and calls onRowFilterInvChange, which
                                    // copies the serial number onto the row.
                                    vocabScope.AddAttribute(126, "CValueChanged", new Action<long>(onRowFilterInvChange));
                                    vocabScope.AddAttribute(127, "pageData", PageData);
                                    vocabScope.AddAttribute(128, "defaultNameOfString", "");
                                    vocabScope.AddAttribute(129, "CustomStockDropValue", traceabledata.WhBinTraceableItemId);
                                    vocabScope.AddAttribute(130, "CustomStockDropValueChanged", EventCallback.Factory.Create<long>(this, (long value) => { traceabledata.WhBinTraceableItemId = value; }));
                                    vocabScope.AddComponentReferenceCapture(131, value => stockAssetTraceDropDownListField = (StockAssetTraceDropDownListField)value);
                                    vocabScope.CloseComponent();
                                }));
                                renameScope.CloseComponent();
                            }));
                            typeScope.CloseComponent();
                        }));
                        item.CloseComponent();
                        item.CloseElement();
                    }
                    else
                    {
                        item.OpenElement(132, "span");
                        item.AddAttribute(133, "class", "e-list-content");
                        item.AddContent(134, "Description : ");
                        item.AddContent(135, traceabledata.Description);
                        item.CloseElement();
                    }
                    item.OpenElement(136, "div");
                    item.AddAttribute(137, "class", "ml-2 mt-3");
                    item.OpenComponent<SfButton>(138);
                    // The delete button removes the row only locally through deleteItem. The
                    // server delete happens on Save.
                    item.AddAttribute(139, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => deleteItem(currentData)));
                    Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(item, 140, "onkeypress", true);
                    item.AddAttribute(141, "type", "button");
                    item.AddAttribute(142, "CssClass", "e-danger");
                    item.AddAttribute(143, "ChildContent", (RenderFragment)(content => content.AddContent(144, "Delete")));
                    item.CloseComponent();
                    item.CloseElement();
                    item.CloseElement();
                }));
                list.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(145, value => traceGrid = (SfListView<Warehouse_Bin_TraceableItems>)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(146, "div");
            builder.AddAttribute(147, "class", "ml-2");
            builder.OpenElement(148, "div");
            // Android and iOS get a different container class for the Save button.
            builder.AddAttribute(149, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
            builder.OpenComponent<SfButton>(150);
            // Save runs saveParts, which sends the queued deletes and then an update for every row
            // in the list.
            builder.AddAttribute(151, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, saveParts));
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(builder, 152, "onkeypress", true);
            builder.AddAttribute(153, "type", "button");
            builder.AddAttribute(154, "CssClass", "e-success");
            builder.AddAttribute(155, "ChildContent", (RenderFragment)(content => content.AddContent(156, "Save")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(157, "\n\n\n\n<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
        // The style block is sent with every render. It sets the list colours and defines
        // ToastTopE, the class used by the error toast above.
        builder.AddMarkupContent(158, "<style>            html,\n            body,\n            #container {\n                height: 100%;\n                overflow: hidden;\n                width: 100%;\n            }\n\n    .e-listview .e-list-item {\n        background: #424242;\n    }\n\n    .e-list-item:nth-child(odd) {\n        background: #555555;\n    }\n\n    .e-listview .e-list-item, .e-listview .e-list-item.e-hover {\n        background: #424242;\n    }\n\n    .e-list-item:nth-child(odd), .e-list-item:nth-child(odd).e-hover {\n        background: #555555;\n    }\n\n    .e-listview.e-control {\n        width: 400px;\n    }\n\n    #List .e-list-group-item {\n        height: 56px;\n        line-height: 56px;\n    }\n\n    #List .count {\n        float: right;\n    }\n\n\n    .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-item-header {\n        color: #cac3c3;\n    }\n\n\n    .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-content {\n        color: rgb(223 223 223 / 54%);\n    }\n\n\n            tempInvis {\n                visibility: hidden;\n            }\n\n            .DialogClass {\n                max-width: 450px;\n            }\n\n            #defaultDialog table,\n            #defaultDialog th,\n            #defaultDialog td {\n                border: 1px solid #D8D8D8;\n                border-collapse: collapse;\n            }\n\n            #container {\n                height: 365px;\n            }\n\n            #defaultDialog .e-dialog .e-footer-content {\n                padding: 0px 10px 10px;\n            }\n\n    .delete-icon::after {\n        font-family: \"e-icon\";\n        font-size: xx-large;\n        content: \"\\e700\";\n        float: left;\n        top: -40px;\n        /* width: 100px; */\n        left: -50px;\n        cursor: pointer;\n        /*    transform: translate3d(10px, -300%, 10px);*/\n        /* transform: translateY(-150%); */\n        position: relative;\n    }\n\n    @font-face {\n        font-family: \"e-icon\";\n        src: url(data:application/x-font-ttf;charset=utf-8;base64,AAEAAAAKAIAAAwAgT1MvMj1tSfIAAAEoAAAAVmNtYXDnEOdVAAABiAAAADZnbHlmXOniGAAAAcgAAAFAaGVhZBC1AhkAAADQAAAANmhoZWEIUQQDAAAArAAAACRobXR4CAAAAAAAAYAAAAAIbG9jYQCgAAAAAAHAAAAABm1heHABDgCYAAABCAAAACBuYW1lv4Bt4QAAAwgAAAIZcG9zdJx8QW4AAAUkAAAAOwABAAAEAAAAAFwEAAAAAAAD9AABAAAAAAAAAAAAAAAAAAAAAgABAAAAAQAApWcDV18PPPUACwQAAAAAANbRXpQAAAAA1tFelAAAAAAD9AP0AAAACAACAAAAAAAAAAEAAAACAIwAAgAAAAAAAgAAAAoACgAAAP8AAAAAAAAAAQQAAZAABQAAAokCzAAAAI8CiQLMAAAB6wAyAQgAAAIABQMAAAAAAAAAAAAAAAAAAAAAAAAAAAAAUGZFZABA5wDnAAQAAAAAXAQAAAAAAAABAAAAAAAABAAAAAQAAAAAAAACAAAAAwAAABQAAwABAAAAFAAEACIAAAAEAAQAAQAA5wD//wAA5wD//wAAAAEABAAAAAEAAAAAAAAAoAAAAAIAAAAAA/QD9AALAIsAAAEHFwcnByc3JzcXNwUfHz8fLx8PHgLuhIRrg4NrhIRrg4P9iQECAwQGBwcJCwsMDQ4PDxEREhMUFBUWFhcXFxkYGRkaGhkZGBkXFxcWFhUUFBMSEREPDw4NDAsLCQcHBgQDAgEBAgMEBgcHCQsLDA0ODw8RERITFBQVFhYXFxcZGBkZGhoZGRgZFxcXFhYVFBQTEhERDw8ODQwLCwkHBwYEAwICg4OGa4SEa4ODaoCE7hoZGRgZFxcXFhYVFBQTEhERDw8ODQwLCwkHBwYEAwIBAQIDBAYHBwkLCwwNDg8PERESExQUFRYWFxcXGRgZGRoaGRkYGRcXFxYWFRQUExIREQ8PDg0MCwsJBwcGBAMCAQECAwQGBwcJCwsMDQ4PDxEREhMUFBUWFhcXFxkYGRkAAAASAN4AAQAAAAAAAAABAAAAAQAAAAAAAQAGAAEAAQAAAAAAAgAHAAcAAQAAAAAAAwAGAA4AAQAAAAAABAAGABQAAQAAAAAABQALABoAAQAAAAAABgAGACUAAQAAAAAACgAsACsAAQAAAAAACwASAFcAAwABBAkAAAACAGkAAwABBAkAAQAMAGsAAwABBAkAAgAOAHcAAwABBAkAAwAMAIUAAwABBAkABAAMAJEAAwABBAkABQAWAJ0AAwABBAkABgAMALMAAwABBAkACgBYAL8AAwABBAkACwAkARcgZGVsZXRlUmVndWxhcmRlbGV0ZWRlbGV0ZVZlcnNpb24gMS4wZGVsZXRlRm9udCBnZW5lcmF0ZWQgdXNpbmcgU3luY2Z1c2lvbiBNZXRybyBTdHVkaW93d3cuc3luY2Z1c2lvbi5jb20AIABkAGUAbABlAHQAZQBSAGUAZwB1AGwAYQByAGQAZQBsAGUAdABlAGQAZQBsAGUAdABlAFYAZQByAHMAaQBvAG4AIAAxAC4AMABkAGUAbABlAHQAZQBGAG8AbgB0ACAAZwBlAG4AZQByAGEAdABlAGQAIAB1AHMAaQBuAGcAIABTAHkAbgBjAGYAdQBzAGkAbwBuACAATQBlAHQAcgBvACAAUwB0AHUAZABpAG8AdwB3AHcALgBzAHkAbgBjAGYAdQBzAGkAbwBuAC4AYwBvAG0AAAAAAgAAAAAAAAAKAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACAQIBAwARY2lyY2xlLWNsb3NlLS0tMDIAAAA=) format(\"truetype\");\n        font-weight: normal;\n        font-style: normal;\n    }\n\n\n    .flex {\n        display: flex;\n    }\n\n    .flex__center {\n        justify-content: center;\n    }\n\n    .vertical__center {\n        align-items: center;\n    }\n\n    .vertical {\n        flex-direction: column;\n    }\n\n    .flex__1 {\n        flex: 1;\n    }\n\n    .flex__2 {\n        flex: 2;\n    }\n\n    .flex__3 {\n        flex: 3;\n    }\n\n    .flex__4 {\n        flex: 4;\n    }\n\n    .bold {\n        font-weight: 500;\n    }\n\n    .margin {\n        margin: 10px;\n        width: 350px;\n    }\n\n    .small__font {\n        font-size: 13px;\n        margin: 2px 0;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n\n\n\n            #target {\n                min-height: 450px;\n                height: 100%;\n            }\n\n            .e-dialog .e-dlgcontent {\n                padding: 10px 16px 10px;\n            }\n\n            .e-radio + label .e-label {\n                line-height: 18px;\n            }\n\n            td {\n                padding: 4px;\n            }\n\n             .multiline{\n        margin-top: 10px;\n        width: 400px;\n\n    }\n</style>");
    }

    /// <summary>
    /// Clears the rows and menu entries and releases the object reference. Dispose does the same
    /// work.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }

        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Does the same work as DisposeAsync: clears the rows and menu entries and releases the object
    /// reference.
    /// </summary>
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }

        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
