/*
 * Code-behind for the Blazor page at /Objects/ContractPages/ContractsList, which shows customer
 * contracts in a Syncfusion grid with toolbar items, filter dropdowns and per-column visibility
 * flags. Child dialogs call back into the public handlers when they close. Those handlers clear
 * the selection or hide the batch menu, then reload the grid through quickViewUpdateAsync using
 * the current QuickViewVal. Filter choices are saved to browser local storage so they can be
 * restored later. Each server read calls httpService.setToken first, then uses the injected
 * HttpClient to fetch rename fields, layouts or dropdown names.
 */
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Objects.AssetPages;

namespace mibetix.MelbeVik.Pages.Objects.ContractPages
{
    [Route("/Objects/ContractPages/ContractsList")]
    public partial class ContractsList : ComponentBase, IAsyncDisposable, IDisposable
    {
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Supplied by an ancestor CascadingValue registered under the name "MenuState"; the value
        /// is null-free because it is a plain Boolean.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected Boolean menuState { get; set; }

        /// <summary>
        /// A handle that lets JavaScript invoke methods on this component instance.
        /// </summary>
        private DotNetObjectReference<ContractsList> ObjectReference;

        private SfGrid<Customers_Contracts> mainDataGrid;

        private ScreenSizeJSInterop JSscreen { get; set; }

        private Boolean _isEnterprise { get; set; }
        private Boolean _isHierarchy { get; set; }

        public Countries companyCountry { get; set; }

        public List<RegionalVocab> regionalVocab { get; set; }

        public List<RenameField> renameFields { get; set; }

        private ToolbarItem ExcelExport;
        private ToolbarItem PrintExport;
        private ToolbarItem BatchOperations;
        private ToolbarItem columnChooser;

        private SfListBox<String[], Customers_Contracts> gridList;

        public int CCg;

        public List<Customers_Contracts> selectedConts { get; set; }

        public long selectedCont { get; set; }

        private SfDropDownButton BatchOperationsDD;

        public ProfileData profileData { get; set; }

        public bool exportPerms { get; set; }

        public bool CanRender { get; set; }
        /// <summary>
        /// detailsCreateDialogClosed sets this to false when the create dialog closes.
        /// </summary>
        public bool CanRenderCreate { get; set; }
        public bool CanRenderDelete { get; set; }
        public bool CanRenderClone { get; set; }
        public bool CanRenderDetails { get; set; }

        private SfDropDownButton DDfilter;
        private SfDropDownList<String, Filter> QuickViewDD;

        private SfDropDownList<String, Filter> rowFilterDD;
        private SfDropDownList<String, Customers_Contracts_Types> contractTypeFilterDD;

        private mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField customerContractFilterDD;
        private SfDropDownList<String, Activities_Items_Types> customerContractJobTypeFilterDD;

        private SfDropDownList<Boolean?, BoolFilter> OnRepairValDD;
        private SfDropDownList<Boolean?, BoolFilter> OnSiteValDD;
        private SfDropDownList<Boolean?, BoolFilter> OnHireValDD;
        private SfDropDownList<Boolean?, BoolFilter> IsVehicleValDD;
        private SfDropDownList<Boolean?, BoolFilter> IsEquipmentValDD;
        private SfDropDownList<Boolean?, BoolFilter> InWarrantyValDD;
        private SfDropDownList<Boolean?, BoolFilter> InOtherWarrantyValDD;

        private SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;

        public int? HierarchyVal;

        public bool hasContractBool { get; set; }
        
        private SfButton newButton;

        public Boolean? ExpiringVal { get ; set; }
        public Boolean? NotStartedVal { get; set; }

