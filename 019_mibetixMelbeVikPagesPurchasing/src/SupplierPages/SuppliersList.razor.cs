/*
 * Code-behind for the supplier list page, holding the grid, filter and dialog references plus the
 * callbacks the create, details, delete and clone dialogs raise when they close. Those callbacks
 * reload or patch the list, either through quickViewUpdateAsync with the current quick-view value
 * or by copying one freshly fetched record into the row object already in GridData. A spinner is
 * shown while a dialog is handed back, and hidden once the data and the layout list are back.
 * Every HTTP call is preceded by httpService.setToken(), and JSON reads use exact property-name
 * matching with reference preservation.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Http.Features;
using System.Reflection.Metadata.Ecma335;
using MatBlazor;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Data;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Syncfusion.Blazor.SplitButtons;
using System.Collections;
using Microsoft.AspNetCore.Components.Forms;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    [Route("/Purchasing/SupplierPages/SuppliersList")]

    public partial class SuppliersList : ComponentBase, IAsyncDisposable, IDisposable
    {
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Inject] HttpService httpService { get; set; }
        [Inject] HttpClient _httpClient { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Receives the value cascaded under the name "MenuState"; the name must match the
        /// cascading provider exactly or this stays false.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        private ScreenSizeJSInterop JSscreen { get; set; }
        private DotNetObjectReference<SuppliersList> ObjectReference;
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        public Countries companyCountry { get; set; }

        public List<RegionalVocab> regionalVocab { get; set; } = new();

        public List<RenameField> renameFields { get; set; }
        private SfListBox<string[], MiniCustomerSearch> gridList;
        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject]
        public NavigationManager uriHelper { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// May be null when callbacks run, so every use below is null-checked; detailsDialogClosed
        /// falls back to a full quick-view reload when it is missing.
        /// </summary>
        private SfGrid<MiniCustomerSearch> mainDataGrid;
        public List<MiniCustomerSearch> entityData { get; set; }
        /// <summary>
        /// Holds the row objects the grid shows; detailsDialogClosed updates one of these instances
        /// in place rather than replacing it.
        /// </summary>
        public ObservableCollection<MiniCustomerSearch> GridData { get; set; }
        public List<MiniCustomerSearch> selectedConts { get; set; }
        public int selectedCont { get; set; }
        private ToolbarItem ExcelExport;
        private ToolbarItem PrintExport;
        private ToolbarItem BatchOperations;
        private ToolbarItem columnChooser;
        public bool exportPerms { get; set; } = false;
        public ProfileData profileData { get; set; }
        private SfDropDownButton BatchOperationsDD;
        private SfDropDownButton DDfilter;
        private SfDropDownList<string, Filter> QuickViewDD;
        private SfDropDownList<string, Filter> rowFilterDD;
        private SfMultiSelect<int?[], Regions> rowFilterRegions;
        private SfDropDownList<int?, MiniUser> userFilterDD;
        private SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;
        private SfDropDownList<int?, Groups> groupFilterDD;
        public int? HierarchyVal = null;
        public int? GroupVal = null;
        private SfButton newButton;
        private SfTextBox searchBox;
        private SfSwitch<bool> hasContract;
        private UsersDropDownListField userDDList;
        private SuppliersCreate CreateDialog;
        private SuppliersDetails DetailsDialog;
        private SfToast ToastObj2;
        public AlertDialog AlertDialogs;
        private SuppliersDelete DeleteDialog;
        private SuppliersClone CloneDialog;
        /// <summary>
        /// The CanRender flags gate the dialogs; detailsCreateDialogClosed clears CanRenderCreate
        /// and detailsDialogClosed clears CanRenderDetails, each followed by a re-render.
        /// </summary>
        public bool CanRender { get; set; } = false;
        public bool CanRenderCreate { get; set; } = false;
        public bool CanRenderDelete { get; set; } = false;
        public bool CanRenderClone { get; set; } = false;
        public bool CanRenderDetails { get; set; } = false;
        public bool hasContractBool { get; set; } = false;
        public bool enableHasContract { get; set; } = false;
        //event attributes
        public bool newDisabled = true;
        public string QuickViewVal;
        public string rowVal;
        public int? rowUserVal;
        public int?[] rowRegionVal;
        public int?[] rowStageVal;
        public int?[] rowLeadSourceVal;
        public int?[] rowLeadStatusVal;
        public int?[] rowPotentialStatusVal;
        public int?[] rowCustomerTypesVal;
        private bool loaded = false;
        private bool initited = false;
        private SfSpinner SpinnerObj;
        public int windowHeight = 0;
        public int windowWidth = 0;
        public bool ReferenceColumn { get; set; } = false;
        public bool NameColumn { get; set; } = false;
        public bool AddressColumn { get; set; } = false;
        public bool CityColumn { get; set; } = false;
        public bool StateColumn { get; set; } = false;
        public bool PostcodeColumn { get; set; } = false;
        public bool DefaultParentColumn { get; set; } = false;
        public bool PotentialColumn { get; set; } = false;
        public bool LeadColumn { get; set; } = false;
        public bool AccountColumn { get; set; } = false;
        public bool UserNameColumn { get; set; } = false;
        public bool ExpectedRevenueColumn { get; set; } = false;
        public bool ProbabilityColumn { get; set; } = false;
        public bool UserColumn { get; set; } = false;
        public bool PhoneColumn { get; set; } = false;
        public bool MobilePhoneColumn { get; set; } = false;
        public bool EmailColumn { get; set; } = false;
        public bool JobTitleColumn { get; set; } = false;
        public bool ContactColumn { get; set; } = false;
        public bool ContactTelColumn { get; set; } = false;
        public bool CreatedDateColumn { get; set; } = false;
        public bool ClosingDateColumn { get; set; } = false;
        public bool StageColumn { get; set; } = false;
        public bool LeadSourceColumn { get; set; } = false;
        public bool LeadStatusColumn { get; set; } = false;
        public bool PotentialStatusColumn { get; set; } = false;
        public bool SalesPersonColumn { get; set; } = false;
        public bool FaxColumn { get; set; } = false;
        public bool WebSiteColumn { get; set; } = false;
        public bool SalesTaxCodeColumn { get; set; } = false;
        public bool TaxIDNumberColumn { get; set; } = false;
        public bool OnHoldColumn { get; set; } = false;
        public bool OnHoldStatusColumn { get; set; } = false;
        public bool AltFaxColumn { get; set; } = false;
        public bool AltEmailColumn { get; set; } = false;
        public bool BandNameColumn { get; set; } = false;
        public bool RegionColumn { get; set; } = false;
        public bool CustomerTypeLabelColumn { get; set; } = false;
        public bool DefaultContractColumn { get; set; } = false;
        public bool CreditLimitColumn { get; set; } = false;
        public bool ExpectedContractRevColumn { get; set; } = false;
        public bool ContractPeriodColumn { get; set; } = false;
        public bool CurrentBalanceColumn { get; set; } = false;
        public bool PaymentTermColumn { get; set; } = false;
        public bool PaymentTypeColumn { get; set; } = false;
        public bool ZipCodeColumn { get; set; } = false;
        public bool CountryColumn { get; set; } = false;
        public bool WorkFaxColumn { get; set; } = false;
        public bool Spare1Column { get; set; } = false;
        public bool Spare2Column { get; set; } = false;
        public bool Spare3Column { get; set; } = false;
        public bool Spare4Column { get; set; } = false;
        public bool Spare5Column { get; set; } = false;
        public bool Spare6Column { get; set; } = false;
        public bool LastupdatedByColumn { get; set; } = false;
        public bool CreatedByColumn { get; set; } = false;
        public bool ModifiedDateColumn { get; set; } = false;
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
        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }
        public bool hasRendered = false;
        public bool IsFiltered = false;
        public compDetailsData company;
        private WrapperSubscriptionDialog wrapSub;
        public bool canshowSub;
        public int[] TotalValue;
        public bool isDisQB = false;
        public string searchName { get; set; }
        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }
        private int countSuppliers = 0;
        private int countRecentsuppliers = 0;
        public int CCg;
        public bool canRenderDropdowns = false;
        private bool isPressing = false;
        public bool Closed = false;
        private bool isOpening = false;
        public bool Clicked;
        private decimal totalCount = 0;
        private decimal noPages = 0;
        private ColumnsVisibility_SupplierList columnsVisSettings = null;

        protected override async Task OnInitializedAsync()
        {

            newDisabled = true;

        }

        /// <summary>
        /// Copies the picked range into StartValue and EndValue, but only persists it to local
        /// storage and re-renders when both ends are set; a half-chosen range updates the fields
        /// silently and keeps the previously stored pair.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync("searchSupListStartValue", StartValue);
                    await localStorage.SetItemAsync("searchSupListEndValue", EndValue);
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// The refresh flag is ignored: the list is reloaded with the current quick view, and
        /// Convert.ToInt32 turns a null QuickViewVal into 0.
        /// </summary>
        public async void customersCreated(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
        /// <summary>
        /// Clears the grid selection first so rows that were just deleted are not left selected,
        /// closes an open details dialog, hides the batch controls, then reloads the current quick
        /// view.
        /// </summary>
        public async void deleteDialogClosed(List<MiniCustomerSearch> refresh)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ClearRowSelectionAsync();
            }
            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        }
        /// <summary>
        /// Unlike the delete path, the list is reloaded before any open details dialog is closed,
        /// and the grid selection is left as it was.
        /// </summary>
        public async void cloneDialogClosed(bool refresh)
        {
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
        }
        /// <summary>
        /// Only hides the page spinner; the flag argument is unused.
        /// </summary>
        public async void canReopenCreate(bool refresht)
        {
            await SpinnerObj.HideAsync();


        }
        /// <summary>
        /// Shows the spinner and drops the create dialog from rendering; InvokeAsync is used so the
        /// re-render runs on the renderer's context even when a child component raises this
        /// callback.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {
            await SpinnerObj.ShowAsync();
            CanRenderCreate = false;
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// On Android and iOS the spinner is hidden only after a 200 ms pause; elsewhere it is
        /// hidden at once, and nothing happens if the spinner reference is not set.
        /// </summary>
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
        /// Rebuilds one supplier row after its details dialog closes; refresht is the CustomerID of
        /// that row. If the row is no longer in GridData nothing is fetched, and the spinner shown
        /// on entry is hidden and the details dialog released.
        /// </summary>
        public async void detailsDialogClosed(int refresht)
        {
            await SpinnerObj.ShowAsync();
            // Looks up the row by CustomerID; the first match wins, and a missing row skips the
            // fetch and goes straight to the else branch.
            MiniCustomerSearch est = GridData.FirstOrDefault(x => x.CustomerID == refresht);
            if (est != null)
            {
                await httpService.setToken();
                // Preserve handles the $id/$ref metadata a reference-preserving serializer emits,
                // and case-sensitive matching means server property names must match
                // MiniCustomerSearch exactly.
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                MiniCustomerSearch s = await _httpClient.GetFromJsonAsync<MiniCustomerSearch>("/GetCustomerForListByIdMinis?id=" + refresht.ToString(), options);
                // Copies each field onto the existing row object instead of swapping in s, so
                // anything holding a reference to the row (the grid, GridData) sees the new
                // values.
                est.CustomerID = s.CustomerID;
                est.CustomerRef = s.CustomerRef;
                est.Salutaion = s.Salutaion;
                est.CustomerName = s.CustomerName;
                est.FirstName = s.FirstName;
                est.SurName = s.SurName;
                est.isPerson = s.isPerson;
                est.CustomerNameFull = s.CustomerNameFull;
                est.BillingPostalName = s.BillingPostalName;
                est.BillingAddress1 = s.BillingAddress1;
                est.BillingAddress2 = s.BillingAddress2;
                est.BillingAddress3 = s.BillingAddress3;
                est.BillingAddress4 = s.BillingAddress4;
                est.BillingCity = s.BillingCity;
                est.BillingState = s.BillingState;
                est.BillingCountry = s.BillingCountry;
                est.BillingZipCode = s.BillingZipCode;
                est.BillingEmail = s.BillingEmail;
                est.Phone = s.Phone;
                est.Grouping = s.Grouping;
                est.LastupdatedBy = s.LastupdatedBy;
                est.CreatedBy = s.CreatedBy;
                est.Potential = s.Potential;
                est.Lead = s.Lead;
                est.Account = s.Account;
                est.Probability = s.Probability;
                est.ExpectedRevenue = s.ExpectedRevenue;
                est.UserName = s.UserName;
                est.SalesPerson = s.SalesPerson;
                est.OnHoldStatus = s.OnHoldStatus;
                est.OnHold = s.OnHold;
                est.CreditLimit = s.CreditLimit;
                est.ExpectedContractRev = s.ExpectedContractRev;
                est.ContractPeriod = s.ContractPeriod;
                est.CurrentBalance = s.CurrentBalance;
                est.ClosingDate = s.ClosingDate;
                est.LastUpdated = s.LastUpdated;
                est.DateAdded = s.DateAdded;
                // A null Region is stored as an empty string.
                est.Region = s.Region == null ? "" : s.Region;
                est.SpareDate1 = s.SpareDate1;
                est.SpareDate2 = s.SpareDate2;
                est.SpareDatetime1 = s.SpareDatetime1;
                est.SpareDatetime2 = s.SpareDatetime2;
                est.SpareTime1 = s.SpareTime1;
                est.SpareTime2 = s.SpareTime2;
                est.SpareNum1 = s.SpareNum1;
                est.SpareNum2 = s.SpareNum2;
                est.SpareBool1 = s.SpareBool1;
                est.SpareBool2 = s.SpareBool2;
                est.SpareBool3 = s.SpareBool3;
                est.SpareBool4 = s.SpareBool4;
                est.SpareDropDown1 = s.SpareDropDown1;
                est.SpareDropDown2 = s.SpareDropDown2;
                est.SpareDropDown3 = s.SpareDropDown3;
                est.SpareDropDown4 = s.SpareDropDown4;
                est.SpareNum3 = s.SpareNum3;
                est.SpareNum4 = s.SpareNum4;
                est.Spare1 = s.Spare1;
                est.Spare2 = s.Spare2;
                est.Spare3 = s.Spare3;
                est.Spare4 = s.Spare4;
                est.Spare5 = s.Spare5;
                est.Spare6 = s.Spare6;

                if (mainDataGrid != null)
                {
                    try
                    {
                        // Pushes the patched row into the grid using CustomerID as the row key;
                        // any exception from the grid is swallowed so the rest of the close
                        // sequence still runs.
                        await mainDataGrid.SetRowDataAsync(est.CustomerID, est);
                    }
                    catch (Exception e) { }
                }
                else
                {
                    // Without a grid, the current search text is saved and the list is rebuilt
                    // from the quick view last saved in local storage.
                    await localStorage.SetItemAsync("searchTextSup", searchText);
                    string qv = await localStorage.GetItemAsync<string>("QuickViewSup");
                    if (qv != null)
                    {
                        await quickViewUpdateAsync(Convert.ToInt32(qv));
                    }
                    else
                    {
                        // When no quick view is stored, rowVal becomes "10" and Convert.ToInt32 of
                        // the null string passes 0 to quickViewUpdateAsync.
                        rowVal = "10";
                        await quickViewUpdateAsync(Convert.ToInt32(qv));
                    }
                }

                if (mainDataGrid != null)
                {
                    await mainDataGrid.HideSpinnerAsync();
                }
                await httpService.setToken();
                var layoutOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // Reloads the layout list for panel 4 before the dialog is released, so the page
                // renders with current layout data.
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=" + 4, layoutOptions);
                // The details flag is cleared and the page re-rendered before the DetailsDialog
                // reference is nulled.
                CanRenderDetails = false;
                await SpinnerObj.HideAsync();
                await InvokeAsync(StateHasChanged);
                DetailsDialog = null;
            }
            else
            {
                // Same release sequence as above, without fetching the row or the layouts.
                CanRenderDetails = false;
                await SpinnerObj.HideAsync();
                await InvokeAsync(StateHasChanged);
                DetailsDialog = null;
            }
        }
        private bool arefiltersOn { get; set; }

        /// <summary>
        /// Fires getFieldRN without awaiting it, so the rename fields load in the background and
        /// the re-render happens when the fetch completes; the argument is unused.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }
        /// <summary>
        /// Fetches the rename-field list for the module named by modName, stores it in renameFields
        /// and re-renders; returns true whenever the fetch succeeds, while a failed request throws
        /// to the caller.
        /// </summary>
        public async Task<bool> getFieldRN()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, options);
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Asks the server for the display name of a dropdown value; the response body is returned
        /// unchanged.
        /// </summary>
        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            // setToken sits outside this try, so a failure there still propagates; only the
            // request itself is guarded.
            try
            {
                return await _httpClient.GetStringAsync("/GetDropDownName?value=" + value.ToString());
            }
            catch (Exception)
            {
                // Any failure of the request, including a non-success status (GetStringAsync
                // throws on those), yields null, so callers must treat null as no name.
                return null;
            }
        }
    }


}
