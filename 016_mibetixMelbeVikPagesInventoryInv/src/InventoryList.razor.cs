/*
 * Blazor page component at /Objects/InventoryPages/InventoryList that lists stock items in a
 * Syncfusion grid and reacts to the dialogs opened from it. It holds references to the grid, the
 * toolbar and filter dropdowns, filter values, column-visibility flags and the lookup collections
 * that feed the filters. The create, delete, clone, details and movement dialogs report back
 * through the public callback methods below. Those callbacks either fetch one record from
 * /GetStockForListById and patch it into the grid, or reload the whole list through
 * quickViewUpdateAsync using the current quick-view value. A page spinner is shown when a dialog
 * closes and hidden once the list or row has been refreshed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using Syncfusion;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Buttons;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using System.Collections.ObjectModel;
using System.Net.Http.Json;


namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages
{
    

    [Route("/Objects/InventoryPages/InventoryList")]
    public partial class InventoryList : ComponentBase, IDisposable, IAsyncDisposable
    {
        DotNetObjectReference<InventoryList> ObjectReference;
        /// <summary>
        /// Sent as the ID query value to /GetRenameFieldsForModule in getFieldRN, so renamed field
        /// labels are fetched for this module name.
        /// </summary>
        string modName = "Stock";



        /// <summary>
        /// Grid reference set by the markup. detailsDialogClosed uses it to patch a single row when
        /// it is non-null and otherwise falls back to a full reload. deleteDialogClosed calls it
        /// without a null check.
        /// </summary>
        SfGrid<Stock> mainDataGrid;

        ToolbarItem ExcelExport;
        ToolbarItem PrintExport;
        ToolbarItem BatchOperations;
        ToolbarItem columnChooser;
        SfDropDownButton ExportOperationsDD;
        SfDropDownButton BatchOperationsDD;
        SfDropDownButton DDfilter;


        SfDropDownList<string, Filter> QuickViewDD;
        SfDropDownList<string, Filter> rowFilterDD;
        private SfDropDownList<int?, StockTypeL> inventoryTypeFilterDD;
        private SfDropDownList<string, StockCategory> inventoryCategoryFilterDD;
        private SfDropDownList<string, StockListCategory> inventoryListCategoryFilterDD;
        private SfDropDownList<string, StockListSubCategory> inventorySubListCategoryFilterDD;
        private SfDropDownList<string, StockPriceList> inventoryPriceListFilterDD;
        private SfDropDownList<string, Customers> inventoryManufacturerFilterDD;
        CustSupDropDownListField manDDList;
        private SfListBox<string[], Stock> gridList;
        private SfDropDownList<string, Warehouses> inventoryWarehouseFilterDD;
        SfDropDownList<bool?, BoolFilter> OnRepairValDD;
        SfDropDownList<bool?, BoolFilter> OnSiteValDD;
        SfDropDownList<bool?, BoolFilter> OnHireValDD;
        SfDropDownList<bool?, BoolFilter> IsVehicleValDD;
        SfDropDownList<bool?, BoolFilter> IsEquipmentValDD;
        SfDropDownList<bool?, BoolFilter> InWarrantyValDD;
        SfDropDownList<bool?, BoolFilter> InOtherWarrantyValDD;
        SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;
        /// <summary>
        /// Hierarchy and tag filter values. A null hierarchy and an empty tag are their unset
        /// states.
        /// </summary>
        public int? HierarchyVal = null;
        public string TagVal = "";
        SfButton newButton;
        SfTextBox searchBox;
        SfSwitch<bool> hasContract;
        public bool hasContractBool { get; set; } = false;
        SfToast ToastObj2;
        private String ToastContent { get; set; }
        private string ToastContent2 { get; set; }

        InventoryCreate CreateDialog;
        public object InventoryIDEditParams;
        SfDropDownList<int?, MiniCustomer> manFilterDD;
        SfDropDownList<int?, MiniCustomer> plFilterDD;
        /// <summary>
        /// Column-visibility flags, one per grid column. Columns whose flag starts true show on
        /// first render; the rest start hidden until the user enables them.
        /// </summary>
        public bool IDColumn { get; set; } = true;
        public bool ReferenceColumn { get; set; } = true;
        public bool NameColumn { get; set; } = true;
        public bool DescriptionColumn { get; set; } = true;
        public bool CategoryColumn { get; set; } = true;
        public bool Category1Column { get; set; } = false;
        public bool CategoryListColumn { get; set; } = true;
        public bool CategorySubListColumn { get; set; } = true;
        public bool PriceListColumn { get; set; } = false;
        public bool UnitsColumn { get; set; } = true;
        public bool CatalogueNumberColumn { get; set; } = true;
        public bool StockTypeColumn { get; set; } = false;
        public bool DefaultSupplierColumn { get; set; } = false;
        public bool AltStockID1Column { get; set; } = false;
        public bool AltStockID2Column { get; set; } = false;
        public bool AltStockID3Column { get; set; } = false;
        public bool AltSup1Column { get; set; } = false;
        public bool AltSup2Column { get; set; } = false;
        public bool AltSup3Column { get; set; } = false;
        public bool StockPriceColumn { get; set; } = false;
        public bool CostColumn { get; set; } = false;
        public bool BuyingAllowedColumn { get; set; } = false;
        public bool SellingAllowedColumn { get; set; } = false;
        public bool LeadTimeColumn { get; set; } = false;
        public bool ManufacturerColumn { get; set; } = false;
        public bool SupplierColumn { get; set; } = false;
        public bool ManufactuerReferenceColumn { get; set; } = false;
        public bool BarcodeColumn { get; set; } = true;
        public bool AvailbleColumn { get; set; } = true;
        public bool CountAllocatedColumn { get; set; } = false;
        public bool CountInWarehouseColumn { get; set; } = false;
        public bool CountOnOrderColumn { get; set; } = false;

        public bool Spare1Column { get; set; } = false;
        public bool Spare2Column { get; set; } = false;
        public bool Spare3Column { get; set; } = false;
        public bool Spare4Column { get; set; } = false;
        public bool SpareDate1Column { get; set; } = false;
        public bool SpareDate2Column { get; set; } = false;
        public bool SpareDateTime1Column { get; set; } = false;
        public bool SpareDateTime2Column { get; set; } = false;
        public bool SpareTime1Column { get; set; } = false;
        public bool SpareTime2Column { get; set; } = false;
        public bool SpareNum1Column { get; set; } = false;
        public bool SpareNum2Column { get; set; } = false;
        public bool SpareNum3Column { get; set; } = false;
        public bool SpareNum4Column { get; set; } = false;
        public bool SpareBool1Column { get; set; } = false;
        public bool SpareBool2Column { get; set; } = false;
        public bool SpareBool3Column { get; set; } = false;
        public bool SpareBool4Column { get; set; } = false;
        public bool SpareSelection1Column { get; set; } = false;
        public bool SpareSelection2Column { get; set; } = false;
        public bool SpareSelection3Column { get; set; } = false;
        public bool SpareSelection4Column { get; set; } = false;



        /// <summary>
        /// Set to true in OnInitializedAsync, so the New action starts disabled.
        /// </summary>
        public bool newDisabled = false;
        public AlertDialog AlertDialogs;
        public InventoryDetails DetailsDialog;
        InventoryDelete DeleteDialog;
        InventoryClone CloneDialog;
        InventoryMovementReport IMDialog;
        bool loaded = false;
        bool initited = false;
        int maxResults = 30;
        string searchText;
        SfSpinner? SpinnerObj;

        public string QuickViewVal;
        /// <summary>
        /// Page size held as a string so it matches the ID values in rowFilterData.
        /// detailsDialogClosed resets it to "10" when no quick view is stored.
        /// </summary>
        public string rowVal = "10";

        public DateTime? StartValue { get; set; }
        public DateTime? EndValue { get; set; }
        public string searchName { get; set; }
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool? OnRepairVal { get; set; } = null;
        public bool? OnSiteVal { get; set; } = null;
        public bool? OnHireVal { get; set; } = null;
        public bool? IsVehicleVal { get; set; } = null;
        public bool? IsEquipmentVal { get; set; } = null;
        public bool? InWarrantyVal { get; set; } = null;
        public bool? InOtherWarrantyVal { get; set; } = null;
        public int? InventoryTypeVal = null;
        public string InventoryCategoryVal = null;
        public string InventoryListCategoryVal = null;
        public string InventoryListSubCategoryVal = null;
        public string InventoryPriceListsVal = null;
        public int? ManufacturerVal = null;
        public int? PriceListVal = null;
        public string WarehouseVal = null;
        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> exportItems = new List<DropDownMenuItem>();


        /// <summary>
        /// Extra attributes passed to an input so typed text is displayed in upper case. This only
        /// changes the look, not the value.
        /// </summary>
        Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
        {
                    { "style", "text-transform: uppercase" }
        };
        /// <summary>
        /// Page-size choices for the rows dropdown. ID and Text are the same number, and the
        /// selected ID is what rowVal holds.
        /// </summary>
        private List<Filter> rowFilterData = new List<Filter> { new Filter { ID = "10", Text = "10" }, new Filter { ID = "20", Text = "20" }, new Filter { ID = "30", Text = "30" }, new Filter { ID = "40", Text = "40" }, new Filter { ID = "50", Text = "50" }, new Filter { ID = "75", Text = "75" }, new Filter { ID = "100", Text = "100" }, new Filter { ID = "150", Text = "150" }, new Filter { ID = "200", Text = "200" }, new Filter { ID = "300", Text = "300" } };
        /// <summary>
        /// Yes/No options for the nullable bool filters below. A null filter value means no option
        /// is chosen, so that condition is not applied.
        /// </summary>
        private List<BoolFilter> rowBoolFilterData = new List<BoolFilter> { new BoolFilter { BVal = true, Text = "Yes" }, new BoolFilter { BVal = false, Text = "No" } };
        /// <summary>
        /// Quick-view presets. QuickViewVal holds one of these IDs as a string and is passed
        /// through Convert.ToInt32 to quickViewUpdateAsync. For example, "View: Vehicles" is sent
        /// as 3. No preset has ID 7.
        /// </summary>
        public List<Filter> quickViewData = new List<Filter>
        {
           new Filter { ID = "1", Text = "View: All" },
           new Filter { ID = "2", Text = "View: Equipment" },
            new Filter { ID = "3", Text = "View: Vehicles" },
             new Filter { ID = "4", Text = "View: Consumables" },
             new Filter { ID = "5", Text = "View: Expenses" },
           new Filter { ID = "6", Text = "View: Services" },
           new Filter { ID = "8", Text = "View: Custom" },
        };

        public List<ListData> Data = new List<ListData>();
        public List<ListData> DataColumn = new List<ListData>();
        private String[] search;

        public int windowHeight;
        public int windowWidth;

        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();
        int countSuppliers = 0;
        int countRecentsuppliers = 0;
        public int CCg = 0;
        public bool canRenderDropdowns = true;
        bool shouldClose;
        bool isPressing;
        public bool Closed = false;
        /// <summary>
        /// Paging state. totalCount and noPages are decimals, so dividing a count by a page size
        /// keeps its fraction until it is rounded. currentPage is 1-based.
        /// </summary>
        decimal totalCount = 0;
        decimal noPages = 0;
        int currentPage = 1;
        public 
        List<int> pages;

        bool butdis = false;
        private ColumnsVisibility_StockList? columnsVisSettings;
        public bool InitialRender = true;

        public bool hasRendered = false;
        public bool IsFiltered = false;
        #region injections

        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        [Inject]
        public IJSRuntime JS { get; set; }
        public compDetailsData? company = new compDetailsData();
        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject]
        public NavigationManager uriHelper { get; set; }
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        WrapperSubscriptionDialog wrapSub;
        
        [Inject]
        private HttpClient _httpClient { get; set; }
        private ScreenSizeJSInterop? JSscreen { get; set; }
        public bool canshowSub = false;
        #endregion

        /// <summary>
        /// Lookup collections that feed the filter dropdowns. Those without an initialiser stay
        /// null until they are assigned.
        /// </summary>
        public ObservableCollection<StockTypeL> _stockTypes { get; set; } = new();
        public ObservableCollection<StockCategory> _stockCategory { get; set; } = new();
        public ObservableCollection<StockListCategory> _StockListCategory { get; set; }
        public ObservableCollection<StockListSubCategory> _StockListSubCategory { get; set; }
        public ObservableCollection<StockPriceList> _stockPriceLists { get; set; }
        public ObservableCollection<MiniCustomer> _stockManufacturer { get; set; } = new();
        public ObservableCollection<MiniCustomer> _stockPriceList { get; set; } = new();
        public ObservableCollection<Warehouses> _stockWarehouses { get; set; } = new();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new();
        public ObservableCollection<string> _tags { get; set; }
        public ObservableCollection<MiniUser> UsersL { get; set; } = new();
        public Countries companyCountry { get; set; } = new Countries();
        public List<RegionalVocab> regionalVocab { get; set; } = new List<RegionalVocab>();
        public ProfileData? profileData { get; set; } = new ProfileData();
        private string target { get; set; }
        public bool exportPerms { get; set; } = false;
        public List<RenameField> renameFields { get; set; } = new List<RenameField>();
        private bool _isEnterprise { get;set; }
        private bool _isHierarchy { get; set; }
        public bool isDisQB = false;
        public bool CanRender { get; set; } = false;
        public bool CanRenderCreate { get; set; } = false;
        public bool CanRenderDelete { get; set; } = false;
        public bool CanRenderClone { get; set; } = false;
        public bool CanRenderMovement { get; set; } = false;
        public bool CanRenderDetails { get; set; } = false;
        private bool isOpening;
        public List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }
        public List<Stock>? entityData { get; set; } = new List<Stock>();

        /// <summary>
        /// Rows bound to the grid. inventoryCreated inserts new items at index 0 here, so a new
        /// item appears at the top without a reload.
        /// </summary>
        public ObservableCollection<Stock> GridData { get; set; }
        public List<Stock> selectedConts { get; set; } = new List<Stock>();
        public long selectedCont { get; set; } = 0;
        public bool Clicked = false;
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        public int[] TotalValue = new int[] { 2 };
        private bool arefiltersOn { get; set; }
        /// <summary>
        /// Only disables the New action. Nothing is awaited, so this runs synchronously before the
        /// first render.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            newDisabled = true;
        }


        
        /// <summary>
        /// Date-range picker handler. It is async void, so exceptions from local storage are not
        /// returned to the caller. Both dates are stored and a re-render is requested only when
        /// both ends are set. Clearing the range updates the fields but leaves the previously
        /// stored dates in local storage.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;

            if (StartValue.HasValue && EndValue.HasValue)
            {
                await localStorage.SetItemAsync("searchInvListStartValue", StartValue);
                await localStorage.SetItemAsync("searchInvListEndValue", EndValue);
                StateHasChanged();
            }
        }
        /// <summary>
        /// Callback from the create dialog. It re-fetches the new item by StockID instead of
        /// inserting the passed object, so the row has the shape the list endpoint returns.
        /// </summary>
        public async void inventoryCreated(bool refresh, Stock stocks)
        {
            Stock w = new Stock();
            // Sets the auth token on the HTTP client; it must run before each API call, which is
            // why every fetch in this class is preceded by it.
            await httpService.setToken();
            // ReferenceHandler.Preserve lets the deserialiser rebuild $id/$ref references sent by
            // the server, and MaxDepth 128 allows deep object graphs. Because explicit options are
            // passed, property names must match case exactly.
            w = await _httpClient.GetFromJsonAsync<Stock>("/GetStockForListById?id=" + stocks.StockID.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            GridData.Insert(0, w);
            // A re-render is requested only when the list-box reference exists. Otherwise the
            // inserted row appears at the next render.
            if (gridList != null)
            {
                StateHasChanged();

            }
        }


        /// <summary>
        /// Callback from the delete dialog. It clears the grid selection first so no deleted row
        /// stays selected, closes any open details dialog, hides the batch controls, then reloads
        /// with the current quick view and empty text and null as the other two arguments.
        /// </summary>
        public async void deleteDialogClosed(List<Stock> refresh)
        {
            await mainDataGrid.ClearRowSelectionAsync();
            if (DetailsDialog != null) DetailsDialog.closedD(true);
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal),"", null);
        }
        /// <summary>
        /// Callback from the clone dialog. It runs the same reload as a delete, but closes the
        /// details dialog after the reload instead of before it.
        /// </summary>
        public async void cloneDialogClosed(bool refresh)
        {
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal), "", null);
            if (DetailsDialog != null) DetailsDialog.closedD(true);
        }
        /// <summary>
        /// Hides the page spinner once the create dialog signals it can be opened again.
        /// </summary>
        public async void canReopenCreate(bool refresht)
        {
            await SpinnerObj.HideAsync();
        }
        /// <summary>
        /// Shows the spinner and unmounts the create dialog by clearing CanRenderCreate.
        /// InvokeAsync routes the re-render through the component's synchronization context,
        /// because the dialog may call this from outside it.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {
            await SpinnerObj.ShowAsync();

            CanRenderCreate = false;
            await InvokeAsync(StateHasChanged);
        }
        public async void canReopen(bool refresht)
        {
            // On Android and iOS the spinner is hidden 200 ms later than elsewhere. SpinnerObj is
            // null-checked here because this callback can arrive before the spinner reference is
            // set.
            if (System.OperatingSystem.IsAndroid() || System.OperatingSystem.IsIOS())
            {
                await Task.Delay(200);
            }
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Callback from the movement report. It hides the batch controls and re-renders without
        /// reloading data.
        /// </summary>
        public async void moveclosed(bool refresh)
        {
            await hideBatch();
            StateHasChanged();
        }
        /// <summary>
        /// Callback from the details dialog with the StockID of the edited item. It shows the
        /// spinner and re-fetches that item. It patches the grid row if the grid exists, and
        /// otherwise reloads the list from the stored quick view. It then refreshes the layout list
        /// and unmounts the dialog.
        /// </summary>
        public async void detailsDialogClosed(long refresht)
        {
           
            await SpinnerObj.ShowAsync();
            Stock z = GridData.FirstOrDefault(x => x.StockID == refresht);

            await httpService.setToken();
            z = await _httpClient.GetFromJsonAsync<Stock>("/GetStockForListById?id=" + refresht.ToString(), new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            if (mainDataGrid != null)
            {
                // Errors from patching the row are swallowed so the layout refresh, the spinner
                // hide and the dialog unmount below still run.
                try
                {
                    await mainDataGrid.SetRowDataAsync(z.StockID, z);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Persists the current search text before reloading, so the reload and later
                // visits use the same text.
                await localStorage.SetItemAsync("searchTextInv", searchText);
                var QuickViewValString = await localStorage.GetItemAsync<String>("QuickViewInv");
                if (QuickViewValString != null)
                {
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewValString),"", null);
                }
                else
                {
                    // With no stored quick view, Convert.ToInt32 of a null string returns 0, so
                    // the reload is called with 0 and the page size is reset to "10".
                    rowVal = "10";
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewValString),"", null);
                }
            }

            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
            await httpService.setToken();
            // Re-fetches the company's layout records for panel ID 8 after each details edit.
            currentCompanyLayoutInfo = (await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>("/GetLayouts?panelID=8", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            }));
            // Removes the details dialog from the render tree. The reference is nulled after the
            // re-render, so the null checks in the delete and clone callbacks skip it until it is
            // opened again.
            CanRenderDetails = false;
            await SpinnerObj.HideAsync();
            await InvokeAsync(StateHasChanged);
            DetailsDialog = null;
        }
        /// <summary>
        /// Starts getFieldRN without awaiting it. This method returns before the fetch finishes,
        /// and any exception from the fetch is not seen by the caller.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }
        /// <summary>
        /// Reloads the rename-field definitions for modName and re-renders so column captions pick
        /// them up. It always returns true once the fetch succeeds; a failed fetch throws instead.
        /// </summary>
        public async Task<bool> getFieldRN()
        {

            await httpService.setToken();
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, new System.Text.Json.JsonSerializerOptions
                      {
                          PropertyNameCaseInsensitive = false,
                          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                          MaxDepth = 128
                      });
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Returns the response body of /GetDropDownName for the given value as a plain string. Any
        /// exception from that request yields null, but a failure in setToken is outside the try
        /// and propagates to the caller.
        /// </summary>
        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync("/GetDropDownName?value=" + value.ToString());
            }
            catch (Exception)
            {
                return null;
            }

        }
    }
}
