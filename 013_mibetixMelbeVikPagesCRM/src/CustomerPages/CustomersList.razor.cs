/*
 * Code-behind for a Blazor customer-list page built on Syncfusion components: it holds the grid,
 * the toolbar and filter controls, one visibility flag per column, and references to the create,
 * details, delete and clone dialogs. Data comes from the server through HttpClient GETs, each
 * preceded by httpService.setToken. Dialog-close callbacks either reload the list through
 * quickViewUpdateAsync using the current quick-view value, or patch one row in place inside
 * GridData and the grid. The range-picker dates, the search text and the quick view are kept in
 * browser local storage under fixed keys, so they are still there when the list is reloaded. A
 * shared spinner is shown and hidden around these reloads.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;
using System.Collections.ObjectModel;
using System.Timers;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq.Expressions;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.Administration.AdminPages;
using Syncfusion.Blazor.Spinner;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages
{
    // The route is given once, by the markup (CustomersList.razor's @attribute [Route]).
    public partial class CustomersList : ComponentBase, IDisposable , IAsyncDisposable
    {
        /// <summary>
        /// Holds this instance for JavaScript-to-.NET callbacks; the reference stays alive until it
        /// is disposed.
        /// </summary>
        DotNetObjectReference<CustomersList> ObjectReference;
        /// <summary>
        /// Grid reference captured from the markup; it stays null until the grid renders, which is
        /// why the handlers below check it before use.
        /// </summary>
        SfGrid<MiniCustomerSearch> mainDataGrid;
        ToolbarItem ExcelExport = new ToolbarItem();
        ToolbarItem PrintExport = new ToolbarItem();
        ToolbarItem BatchOperations = new ToolbarItem();
        ToolbarItem columnChooser = new ToolbarItem();
        SfDropDownButton BatchOperationsDD;
        SfDropDownButton DDfilter;
        /// <summary>
        /// Runtime used for JavaScript interop calls from this component.
        /// </summary>
        [Inject]
        IJSRuntime JsRuntime { get; set; }
        SfDropDownList<string, Filter> QuickViewDD;
        SfDropDownList<string, Filter> rowFilterDD;
        /// <summary>
        /// Only a CascadingValue named exactly "MenuState" supplies this; without one it stays
        /// false.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        CustomersCreate CreateDialog;
        UsersDropDownListField userDDList;
        /// <summary>
        /// The multi-selects bind to int?[] so one filter can hold several IDs, matching the
        /// rowRegionVal to rowCustomerTypesVal arrays below.
        /// </summary>
        SfMultiSelect<int?[], Regions> rowFilterRegions;
        SfMultiSelect<int?[], Stage> rowFilterStages;
        SfMultiSelect<int?[], LeadSource> rowFilterLeadSources;
        SfMultiSelect<int?[], LeadStatus> rowFilterLeadStatus;
        SfMultiSelect<int?[], PotentialStatus> rowFilterPotentialStatus;
        SfMultiSelect<int?[], custTypeEnumStrings> rowFilterCustomerType;
        SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;
        /// <summary>
        /// Two date-range pickers; onChange below reads the start and end from the range picker's
        /// event.
        /// </summary>
        SfDateRangePicker<DateTime?> dPickerCon;
        SfDateRangePicker<DateTime?> dPickerCon2;
        public int? HierarchyVal;

        ScreenSizeJSInterop JSscreen { get; set; }

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        bool _isEnterprise { get; set; } = false;
        bool _isHierarchy { get; set; } = false;

        public Countries companyCountry { get; set; } = new();
        public List<RegionalVocab> regionalVocab { get; set; } = new();
        public List<RenameField> renameFields { get; set; } = new();
        public List<MiniCustomerSearch> selectedConts { get; set; } = new();
        /// <summary>
        /// new() on an int yields 0, so no customer is selected at start.
        /// </summary>
        public int selectedCont { get; set; } = new();
        CustomersDetails DetailsDialog;
        CustomersDelete DeleteDialog;
        CustomersClone CloneDialog;
        public ProfileData profileData { get; set; } = new();
        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }
        public bool exportPerms { get; set; } = false;
        /// <summary>
        /// Render switches for the page and its dialogs; the close handlers below set
        /// CanRenderCreate and CanRenderDetails back to false, which triggers a re-render.
        /// </summary>
        public bool CanRender { get; set; } = false;
        public bool CanRenderCreate { get; set; } = false;
        public bool CanRenderDelete { get; set; } = false;
        public bool CanRenderClone { get; set; } = false;
        public bool CanRenderDetails { get; set; } = false;
        public bool newDisabled;
        public string QuickViewVal;
        public string rowVal;
        public int? rowUserVal;
        /// <summary>
        /// Row-filter selections; each array holds the chosen IDs for one multi-select and is null
        /// until something is picked.
        /// </summary>
        public int?[] rowRegionVal;
        public int?[] rowStageVal;
        public int?[] rowLeadSourceVal;
        public int?[] rowLeadStatusVal;
        public int?[] rowPotentialStatusVal;
        public int?[] rowCustomerTypesVal;
        public bool hasContractBool { get; set; } = false;
        public bool enableHasContract { get; set; } = false;
        /// <summary>
        /// One visibility flag per grid column; none has an initializer, so every column flag
        /// starts false.
        /// </summary>
        public bool ReferenceColumn { get; set; }
        public bool NameColumn { get; set; }
        public bool AddressColumn { get; set; }
        public bool CityColumn { get; set; }
        public bool StateColumn { get; set; }
        public bool PostcodeColumn { get; set; }
        public bool DefaultParentColumn { get; set; }
        public bool PotentialColumn { get; set; }
        public bool LeadColumn { get; set; }
        public bool AccountColumn { get; set; }
        public bool UserNameColumn { get; set; }
        public bool ExpectedRevenueColumn { get; set; }
        public bool ProbabilityColumn { get; set; }
        public bool UserColumn { get; set; }
        public bool PhoneColumn { get; set; }
        public bool MobilePhoneColumn { get; set; }
        public bool EmailColumn { get; set; }
        public bool JobTitleColumn { get; set; }
        public bool ContactColumn { get; set; }
        public bool ContactTelColumn { get; set; }
        public bool CreatedDateColumn { get; set; }
        public bool ClosingDateColumn { get; set; }
        public bool StageColumn { get; set; }
        public bool LeadSourceColumn { get; set; }
        public bool LeadStatusColumn { get; set; }
        public bool PotentialStatusColumn { get; set; }
        public bool SalesPersonColumn { get; set; }
        public bool FaxColumn { get; set; }
        public bool WebSiteColumn { get; set; }
        public bool SalesTaxCodeColumn { get; set; }
        public bool TaxIDNumberColumn { get; set; }
        public bool OnHoldColumn { get; set; }
        public bool OnHoldStatusColumn { get; set; }
        public bool AltFaxColumn { get; set; }
        public bool AltEmailColumn { get; set; }
        public bool BandNameColumn { get; set; }
        public bool RegionColumn { get; set; }
        public bool CustomerTypeLabelColumn { get; set; }
        public bool DefaultContractColumn { get; set; }
        public bool CreditLimitColumn { get; set; }
        public bool ExpectedContractRevColumn { get; set; }
        public bool ContractPeriodColumn { get; set; }
        public bool CurrentBalanceColumn { get; set; }
        public bool PaymentTermColumn { get; set; }
        public bool PaymentTypeColumn { get; set; }
        public bool ZipCodeColumn { get; set; }
        public bool CountryColumn { get; set; }
        public bool WorkFaxColumn { get; set; }
        public bool Spare1Column { get; set; }
        public bool Spare2Column { get; set; }
        public bool Spare3Column { get; set; }
        public bool Spare4Column { get; set; }
        public bool Spare5Column { get; set; }
        public bool Spare6Column { get; set; }
        public bool LastupdatedByColumn { get; set; }
        public bool CreatedByColumn { get; set; }
        public bool ModifiedDateColumn { get; set; }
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

        public string searchName { get; set; }

        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; } = new();

        [Inject] public NavigationManager uriHelper { get; set; }
        /// <summary>
        /// Local storage keys used in this code: searchCustListStartValue, searchCustListEndValue,
        /// searchTextCust and QuickViewCust.
        /// </summary>
        [Inject] public ILocalStorageService localStorage { get; set; }
        public List<MiniCustomerSearch> entityData { get; set; } = new();
        /// <summary>
        /// detailsDialogClosed looks up rows here by CustomerID and edits them in place, so the
        /// instances in this collection are the ones the grid shows.
        /// </summary>
        public ObservableCollection<MiniCustomerSearch> GridData { get; set; } = new();
        /// <summary>
        /// Matched by type rather than name, so any cascading Task&lt;AuthenticationState&gt; above
        /// the page fills it.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Runs once when the component is first initialized, before the first render.
            newDisabled = true;
        }
        /// <summary>
        /// The argument is ignored, and the task from getFieldRN is not awaited, so this returns
        /// before the rename fields arrive.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }
        public async Task<bool> getFieldRN()
        {
            // The token is set first so the GET that follows carries it; the same pairing appears
            // before every request in this class.
            await httpService.setToken();
            // Case-sensitive property matching and Preserve reference handling mean the JSON names
            // must match exactly and $id/$ref metadata is resolved; the module is chosen by
            // modName in the query string.
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Both fields are updated on every change, but storage is written only when both ends are
        /// set.
        /// </summary>
        async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            // Clearing the picker gives null start and end, so the fields become null while the
            // last full range stays in local storage.
            if (StartValue != null && EndValue != null)
            {
                await localStorage.SetItemAsync("searchCustListStartValue", StartValue);
                await localStorage.SetItemAsync("searchCustListEndValue", EndValue);
                StateHasChanged();
            }
        }
        /// <summary>
        /// Popup-close handler that does nothing.
        /// </summary>
        public void close(RangePopupEventArgs e)
        {
        }
        /// <summary>
        /// The flag is ignored; the list is always reloaded for the current quick view, and a null
        /// QuickViewVal converts to view 0.
        /// </summary>
        public async void customersCreated(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
        public async void deleteDialogClosed(List<MiniCustomerSearch> refresh)
        {
            // Selection is cleared before the reload so no selection carries over into the
            // refreshed rows.
            if (mainDataGrid != null)
            {
                await mainDataGrid.ClearRowSelectionAsync();
            }
            // Closes an open details dialog, since the record it shows may have just been deleted.
            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        }

        /// <summary>
        /// Same refresh as after a delete, but the details dialog is closed after the reload rather
        /// than before it.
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
        /// Hides the shared spinner that detailsCreateDialogClosed showed.
        /// </summary>
        public async void canReopenCreate(bool refresht)
        {
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// InvokeAsync runs StateHasChanged on the renderer's context, so this callback works when
        /// raised from outside it; the spinner stays visible until a handler such as
        /// canReopenCreate hides it.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {
            await SpinnerObj.ShowAsync();
            CanRenderCreate = false;
            await InvokeAsync(StateHasChanged);
        }
        public async void canReopen(bool refresht)
        {
            // On Android and iOS the spinner is hidden 200 ms later than on other platforms.
            if(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                await Task.Delay(200);
            }
            // Checked here because the spinner reference is null before the page has rendered it.
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }
        /// <summary>
        /// refresht is the CustomerID of the record the details dialog had open; when that row is
        /// in GridData it is fetched again and updated in place, otherwise only the common cleanup
        /// runs.
        /// </summary>
        public async void detailsDialogClosed(int refresht)
        {

            await SpinnerObj.ShowAsync();
            // Only a row already loaded in GridData can be patched; an ID not in the list skips
            // straight to the cleanup that follows.
            MiniCustomerSearch? est = GridData.FirstOrDefault(x => x.CustomerID == refresht);
            if (est != null)
            {
                await httpService.setToken();
                // Fetches the list-shaped record for this one customer instead of reloading the
                // whole list.
                MiniCustomerSearch? estMini = await _httpClient.GetFromJsonAsync<MiniCustomerSearch>("/GetCustomerForListByIdMinis?id=" + refresht.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                // Fields are copied one by one onto the existing object so GridData keeps the same
                // instance; any property not assigned below keeps its old value.
                est.CustomerID = estMini.CustomerID;
                est.CustomerRef = estMini.CustomerRef;
                est.Salutaion = estMini.Salutaion;
                est.CustomerName = estMini.CustomerName;
                est.FirstName = estMini.FirstName;
                est.SurName = estMini.SurName;
                est.isPerson = estMini.isPerson;
                est.CustomerNameFull = estMini.CustomerNameFull;
                est.BillingPostalName = estMini.BillingPostalName;
                est.BillingAddress1 = estMini.BillingAddress1;
                est.BillingAddress2 = estMini.BillingAddress2;
                est.BillingAddress3 = estMini.BillingAddress3;
                est.BillingAddress4 = estMini.BillingAddress4;
                est.BillingCity = estMini.BillingCity;
                est.BillingState = estMini.BillingState;
                est.BillingCountry = estMini.BillingCountry;
                est.BillingZipCode = estMini.BillingZipCode;
                est.BillingEmail = estMini.BillingEmail;
                est.Phone = estMini.Phone;
                est.Grouping = estMini.Grouping;
                est.LastupdatedBy = estMini.LastupdatedBy;
                est.CreatedBy = estMini.CreatedBy;
                est.Potential = estMini.Potential;
                est.Lead = estMini.Lead;
                est.Account = estMini.Account;
                est.Probability = estMini.Probability;
                est.ExpectedRevenue = estMini.ExpectedRevenue;
                est.UserName = estMini.UserName;
                est.SalesPerson = estMini.SalesPerson;
                est.OnHoldStatus = estMini.OnHoldStatus;
                est.OnHold = estMini.OnHold;
                est.CreditLimit = estMini.CreditLimit;
                est.ExpectedContractRev = estMini.ExpectedContractRev;
                est.ContractPeriod = estMini.ContractPeriod;
                est.CurrentBalance = estMini.CurrentBalance;
                est.ClosingDate = estMini.ClosingDate;
                est.LastUpdated = estMini.LastUpdated;
                est.DateAdded = estMini.DateAdded;
                // A null Region is stored as an empty string, so a customer whose region was
                // removed shows "" rather than null.
                est.Region = estMini.Region!=null? estMini.Region:"";
                est.SpareDate1 = estMini.SpareDate1;
                est.SpareDate2 = estMini.SpareDate2;
                est.SpareDatetime1 = estMini.SpareDatetime1;
                est.SpareDatetime2 = estMini.SpareDatetime2;
                est.SpareTime1 = estMini.SpareTime1;
                est.SpareTime2 = estMini.SpareTime2;
                est.SpareNum1 = estMini.SpareNum1;
                est.SpareNum2 = estMini.SpareNum2;
                est.SpareBool1 = estMini.SpareBool1;
                est.SpareBool2 = estMini.SpareBool2;
                est.SpareBool3 = estMini.SpareBool3;
                est.SpareBool4 = estMini.SpareBool4;
                est.SpareDropDown1 = estMini.SpareDropDown1;
                est.SpareDropDown2 = estMini.SpareDropDown2;
                est.SpareDropDown3 = estMini.SpareDropDown3;
                est.SpareDropDown4 = estMini.SpareDropDown4;
                est.SpareNum3 = estMini.SpareNum3;
                est.SpareNum4 = estMini.SpareNum4;
                est.Spare1 = estMini.Spare1;
                est.Spare2 = estMini.Spare2;
                est.Spare3 = estMini.Spare3;
                est.Spare4 = estMini.Spare4;
                est.Spare5 = estMini.Spare5;
                est.Spare6 = estMini.Spare6;

                if (mainDataGrid != null)
                {
                    try
                    {
                        // The row is replaced by primary key, using CustomerID as the key; any
                        // exception here is caught and ignored, and the method goes on to the
                        // cleanup.
                        await mainDataGrid.SetRowDataAsync(est.CustomerID, est);
                    }
                    catch (Exception)
                    {
                    }

                }
                else
                {
                    // With no grid to patch, the search text is saved and the list is rebuilt from
                    // the stored quick view instead.
                    await localStorage.SetItemAsync("searchTextCust", searchText);
                    string? quickView = await localStorage.GetItemAsync<string>("QuickViewCust");
                    // The stored literal text "null" counts as no quick view.
                    if (quickView == "null")
                        quickView = null;
                    if (quickView != null)
                    {
                        await quickViewUpdateAsync(Convert.ToInt32(quickView));
                    }
                    else
                    {
                        // With no stored view, rowVal becomes "10" and Convert.ToInt32 of a null
                        // string returns 0, so view 0 is loaded.
                        rowVal = "10";  
                        await quickViewUpdateAsync(Convert.ToInt32(quickView));
                    }

                }

            }
            if (mainDataGrid != null)
            {
                // Stops the grid's own loading indicator, separate from SpinnerObj.
                await mainDataGrid.HideSpinnerAsync();
            }
            await httpService.setToken();
            // Layouts for panel 1 are fetched again after every details close, whether or not a
            // row was patched.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=1", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            CanRenderDetails = false;
            await SpinnerObj.HideAsync();
            await InvokeAsync(StateHasChanged);
            // Dropping the reference after the render lets the next details open start with a new
            // dialog instance.
            DetailsDialog = null;
        }
        private bool loaded = false;
        private bool initited = false;
        /// <summary>
        /// Shared page spinner used by the dialog callbacks; it is null until rendered, but only
        /// canReopen checks for that.
        /// </summary>
        SfSpinner SpinnerObj;
        public int windowHeight;
        public int windowWidth;
        public int CCg;
        bool isPressing;
        public bool Closed = false;
        /// <summary>
        /// Returns the server's text for a drop-down value; setToken runs outside the try, so only
        /// failures of the GET itself are turned into null.
        /// </summary>
        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync("/getDropDownValue?value=" + value.ToString());
            }
            catch (Exception)
            {
                // Callers receive null rather than an exception when the lookup fails.
                return null;
            }

        }
        public bool canRenderDropdowns = false;
        /// <summary>
        /// Alert dialog reference captured from the markup.
        /// </summary>
        public AlertDialog AlertDialogs;
        decimal totalCount = 0;
        decimal noPages = 0;
        ColumnsVisibility_CustomerList columnsVisSettings;
        public bool hasRendered = false;
        public bool IsFiltered;
        SfDropDownList<int?, MiniUser> userFilterDD;
        public compDetailsData company;
        WrapperSubscriptionDialog wrapSub;
        /// <summary>
        /// Auto-property with no initializer, so it starts false.
        /// </summary>
        bool arefiltersOn
        {
            get; set;
        }
        public bool canshowSub = false;
        public int[] TotalValue;

        bool isOpening = false;
        public bool Clicked;
        SfToast ToastObj2;
        public bool isDisQB;
        SfButton newButton;

        /// <summary>
        /// Search box and contract switch references captured from the markup; onChange and
        /// detailsDialogClosed read the related state through searchText, StartValue and EndValue
        /// rather than through these references.
        /// </summary>
        SfTextBox searchBox;

        SfSwitch<bool> hasContract;
        SfListBox<string[], MiniCustomerSearch> gridList;
    }
}
