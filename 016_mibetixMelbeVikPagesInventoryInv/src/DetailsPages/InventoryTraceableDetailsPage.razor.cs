/*
 * Shows a modal dialog for creating or editing one traceable inventory item that belongs to a
 * stock record. A parent calls openDialog. That call loads the warehouse, asset type and asset
 * subtype lists over HTTP, sets PageData and the isNew flag, and then shows the SfDialog. The
 * dialog holds two tabs: a validated details form built by hand through the RenderTreeBuilder
 * helpers, and an images tab. On a valid submit, a new item must have a warehouse and a bin and
 * must pass a server-side duplicate check before it is posted, while an existing item is sent with
 * PUT. A successful save notifies the parent through additionalDetailsCreated and hides the
 * dialog, and a failed save shows an error toast. Warehouse and bin selections live in the
 * WarehouseID and BinID fields, not in PageData, and the details tab shows a skeleton until 1.5
 * seconds after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.Screens;


namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;

/// <summary>
/// Routable Blazor component whose markup is produced entirely in BuildRenderTree and its Build*
/// helpers, so every frame and sequence number is written by hand.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "<Pending>")]
[Microsoft.AspNetCore.Components.RouteAttribute("/Objects/InventoryPages/InventoryTraceableDetailsPage")]
public class InventoryTraceableDetailsPage : ComponentBase, IDisposable,IAsyncDisposable

{
    /// <summary>
    /// Each HTTP request in this class awaits httpService.setToken() first and then goes out
    /// through _httpClient.
    /// </summary>
    [Inject]
    HttpService httpService { get; set; }
    /// <summary>
    /// Sends every request in this class; the relative paths such as "/GetAssetTypes" resolve
    /// against the client's base address.
    /// </summary>
    [Inject]
    private HttpClient? _httpClient { get; set; }
    /// <summary>
    /// Passed unchanged to every field and RenameFieldGen component, which use it to look up custom
    /// captions.
    /// </summary>
    [CascadingParameter(Name = "renameFields")] private List<RenameField>? renameFields { get; set; }
    /// <summary>
    /// Passed unchanged to every field component alongside renameFields.
    /// </summary>
    [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab>? regionalVocab { get; set; }
    [Parameter]
    public bool isVisExp { set; get; }
    /// <summary>
    /// Re-cascaded under the same name "configItems" around the images page in BuildImagesTab.
    /// </summary>
    [CascadingParameter(Name = "configItems")]
    controlsConfigTemp? ccT { get; set; }



    [CascadingParameter(Name = "layoutID")] private string? layoutID { get; set; }
    /// <summary>
    /// Cascaded edit-mode flag, copied into _isEditing on every parameter set. When it is true, the
    /// form shows rename controls instead of inputs.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")] bool isEditing { get; set; }

    /// <summary>
    /// Invoked with true after a successful create or update, just before the dialog hides. It is
    /// invoked without a null check, so the parent must supply it.
    /// </summary>
    [Parameter] public Action<bool>? additionalDetailsCreated { get; set; }
    /// <summary>
    /// Called from exvisCheckChanged with the checkbox value and PanelGUID.
    /// </summary>
    [Parameter] public Action<bool,string>? expanderChanged { get; set; }

    /// <summary>
    /// Asset type list bound to the Type dropdown; setTypes replaces it and dispose clears it.
    /// </summary>
    public ObservableCollection<Assets_Types> _Types { get; set; }
    /// <summary>
    /// Asset subtype list bound to the dropdown captioned "Manufacturer"; setSubTypes replaces it.
    /// </summary>
    public ObservableCollection<Assets_SubTypes> _subTypes { get; set; }


    [Parameter] public Action<bool>? tabRefresh { get; set; }

    /// <summary>
    /// Local copy of the cascaded isEditing that the Build* methods read to choose between input
    /// fields and rename controls.
    /// </summary>
    private bool _isEditing { get; set; } = false;

    /// <summary>
    /// Identifier sent back to the parent with each expander change so the parent can tell which
    /// panel raised it.
    /// </summary>
    [Parameter] public string PanelGUID { get; set; }
    private bool _isEnterprise { get; set; } = false;
    private bool _isHierarchy { get; set; } = false;


    [Inject] public PermissionsMethodsClient permMethods { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }
    /// <summary>
    /// Created once on first render and disposed in Dispose, DisposeAsync and DisposeOld.
    /// </summary>
    private DotNetObjectReference<InventoryTraceableDetailsPage>? ObjectReference;
    [Parameter]
    public Action<bool> contactCreated { get; set; }

    [Inject]
    public ILocalStorageService localStorage { get; set; }

    /// <summary>
    /// Invoked by diaClose whenever the SfDialog closes; it is called without a null check.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    public bool firstNameField { get; set; } = false;
    private DropDownListField<Assets_Types> assTypeDD;
    private DropDownListField<Assets_SubTypes> assSubTypeDD;
    /// <summary>
    /// Model bound to the EditForm. openDialog replaces it with a fresh item for a new entry, and
    /// setDataSources assigns the passed item for an existing one.
    /// </summary>
    public Warehouse_Bin_TraceableItems PageData { get; set; } = new Warehouse_Bin_TraceableItems();
    private string ToastContent { get; set; }
    /// <summary>
    /// Bound to the Content attribute of the error toast built first in BuildRenderTree.
    /// </summary>
    private string ToastContentE { get; set; }
    public bool Checked { get; set; } = false;

    private string target { get; set; } = "#target";

    public ObservableCollection<NominalCodes> _nominalCodes { get; set; }
    public ObservableCollection<Warehouses> _warehouses { get; set; }
    WarehousesDDDialog<Warehouses> wareHousesDDDialog;
    public ObservableCollection<Warehouses> _warehousesToDisplay { get; set; }
    public ObservableCollection<WarehouseBins> _warehousesBins { get; set; }
    WarehousesBinsDDDialog<WarehouseBins> wareHousesBinsDDDialog;
    public ObservableCollection<WarehouseBins> _warehousesBinsToDisplay { get; set; }
    GenericImagesPage<Warehouse_Bin_TraceableItems> traceImagesPage;
    /// <summary>
    /// Expander visibility state, seeded from isVisExp on first render and flipped on each
    /// exvisCheckChanged.
    /// </summary>
    public bool isVisEx { get; set; } = false;

    private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;
    private SfDialog DialogObjP;
    private EditForm mainForm;
    private SfCheckBox<bool?> expanderCheckbox;
    public Warehouse_Bin_TraceableItems pageDataEntity;
    public ValidationMessage<Stock_Prices> valMessage;
    /// <summary>
    /// Error toast captured from the render tree; shown when the server answers false to a create
    /// or update.
    /// </summary>
    private SfToast ToastObjE;
    public List<DropDownMenuItem> ActionItems;
    private SfSpinner SpinnerObj;
    public string defVal;
    public string nameOfString;
    /// <summary>
    /// Stock record passed to openDialog. A create sends only its StockID, while an update sends
    /// the whole record.
    /// </summary>
    private mibetix.shared.ModelsCore.Stock curS;
    /// <summary>
    /// True when openDialog received no item. It selects the create branch on submit, adds the
    /// warehouse and bin rows, and disables the Images tab.
    /// </summary>
    private bool isNew;
    /// <summary>
    /// Compared against PageData.Quantity by QuantityChanged.
    /// </summary>
    public decimal? quantity;
    public bool CanRenderDetails;
    private bool selDD;
    private int?[] selectVals;


    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Passed as updatedField to each RenameFieldGen and forwards every rename to the parent
    /// through fieldUpdatedCasc, which must be set.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }

    /// <summary>
    /// Produces the attribute set spread onto the form's fieldset. Without the EditStock permission
    /// it adds disabled=true, which in HTML disables every control inside the fieldset. With the
    /// permission it returns an empty dictionary, so no attribute is added.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        var result = new Dictionary<string, object>();
        if (!permMethods.Permission.EditStock)
        {
            result.Add("disabled", true);
        }

        return result;
    }
    public void editType(string args)
    {

    }
    public void editSubType(string args)
    {

    }
    public async void setFocusedStockType(bool args)

    {

    }

    void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }
    string textVal { get; set; } = string.Empty;

    /// <summary>
    /// Passed as blurredPassMS to every field. On blur it builds a FieldIdentifier for the named
    /// property of PageData and notifies the EditContext, so FluentValidator revalidates that one
    /// property and the ValidationSummary refreshes. A null field name is ignored, because
    /// FieldIdentifier rejects a null name.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var field = new FieldIdentifier(PageData, fieldN);
            if (field.FieldName != null && field.Model != null)
            {
                args.NotifyFieldChanged(field);
                args.NotifyValidationStateChanged();
            }
        }
    }

    /// <summary>
    /// Bound to the dialog's Closed event; it runs for any close, including the close icon and the
    /// HideAsync call after a save.
    /// </summary>
    public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
    {
        dialogClosed.Invoke(true);
    }

    private async void onRowUsersChange(int args)
    {

    }

    public async void setFocusedJobTitles(bool args)
    {

    }

   
    public async void setFocusedRegions(bool args)
    {

    }

    public async void setFocusedStockTax(bool args)
    {

    }

    public async void setFocusedStockWH(bool args)
    {

    }
    public async void setFocusedStockWHB(bool args)
    {

    }
    public async void setFocusedDepartments(bool args)
    {

    }

    public async void setFocusedDefaultPhone(bool args)
    {

    }
    public async void setFocusedDefaultEmail(bool args)
    {

    }

    /// <summary>
    /// GETs the asset type list into _Types. GetFromJsonAsync throws on a non-success status, and a
    /// null body makes the ObservableCollection constructor throw.
    /// </summary>
    public async Task setTypes()
    {

        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        // Preserve expects and writes $id/$ref metadata so repeated or cyclic object references
        // survive the round trip, property names must match case exactly, and nesting may go 128
        // levels deep. Every request in this class uses the same settings.
        var options = new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var listY = await _httpClient
             .GetFromJsonAsync<List<Assets_Types>>("/GetAssetTypes", options, cancellationToken);
        _Types = new ObservableCollection<Assets_Types>(listY);

    }
    /// <summary>
    /// Same pattern as setTypes, but fills _subTypes from "/GetAssetSubTypes".
    /// </summary>
    public async Task setSubTypes()
    {

        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        var options = new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var listY = await _httpClient
             .GetFromJsonAsync<List<Assets_SubTypes>>("/GetAssetSubTypes", options, cancellationToken);
        _subTypes = new ObservableCollection<Assets_SubTypes>(listY);
    }

    /// <summary>
    /// Warehouse dropdown ValueChanged handler; the new value itself is ignored, and the bins are
    /// reloaded for the current WarehouseID. setWarehousesBins leaves BinID on the last active bin,
    /// or 0 when no bin is active. If the full bin list is non-empty but none of its bins matches
    /// BinID, WhBinItemId falls back to the first bin. For example, bins 3 and 5, both inactive,
    /// leave BinID at 0, so WhBinItemId becomes 3.
    /// </summary>
    public async void VChange(long args)
    {
        await setWarehousesBins();
        if (_warehousesBins != null && _warehousesBins.Count() > 0 
            && !_warehousesBins.Any(x => x.BinID == BinID))
        {
            PageData.WhBinItemId = _warehousesBins.FirstOrDefault().BinID;
        }
        StateHasChanged();
    }

    /// <summary>
    /// Cancels any tab change made by a swipe, so tabs change only through clicks or the keyboard.
    /// </summary>
    public void Select(SelectingEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true;
        };
    }

    /// <summary>
    /// Runs after a tab is selected, sets Cancel for swipes as Select does, and re-renders so the
    /// newly shown tab reflects current state.
    /// </summary>
    public async void Selected(SelectEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true;
        };
        StateHasChanged();

    }

    /// <summary>
    /// Bin dropdown ValueChanged handler. It reads _warehousesBins.Count, so the bins must already
    /// have been loaded by setWarehousesBins.
    /// </summary>
    public async void VChangeBin(long args)
    {
        if (_warehousesBins.Count > 0)
        {
            StateHasChanged();
        }
    }
    /// <summary>
    /// Re-renders after the alert dialog closes so the form shows its current state again.
    /// </summary>
    public async void diagClosedAlert(bool args)
{
    StateHasChanged();
}
public async void refreshTab(bool args)
{
       
    }

    public async void expanderCh(bool isVisible, string LayoutID)
    {
      
    }

    /// <summary>
    /// Entry point called by the parent. An existing item keeps its own values after the dropdown
    /// sources are loaded, and only a missing Quantity defaults to 1. A new item gets quantity 1
    /// and a cost and price of zero. HandleValidSubmit reads Cost.Value and Price.Value, which
    /// throw on null. DialogObjP is captured during rendering, so the component must have rendered
    /// once before this is called.
    /// </summary>
    public async void openDialog(mibetix.shared.ModelsCore.Warehouse_Bin_TraceableItems s, mibetix.shared.ModelsCore.Stock cur)
    {
        int cc = 1;  
        curS = cur;
        if (s != null)
        {
            isNew = false;
            await setDataForPage(s);
            if (PageData.Quantity == null) PageData.Quantity = cc;
        }
        else
        {
            isNew = true;
           
            await setDropdownSources();
            PageData = new Warehouse_Bin_TraceableItems()
            {
                 Quantity = cc,
                 Price = decimal.Zero,
                 Cost = decimal.Zero,
                
            };
        }

        await DialogObjP.ShowAsync();
      
    }

    /// <summary>
    /// POSTs the serial number, warehouse, bin and isNew flag to the server and returns its boolean
    /// answer, where true means a matching traceable item already exists.
    /// </summary>
    public async Task<bool> IsExistTraceable()
    {
        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        var stockinexData = new mibetix.shared.ModelsCore.stockinexData()
        {
            binID = BinID,
            isNew = isNew,
            serialnumber = PageData.SerialNumber,
            warehouseID = WarehouseID
        };
        var options = new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var response = await _httpClient
             .PostAsJsonAsync<mibetix.shared.ModelsCore.stockinexData>("/IsExistTraceable", stockinexData, options, cancellationToken);
        return await response.Content.ReadFromJsonAsync<bool>(options);
    }
    /// <summary>
    /// True when the form's quantity differs from the quantity field, with nulls compared by value.
    /// For example, Quantity 1 against null gives true, and null against null gives false.
    /// </summary>
    public bool QuantityChanged => PageData.Quantity != quantity;
    /// <summary>
    /// Runs only after FluentValidator accepts PageData. Each guard below shows an alert and
    /// returns, leaving the dialog open with the user's input intact.
    /// </summary>
    private async void HandleValidSubmit()
    {
        if (isNew)
        {
            // WarehouseID and BinID stay 0 until a dropdown sets them, so 0 means that nothing has
            // been chosen.
            if (WarehouseID == 0) { AlertDialogs.openDialog("Warning", "Warehouse is required."); return; };
            if (BinID == 0) { AlertDialogs.openDialog("Warning", "Bin is required."); return; };
            // The duplicate check runs only after both selections pass, so the server is asked
            // only about a complete warehouse and bin pair.
            if ((await IsExistTraceable())) { AlertDialogs.openDialog("Warning", "Traceable Item already exists."); return; }
        }
        if (isNew)
        {
            // Builds the create payload from the form and the separate WarehouseID and BinID
            // fields. Quantity is fixed at 1 here, whatever PageData.Quantity holds.
            var tempTrace = new mibetix.shared.ModelsEx.TempTraceableItem()
            {
                SerialNumber = PageData.SerialNumber,
                Barcode = PageData.Barcode,
                Cost = PageData.Cost.Value,
                Price = PageData.Price.Value,
                Quantity = 1,
                SelectedWarehouseID = WarehouseID,
                SelectedWarehouseBinID = BinID,
                Description = PageData.Description,
                AssetTypeID = PageData.AssetTypeID,
                AssetSubTypeID = PageData.AssetSubTypeID,
            };
            // Wraps the item with the owning stock's id and repeats the description at the top
            // level.
            var tti2 = new mibetix.shared.ModelsCore.processTracedata()
            {
                stk = curS.StockID,
                temptrace = tempTrace,
                
                desc = tempTrace.Description
            };
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient
                 .PostAsJsonAsync<mibetix.shared.ModelsCore.processTracedata>("/ProcessTraceableItem", tti2, options, cancellationToken);
            // The server answers with a JSON boolean; false shows the error toast and keeps the
            // dialog open.
            var created = await response.Content.ReadFromJsonAsync<bool>(options);
            if (!created)
            {
                await ToastObjE.ShowAsync();
                return;
            }
          
        }
        else  //update traceable
        {
              // An update sends the whole stock record and the edited PageData together in a
              // single PUT.
              var updt = new mibetix.shared.ModelsCore.updateTracedata2()
            {
                stk = curS,
                whbtraceitems = PageData
            };
             await httpService.setToken();

        var cancellationToken = new CancellationToken();
        var options = new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var response = await _httpClient
             .PutAsJsonAsync<mibetix.shared.ModelsCore.updateTracedata2>("/UpdateTraceableItem2", updt, options, cancellationToken);
        // The same boolean contract as create: false shows the error toast and skips the parent
        // notification.
        var created = await response.Content.ReadFromJsonAsync<bool>(options);
            if(!created)
            {
                await ToastObjE.ShowAsync();
                return;
            }
        }

        // The parent is told about the save before the dialog hides, so it can refresh while the
        // dialog is still closing.
        additionalDetailsCreated.Invoke(true);
        await DialogObjP.HideAsync();   
        Console.WriteLine("OnValidSubmit");
    }
    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter") avoidSaveOnEnter = true;
    }

    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
    private bool avoidSaveOnEnter = false;

    public bool isLookingUp = false;
    [Parameter] public bool ExpanderChangedd { get; set; }
    [Parameter] public long selContact { get; set; }
    protected override async Task OnInitializedAsync()
    {
    }

    private async Task loadActionList()
    {
        StateHasChanged();
    }

    /// <summary>
    /// After the warehouse maintenance dialog closes, reloads the warehouses and pushes only the
    /// active ones into the dropdown. warehousesDD exists only when the warehouse row was rendered,
    /// meaning a new item outside edit mode.
    /// </summary>
    public async void warehousesDDDialogClosed(bool args)
    {
        await setWarehouses();
        warehousesDD.triggerBinding2(_warehousesToDisplay);
        StateHasChanged();
    }

    /// <summary>
    /// Same as the warehouse variant for bins. Reloading also resets BinID to the last active bin
    /// of the current warehouse.
    /// </summary>
    public async void warehousesBinsDDDialogClosed(bool args)
    {
        await setWarehousesBins();
        warehousesBinsDD.triggerBinding2(_warehousesBinsToDisplay);
        StateHasChanged();
    }
    public async void MoreClick(MenuEventArgs args)
    {
    }
    public async void tabSelected()
    {

    }
    public async void tabSelectedReload()
    {

    }
    /// <summary>
    /// Loads the dropdown lists, then assigns the item through setDataSources; it always returns
    /// true.
    /// </summary>
    public async Task<bool> setDataForPage(Warehouse_Bin_TraceableItems selectedInventory)
    {
        
        await setDataSources(selectedInventory);
        return true;
    }

    /// <summary>
    /// GETs the nominal codes into _nominalCodes, with the same null and error behaviour as
    /// setTypes.
    /// </summary>
    public async Task setNominals()
    {
        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        var options = new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var listY = await _httpClient
            .GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options, cancellationToken);
        _nominalCodes = new ObservableCollection<NominalCodes>(listY);


    }


 
    /// <summary>
    /// Copying the cascaded flag on each parameter set means a change of edit mode in the parent
    /// re-renders this form in the other mode.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    /// <summary>
    /// The dropdown sources are loaded before PageData is assigned, so the lists already exist when
    /// the form renders the item's ids. Bins are not loaded here.
    /// </summary>
    public async Task<bool> setDataSources(Warehouse_Bin_TraceableItems selectedContacts)
    {
        await setDropdownSources();
        PageData = selectedContacts;
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Loads warehouses, asset types and subtypes one after another; each step awaits the previous
    /// one.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {
        await setWarehouses();
        await setTypes();
        await setSubTypes();

        return true;
    }




    /// <summary>
    /// Flips isVisEx whatever the argument holds, forwards the checked value with PanelGUID only
    /// when it is not null, and then raises fieldUpdatedCasc. Both callbacks are invoked without
    /// null checks.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        
        isVisEx = !isVisEx;
        if (args.Checked.HasValue)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }
        fieldUpdatedCasc.Invoke(true);


        StateHasChanged();
    }
    public bool notloaded { get; set; } = true;
    /// <summary>
    /// Initialisation happens only on the first render. The 1500 ms delay keeps notloaded true, so
    /// the details tab shows its skeleton during that time, even if openDialog is called sooner.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;
            

            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            if (ExpanderChangedd) ExpanderChangedd = false;
            await loadActionList();
            await Task.Delay(1500);
            notloaded = false;

            StateHasChanged();


        }

    }

    public async void setFocused(bool args)
    {
    }

    /// <summary>
    /// The warehouse dialog joins the render tree only once this is true, and it stays true after
    /// that.
    /// </summary>
    public bool renderWH = false;

    /// <summary>
    /// Sets renderWH and re-renders, then waits 1000 ms so the dialog component is rendered and its
    /// reference captured before openDialog is called on it.
    /// </summary>
    public async void editWH(string args)
    {
      
        renderWH = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        wareHousesDDDialog.openDialog(_warehouses);
        StateHasChanged();
    }

    public bool renderBin = false;
    /// <summary>
    /// Same sequence as editWH for the bin dialog, which is opened for the current WarehouseID.
    /// </summary>
    public async void editBin(string args)
    {
        renderBin= true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        wareHousesBinsDDDialog.openDialog(_warehousesBins, WarehouseID);
        StateHasChanged();
    }

    /// <summary>
    /// Reloads the warehouses and binds the full list to the dropdown, inactive ones included,
    /// unlike warehousesDDDialogClosed, which binds only the active list.
    /// </summary>
    public async void stockcategoryDialogClosed(bool args)
    {
        await setWarehouses();
        warehousesDD.triggerBinding2(_warehouses);
    }

    /// <summary>
    /// POSTs a request with newWarehouse set to null and reads the returned warehouse list. A null
    /// result makes the ObservableCollection constructor throw.
    /// </summary>
    public async Task setWarehouses()
    {
        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        var options = new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var refreshWHAssData = new getRefreshWHAssData()
        {
            newWarehouse = null,
        };
        var response = await _httpClient
             .PostAsJsonAsync<getRefreshWHAssData>("/RefreshAssignedWarehouses", refreshWHAssData, options, cancellationToken);
        var listY = await response.Content.ReadFromJsonAsync<List<Warehouses>>(options);



       
        _warehouses = new ObservableCollection<Warehouses>(listY);
        // Keeps warehouses whose InActive is false or null. For example, true is dropped, false is
        // kept, and null is kept because GetValueOrDefault gives false.
        _warehousesToDisplay = new ObservableCollection<Warehouses>(_warehouses.Where(x => !x.InActive.GetValueOrDefault() == true || !x.InActive.HasValue));

    }
	/// <summary>
	/// Selected warehouse, written by the warehouse dropdown's CustomDropDownValueChanged. It feeds
	/// the bin query, the duplicate check and the create payload.
	/// </summary>
	private long WarehouseID = 0;
	DropDownListFieldLongNN<Warehouses> warehousesDD;
	/// <summary>
	/// GETs every bin of WarehouseID, inactive ones included, then derives the active list with the
	/// same filter as setWarehouses. BinID is rewritten from the active list.
	/// </summary>
	public async Task setWarehousesBins()
	{
		await httpService.setToken();
		var cancellationToken = new CancellationToken();
		var options = new System.Text.Json.JsonSerializerOptions()
		{
			PropertyNameCaseInsensitive = false,
			ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
			MaxDepth = 128
		};
		var listY = await _httpClient
			.GetFromJsonAsync<List<WarehouseBins>>("/GetBinsForWarehouseInactive?warehouseID=" + WarehouseID.ToString(), options, cancellationToken);
		_warehousesBins = new ObservableCollection<WarehouseBins>(listY);
        _warehousesBinsToDisplay = new ObservableCollection<WarehouseBins>(_warehousesBins.Where(c => !c.InActive.GetValueOrDefault() == true || !c.InActive.HasValue));
        // After this loop, BinID holds the id of the last bin in the display list. For example,
        // bins 4, 7 and 9 leave BinID at 9. If the list is empty, BinID is 0.
        BinID = 0;
        foreach (var w in _warehousesBinsToDisplay)
        {
            w.BinName = w.BinName;
            BinID = w.BinID;
        }
    }
    /// <summary>
    /// Selected bin, written by the bin dropdown and by setWarehousesBins; 0 is refused when a new
    /// item is saved.
    /// </summary>
    private long BinID = 0;

    DropDownListFieldLongNN<WarehouseBins> warehousesBinsDD;

    /// <summary>
    /// Disposes only the DotNetObjectReference and leaves the lists untouched.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }

    /// <summary>
    /// Clears the type and subtype lists and the action items, then disposes the JS interop
    /// reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        _Types?.Clear();
        _subTypes?.Clear();
        ActionItems?.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Same cleanup as DisposeAsync, run through the synchronous disposal path.
    /// </summary>
    public async void Dispose()
    {
        _Types?.Clear();
        _subTypes?.Clear();
        ActionItems?.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Emits the error toast, the optional warehouse and bin dialogs, the alert dialog, the
    /// spinner, the dialog and a style block, in that order. Sequence numbers are fixed literals so
    /// Blazor's diff can match frames between renders, and they must not be computed at run time.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfToast>(0);
        builder.AddAttribute(1, "Title", "Info");
        builder.AddAttribute(2, "CssClass", "ToastTopE");
        // The error toast closes itself after 1500 ms.
        builder.AddAttribute(3, "Timeout", 1500);
        builder.AddAttribute(4, "ShowCloseButton", true);
        builder.AddAttribute(5, "ShowProgressBar", true);
        builder.AddAttribute(6, "Icon", "e-meeting");
        builder.AddAttribute(7, "Content", ToastContentE);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(toast =>
        {
            toast.OpenComponent<ToastAnimationSettings>(0);
            toast.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(0);
                animation.AddAttribute(1, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(2);
                animation.AddAttribute(3, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            toast.CloseComponent();
            toast.OpenComponent<ToastPosition>(2);
            toast.AddAttribute(3, "X", "Right");
            toast.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        // The dialog is added only after editWH sets renderWH, so wareHousesDDDialog is null until
        // then.
        if (renderWH)
        {
            builder.OpenComponent<WarehousesDDDialog<Warehouses>>(10);
            builder.AddAttribute(11, "dialogClosed", new Action<bool>(warehousesDDDialogClosed));
            builder.AddComponentReferenceCapture(12, value => wareHousesDDDialog = (WarehousesDDDialog<Warehouses>)value);
            builder.CloseComponent();
        }
        if (renderBin)
        {
            builder.OpenComponent<WarehousesBinsDDDialog<WarehouseBins>>(13);
            builder.AddAttribute(14, "dialogClosed", new Action<bool>(warehousesBinsDDDialogClosed));
            builder.AddComponentReferenceCapture(15, value => wareHousesBinsDDDialog = (WarehousesBinsDDDialog<WarehouseBins>)value);
            builder.CloseComponent();
        }

        builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(16);
        builder.AddAttribute(17, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(18, value => AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)value);
        builder.CloseComponent();

        builder.AddMarkupContent(19, "<div id=\"containerSpin\"></div>");
        builder.OpenComponent<SfSpinner>(20);
        builder.AddAttribute(21, "Size", "80");
        builder.AddAttribute(22, "ChildContent", (RenderFragment)(spinner =>
        {
            spinner.OpenComponent<SpinnerTemplates>(0);
            spinner.AddAttribute(1, "Template", (RenderFragment)(template =>
            {
                template.OpenComponent<CubeLoader>(0);
                template.CloseComponent();
            }));
            spinner.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(23, value => SpinnerObj = (SfSpinner)value);
        builder.CloseComponent();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "id", "targetInventoryTraceableDetailsPage");
        builder.OpenComponent<SfDialog>(26);
        builder.AddAttribute(27, "ZIndex", 999d);
        builder.AddAttribute(28, "Width", "800px");
        builder.AddAttribute(29, "Height", "100%");
        // The dialog starts hidden; only openDialog's ShowAsync and the save's HideAsync change
        // it.
        builder.AddAttribute(30, "Visible", false);
        builder.AddAttribute(31, "IsModal", true);
        builder.AddAttribute(32, "ShowCloseIcon", true);
        builder.AddAttribute(33, "ChildContent", (RenderFragment)(dialog =>
        {
            dialog.OpenComponent<DialogEvents>(0);
            dialog.AddAttribute(1, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
            dialog.CloseComponent();
            dialog.OpenComponent<DialogTemplates>(2);
            dialog.AddAttribute(3, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Traceable Inventory Item</div>")));
            // The body is produced by BuildTabs on each render, so it reflects the current isNew
            // and PageData.
            dialog.AddAttribute(4, "Content", new RenderFragment(BuildTabs));
            dialog.CloseComponent();
            dialog.OpenComponent<DialogPositionData>(5);
            dialog.AddAttribute(6, "X", "center");
            dialog.AddAttribute(7, "Y", "center");
            dialog.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(34, value => DialogObjP = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(35, @"<style>
        html,
        body,
        #container {
            height: 100%;
            overflow: hidden;
            width: 100%;
        }


        tempInvis {
            visibility: hidden;
        }

        .DialogClassTraceIPDP {
            max-width: 800px;
        }

        #defaultDialog table,
        #defaultDialog th,
        #defaultDialog td {
            border: 1px solid #D8D8D8;
            border-collapse: collapse;
        }



        .ToastTop {
            background-color: forestgreen !important;
        }

        .ToastTopE {
            background-color: orangered !important;
        }

        #container {
            height: 365px;
        }

        #defaultDialog .e-dialog .e-footer-content {
            padding: 0px 10px 10px;
        }

        #target {
            min-height: 450px;
            height: 100%;
        }

        .e-dialog .e-dlgcontent {
            padding: 10px 16px 10px;
        }

        .e-radio + label .e-label {
            line-height: 18px;
        }

        td {
            padding: 4px;
        }
    </style>");
    }

    /// <summary>
    /// Builds the two tabs with animations turned off. The tab events block swipe navigation
    /// through Select and Selected.
    /// </summary>
    private void BuildTabs(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfTab>(0);
        builder.AddAttribute(1, "LoadOn", Syncfusion.Blazor.Navigations.ContentLoad.Dynamic);
        builder.AddAttribute(2, "OverflowMode", Syncfusion.Blazor.Navigations.OverflowMode.Scrollable);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(tab =>
        {
            tab.OpenComponent<TabAnimationSettings>(0);
            tab.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<TabAnimationPrevious>(0);
                animation.AddAttribute(1, "Effect", AnimationEffect.None);
                animation.CloseComponent();
                animation.OpenComponent<TabAnimationNext>(2);
                animation.AddAttribute(3, "Effect", AnimationEffect.None);
                animation.CloseComponent();
            }));
            tab.CloseComponent();

            tab.OpenComponent<TabEvents>(2);
            tab.AddAttribute(3, "Selecting", EventCallback.Factory.Create<SelectingEventArgs>(this, Select));
            tab.AddAttribute(4, "Selected", EventCallback.Factory.Create<SelectEventArgs>(this, Selected));
            tab.CloseComponent();

            tab.OpenComponent<TabItems>(5);
            tab.AddAttribute(6, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<TabItem>(0);
                items.AddAttribute(1, "Visible", true);
                items.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<TabHeader>(0);
                    header.AddAttribute(1, "Text", "Traceable Details");
                    header.CloseComponent();
                }));
                items.AddAttribute(3, "ContentTemplate", new RenderFragment(BuildDetailsTab));
                items.CloseComponent();

                items.OpenComponent<TabItem>(4);
                // Images need an item that already exists, so the Images tab is disabled while a
                // new item is being created.
                items.AddAttribute(5, "Disabled", isNew);
                items.AddAttribute(6, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<TabHeader>(0);
                    header.AddAttribute(1, "Text", "Images");
                    header.CloseComponent();
                }));
                items.AddAttribute(7, "ContentTemplate", new RenderFragment(BuildImagesTab));
                items.CloseComponent();
            }));
            tab.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Shows a skeleton until OnAfterRenderAsync clears notloaded. After that it shows the EditForm
    /// over PageData, with the submit handlers and the Enter key handler wired to it.
    /// </summary>
    private void BuildDetailsTab(RenderTreeBuilder builder)
    {
        if (notloaded)
        {
            builder.OpenComponent<Skeleton>(0);
            builder.CloseComponent();
            return;
        }
        builder.OpenComponent<EditForm>(1);
        builder.AddAttribute(2, "Model", PageData);
        builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
        builder.AddAttribute(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
        builder.AddAttribute(5, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
        // The EditContext parameter is not used; BuildForm reads PageData and the other fields
        // directly.
        builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => new RenderFragment(BuildForm)));
        builder.AddComponentReferenceCapture(7, value => mainForm = (EditForm)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps every row in a fieldset whose disabled attribute comes from DisableFormFunction, with
    /// FluentValidator validating PageData. The warehouse and bin rows appear only for new items
    /// outside edit mode. In edit mode, admins get rename controls for renamable rows. The Save
    /// button and the ValidationSummary appear only outside edit mode.
    /// </summary>
    private void BuildForm(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "fieldset");
        builder.AddMultipleAttributes(1, DisableFormFunction());
        builder.OpenComponent<FluentValidator>(2);
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "container-fluid");

        if (isNew)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mt-3");
            if (!_isEditing)
            {
                builder.OpenComponent<DropDownListFieldLongNN<Warehouses>>(7);
                builder.AddAttribute(8, "entityType", PageData.GetType());
                builder.AddAttribute(9, "Disabled", permMethods.Permission.EditStock);
                builder.AddAttribute(10, "canEdit", false);
                builder.AddAttribute(11, "regionalVocab", regionalVocab);
                builder.AddAttribute(12, "renameFields", renameFields);
                builder.AddAttribute(13, "editCalled", new Action<string>(editWH));
                builder.AddAttribute(14, "nameOfString", "WarehouseID");
                builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<long>(this, VChange));
                builder.AddAttribute(16, "DataSource", _warehousesToDisplay);
                builder.AddAttribute(17, "itemText", "WarehouseName");
                builder.AddAttribute(18, "itemValue", "WarehouseID");
                builder.AddAttribute(19, "focussedPassMS", new Action<bool>(setFocusedStockWH));
                builder.AddAttribute(20, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddAttribute(21, "defaultNameOfString", "Warehouse");
                builder.AddAttribute(22, "CustomDropDownValue", WarehouseID);
                // Writes the chosen warehouse into WarehouseID rather than into PageData.
                builder.AddAttribute(23, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => WarehouseID = value));
                builder.AddComponentReferenceCapture(24, value => warehousesDD = (DropDownListFieldLongNN<Warehouses>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row mt-3");
            if (!_isEditing)
            {
                builder.OpenComponent<DropDownListFieldLongNN<WarehouseBins>>(27);
                builder.AddAttribute(28, "entityType", PageData.GetType());
                builder.AddAttribute(29, "Disabled", permMethods.Permission.EditStock);
                builder.AddAttribute(30, "canEdit", false);
                builder.AddAttribute(31, "regionalVocab", regionalVocab);
                builder.AddAttribute(32, "renameFields", renameFields);
                builder.AddAttribute(33, "editCalled", new Action<string>(editBin));
                builder.AddAttribute(34, "nameOfString", "WhBinItemId");
                builder.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<long>(this, VChangeBin));
                builder.AddAttribute(36, "DataSource", _warehousesBinsToDisplay);
                builder.AddAttribute(37, "itemText", "BinName");
                builder.AddAttribute(38, "itemValue", "BinID");
                builder.AddAttribute(39, "focussedPassMS", new Action<bool>(setFocusedStockWHB));
                builder.AddAttribute(40, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddAttribute(41, "defaultNameOfString", "Bins");
                builder.AddAttribute(42, "CustomDropDownValue", BinID);
                // Writes the chosen bin into BinID; the item's WhBinItemId is set only by VChange.
                builder.AddAttribute(43, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => BinID = value));
                builder.AddComponentReferenceCapture(44, value => warehousesBinsDD = (DropDownListFieldLongNN<WarehouseBins>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        // The false canRename means Description and Serial Number render an empty row in edit
        // mode, even for admins.
        BuildTextRow(builder, 45, "Description", "Description", PageData.Description, value => PageData.Description = value, false);
        BuildTextRow(builder, 46, "SerialNumber", "Serial Number", PageData.SerialNumber, value => PageData.SerialNumber = value, false);

        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "row mt-3");
        if (!_isEditing)
        {
            builder.OpenComponent<DropDownListField<Assets_Types>>(49);
            builder.AddAttribute(50, "entityType", PageData.GetType());
            builder.AddAttribute(51, "canEdit", false);
            builder.AddAttribute(52, "regionalVocab", regionalVocab);
            builder.AddAttribute(53, "renameFields", renameFields);
            builder.AddAttribute(54, "editCalled", new Action<string>(editType));
            builder.AddAttribute(55, "nameOfString", "AssetTypeID");
            builder.AddAttribute(56, "DataSource", _Types);
            builder.AddAttribute(57, "itemText", "Name");
            builder.AddAttribute(58, "itemValue", "AssetTypeID");
            builder.AddAttribute(59, "focussedPassMS", new Action<bool>(setFocusedStockType));
            builder.AddAttribute(60, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(61, "defaultNameOfString", "Type");
            builder.AddAttribute(62, "CustomDropDownValue", PageData.AssetTypeID);
            builder.AddAttribute(63, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.AssetTypeID = value));
            builder.AddComponentReferenceCapture(64, value => assTypeDD = (DropDownListField<Assets_Types>)value);
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            BuildRenameField(builder, 65, "Type", "AssetTypeID");
        }
        builder.CloseElement();

        builder.OpenElement(66, "div");
        builder.AddAttribute(67, "class", "row mt-3");
        if (!_isEditing)
        {
            builder.OpenComponent<DropDownListField<Assets_SubTypes>>(68);
            builder.AddAttribute(69, "entityType", PageData.GetType());
            builder.AddAttribute(70, "Disabled", permMethods.Permission.EditStock);
            builder.AddAttribute(71, "canEdit", false);
            builder.AddAttribute(72, "regionalVocab", regionalVocab);
            builder.AddAttribute(73, "renameFields", renameFields);
            builder.AddAttribute(74, "editCalled", new Action<string>(editSubType));
            builder.AddAttribute(75, "nameOfString", "AssetSubTypeID");
            builder.AddAttribute(76, "DataSource", _subTypes);
            builder.AddAttribute(77, "itemText", "Name");
            builder.AddAttribute(78, "itemValue", "AssetSubTypeID");
            builder.AddAttribute(79, "focussedPassMS", new Action<bool>(setFocusedStockType));
            builder.AddAttribute(80, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(81, "defaultNameOfString", "Manufacturer");
            builder.AddAttribute(82, "CustomDropDownValue", PageData.AssetSubTypeID);
            builder.AddAttribute(83, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.AssetSubTypeID = value));
            builder.AddComponentReferenceCapture(84, value => assSubTypeDD = (DropDownListField<Assets_SubTypes>)value);
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            BuildRenameField(builder, 85, "Manufacturer", "AssetSubTypeID");
        }
        builder.CloseElement();

        // Barcode, QRCode and DataMatrix can be renamed by admins in edit mode.
        BuildTextRow(builder, 86, "Barcode", "Barcode", PageData.Barcode, value => PageData.Barcode = value, true);
        BuildTextRow(builder, 87, "QRCode", "QRCode", PageData.QRCode, value => PageData.QRCode = value, true);
        BuildTextRow(builder, 88, "DataMatrix", "DataMatrix", PageData.DataMatrix, value => PageData.DataMatrix = value, true);

        BuildDateRow(builder, 89, "Warranty1StartT", "Warranty Start", PageData.Warranty1StartT, value => PageData.Warranty1StartT = value);
        BuildDateRow(builder, 90, "Warranty1EndT", "Warranty End", PageData.Warranty1EndT, value => PageData.Warranty1EndT = value);
        BuildDateRow(builder, 91, "Warranty2StartT", "Manufacturer Warranty Start", PageData.Warranty2StartT, value => PageData.Warranty2StartT = value);
        BuildDateRow(builder, 92, "Warranty2EndT", "Manufacturer Warranty End", PageData.Warranty2EndT, value => PageData.Warranty2EndT = value);

        // Currency rows have no rename branch, so in edit mode they render an empty row.
        BuildCurrencyRow(builder, 93, "Cost", "Cost", PageData.Cost, value => PageData.Cost = value);
        BuildCurrencyRow(builder, 94, "Price", "Price", PageData.Price, value => PageData.Price = value);

        builder.CloseElement();

        if (!_isEditing)
        {
            builder.OpenComponent<ValidationSummary>(95);
            builder.CloseComponent();
            builder.AddMarkupContent(96, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
        }
        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives each call its own sequence space, so the inner numbers 0 to 12 can repeat
    /// between calls. Only the outer sequence must differ between calls.
    /// </summary>
    private void BuildTextRow(RenderTreeBuilder builder, int sequence, string fieldName, string caption, string value, Action<string> valueChanged, bool canRename)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row mt-3");
        if (!_isEditing)
        {
            builder.OpenComponent<TextboxField>(2);
            builder.AddAttribute(3, "entityType", PageData.GetType());
            builder.AddAttribute(4, "Disabled", permMethods.Permission.EditStock);
            builder.AddAttribute(5, "regionalVocab", regionalVocab);
            builder.AddAttribute(6, "renameFields", renameFields);
            builder.AddAttribute(7, "nameOfString", fieldName);
            builder.AddAttribute(8, "defaultNameOfString", caption);
            builder.AddAttribute(9, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(10, "CustomTextValue", value);
            builder.AddAttribute(11, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.CloseComponent();
        }
        else if (canRename && permMethods.isAdmin())
        {
            BuildRenameField(builder, 12, caption, fieldName);
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Like BuildTextRow for nullable dates, except that admins in edit mode always get a rename
    /// control.
    /// </summary>
    private void BuildDateRow(RenderTreeBuilder builder, int sequence, string fieldName, string caption, DateTime? value, Action<DateTime?> valueChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row mt-3");
        if (!_isEditing)
        {
            builder.OpenComponent<DatePickerField>(2);
            builder.AddAttribute(3, "entityType", PageData.GetType());
            builder.AddAttribute(4, "Disabled", permMethods.Permission.EditStock);
            builder.AddAttribute(5, "regionalVocab", regionalVocab);
            builder.AddAttribute(6, "renameFields", renameFields);
            builder.AddAttribute(7, "nameOfString", fieldName);
            builder.AddAttribute(8, "defaultNameOfString", caption);
            builder.AddAttribute(9, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(10, "CustomDateValue", value);
            builder.AddAttribute(11, "CustomDateValueChanged", EventCallback.Factory.Create<DateTime?>(this, valueChanged));
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            BuildRenameField(builder, 12, caption, fieldName);
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Like BuildTextRow for nullable decimals, with no edit-mode branch, so only the empty row div
    /// remains while editing.
    /// </summary>
    private void BuildCurrencyRow(RenderTreeBuilder builder, int sequence, string fieldName, string caption, decimal? value, Action<decimal?> valueChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row mt-3");
        if (!_isEditing)
        {
            builder.OpenComponent<NumericFieldCurrency>(2);
            builder.AddAttribute(3, "entityType", PageData.GetType());
            builder.AddAttribute(4, "Disabled", permMethods.Permission.EditStock);
            builder.AddAttribute(5, "regionalVocab", regionalVocab);
            builder.AddAttribute(6, "renameFields", renameFields);
            builder.AddAttribute(7, "nameOfString", fieldName);
            builder.AddAttribute(8, "defaultNameOfString", caption);
            builder.AddAttribute(9, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(10, "CustomNumericValue", value);
            builder.AddAttribute(11, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, valueChanged));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shows a RenameFieldGen for the given field's caption inside its own sequence region. Renames
    /// are reported through fieldUpdated to fieldUpdatedCasc.
    /// </summary>
    private void BuildRenameField(RenderTreeBuilder builder, int sequence, string caption, string fieldName)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-md");
        builder.OpenComponent<RenameFieldGen>(2);
        builder.AddAttribute(3, "updatedField", new Action<bool>(fieldUpdated));
        builder.AddAttribute(4, "entityType", PageData.GetType());
        builder.AddAttribute(5, "regionalVocab", regionalVocab);
        builder.AddAttribute(6, "renameFields", renameFields);
        builder.AddAttribute(7, "defaultValue", caption);
        builder.AddAttribute(8, "nameOfString", fieldName);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Hosts the images page under the same cascading names this component receives. configItems
    /// passes through unchanged, _isEditing comes from the local flag, and layoutID is set to an
    /// empty string instead of the received value.
    /// </summary>
    private void BuildImagesTab(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<controlsConfigTemp>>(0);
        builder.AddAttribute(1, "Value", ccT);
        builder.AddAttribute(2, "Name", "configItems");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(editing =>
        {
            editing.OpenComponent<CascadingValue<bool>>(0);
            editing.AddAttribute(1, "Value", _isEditing);
            editing.AddAttribute(2, "Name", "_isEditing");
            editing.AddAttribute(3, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<CascadingValue<string>>(0);
                layout.AddAttribute(1, "Value", string.Empty);
                layout.AddAttribute(2, "Name", "layoutID");
                layout.AddAttribute(3, "ChildContent", (RenderFragment)(images =>
                {
                    images.OpenComponent<GenericImagesPage<Warehouse_Bin_TraceableItems>>(0);
                    images.AddAttribute(1, "pageDataEntity", PageData);
                    images.AddAttribute(2, "isVisExp", true);
                    images.AddAttribute(3, "ExpanderChangedd", true);
                    images.AddAttribute(4, "expanderChanged", new Action<bool, string>(expanderCh));
                    images.AddAttribute(5, "tabRefresh", new Action<bool>(refreshTab));
                    images.AddComponentReferenceCapture(6, value => traceImagesPage = (GenericImagesPage<Warehouse_Bin_TraceableItems>)value);
                    images.CloseComponent();
                }));
                layout.CloseComponent();
            }));
            editing.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Nested holder that pairs a nullable hierarchy definition id with a name.
    /// </summary>
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }

}
