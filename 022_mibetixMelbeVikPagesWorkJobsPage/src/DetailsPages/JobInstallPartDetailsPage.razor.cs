/*
 * Drives a dialog for one stock line on a job that is being installed as a part. It loads the
 * selected QuickStockSelection and fills warehouse, bin and job-asset lists from the server. From
 * the item's serial number it creates or deactivates an asset, and it links the item's traceable
 * record to a chosen job asset. openDialog is the entry point: it stores the selection and job ID
 * in curS and jobIDs, which the later loaders read, then loads data, checks the serial and shows
 * DialogObjP. SaveItemDetails hides the dialog and returns PageData through dialogClosed, and each
 * server call first runs httpService.setToken and uses System.Text.Json with reference
 * preservation.
 */
#nullable disable
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Net.Http;
using Syncfusion.Blazor.Buttons;
using System.Collections.ObjectModel;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsAuthCore;
using Microsoft.AspNetCore.Components.Forms;
using MatBlazor;
using System.ComponentModel.DataAnnotations;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using DropDownMenuItem = Syncfusion.Blazor.SplitButtons.DropDownMenuItem;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public partial class JobInstallPartDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Properties

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Filled on the first render from /getProfileData, so it is null before that render
        /// finishes.
        /// </summary>
        public ProfileData profileData { get; set; }

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// OnAfterRenderAsync copies this into isVisEx on the first render only; later values
        /// passed by the parent do not reach isVisEx through that copy.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }


        /// <summary>
        /// Cascaded by name; OnParametersSetAsync copies it into _isEditing each time parameters
        /// are set.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// exvisCheckChanged invokes this directly whenever the checkbox reports a value, passing
        /// the checked state and PanelGUID, so the parent has to supply it.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        bool _isEditing { get; set; }


        /// <summary>
        /// The job activity line this dialog works on; it goes into the create and deactivate
        /// payloads, and its Activity's ClientCref and CustomerCref decide whether an asset may be
        /// created.
        /// </summary>
        [Parameter]
        public Activities_Items actItem { get; set; }

        [Parameter]
        public string PanelGUID { get; set; }

        bool _isEnterprise { get; set; }
        bool _isHierarchy { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; } = default!;

        [Parameter]
        public Action<bool> contactCreated { get; set; }


        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Invoked by SaveItemDetails with PageData after the dialog is hidden, so the parent
        /// receives the edited selection.
        /// </summary>
        [Parameter]
        public Action<QuickStockSelection> dialogClosed { get; set; }
        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        DotNetObjectReference<JobInstallPartDetailsPage> ObjectReference;

        public bool firstNameField { get; set; } = false;
        public bool isVisEx { get; set; }



        #endregion
        #region EditClickedEvent
        /// <summary>
        /// Set by openDialog: true when no asset with the item's serial number was found, false
        /// when one exists.
        /// </summary>
        public bool installStatus = false;
        /// <summary>
        /// Static, so every instance of this component in the process shares one value; each
        /// instance's first render overwrites it from /GetAIStatus.
        /// </summary>
        private static bool aistatus = false;

        /// <summary>
        /// Static like aistatus and shared the same way; each first render overwrites it from
        /// /GetAssetsStatus.
        /// </summary>
        private static bool assstatus = false;
        private bool isNew = false;
        private long? roT = null;
        private bool? isDE = null;
        /// <summary>
        /// The current warehouse and bin. setDataSources seeds both from PageData.BinItem, VChange
        /// may move BinID to the first bin of a new list, and VChangeBin turns the pair into
        /// PageData.BinItemID.
        /// </summary>
        public long? WarehouseID { get; set; } = null;
        public long? BinID { get; set; } = null;
        /// <summary>
        /// setJobsAssets replaces this with a new collection instead of changing the old one, so
        /// anything bound to it must read the property again after a reload.
        /// </summary>
        public ObservableCollection<Activities_Items_Assets> _jobAssets { get; set; } = new ObservableCollection<Activities_Items_Assets>();
        public List<MiniAsset> AssetsL { get; set; } = new List<MiniAsset>();
        /// <summary>
        /// The full warehouse list from setWarehouses; _warehousesToDisplay holds the subset whose
        /// InActive is false or null.
        /// </summary>
        public ObservableCollection<Warehouses> _warehouses { get; set; } = new ObservableCollection<Warehouses>();
        public ObservableCollection<Warehouses> _warehousesToDisplay { get; set; } = new ObservableCollection<Warehouses>();
        /// <summary>
        /// Bins from setWarehousesBins; _warehousesBinsToDisplay holds the subset whose InActive is
        /// false or null.
        /// </summary>
        public ObservableCollection<WarehouseBins> _warehousesBins { get; set; } = new ObservableCollection<WarehouseBins>();
        public ObservableCollection<WarehouseBins> _warehousesBinsToDisplay { get; set; } = new ObservableCollection<WarehouseBins>();
        /// <summary>
        /// setDataForPage clears this before adding, so after a supplier lookup it holds a single
        /// entry: the supplier summary, or an empty MiniCustomer when the lookup returns null.
        /// </summary>
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        private DropDownListField<MiniTaxCodes> TaxCodeDD;
        private PriceBandsDDDialog<PriceBands> priceBandsDDDialog;

        /// <summary>
        /// Shows the titled messages raised by the serial-number flow in listViewItemClicked.
        /// </summary>
        AlertDialog AlertDialogs;


        /// <summary>
        /// Shown at the end of openDialog and hidden by SaveItemDetails before dialogClosed runs.
        /// </summary>
        SfDialog DialogObjP;
        EditForm mainForm;

        private SfDropDownList<long?, Activities_Items_Assets> AssetsDD;
        private SfCheckBox<bool?> expanderCheckbox;
        SfToast ToastObjE;
        public mibetix.shared.ModelsCore.QuickStockSelection pageDataEntity;

        /// <summary>
        /// Replaced in setDataSources by the selection passed to openDialog; serial, stock, bin and
        /// asset fields are read from it throughout.
        /// </summary>
        public QuickStockSelection PageData { get; set; } = new QuickStockSelection();

        private string textVal { get; set; }
        private bool enableds = true;
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();


        public bool Checked { get; set; } = true;

        public bool isLookingUp;
        /// <summary>
        /// Set to true on the first render.
        /// </summary>
        public bool CanRenderDetails;

        #endregion
        #region Protectedmethodsmainform
        /// <summary>
        /// Shown at the start and hidden at the end of the serial-number create and uninstall
        /// flows.
        /// </summary>
        SfSpinner SpinnerObj;
        DropDownListFieldLong<Warehouses> warehousesDD;
        DropDownListFieldLong<WarehouseBins> warehousesBinsDD;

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
        /// Builds an attribute set for form inputs: it holds disabled=true when the user's
        /// permissions lack EditJobs, and is empty otherwise, so inputs stay enabled.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditJobs)
            {
                attributes.Add("disabled", true);
            }
            return attributes;
        }

        /// <summary>
        /// The selection passed to openDialog. setWarehousesBins only does its second stage while
        /// this is non-null, so bins are not loaded before openDialog has run.
        /// </summary>
        private QuickStockSelection curS;
        /// <summary>
        /// The job ID from openDialog, appended to the /SearchJobAssets2 query; for example 42
        /// gives "/SearchJobAssets2?ParentID=42", and null appends nothing after "ParentID=".
        /// </summary>
        private long? jobIDs;

        /// <summary>
        /// True when an asset with the item's serial exists (openDialog) or was just created
        /// (listViewItemClicked); the uninstall flow sets it back to false.
        /// </summary>
        bool isAlreadyAsset = false;
        /// <summary>
        /// Posts actItem and PageData to /DeactivateAssetForQuoteItem and reads a bare JSON boolean
        /// back. It then clears isAlreadyAsset and reloads the job assets, so the list reflects the
        /// server's state after the call.
        /// </summary>
        public async void listViewItemUninstallClicked(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            await SpinnerObj.ShowAsync();

            var adata = new deactivateQuoteItemData
            {
                ai = actItem,
                qss = PageData,
                needalert = true,
                qi = null
            };
            await httpService.setToken();

            // A default CancellationToken is the same as CancellationToken.None: it cannot be
            // cancelled, so the request ends only by completing, failing or timing out in
            // HttpClient.
            System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();
            // Preserve writes and reads $id/$ref metadata so object graphs with shared or circular
            // references round-trip; MaxDepth 128 raises the default nesting limit of 64, and
            // property names match case-sensitively.
            var serializerOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var itss = await _httpClient.PostAsJsonAsync("/DeactivateAssetForQuoteItem", adata, serializerOptions, cancellation);
            var vals = await itss.Content.ReadFromJsonAsync<bool>(serializerOptions);

            isAlreadyAsset = false;

            await setJobsAssets();
            StateHasChanged();
            await SpinnerObj.HideAsync();
        }
        /// <summary>
        /// Creates an asset from the item's serial number. An empty serial raises the "Serial
        /// Required!" alert. Otherwise the serial is looked up, and an asset is created only when
        /// none exists, actItem is set and the job has a client or customer reference.
        /// </summary>
        public async void listViewItemClicked(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            await SpinnerObj.ShowAsync();
            // Only the exact empty string raises the alert here; a null SerialNumber goes on to
            // the lookup.
            if (PageData.SerialNumber != "")
            {
                await httpService.setToken();

                System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();

                var serializerOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var itss = await _httpClient.PostAsJsonAsync("/GetAssetBySerial", PageData.SerialNumber, serializerOptions, cancellation);
                var _gButton = await itss.Content.ReadFromJsonAsync<Assets>(serializerOptions);
                // A null result means the server found no asset with this serial; actItem must
                // also be present to build the create payload.
                if (_gButton == null && actItem != null)
                {
                    // At least one of ClientCref or CustomerCref must be set; with neither, the
                    // alert below asks for a customer or site.
                    if (actItem.Activity.ClientCref != null || actItem.Activity.CustomerCref != null)
                    {
                        await httpService.setToken();

                        System.Threading.CancellationToken cancellation2 = new System.Threading.CancellationToken();

                        var adata = new createAssetQuoteItemData
                        {
                            ai = actItem,
                            qss = PageData,
                            needalert = true,
                            qi = null
                        };
                        var serializerOptions2 = new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The reply is read as a bare boolean, and the steps below run after it is
                        // read.
                        var itss2 = await _httpClient.PostAsJsonAsync("/CreateAssetForQuoteItem", adata, serializerOptions2, cancellation2);
                        var vals2 = await itss2.Content.ReadFromJsonAsync<bool>(serializerOptions);

                        isAlreadyAsset = true;
                        // Clearing the selected asset leaves the asset dropdown empty after the
                        // reload, so SaveItemDetails skips the traceable-item update until the
                        // user picks one.
                        PageData.InstallPartAssetID = null;
                        await setJobsAssets();
                        StateHasChanged();
                    }
                    else
                    {
                        AlertDialogs.openDialog("Customer selection required", "Job must have a customer and/or site.");
                    }
                }
                else
                {
                    // This branch runs both when an asset with the serial already exists and when
                    // actItem is null.
                    AlertDialogs.openDialog("Already exists!", "An asset with this serial number already exists.");
                }
            }
            else
            {
                AlertDialogs.openDialog("Serial Required!", "This item requires a serial number to be set.");

            }
            await SpinnerObj.HideAsync();
        }
        /// <summary>
        /// Loads the job's assets for jobIDs and replaces _jobAssets with them; openDialog must
        /// have set jobIDs first for the query to name the job.
        /// </summary>
        public async System.Threading.Tasks.Task setJobsAssets()
        {
            await httpService.setToken();

            System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();

            var serializerOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var _jobAssetsList = await _httpClient.GetFromJsonAsync<List<Activities_Items_Assets>>("/SearchJobAssets2?ParentID="+ jobIDs,
              serializerOptions, cancellation);
            _jobAssets = new ObservableCollection<Activities_Items_Assets>(_jobAssetsList);
        }

        #region warehouses values
        /// <summary>
        /// Handles a warehouse change. The bins are reloaded from WarehouseID rather than from
        /// args, so the bound property must already hold the new warehouse. If the current BinID is
        /// not among the new bins, the first bin is chosen; for example, with bins 5 and 7, BinID 9
        /// becomes 5, while BinID 7 stays.
        /// </summary>
        public async void VChange(long? args)
        {
            await setWarehousesBins();
            if (_warehousesBins != null)
            {
                if (_warehousesBins.Count() > 0)
                {
                    if (!_warehousesBins.Any(x => x.BinID == BinID))
                    {
                        BinID = _warehousesBins.FirstOrDefault().BinID;
                    }
                }
            }
            StateHasChanged();
        }
        /// <summary>
        /// Resolves PageData.BinItemID for the current stock, warehouse and bin through
        /// /GetAllowedWarehousesForStockItemWHandBin. If the stock, warehouse or bin is missing, it
        /// sets BinItemID to null. It re-renders only when the bin list is non-empty.
        /// </summary>
        public async void VChangeBin(long? args)
        {
            if (PageData.StockID.HasValue)
            {

                if (WarehouseID != null)
                {
                    if (BinID != null)
                    {
                        whBinAllocatedModel whb = new whBinAllocatedModel
                        {
                            stockID = PageData.StockID.Value,
                            binid = BinID.Value,
                            whid = WarehouseID.Value
                        };
                        await httpService.setToken();

                        System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();

                        var serializerOptions = new System.Text.Json.JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The inner await gets the POST response; the outer await reads its body
                        // as a Warehouse_BinItems, whose WarehouseBinItemID becomes the item's bin
                        // link.
                        var _newitem = await (await _httpClient.PostAsJsonAsync("/GetAllowedWarehousesForStockItemWHandBin", whb, serializerOptions, cancellation)).Content.ReadFromJsonAsync<Warehouse_BinItems>(serializerOptions);
                        PageData.BinItemID = _newitem.WarehouseBinItemID;
                    }
                    else
                    {
                        PageData.BinItemID = null;
                    }
                }
                else
                {
                    PageData.BinItemID = null;
                }
            }
            else
            {
                PageData.BinItemID = null;
            }
            if (_warehousesBins.Count > 0)
            {
                StateHasChanged();
            }
        }
        /// <summary>
        /// Runs only when PageData has a StockID, otherwise both warehouse lists keep their
        /// contents. For example, stock 15 requests "/GetAllowedWarehousesForStockItem?stockID=15".
        /// The reply is a list of allowed bin items.
        /// </summary>
        public async System.Threading.Tasks.Task setWarehouses()
        {



            if (PageData.StockID != null)
            {
                await httpService.setToken();

                System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();

                var serializerOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var _mwarehouses = await _httpClient.GetFromJsonAsync<List<Warehouse_BinItems>>("/GetAllowedWarehousesForStockItem?stockID=" + PageData.StockID.Value.ToString(),
                    serializerOptions, cancellation);
                List<Warehouses> newwarehouses = new List<Warehouses>();
                // One Warehouse is taken per returned entry, with no de-duplication, so a
                // warehouse appears once for each entry the server returns for it.
                foreach (var i in _mwarehouses)
                {
                    newwarehouses.Add(i.Warehouse);
                }
                _warehouses = new ObservableCollection<Warehouses>(newwarehouses);
                _warehousesToDisplay = new ObservableCollection<Warehouses>(_warehouses.Where(x => x.InActive != true || x.InActive == null));

            }
        }
        /// <summary>
        /// Copies the warehouse and bin IDs from the given bin item into WarehouseID and BinID; it
        /// does no awaiting and returns true.
        /// </summary>
        public async Task<bool> setDefaultWarehouse(Warehouse_BinItems whbi)
        {
            WarehouseID = whbi.WarehouseID;
            BinID = whbi.BinID;


            return true;
        }


        /// <summary>
        /// Works in two stages. It first collects the Bin of each allowed bin item for PageData's
        /// stock. When curS is set, it loads the Stock record for curS.StockID. It then posts that
        /// record, WarehouseID and the allowed bins to
        /// /GetBinsForWarehouseBinsItemsThatAreNotAssigned. The server's answer becomes the bin
        /// list.
        /// </summary>
        public async System.Threading.Tasks.Task setWarehousesBins()
        {


            if (PageData.StockID != null)
            {
                await httpService.setToken();

                System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();

                var serializerOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var allowedBinItems = await _httpClient.GetFromJsonAsync<List<Warehouse_BinItems>>("/GetAllowedWarehousesForStockItem?stockID=" + PageData.StockID.Value.ToString(),
                    serializerOptions, cancellation);
                List<WarehouseBins> allowedBins = new List<WarehouseBins>();
                foreach (var i in allowedBinItems)
                {
                    allowedBins.Add(i.Bin);
                }


                // Without curS the allowed bins gathered above are not stored, and both bin lists
                // keep their previous contents.
                if (curS != null)
                {
                    await httpService.setToken();

                    System.Threading.CancellationToken cancellation2 = new System.Threading.CancellationToken();

                    var serializerOptions2 = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    var stockRecord = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID="+ curS.StockID.Value.ToString(),
                    serializerOptions2, cancellation2);
                    getBinsForWHBINITNOTASS  argu = new getBinsForWHBINITNOTASS
                    {
                        warehouseID = WarehouseID,
                        s = stockRecord,
                        a = allowedBins
                    };
                    await httpService.setToken();

                    System.Threading.CancellationToken cancellation3 = new System.Threading.CancellationToken();

                    var serializerOptions3 = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The inner await gets the POST response and the outer await reads it as the
                    // bin list; the display list then drops bins whose InActive is true.
                    var warehouseBins = new ObservableCollection<WarehouseBins>(await (await _httpClient.PostAsJsonAsync("/GetBinsForWarehouseBinsItemsThatAreNotAssigned", argu,
                        serializerOptions3, cancellation3)).Content.ReadFromJsonAsync<List<WarehouseBins>>(serializerOptions3));
                    
                    _warehousesBins = warehouseBins;
                    _warehousesBinsToDisplay = new ObservableCollection<WarehouseBins>(warehouseBins.Where(c => c.InActive != true || c.InActive == null));
                }
            }
        }


        /// <summary>
        /// Runs after the warehouse dialog closes: it reloads warehouses, hands the filtered list
        /// to warehousesDD through triggerBinding2, then re-renders.
        /// </summary>
        public async void warehousesDDDialogClosed(bool args)
        {
            await setWarehouses();
            warehousesDD.triggerBinding2(_warehousesToDisplay);
            StateHasChanged();
        }
        /// <summary>
        /// Same as the warehouse case, but reloads bins for the current WarehouseID and hands the
        /// filtered bin list to warehousesBinsDD.
        /// </summary>
        public async void warehousesBinsDDDialogClosed(bool args)
        {
            await setWarehousesBins();
            warehousesBinsDD.triggerBinding2(_warehousesBinsToDisplay);
            StateHasChanged();


        }

        #endregion
        #region stockAsset
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }



        public string defVal = "";
        public string nameOfString = "";


        public async void setMessageStore(EditContext args, string fieldN)
        {


        }

        private bool selDD = false;


        public async void diaClose(CloseEventArgs arsg)
        {

        }




        private int?[] selectVals;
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
        public async void diagClosedAlert(bool args)
        {

            StateHasChanged();
        }

        #endregion

        #region SharedMethods
        /// <summary>
        /// Entry point for the dialog. The selection and job ID are stored first because
        /// setJobsAssets and setWarehousesBins read jobIDs and curS. Next it clears the asset and
        /// supplier lists, loads page data and dropdown sources, then looks the serial up. For
        /// example, a found asset gives isAlreadyAsset true and installStatus false, after which
        /// the dialog is shown.
        /// </summary>
        public async void openDialog(QuickStockSelection s,long? jobID)
        {

            curS = s;
            jobIDs = jobID;
            AssetsL.Clear();
            CustomersSuppliers.Clear();
            await setDataForPage(s);
            // setDataSources loads dropdown sources before it replaces PageData, so this later
            // call is the one that loads warehouses and job assets for the new selection.
            await setDropdownSources();
            await httpService.setToken();

            System.Threading.CancellationToken cancellation0 = new System.Threading.CancellationToken();

            var serializerOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var itss = await _httpClient.PostAsJsonAsync("/GetAssetBySerial",PageData.SerialNumber, serializerOptions, cancellation0);
            var _gButton = await itss.Content.ReadFromJsonAsync<Assets>(serializerOptions);
            if(_gButton != null)
            {
                isAlreadyAsset = true;
                installStatus = false;
            }
            else
            {
                isAlreadyAsset = false;
                installStatus = true;
            }
            await DialogObjP.ShowAsync();
        }

        /// <summary>
        /// When an asset is selected, it finds that job-asset row and PUTs the row's AssetID and
        /// the item's WhBinTraceableItemId to /UpdateTraceableItem. In every case it then hides the
        /// dialog and passes PageData to dialogClosed.
        /// </summary>
        public async void SaveItemDetails()
        {

            if (PageData.InstallPartAssetID != null)
            {
                var jobAssetSelected = _jobAssets.FirstOrDefault(x=>x.ActivitiesItemsAssetID == PageData.InstallPartAssetID);
                updateTracedata updt = new updateTracedata
                {
                    assetID = jobAssetSelected.AssetID,
                    item = PageData.WhBinTraceableItemId
                };
                await httpService.setToken();

                System.Threading.CancellationToken cancellation2 = new System.Threading.CancellationToken();

                var serializerOptions2 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var result = await (await _httpClient.PutAsJsonAsync("/UpdateTraceableItem", updt, serializerOptions2, cancellation2)).Content.ReadFromJsonAsync<bool>(serializerOptions2);
            }

            await DialogObjP.HideAsync();
            dialogClosed(PageData);
        }
        async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        private bool avoidSaveOnEnter = false;
        /// <summary>
        /// Sets avoidSaveOnEnter when Enter is pressed; other keys leave the flag as it is.
        /// </summary>
        public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        /// <summary>
        /// Writes the asset link as soon as an asset is picked, with the same /UpdateTraceableItem
        /// payload SaveItemDetails sends. It returns early when args matches no loaded job asset,
        /// for example when the selection is cleared to null.
        /// </summary>
        async Task ValueChange(long? args)
        {
            var jobAssetSelected = _jobAssets.FirstOrDefault(x => x.ActivitiesItemsAssetID == args);
            if (jobAssetSelected == null)
            {
                return;
            }
            updateTracedata updt = new updateTracedata
            {
                assetID = jobAssetSelected.AssetID,
                item = PageData.WhBinTraceableItemId
            };
            await httpService.setToken();

            System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();

            var serializerOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await (await _httpClient.PutAsJsonAsync("/UpdateTraceableItem", updt, serializerOptions, cancellation)).Content.ReadFromJsonAsync<bool>(serializerOptions);
        }
        #endregion
        #region Overrides
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public Stock selContact { get; set; }


        protected override async Task OnInitializedAsync()
        {

        }


        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Re-renders the component; the first render awaits it before the load delay.
        /// </summary>
        private async Task loadActionList()
        {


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
        private string target { get; set; } = "#containerSpin";
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
        /// <summary>
        /// When the selection has a SupplierID, it fetches that customer and reduces it to a
        /// MiniCustomer, or adds an empty MiniCustomer if the lookup returns null. It then calls
        /// setDataSources whether or not a supplier was loaded, and returns true.
        /// </summary>
        public async Task<bool> setDataForPage(QuickStockSelection selectedInventory)
        {

            if (selectedInventory != null)
            {
                if (selectedInventory.SupplierID != null)
                {
                    await httpService.setToken();

                    System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();

                    var serializerOptions = new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var _mSupplier = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + selectedInventory.SupplierID.ToString(),
                      serializerOptions, cancellation);
                    CustomersSuppliers.Clear();
                    if (_mSupplier != null)
                    {
                        CustomersSuppliers.Add(new MiniCustomer()
                        {

                            CustomerRef = _mSupplier.CustomerRef,
                            CustomerName = _mSupplier.CustomerNameFull,
                            BillingAddress1 = _mSupplier.BillingAddress1,
                            BillingEmail = _mSupplier.BillingEmail,
                            CustomerID = _mSupplier.CustomerID,
                            BillingZipCode = _mSupplier.BillingZipCode,
                            Phone = _mSupplier.Phone
                        });
                    }
                    else
                    {
                        CustomersSuppliers.Add(new MiniCustomer());
                    }
                }
            }
            await setDataSources(selectedInventory);
            return true;
        }
        /// <summary>
        /// Keeps _isEditing in step with the cascaded isEditing each time the parent passes
        /// parameters.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Loads dropdown sources, then makes the given selection the page data. If the selection
        /// carries a BinItem, it seeds WarehouseID and BinID from it, then re-renders.
        /// </summary>
        public async Task<bool> setDataSources(QuickStockSelection selectedContacts)
        {
            await setDropdownSources();

            PageData = selectedContacts;
            if(PageData.BinItem != null)
            {
                WarehouseID = PageData.BinItem.WarehouseID;
                BinID = PageData.BinItem.BinID;
            }
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Loads warehouses and job assets only; bins are loaded later by VChange or by the bin
        /// dialog's close handler.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setWarehouses();
            await setJobsAssets();
            return true;
        }
        /// <summary>
        /// Toggles isVisEx instead of copying args.Checked, so it matches the checkbox only if the
        /// two started in step; for example, false becomes true when the box is checked. The parent
        /// is told the new state only when Checked has a value.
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
        #endregion
        public async void stockCreated(bool refresh, Stock stock)
        {


        }
        /// <summary>
        /// On the first render only, it creates the .NET object reference, copies isVisExp and
        /// allows details to render. It then loads the profile and the two status flags in
        /// sequence, each with a fresh token. After that it waits 1500 ms before clearing notloaded
        /// and re-rendering.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                // Resets the parameter locally; the parent can set it again with its next
                // parameter update.
                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                }
                await httpService.setToken();

                System.Threading.CancellationToken cancellation = new System.Threading.CancellationToken();

                var serializerOptions = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData",
                    serializerOptions, cancellation);

                await httpService.setToken();

                System.Threading.CancellationToken cancellation2 = new System.Threading.CancellationToken();

                var serializerOptions2 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus",
                    serializerOptions2, cancellation2);

                await httpService.setToken();

                System.Threading.CancellationToken cancellation3 = new System.Threading.CancellationToken();

                var serializerOptions3 = new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus",
                    serializerOptions3, cancellation3);



                await loadActionList();
                // Keeps notloaded true for at least 1.5 seconds after the three requests and
                // loadActionList finish.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }

        }

        #endregion





        public async void setFocused(bool args)
        {


        }

        #region OnParams
        /// <summary>
        /// Releases only the .NET object reference; unlike Dispose and DisposeAsync, it leaves the
        /// lists as they are.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        #endregion
        /// <summary>
        /// Clears every list this component fills and releases the .NET object reference, doing the
        /// same work as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            AssetsL.Clear();
            _warehouses.Clear();
            _warehousesToDisplay.Clear();
            _warehousesBins.Clear();
            _warehousesBinsToDisplay.Clear();
            CustomersSuppliers.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears the same lists and releases the same reference as DisposeAsync, so either
        /// disposal path leaves the component empty.
        /// </summary>
        public async void Dispose()
        {

            AssetsL.Clear();
            _warehouses.Clear();
            _warehousesToDisplay.Clear();
            _warehousesBins.Clear();
            _warehousesBinsToDisplay.Clear();
            CustomersSuppliers.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
