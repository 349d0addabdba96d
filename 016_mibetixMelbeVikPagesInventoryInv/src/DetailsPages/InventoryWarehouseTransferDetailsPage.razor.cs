/*
 * Renders, entirely in code, a modal dialog that records a stock movement against one Stock item
 * and lists that item's past movements, using Blazor with Syncfusion dialog, tab, grid, toast and
 * spinner components. A parent calls openDialog with the item. That call loads the item's
 * transactions, every bin and the active warehouses over HttpClient, then shows the dialog. In the
 * "Make Transfer" tab, the chosen action decides which warehouse and bin pickers appear, and each
 * picker change reloads the bin list that depends on it and the quantity cap DDMax. Saving runs
 * HandleValidSubmit, ValidateSelection and StockTransferSelected in turn, which re-read the chosen
 * bins, check stock for a bin-to-bin move and PUT the movement to the server. The static aistatus
 * flag is fetched on first render, is shared by every instance and decides whether the pickers
 * exist at all, and httpService.setToken is awaited before every request.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using FluentValidation.Validators;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.Spinner;
using Tewr.Blazor.FileReader;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Linq.Expressions;
using static System.Net.WebRequestMethods;
using Syncfusion.Blazor.SplitButtons;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Inputs;
using System.ComponentModel.DataAnnotations;
using System.Net;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;

[Route("/Objects/InventoryPages/InventoryWarehouseTransferDetailsPage")]
public class InventoryWarehouseTransferDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on the first render and disposed by DisposeOld, DisposeAsync and Dispose; the ?. on
    /// those calls lets disposal run even if no render ever happened.
    /// </summary>
    private DotNetObjectReference<InventoryWarehouseTransferDetailsPage>? ObjectReference;
    /// <summary>
    /// Captured only once renderWH is true and a render has placed the warehouse editor in the
    /// tree; until then it is null, which is why editWH renders and waits before using it.
    /// </summary>
    private WarehousesDDDialog<Warehouses> wareHousesDDDialog;
    /// <summary>
    /// Same lifecycle as the warehouse editor reference, but gated by renderBin and opened from
    /// editBin.
    /// </summary>
    private WarehousesBinsDDDialog<WarehouseBins> wareHousesBinsDDDialog;
    /// <summary>
    /// Static, so one value is shared by every instance of this component in the process and the
    /// latest first-render fetch from /GetAIStatus wins. When false, openDialog drops the
    /// bin-to-bin action and picks default warehouse and bin ids, and BuildTransferTab renders no
    /// warehouse or bin pickers.
    /// </summary>
    private static bool aistatus;
    /// <summary>
    /// Always rendered by BuildRenderTree, so the reference is set before any submit can show a
    /// validation or stock message through it.
    /// </summary>
    private AlertDialog AlertDialogs;
    /// <summary>
    /// Reference to the source-bin picker; after its bin list is rebuilt, triggerBinding2 is called
    /// on it with the new _warehousesBinsToDisplayFrom.
    /// </summary>
    private DropDownListFieldLongNN<WarehouseBins> warehousesFromDD;
    /// <summary>
    /// Reference to the destination-bin picker, rebound the same way with
    /// _warehousesBinsToDisplayTo.
    /// </summary>
    private DropDownListFieldLongNN<WarehouseBins> warehousesToDD;


    /// <summary>
    /// Reference to the source-warehouse picker; warehousesDDDialogClosed rebinds it with the
    /// reloaded _warehouses.
    /// </summary>
    private DropDownListFieldLongNN<Warehouses> warehousesDD;
    private DropDownListFieldLongNN<Warehouses> warehousesDDTo;
    /// <summary>
    /// Bound two-way to the Quantity field; ValidateSelection requires a value above zero, and a
    /// successful save resets it to 0, not null.
    /// </summary>
    public decimal? quantity;
    /// <summary>
    /// Bound two-way to the Cost field; StockTransferSelected sends 0 when it is null, and a
    /// successful save leaves it unchanged.
    /// </summary>
    public decimal? cost;

    private SfGrid<Stock_Transactions> invDataGrid;

    /// <summary>
    /// The main modal, captured in BuildRenderTree; openDialog shows it after loading data and
    /// ValidateSelection hides it after a successful movement.
    /// </summary>
    private SfDialog DialogObjP;

    private EditForm? mainForm;
    private SfCheckBox<bool?> expanderCheckbox;
    public Stock pageDataEntity;
    public ValidationMessage<Stock> valMessage;
    /// <summary>
    /// Captured from the toast built first in BuildRenderTree, whose content comes from
    /// ToastContentE.
    /// </summary>
    private SfToast? ToastObjE;
    public List<DropDownMenuItem> ActionItems;
    /// <summary>
    /// Captured from the spinner in the tab strip; HandleValidSubmit shows it for the whole save
    /// and hides it afterwards, whatever the outcome.
    /// </summary>
    private SfSpinner? SpinnerObj;
    public string defVal;


    public string nameOfString;



    /// <summary>
    /// Upper bound passed to the Quantity and Cost fields. It is 10000000 for adding or removing
    /// stock and after a reset. For a bin-to-bin move it becomes the stock held in the chosen
    /// source bin, so a bin holding 12.5 caps the entry at 12.5.
    /// </summary>
    public decimal DDMax;

    /// <summary>
    /// One entry of the action dropdown. The ID is what lands in stockAction: 0 adds stock, 1
    /// removes it and 2 moves it between bins.
    /// </summary>
    public class StockActions
    {
        public int? ID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Pairs a hierarchy definition id with a display name.
    /// </summary>
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }



    /// <summary>
    /// Kept as an ObservableCollection so the action dropdown sees the removal of ID 2 made in
    /// openDialog. Each instance has its own list, so the removal affects only this dialog. On a
    /// repeated call the entry is already gone, FirstOrDefault yields null, and Remove returns
    /// false without changing anything.
    /// </summary>
    protected ObservableCollection<StockActions> StockActionsList = new ObservableCollection<StockActions>()
    {
        new StockActions{ID = 0 , Text = "Add Inventory"},
        new StockActions{ID = 1 , Text="Remove Inventory"},
        new StockActions{ID = 2 , Text="Transfer Inventory Between Bins"},
    };

    /// <summary>
    /// Turned on by editWH; from then on the warehouse editor dialog is part of the render tree.
    /// </summary>
    public bool renderWH = false;


    /// <summary>
    /// Source warehouse chosen in the form; it feeds setWarehousesBinsFrom and the bin editor, and
    /// a successful save resets it to 0.
    /// </summary>
    private long warehouseIDFrom { get; set; }
    /// <summary>
    /// Destination warehouse chosen in the form; it feeds setWarehousesBinsTo and is reset to 0
    /// after a successful save.
    /// </summary>
    private long warehouseIDTo { get; set; }

    /// <summary>
    /// Source bin sent to StockTransferSelected. Zero means none is chosen, and then no source bin
    /// is fetched.
    /// </summary>
    private long fromBinID { get; set; }
    /// <summary>
    /// Destination bin sent to StockTransferSelected. Besides the picker, setWarehousesBinsTo can
    /// overwrite it with a bin that already holds this stock.
    /// </summary>
    private long toBinID { get; set; }

    /// <summary>
    /// Null until an action is picked. It selects which pickers render, whether the source bin list
    /// carries stock quantities, and the check StockTransferSelected applies.
    /// </summary>
    private int? stockAction { get; set; }




    /// <summary>
    /// The item passed to openDialog and used for the movement itself. Quantity and Cost fields
    /// render only when its StockType is neither 3 nor 4, and they do not render while it is still
    /// null.
    /// </summary>
    private Stock curS { get; set; }


    private bool isNew { get; set; }

    public bool isLookingUp;
    public bool CanRenderDetails;
    private bool selDD;
    private int?[] selectVals;

    /// <summary>
    /// Its setToken is awaited before each request this class sends through _httpClient.
    /// </summary>
    [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }
    [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }
    [CascadingParameter(Name = "spareDropDowns")] IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }
    /// <summary>
    /// Read once on first render to seed isVisEx.
    /// </summary>
    [Parameter] public bool isVisExp { get; set; }
    [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
    /// <summary>
    /// Copied into _isEditing by OnParametersSetAsync.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")] bool isEditing { get; set; }


    /// <summary>
    /// Invoked with true after the server accepts a movement, before the dialog hides. It must be
    /// set by the parent, because invoking a null delegate throws.
    /// </summary>
    [Parameter] public Action<bool>? additionalDetailsCreated { get; set; }
    /// <summary>
    /// Invoked with the new checkbox value and PanelGUID when the expander checkbox reports a
    /// value.
    /// </summary>
    [Parameter] public Action<bool, string>? expanderChanged { get; set; }
    [Parameter] public Action<bool>? tabRefresh { get; set; }


    /// <summary>
    /// When true, BuildTransferTab hides the pickers, the numeric fields and the Save button;
    /// admins see rename editors for the warehouse labels instead.
    /// </summary>
    bool _isEditing { get; set; }


    /// <summary>
    /// Passed back to the parent through expanderChanged so it can tell which panel changed.
    /// </summary>
    [Parameter] public string PanelGUID { get; set; }

    /// <summary>
    /// Turned on by editBin; from then on the bin editor dialog is part of the render tree.
    /// </summary>
    public bool renderBin = false;

    bool _isEnterprise { get; set; } = false;
    bool _isHierarchy { get; set; } = false;



    /// <summary>
    /// Permission.EditStock feeds the fieldset's disabled attribute, the fields' Disabled
    /// parameters, and isAdmin decides whether rename editors appear while editing.
    /// </summary>
    [Inject] public PermissionsMethodsClient permMethods { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// Null until setTransactions first completes; while it is null the history tab shows a loader
    /// instead of the grid.
    /// </summary>
    public ObservableCollection<Stock_Transactions> TransGridData { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }
    [Parameter] public Action<bool>? contactCreated { get; set; }
    [Inject] public ILocalStorageService localStorage { get; set; }
    /// <summary>
    /// Invoked with true by diaClose whenever the modal closes, whether after a save or through the
    /// close icon.
    /// </summary>
    [Parameter] public Action<bool>? dialogClosed { get; set; }

    public bool firstNameField { get; set; }


    /// <summary>
    /// Model of the EditForm and source of StockID for the transaction search and the bin quantity
    /// sums. It is set by setDataSources and must be in place before any of those loaders run,
    /// since they read PageData.StockID.
    /// </summary>
    public Stock PageData { get; set; }
    private string ToastContent { get; set; } = "";
    private string ToastContentE { get; set; } = "";




    public bool Checked { get; set; }
    private string target { get; set; }


    /// <summary>
    /// Set to true by keypressH when Enter is pressed inside the form.
    /// </summary>
    bool avoidSaveOnEnter = false;


    public ObservableCollection<NominalCodes> _nominalCodes { get; set; }
    public ObservableCollection<Warehouses> _warehouses { get; set; }


    /// <summary>
    /// Bins of the source warehouse, limited to active ones, with each name suffixed by the stock
    /// held for this item.
    /// </summary>
    public ObservableCollection<WarehouseBins> _warehousesBinsToDisplayFrom { get; set; }
    /// <summary>
    /// Bins of the destination warehouse as returned by the inactive-inclusive endpoint, with the
    /// same quantity suffix but no InActive filter.
    /// </summary>
    public ObservableCollection<WarehouseBins> _warehousesBinsToDisplayTo { get; set; }
    /// <summary>
    /// Every bin, as loaded by setWarehousesBins, handed whole to the bin editor dialog.
    /// </summary>
    public ObservableCollection<WarehouseBins> _warehousesBins { get; set; }


    /// <summary>
    /// Toggled by exvisCheckChanged and seeded from isVisExp on first render.
    /// </summary>
    public bool isVisEx { get; set; }
    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Passed to the rename editors as updatedField. It ignores its argument and always forwards
    /// true to fieldUpdatedCasc.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);
    }

    /// <summary>
    /// The result is splatted onto the form's fieldset. When the user lacks EditStock, the disabled
    /// attribute disables every control inside that fieldset under standard HTML rules; otherwise
    /// the dictionary is empty and adds no attribute.
    /// </summary>
    private Dictionary<string, object?> DisableFormFunction()
    {
        var dict = new Dictionary<string, object?>();
        if (!permMethods.Permission.EditStock)
        {
            dict.Add("disabled", true);
        }
        return dict;
    }


    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }


    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    private string textVal { get; set; }

    public void setMessageStore(EditContext args, string fieldN)
    {
    }


    [Parameter]
    public bool ExpanderChangedd { get; set; }


    [Parameter]
    public long selContact { get; set; }

    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Called from the first render. It only requests a re-render, so the action dropdown reflects
    /// the list as it stands.
    /// </summary>
    private async Task loadActionList()
    {
        StateHasChanged();
    }
    /// <summary>
    /// Wired to the modal's Closed event. Being async void, any exception it raises cannot be
    /// awaited by the caller.
    /// </summary>
    public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
    {

        dialogClosed(true);

    }

    /// <summary>
    /// Runs after the warehouse editor closes. It reloads the active warehouses and the history,
    /// then pushes the new list into the source-warehouse picker; the destination picker gets the
    /// new collection through its DataSource parameter on the following render.
    /// </summary>
    public async void warehousesDDDialogClosed(bool args)
    {
        await setWarehouses();
        await setTransactions();
        if (warehousesDD != null) warehousesDD.triggerBinding2(_warehouses);

        StateHasChanged();
    }

    /// <summary>
    /// Runs after the bin editor closes. It reloads every bin, rebuilds both displayed bin lists
    /// for the currently chosen warehouse ids, then rebinds both bin pickers so renamed or new bins
    /// show up.
    /// </summary>
    public async void warehousesBinsDDDialogClosed(bool args)
    {
        await setWarehousesBins();
        await setWarehousesBinsFrom(warehouseIDFrom);
        await setWarehousesBinsTo(warehouseIDTo);
        if (warehousesFromDD != null) warehousesFromDD.triggerBinding2(_warehousesBinsToDisplayFrom);
        if (warehousesToDD != null) warehousesToDD.triggerBinding2(_warehousesBinsToDisplayTo);
        StateHasChanged();
    }

    public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {
    }
    private async void onRowUsersChange(int args)
    {
    }

    public async void tabSelected()
    {
    }
    public async void tabSelectedReload()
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

    public async void setFocusedStockAc(bool args)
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
    /// Adds the warehouse editor to the tree, renders so its reference is captured, waits one
    /// second for that render, and then opens it with the current active warehouses.
    /// </summary>
    public async void editWH(string args)
    {
        renderWH = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        wareHousesDDDialog.openDialog(_warehouses);
        StateHasChanged();
    }

    /// <summary>
    /// Only re-renders; the chosen id itself is stored by the picker's CustomDropDownValueChanged
    /// callback.
    /// </summary>
    public async void BinVChangeTo(long args)
    {
        StateHasChanged();
    }
    /// <summary>
    /// Sets the quantity cap from the chosen source bin. For a bin-to-bin move with a real bin and
    /// a non-empty list, it uses that bin's tempQuan, so bin 7 shown as "(12.5)" gives DDMax 12.5.
    /// If tempQuan is null, or the list is empty during a move, DDMax keeps its previous value. Any
    /// other action, or an id of 0, resets the cap to 10000000.
    /// </summary>
    public async void BinVChangeFrom(long args)
    {
        if (stockAction == 2 && args > 0)
        {
            if (_warehousesBinsToDisplayFrom.Count > 0)
            {
                if (_warehousesBinsToDisplayFrom.FirstOrDefault(x => x.BinID == args).tempQuan != null)
                {
                    DDMax = (_warehousesBinsToDisplayFrom.FirstOrDefault(x => x.BinID == args).tempQuan.Value);
                }
            }
        }
        else
        {
            DDMax = 10000000;
        }
        StateHasChanged();
    }

    /// <summary>
    /// Stores the source warehouse, rebuilds its bin list (with quantities only during a bin-to-bin
    /// move), then rebinds the source-bin picker so stale bins from the previous warehouse
    /// disappear.
    /// </summary>
    public async void VChangeFrom(long args)
    {
        warehouseIDFrom = args;
        await setWarehousesBinsFrom(args);
        if (warehousesFromDD != null) warehousesFromDD.triggerBinding2(_warehousesBinsToDisplayFrom);
        StateHasChanged();
    }

    /// <summary>
    /// The action value itself is stored by the dropdown's CustomDropDownValueChanged callback.
    /// Here, adding (0) or removing (1) lifts the cap to 10000000, while a bin-to-bin move (2)
    /// keeps the current cap until BinVChangeFrom sets it from a chosen bin.
    /// </summary>
    public async void TypeChange(int? args)
    {
        if (args == 0 || args == 1) DDMax = 10000000;
        StateHasChanged();
    }

    /// <summary>
    /// Stores the destination warehouse, waits 100 ms, rebuilds its bin list and rebinds the
    /// destination-bin picker. The rebuild may also set toBinID to a bin already holding this item.
    /// </summary>
    public async void VChangeTo(long args)
    {
        warehouseIDTo = args;
        await Task.Delay(100);
        await setWarehousesBinsTo(args);
        if (warehousesToDD != null) warehousesToDD.triggerBinding2(_warehousesBinsToDisplayTo);
        StateHasChanged();
    }

    /// <summary>
    /// Wired to the alert dialog's close; it only re-renders.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {


        StateHasChanged();
    }

    /// <summary>
    /// Entry point used by the parent: stores the item and loads its history, all bins and the
    /// active warehouses before the dialog is shown. When aistatus is false there are no pickers,
    /// so the bin-to-bin action is removed and both warehouse ids and both bin ids default to the
    /// first entries of fresh server lists.
    /// </summary>
    public async void openDialog(Stock cur)
    {
        curS = cur;
        await setDataForPage(curS);
        if (!aistatus)
        {
            StockActionsList.Remove(StockActionsList.FirstOrDefault(x => x.ID == 2));
            await httpService.setToken();

            // The same options are used for every request here. ReferenceHandler.Preserve reads
            // and writes $id/$ref metadata so shared or cyclic object graphs round-trip, property
            // names must match exactly because case-insensitive matching is off, and MaxDepth
            // allows nesting up to 128 levels.
            var warehouses = await _httpClient.GetFromJsonAsync<List<Warehouses>>("/GetWarehousesAsync", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            });

            warehouseIDFrom = warehouses.FirstOrDefault().WarehouseID;
            warehouseIDTo = warehouses.FirstOrDefault().WarehouseID;
            await httpService.setToken();


            var bins = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetAllBins", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            });

            // Both ids take the same first bin, so without pickers an addition goes into, and a
            // removal comes out of, that bin.
            fromBinID = bins.FirstOrDefault().BinID;
            toBinID = bins.FirstOrDefault().BinID;


        }


        // Shown only after the awaits above, so the dialog opens with its lists already populated.
        await DialogObjP.ShowAsync();
    }

    /// <summary>
    /// Builds and sends one movement. The fromBinID and toBinID parameters shadow the fields of the
    /// same name. qnty.Value requires a quantity, which ValidateSelection guarantees before
    /// calling, and a null cost becomes 0. Returns false after showing an alert when a check fails;
    /// otherwise it returns the boolean the server puts in its response body.
    /// </summary>
    async Task<bool> StockTransferSelected(Stock selectedItem, int? transferMode, long fromBinID, long toBinID, decimal? qnty, decimal? cost)
    {
        var quantity = qnty.Value;
        var costi = cost.GetValueOrDefault();
        await httpService.setToken();

        // Both bins are fetched fresh by id so that the stock check below uses current quantities
        // rather than the ones shown in the dropdown. A bin not picked (id 0) is not fetched and
        // stays null.
        var fromBin = fromBinID == 0 ? null : await _httpClient.GetFromJsonAsync<WarehouseBins>("/GetBinsByID?binID=" + fromBinID.ToString(), new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        });
        await httpService.setToken();

        var toBin = toBinID == 0 ? null : await _httpClient.GetFromJsonAsync<WarehouseBins>("/GetBinsByID?binID=" + toBinID.ToString(), new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        });

        // A bin-to-bin move needs a line for this stock in the source bin holding at least the
        // requested amount: a bin holding 5 with a request of 8 is refused. With no source bin
        // chosen, fromBin is null, the line lookup yields null and the "no quantity" message
        // appears.
        if (transferMode == 2)
        {
            var ww = fromBin?.Warehouse_BinItems.FirstOrDefault(x => x.BinID == fromBinID && x.StockID == selectedItem.StockID);
            if (ww == null)
            {
                AlertDialogs.openDialog("Unable to Create Movement", "Cannot Move from the selected bin as there is no quantity in that bin");
                return false;
            }
            if (ww.Quantity < quantity)
            {
                AlertDialogs.openDialog("Unable to Create Movement", "Cannot Move from the selected bin as the quantity in the bin is less than the quantity to be moved");
                return false;
            }
           
        }
        // Every action except a removal needs a destination bin. A null result from the lookup
        // stops the movement before anything is sent.
        if(toBin == null && transferMode != 1)
        {
            AlertDialogs.openDialog("Unable to Create Movement", "Please specify a Tranfer to bin.");
            return false;
        }

        // Both bins are sent as fetched, so the source is null for a movement with no source bin
        // chosen and the destination is null for a removal without one.
        processStocktransferData pstd = new processStocktransferData()
        {
            transferMode = transferMode,
            stk = selectedItem,
            whbinsTo = toBin,
            whbinsFrom = fromBin,
            quantity = quantity,
            cost = costi
        };
        await httpService.setToken();

        // A PUT carrying the movement; the success flag is then read from the response body with
        // the same serializer options.
        var response = await _httpClient.PutAsJsonAsync($"/ProcessTransfer", pstd, new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        });
        var succ = await response.Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        });

        return succ;


    }

    /// <summary>
    /// Collects error lines into message, so more checks can be appended. With the quantity at 0 or
    /// unset, the only line is "Enter a Quantity greater than zero" and the alert shows it. With no
    /// errors it sends the movement, and on success notifies the parent and hides the dialog. When
    /// the server answers false, no further message is shown here.
    /// </summary>
    private async Task<bool> ValidateSelection()
    {

        var message = "";

        if (!quantity.HasValue || quantity <= 0) message += "Enter a Quantity greater than zero\r\n";

        if (string.IsNullOrEmpty(message))
        {
            if (await StockTransferSelected(curS, stockAction, fromBinID, toBinID, quantity, cost))
            {
                additionalDetailsCreated(true);
                await DialogObjP.HideAsync();
                return true;
            }
            return false;

        }
        AlertDialogs.openDialog("Inventory Transfer", message);
        return false;
    }




    /// <summary>
    /// Same pattern as editWH: render the bin editor, wait for its reference, then open it with
    /// every bin and the current source warehouse id.
    /// </summary>
    public async void editBin(string args)
    {
        renderBin = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        wareHousesBinsDDDialog.openDialog(_warehousesBins, warehouseIDFrom);
        StateHasChanged();
    }

    /// <summary>
    /// Called by the EditForm when its validation passes. After a successful movement it clears
    /// both warehouse ids and both bin ids, resets the cap and sets quantity to 0, so an immediate
    /// second Save fails the "greater than zero" check until a new quantity is typed. The spinner
    /// wraps the whole attempt.
    /// </summary>
    private async void HandleValidSubmit()
    {
        await SpinnerObj.ShowAsync();

        if (await ValidateSelection())
        {
            warehouseIDFrom = 0;
            warehouseIDTo = 0;

            fromBinID = 0;
            toBinID = 0;
            DDMax = 10000000;
            decimal tempVar = default;
            quantity = tempVar;
        }





        Console.WriteLine("OnValidSubmit");
        await SpinnerObj.HideAsync();
    }


    /// <summary>
    /// Called by the EditForm when validation fails; it only logs.
    /// </summary>
    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    /// <summary>
    /// Bound to keypress on the form and flags an Enter press.
    /// </summary>
    public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
    {
        if (args.Key == "Enter") avoidSaveOnEnter = true;
    }

    /// <summary>
    /// Thin wrapper that loads everything through setDataSources and always reports true.
    /// </summary>
    public async Task<bool> setDataForPage(Stock selectedInventory)
    {
        await setDataSources(selectedInventory);
        return true;
    }

    /// <summary>
    /// Loads nominal codes into _nominalCodes with the shared serializer options.
    /// </summary>
    public async Task setNominals()
    {
        await httpService.setToken();

        var nominals = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        });

        _nominalCodes = new ObservableCollection<NominalCodes>(nominals);
    }

    /// <summary>
    /// Re-copies the cascaded editing flag each time parameters are set, so the next render shows
    /// or hides the editable fields accordingly.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    /// <summary>
    /// Order matters: PageData is set first because setTransactions reads its StockID. The source
    /// and destination bin lists are not built here; they fill when a warehouse is chosen.
    /// </summary>
    public async Task<bool> setDataSources(Stock selectedContacts)
    {
        PageData = selectedContacts;
        await setTransactions();
        await setWarehousesBins();
        await setDropdownSources();
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Cancels a tab change started by a swipe, so only clicks switch tabs.
    /// </summary>
    public void Select(Syncfusion.Blazor.Navigations.SelectingEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true;
        }
    }

    /// <summary>
    /// Reloads the history on every completed tab switch, so a movement just saved shows up when
    /// the history tab is opened.
    /// </summary>
    public async void Selected(Syncfusion.Blazor.Navigations.SelectEventArgs args)
    {
        if (args.IsSwiped)
        {
            args.Cancel = true;
        }
        await setTransactions();
        StateHasChanged();
    }

    /// <summary>
    /// Currently only reloads the active warehouses and always returns true.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {
        await setWarehouses();
        return true;
    }



    /// <summary>
    /// When true the transfer tab shows a skeleton instead of the form; the first render sets it to
    /// false after its delay.
    /// </summary>
    public bool notloaded { get; set; } = false;



    /// <summary>
    /// Flips isVisEx rather than copying the checkbox value, and tells the parent only when the
    /// checkbox reports a definite value.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked.HasValue)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }
        StateHasChanged();
    }

    /// <summary>
    /// Runs its body only on the first render. It seeds the expander state, fetches aistatus
    /// (shared by all instances), refreshes the action list, then waits 1.5 seconds before clearing
    /// notloaded and re-rendering so the form is drawn with the fetched flag.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;

            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");

            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;
            }
            await httpService.setToken();
            aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            });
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
    /// Posts a search for movements whose ParentID is the current item's StockID, with no date
    /// range or text and at most 1000 results. The reply replaces TransGridData, and the grid binds
    /// to the new collection on the next render. The default CancellationToken means the request is
    /// never cancelled from here.
    /// </summary>
    public async Task setTransactions()
    {
        await httpService.setToken();
        CancellationToken c = default;
        searchStockTrans sst = new searchStockTrans() { ParentID = PageData.StockID, MaxResults = 1000, fromDate = null, SearchText = null, toDate = null };
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        ObservableCollection<Stock_Transactions> stockstrans = new ObservableCollection<Stock_Transactions>(await (await _httpClient.PostAsJsonAsync<searchStockTrans>($"/SearchStockTransfers", sst, options, c)).Content.ReadFromJsonAsync<List<Stock_Transactions>>(options));
        TransGridData = new ObservableCollection<Stock_Transactions>(stockstrans);

    }

    /// <summary>
    /// Posts with newWarehouse null to get the assigned warehouses. Only those whose InActive is
    /// false or null are kept, so one marked true never appears in either warehouse picker.
    /// </summary>
    public async Task setWarehouses()
    {
        await httpService.setToken();
        CancellationToken c = default;

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        getRefreshWHAssData grWHA = new getRefreshWHAssData() { newWarehouse = null };
        var warehouses = await (await _httpClient.PostAsJsonAsync<getRefreshWHAssData>($"/RefreshAssignedWarehouses", grWHA, options, c)).Content.ReadFromJsonAsync<List<Warehouses>>(options);


        _warehouses = new ObservableCollection<Warehouses>(warehouses);
        _warehouses = new ObservableCollection<Warehouses>(_warehouses.Where(x => x.InActive == false || x.InActive == null));

    }



    /// <summary>
    /// Loads every bin, whatever the warehouse, for the bin editor.
    /// </summary>
    public async Task setWarehousesBins()
    {
        await httpService.setToken();

        var warehouses = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetAllBins", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        });

        _warehousesBins = new ObservableCollection<WarehouseBins>(warehouses);

    }
    /// <summary>
    /// During a bin-to-bin move it posts the item with the warehouse so the server can return bins
    /// with their stock; otherwise it fetches the plain bin list. Either way inactive bins are
    /// dropped, and each remaining bin gets tempQuan and a name suffix. The objects come from a
    /// fresh request each call, so a name is never suffixed twice.
    /// </summary>
    public async Task setWarehousesBinsFrom(long wareHouseID)
    {
        if (stockAction == 2)
        {
            await httpService.setToken();
            CancellationToken c = default;
            whBinsWithQuan whbq = new whBinsWithQuan() { cur = PageData, warehouseID = wareHouseID };
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var tWHBNQ = await (await _httpClient.PostAsJsonAsync<whBinsWithQuan>($"/GetBinsForWarehouseWithQuan", whbq, options, c)).Content.ReadFromJsonAsync<List<WarehouseBins>>(options);
            _warehousesBinsToDisplayFrom = new ObservableCollection<WarehouseBins>(tWHBNQ);

        }
        else
        {
            await httpService.setToken();

            var whbs = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetBinsForWarehouse?warehouseID=" + wareHouseID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            });

            _warehousesBinsToDisplayFrom = new ObservableCollection<WarehouseBins>(whbs);


        }

        _warehousesBinsToDisplayFrom = new ObservableCollection<WarehouseBins>(_warehousesBinsToDisplayFrom.Where(c => c.InActive == false || c.InActive == null));

        foreach (var q in _warehousesBinsToDisplayFrom)
        {
            // Sums this item's lines in the bin: lines of 3 and 2.5 give 5.5, and a bin with no
            // line for the item gives 0.
            q.tempQuan = q.Warehouse_BinItems.Where(c => c.StockID == PageData.StockID).Sum(x => x.Quantity);
            // The "0.##" format drops trailing zeros, so 5.50 shows as "Bin A = (5.5)" and 4 shows
            // as "(4)".
            q.BinName = q.BinName + " = (" + q.tempQuan.Value.ToString("0.##") + ")";
        }
    }

    /// <summary>
    /// Fetches the warehouse's bins from the inactive-inclusive endpoint, without filtering, and
    /// suffixes each name with this item's quantity the same way as the source list. It always
    /// returns true.
    /// </summary>
    public async Task<bool> setWarehousesBinsTo(long wareHouseID)
    {
        await httpService.setToken();

        var whbs = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetBinsForWarehouseInactive?warehouseID=" + wareHouseID.ToString(), new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128,
        });

        _warehousesBinsToDisplayTo = new ObservableCollection<WarehouseBins>(whbs);

        foreach (var q in _warehousesBinsToDisplayTo)
        {
            q.tempQuan = q.Warehouse_BinItems.Where(c => c.StockID == PageData.StockID).Sum(x => x.Quantity);
            q.BinName = q.BinName + " = (" + q.tempQuan.Value.ToString("0.##") + ")";
            // Pre-selects a destination bin that already holds this item. With several such bins
            // the last one in the list wins, and with none toBinID keeps its previous value.
            toBinID = q.Warehouse_BinItems.Where(c => c.StockID == PageData.StockID).FirstOrDefault()?.BinID ?? toBinID;
        }

        return true;
    }
    /// <summary>
    /// Releases the JS object reference if one was created.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null) ObjectReference?.Dispose();
    }

    /// <summary>
    /// Empties every loaded collection and releases the object reference. The ?. calls make each
    /// step harmless when that list was never loaded.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        ActionItems?.Clear();
        _nominalCodes?.Clear();
        _warehouses?.Clear();
        _warehousesBinsToDisplayFrom?.Clear();
        _warehousesBins?.Clear();
        _warehousesBinsToDisplayTo?.Clear();
        if (ObjectReference != null) ObjectReference?.Dispose();
    }

    /// <summary>
    /// Same clean-up as DisposeAsync, for the synchronous disposal path.
    /// </summary>
    public async void Dispose()
    {
        ActionItems?.Clear();
        _nominalCodes?.Clear();
        _warehouses?.Clear();
        _warehousesBinsToDisplayFrom?.Clear();
        _warehousesBins?.Clear();
        _warehousesBinsToDisplayTo?.Clear();
        if (ObjectReference != null) ObjectReference?.Dispose();
    }

    /// <summary>
    /// Builds the markup by hand: a toast, the optional warehouse and bin editors, the alert
    /// dialog, the main modal with its two tabs, and a style block. Sequence numbers are literal
    /// constants, as the renderer's diffing expects, so any new frame needs a number not already
    /// used in the same builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfToast>(0);
        builder.AddComponentParameter(1, "Title", "Info");
        builder.AddComponentParameter(2, "CssClass", "ToastTopE");
        builder.AddComponentParameter(3, "Timeout", 1500);
        builder.AddComponentParameter(4, "ShowCloseButton", true);
        builder.AddComponentParameter(5, "ShowProgressBar", true);
        builder.AddComponentParameter(6, "Icon", "e-meeting");
        builder.AddComponentParameter(7, "Content", ToastContentE);
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toast =>
        {
            toast.OpenComponent<ToastAnimationSettings>(9);
            toast.AddComponentParameter(10, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(11);
                animation.AddComponentParameter(12, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(14);
                animation.AddComponentParameter(15, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            toast.CloseComponent();
            toast.OpenComponent<ToastPosition>(17);
            toast.AddComponentParameter(18, "X", "Right");
            toast.CloseComponent();
        }));
        // Captures the toast so ToastObjE can be used after render.
        builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        // The editor exists in the tree only after editWH has turned renderWH on; its close
        // callback reloads warehouses.
        if (renderWH)
        {
            builder.OpenComponent<WarehousesDDDialog<Warehouses>>(20);
            builder.AddComponentParameter(21, "dialogClosed", (Action<bool>)warehousesDDDialogClosed);
            builder.AddComponentReferenceCapture(22, value => wareHousesDDDialog = (WarehousesDDDialog<Warehouses>)value);
            builder.CloseComponent();
        }

        // The bin editor appears only after editBin has turned renderBin on; its close callback
        // rebuilds the bin lists.
        if (renderBin)
        {
            builder.OpenComponent<WarehousesBinsDDDialog<WarehouseBins>>(23);
            builder.AddComponentParameter(24, "dialogClosed", (Action<bool>)warehousesBinsDDDialogClosed);
            builder.AddComponentReferenceCapture(25, value => wareHousesBinsDDDialog = (WarehousesBinsDDDialog<WarehouseBins>)value);
            builder.CloseComponent();
        }

        // Rendered unconditionally so StockTransferSelected and ValidateSelection always have an
        // alert to open.
        builder.OpenComponent<AlertDialog>(26);
        builder.AddComponentParameter(27, "dialogClosed", (Action<bool>)diagClosedAlert);
        builder.AddComponentReferenceCapture(28, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "id", "targetInventoryWarehouseTransferDetailsPage");
        // Starts hidden; openDialog opens it through the captured DialogObjP after loading data.
        builder.OpenComponent<SfDialog>(32);
        builder.AddComponentParameter(33, "ZIndex", 999d);
        builder.AddComponentParameter(34, "Width", "900px");
        builder.AddComponentParameter(35, "Height", "100%");
        builder.AddComponentParameter(36, "Visible", false);
        builder.AddComponentParameter(37, "IsModal", true);
        builder.AddComponentParameter(38, "AllowDragging", false);
        builder.AddComponentParameter(39, "ShowCloseIcon", true);
        builder.AddComponentParameter(40, "ChildContent", (RenderFragment)(dialog =>
        {
            dialog.OpenComponent<DialogEvents>(41);
            // Routes the modal's Closed event to diaClose, which notifies the parent.
            dialog.AddComponentParameter(42, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
            dialog.CloseComponent();

            dialog.OpenComponent<DialogTemplates>(44);
            dialog.AddComponentParameter(45, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(46, "<div style=\"text-align: left;font-weight:350;\">Transfer Inventory Between Locations</div>");
            }));
            dialog.AddComponentParameter(47, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<SfTab>(48);
                content.AddComponentParameter(49, "LoadOn", Syncfusion.Blazor.Navigations.ContentLoad.Dynamic);
                content.AddComponentParameter(50, "OverflowMode", Syncfusion.Blazor.Navigations.OverflowMode.Scrollable);
                content.AddComponentParameter(51, "ChildContent", (RenderFragment)(tab =>
                {
                    // The spinner sits inside the tab strip so it overlays the form during a save;
                    // its reference is what HandleValidSubmit shows and hides.
                    tab.OpenComponent<SfSpinner>(52);
                    tab.AddComponentParameter(53, "Size", "80");
                    tab.AddComponentParameter(54, "ZIndex", "3000");
                    tab.AddComponentParameter(55, "CssClass", "e-spin-overlay");
                    tab.AddComponentParameter(56, "ChildContent", (RenderFragment)(spinner =>
                    {
                        spinner.OpenComponent<SpinnerTemplates>(57);
                        spinner.AddComponentParameter(58, "Template", (RenderFragment)(spinnerTemplate =>
                        {
                            spinnerTemplate.OpenComponent<CubeLoader>(59);
                            spinnerTemplate.CloseComponent();
                        }));
                        spinner.CloseComponent();
                    }));
                    tab.AddComponentReferenceCapture(60, value => SpinnerObj = (SfSpinner)value);
                    tab.CloseComponent();

                    tab.OpenComponent<TabAnimationSettings>(62);
                    tab.AddComponentParameter(63, "ChildContent", (RenderFragment)(tabAnimation =>
                    {
                        tabAnimation.OpenComponent<TabAnimationPrevious>(64);
                        tabAnimation.AddComponentParameter(65, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                        tabAnimation.CloseComponent();
                        tabAnimation.OpenComponent<TabAnimationNext>(67);
                        tabAnimation.AddComponentParameter(68, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                        tabAnimation.CloseComponent();
                    }));
                    tab.CloseComponent();

                    tab.OpenComponent<TabEvents>(70);
                    // Selecting blocks swipe navigation, and Selected reloads the history after
                    // each switch.
                    tab.AddComponentParameter(71, "Selecting", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, Select));
                    tab.AddComponentParameter(72, "Selected", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectEventArgs>(this, Selected));
                    tab.CloseComponent();

                    tab.OpenComponent<TabItems>(74);
                    tab.AddComponentParameter(75, "ChildContent", (RenderFragment)(tabItems =>
                    {
                        tabItems.OpenComponent<TabItem>(76);
                        tabItems.AddComponentParameter(77, "Visible", true);
                        tabItems.AddComponentParameter(78, "ChildContent", (RenderFragment)(tabHeader =>
                        {
                            tabHeader.OpenComponent<TabHeader>(79);
                            tabHeader.AddComponentParameter(80, "Text", "Make Transfer");
                            tabHeader.CloseComponent();
                        }));
                        // The form is built by BuildTransferTab each time the tab content renders.
                        tabItems.AddComponentParameter(81, "ContentTemplate", (RenderFragment)BuildTransferTab);
                        tabItems.CloseComponent();

                        tabItems.OpenComponent<TabItem>(234);
                        tabItems.AddComponentParameter(235, "Visible", true);
                        tabItems.AddComponentParameter(236, "ChildContent", (RenderFragment)(tabHeader =>
                        {
                            tabHeader.OpenComponent<TabHeader>(237);
                            tabHeader.AddComponentParameter(238, "Text", "Transfer History");
                            tabHeader.CloseComponent();
                        }));
                        // The history grid is built by BuildHistoryTab from TransGridData.
                        tabItems.AddComponentParameter(239, "ContentTemplate", (RenderFragment)BuildHistoryTab);
                        tabItems.CloseComponent();
                    }));
                    tab.CloseComponent();
                }));
                content.CloseComponent();
            }));
            dialog.CloseComponent();

            dialog.OpenComponent<DialogPositionData>(351);
            dialog.AddComponentParameter(352, "X", "center");
            dialog.AddComponentParameter(353, "Y", "center");
            dialog.CloseComponent();
        }));
        // Captures the modal so openDialog and ValidateSelection can show and hide it.
        builder.AddComponentReferenceCapture(354, value => DialogObjP = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(356, """
            <style>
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

                .DialogClassTransD {
                    max-width: 900px;
                    top: 16px;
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
            </style>
            """);
    }

    /// <summary>
    /// Shows a skeleton while notloaded is set. Otherwise it builds the EditForm over PageData with
    /// the action picker, then pickers chosen by stockAction when aistatus is on, then the quantity
    /// and cost fields when the item's type allows, then Save. With action 2 all four pickers
    /// render, action 1 shows only the source pair, action 0 only the destination pair, and no
    /// action shows none.
    /// </summary>
    private void BuildTransferTab(RenderTreeBuilder transferTab)
    {
        if (notloaded)
        {
            transferTab.OpenComponent<Skeleton>(82);
            transferTab.CloseComponent();
            return;
        }

        transferTab.OpenComponent<EditForm>(83);
        transferTab.AddComponentParameter(84, "Model", PageData);
        // Save goes through HandleValidSubmit only when the form's validation passes; otherwise
        // HandleInValidSubmit runs.
        transferTab.AddComponentParameter(85, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
        transferTab.AddComponentParameter(86, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
        transferTab.AddComponentParameter(87, "onkeypress", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, keypressH));
        transferTab.AddComponentParameter(88, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenElement(89, "fieldset");
            // The permission attributes land on the fieldset, so one missing permission disables
            // every control it contains.
            form.AddMultipleAttributes(90, DisableFormFunction());
            form.OpenElement(91, "div");
            form.AddAttribute(92, "class", "container-fluid");

            form.OpenElement(93, "div");
            form.AddAttribute(94, "class", "row mt-3");
            form.OpenComponent<DropDownListField<StockActions>>(95);
            form.AddComponentParameter(96, "entityType", PageData.GetType());
            form.AddComponentParameter(97, "Disabled", permMethods.Permission.EditStock);
            form.AddComponentParameter(98, "regionalVocab", regionalVocab);
            // TypeChange adjusts the quantity cap, while the CustomDropDownValueChanged callback
            // below stores the chosen action.
            form.AddComponentParameter(99, "ValueChanged", EventCallback.Factory.Create<int?>(this, TypeChange));
            form.AddComponentParameter(100, "renameFields", renameFields);
            form.AddComponentParameter(101, "DataSource", StockActionsList);
            form.AddComponentParameter(102, "itemText", "Text");
            form.AddComponentParameter(103, "itemValue", "ID");
            form.AddComponentParameter(104, "focussedPassMS", (Action<bool>)setFocusedStockAc);
            form.AddComponentParameter(105, "canEdit", false);
            form.AddComponentParameter(106, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
            form.AddComponentParameter(107, "defaultNameOfString", "Transfer Action");
            form.AddComponentParameter(108, "CustomDropDownValue", stockAction);
            form.AddComponentParameter(109, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => stockAction = value));
            form.CloseComponent();
            form.CloseElement();

            if (aistatus)
            {
                // Removing (1) and moving between bins (2) both need a source warehouse and bin.
                if (stockAction == 1 || stockAction == 2)
                {
                    form.OpenElement(110, "div");
                    form.AddAttribute(111, "class", "row mt-3");
                    // While editing, the picker is replaced by a rename editor for admins, and
                    // non-admins see an empty row.
                    if (!_isEditing)
                    {
                        form.OpenComponent<DropDownListFieldLongNN<Warehouses>>(112);
                        form.AddComponentParameter(113, "entityType", PageData.GetType());
                        form.AddComponentParameter(114, "Disabled", permMethods.Permission.EditStock);
                        form.AddComponentParameter(115, "canEdit", aistatus);
                        form.AddComponentParameter(116, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(117, "renameFields", renameFields);
                        form.AddComponentParameter(118, "editCalled", (Action<string>)editWH);
                        form.AddComponentParameter(119, "nameOfString", "WarehouseID");
                        // Choosing a warehouse rebuilds the source-bin list through VChangeFrom,
                        // while the callback below stores the id.
                        form.AddComponentParameter(120, "ValueChanged", EventCallback.Factory.Create<long>(this, VChangeFrom));
                        form.AddComponentParameter(121, "DataSource", _warehouses);
                        form.AddComponentParameter(122, "itemText", "WarehouseName");
                        form.AddComponentParameter(123, "itemValue", "WarehouseID");
                        form.AddComponentParameter(124, "focussedPassMS", (Action<bool>)setFocusedStockWH);
                        form.AddComponentParameter(125, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
                        form.AddComponentParameter(126, "defaultNameOfString", "From Warehouse");
                        form.AddComponentParameter(127, "CustomDropDownValue", warehouseIDFrom);
                        form.AddComponentParameter(128, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => warehouseIDFrom = value));
                        form.AddComponentReferenceCapture(129, value => warehousesDD = (DropDownListFieldLongNN<Warehouses>)value);
                        form.CloseComponent();
                    }
                    else if (permMethods.isAdmin())
                    {
                        form.OpenElement(130, "div");
                        form.AddAttribute(131, "class", "col-md");
                        form.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(132);
                        form.AddComponentParameter(133, "updatedField", (Action<bool>)fieldUpdated);
                        form.AddComponentParameter(134, "entityType", PageData.GetType());
                        form.AddComponentParameter(135, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(136, "renameFields", renameFields);
                        form.AddComponentParameter(137, "defaultValue", "Warehouse");
                        form.AddComponentParameter(138, "nameOfString", "WarehouseID");
                        form.CloseComponent();
                        form.CloseElement();
                    }
                    form.CloseElement();

                    form.OpenElement(139, "div");
                    form.AddAttribute(140, "class", "row mt-3");
                    if (!_isEditing)
                    {
                        form.OpenComponent<DropDownListFieldLongNN<WarehouseBins>>(141);
                        form.AddComponentParameter(142, "entityType", PageData.GetType());
                        form.AddComponentParameter(143, "Disabled", permMethods.Permission.EditStock);
                        form.AddComponentParameter(144, "canEdit", aistatus);
                        form.AddComponentParameter(145, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(146, "renameFields", renameFields);
                        // Choosing a bin updates the quantity cap through BinVChangeFrom.
                        form.AddComponentParameter(147, "ValueChanged", EventCallback.Factory.Create<long>(this, BinVChangeFrom));
                        form.AddComponentParameter(148, "DataSource", _warehousesBinsToDisplayFrom);
                        form.AddComponentParameter(149, "itemText", "BinName");
                        form.AddComponentParameter(150, "itemValue", "BinID");
                        form.AddComponentParameter(151, "focussedPassMS", (Action<bool>)setFocusedStockWH);
                        form.AddComponentParameter(152, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
                        form.AddComponentParameter(153, "editCalled", (Action<string>)editBin);
                        form.AddComponentParameter(154, "defaultNameOfString", "Transfer From");
                        form.AddComponentParameter(155, "CustomDropDownValue", fromBinID);
                        form.AddComponentParameter(156, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => fromBinID = value));
                        form.AddComponentReferenceCapture(157, value => warehousesFromDD = (DropDownListFieldLongNN<WarehouseBins>)value);
                        form.CloseComponent();
                    }
                    form.CloseElement();
                }

                // Adding (0) and moving between bins (2) both need a destination warehouse and
                // bin.
                if (stockAction == 0 || stockAction == 2)
                {
                    form.OpenElement(158, "div");
                    form.AddAttribute(159, "class", "row mt-3");
                    if (!_isEditing)
                    {
                        form.OpenComponent<DropDownListFieldLongNN<Warehouses>>(160);
                        form.AddComponentParameter(161, "entityType", PageData.GetType());
                        form.AddComponentParameter(162, "Disabled", permMethods.Permission.EditStock);
                        form.AddComponentParameter(163, "canEdit", aistatus);
                        form.AddComponentParameter(164, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(165, "renameFields", renameFields);
                        form.AddComponentParameter(166, "editCalled", (Action<string>)editWH);
                        form.AddComponentParameter(167, "nameOfString", "WarehouseID");
                        // VChangeTo rebuilds the destination-bin list and may pre-select a bin
                        // already holding the item.
                        form.AddComponentParameter(168, "ValueChanged", EventCallback.Factory.Create<long>(this, VChangeTo));
                        form.AddComponentParameter(169, "DataSource", _warehouses);
                        form.AddComponentParameter(170, "itemText", "WarehouseName");
                        form.AddComponentParameter(171, "itemValue", "WarehouseID");
                        form.AddComponentParameter(172, "focussedPassMS", (Action<bool>)setFocusedStockWH);
                        form.AddComponentParameter(173, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
                        form.AddComponentParameter(174, "defaultNameOfString", "To Warehouse");
                        form.AddComponentParameter(175, "CustomDropDownValue", warehouseIDTo);
                        form.AddComponentParameter(176, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => warehouseIDTo = value));
                        form.AddComponentReferenceCapture(177, value => warehousesDDTo = (DropDownListFieldLongNN<Warehouses>)value);
                        form.CloseComponent();
                    }
                    else if (permMethods.isAdmin())
                    {
                        form.OpenElement(178, "div");
                        form.AddAttribute(179, "class", "col-md");
                        form.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(180);
                        form.AddComponentParameter(181, "updatedField", (Action<bool>)fieldUpdated);
                        form.AddComponentParameter(182, "entityType", PageData.GetType());
                        form.AddComponentParameter(183, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(184, "renameFields", renameFields);
                        form.AddComponentParameter(185, "defaultValue", "Warehouse");
                        form.AddComponentParameter(186, "nameOfString", "WarehouseID");
                        form.CloseComponent();
                        form.CloseElement();
                    }
                    form.CloseElement();

                    form.OpenElement(187, "div");
                    form.AddAttribute(188, "class", "row mt-3");
                    if (!_isEditing)
                    {
                        form.OpenComponent<DropDownListFieldLongNN<WarehouseBins>>(189);
                        form.AddComponentParameter(190, "entityType", PageData.GetType());
                        form.AddComponentParameter(191, "Disabled", permMethods.Permission.EditStock);
                        form.AddComponentParameter(192, "canEdit", aistatus);
                        form.AddComponentParameter(193, "regionalVocab", regionalVocab);
                        form.AddComponentParameter(194, "renameFields", renameFields);
                        form.AddComponentParameter(195, "DataSource", _warehousesBinsToDisplayTo);
                        form.AddComponentParameter(196, "itemText", "BinName");
                        form.AddComponentParameter(197, "ValueChanged", EventCallback.Factory.Create<long>(this, BinVChangeTo));
                        form.AddComponentParameter(198, "itemValue", "BinID");
                        form.AddComponentParameter(199, "focussedPassMS", (Action<bool>)setFocusedStockWHB);
                        form.AddComponentParameter(200, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
                        form.AddComponentParameter(201, "editCalled", (Action<string>)editBin);
                        form.AddComponentParameter(202, "defaultNameOfString", "Transfer To");
                        form.AddComponentParameter(203, "CustomDropDownValue", toBinID);
                        form.AddComponentParameter(204, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => toBinID = value));
                        form.AddComponentReferenceCapture(205, value => warehousesToDD = (DropDownListFieldLongNN<WarehouseBins>)value);
                        form.CloseComponent();
                    }
                    form.CloseElement();
                }
            }

            // Quantity and cost render only when an item is set and its StockType is neither 3 nor
            // 4; they also disappear while editing.
            if (curS != null && curS.StockType != 4 && curS.StockType != 3)
            {
                form.OpenElement(206, "div");
                form.AddAttribute(207, "class", "row mt-3");
                if (!_isEditing)
                {
                    form.OpenComponent<NumericFieldDecimal>(208);
                    form.AddComponentParameter(209, "entityType", PageData.GetType());
                    form.AddComponentParameter(210, "Disabled", permMethods.Permission.EditStock);
                    form.AddComponentParameter(211, "regionalVocab", regionalVocab);
                    // DDMax caps the typed quantity, for example at 12.5 when the chosen source
                    // bin holds 12.5 during a bin-to-bin move.
                    form.AddComponentParameter(212, "DDMax", DDMax);
                    form.AddComponentParameter(213, "renameFields", renameFields);
                    form.AddComponentParameter(214, "defaultNameOfString", "Quantity");
                    form.AddComponentParameter(215, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
                    form.AddComponentParameter(216, "CustomNumericValue", quantity);
                    form.AddComponentParameter(217, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => quantity = value));
                    form.CloseComponent();
                }
                form.CloseElement();
            }

            if (curS != null && curS.StockType != 4 && curS.StockType != 3)
            {
                form.OpenElement(218, "div");
                form.AddAttribute(219, "class", "row mt-3");
                if (!_isEditing)
                {
                    form.OpenComponent<NumericFieldCurrency>(220);
                    form.AddComponentParameter(221, "entityType", PageData.GetType());
                    form.AddComponentParameter(222, "Disabled", permMethods.Permission.EditStock);
                    form.AddComponentParameter(223, "regionalVocab", regionalVocab);
                    form.AddComponentParameter(224, "DDMax", DDMax);
                    form.AddComponentParameter(225, "renameFields", renameFields);
                    form.AddComponentParameter(226, "defaultNameOfString", "Cost");
                    form.AddComponentParameter(227, "blurredPassMS", (Action<EditContext, string>)setMessageStore);
                    form.AddComponentParameter(228, "CustomNumericValue", cost);
                    form.AddComponentParameter(229, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => cost = value));
                    form.CloseComponent();
                }
                form.CloseElement();
            }

            form.CloseElement();

            // The summary and Save button exist only outside editing mode; the button submits the
            // EditForm, which decides between the valid and invalid handlers.
            if (!_isEditing)
            {
                form.OpenComponent<ValidationSummary>(230);
                form.CloseComponent();
                form.AddMarkupContent(231, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }

            form.CloseElement();
        }));
        transferTab.AddComponentReferenceCapture(232, value => mainForm = (EditForm)value);
        transferTab.CloseComponent();
    }

    /// <summary>
    /// Shows a loader until the first history load completes, then a paged grid of 10 rows per page
    /// with sorting. Column templates read names from each row's nested bins and warehouses, and
    /// the primary key column is kept hidden.
    /// </summary>
    private void BuildHistoryTab(RenderTreeBuilder historyTab)
    {
        historyTab.OpenElement(240, "div");
        historyTab.AddAttribute(241, "class", "container-fluid mt-3");
        if (TransGridData == null)
        {
            historyTab.OpenComponent<CubeLoader>(242);
            historyTab.CloseComponent();
        }
        else
        {
            historyTab.OpenComponent<SfGrid<Stock_Transactions>>(243);
            historyTab.AddComponentParameter(244, "ID", "TransferHistoryDG");
            historyTab.AddComponentParameter(245, "AllowResizing", false);
            historyTab.AddComponentParameter(246, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
            historyTab.AddComponentParameter(247, "DataSource", TransGridData);
            historyTab.AddComponentParameter(248, "Height", "400px");
            historyTab.AddComponentParameter(249, "AllowPaging", true);
            historyTab.AddComponentParameter(250, "AllowFiltering", false);
            historyTab.AddComponentParameter(251, "AllowSorting", true);
            historyTab.AddComponentParameter(252, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<GridEvents<Stock_Transactions>>(253);
                grid.CloseComponent();

                grid.OpenComponent<GridPageSettings>(255);
                grid.AddComponentParameter(256, "PageSize", 10);
                grid.CloseComponent();

                grid.OpenComponent<GridFilterSettings>(258);
                grid.AddComponentParameter(259, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                grid.CloseComponent();

                grid.OpenComponent<GridSelectionSettings>(261);
                grid.AddComponentParameter(262, "CheckboxOnly", true);
                grid.AddComponentParameter(263, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                grid.AddComponentParameter(264, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                grid.CloseComponent();

                grid.OpenComponent<GridColumns>(266);
                grid.AddComponentParameter(267, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(268);
                    columns.AddComponentParameter(269, "Field", "StockTransactionID");
                    columns.AddComponentParameter(270, "HeaderText", "WarehouseID");
                    columns.AddComponentParameter(271, "IsPrimaryKey", true);
                    columns.AddComponentParameter(272, "Visible", false);
                    columns.AddComponentParameter(273, "AllowEditing", false);
                    columns.AddComponentParameter(274, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                    columns.AddComponentParameter(275, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(277);
                    columns.AddComponentParameter(278, "Field", "MovementQuantity");
                    columns.AddComponentParameter(279, "HeaderText", "Quantity");
                    columns.AddComponentParameter(280, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                    columns.AddComponentParameter(281, "Format", "N2");
                    columns.AddComponentParameter(282, "AllowEditing", false);
                    columns.AddComponentParameter(283, "Width", "90");
                    columns.AddComponentParameter(284, "Visible", true);
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(286);
                    columns.AddComponentParameter(287, "Field", "Cost");
                    columns.AddComponentParameter(288, "HeaderText", "Cost");
                    columns.AddComponentParameter(289, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                    columns.AddComponentParameter(290, "Format", "C2");
                    columns.AddComponentParameter(291, "AllowEditing", false);
                    columns.AddComponentParameter(292, "Width", "90");
                    columns.AddComponentParameter(293, "Visible", true);
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(295);
                    columns.AddComponentParameter(296, "Field", "TransactionTypeID");
                    columns.AddComponentParameter(297, "HeaderText", "Action");
                    columns.AddComponentParameter(298, "AllowEditing", false);
                    columns.AddComponentParameter(299, "Width", "160");
                    columns.AddComponentParameter(300, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columns.AddComponentParameter(301, "Visible", true);
                    columns.AddComponentParameter(302, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        // Each row arrives as object and is cast back to the transaction type to
                        // reach its nested names.
                        var transaction = context as Stock_Transactions;
                        cell.OpenElement(303, "div");
                        if (transaction.TransactionTypeName != null)
                        {
                            cell.AddContent(304, transaction.TransactionTypeName);
                        }
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(306);
                    columns.AddComponentParameter(307, "Field", "FromBinID");
                    columns.AddComponentParameter(308, "HeaderText", "From Warehouse");
                    columns.AddComponentParameter(309, "AllowEditing", false);
                    columns.AddComponentParameter(310, "Width", "120");
                    columns.AddComponentParameter(311, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columns.AddComponentParameter(312, "Visible", true);
                    columns.AddComponentParameter(313, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var transaction = context as Stock_Transactions;
                        cell.OpenElement(314, "div");
                        // The cell stays empty when the movement has no source bin or that bin
                        // carries no warehouse.
                        if (transaction.FromBin != null && transaction.FromBin.Warehouse != null)
                        {
                            cell.AddContent(315, transaction.FromBin.Warehouse.WarehouseName);
                        }
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(317);
                    columns.AddComponentParameter(318, "Field", "FromBinID");
                    columns.AddComponentParameter(319, "HeaderText", "From Bin");
                    columns.AddComponentParameter(320, "AllowEditing", false);
                    columns.AddComponentParameter(321, "Width", "120");
                    columns.AddComponentParameter(322, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columns.AddComponentParameter(323, "Visible", true);
                    columns.AddComponentParameter(324, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var transaction = context as Stock_Transactions;
                        cell.OpenElement(325, "div");
                        // Shows the source bin's name, or nothing when the movement has none.
                        if (transaction.FromBin != null)
                        {
                            cell.AddContent(326, transaction.FromBin.BinName);
                        }
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(328);
                    columns.AddComponentParameter(329, "Field", "ToBinID");
                    columns.AddComponentParameter(330, "HeaderText", "To Warehouse");
                    columns.AddComponentParameter(331, "AllowEditing", false);
                    columns.AddComponentParameter(332, "Width", "120");
                    columns.AddComponentParameter(333, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columns.AddComponentParameter(334, "Visible", true);
                    columns.AddComponentParameter(335, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var transaction = context as Stock_Transactions;
                        cell.OpenElement(336, "div");
                        // The cell stays empty when the movement has no destination bin or that
                        // bin carries no warehouse.
                        if (transaction.ToBin != null && transaction.ToBin.Warehouse != null)
                        {
                            cell.AddContent(337, transaction.ToBin.Warehouse.WarehouseName);
                        }
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(339);
                    columns.AddComponentParameter(340, "Field", "ToBinID");
                    columns.AddComponentParameter(341, "HeaderText", "To Bin");
                    columns.AddComponentParameter(342, "AllowEditing", false);
                    columns.AddComponentParameter(343, "Width", "120");
                    columns.AddComponentParameter(344, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                    columns.AddComponentParameter(345, "Visible", true);
                    columns.AddComponentParameter(346, "Template", (RenderFragment<object>)(context => cell =>
                    {
                        var transaction = context as Stock_Transactions;
                        cell.OpenElement(347, "div");
                        // Shows the destination bin's name, or nothing when the movement has none.
                        if (transaction.ToBin != null)
                        {
                            cell.AddContent(348, transaction.ToBin.BinName);
                        }
                        cell.CloseElement();
                    }));
                    columns.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            historyTab.AddComponentReferenceCapture(349, value => invDataGrid = (SfGrid<Stock_Transactions>)value);
            historyTab.CloseComponent();
        }
        historyTab.CloseElement();
    }
}