        public bool ReferenceColumn { get; set; }
        public bool SiteCustomerColumn { get; set; }
        public bool ParentCustomerColumn { get; set; }
        public bool DescriptionColumn { get; set; }
        public bool TypeColumn { get; set; }
        public bool StartDateColumn { get; set; }
        public bool EndDateColumn { get; set; }
        public bool NextBillDateColumn { get; set; }
        public bool LastBillDateColumn { get; set; }
        public bool TotalProfitColumn { get; set; }
        public bool OrderNumberColumn { get; set; }
        public bool NextOrderNumberColumn { get; set; }
        public bool ApplicableJobTypeColumn { get; set; }
        public bool CurrentContractPriceColumn { get; set; }
        public bool NewContractPrice { get; set; }
        public bool EstContractValue { get; set; }

        public bool Spare1Column { get; set; }
        public bool Spare2Column { get; set; }
        public bool Spare3Column { get; set; }
        public bool Spare4Column { get; set; }
        public bool Spare5Column { get; set; }
        public bool Spare6Column { get; set; }

        public bool SpareDate1Column { get; set; }
        public bool SpareDate2Column { get; set; }

        public bool SpareDateTime1Column { get; set; }
        public bool SpareDateTime2Column { get; set; }

        public bool SpareTime1Column { get; set; }
        public bool SpareTime2Column { get; set; }

        public bool SpareNum1Column { get; set; }
        public bool SpareNum2Column { get; set; }
        public bool SpareNum3Column { get; set; }
        public bool SpareNum4Column { get; set; }

        public bool SpareBool1Column { get; set; }
        public bool SpareBool2Column { get; set; }
        public bool SpareBool3Column { get; set; }
        public bool SpareBool4Column { get; set; }

        public bool SpareSelection1Column { get; set; }
        public bool SpareSelection2Column { get; set; }
        public bool SpareSelection3Column { get; set; }
        public bool SpareSelection4Column { get; set; }
        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        public String searchName { get; set; }

        private SfTextBox searchBox;

        /// <summary>
        /// Stored as a string but read as a number: the dialog handlers pass it through
        /// Convert.ToInt32. A null value becomes 0, "3" becomes 3, and non-numeric text throws a
        /// FormatException inside the async void handler.
        /// </summary>
        public String QuickViewVal;
        public String rowVal;
        public int? rowUserVal;
        public string ContractsTypeVal;
        public int? ContractCustomerTypeVal;
        public String ContractJobTypeVal;

        private Boolean loaded;

        private Boolean initited;

        private SfSpinner SpinnerObj;

        public int windowHeight;
        public int windowWidth;

        private SfSwitch<bool> hasContract;

        private int countSuppliers;

        private int countRecentsuppliers;

        public bool canRenderDropdowns;

        private bool isPressing;

        public bool Closed = false;

        private decimal totalCount = 0;

        private decimal noPages = 1;

        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }

        private ColumnsVisibility_ContractList columnsVisSettings;

