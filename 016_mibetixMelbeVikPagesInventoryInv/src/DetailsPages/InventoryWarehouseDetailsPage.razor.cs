/*
 * Builds, without markup, a modal dialog for adding or editing one warehouse-and-bin location (a
 * Warehouse_BinItems record) of a single stock item. A parent calls openDialog. It either binds an
 * existing record after loading the warehouse list, or creates a blank record, and then shows the
 * dialog. The form fields write back into PageData and into the separate quantity field. On a
 * valid submit the component checks the warehouse and bin IDs, asks the server whether that pair
 * already exists, then creates or updates through the API; on success it notifies the parent and
 * hides the dialog. Each HTTP call first awaits httpService.setToken().
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using static System.Net.WebRequestMethods;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components.Web;
using System.Net;
using System.Net.Mail;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using System.Text.Json;
using Syncfusion.Blazor.Buttons;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Notifications;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsEx;
using Blazored.LocalStorage;
using RenameFieldGen = mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    /// <summary>
    /// Routable Blazor component whose whole UI comes from the hand-written BuildRenderTree below.
    /// Fields captured from rendered child components (toast, dialogs, dropdowns, form) stay null
    /// until the first render that includes them.
    /// </summary>
    [Route("/Objects/InventoryPages/InventoryWarehouseDetailsPage")]

    public class InventoryWarehouseDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created only on the first render in OnAfterRenderAsync and released in the dispose
        /// methods; it is null before that render, hence the null checks there.
        /// </summary>
        private DotNetObjectReference<InventoryWarehouseDetailsPage> ObjectReference;
        /// <summary>
        /// Captured only once renderWH is true, because the WarehousesDDDialog enters the render
        /// tree only after editWH sets that flag; editWH waits before calling into it for this
        /// reason.
        /// </summary>
        private WarehousesDDDialog<Warehouses> wareHousesDDDialog { get; set; }
        /// <summary>
        /// Captured only once renderBin is true, for the same reason as the warehouse dialog;
        /// editBin waits before using it.
        /// </summary>
        private WarehousesBinsDDDialog<WarehouseBins> wareHousesBinsDDDialog { get; set; }
        /// <summary>
        /// Rendered and captured on every render, so HandleValidSubmit can use it for the
        /// required-field and duplicate warnings.
        /// </summary>
        private AlertDialog AlertDialogs { get; set; }
        /// <summary>
        /// Captured only while the new-record warehouse dropdown is rendered (isNew and not
        /// _isEditing); warehousesDDDialogClosed pushes a refreshed list into it through
        /// triggerBinding2.
        /// </summary>
        private DropDownListFieldLongNN<Warehouses> warehousesDD { get; set; }
        /// <summary>
        /// Captured only while the new-record bin dropdown is rendered;
        /// warehousesBinsDDDialogClosed rebinds it after the bin edit dialog closes.
        /// </summary>
        private DropDownListFieldLongNN<WarehouseBins> warehousesBinsDD { get; set; }
        private SfCheckBox<bool?> expanderCheckbox;

        /// <summary>
        /// Builds the attribute set spread onto the form's fieldset. When the user lacks the
        /// EditStock permission it holds disabled=true, and the browser then disables every control
        /// inside the fieldset. Otherwise it is empty and adds no attribute. It is rebuilt each
        /// time the form content renders, so a permission change takes effect on the next render.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var aa = new Dictionary<string, object>();

            if (permMethods.Permission.EditStock == false)
            {
                aa.Add("disabled", true);
            }
            return aa;
        }


        /// <summary>
        /// Used only for setToken(), which every request in this component awaits before calling
        /// _httpClient.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }

        /// <summary>
        /// Shared client for all API calls; each call passes its own JsonSerializerOptions with
        /// reference preservation and a maximum depth of 128, for the request and for the response
        /// alike.
        /// </summary>
        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Cascaded lists passed straight into every field and RenameFieldGen component; this
        /// component does not read them itself.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Initial value for isVisEx, copied only on the first render; later changes to this
        /// parameter are not copied.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]

        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Cascaded layout flag copied into _isEditing in OnParametersSetAsync; the render tree
        /// reads the copy, not this property.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }


        /// <summary>
        /// Only re-renders; the change arguments are not read.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Invoked with true after a create or update succeeds, just before the dialog hides; it is
        /// called directly, so the parent has to supply it.
        /// </summary>
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// Receives the new checkbox state together with PanelGUID from exvisCheckChanged.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        /// <summary>
        /// Copy of the cascaded isEditing. When it is true, each field row shows a RenameFieldGen
        /// for admins and nothing for other users, and the validation summary and Save button are
        /// not rendered.
        /// </summary>
        private bool _isEditing { get; set; }

        [Parameter]
        public string? PanelGUID { get; set; }

        private bool _isEnterprise { get; set; }


        private bool _isHierarchy { get; set; }


        /// <summary>
        /// Supplies Permission.EditStock, which is read for the fieldset attributes and for each
        /// field's Disabled attribute. It also supplies isAdmin(), which decides whether the rename
        /// controls appear in edit layout.
        /// </summary>
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }


        [Inject] public IJSRuntime? JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Invoked with true from diaClose whenever the dialog's Closed event fires.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }


        #region static data

        public bool firstNameField { get; set; }

        public Warehouse_BinItems pageDataEntity;

        /// <summary>
        /// Model of the EditForm. For an existing location it is the very instance passed to
        /// openDialog, not a copy, so field edits change the caller's object even if the dialog is
        /// closed without saving. For a new location openDialog builds it.
        /// </summary>
        public Warehouse_BinItems PageData { get; set; }
        public ValidationMessage<Stock_Prices> valMessage;




        private string ToastContent { get; set; }
        private string ToastContentE { get; set; }
        private string textVal { get; set; }

        /// <summary>
        /// Error toast captured from the render tree; shown when the create or update endpoint
        /// answers false.
        /// </summary>
        SfToast ToastObjE;
        public List<DropDownMenuItem> ActionItems;

        public bool Checked { get; set; }
        private string target { get; set; }



        SfSpinner SpinnerObj;
        public string defVal = string.Empty;

        public string nameOfString = string.Empty;

        /// <summary>
        /// Stock item whose location is being edited, set first thing in openDialog. It feeds the
        /// duplicate check, the unassigned-bin lookup and both save payloads, and it decides
        /// whether the quantity row renders.
        /// </summary>
        private Stock curS;
        /// <summary>
        /// Set by openDialog to true when no record was passed. It selects the create or update
        /// path in HandleValidSubmit, is sent to the duplicate check, and decides whether the
        /// warehouse and bin dropdowns render.
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Quantity as edited in the form, kept apart from PageData.Quantity so that
        /// QuantityChanged can compare the two. openDialog copies PageData.Quantity into it for an
        /// existing record; after that the numeric field writes only here.
        /// </summary>
        public decimal? quantity;
        private bool avoidSaveOnEnter;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;


        public ObservableCollection<NominalCodes> _nominalCodes { get; set; }
        /// <summary>
        /// Full warehouse list from the server, inactive warehouses included; VChange looks the
        /// chosen warehouse up here and editWH hands it to the edit dialog.
        /// </summary>
        public ObservableCollection<Warehouses> _warehouses { get; set; }
        /// <summary>
        /// Subset of _warehouses whose InActive flag is false or null; it is the warehouse
        /// dropdown's data source.
        /// </summary>
        public ObservableCollection<Warehouses> _warehousesToDisplay { get; set; }
        /// <summary>
        /// All bins returned by /GetAllBins. It starts as an empty collection rather than null, so
        /// VChangeBin's Count check works before any load.
        /// </summary>
        public ObservableCollection<WarehouseBins> _warehousesBins { get; set; } = new();
        /// <summary>
        /// Active bins of the chosen warehouse that are not yet assigned to curS; it is the bin
        /// dropdown's data source and stays null until setWarehousesBins first runs.
        /// </summary>
        public ObservableCollection<WarehouseBins> _warehousesBinsToDisplay { get; set; }
        #endregion

        /// <summary>
        /// Expander state, seeded from isVisExp on the first render and flipped by
        /// exvisCheckChanged.
        /// </summary>
        public bool isVisEx { get; set; }
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Passed to each RenameFieldGen as updatedField; it ignores its argument and forwards true
        /// to the parent's fieldUpdatedCasc, which must be set.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        /// <summary>
        /// Handed to each field as blurredPassMS. It builds a FieldIdentifier for the named
        /// property on PageData, then tells the EditContext that the field changed and that
        /// validation state changed, so the validator re-checks that field when the user leaves it.
        /// A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var holder = new FieldIdentifier(PageData, fieldN);
                if (holder.FieldName != null && holder.Model != null)
                {
                    args.NotifyFieldChanged(holder);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Bound to the dialog's Closed event; it only forwards true to the parent's dialogClosed
        /// callback.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed(true);
        }


        private async void onRowUsersChange(int args)
        {

        }
        /// <summary>
        /// Focus callbacks passed to the fields as focussedPassMS; like the ones below, they take
        /// no action.
        /// </summary>
        public async void setFocusedJobTitles(bool args) { }

        public async void setFocusedRegions(bool args) { }
        public async void setFocusedStockTax(bool args) { }
        public async void setFocusedStockWH(bool args) { }
        public async void setFocusedStockWHB(bool args) { }
        public async void setFocusedDepartments(bool args) { }


        public async void setFocusedDefaultPhone(bool args) { }

        public async void setFocusedDefaultEmail(bool args) { }




        /// <summary>
        /// Runs when the warehouse dropdown value changes. It reads PageData.WarehouseID rather
        /// than args, so that ID must already hold the new choice. It resolves the Warehouse entity
        /// from the full list, reloads both bin lists for that warehouse, and falls back to the
        /// first bin when the current BinID is not among all bins. Example: with BinID 0 on a new
        /// record and bins 7 and 9 returned, BinID becomes 7.
        /// </summary>
        public async void VChange(long args)
        {
            // FirstOrDefault leaves Warehouse null when the ID is not in _warehouses.
            PageData.Warehouse = _warehouses.FirstOrDefault(x => x.WarehouseID == PageData.WarehouseID);

            // Bins are loaded only after the warehouse is known, because setWarehousesBins sends
            // PageData.WarehouseID.
            await setWarehousesBins();

            // When no bins come back this is skipped and BinID stays as it was, which is 0 for a
            // new record and is rejected on save.
            if (_warehousesBins is not null && _warehousesBins.Count() > 0)
            {
                if (!_warehousesBins.Any(x => x.BinID == PageData.BinID))
                {
                    // Takes the first entry of the unfiltered _warehousesBins list, not of the
                    // display list.
                    PageData.BinID = _warehousesBins.FirstOrDefault().BinID;

                }

            }
            // VChange is async void, so the framework's automatic re-render after the event runs
            // before the HTTP calls finish; this call shows the loaded bins and the new BinID.
            StateHasChanged();
        }

        /// <summary>
        /// Resolves the Bin entity for the BinID the dropdown has written. When no bins have been
        /// loaded it leaves PageData.Bin untouched and does not re-render.
        /// </summary>
        public async void VChangeBin(long args)
        {
            if(_warehousesBins.Count>0)
            {
                PageData.Bin = _warehousesBins.FirstOrDefault(x => x.BinID == PageData.BinID);
                StateHasChanged();
            }
    
        }
        #region FileuploadHandling


        /// <summary>
        /// Passed to the AlertDialog as dialogClosed; it only re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        #endregion

        #region Buttons/Dialog

        /// <summary>
        /// The main SfDialog captured in BuildRenderTree; openDialog shows it and a successful save
        /// hides it.
        /// </summary>
        Syncfusion.Blazor.Popups.SfDialog DialogObjP;

        /// <summary>
        /// Entry point for the parent. It stores the stock item, then either binds the existing
        /// record s or, when s is null, builds a new record. For an existing record it loads
        /// warehouses but not bins, copies the record's quantity into the quantity field and turns
        /// a null ReorderLevel into 0. It is async void, so the caller cannot await the loading or
        /// the ShowAsync call.
        /// </summary>
        public async void openDialog(Warehouse_BinItems s, Stock cur)
        {
            // Defaults for a new location: quantity 1 and maximum level 10000.
            int initialQuantity = 1;
            int maxVal = 10000;

            curS = cur;
            if (s != null)
            {
                isNew = false;

                await setDataForPage(s);
                // Baseline copy for QuantityChanged; after this the form edits quantity, and
                // PageData.Quantity keeps the loaded value.
                quantity = PageData.Quantity;

                if (PageData.ReorderLevel is null)
                {
                    // A null reorder level is shown and saved as 0.
                    PageData.ReorderLevel = 0;
                }
            }
            else

            {
                isNew = true;
                // Only warehouses are loaded here; bins load once a warehouse is chosen in
                // VChange.
                await setDropdownSources();

                // A new location starts with warehouse and bin IDs of 0, quantity 1, max level
                // 10000 and min level 0. The save path rejects ID 0, so a warehouse and bin
                // must be chosen before saving.
                PageData = new Warehouse_BinItems()
                {
                    Stock = cur,
                    StockID = cur.StockID,
                    WarehouseID = 0,
                    BinID = 0,
                    Quantity = initialQuantity,
                    MaxLevel = maxVal,
                    MinLevel  = 0


                };
            }

            // Shown only after PageData is in place; the content still shows a skeleton while
            // notloaded is true.
            await DialogObjP.ShowAsync();
        }

        /// <summary>
        /// Asks the server whether curS already has a location for the chosen warehouse and bin.
        /// The request carries the stock ID, both IDs and isNew, and the method returns the bool
        /// from the response body. A true result stops HandleValidSubmit before any save, and curS
        /// must already be set by openDialog.
        /// </summary>
        public async Task<bool> IsExistWarehouseBin()
        {
            await httpService.setToken();
            var response = await _httpClient.PostAsJsonAsync<exWarehouseBinData>("/IsExistWarehouseBin", new exWarehouseBinData
            {
                StockID = curS.StockID,
                binID = PageData.BinID,
                isNew = isNew,
                warehouseID = PageData.WarehouseID,
            }, new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,

            });

            // The endpoint answers with a bare JSON bool, which is read straight from the body.
            return await response.Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,

            });
        }

        /// <summary>
        /// True when the edited quantity differs from the value PageData.Quantity still holds,
        /// which works because the numeric field writes only to quantity. Example: a quantity
        /// loaded as 5 and edited to 8 gives true, while leaving it at 5 gives false. Since both
        /// values are nullable, null compared with 0 also counts as a change.
        /// </summary>
        public bool QuantityChanged
        {
            get
            {
                 if (PageData.Quantity != quantity)
                    return true;
                    return false;
            }
        }

        /// <summary>
        /// Runs only after the EditForm's validators pass. Its checks run in a fixed order, and
        /// each one stops the save with an alert: warehouse chosen, bin chosen, then the server
        /// duplicate check. Only after these does it create or update. On any early return or false
        /// server result the dialog stays open.
        /// </summary>
        private async void HandleValidSubmit()
        {

            // 0 is the unset value a new record starts with in openDialog.
            if (PageData.WarehouseID == 0)
            {
                AlertDialogs.openDialog("Warning", "Warehouse is required.");
                return;
            }

            if (PageData.BinID == 0)
            {
                AlertDialogs.openDialog("Warning", "Bin is required.");
                return;
            }

            // The duplicate check runs for new and existing records alike, after the local checks,
            // so no request is sent for incomplete input.
            var a = await IsExistWarehouseBin();

            if (a)
            {
                AlertDialogs.openDialog("Warning", "Warehouse-Bin already exists.");
                return;
            }


            // New records carry only the chosen IDs, so the full warehouse and bin entities are
            // fetched by ID and sent with the create payload.
            if (isNew)
            {

                await httpService.setToken();
                var WH = await _httpClient.GetFromJsonAsync<Warehouses>("/GetWarehousesByID?id=" + PageData.WarehouseID.ToString(), new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,

                });

                await httpService.setToken();
                var whb = await _httpClient.GetFromJsonAsync<WarehouseBins>("/GetWarehousesBinByID?id=" + PageData.BinID.ToString(), new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,

                });

                // Create payload: the record with its warehouse, bin and stock item, the edited
                // quantity and whether it differs from PageData.Quantity; Min and Reorder come
                // from PageData.
                var whbin3 = new addWarehouseBinItem3Data()
                {
                    whbinitem = PageData,
                    warehouse = WH,
                    warehousebin = whb,
                    stk = curS,
                    Quantity = quantity,
                    Min = PageData.MinLevel,
                    Reorder = PageData.ReorderLevel,
                    QuantityChanged = QuantityChanged,
                };

                await httpService.setToken();
                var isSucessSaved = await _httpClient.PostAsJsonAsync<addWarehouseBinItem3Data>("/CreateAndAddWarehouseBinItem3", whbin3, new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,

                });
                // The create endpoint also answers with a bool body.
                var resps = await isSucessSaved.Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,

                });
                // False shows the error toast and returns without hiding the dialog, so the user
                // can try again.
                if (resps == false)
                {

                    await ToastObjE.ShowAsync();
                    return;
                }

            }
            else
            {
                // For an existing record the Warehouse and Bin entities already on PageData are
                // sent unchanged; the warehouse and bin dropdowns are not rendered in that case,
                // so the IDs cannot change in this dialog.
                var newWarehouse = PageData.Warehouse;

                var newWarehouseBin = PageData.Bin;

                var whbinitem = new updateWarehouseBinItemData()
                {
                    whbinitem = PageData,
                    warehouse = newWarehouse,
                    warehousebin = newWarehouseBin,
                    stk = curS,
                    Quantity = quantity,
                    Min = PageData.MinLevel,
                    Reorder = PageData.ReorderLevel,
                    QuantityChanged = QuantityChanged,

                };



                await httpService.setToken();
                // The update goes through PUT and follows the same bool response contract as the
                // create call.
                var isSucessSaved = await _httpClient.PutAsJsonAsync<updateWarehouseBinItemData>("/UpdateAndAddWarehouseBinItem", whbinitem, new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,

                });
                var resps = await isSucessSaved.Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,

                });
                // A false update result shows the same error toast and keeps the dialog open.
                if (resps == false)
                {

                    await ToastObjE.ShowAsync();
                    return;
                }





            }

            // Reached only when every check passed and the server reported success; the parent is
            // notified before the dialog hides.
            additionalDetailsCreated(true);
            await DialogObjP.HideAsync();
          



            Console.WriteLine("OnValidSubmit");

        }

        /// <summary>
        /// Runs when validation fails; the form's ValidationSummary shows the messages, and this
        /// method only logs.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");

        }

        #endregion
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {

                avoidSaveOnEnter = true;
            }



        }



        #region Tab Handling
        /// <summary>
        /// Captured EditForm instance, set each time the form content renders.
        /// </summary>
        private EditForm mainForm { get; set; }



        /// <summary>
        /// Cascaded authentication state.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }


        [Parameter]
        public bool ExpanderChangedd { get; set; }

        #endregion



        [Parameter]
        public long selContact { get; set; }


        /// <summary>
        /// Loading happens in openDialog instead, so nothing runs at initialization.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }




        /// <summary>
        /// Only re-renders; the first render calls it.
        /// </summary>
        private async Task loadActionList()
        {
            StateHasChanged();
        }


        #region page navigation delete
        /// <summary>
        /// After the warehouse edit dialog closes, it reloads both warehouse lists and rebinds the
        /// dropdown with the active subset. warehousesDD must have been captured, which holds while
        /// the new-record dropdown is on screen.
        /// </summary>
        public async void warehousesDDDialogClosed(bool args)
        {
            await setWarehouses();
            warehousesDD.triggerBinding2(_warehousesToDisplay);
            StateHasChanged();

        }

        /// <summary>
        /// After the bin edit dialog closes, it reloads the bins for the current
        /// PageData.WarehouseID and stock item, then rebinds the bin dropdown with the active
        /// unassigned bins.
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
        #endregion page navigation delete

        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Wrapper used by openDialog for existing records; it returns true once setDataSources
        /// completes.
        /// </summary>
        public async Task<bool> setDataForPage(Warehouse_BinItems selectedInventory)
        {
            await setDataSources(selectedInventory);

            return true;
        }


        /// <summary>
        /// Loads nominal codes and replaces _nominalCodes with a new collection rather than editing
        /// the old one.
        /// </summary>
        public async Task setNominals()
        {
            await httpService.setToken();
            var l = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,

            });
            _nominalCodes = new ObservableCollection<NominalCodes>(l);
        }

        /// <summary>
        /// Copies the cascaded flag on every parameter update, so the render tree sees the current
        /// layout mode.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;

        }



        /// <summary>
        /// Loads the warehouse lists, then binds the given record as PageData (the same instance,
        /// not a copy) and re-renders; it returns true once that is done.
        /// </summary>
        public async Task<bool> setDataSources(Warehouse_BinItems selectedContacts)
        {


            await setDropdownSources();

            PageData = selectedContacts;


            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Loads only warehouses, because the bin lists depend on the chosen warehouse and are
        /// loaded by setWarehousesBins; it returns true once loaded.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {



            await setWarehouses();

            return true;
        }


        /// <summary>
        /// Flips isVisEx whatever the checkbox value is. It reports the new checked state with
        /// PanelGUID only when that state is not null, then calls fieldUpdatedCasc; both parent
        /// callbacks must be set.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            this.isVisEx = !this.isVisEx;
            if (args.Checked is not null)
            {
                expanderChanged(args.Checked.Value, PanelGUID);
            }
            fieldUpdatedCasc(true);

            StateHasChanged();
        }



        /// <summary>
        /// Starts true, so the dialog content shows a Skeleton; OnAfterRenderAsync clears it 1500
        /// ms after the first render.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Does all its work on the first render only. It creates the .NET object reference, seeds
        /// isVisEx from isVisExp, resets ExpanderChangedd, then waits a fixed 1500 ms before
        /// clearing notloaded and re-rendering so the form replaces the skeleton. A dialog opened
        /// within that window shows the skeleton until then.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);


                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (ExpanderChangedd is true)
                {
                    ExpanderChangedd = false;
                }

                await loadActionList();
                // Fixed delay; the form cannot appear sooner than 1500 ms after the first render.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();

            }
        }


        public async void setFocused(bool args) { }


        /// <summary>
        /// Passed to the warehouse dropdown as editCalled. Setting renderWH adds the
        /// WarehousesDDDialog to the render tree, and InvokeAsync(StateHasChanged) renders it. The
        /// 1000 ms wait gives that render time to capture wareHousesDDDialog before openDialog is
        /// called on it with the full list, inactive warehouses included. renderWH stays true
        /// afterwards, so the dialog component remains rendered.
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
        /// Same sequence for bins: after the render and the 1000 ms wait it passes all bins and the
        /// current WarehouseID to the bin edit dialog.
        /// </summary>
        public async void editBin(string args)
        {
            renderBin = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            wareHousesBinsDDDialog.openDialog(_warehousesBins, PageData.WarehouseID);
            StateHasChanged();

        }

        #region Stock Control


        /// <summary>
        /// Reloads warehouses and rebinds warehousesDD with the full list, inactive ones included,
        /// whereas warehousesDDDialogClosed passes only the active subset.
        /// </summary>
        public async void stockcategoryDialogClosed(bool args)
        {
            await setWarehouses();
            warehousesDD.triggerBinding2(_warehouses);

        }

        /// <summary>
        /// Gate for rendering the warehouse edit dialog; false until editWH first runs.
        /// </summary>
        public bool renderWH = false;
        /// <summary>
        /// Gate for rendering the bin edit dialog; false until editBin first runs.
        /// </summary>
        public bool renderBin = false;

        /// <summary>
        /// Posts a request whose newWarehouse is null to the refresh endpoint and replaces both
        /// warehouse collections with new instances. Example: three warehouses whose InActive
        /// values are true, false and null give a display list holding only the last two.
        /// </summary>
        public async Task setWarehouses()
        {
            await httpService.setToken();
            var response = await _httpClient.PostAsJsonAsync<getRefreshWHAssData>("/RefreshAssignedWarehouses", new getRefreshWHAssData { newWarehouse = null }, new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,

            });

            var newList = await response.Content.ReadFromJsonAsync<List<Warehouses>>(new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,

            });
            // The ObservableCollection constructor needs a non-null list, so the endpoint must
            // return an array.
            _warehouses = new ObservableCollection<Warehouses>(newList);


            _warehousesToDisplay = new ObservableCollection<Warehouses>(_warehouses.Where(x => x.InActive == false || x.InActive is null)
                            .ToList());
        }

        /// <summary>
        /// Makes two requests. The first puts all bins into _warehousesBins. The second asks for
        /// the bins of PageData.WarehouseID that are not yet assigned to curS, and only the active
        /// ones go to _warehousesBinsToDisplay. It reads curS and PageData, so both must be set
        /// before it runs.
        /// </summary>
        public async Task setWarehousesBins()
        {
            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<List<WarehouseBins>>("/GetAllBins", new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,

            });
            _warehousesBins = new ObservableCollection<WarehouseBins>(response);

            await httpService.setToken();
            var wareho = await _httpClient.PostAsJsonAsync<getBinsNotassForWH>("/GetBinsForWarehouseThatAreNotAssigned", new getBinsNotassForWH { cur = curS, warehouseID = PageData.WarehouseID }, new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,

            });


            var newList = await wareho.Content.ReadFromJsonAsync<List<WarehouseBins>>(new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,

            });
            // Keeps bins whose InActive flag is false or null; the same rule as the warehouse
            // filter.
            _warehousesBinsToDisplay = new ObservableCollection<WarehouseBins>(newList.Where(c => c.InActive == false || c.InActive is null)
                            .ToList());
        }

        #endregion

        #region Layout

        /// <summary>
        /// Hand-written render tree: an error toast, the two optional edit dialogs, an alert
        /// dialog, a spinner, the main modal dialog with its form, and a style block. Sequence
        /// numbers are fixed literals that identify each call site for Blazor's diffing. Keep them
        /// constant and never compute them, or diffing can pair the wrong elements across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Error toast with a 1500 ms timeout, a close button and a progress bar; its text
            // comes from ToastContentE.
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "CssClass", "ToastTopE");
            builder.AddAttribute(3, "Timeout", 1500);
            builder.AddAttribute(4, "ShowCloseButton", true);
            builder.AddAttribute(5, "ShowProgressBar", true);
            builder.AddAttribute(6, "Icon", "e-meeting");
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
            // Fills ToastObjE, which HandleValidSubmit shows on a false save result.
            builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // Rendered only after editWH has run; the capture inside fills wareHousesDDDialog.
            if (renderWH)
            {
                builder.OpenComponent<WarehousesDDDialog<Warehouses>>(20);
                builder.AddAttribute(21, "dialogClosed", warehousesDDDialogClosed);
                builder.AddComponentReferenceCapture(22, value => wareHousesDDDialog = (WarehousesDDDialog<Warehouses>)value);
                builder.CloseComponent();
            }

            // Rendered only after editBin has run; the capture inside fills
            // wareHousesBinsDDDialog.
            if (renderBin)
            {
                builder.OpenComponent<WarehousesBinsDDDialog<WarehouseBins>>(23);
                builder.AddAttribute(24, "dialogClosed", warehousesBinsDDDialogClosed);
                builder.AddComponentReferenceCapture(25, value => wareHousesBinsDDDialog = (WarehousesBinsDDDialog<WarehouseBins>)value);
                builder.CloseComponent();
            }

            // Rendered every time, so AlertDialogs exists before any submit.
            builder.OpenComponent<AlertDialog>(26);
            builder.AddAttribute(27, "dialogClosed", diagClosedAlert);
            builder.AddComponentReferenceCapture(28, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(29, "<div id=\"containerSpin\"></div>");
            // Spinner with a cube loader template, captured into SpinnerObj.
            builder.OpenComponent<SfSpinner>(30);
            builder.AddAttribute(31, "Size", "80");
            builder.AddAttribute(32, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(33);
                spinnerBuilder.AddAttribute(34, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(35);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(36, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "id", "targetInventoryWarehouseDetailsPage");
            // Starts hidden and opens only through DialogObjP.ShowAsync in openDialog; it is
            // modal, 600 px wide, with a z-index of 999.
            builder.OpenComponent<SfDialog>(40);
            builder.AddAttribute(41, "ZIndex", 999d);
            builder.AddAttribute(42, "Width", "600px");
            builder.AddAttribute(43, "Height", "100%");
            builder.AddAttribute(44, "Visible", false);
            builder.AddAttribute(45, "IsModal", true);
            builder.AddAttribute(46, "ShowCloseIcon", true);
            builder.AddAttribute(47, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(48);
                // Closed event routes to diaClose, which informs the parent.
                dialogBuilder.AddAttribute(49, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(51);
                dialogBuilder.AddAttribute(52, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(53, "<div style=\"text-align: left;font-weight:350;\">Inventory Location</div>");
                }));
                dialogBuilder.AddAttribute(54, "Content", (RenderFragment)(contentBuilder =>
                {
                    // Until the first-render delay ends only a Skeleton renders, so the EditForm
                    // and its captured references do not exist yet.
                    if (notloaded)
                    {
                        contentBuilder.OpenComponent<Skeleton>(55);
                        contentBuilder.CloseComponent();
                        return;
                    }

                    contentBuilder.OpenComponent<EditForm>(56);
                    // EditForm needs a non-null Model, and the fields below call
                    // PageData.GetType(), so PageData has to be set before this content renders.
                    contentBuilder.AddAttribute(57, "Model", PageData);
                    contentBuilder.AddAttribute(58, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                    contentBuilder.AddAttribute(59, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                    contentBuilder.AddAttribute(60, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                    contentBuilder.AddAttribute(61, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                    {
                        formBuilder.OpenElement(62, "fieldset");
                        // Spreads the attributes from DisableFormFunction onto the fieldset, which
                        // disables the whole form without EditStock permission.
                        formBuilder.AddMultipleAttributes(63, DisableFormFunction());
                        // Validation component inside the form; the notifications from
                        // setMessageStore make it re-check a field on blur.
                        formBuilder.OpenComponent<FluentValidator>(64);
                        formBuilder.CloseComponent();

                        formBuilder.OpenElement(66, "div");
                        formBuilder.AddAttribute(67, "class", "container-fluid");

                        // Warehouse and bin can be chosen only for a new record; an existing
                        // location shows only the quantity and level fields.
                        if (isNew)
                        {
                            formBuilder.OpenElement(68, "div");
                            formBuilder.AddAttribute(69, "class", "row mt-3");
                            if (!_isEditing)
                            {
                                formBuilder.OpenComponent<DropDownListFieldLongNN<Warehouses>>(70);
                                formBuilder.AddAttribute(71, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(72, "Disabled", permMethods.Permission.EditStock);
                                formBuilder.AddAttribute(73, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(74, "renameFields", renameFields);
                                formBuilder.AddAttribute(75, "editCalled", editWH);
                                formBuilder.AddAttribute(76, "nameOfString", "WarehouseID");
                                formBuilder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<long>(this, VChange));
                                // Only active warehouses are offered.
                                formBuilder.AddAttribute(78, "DataSource", _warehousesToDisplay);
                                formBuilder.AddAttribute(79, "itemText", "WarehouseName");
                                formBuilder.AddAttribute(80, "itemValue", "WarehouseID");
                                formBuilder.AddAttribute(81, "focussedPassMS", setFocusedStockWH);
                                formBuilder.AddAttribute(82, "blurredPassMS", setMessageStore);
                                formBuilder.AddAttribute(83, "defaultNameOfString", "Warehouse");
                                formBuilder.AddAttribute(84, "CustomDropDownValue", PageData.WarehouseID);
                                // Writes the chosen ID straight into PageData, where VChange and
                                // the save path read it.
                                formBuilder.AddAttribute(85, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => { PageData.WarehouseID = value; }));
                                formBuilder.AddComponentReferenceCapture(86, value => warehousesDD = (DropDownListFieldLongNN<Warehouses>)value);
                                formBuilder.CloseComponent();
                            }
                            else if (permMethods.isAdmin())
                            {
                                formBuilder.OpenElement(87, "div");
                                formBuilder.AddAttribute(88, "class", "col-md");
                                formBuilder.OpenComponent<RenameFieldGen>(89);
                                formBuilder.AddAttribute(90, "updatedField", fieldUpdated);
                                formBuilder.AddAttribute(91, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(92, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(93, "renameFields", renameFields);
                                formBuilder.AddAttribute(94, "defaultValue", "Warehouse");
                                formBuilder.AddAttribute(95, "nameOfString", "WarehouseID");
                                formBuilder.CloseComponent();
                                formBuilder.CloseElement();
                            }
                            formBuilder.CloseElement();

                            formBuilder.OpenElement(96, "div");
                            formBuilder.AddAttribute(97, "class", "row mt-3");
                            if (!_isEditing)
                            {
                                formBuilder.OpenComponent<DropDownListFieldLongNN<WarehouseBins>>(98);
                                formBuilder.AddAttribute(99, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(100, "Disabled", permMethods.Permission.EditStock);
                                formBuilder.AddAttribute(101, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(102, "renameFields", renameFields);
                                formBuilder.AddAttribute(103, "editCalled", editBin);
                                formBuilder.AddAttribute(104, "nameOfString", "BinID");
                                formBuilder.AddAttribute(105, "ValueChanged", EventCallback.Factory.Create<long>(this, VChangeBin));
                                // Offers the active bins of the chosen warehouse that are not yet
                                // assigned to this stock item, as loaded by setWarehousesBins.
                                formBuilder.AddAttribute(106, "DataSource", _warehousesBinsToDisplay);
                                formBuilder.AddAttribute(107, "itemText", "BinName");
                                formBuilder.AddAttribute(108, "itemValue", "BinID");
                                formBuilder.AddAttribute(109, "focussedPassMS", setFocusedStockWHB);
                                formBuilder.AddAttribute(110, "blurredPassMS", setMessageStore);
                                formBuilder.AddAttribute(111, "defaultNameOfString", "Bins (not currently assigned to this inventory item)");
                                formBuilder.AddAttribute(112, "CustomDropDownValue", PageData.BinID);
                                // Writes the chosen bin ID into PageData; VChangeBin then resolves
                                // the Bin entity from it.
                                formBuilder.AddAttribute(113, "CustomDropDownValueChanged", EventCallback.Factory.Create<long>(this, value => { PageData.BinID = value; }));
                                formBuilder.AddComponentReferenceCapture(114, value => warehousesBinsDD = (DropDownListFieldLongNN<WarehouseBins>)value);
                                formBuilder.CloseComponent();
                            }
                            else if (permMethods.isAdmin())
                            {
                                formBuilder.OpenElement(115, "div");
                                formBuilder.AddAttribute(116, "class", "col-md");
                                formBuilder.OpenComponent<RenameFieldGen>(117);
                                formBuilder.AddAttribute(118, "updatedField", fieldUpdated);
                                formBuilder.AddAttribute(119, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(120, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(121, "renameFields", renameFields);
                                formBuilder.AddAttribute(122, "defaultValue", "Bin");
                                formBuilder.AddAttribute(123, "nameOfString", "BinID");
                                formBuilder.CloseComponent();
                                formBuilder.CloseElement();
                            }
                            formBuilder.CloseElement();
                        }

                        // The quantity row is skipped when there is no stock item or its StockType
                        // is 3 or 4; the save payloads still carry the quantity field's value.
                        if (curS != null && curS.StockType != 4 && curS.StockType != 3)
                        {
                            formBuilder.OpenElement(124, "div");
                            formBuilder.AddAttribute(125, "class", "row mt-3");
                            if (!_isEditing)
                            {
                                formBuilder.OpenComponent<NumericFieldDecimal>(126);
                                formBuilder.AddAttribute(127, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(128, "Disabled", permMethods.Permission.EditStock);
                                formBuilder.AddAttribute(129, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(130, "renameFields", renameFields);
                                formBuilder.AddAttribute(131, "nameOfString", "Quantity");
                                formBuilder.AddAttribute(132, "defaultNameOfString", "Quantity");
                                formBuilder.AddAttribute(133, "blurredPassMS", setMessageStore);
                                formBuilder.AddAttribute(134, "CustomNumericValue", quantity);
                                // Writes to quantity, not to PageData.Quantity, which keeps the
                                // baseline that QuantityChanged compares against.
                                formBuilder.AddAttribute(135, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { quantity = value; }));
                                formBuilder.CloseComponent();
                            }
                            else if (permMethods.isAdmin())
                            {
                                formBuilder.OpenElement(136, "div");
                                formBuilder.AddAttribute(137, "class", "col-md");
                                formBuilder.OpenComponent<RenameFieldGen>(138);
                                formBuilder.AddAttribute(139, "updatedField", fieldUpdated);
                                formBuilder.AddAttribute(140, "entityType", PageData.GetType());
                                formBuilder.AddAttribute(141, "regionalVocab", regionalVocab);
                                formBuilder.AddAttribute(142, "renameFields", renameFields);
                                formBuilder.AddAttribute(143, "defaultValue", "Quantity");
                                formBuilder.AddAttribute(144, "nameOfString", "Quantity");
                                formBuilder.CloseComponent();
                                formBuilder.CloseElement();
                            }
                            formBuilder.CloseElement();
                        }

                        formBuilder.OpenElement(145, "div");
                        formBuilder.AddAttribute(146, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<NumericFieldDecimal>(147);
                            formBuilder.AddAttribute(148, "entityType", PageData.GetType());
                            formBuilder.AddAttribute(149, "Disabled", permMethods.Permission.EditStock);
                            formBuilder.AddAttribute(150, "regionalVocab", regionalVocab);
                            formBuilder.AddAttribute(151, "renameFields", renameFields);
                            formBuilder.AddAttribute(152, "nameOfString", "MinLevel");
                            formBuilder.AddAttribute(153, "defaultNameOfString", "Min Level");
                            formBuilder.AddAttribute(154, "blurredPassMS", setMessageStore);
                            formBuilder.AddAttribute(155, "CustomNumericValue", PageData.MinLevel);
                            // Min level binds directly to PageData, with no separate baseline.
                            formBuilder.AddAttribute(156, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { PageData.MinLevel = value; }));
                            formBuilder.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            formBuilder.OpenElement(157, "div");
                            formBuilder.AddAttribute(158, "class", "col-md");
                            formBuilder.OpenComponent<RenameFieldGen>(159);
                            formBuilder.AddAttribute(160, "updatedField", fieldUpdated);
                            formBuilder.AddAttribute(161, "entityType", PageData.GetType());
                            formBuilder.AddAttribute(162, "regionalVocab", regionalVocab);
                            formBuilder.AddAttribute(163, "renameFields", renameFields);
                            formBuilder.AddAttribute(164, "defaultValue", "Min Level");
                            formBuilder.AddAttribute(165, "nameOfString", "MinLevel");
                            formBuilder.CloseComponent();
                            formBuilder.CloseElement();
                        }
                        formBuilder.CloseElement();

                        formBuilder.OpenElement(167, "div");
                        formBuilder.AddAttribute(168, "class", "row mt-3");
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<NumericFieldDecimal>(169);
                            formBuilder.AddAttribute(170, "entityType", PageData.GetType());
                            formBuilder.AddAttribute(171, "Disabled", permMethods.Permission.EditStock);
                            formBuilder.AddAttribute(172, "regionalVocab", regionalVocab);
                            formBuilder.AddAttribute(173, "renameFields", renameFields);
                            formBuilder.AddAttribute(174, "nameOfString", "ReorderLevel");
                            formBuilder.AddAttribute(175, "defaultNameOfString", "Reorder Level");
                            formBuilder.AddAttribute(176, "blurredPassMS", setMessageStore);
                            formBuilder.AddAttribute(177, "CustomNumericValue", PageData.ReorderLevel);
                            // Reorder level also binds directly to PageData; openDialog has
                            // already turned null into 0 for existing records.
                            formBuilder.AddAttribute(178, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { PageData.ReorderLevel = value; }));
                            formBuilder.CloseComponent();
                        }
                        else if (permMethods.isAdmin())
                        {
                            formBuilder.OpenElement(179, "div");
                            formBuilder.AddAttribute(180, "class", "col-md");
                            formBuilder.OpenComponent<RenameFieldGen>(181);
                            formBuilder.AddAttribute(182, "updatedField", fieldUpdated);
                            formBuilder.AddAttribute(183, "entityType", PageData.GetType());
                            formBuilder.AddAttribute(184, "regionalVocab", regionalVocab);
                            formBuilder.AddAttribute(185, "renameFields", renameFields);
                            formBuilder.AddAttribute(186, "defaultValue", "Reorder Level");
                            formBuilder.AddAttribute(187, "nameOfString", "ReorderLevel");
                            formBuilder.CloseComponent();
                            formBuilder.CloseElement();
                        }
                        formBuilder.CloseElement();

                        formBuilder.CloseElement();

                        // The validation summary and Save button appear only outside edit layout.
                        // The button submits the EditForm, which validates and then calls
                        // HandleValidSubmit or HandleInValidSubmit.
                        if (!_isEditing)
                        {
                            formBuilder.OpenComponent<ValidationSummary>(188);
                            formBuilder.CloseComponent();
                            formBuilder.AddMarkupContent(189, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                        }

                        formBuilder.CloseElement();
                    }));
                    contentBuilder.AddComponentReferenceCapture(190, value => mainForm = (EditForm)value);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                // Centres the dialog both ways.
                dialogBuilder.OpenComponent<DialogPositionData>(192);
                dialogBuilder.AddAttribute(193, "X", "center");
                dialogBuilder.AddAttribute(194, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(195, value => DialogObjP = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Inline style block that includes the ToastTopE class used by the error toast; it
            // also sets height and overflow rules on html and body, which act on the whole page
            // while this component is rendered.
            builder.AddMarkupContent(197, "<style>\n        html,\n        body,\n        #container {\n            height: 100%;\n            overflow: hidden;\n            width: 100%;\n        }\n\n\n        tempInvis {\n            visibility: hidden;\n        }\n\n        .DialogClassIPDP {\n            max-width: 450px;\n        }\n\n        #defaultDialog table,\n        #defaultDialog th,\n        #defaultDialog td {\n            border: 1px solid #D8D8D8;\n            border-collapse: collapse;\n        }\n\n\n        .ToastTop {\n            background-color: forestgreen !important;\n        }\n\n        .ToastTopE {\n            background-color: orangered !important;\n        }\n\n        #container {\n            height: 365px;\n        }\n\n        #defaultDialog .e-dialog .e-footer-content {\n            padding: 0px 10px 10px;\n        }\n\n        #target {\n            min-height: 450px;\n            height: 100%;\n        }\n\n        .e-dialog .e-dlgcontent {\n            padding: 10px 16px 10px;\n        }\n\n        .e-radio + label .e-label {\n            line-height: 18px;\n        }\n\n        td {\n            padding: 4px;\n        }\n    </style>");
        }

        #endregion

        #region Terminate

        /// <summary>
        /// Disposes only the .NET object reference and clears no collections.
        /// </summary>
        public async void DisposeOld()
        {



            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears every collection this component holds and releases the .NET object reference; it
        /// runs the same steps as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _nominalCodes?.Clear();
            _warehouses?.Clear();
            _warehousesToDisplay?.Clear();
            _warehousesBins?.Clear();
            _warehousesBinsToDisplay?.Clear();
            // Clearing empties these instances themselves, including any collection a child
            // dropdown received as its DataSource.
            ActionItems?.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same clean-up as DisposeAsync for the synchronous dispose path.
        /// </summary>
        public void Dispose()
        {
            _nominalCodes?.Clear();
            _warehouses?.Clear();
            _warehousesToDisplay?.Clear();
            _warehousesBins?.Clear();
            _warehousesBinsToDisplay?.Clear();
            ActionItems?.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Nested holder pairing a nullable hierarchy definition ID with a nullable name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string? Name { get; set; }
        }

        #endregion

    }


}
