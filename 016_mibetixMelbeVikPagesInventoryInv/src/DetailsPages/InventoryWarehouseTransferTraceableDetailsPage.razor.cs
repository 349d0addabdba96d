/*
 * Runs a modal dialog that moves traceable units of one stock item to another warehouse bin and
 * lists that item's past transfers. openDialog is the entry point: it loads transactions, all bins
 * and the active warehouses for the given Stock, may preselect the first warehouse and bin,
 * fetches the traceable units and only then shows the dialog. On Save, HandleValidSubmit passes
 * the ticked grid rows to Validate, which posts one request per unit and reports the result in the
 * alert dialog. The dropdown handlers keep warehouseIDTo, toBinID and the bin lists in step. The
 * two edit dialogs are added to the tree on demand and reload those lists when they close.
 */
using Syncfusion.Blazor;
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Linq;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.Administration;
using Syncfusion.Blazor.Navigations;
using Blazored.LocalStorage;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Grids;
using Console = System.Console;
using mibetix.shared.ModelsAuthCore;
using System.Threading;
using System.Net.Http;
using System.IO;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    /// <summary>
    /// The attribute also makes the component reachable as a page at this path. Its content still
    /// stays hidden until openDialog shows the dialog.
    /// </summary>
    [Route("/Objects/InventoryPages/InventoryWarehouseTransferTraceableDetailsPage")]
    public class InventoryWarehouseTransferTraceableDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render. Dispose, DisposeAsync and DisposeOld all release it through
        /// a null-conditional call, so a page that never rendered disposes without error.
        /// </summary>
        private DotNetObjectReference<InventoryWarehouseTransferTraceableDetailsPage> ObjectReference = null;

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Both lists pass unchanged to the dropdowns, the numeric field and the rename control.
        /// This component does not read them itself.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Copied into isVisEx on the first render only, so a later change to this parameter does
        /// not reach isVisEx.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        /// <summary>
        /// The cascaded flag sets the form's layout. In edit mode the To Warehouse dropdown gives
        /// way to the rename control for admins, and the bin, cost and Save controls are left out.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        bool _isEditing { get; set; }
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// exvisCheckChanged invokes this directly with the checkbox value and PanelGUID, so it has
        /// to be set whenever that handler can run.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public string PanelGUID { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        bool _isEnterprise { get; set; }
        bool _isHierarchy { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Both stay null until their first fetch, and the render shows a CubeLoader in place of
        /// each grid while they are null. Every later fetch swaps in a new collection rather than
        /// changing the old one.
        /// </summary>
        public ObservableCollection<Stock_Transactions> TransGridData { get; set; }
        public ObservableCollection<Warehouse_Bin_TraceableItems> TraceGridData { get; set; }


        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Starts false and is overwritten from /GetAIStatus on the first render. openDialog reads
        /// the current value, so a call made before that fetch completes sees the earlier value.
        /// The dropdowns also receive it as canEdit.
        /// </summary>
        private static bool aistatus = false;
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// The AlertDialog is always in the tree, so this reference is captured after the first
        /// render. Every validation failure and the completion message go through it.
        /// </summary>
        AlertDialog AlertDialogs;
        [Parameter]
        public Action<bool> dialogClosed { get; set;}
        /// <summary>
        /// Both dialogs stay out of the tree until renderWH or renderBin is set, so these
        /// references are null until a later render captures them.
        /// </summary>
        private WarehousesDDDialog<Warehouses> wareHousesDDDialog = default!;
        private WarehousesBinsDDDialog<WarehouseBins> wareHousesBinsDDDialog = default!;
        public bool firstNameField { get; set; } = false;
        public ObservableCollection<NominalCodes> _nominalCodes { get; set; }

        private DropDownListFieldLongNN<WarehouseBins> warehousesFromDD;
        /// <summary>
        /// Captured from the Transfer To bin dropdown. warehousesBinsDDDialogClosed pushes the
        /// rebuilt destination list through it.
        /// </summary>
        private DropDownListFieldLongNN<WarehouseBins> warehousesToDD;
        private DropDownListFieldLongNN<Warehouses> warehousesDD;
        /// <summary>
        /// Captured from the To Warehouse dropdown. warehousesDDDialogClosed pushes the reloaded
        /// warehouses through it.
        /// </summary>
        private DropDownListFieldLongNN<Warehouses> warehousesDDTo;

        /// <summary>
        /// Bound two ways to the numeric field labelled Cost. Every unit sent by Validate carries
        /// this one value.
        /// </summary>
        public decimal? cost;

        public decimal? quantity;

        bool isNew = false;
        /// <summary>
        /// Null until setDataSources assigns the Stock given to openDialog. The form uses it as its
        /// model and as entityType for the field controls, and the fetches read its StockID and
        /// StockType.
        /// </summary>
        public Stock PageData { get; set; } = null!;
        /// <summary>
        /// Validate sends this instance with each unit, and ValidateSelection passes it to
        /// StockTransferSelected.
        /// </summary>
        Stock curS = null;

        public ObservableCollection<Warehouses> _warehouses { get; set; }

        /// <summary>
        /// The source and destination bin lists for the chosen warehouses. setWarehousesBinsFrom
        /// and setWarehousesBinsTo rebuild them from fresh server objects and append the held
        /// quantity to each BinName.
        /// </summary>
        public ObservableCollection<WarehouseBins> _warehousesBinsToDisplayFrom { get; set; }
        public ObservableCollection<WarehouseBins> _warehousesBinsToDisplayTo { get; set; }


        private SfDialog DialogObjP;
        /// <summary>
        /// Every bin from /GetAllBins. editBin hands this full list to the bin edit dialog.
        /// </summary>
        public ObservableCollection<WarehouseBins> _warehousesBins { get; set; }

        public bool isVisEx { get; set; }

        private string ToastContent { get; set; }

        private string ToastContentE { get; set; }

        public bool Checked { get; set; } = false;

        string target { get; set; } = null;

        public Stock pageDataEntity;
        public ValidationMessage<Stock> valMessage;
        private SfToast ToastObjE;
        public List<DropDownMenuItem> ActionItems;
        private SfSpinner SpinnerObj;
        public string defVal;
        public string nameOfString;
        /// <summary>
        /// Upper limit passed to the numeric field. A decimal defaults to 0, so the limit is 0
        /// until BinVChangeFrom or TypeChange sets it; both use 10000000 as the ceiling.
        /// </summary>
        public decimal DDMax;
        protected ObservableCollection<StockActions> StockActionsList;
        /// <summary>
        /// An id of 0 means nothing is chosen. openDialog may preset all four ids from the first
        /// warehouse and bin returned, and Validate rejects a destination warehouse or bin that is
        /// still 0.
        /// </summary>
        private long warehouseIDFrom;
        private long warehouseIDTo;
        private long fromBinID;
        private long toBinID;
        /// <summary>
        /// The transfer mode. When it is 2, the source bin list comes from the quantity-aware
        /// endpoint, BinVChangeFrom caps the quantity at the bin's stock, and StockTransferSelected
        /// checks the source bin before posting.
        /// </summary>
        private int? stockAction;
        /// <summary>
        /// Captured from the traceable grid. HandleValidSubmit reads the ticked rows from it.
        /// </summary>
        private SfGrid<Warehouse_Bin_TraceableItems> traceGrid;
        private SfGrid<Stock_Transactions> transGrid;
        public bool isLookingUp;
        private int?[] selectVals;

        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public long selContact { get; set; }


        /// <summary>
        /// Given to the rename control as updatedField. It always forwards true to the host,
        /// whatever arg holds, and fieldUpdatedCasc must be set because it is invoked directly.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }
        /// <summary>
        /// The dictionary is spread onto the fieldset with AddMultipleAttributes. An empty
        /// dictionary adds nothing, so a user with EditStock gets an enabled fieldset.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> _attributes = new Dictionary<string, object>();
            // Without the EditStock permission, the whole fieldset is rendered disabled.
            if (!permMethods.Permission.EditStock)
            {
                _attributes.Add("disabled", true);
            }
            return _attributes;
        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        private string textVal { get; set; }

        public void setMessageStore(EditContext args, string fieldN)
        {
        }
        /// <summary>
        /// Wired to the dialog's Closed event, so the host hears of every close, whether from the
        /// close icon or from HideAsync after a successful transfer. dialogClosed is invoked
        /// directly, so it must be set.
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

        public async void editWH(string args)
        {
            // The warehouse dialog is only rendered once this flag is set. The delay gives the
            // render time to capture wareHousesDDDialog before openDialog is called on it.
            renderWH = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);

            // The current warehouse list is handed over. When that dialog closes,
            // warehousesDDDialogClosed reloads and filters the list again.
            wareHousesDDDialog.openDialog(_warehouses);
            StateHasChanged();
        }

        /// <summary>
        /// The chosen id reaches toBinID through the dropdown's CustomDropDownValueChanged
        /// callback, so this handler only re-renders.
        /// </summary>
        public async void BinVChangeTo(long args)
        {
            StateHasChanged();

        }

        /// <summary>
        /// Recalculates only the quantity limit. The chosen source bin id is not stored by this
        /// method.
        /// </summary>
        public async void BinVChangeFrom(long args)
        {
            if (stockAction == 2 && args > 0)
            {
                if (_warehousesBinsToDisplayFrom.Count > 0)
                {
                    if (_warehousesBinsToDisplayFrom.FirstOrDefault(x => x.BinID == args).tempQuan != null)
                    {
                        // In mode 2 the quantity cap becomes the stock already held in the chosen
                        // source bin. For example, a bin with tempQuan 7.5 sets DDMax to 7.5. The
                        // cap is left unchanged when the bin has no tempQuan.
                        DDMax = Convert.ToDecimal(_warehousesBinsToDisplayFrom.FirstOrDefault(x => x.BinID == args).tempQuan.Value);
                    }
                }
            }
            else
            {
                // Any other mode, or a bin id of 0 or less, lifts the cap to a fixed ceiling of
                // 10000000.
                DDMax = 10000000;
            }

            StateHasChanged();
        }

        public async void VChangeFrom(long args)
        {
            // Stored so that editBin and warehousesBinsDDDialogClosed later work with the same
            // source warehouse.
            warehouseIDFrom = args;

            await setWarehousesBinsFrom(args);
            StateHasChanged();
        }
        public async void TypeChange(int? args)
        {
            // Modes 0 and 1 reset the cap to the ceiling. Other modes keep whatever cap is already
            // set until a source bin is picked.
            if (args == 0 || args == 1)
            {
                DDMax = 10000000;
            }
            StateHasChanged();
        }

        public async void VChangeTo(long args)
        {
            warehouseIDTo = args;
            // A short wait lets the dropdown's own value binding settle before the bins for the
            // new warehouse are fetched.
            await Task.Delay(100);
            // setWarehousesBinsTo can also move toBinID to a bin of the new warehouse that already
            // holds this stock. The bin dropdown's preselection therefore follows the warehouse
            // choice.
            await setWarehousesBinsTo(args);

            StateHasChanged();
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void openDialog(Stock cur)
        {

            // The argument is kept in curS and, through setDataForPage, also becomes PageData, so
            // both fields refer to the same Stock.
            curS = cur;
            await setDataForPage(curS);
            // aistatus is static, so its value is shared by every instance of this page. When it
            // is false, action 2 is removed from the list and both source and destination start on
            // the first warehouse and the first bin returned.
            if (!aistatus)
            {
                StockActionsList.Remove(StockActionsList.FirstOrDefault(x => x.ID == 2));
                // ReferenceHandler.Preserve reads $id/$ref metadata, so an object referenced more
                // than once, or in a cycle, comes back as a single shared instance. Every request
                // in this class builds the same options.
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await httpService.setToken();
                var result2 = await _httpClient.GetFromJsonAsync<List<Warehouses>>("/GetWarehousesAsync", options);
                // FirstOrDefault returns null on an empty list, so reading WarehouseID assumes at
                // least one warehouse came back; the same holds for BinID below.
                warehouseIDFrom = result2.FirstOrDefault().WarehouseID;
                warehouseIDTo = result2.FirstOrDefault().WarehouseID;


                await httpService.setToken();
                // Both ends start on the first bin of the full /GetAllBins list, so source and
                // destination get the same bin id.
                var result3 = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetAllBins", options);
                fromBinID = result3.FirstOrDefault().BinID;
                toBinID = result3.FirstOrDefault().BinID;
            }
            // This runs after setDataForPage because it reads PageData.StockID, which
            // setDataSources assigns.
            await setTraceable();
            // The dialog is shown only after every request above has finished, so it opens with
            // its lists and the traceable grid already loaded. An exception from any request
            // leaves it hidden.
            await DialogObjP.ShowAsync();
        }

        /// <summary>
        /// The fromBinID and toBinID parameters hide the fields of the same name, so this method
        /// uses the values passed in. It returns false after showing an alert when the mode 2 check
        /// fails, and otherwise returns the server's reply.
        /// </summary>
        async Task<bool> StockTransferSelected(Stock selectedItem, int? transferMode, long fromBinID, long toBinID, decimal? qnty)
        {

            // qnty must not be null. ValidateSelection checks that the quantity is above zero
            // before calling this.
            decimal quantity = qnty.Value;

            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            await httpService.setToken();
            // Both bins are fetched by id, and the full objects, not just the ids, go into the
            // payload. The mode 2 check reads the source bin's item lines.
            var result2 = await _httpClient.GetFromJsonAsync<WarehouseBins>("/GetBinsByID?binID=" + fromBinID, options);


            await httpService.setToken();
            var result3 = await _httpClient.GetFromJsonAsync<WarehouseBins>("/GetBinsByID?binID=" + toBinID, options);

            // Only mode 2 checks stock in the source bin. It fails when the bin has no line for
            // this stock or holds less than the amount requested.
            if (transferMode == 2)
            {
                // The line must match both BinID and StockID. For example, with a line of 4 for
                // this stock and 5 requested, the null test passes and the quantity test fails
                // with the "less than" alert.
                var result = result2.Warehouse_BinItems.FirstOrDefault(x => x.BinID == fromBinID && x.StockID == selectedItem.StockID);
                if (result == null)
                {
                    AlertDialogs.openDialog("Unable to Create Movement", "Cannot Move from the selected bin as there is no quantity in that bin");
                    return false;
                }
                if (result.Quantity < quantity)
                {
                    AlertDialogs.openDialog("Unable to Create Movement", "Cannot Move from the selected bin as the quantity in the bin is less than the quantity to be moved");
                    return false;
                }
            }
            // The payload carries the mode, the Stock, both bins and the checked quantity. A null
            // mode skips the bin check above and is sent as it is.
            var pstd = new processStocktransferData
            {
                transferMode = transferMode,
                stk = selectedItem,
                whbinsTo = result3,
                whbinsFrom = result2,
                quantity = quantity
            };

            await httpService.setToken();
            var dataBack = await _httpClient.PutAsJsonAsync<processStocktransferData>("/ProcessTransfer", pstd, options);
            // The server reply is read as a bool and returned unchanged.
            return await dataBack.Content.ReadFromJsonAsync<Boolean>(options);
        }

        private async Task<bool> ValidateSelection()
        {

            // Messages collect in one string, each ending in a line break, so a single alert shows
            // every problem found.
            string errorMessage = "";
            // A null quantity and a quantity of zero or less are both rejected before any request
            // is made.
            if (!quantity.HasValue || quantity <= 0)
                errorMessage += "Enter a Quantity greater than zero\r\n";

            if (string.IsNullOrEmpty(errorMessage))
            {
                // A false result here comes either from the mode 2 bin check, which has already
                // shown its own alert, or from the server's reply. In both cases the dialog stays
                // open.
                if (await StockTransferSelected(curS, stockAction, fromBinID, toBinID, quantity))
                {
                    // The parent is notified and the dialog is hidden only when the server reports
                    // success.
                    additionalDetailsCreated.Invoke(true);

                    await DialogObjP.HideAsync();
                     return true;
                }
                else
                    return false;
            }
            else
            {
                AlertDialogs.openDialog("Inventory Transfer", errorMessage);
                return false;
            }
        }
        public async void editBin(string args)
        {
            // Same pattern as editWH: render first, wait, then use the captured reference.
            renderBin = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            // warehouseIDFrom goes along with the bin list, so the bin dialog opens on the current
            // source warehouse.
            wareHousesBinsDDDialog.openDialog(_warehousesBins, warehouseIDFrom);
            StateHasChanged();
        }

        async Task<bool> Validate(List<Warehouse_Bin_TraceableItems> selectedConts)
        {
            // The checks run in order and stop at the first failure, so the user sees one alert at
            // a time: nothing ticked, then no warehouse, then no bin.
            if (!selectedConts.Any())
            {
                AlertDialogs.openDialog("Nothing Selected", "Please select items to transfer");
                return false;
            }
            // A value of 0 means no selection, for both the warehouse and the bin.
            if (warehouseIDTo == 0)
            {
                AlertDialogs.openDialog("No Warehouse Selected", "Please select Warehouse");
                return false; ;
            }
            if (toBinID == 0)
            {
                AlertDialogs.openDialog("No Bin Selected", "Please select Bin");
                return false;
            }
            // Each selected item is sent as its own request, and both lookups are repeated for
            // every item. The loop stops at the first reply of 0 or less, and the items already
            // sent are not rolled back.
            int moveCompleted = 0;
            foreach (var item in selectedConts)
            {
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await httpService.setToken();
                // The destination ids are read from the fields on each pass, so every unit goes to
                // the same warehouse and bin. Only whbintrace changes from one request to the
                // next.
                var result2 = await _httpClient.GetFromJsonAsync<Warehouses>("/GetWarehousesByID?id=" + warehouseIDTo, options);


                await httpService.setToken();
                var result3 = await _httpClient.GetFromJsonAsync<WarehouseBins>("/GetBinsByID?binID=" + toBinID, options);
                var ptranstra = new processTransTrace
                {
                    cur = curS,
                    towh = result2,
                    towhBins = result3,
                    whbintrace = item,
                    cost = cost.GetValueOrDefault()
                };
                await httpService.setToken();
                var dataBack = await _httpClient.PutAsJsonAsync<processTransTrace>("/ProcessTransferTraceable", ptranstra, options);
                // moveCompleted holds the reply for the most recent item only, and that value is
                // what the completion message shows.
                moveCompleted = await dataBack.Content.ReadFromJsonAsync<int>(options);
                if (moveCompleted <= 0) 
                {
                    return false; 
                }
            }
            // Quantity2 is flagged as changed only after every request has succeeded.
            selectedConts.ForEach(ti =>
            {
                ti.WhBinItem.UpdateProperty("Quantity2");
            });
            // For example, with three units ticked and a last reply of 1, the alert reads
            // "Transfered - 1 item(s)".
            AlertDialogs.openDialog("Completed Transfers", string.Format("Transfered - {0} item(s)", moveCompleted));
            return true;
        }

        /// <summary>
        /// Runs only when the EditForm accepts the submit from Save. Because it is async void, the
        /// form does not wait for the transfer to finish.
        /// </summary>
        private async void HandleValidSubmit()
        {
            // The spinner covers the tab for the whole run of per-unit requests.
            await SpinnerObj.ShowAsync();

            // The selection is read from the grid itself, so only ticked rows are sent.
            var selectedConts = await traceGrid.GetSelectedRecordsAsync();
            // The result is not used. The spinner is hidden and the traceable grid is reloaded
            // whether the transfer succeeded or not.
            await Validate(selectedConts);
            await SpinnerObj.HideAsync();
            // Refetching the traceable units lets the grid show each unit's current warehouse and
            // bin after the moves.
            await setTraceable();
            StateHasChanged();
            Console.WriteLine("OnValidSubmit");
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        public bool renderWH = false;
        public bool renderBin = false;
        /// <summary>
        /// Any Enter press inside the form sets avoidSaveOnEnter, and other keys leave the flag as
        /// it is.
        /// </summary>
        public void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        protected override async Task OnInitializedAsync()
        {
        }

        protected override async Task OnParametersSetAsync()
        {
            // The cascading value is copied so the render code reads one local flag.
            _isEditing = isEditing;
        }

        private async Task loadActionList()
        {
            StateHasChanged();
        }

        /// <summary>
        /// Reloads the warehouses after the edit dialog closes and pushes the new list into the
        /// dropdown.
        /// </summary>
        public async void warehousesDDDialogClosed(bool args)
        {
            await setWarehouses();
            await setTransactions();
            // The null-conditional call skips the push when the To Warehouse dropdown is not
            // rendered, as in edit mode.
            warehousesDDTo?.triggerBinding2(_warehouses);
            StateHasChanged();
        }
        /// <summary>
        /// The source and destination dropdowns may not have been rendered, so each is refreshed
        /// only if its reference exists.
        /// </summary>
        public async void warehousesBinsDDDialogClosed(bool args)
        {
            await setWarehousesBins();
            // Both per-warehouse lists are rebuilt for the current ids. The destination rebuild
            // can move toBinID to a bin that holds this stock.
            await setWarehousesBinsFrom(warehouseIDFrom);
            await setWarehousesBinsTo(warehouseIDTo);
            if (warehousesFromDD != null)
            {
                warehousesFromDD.triggerBinding2(_warehousesBinsToDisplayFrom);
            }
            if (warehousesToDD != null)
            {
                warehousesToDD.triggerBinding2(_warehousesBinsToDisplayTo);
            }
            StateHasChanged();
        }

        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
        }

        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                // Runs only on the first render. The status fetch happens here rather than in
                // initialisation.
                ObjectReference = DotNetObjectReference.Create(this);

                isVisEx = isVisExp;
                // Set here and never reset, so it marks that the first render has completed.
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd)
                {
                    ExpanderChangedd = false;
                }

                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                await httpService.setToken();
                    // The result goes into the static field, so every instance of this page sees
                    // the latest value.
                    var result = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", options);
                    aistatus = result;
                    // loadActionList re-renders, so the dropdowns receive the fetched aistatus as
                    // canEdit.
                    await loadActionList();
            }
        }

        public async void setFocused(bool args)
        {

        }

        public bool CanRenderDetails = false;
        private bool selDD = false;

        /// <summary>
        /// Always returns true once setDataSources has finished. openDialog awaits it before
        /// anything reads PageData.
        /// </summary>
        public async Task<bool> setDataForPage(Stock selectedInventory)
        {
            await setDataSources(selectedInventory);
            return true;
        }
        private bool avoidSaveOnEnter = false;

        /// <summary>
        /// Replaces _nominalCodes with a new collection holding every code returned.
        /// </summary>
        public async Task setNominals()
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            await httpService.setToken();
            var result = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options);
            _nominalCodes = new ObservableCollection<NominalCodes>(result);
        }

        public async Task setTransactions()
        {
            await httpService.setToken();
            // The search asks for transfer records whose ParentID is this stock, capped at 1000
            // results, with no date range and no search text.
            var pd = new searchStockTrans
            {
                ParentID = PageData.StockID,
                MaxResults = 1000,
                fromDate = null,
                toDate = null,
                SearchText = null,
            };
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var dataBack = await _httpClient.PostAsJsonAsync<searchStockTrans>("/SearchStockTransfers", pd, options);
            var tempJob = await dataBack.Content.ReadFromJsonAsync<List<Stock_Transactions>>(options);
            var temp = new ObservableCollection<Stock_Transactions>(tempJob);

            // TransGridData gets a new instance on every call, so anything still holding the old
            // collection keeps the old rows.
            TransGridData = new ObservableCollection<Stock_Transactions>(temp);
        }

        public async Task setTraceable()
        {
            await httpService.setToken();
            var pd = new traceForSelStockData
            {
                SearchText = "",
                stockId = PageData.StockID,
            };
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var dataBack = await _httpClient.PostAsJsonAsync<traceForSelStockData>("/GetTraceableItemsForSelectedStock", pd, options);
            var tempJob = await dataBack.Content.ReadFromJsonAsync<List<Warehouse_Bin_TraceableItems>>(options);

            // Assigning a non-null list here is what replaces the loader with the grid on the next
            // render.
            TraceGridData = new ObservableCollection<Warehouse_Bin_TraceableItems>(tempJob);
        }
        public async Task setWarehouses()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var rwa = new getRefreshWHAssData
            {
                newWarehouse = null
            };
            // The request body carries newWarehouse as null, and the reply is read as the full
            // warehouse list before filtering.
            var dataBack = await _httpClient.PostAsJsonAsync<getRefreshWHAssData>("/RefreshAssignedWarehouses", rwa, options);
            var result = await dataBack.Content.ReadFromJsonAsync<List<Warehouses>>(options);
            _warehouses = new ObservableCollection<Warehouses>(result);
            // This keeps warehouses whose InActive is false or null. Inactive ones never reach the
            // dropdown.
            _warehouses = new ObservableCollection<Warehouses>(_warehouses.Where(x => x.InActive == false || x.InActive == null).ToList());
        }
        /// <summary>
        /// this gets all the bins
        /// </summary>
        /// <returns></returns>
        public async Task setWarehousesBins()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var result = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetAllBins", options);
            _warehousesBins = new ObservableCollection<WarehouseBins>(result);
        }
        /// <summary>
        /// this sets the FROM bins to this warehouse only
        /// </summary>
        public async Task setWarehousesBinsFrom(long wareHouseID)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // Mode 2 asks the server for bins with quantities for this stock; other modes get the
            // plain bin list for the warehouse.
            if (stockAction == 2)
            {
                await httpService.setToken();

                var rsc = new whBinsWithQuan
                {
                    warehouseID = wareHouseID,
                    cur = PageData
                };
                var dataBack = await _httpClient.PostAsJsonAsync<whBinsWithQuan>("/GetBinsForWarehouseWithQuan", rsc, options);
                var tempJob = await dataBack.Content.ReadFromJsonAsync<List<WarehouseBins>>(options);
                _warehousesBinsToDisplayFrom = new ObservableCollection<WarehouseBins>(tempJob);
            }
            else
            {
                await httpService.setToken();
                var result = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetBinsForWarehouse?warehouseID=" + wareHouseID, options);
                _warehousesBinsToDisplayFrom = new ObservableCollection<WarehouseBins>(result);
            }

            // A null InActive counts as active, the same as false. The filter replaces the
            // collection with a new instance rather than changing it in place.
            _warehousesBinsToDisplayFrom = new ObservableCollection<WarehouseBins>(_warehousesBinsToDisplayFrom.Where(c => c.InActive == false || c.InActive == null).ToList());

            // Stock type 4 skips the per-bin totals and the name suffix.
            if (PageData.StockType != 4)
            {

                // Each call deserialises new bin objects, so the suffix is appended once per
                // object. Running this loop again over the same objects would append a second
                // suffix.
                foreach (var bin in _warehousesBinsToDisplayFrom)
                {
                    // tempQuan is the total of this stock across every bin line. For example,
                    // lines of 3 and 2.5 give 5.5, which is shown as "Bin A = (5.5)". The "0.##"
                    // format drops trailing zeros, so 4.00 shows as "4".
                    bin.tempQuan = bin.Warehouse_BinItems.Where(c => c.StockID == PageData.StockID).Sum(x => x.Quantity);
                    bin.BinName = bin.BinName + " = (" + bin.tempQuan.Value.ToString("0.##") + ")";
                }
            }
        }
        /// <summary>
        /// This sets the TO bins to the bins of the selected warehouse.
        /// </summary>
        /// <param name="wareHouseID"></param>
        public async Task<bool> setWarehousesBinsTo(long wareHouseID)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // Unlike the source list, the destination list is not filtered by InActive.
            var result = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetBinsForWarehouseInactive?warehouseID=" + wareHouseID, options);
            _warehousesBinsToDisplayTo = new ObservableCollection<WarehouseBins>(result);


            foreach (var bin in _warehousesBinsToDisplayTo)
            {
                // Unlike the source list, the totals and name suffix are added here for every
                // stock type, including 4. For example, a bin with lines of 2 and 1.25 for this
                // stock becomes "Bin B = (3.25)".
                bin.tempQuan = bin.Warehouse_BinItems.Where(c => c.StockID == PageData.StockID).Sum(x => x.Quantity);
                bin.BinName = bin.BinName + " = (" + bin.tempQuan.Value.ToString("0.##") + ")";
                // toBinID ends on the last bin in the list that already holds this stock. If no
                // bin holds it, the previous value is kept. The destination dropdown therefore
                // defaults to a bin where the item already sits.
                toBinID = bin.Warehouse_BinItems.Where(c => c.StockID == PageData.StockID).FirstOrDefault()?.BinID ?? toBinID;
            }

            return true;
        }

        public async Task<bool> setDataSources(Stock selectedContacts)
        {
            // PageData is assigned before transactions, bins and warehouses are loaded.
            PageData = selectedContacts;

            await setTransactions();
            // The three loads run in order: transactions, all bins, then warehouses. The
            // per-warehouse bin lists are not built here, so they stay unset until a warehouse is
            // chosen or a bin dialog closes.
            await setWarehousesBins();

            await setDropdownSources();

            StateHasChanged();

            return true;

        }

        public async Task<bool> setDropdownSources()
        {
            // Only the warehouses are loaded, and the method returns true once they are in
            // _warehouses.
            await setWarehouses();
            return true;
        }
        
        private async void DataBoundHandler()
        {
            StateHasChanged();

        }

        public void Select(Syncfusion.Blazor.Navigations.SelectingEventArgs args)
        {
            // A swipe gesture never changes the tab; only clicks do.
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
        }

        public async void Selected(Syncfusion.Blazor.Navigations.SelectEventArgs args)
        {
            if (args.IsSwiped)
            {
                args.Cancel = true;
            }
            // Every tab change reloads both grids from the server.
            await setTraceable();
            await setTransactions();
            StateHasChanged();

        }

        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            // The visibility flag flips on every change. The parent is told only when the checkbox
            // reports a definite value.
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }
            StateHasChanged();
        }

        public void DisposeOld()
        {
            // Releases only the object reference and leaves the collections as they are.
            ObjectReference?.Dispose();
        }

        public async ValueTask DisposeAsync()
        {
            // DisposeAsync and Dispose do the same clean-up, so whichever one the framework calls
            // leaves the same state.
            TransGridData = null;
            if (TraceGridData != null)
            {
                TraceGridData.Clear();
            }
            _nominalCodes?.Clear();
            _warehouses?.Clear();
            _warehousesBinsToDisplayFrom?.Clear();
            _warehousesBins?.Clear();
            _warehousesBinsToDisplayTo?.Clear();
            ActionItems?.Clear();
            ObjectReference?.Dispose();
        }

        public void Dispose()
        {
            TransGridData = null;
            if (TraceGridData != null)
            {
                TraceGridData.Clear();
            }
            _nominalCodes?.Clear();
            _warehouses?.Clear();
            _warehousesBinsToDisplayFrom?.Clear();
            _warehousesBins?.Clear();
            _warehousesBinsToDisplayTo?.Clear();
            ActionItems?.Clear();
            ObjectReference?.Dispose();
        }

        /// <summary>
        /// The tree is built by hand with a fixed sequence number at each call site. Blazor's diff
        /// uses these numbers to match nodes between renders, so the numbers inside the if branches
        /// must stay constant when this code is edited. The order is toast, the optional edit
        /// dialogs, the alert dialog, then the modal SfDialog with two tabs, followed by an inline
        /// style block.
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
            // The toast text is read from ToastContentE on each render.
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
            builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The edit dialogs are left out of the tree until first requested.
            if (renderWH)
            {
                // The dialogClosed handler reloads warehouses and transactions and pushes the new
                // list into the To Warehouse dropdown.
                builder.OpenComponent<WarehousesDDDialog<Warehouses>>(20);
                builder.AddAttribute(21, "dialogClosed", new Action<bool>(warehousesDDDialogClosed));
                builder.AddComponentReferenceCapture(22, value => wareHousesDDDialog = (WarehousesDDDialog<Warehouses>)value);
                builder.CloseComponent();
            }
            if (renderBin)
            {
                builder.OpenComponent<WarehousesBinsDDDialog<WarehouseBins>>(23);
                builder.AddAttribute(24, "dialogClosed", new Action<bool>(warehousesBinsDDDialogClosed));
                builder.AddComponentReferenceCapture(25, value => wareHousesBinsDDDialog = (WarehousesBinsDDDialog<WarehouseBins>)value);
                builder.CloseComponent();
            }

            // The alert dialog is always rendered, so AlertDialogs is set after the first render
            // and is available to every validation path.
            builder.OpenComponent<AlertDialog>(26);
            builder.AddAttribute(27, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(28, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "id", "targetInventoryWarehouseTransferTraceableDetailsPage");
            builder.OpenComponent<SfDialog>(32);
            // The dialog is 900px wide and full height, with dragging turned off.
            // DialogPositionData further down centres it on both axes.
            builder.AddAttribute(33, "ZIndex", 999d);
            builder.AddAttribute(34, "Width", "900px");
            builder.AddAttribute(35, "Height", "100%");
            // The dialog starts hidden and is shown by openDialog through ShowAsync.
            builder.AddAttribute(36, "Visible", false);
            builder.AddAttribute(37, "IsModal", true);
            builder.AddAttribute(38, "AllowDragging", false);
            builder.AddAttribute(39, "ShowCloseIcon", true);
            builder.AddAttribute(40, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(41);
                // Closed fires once the dialog has hidden, and diaClose passes it on to the host
                // as dialogClosed.
                dialogBuilder.AddAttribute(42, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(44);
                dialogBuilder.AddAttribute(45, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(46, "<div style=\"text-align: left;font-weight:350;\">Transfer Inventory Between Locations</div>");
                }));
                dialogBuilder.AddAttribute(47, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenComponent<SfTab>(48);
                    // With ContentLoad.Dynamic only the selected tab's content is built, so the
                    // history grid is created when its tab is opened.
                    contentBuilder.AddAttribute(49, "LoadOn", ContentLoad.Dynamic);
                    contentBuilder.AddAttribute(50, "OverflowMode", OverflowMode.Scrollable);
                    contentBuilder.AddAttribute(51, "ChildContent", (RenderFragment)(tabBuilder =>
                    {
                        // The spinner sits inside the tab, so HandleValidSubmit can cover the form
                        // while transfers run.
                        tabBuilder.OpenComponent<SfSpinner>(52);
                        tabBuilder.AddAttribute(53, "Size", "80");
                        tabBuilder.AddAttribute(54, "ZIndex", "3000");
                        tabBuilder.AddAttribute(55, "CssClass", "e-spin-overlay");
                        tabBuilder.AddAttribute(56, "ChildContent", (RenderFragment)(spinnerBuilder =>
                        {
                            spinnerBuilder.OpenComponent<SpinnerTemplates>(57);
                            spinnerBuilder.AddAttribute(58, "Template", (RenderFragment)(templateBuilder =>
                            {
                                templateBuilder.OpenComponent<CubeLoader>(59);
                                templateBuilder.CloseComponent();
                            }));
                            spinnerBuilder.CloseComponent();
                        }));
                        tabBuilder.AddComponentReferenceCapture(60, value => SpinnerObj = (SfSpinner)value);
                        tabBuilder.CloseComponent();

                        tabBuilder.OpenComponent<TabAnimationSettings>(62);
                        tabBuilder.AddAttribute(63, "ChildContent", (RenderFragment)(animationBuilder =>
                        {
                            animationBuilder.OpenComponent<TabAnimationPrevious>(64);
                            animationBuilder.AddAttribute(65, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                            animationBuilder.CloseComponent();
                            animationBuilder.OpenComponent<TabAnimationNext>(67);
                            animationBuilder.AddAttribute(68, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                            animationBuilder.CloseComponent();
                        }));
                        tabBuilder.CloseComponent();

                        tabBuilder.OpenComponent<TabEvents>(70);
                        // Selecting can cancel a swipe before the tab changes. Selected runs after
                        // every change and reloads both grids.
                        tabBuilder.AddAttribute(71, "Selecting", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectingEventArgs>(this, Select));
                        tabBuilder.AddAttribute(72, "Selected", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.SelectEventArgs>(this, Selected));
                        tabBuilder.CloseComponent();

                        tabBuilder.OpenComponent<TabItems>(74);
                        tabBuilder.AddAttribute(75, "ChildContent", (RenderFragment)(itemsBuilder =>
                        {
                            itemsBuilder.OpenComponent<TabItem>(76);
                            itemsBuilder.AddAttribute(77, "Visible", true);
                            itemsBuilder.AddAttribute(78, "ChildContent", (RenderFragment)(headerBuilder =>
                            {
                                headerBuilder.OpenComponent<TabHeader>(79);
                                headerBuilder.AddAttribute(80, "Text", "Make Transfer");
                                headerBuilder.CloseComponent();
                            }));
                            itemsBuilder.AddAttribute(81, "ContentTemplate", (RenderFragment)(transferBuilder =>
                            {
                                transferBuilder.OpenComponent<EditForm>(82);
                                // PageData is the form model. A valid submit runs
                                // HandleValidSubmit, and an invalid one runs HandleInValidSubmit.
                                transferBuilder.AddAttribute(83, "Model", PageData);
                                transferBuilder.AddAttribute(84, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                                transferBuilder.AddAttribute(85, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                                transferBuilder.AddAttribute(86, "onkeypress", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, keypressH));
                                transferBuilder.AddAttribute(87, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                                {
                                    formBuilder.OpenElement(88, "fieldset");
                                    // For a user without EditStock, the spread puts disabled on
                                    // the fieldset, which disables every input inside it,
                                    // including the Save button.
                                    formBuilder.AddMultipleAttributes(89, DisableFormFunction());
                                    formBuilder.OpenElement(90, "div");
                                    formBuilder.AddAttribute(91, "class", "container-fluid");
                                    formBuilder.OpenElement(92, "div");
                                    formBuilder.AddAttribute(93, "class", "container-fluid mt-3");
                                    // A loader is shown until the first traceable fetch sets the
                                    // data.
                                    if (TraceGridData == null)
                                    {
                                        formBuilder.OpenComponent<CubeLoader>(94);
                                        formBuilder.CloseComponent();
                                    }
                                    else
                                    {
                                        formBuilder.OpenComponent<SfGrid<Warehouse_Bin_TraceableItems>>(95);
                                        formBuilder.AddAttribute(96, "ID", "TraceableItemsDG");
                                        formBuilder.AddAttribute(97, "AllowPaging", false);
                                        formBuilder.AddAttribute(98, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                                        // The grid binds to TraceGridData, which setTraceable
                                        // replaces after each transfer and each tab change.
                                        formBuilder.AddAttribute(99, "DataSource", TraceGridData);
                                        formBuilder.AddAttribute(100, "Height", "400px");
                                        formBuilder.AddAttribute(101, "AllowSorting", true);
                                        formBuilder.AddAttribute(102, "AllowResizing", false);
                                        formBuilder.AddAttribute(103, "AllowSelection", true);
                                        formBuilder.AddAttribute(104, "ChildContent", (RenderFragment)(gridBuilder =>
                                        {
                                            gridBuilder.OpenComponent<GridEvents<Warehouse_Bin_TraceableItems>>(105);
                                            // DataBoundHandler re-renders this page each time the
                                            // grid finishes binding.
                                            gridBuilder.AddAttribute(106, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
                                            gridBuilder.CloseComponent();

                                            gridBuilder.OpenComponent<GridPageSettings>(108);
                                            gridBuilder.AddAttribute(109, "PageSize", 10);
                                            gridBuilder.CloseComponent();

                                            gridBuilder.OpenComponent<GridFilterSettings>(111);
                                            gridBuilder.AddAttribute(112, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                                            gridBuilder.CloseComponent();

                                            gridBuilder.OpenComponent<GridSelectionSettings>(114);
                                            // Rows are selected only through their checkbox. A row
                                            // click resets the selection.
                                            gridBuilder.AddAttribute(115, "CheckboxOnly", true);
                                            gridBuilder.AddAttribute(116, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                                            gridBuilder.AddAttribute(117, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                                            gridBuilder.CloseComponent();

                                            gridBuilder.OpenComponent<GridColumns>(119);
                                            gridBuilder.AddAttribute(120, "ChildContent", (RenderFragment)(columnsBuilder =>
                                            {
                                                columnsBuilder.OpenComponent<GridColumn>(121);
                                                columnsBuilder.AddAttribute(122, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                                                columnsBuilder.AddAttribute(123, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                                columnsBuilder.AddAttribute(124, "AutoFit", false);
                                                columnsBuilder.AddAttribute(125, "AllowResizing", false);
                                                columnsBuilder.AddAttribute(126, "MinWidth", "50");
                                                columnsBuilder.AddAttribute(127, "Width", "50");
                                                columnsBuilder.CloseComponent();

                                                columnsBuilder.OpenComponent<GridColumn>(129);
                                                columnsBuilder.AddAttribute(130, "Field", "WhBinTraceableItemId");
                                                columnsBuilder.AddAttribute(131, "HeaderText", "WhBinTraceableItemId");
                                                // This hidden column marks WhBinTraceableItemId as
                                                // the row key.
                                                columnsBuilder.AddAttribute(132, "IsPrimaryKey", true);
                                                columnsBuilder.AddAttribute(133, "Visible", false);
                                                columnsBuilder.AddAttribute(134, "AllowEditing", false);
                                                columnsBuilder.AddAttribute(135, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                                                columnsBuilder.AddAttribute(136, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                columnsBuilder.CloseComponent();

                                                columnsBuilder.OpenComponent<GridColumn>(138);
                                                columnsBuilder.AddAttribute(139, "Field", "Quantity");
                                                columnsBuilder.AddAttribute(140, "HeaderText", "Quantity");
                                                columnsBuilder.AddAttribute(141, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                                // N2 shows two decimals, so a quantity of 3 appears
                                                // as 3.00 and 2.456 as 2.46.
                                                columnsBuilder.AddAttribute(142, "Format", "N2");
                                                columnsBuilder.AddAttribute(143, "AllowEditing", false);
                                                columnsBuilder.AddAttribute(144, "Width", "100");
                                                columnsBuilder.AddAttribute(145, "Visible", true);
                                                columnsBuilder.CloseComponent();

                                                columnsBuilder.OpenComponent<GridColumn>(147);
                                                columnsBuilder.AddAttribute(148, "Field", "SerialNumber");
                                                columnsBuilder.AddAttribute(149, "HeaderText", "Serial");
                                                columnsBuilder.AddAttribute(150, "AllowEditing", false);
                                                columnsBuilder.AddAttribute(151, "Visible", true);
                                                columnsBuilder.CloseComponent();

                                                columnsBuilder.OpenComponent<GridColumn>(153);
                                                columnsBuilder.AddAttribute(154, "Field", "Barcode");
                                                columnsBuilder.AddAttribute(155, "HeaderText", "Barcode");
                                                columnsBuilder.AddAttribute(156, "AllowEditing", false);
                                                columnsBuilder.AddAttribute(157, "Visible", true);
                                                columnsBuilder.CloseComponent();

                                                columnsBuilder.OpenComponent<GridColumn>(159);
                                                // This column and the next both name WhBinItemId as
                                                // their field. Their templates show the warehouse
                                                // name and the bin name through the WhBinItem link
                                                // instead of the id.
                                                columnsBuilder.AddAttribute(160, "Field", "WhBinItemId");
                                                columnsBuilder.AddAttribute(161, "HeaderText", "Warehouse");
                                                columnsBuilder.AddAttribute(162, "AllowEditing", false);
                                                columnsBuilder.AddAttribute(163, "Width", "100");
                                                columnsBuilder.AddAttribute(164, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                columnsBuilder.AddAttribute(165, "Visible", true);
                                                columnsBuilder.AddAttribute(166, "Template", (RenderFragment<object>)(WHBI => cellBuilder =>
                                                {
                                                    var row = WHBI as Warehouse_Bin_TraceableItems;
                                                    cellBuilder.OpenElement(167, "div");
                                                    // Either link may be null, and the cell is then left
                                                    // empty.
                                                    if (row.WhBinItem != null && row.WhBinItem.Warehouse != null)
                                                    {
                                                        cellBuilder.AddContent(168, row.WhBinItem.Warehouse.WarehouseName);
                                                    }
                                                    cellBuilder.CloseElement();
                                                }));
                                                columnsBuilder.CloseComponent();

                                                columnsBuilder.OpenComponent<GridColumn>(170);
                                                columnsBuilder.AddAttribute(171, "Field", "WhBinItemId");
                                                columnsBuilder.AddAttribute(172, "HeaderText", "Bin");
                                                columnsBuilder.AddAttribute(173, "AllowEditing", false);
                                                columnsBuilder.AddAttribute(174, "Width", "100");
                                                columnsBuilder.AddAttribute(175, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                                columnsBuilder.AddAttribute(176, "Visible", true);
                                                columnsBuilder.AddAttribute(177, "Template", (RenderFragment<object>)(WHBI => cellBuilder =>
                                                {
                                                    var row = WHBI as Warehouse_Bin_TraceableItems;
                                                    cellBuilder.OpenElement(178, "div");
                                                    if (row.WhBinItem != null && row.WhBinItem.Bin != null)
                                                    {
                                                        cellBuilder.AddContent(179, row.WhBinItem.Bin.BinName);
                                                    }
                                                    cellBuilder.CloseElement();
                                                }));
                                                columnsBuilder.CloseComponent();
                                            }));
                                            gridBuilder.CloseComponent();
                                        }));
                                        formBuilder.AddComponentReferenceCapture(180, value => traceGrid = (SfGrid<Warehouse_Bin_TraceableItems>)value);
                                        formBuilder.CloseComponent();
                                    }
                                    formBuilder.CloseElement();

                                    formBuilder.OpenElement(182, "div");
                                    formBuilder.AddAttribute(183, "class", "row mt-3");
                                    // In edit mode an admin sees the field-rename control instead
                                    // of the dropdown. Anyone else sees nothing.
                                    if (!_isEditing)
                                    {
                                        formBuilder.OpenComponent<DropDownListFieldLongNN<Warehouses>>(184);
                                        formBuilder.AddAttribute(185, "entityType", PageData.GetType());
                                        formBuilder.AddAttribute(186, "Disabled", permMethods.Permission.EditStock);
                                        // canEdit receives aistatus, the value fetched on the
                                        // first render.
                                        formBuilder.AddAttribute(187, "canEdit", aistatus);
                                        formBuilder.AddAttribute(188, "regionalVocab", regionalVocab);
                                        formBuilder.AddAttribute(189, "renameFields", renameFields);
                                        formBuilder.AddAttribute(190, "editCalled", new Action<string>(editWH));
                                        formBuilder.AddAttribute(191, "nameOfString", "WarehouseID");
                                        // A choice fires two callbacks: CustomDropDownValueChanged
                                        // stores the id in warehouseIDTo, and ValueChanged runs
                                        // VChangeTo, which refetches the destination bins.
                                        formBuilder.AddAttribute(192, "ValueChanged", EventCallback.Factory.Create<long>(this, VChangeTo));
                                        formBuilder.AddAttribute(193, "DataSource", _warehouses);
                                        formBuilder.AddAttribute(194, "itemText", "WarehouseName");
                                        formBuilder.AddAttribute(195, "itemValue", "WarehouseID");
                                        formBuilder.AddAttribute(196, "focussedPassMS", new Action<bool>(setFocusedStockWH));
                                        formBuilder.AddAttribute(197, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                                        formBuilder.AddAttribute(198, "defaultNameOfString", "To Warehouse");
                                        // The selected warehouse is held in warehouseIDTo, which
                                        // is what Validate checks against 0.
                                        formBuilder.AddAttribute(199, "CustomDropDownValue", warehouseIDTo);
                                        formBuilder.AddAttribute(200, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => { warehouseIDTo = value; }));
                                        formBuilder.AddComponentReferenceCapture(201, value => warehousesDDTo = (DropDownListFieldLongNN<Warehouses>)value);
                                        formBuilder.CloseComponent();
                                    }
                                    else if (permMethods.isAdmin())
                                    {
                                        // The rename control works on the WarehouseID field, with
                                        // "Warehouse" as its default value.
                                        formBuilder.OpenElement(202, "div");
                                        formBuilder.AddAttribute(203, "class", "col-md");
                                        formBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(204);
                                        formBuilder.AddAttribute(205, "updatedField", new Action<bool>(fieldUpdated));
                                        formBuilder.AddAttribute(206, "entityType", PageData.GetType());
                                        formBuilder.AddAttribute(207, "regionalVocab", regionalVocab);
                                        formBuilder.AddAttribute(208, "renameFields", renameFields);
                                        formBuilder.AddAttribute(209, "defaultValue", "Warehouse");
                                        formBuilder.AddAttribute(210, "nameOfString", "WarehouseID");
                                        formBuilder.CloseComponent();
                                        formBuilder.CloseElement();
                                    }
                                    formBuilder.CloseElement();

                                    formBuilder.OpenElement(212, "div");
                                    formBuilder.AddAttribute(213, "class", "row mt-3");
                                    if (!_isEditing)
                                    {
                                        formBuilder.OpenComponent<DropDownListFieldLongNN<WarehouseBins>>(214);
                                        formBuilder.AddAttribute(215, "entityType", PageData.GetType());
                                        formBuilder.AddAttribute(216, "Disabled", permMethods.Permission.EditStock);
                                        formBuilder.AddAttribute(217, "canEdit", aistatus);
                                        formBuilder.AddAttribute(218, "regionalVocab", regionalVocab);
                                        formBuilder.AddAttribute(219, "renameFields", renameFields);
                                        // The source is the destination bin list, so the dropdown
                                        // has no entries until a warehouse is chosen or a bin
                                        // dialog closes.
                                        formBuilder.AddAttribute(220, "DataSource", _warehousesBinsToDisplayTo);
                                        formBuilder.AddAttribute(221, "itemText", "BinName");
                                        formBuilder.AddAttribute(222, "ValueChanged", EventCallback.Factory.Create<long>(this, BinVChangeTo));
                                        formBuilder.AddAttribute(223, "itemValue", "BinID");
                                        formBuilder.AddAttribute(224, "focussedPassMS", new Action<bool>(setFocusedStockWHB));
                                        formBuilder.AddAttribute(225, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                                        formBuilder.AddAttribute(226, "editCalled", new Action<string>(editBin));
                                        formBuilder.AddAttribute(227, "defaultNameOfString", "Transfer To");
                                        // toBinID is bound both ways, so the default chosen in
                                        // setWarehousesBinsTo shows here.
                                        formBuilder.AddAttribute(228, "CustomDropDownValue", toBinID);
                                        formBuilder.AddAttribute(229, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => { toBinID = value; }));
                                        formBuilder.AddComponentReferenceCapture(230, value => warehousesToDD = (DropDownListFieldLongNN<WarehouseBins>)value);
                                        formBuilder.CloseComponent();
                                    }
                                    formBuilder.CloseElement();

                                    formBuilder.OpenElement(232, "div");
                                    formBuilder.AddAttribute(233, "class", "row mt-3");
                                    if (!_isEditing)
                                    {
                                        formBuilder.OpenComponent<NumericFieldCurrency>(234);
                                        formBuilder.AddAttribute(235, "entityType", PageData.GetType());
                                        formBuilder.AddAttribute(236, "Disabled", permMethods.Permission.EditStock);
                                        formBuilder.AddAttribute(237, "regionalVocab", regionalVocab);
                                        // DDMax caps the number that can be entered, as set by the
                                        // mode and source bin.
                                        formBuilder.AddAttribute(238, "DDMax", DDMax);
                                        formBuilder.AddAttribute(239, "renameFields", renameFields);
                                        formBuilder.AddAttribute(240, "defaultNameOfString", "Cost");
                                        formBuilder.AddAttribute(241, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                                        // The entered value is stored in cost through the changed
                                        // callback.
                                        formBuilder.AddAttribute(242, "CustomNumericValue", cost);
                                        formBuilder.AddAttribute(243, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { cost = value; }));
                                        formBuilder.CloseComponent();
                                    }
                                    formBuilder.CloseElement();
                                    formBuilder.CloseElement();

                                    if (!_isEditing)
                                    {
                                        // ValidationSummary lists the EditForm's messages above
                                        // the Save button.
                                        formBuilder.OpenComponent<ValidationSummary>(244);
                                        formBuilder.CloseComponent();
                                        // A plain submit button: a click submits the EditForm,
                                        // which then calls HandleValidSubmit or
                                        // HandleInValidSubmit.
                                        formBuilder.AddMarkupContent(245, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                                    }
                                    formBuilder.CloseElement();
                                }));
                                transferBuilder.AddComponentReferenceCapture(246, value => mainForm = (EditForm)value);
                                transferBuilder.CloseComponent();
                            }));
                            itemsBuilder.CloseComponent();

                            itemsBuilder.OpenComponent<TabItem>(248);
                            itemsBuilder.AddAttribute(249, "Visible", true);
                            itemsBuilder.AddAttribute(250, "ChildContent", (RenderFragment)(headerBuilder =>
                            {
                                headerBuilder.OpenComponent<TabHeader>(251);
                                headerBuilder.AddAttribute(252, "Text", "Transfer History");
                                headerBuilder.CloseComponent();
                            }));
                            itemsBuilder.AddAttribute(253, "ContentTemplate", (RenderFragment)(historyBuilder =>
                            {
                                historyBuilder.OpenElement(254, "div");
                                historyBuilder.AddAttribute(255, "class", "container-fluid mt-3");
                                // A loader is shown until the history has been fetched.
                                if (TransGridData == null)
                                {
                                    historyBuilder.OpenComponent<CubeLoader>(256);
                                    historyBuilder.CloseComponent();
                                }
                                else
                                {
                                    historyBuilder.OpenComponent<SfGrid<Stock_Transactions>>(257);
                                    historyBuilder.AddAttribute(258, "ID", "TransferHistoryDG");
                                    historyBuilder.AddAttribute(259, "AllowPaging", false);
                                    historyBuilder.AddAttribute(260, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                                    // The history grid binds to TransGridData, which
                                    // setTransactions replaces on every tab change and after the
                                    // warehouse dialog closes.
                                    historyBuilder.AddAttribute(261, "DataSource", TransGridData);
                                    historyBuilder.AddAttribute(262, "Height", "400px");
                                    historyBuilder.AddAttribute(263, "AllowSorting", true);
                                    historyBuilder.AddAttribute(264, "AllowResizing", false);
                                    historyBuilder.AddAttribute(265, "AllowSelection", true);
                                    historyBuilder.AddAttribute(266, "ChildContent", (RenderFragment)(gridBuilder =>
                                    {
                                        gridBuilder.OpenComponent<GridEvents<Stock_Transactions>>(267);
                                        gridBuilder.CloseComponent();

                                        gridBuilder.OpenComponent<GridPageSettings>(269);
                                        gridBuilder.AddAttribute(270, "PageSize", 10);
                                        gridBuilder.CloseComponent();

                                        gridBuilder.OpenComponent<GridFilterSettings>(272);
                                        gridBuilder.AddAttribute(273, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                                        gridBuilder.CloseComponent();

                                        gridBuilder.OpenComponent<GridSelectionSettings>(275);
                                        gridBuilder.AddAttribute(276, "CheckboxOnly", true);
                                        gridBuilder.AddAttribute(277, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                                        gridBuilder.AddAttribute(278, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                                        gridBuilder.CloseComponent();

                                        gridBuilder.OpenComponent<GridColumns>(280);
                                        gridBuilder.AddAttribute(281, "ChildContent", (RenderFragment)(columnsBuilder =>
                                        {
                                            columnsBuilder.OpenComponent<GridColumn>(282);
                                            columnsBuilder.AddAttribute(283, "Field", "StockTransactionID");
                                            columnsBuilder.AddAttribute(284, "HeaderText", "WarehouseID");
                                            // StockTransactionID is the hidden key column for the
                                            // history rows.
                                            columnsBuilder.AddAttribute(285, "IsPrimaryKey", true);
                                            columnsBuilder.AddAttribute(286, "Visible", false);
                                            columnsBuilder.AddAttribute(287, "AllowEditing", false);
                                            columnsBuilder.AddAttribute(288, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
                                            columnsBuilder.AddAttribute(289, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                            columnsBuilder.CloseComponent();

                                            columnsBuilder.OpenComponent<GridColumn>(291);
                                            columnsBuilder.AddAttribute(292, "Field", "MovementQuantity");
                                            columnsBuilder.AddAttribute(293, "HeaderText", "Quantity");
                                            columnsBuilder.AddAttribute(294, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
                                            columnsBuilder.AddAttribute(295, "Format", "N2");
                                            columnsBuilder.AddAttribute(296, "AllowEditing", false);
                                            columnsBuilder.AddAttribute(297, "Width", "100");
                                            columnsBuilder.AddAttribute(298, "Visible", true);
                                            columnsBuilder.CloseComponent();

                                            columnsBuilder.OpenComponent<GridColumn>(300);
                                            // The Action column names TransactionTypeID as its
                                            // field but shows TransactionTypeName, and it leaves
                                            // the cell empty when the name is null.
                                            columnsBuilder.AddAttribute(301, "Field", "TransactionTypeID");
                                            columnsBuilder.AddAttribute(302, "HeaderText", "Action");
                                            columnsBuilder.AddAttribute(303, "AllowEditing", false);
                                            columnsBuilder.AddAttribute(304, "Width", "200");
                                            columnsBuilder.AddAttribute(305, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                            columnsBuilder.AddAttribute(306, "Visible", true);
                                            columnsBuilder.AddAttribute(307, "Template", (RenderFragment<object>)(item => cellBuilder =>
                                            {
                                                var row = item as Stock_Transactions;
                                                cellBuilder.OpenElement(308, "div");
                                                if (row.TransactionTypeName != null)
                                                {
                                                    cellBuilder.AddContent(309, row.TransactionTypeName);
                                                }
                                                cellBuilder.CloseElement();
                                            }));
                                            columnsBuilder.CloseComponent();

                                            columnsBuilder.OpenComponent<GridColumn>(311);
                                            // The From columns read the FromBin link and the To
                                            // columns read ToBin. A record without a bin, or a bin
                                            // without a warehouse, shows an empty cell.
                                            columnsBuilder.AddAttribute(312, "Field", "FromBinID");
                                            columnsBuilder.AddAttribute(313, "HeaderText", "From Warehouse");
                                            columnsBuilder.AddAttribute(314, "AllowEditing", false);
                                            columnsBuilder.AddAttribute(315, "Width", "100");
                                            columnsBuilder.AddAttribute(316, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                            columnsBuilder.AddAttribute(317, "Visible", true);
                                            columnsBuilder.AddAttribute(318, "Template", (RenderFragment<object>)(item => cellBuilder =>
                                            {
                                                var row = item as Stock_Transactions;
                                                cellBuilder.OpenElement(319, "div");
                                                if (row.FromBin != null && row.FromBin.Warehouse != null)
                                                {
                                                    cellBuilder.AddContent(320, row.FromBin.Warehouse.WarehouseName);
                                                }
                                                cellBuilder.CloseElement();
                                            }));
                                            columnsBuilder.CloseComponent();

                                            columnsBuilder.OpenComponent<GridColumn>(322);
                                            columnsBuilder.AddAttribute(323, "Field", "FromBinID");
                                            columnsBuilder.AddAttribute(324, "HeaderText", "Bin");
                                            columnsBuilder.AddAttribute(325, "AllowEditing", false);
                                            columnsBuilder.AddAttribute(326, "Width", "100");
                                            columnsBuilder.AddAttribute(327, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                            columnsBuilder.AddAttribute(328, "Visible", true);
                                            columnsBuilder.AddAttribute(329, "Template", (RenderFragment<object>)(item => cellBuilder =>
                                            {
                                                var row = item as Stock_Transactions;
                                                cellBuilder.OpenElement(330, "div");
                                                if (row.FromBin != null)
                                                {
                                                    cellBuilder.AddContent(331, row.FromBin.BinName);
                                                }
                                                cellBuilder.CloseElement();
                                            }));
                                            columnsBuilder.CloseComponent();

                                            columnsBuilder.OpenComponent<GridColumn>(333);
                                            columnsBuilder.AddAttribute(334, "Field", "ToBinID");
                                            columnsBuilder.AddAttribute(335, "HeaderText", "To Warehouse");
                                            columnsBuilder.AddAttribute(336, "AllowEditing", false);
                                            columnsBuilder.AddAttribute(337, "Width", "100");
                                            columnsBuilder.AddAttribute(338, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                            columnsBuilder.AddAttribute(339, "Visible", true);
                                            columnsBuilder.AddAttribute(340, "Template", (RenderFragment<object>)(item => cellBuilder =>
                                            {
                                                var row = item as Stock_Transactions;
                                                cellBuilder.OpenElement(341, "div");
                                                if (row.ToBin != null && row.ToBin.Warehouse != null)
                                                {
                                                    cellBuilder.AddContent(342, row.ToBin.Warehouse.WarehouseName);
                                                }
                                                cellBuilder.CloseElement();
                                            }));
                                            columnsBuilder.CloseComponent();

                                            columnsBuilder.OpenComponent<GridColumn>(344);
                                            columnsBuilder.AddAttribute(345, "Field", "ToBinID");
                                            columnsBuilder.AddAttribute(346, "HeaderText", "Bin");
                                            columnsBuilder.AddAttribute(347, "AllowEditing", false);
                                            columnsBuilder.AddAttribute(348, "Width", "100");
                                            columnsBuilder.AddAttribute(349, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                            columnsBuilder.AddAttribute(350, "Visible", true);
                                            columnsBuilder.AddAttribute(351, "Template", (RenderFragment<object>)(item => cellBuilder =>
                                            {
                                                var row = item as Stock_Transactions;
                                                cellBuilder.OpenElement(352, "div");
                                                if (row.ToBin != null)
                                                {
                                                    cellBuilder.AddContent(353, row.ToBin.BinName);
                                                }
                                                cellBuilder.CloseElement();
                                            }));
                                            columnsBuilder.CloseComponent();
                                        }));
                                        gridBuilder.CloseComponent();
                                    }));
                                    historyBuilder.AddComponentReferenceCapture(354, value => transGrid = (SfGrid<Stock_Transactions>)value);
                                    historyBuilder.CloseComponent();
                                }
                                historyBuilder.CloseElement();
                            }));
                            itemsBuilder.CloseComponent();
                        }));
                        tabBuilder.CloseComponent();
                    }));
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(356);
                dialogBuilder.AddAttribute(357, "X", "center");
                dialogBuilder.AddAttribute(358, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // DialogObjP is captured here. openDialog shows the dialog, and ValidateSelection
            // hides it, through this reference.
            builder.AddComponentReferenceCapture(359, value => DialogObjP = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Styles for the dialog, toast colours and table padding are written inline with the
            // component.
            builder.AddMarkupContent(361, "<style>\n        html,\n        body,\n        #container {\n            height: 100%;\n            overflow: hidden;\n            width: 100%;\n        }\n\n\n        tempInvis {\n            visibility: hidden;\n        }\n\n        .DialogClassTransTraceD {\n            max-width: 900px;\n            top: 16px;\n        }\n\n        #defaultDialog table,\n        #defaultDialog th,\n        #defaultDialog td {\n            border: 1px solid #D8D8D8;\n            border-collapse: collapse;\n        }\n\n\n        .ToastTop {\n            background-color: forestgreen !important;\n        }\n\n        .ToastTopE {\n            background-color: orangered !important;\n        }\n\n        #container {\n            height: 365px;\n        }\n\n        #defaultDialog .e-dialog .e-footer-content {\n            padding: 0px 10px 10px;\n        }\n\n        #target {\n            min-height: 450px;\n            height: 100%;\n        }\n\n        .e-dialog .e-dlgcontent {\n            padding: 10px 16px 10px;\n        }\n\n        .e-radio + label .e-label {\n            line-height: 18px;\n        }\n\n        td {\n            padding: 4px;\n        }\n    </style>");
        }

        /// <summary>
        /// Temporary model class
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }

            public string Name { get; set; }
        }

        public class StockActions
        {
            public int? ID { get; set; }
            public string Text { get; set; }


        }
    }
}