        public bool InitialRender = true;
        public bool IsFiltered = false;

        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }

        [Inject]
        public NavigationManager uriHelper { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        public List<Customers_Contracts> entityData { get; set; }

        public ObservableCollection<Customers_Contracts> GridData { get; set; }

        private SfToast ToastObj2;

        /// <summary>
        /// Created at construction, so code reading company never sees null, even before any data
        /// is loaded.
        /// </summary>
        public compDetailsData company = new compDetailsData();

        /// <summary>
        /// Cascaded by an enclosing authentication state provider; await it to read the current
        /// user's claims.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        private mibetix.Administration.AdminPages.WrapperSubscriptionDialog wrapSub;

        public bool canshowSub;

        public int[] TotalValue;
        public bool newDisabled;

        private bool isOpening;

        public bool Clicked;

        private SfDropDownList<Int32?, MiniCustomer> manFilterDD;

        /// <summary>
        /// Ignores arg and does not await getFieldRN, so this returns before the rename fields
        /// arrive. The fetch then completes on its own and re-renders through its own
        /// StateHasChanged call.
        /// </summary>
        public void ListRenameFieldsUpdate(Boolean arg)
        {
            getFieldRN();
        }

        /// <summary>
        /// Loads the rename fields for modName into renameFields and re-renders. The serializer is
        /// case-sensitive, follows $id/$ref reference metadata (ReferenceHandler.Preserve), and
        /// allows nesting up to 128 levels. The method returns true whenever the request and
        /// deserialization succeed; an HTTP or JSON failure propagates as an exception instead.
        /// </summary>
        public async Task<Boolean> getFieldRN()
        {
            await httpService.setToken();

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>($"/GetRenameFieldsForModule?ID=" + modName, options);

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Sets newDisabled to true before the first render, so the page starts with creation
        /// disabled.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            newDisabled = true;
        }

        /// <summary>
        /// Saves the chosen value, including null when the selection is cleared, under the
        /// "rowContractCustomerFiltersContract" local storage key.
        /// </summary>
        private async void onRowFilterManufacturerChangeNew(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniCustomer> args)
        {
            await localStorage.SetItemAsync<int?>("rowContractCustomerFiltersContract", args.Value);
        }

        /// <summary>
        /// Always updates StartValue and EndValue, but writes to storage only when both ends are
        /// set. For example, picking just a start date, or clearing the range, leaves the
        /// previously stored dates unchanged.
        /// </summary>
        private async void onChange(Syncfusion.Blazor.Calendars.RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;

            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync<DateTime?>("searchContractsListStartValue", StartValue);
                    await localStorage.SetItemAsync<DateTime?>("searchContractsListEndValue", EndValue);
                    StateHasChanged();
                }
            }
        }

        private bool arefiltersOn { get; set; }

        /// <summary>
        /// The refresh flag is ignored; the grid is always reloaded with the current quick view.
        /// </summary>
        public async void customersCreated(Boolean refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }

        public AlertDialog AlertDialogs;
        private ContractsDelete DeleteDialog;
        private ContractsClone CloneDialog;
        /// <summary>
        /// Clears the row selection first, so rows that no longer exist are not left selected. It
        /// then hides the batch-operations control and reloads the grid. The refresh list passed in
        /// is not used.
        /// </summary>
        public async void deleteDialogClosed(List<Customers_Contracts> refresh)
        {

            if (mainDataGrid != null)
            {
                await mainDataGrid.ClearRowSelectionAsync();
            }

            await hideBatch();

            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        }

        /// <summary>
        /// Same sequence as the delete path except there is no selection clearing, plus an explicit
        /// re-render afterwards.
        /// </summary>
        public async void cloneDialogClosed(Boolean refresh)
        {
            await hideBatch();

            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }

        /// <summary>
        /// Hides the loading spinner once the create dialog reports it can be reopened.
        /// </summary>
        public async void canReopenCreate(bool refresht)
        {
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Shows the spinner and drops the create dialog from the render tree. InvokeAsync
        /// dispatches the re-render onto the component's renderer context, because this async void
        /// callback may resume outside it.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {

            await SpinnerObj.ShowAsync();
            CanRenderCreate = false;
            await InvokeAsync(() => StateHasChanged());
        }

        public async void canReopen(bool refresht)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                await Task.Delay(200);
            }

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// First reloads the grid, then refreshes currentCompanyLayoutInfo from /GetLayouts using
        /// the same serializer settings as getFieldRN, and finally re-renders. A failed layout
        /// request throws inside this async void handler, after the grid reload has already
        /// happened.
        /// </summary>
        public async void detailsDialogClosed(Boolean refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));

            await httpService.setToken();

            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;

            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>($"/GetLayouts?panelID=6", options);

            StateHasChanged();
        }

        /// <summary>
        /// Returns the server's text for the given value. setToken sits outside the try block, so a
        /// failure there still propagates. Any exception from the GET itself is swallowed, and the
        /// method returns null, so callers must handle a null name.
        /// </summary>
        public async Task<String> getDropDownName(int value)
        {
            await httpService.setToken();

            try
            {
                return await this._httpClient.GetStringAsync("/GetDropDownName?value=" + value);

            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
