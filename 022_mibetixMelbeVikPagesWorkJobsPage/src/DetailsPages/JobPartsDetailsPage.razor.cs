/*
 * A Blazor component that shows a modal "Part Advanced" dialog for editing the supplier, warehouse
 * and bin on a stock selection tied to a job, and for creating an asset from that selection's
 * serial number. openDialog is the entry point. It stores the selection and job id, loads the
 * supplier, the warehouse and bin lists and the job's assets from the server, then shows the
 * dialog. Save hides the dialog and hands PageData back through dialogClosed. Choosing a warehouse
 * reloads the bins, and choosing a bin looks up the matching bin item id. On first render the
 * component fetches profile data and two static status flags, and the dialog body shows a skeleton
 * until that finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

/// <summary>
/// Besides being routable at this path, the component exposes openDialog so a caller can fill and
/// show the dialog.
/// </summary>
[Route("/Work/JobsPages/JobPartsDetailsPage")]
public class JobPartsDetailsPage : ComponentBase, IAsyncDisposable, IDisposable
{
  /// <summary>
  /// Pairs a nullable hierarchy definition id with a display name.
  /// </summary>
  public class HierarchySelectTemp
  {
    public int? HierarchyDefinitionID { get; set; }
    public string Name { get; set; }
  }

  /// <summary>
  /// Created on first render in OnAfterRenderAsync and disposed by DisposeOld, Dispose and
  /// DisposeAsync.
  /// </summary>
  private DotNetObjectReference<JobPartsDetailsPage> ObjectReference { get; set; } = null;
  /// <summary>
  /// Static, so every instance shares it and the last /GetAIStatus response wins. It decides
  /// whether BuildDialogContent renders the warehouse and bin rows.
  /// </summary>
  private static bool aistatus;

  /// <summary>
  /// Static like aistatus and filled from /GetAssetsStatus on first render.
  /// </summary>
  private static bool assstatus;

  private DropDownListField<MiniTaxCodes> TaxCodeDD;
  private AlertDialog AlertDialogs;
  private SfDialog DialogObjP;
  private SfCheckBox<bool?> expanderCheckbox;
  public QuickStockSelection pageDataEntity;
  private SfDropDownList<long?, Activities_Items_Assets> AssetsDD;
  private SfToast ToastObjE;
  private SfSpinner SpinnerObj;
  private DropDownListFieldLong<Warehouses> warehousesDD;
  private DropDownListFieldLong<WarehouseBins> warehousesBinsDD;
  /// <summary>
  /// Passed unchanged to every dropdown and RenameFieldGen in the dialog body so they can show
  /// renamed field labels.
  /// </summary>
  [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
  [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }


  [Inject] private HttpService httpService { get; set; }

  [Inject] private HttpClient _httpClient { get; set; }
  /// <summary>
  /// Replaced as a whole by setJobsAssets rather than updated item by item.
  /// </summary>
  public ObservableCollection<Activities_Items_Assets> _jobAssets { get; set; } = new();
  public ProfileData profileData { get; set; }

  [Parameter] public bool isVisExp { get; set; }
  [CascadingParameter(Name = "configItems")] private controlsConfigTemp ccT { get; set; }
  [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
  /// <summary>
  /// Cascaded editing flag. OnParametersSetAsync copies it into _isEditing, and the render code
  /// reads only that copy.
  /// </summary>
  [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
  [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
  [Parameter] public Action<bool, string> expanderChanged { get; set; }

  /// <summary>
  /// When true, the dialog body offers RenameFieldGen to admins instead of the input dropdowns and
  /// hides the Save button.
  /// </summary>
  private bool _isEditing { get; set; }
  [Parameter] public Action<bool> tabRefresh { get; set; }

  [Parameter] public Activities_Items actItem { get; set; }

  [Parameter] public string PanelGUID { get; set; }

  private bool _isEnterprise { get; set; }
  private bool _isHierarchy { get; set; }


  [Inject] public PermissionsMethodsClient permMethods { get; set; }


  /// <summary>
  /// Every warehouse returned for the current stock item. _warehousesToDisplay holds only the ones
  /// not marked inactive.
  /// </summary>
  public ObservableCollection<Warehouses> _warehouses { get; set; } = new();
  public ObservableCollection<Warehouses> _warehousesToDisplay { get; set; } = new();
  /// <summary>
  /// setWarehousesBins sets this and _warehousesBinsToDisplay to separate collections holding the
  /// same filtered bins. VChange tests the selected BinID against this one.
  /// </summary>
  public ObservableCollection<WarehouseBins> _warehousesBins { get; set; } = new();
  public ObservableCollection<WarehouseBins> _warehousesBinsToDisplay { get; set; } = new();

  public List<MiniAsset> AssetsL { get; set; } = new();


  [Inject] public NavigationManager NavigationManager { get; set; }
  [Inject] public IJSRuntime JsRuntime { get; set; }
  [Parameter] public Action<bool> contactCreated { get; set; }
  

  [Inject] public ILocalStorageService localStorage { get; set; }
  /// <summary>
  /// SaveItemDetails invokes this directly with PageData, so a parent must supply it before Save is
  /// clicked.
  /// </summary>
  [Parameter] public Action<QuickStockSelection> dialogClosed { get; set; }


  public List<MiniCustomer> CustomersSuppliers { get; set; } = new();
  public bool firstNameField { get; set; }

  public bool isVisEx { get; set; } = false;
  /// <summary>
  /// After openDialog this is the selection passed in. The supplier dropdown writes SupplierID into
  /// it, VChangeBin writes BinItemID, and Save returns it.
  /// </summary>
  public QuickStockSelection PageData { get; set; } = new();
  /// <summary>
  /// Seeded from PageData.BinItem by setDataSources, then updated by the warehouse dropdown's value
  /// callback.
  /// </summary>
  public long? WarehouseID { get; set; }
  public long? BinID { get; set; }

  public bool Checked { get; set; } = true;

  private async void custvalchange(Guid? args)
  {
  }

  public async void setFocusedStockWHB(bool args)
  {
  }

  public async void setFocusedStockWH(bool args)
  {
  }

  /// <summary>
  /// Replaces _jobAssets with the assets listed for the current job. The job id is concatenated
  /// into the query, so jobIDs 42 gives "/SearchJobAssets2?ParentID=42", and a null jobIDs gives
  /// "/SearchJobAssets2?ParentID=".
  /// </summary>
  public async Task setJobsAssets()
  {
    // Every request in this component is preceded by httpService.setToken(), and any new request
    // should follow the same order.
    await httpService.setToken();
    // A default CancellationToken never signals, so this request cannot be cancelled.
    var cancellationToken1 = new CancellationToken();
    // These settings are repeated for each call: property names match case-sensitively, $id/$ref
    // reference metadata is preserved, and nesting may reach 128 levels.
    var options = new JsonSerializerOptions
    {
      PropertyNameCaseInsensitive = false,
      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
      MaxDepth = 128
    };
    _jobAssets =
      new ObservableCollection<Activities_Items_Assets>(
        await _httpClient.GetFromJsonAsync<List<Activities_Items_Assets>>(
          "/SearchJobAssets2?ParentID=" + jobIDs, options, cancellationToken1));
  }

  
  public string defVal = "";
  public string nameOfString = "";

  /// <summary>
  /// Runs when the warehouse dropdown changes. It reloads the bins for the stock item, then keeps
  /// BinID only if it is still offered.
  /// </summary>
  public async void VChange(long? args)
  {
    await setWarehousesBins();
    // If the current bin is missing from the new list, the first bin is chosen. For example, bins
    // [7, 9] with BinID 3 set BinID to 7. An empty or null list leaves BinID as it was.
    if (_warehousesBins != null && _warehousesBins.Count() > 0 &&
        !_warehousesBins.Any(x => x.BinID == BinID)) BinID = _warehousesBins.FirstOrDefault().BinID;
    StateHasChanged();
  }

  /// <summary>
  /// Resolves the bin item for the chosen stock, warehouse and bin. If any of the three ids is
  /// missing, BinItemID is cleared instead.
  /// </summary>
  public async void VChangeBin(long? args)
  {
    if (PageData.StockID != null && WarehouseID != null && BinID != null)
    {
      var whb = new whBinAllocatedModel
      {
        stockID = (long)PageData.StockID,
        binid = (long)BinID,
        whid = (long)WarehouseID
      };
      await httpService.setToken();
      var cancellationToken1 = new CancellationToken();
      var options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };

      // Posts the three ids and reads back a single Warehouse_BinItems record, whose id becomes
      // PageData.BinItemID.
      var bnAllocatedFromT1 = await _httpClient.PostAsJsonAsync("/GetAllowedWarehousesForStockItemWHandBin", whb,
        options, cancellationToken1);
      var bnAllocatedFromT2 = await bnAllocatedFromT1.Content.ReadFromJsonAsync<Warehouse_BinItems>(options);

      // A null response body leaves BinItemID null through the conditional access.
      PageData.BinItemID = bnAllocatedFromT2?.WarehouseBinItemID;
    }
    else
    {
      PageData.BinItemID = null;
    }

    // Re-renders only when at least one bin is loaded.
    if (_warehousesBins.Count > 0)
    {
      StateHasChanged();
    }
  }

  /// <summary>
  /// Creates an asset for this part from its serial number, after checking that no asset with that
  /// serial already exists. Each outcome that creates nothing is reported through AlertDialogs.
  /// </summary>
  public async void listViewItemClicked(MouseEventArgs args)
  {
    if (PageData.SerialNumber != string.Empty)
    {
      await httpService.setToken();
      var cancellationToken1 = new CancellationToken();
      var options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };


      //check if assset exists and create if not
      var asswithserial = await _httpClient.PostAsJsonAsync("/GetAssetBySerial", PageData.SerialNumber, options, cancellationToken1);
      // A null result means the lookup found no asset for the serial.
      var ASI3 = await asswithserial.Content.ReadFromJsonAsync<Assets>(options);
      if (ASI3 == null && actItem !=null)
      {
                // The job's activity must carry a client or customer reference before an asset can
                // be created for it.
                if (actItem.Activity.ClientCref != null || actItem.Activity.CustomerCref != null)
                {

                    await httpService.setToken();
                    var cancellationToken2 = new CancellationToken();
                    // Sends the job item and the current PageData together, with needalert set and
                    // no quote item.
                    var createAssetQuoteItemData = new createAssetQuoteItemData
                    {
                        ai = actItem,
                        qss = PageData,
                        needalert = true,
                        qi = null
                    };
                    var options_2 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    var createAssetQuoteItemD = await _httpClient.PostAsJsonAsync("/CreateAssetForQuoteItem", createAssetQuoteItemData, options_2, cancellationToken2);
                    var createAssetQuoteItemReseult = await createAssetQuoteItemD.Content.ReadFromJsonAsync<bool>(options);

                }
                else
                {
                    AlertDialogs.openDialog("Customer selection required", "Job must have a customer and/or site.");
                }
            }
      else
      {
        // This branch covers both a found asset and a null actItem.
        AlertDialogs.openDialog("Already exists!", "An asset with this serial number already exists.");
      }
    }
    else
    {
      AlertDialogs.openDialog("Serial Required!", "This item requires a serial number to be set.");
    }
  }

  /// <summary>
  /// Loads the warehouses allowed for the selected stock item. When PageData has no StockID, both
  /// warehouse lists keep their previous contents.
  /// </summary>
  public async Task setWarehouses()
  {
    if (PageData.StockID.HasValue)
    {
      
      await httpService.setToken();
      var cancellationToken1 = new CancellationToken();
      var options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };

      // The endpoint returns bin-item records, and the loop below takes the Warehouse from each
      // one.
      var bnAllocatedTo = await _httpClient.GetFromJsonAsync<List<Warehouse_BinItems>>(
        "/GetAllowedWarehousesForStockItem?stockID=" + PageData.StockID.Value, options, cancellationToken1);
      var tl = new List<Warehouses>();
      foreach (var w in bnAllocatedTo)
      {
        tl.Add(w.Warehouse);
      }

      _warehouses = new ObservableCollection<Warehouses>(tl);
      // A null InActive counts as active, so only warehouses with InActive set to true are
      // dropped.
      _warehousesToDisplay =
        new ObservableCollection<Warehouses>(_warehouses.Where(x => x.InActive == false || x.InActive == null));
    }
  }

  /// <summary>
  /// Copies the warehouse and bin ids from the given bin item into the dropdown values and always
  /// returns true, without awaiting anything.
  /// </summary>
  public async Task<bool> setDefaultWarehouse(Warehouse_BinItems whbi)
  {
    WarehouseID = whbi.WarehouseID;
    BinID = whbi.BinID;
    return true;
  }

  /// <summary>
  /// Builds the bin list in two steps. It first collects the bins allowed for the stock item. Only
  /// when curS is set does it then ask the server which of those bins are not assigned, for the
  /// current WarehouseID and the full stock record.
  /// </summary>
  public async Task setWarehousesBins()
  {
    if (PageData.StockID.HasValue)
    {
      await httpService.setToken();
      var cancellationToken1 = new CancellationToken();
      var options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };

      var bnAllocatedTo = await _httpClient.GetFromJsonAsync<List<Warehouse_BinItems>>(
        "/GetAllowedWarehousesForStockItem?stockID=" + PageData.StockID.Value, options, cancellationToken1);
      var allowedBins = new List<WarehouseBins>();
      foreach (var w in bnAllocatedTo)
      {
        allowedBins.Add(w.Bin);
      }

      // Without a current selection the allowed bins are gathered but discarded, and both bin
      // collections keep their previous contents.
      if (curS is not null)
      {
        await httpService.setToken();
        var cancellationToken2 = new CancellationToken();
        var options_3 = new JsonSerializerOptions
        {
          PropertyNameCaseInsensitive = false,
          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
          MaxDepth = 128
        };
        // Fetches the full Stock record by curS.StockID so it can be sent with the unassigned-bins
        // request.
        var sAction =
          await _httpClient.GetFromJsonAsync<Stock>(
            "/GetStockByIDAsync?stockID=" + curS.StockID.Value, options_3, cancellationToken2);

        var getBinsForWHBINITNOTASS = new getBinsForWHBINITNOTASS()
        {
          warehouseID = WarehouseID,
          s = sAction,
          a = allowedBins
        };
        await httpService.setToken();
        var cancellationToken3 = new CancellationToken();
        var options_4 = new JsonSerializerOptions
        {
          PropertyNameCaseInsensitive = false,
          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
          MaxDepth = 128
        };
        var bnAllocatedFromT1 = await _httpClient.PostAsJsonAsync(
          "/GetBinsForWarehouseBinsItemsThatAreNotAssigned", getBinsForWHBINITNOTASS, options_4, cancellationToken3);
        var bnAllocatedFromT2 = await bnAllocatedFromT1.Content.ReadFromJsonAsync<List<WarehouseBins>>(options_4);
        // Inactive bins are filtered out the same way as warehouses, with a null InActive treated
        // as active.
        _warehousesBinsToDisplay =
          new ObservableCollection<WarehouseBins>(
            new ObservableCollection<WarehouseBins>(bnAllocatedFromT2).Where(c =>
              c.InActive == false || c.InActive == null));
        // A new collection built from the display list holds the same bins in a separate instance,
        // so clearing one list does not empty the other.
        _warehousesBins = new ObservableCollection<WarehouseBins>(_warehousesBinsToDisplay);
      }
    }
  }

  /// <summary>
  /// Reloads the warehouses and pushes the refreshed display list into the captured warehouse
  /// dropdown through triggerBinding2, then re-renders.
  /// </summary>
  public async void warehousesDDDialogClosed(bool args)
  {
    await setWarehouses();
    warehousesDD.triggerBinding2(_warehousesToDisplay);
    StateHasChanged();
  }

  /// <summary>
  /// Does the same for bins: reloads them and pushes the display list into the captured bin
  /// dropdown.
  /// </summary>
  public async void warehousesBinsDDDialogClosed(bool args)
  {
    await setWarehousesBins();
    warehousesBinsDD.triggerBinding2(_warehousesBinsToDisplay);
    StateHasChanged();
  }

  private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
  {
    StateHasChanged();
  }


  private string textVal { get; set; } = "";

  public void setMessageStore(EditContext args, string fieldN)
  {
  }

  public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
  {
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

  public async void setFocusedStockCat(bool args)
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
  /// Wired to the AlertDialog's dialogClosed callback in BuildRenderTree, and only re-renders.
  /// </summary>
  public async void diagClosedAlert(bool args)
  {
    StateHasChanged();
  }

  /// <summary>
  /// curS and jobIDs are stored first because setWarehousesBins and setJobsAssets read them during
  /// the loads below. The dialog is shown only after the data is in place.
  /// </summary>
  public async void openDialog(QuickStockSelection s, long? jobID)
  {
    curS = s;

    jobIDs = jobID;
    // Clears the lists left from any previous opening, so the dialog never shows stale suppliers
    // or assets.
    AssetsL.Clear();
    CustomersSuppliers.Clear();

    await setDataForPage(s);
    // setDataSources loads the dropdown sources before it replaces PageData, so that first load
    // still uses the old StockID. This second load runs against the new selection.
    await setDropdownSources();

    await DialogObjP.ShowAsync();
  }

  /// <summary>
  /// HideAsync is not awaited, so dialogClosed runs immediately with the current PageData while the
  /// dialog is still closing.
  /// </summary>
  public void SaveItemDetails()
  {
    DialogObjP.HideAsync();
    dialogClosed(PageData);
  }

  private async void HandleInValidSubmit()
  {
    Console.WriteLine("OnInvalidValidSubmit");
  }

  /// <summary>
  /// Sets avoidSaveOnEnter when the key is Enter; any other key leaves the flag unchanged.
  /// </summary>
  public async void keypressH(KeyboardEventArgs args)
  {
    if (args.Key == "Enter")
      avoidSaveOnEnter = true;
  }

  private bool avoidSaveOnEnter;
  public bool isLookingUp;
  public bool CanRenderDetails;

  [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

  /// <summary>
  /// The selection passed to openDialog. setWarehousesBins reads its StockID to fetch the stock
  /// record.
  /// </summary>
  private QuickStockSelection curS;
  private bool isNew;
  private long? roT;
  private bool? isDE;
  /// <summary>
  /// The job id from openDialog, used as the ParentID in setJobsAssets.
  /// </summary>
  private Int64? jobIDs = null;

  [Parameter] public bool ExpanderChangedd { get; set; }
  [Parameter] public Stock selContact { get; set; }
  private int?[] selectVals;
  private bool selDD = false;

  protected override async Task OnInitializedAsync()
  {
  }

  public List<DropDownMenuItem> ActionItems = new();


  private async Task loadActionList()
  {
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
  /// Prepares the supplier list and then hands off to setDataSources, which always runs and always
  /// yields true. A supplier is looked up only when the selection has a SupplierID.
  /// </summary>
  public async Task<bool> setDataForPage(QuickStockSelection selectedInventory)
  {
    if (selectedInventory != null)
    {
      if (selectedInventory.SupplierID != null)
      {
        await httpService.setToken();
        var cancellationToken2 = new CancellationToken();
        var options_2 = new JsonSerializerOptions
        {
          PropertyNameCaseInsensitive = false,
          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
          MaxDepth = 128
        };
        var cust = await _httpClient.GetFromJsonAsync<Customers>(
          "/GetCustomerById?id=" + selectedInventory.SupplierID, options_2, cancellationToken2);
        // Clearing after the response arrives means the list holds at most one supplier
        // afterwards.
        CustomersSuppliers.Clear();
        if (cust is not null)
        {
          // A customer without a CustomerID leaves the list empty.
          if (cust.CustomerID != null)
          {
            var newC = new MiniCustomer
            {
              CustomerRef = cust.CustomerRef,
              CustomerName = cust.CustomerNameFull,
              BillingAddress1 = cust.BillingAddress1,
              BillingEmail = cust.BillingEmail,
              CustomerID = cust.CustomerID,
              BillingZipCode = cust.BillingZipCode,
              Phone = cust.Phone
            };
            CustomersSuppliers.Add(newC);
          }
        }
        else
        {
          // A null response adds an empty MiniCustomer so the dropdown still has a single entry.
          CustomersSuppliers.Add(new MiniCustomer());
        }
      }
    }

    await setDataSources(selectedInventory);

    return true;
  }

  /// <summary>
  /// Copies the cascaded editing flag on every parameter update, so the dialog body follows changes
  /// to it from ancestors.
  /// </summary>
  protected override async Task OnParametersSetAsync()
  {
    _isEditing = isEditing;
  }


  private string textVal2 { get; set; } = "";

  /// <summary>
  /// Loads the dropdown sources, swaps in the given selection as PageData, then seeds the warehouse
  /// and bin values from its BinItem, or clears them when there is none.
  /// </summary>
  public async Task<bool> setDataSources(QuickStockSelection selectedContacts)
  {
    await setDropdownSources();
    PageData = selectedContacts;
    if (PageData.BinItem != null)
    {
      WarehouseID = PageData.BinItem.WarehouseID;
      BinID = PageData.BinItem.BinID;
    }
    else
    {
      WarehouseID = null;
      BinID = null;
    }

    StateHasChanged();
    return true;
  }

  /// <summary>
  /// Loads in a fixed order: warehouses, then bins, then job assets. Bins use whatever WarehouseID
  /// is set at that moment.
  /// </summary>
  public async Task<bool> setDropdownSources()
  {
    await setWarehouses();
    await setWarehousesBins();
    await setJobsAssets();
    return true;
  }

  private string ToastContent { get; set; } = "Succesfully Saved";
  private string ToastContentE { get; set; } = "Error Saving";

  private string target { get; set; } = "#containerSpin";

  /// <summary>
  /// Flips isVisEx on every change. expanderChanged is called with PanelGUID only when the checkbox
  /// reports a non-null state.
  /// </summary>
  public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
  {
    isVisEx = !isVisEx;
    if (args.Checked != null) expanderChanged(args.Checked.Value, PanelGUID);
    StateHasChanged();
  }

  public async void stockCreated(bool refresh, Stock stock)
  {
  }

  public bool notloaded { get; set; } = true;

  /// <summary>
  /// Runs its setup once, on the first render. The three requests run in sequence: profile data,
  /// the AI status and the assets status, which fill the static flags.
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
      await httpService.setToken();

      var cancellationToken1 = new CancellationToken();
      var options_1 = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };

      profileData =
        await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", options_1, cancellationToken1);
      await httpService.setToken();
      var cancellationToken1_1 = new CancellationToken();
      var options_1_1 = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };

      aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", options_1_1, cancellationToken1_1);
      await httpService.setToken();
      var cancellationToken1_2 = new CancellationToken();
      var options_1_2 = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
        MaxDepth = 128
      };

      assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", options_1_2, cancellationToken1_2);
      await loadActionList();
      // notloaded stays true for at least 1500 ms after the requests finish, and
      // BuildDialogContent shows a Skeleton until it is cleared.
      await Task.Delay(1500);
      notloaded = false;
      StateHasChanged();
    }
  }

  public async void setFocused(bool args)
  {
  }

  /// <summary>
  /// Releases the .NET object reference without clearing any collections.
  /// </summary>
  public async void DisposeOld()
  {
    if (ObjectReference is not null) ObjectReference?.Dispose();
  }

  /// <summary>
  /// Builds, in order, an error toast, the alert dialog, a spinner, and the hidden modal dialog
  /// with its header, content and centered position, followed by a style block. Blazor diffs by
  /// sequence number, so each number must stay a fixed constant tied to its source position; gaps
  /// in the numbering are allowed.
  /// </summary>
  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<SfToast>(0);
    builder.AddAttribute(1, "Title", "Info");
    builder.AddAttribute(2, "CssClass", "ToastTopE");
    builder.AddAttribute(3, "Timeout", 1500);
    builder.AddAttribute(4, "ShowCloseButton", true);
    builder.AddAttribute(5, "ShowProgressBar", true);
    builder.AddAttribute(6, "Icon", "e-meeting");
    // The toast is built with the error text in ToastContentE and closes itself after 1500 ms.
    builder.AddAttribute(7, "Content", ToastContentE);
    builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
    {
      toastBuilder.OpenComponent<ToastAnimationSettings>(9);
      toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
      {
        animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
        animationBuilder.AddAttribute(12, "Effect", ToastEffect.FadeIn);
        animationBuilder.CloseComponent();
        animationBuilder.OpenComponent<ToastHideAnimationSettings>(14);
        animationBuilder.AddAttribute(15, "Effect", ToastEffect.FadeOut);
        animationBuilder.CloseComponent();
      }));
      toastBuilder.CloseComponent();
      toastBuilder.OpenComponent<ToastPosition>(17);
      toastBuilder.AddAttribute(18, "X", "Right");
      toastBuilder.CloseComponent();
    }));
    // ToastObjE is assigned only after this component renders, so it is null until then.
    builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
    builder.CloseComponent();

    builder.OpenComponent<AlertDialog>(21);
    // The alert dialog's close event re-renders this component through diagClosedAlert.
    builder.AddAttribute(22, "dialogClosed", (Action<bool>)diagClosedAlert);
    builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
    builder.CloseComponent();

    builder.AddMarkupContent(24, "<div id=\"containerSpin\"></div>\n");
    builder.OpenComponent<SfSpinner>(25);
    builder.AddAttribute(26, "Size", "80");
    builder.AddAttribute(27, "ChildContent", (RenderFragment)(spinnerBuilder =>
    {
      spinnerBuilder.OpenComponent<SpinnerTemplates>(28);
      spinnerBuilder.AddAttribute(29, "Template", (RenderFragment)(templateBuilder =>
      {
        templateBuilder.OpenComponent<CubeLoader>(30);
        templateBuilder.CloseComponent();
      }));
      spinnerBuilder.CloseComponent();
    }));
    builder.AddComponentReferenceCapture(31, value => SpinnerObj = (SfSpinner)value);
    builder.CloseComponent();

    builder.OpenElement(33, "div");
    builder.AddAttribute(34, "id", "targetJobPartsDetailsPage");
    builder.OpenComponent<SfDialog>(35);
    builder.AddAttribute(36, "ZIndex", 999d);
    builder.AddAttribute(37, "Width", "600px");
    builder.AddAttribute(38, "Height", "100%");
    // The dialog starts hidden and is opened only by openDialog through DialogObjP.ShowAsync.
    builder.AddAttribute(39, "Visible", false);
    builder.AddAttribute(40, "IsModal", true);
    builder.AddAttribute(41, "ShowCloseIcon", true);
    builder.AddAttribute(42, "ChildContent", (RenderFragment)(dialogBuilder =>
    {
      dialogBuilder.OpenComponent<DialogEvents>(43);
      dialogBuilder.AddAttribute(44, "Closed",
        EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
      dialogBuilder.CloseComponent();
      dialogBuilder.OpenComponent<DialogTemplates>(46);
      dialogBuilder.AddAttribute(47, "Header", (RenderFragment)(headerBuilder =>
      {
        headerBuilder.AddMarkupContent(48, "<div style=\"text-align: left;font-weight:350;\">Part Advanced</div>");
      }));
      // The body is a method group, so it is rebuilt from the current fields, such as notloaded,
      // aistatus and _isEditing, on each render.
      dialogBuilder.AddAttribute(49, "Content", (RenderFragment)BuildDialogContent);
      dialogBuilder.CloseComponent();
      dialogBuilder.OpenComponent<DialogPositionData>(140);
      dialogBuilder.AddAttribute(141, "X", "center");
      dialogBuilder.AddAttribute(142, "Y", "center");
      dialogBuilder.CloseComponent();
    }));
    // DialogObjP, used by openDialog and SaveItemDetails, is set here once the dialog has
    // rendered.
    builder.AddComponentReferenceCapture(143, value => DialogObjP = (SfDialog)value);
    builder.CloseComponent();
    builder.CloseElement();

    builder.AddMarkupContent(145, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassPArtAd {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
  }

  /// <summary>
  /// Renders the dialog body. It shows a Skeleton until first-render loading ends. After that it
  /// shows the supplier row, then warehouse and bin rows only when aistatus is set and the part has
  /// no TraceGroup, then a Save button outside edit mode.
  /// </summary>
  private void BuildDialogContent(RenderTreeBuilder content)
  {
    if (notloaded)
    {
      content.OpenComponent<Skeleton>(50);
      content.CloseComponent();
      return;
    }

    content.OpenElement(51, "div");
    content.AddAttribute(52, "class", "container-fluid");

    content.OpenElement(53, "div");
    content.AddAttribute(54, "class", "row mt-3");
    // In edit mode, admins get a RenameFieldGen for the "Supplier" label, and other users get an
    // empty row.
    if (!_isEditing)
    {
      content.OpenComponent<CustSupDropDownListField>(55);
      content.AddAttribute(56, "IsBrowse", false);
      content.AddAttribute(57, "jobType", 0);
      content.AddAttribute(58, "canCreate", false);
      content.AddAttribute(59, "Disabled", permMethods.Permission.EditJobs);
      content.AddAttribute(60, "searchT",
        (mibetix.shared.ModelsEx.MiniEntities.searchType?)mibetix.shared.ModelsEx.MiniEntities.searchType.Suppliers);
      content.AddAttribute(61, "entityType", typeof(Quotes_Items));
      content.AddAttribute(62, "regionalVocab", regionalVocab);
      content.AddAttribute(63, "CValueChanged", (Action<int>)onRowUsersChange);
      content.AddAttribute(64, "renameFields", renameFields);
      content.AddAttribute(65, "nameOfString", "SupplierID");
      content.AddAttribute(66, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
      content.AddAttribute(67, "defaultNameOfString", "Supplier");
      content.AddAttribute(68, "pageData", PageData);
      content.AddAttribute(69, "CustomCustDropValue", PageData.SupplierID);
      // Each change writes the chosen supplier straight into PageData.SupplierID.
      content.AddAttribute(70, "CustomCustDropValueChanged",
        EventCallback.Factory.Create<int?>(this, value => PageData.SupplierID = value));
      content.CloseComponent();
    }
    else if (permMethods.isAdmin())
    {
      content.OpenElement(71, "div");
      content.AddAttribute(72, "class", "col-md");
      content.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(73);
      content.AddAttribute(74, "entityType", typeof(Quotes_Items));
      content.AddAttribute(75, "regionalVocab", regionalVocab);
      content.AddAttribute(76, "renameFields", renameFields);
      content.AddAttribute(77, "defaultValue", "Supplier");
      content.AddAttribute(78, "nameOfString", "SupplierID");
      content.CloseComponent();
      content.CloseElement();
    }
    content.CloseElement();

    if (aistatus)
    {
      // Parts that carry a TraceGroup get no warehouse or bin rows.
      if (!PageData.TraceGroup.HasValue)
      {
        content.OpenElement(79, "div");
        content.AddAttribute(80, "class", "row mt-3");
        if (!_isEditing)
        {
          content.OpenComponent<DropDownListFieldLong<Warehouses>>(81);
          content.AddAttribute(82, "entityType", typeof(Stock));
          content.AddAttribute(83, "Disabled", permMethods.Permission.EditJobs);
          content.AddAttribute(84, "regionalVocab", regionalVocab);
          content.AddAttribute(85, "showClear", true);
          content.AddAttribute(86, "renameFields", renameFields);
          // VChange reloads the bins, while CustomDropDownValueChanged below stores the chosen id
          // in WarehouseID.
          content.AddAttribute(87, "ValueChanged", EventCallback.Factory.Create<long?>(this, VChange));
          content.AddAttribute(88, "DataSource", _warehousesToDisplay);
          content.AddAttribute(89, "itemText", "WarehouseName");
          content.AddAttribute(90, "itemValue", "WarehouseID");
          content.AddAttribute(91, "focussedPassMS", (Action<bool>)setFocusedStockWH);
          content.AddAttribute(92, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
          content.AddAttribute(93, "defaultNameOfString", "Warehouse");
          content.AddAttribute(94, "CustomDropDownValue", WarehouseID);
          content.AddAttribute(95, "CustomDropDownValueChanged",
            EventCallback.Factory.Create<long?>(this, value => WarehouseID = value));
          // warehousesDD is captured only when this dropdown renders, which
          // warehousesDDDialogClosed relies on.
          content.AddComponentReferenceCapture(96, value => warehousesDD = (DropDownListFieldLong<Warehouses>)value);
          content.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
          content.OpenElement(97, "div");
          content.AddAttribute(98, "class", "col-md");
          content.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(99);
          content.AddAttribute(100, "entityType", typeof(Stock));
          content.AddAttribute(101, "regionalVocab", regionalVocab);
          content.AddAttribute(102, "renameFields", renameFields);
          content.AddAttribute(103, "defaultValue", "Warehouse");
          content.AddAttribute(104, "nameOfString", "WarehouseID");
          content.CloseComponent();
          content.CloseElement();
        }
        content.CloseElement();

        content.OpenElement(105, "div");
        content.AddAttribute(106, "class", "row mt-3");
        if (!_isEditing)
        {
          content.OpenComponent<DropDownListFieldLong<WarehouseBins>>(107);
          content.AddAttribute(108, "entityType", typeof(Stock));
          content.AddAttribute(109, "Disabled", permMethods.Permission.EditJobs);
          content.AddAttribute(110, "regionalVocab", regionalVocab);
          content.AddAttribute(111, "showClear", true);
          content.AddAttribute(112, "renameFields", renameFields);
          content.AddAttribute(113, "nameOfString", "BinID");
          // VChangeBin turns the chosen bin into PageData.BinItemID, while the value callback
          // below stores BinID.
          content.AddAttribute(114, "ValueChanged", EventCallback.Factory.Create<long?>(this, VChangeBin));
          content.AddAttribute(115, "DataSource", _warehousesBinsToDisplay);
          content.AddAttribute(116, "itemText", "BinName");
          content.AddAttribute(117, "itemValue", "BinID");
          content.AddAttribute(118, "focussedPassMS", (Action<bool>)setFocusedStockWHB);
          content.AddAttribute(119, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
          content.AddAttribute(120, "defaultNameOfString", "Bins");
          content.AddAttribute(121, "CustomDropDownValue", BinID);
          content.AddAttribute(122, "CustomDropDownValueChanged",
            EventCallback.Factory.Create<long?>(this, value => BinID = value));
          // Captured only when rendered, and used by warehousesBinsDDDialogClosed.
          content.AddComponentReferenceCapture(123, value => warehousesBinsDD = (DropDownListFieldLong<WarehouseBins>)value);
          content.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
          content.OpenElement(124, "div");
          content.AddAttribute(125, "class", "col-md");
          content.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(126);
          content.AddAttribute(127, "entityType", typeof(Stock));
          content.AddAttribute(128, "regionalVocab", regionalVocab);
          content.AddAttribute(129, "renameFields", renameFields);
          content.AddAttribute(130, "defaultValue", "Bin");
          content.AddAttribute(131, "nameOfString", "BinID");
          content.CloseComponent();
          content.CloseElement();
        }
        content.CloseElement();
      }
    }
    // Closes the container-fluid div opened at the start of the body.
    content.CloseElement();

    if (!_isEditing)
    {
      content.OpenComponent<SfButton>(132);
      // Save hands PageData back through SaveItemDetails, and the keypress default is suppressed
      // on the button.
      content.AddAttribute(133, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveItemDetails));
      content.AddEventPreventDefaultAttribute(134, "onkeypress", true);
      content.AddAttribute(135, "type", "button");
      content.AddAttribute(136, "CssClass", "e-success");
      content.AddAttribute(137, "ChildContent", (RenderFragment)(buttonBuilder =>
      {
        buttonBuilder.AddContent(138, "Save");
      }));
      content.CloseComponent();
    }
  }

  /// <summary>
  /// Empties every list the component holds and releases the .NET object reference.
  /// </summary>
  public async ValueTask DisposeAsync()
  {
    _jobAssets.Clear();
    _warehouses.Clear();
    AssetsL.Clear();
    _warehousesToDisplay.Clear();
    _warehousesBins.Clear();
    _warehousesBinsToDisplay.Clear();
    CustomersSuppliers.Clear();
    ActionItems.Clear();

    if (ObjectReference is not null) ObjectReference?.Dispose();
  }

  /// <summary>
  /// Repeats the clearing and release done by DisposeAsync, for callers that dispose through
  /// IDisposable.
  /// </summary>
  public async void Dispose()
  {
    _jobAssets.Clear();
    _warehouses.Clear();
    AssetsL.Clear();
    _warehousesToDisplay.Clear();
    _warehousesBins.Clear();
    _warehousesBinsToDisplay.Clear();
    CustomersSuppliers.Clear();
    ActionItems.Clear();

    if (ObjectReference is not null) ObjectReference?.Dispose();
  }
}
