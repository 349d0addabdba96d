/*
 * Code-behind for the Blazor page routed at /CRM/SitePages/SitesList, which lists site records
 * (MiniCustomerSearch) in a Syncfusion grid and holds flags for permissions, column visibility and
 * dialog rendering. Callbacks run when the create, details, delete, clone and assign-parent
 * dialogs close. They either reload the whole list through quickViewUpdateAsync with the current
 * quick view value, or refetch single rows from /GetCustomerForListByIdMinis, copy the fields onto
 * the matching GridData item and push it to the grid with SetRowDataAsync. Each HTTP request here
 * is preceded by awaiting httpService.setToken(). The chosen date range and the search and
 * quick-view values are kept in browser local storage.
 */
namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using System.Net.Http;
    using System.Net.Http.Json;
    using Microsoft.JSInterop;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using mibetix.shared.ModelsCore;
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.DropDowns;
    using static mibetix.Administration.ScreenSizeJSInterop;
    using Syncfusion.Blazor.Navigations;
    using mibetix.UIComponents.Components.GenericControls.Dialogs;
    using Accelist.FluentValidation.Blazor;
    using System.Collections.ObjectModel;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.SplitButtons;
    using mibetix.shared.ModelsEx;
    using System.Linq;
    using System.Linq.Expressions;
    using mibetix.shared.ModelsAuthCore;
    using Syncfusion.Blazor.Spinner;
    using MatBlazor;
    using Microsoft.AspNetCore.Http.Features;
    using Microsoft.AspNetCore.Components.Authorization;
    using Syncfusion.Blazor.Buttons;
    using mibetix.Administration.AdminPages;
    using Syncfusion.Blazor.Inputs;
    using System.Reflection.Emit;
    using Microsoft.AspNetCore.Components.RenderTree;
    using Microsoft.AspNetCore.Components.Forms;
    using Syncfusion.Blazor.Data;
    using Syncfusion.Blazor.Popups;
    using System.Reflection.Metadata;
    using Microsoft.AspNetCore.Components.Web;
    using System.Collections.Immutable;
    using mibetix.UIComponents.Components.GenericControls.TextBox;
    using Blazored.LocalStorage;
    using Syncfusion.Blazor.Calendars;
    using Microsoft.Extensions.Configuration;

    [Route("/CRM/SitePages/SitesList")]
    public partial class SitesList : ComponentBase, System.IDisposable, IAsyncDisposable
    {
        #region "Scripts defined"

        // page creation
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// All request URIs in this class are relative, so this client needs a BaseAddress, or the
        /// requests throw InvalidOperationException.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }
        private ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Filled from an ancestor CascadingValue whose Name is "MenuState"; it stays false if no
        /// such value is supplied.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Reference to this component instance through which JavaScript can call its [JSInvokable]
        /// methods.
        /// </summary>
        private DotNetObjectReference<SitesList> ObjectReference;
        #endregion
        #region Section 1

        #region Variables defined

        public shared.ModelsAuthCore.Countries companyCountry { get; set; }

        /// <summary>
        /// Starts false but OnInitializedAsync sets it to true as soon as the page initialises.
        /// </summary>
        public bool newDisabled = false;

        public List<RegionalVocab> regionalVocab { get; set; } = new();
        /// <summary>
        /// Stays null until getFieldRN has completed at least once, so readers must allow for null.
        /// </summary>
        public List<RenameField> renameFields { get; set; }

        #endregion
        /// <summary>
        /// Callback whose argument is not used; it starts getFieldRN without awaiting it, so this
        /// method returns before renameFields has been refreshed.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }
        /// <summary>
        /// Fetches the rename-field list for module modName, stores it in renameFields and
        /// re-renders; it returns true once done, and a failed request throws out of the method
        /// instead of returning false.
        /// </summary>
        public async Task<bool> getFieldRN()
        {
            await httpService.setToken();
            // ReferenceHandler.Preserve lets the deserializer resolve $id/$ref metadata in the
            // response. With case-insensitive matching off, JSON property names must match the C#
            // names exactly, or the values stay at their defaults.
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Contains no await, so it completes synchronously and its only effect is to disable the
        /// new button.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            newDisabled = true;
        }

        #region Controls control

        public List<MiniCustomerSearch> selectedConts { get; set; }
        public int selectedCont { get; set; }

        #endregion

        #region Page access control

        public ProfileData profileData { get; set; }
        public bool exportPerms { get; set; }

        /// <summary>
        /// CanRenderCreate is cleared by detailsCreateDialogClosed and CanRenderDetails by
        /// detailsDialogClosed, so these flags are switched back off after the matching dialog
        /// closes.
        /// </summary>
        public bool CanRender { get; set; }
        public bool CanRenderCreate { get; set; }
        public bool CanRenderDelete { get; set; }
        public bool CanRenderClone { get; set; }
        public bool CanRenderDetails { get; set; }
        public bool CanRenderAssignParent { get; set; }
        public bool hasContractBool { get; set; }
        public bool enableHasContract { get; set; }

        #endregion

        #region Column visibility

        /// <summary>
        /// One flag per grid column; columnsVisSettings holds the same choice as a settings object.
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

        /// <summary>
        /// Option values for the SpareDropDown fields of a row.
        /// </summary>
        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        #endregion

        #region Dialogs relating to this page

        // create
        private SitesCreate CreateDialog;
        // details
        private SitesDetails DetailsDialog;
        private SfToast ToastObj2;
        public AlertDialog AlertDialogs;
        // deleting
        private SitesDelete DeleteDialog;
        // cloning
        private SitesClone CloneDialog;
        /// <summary>
        /// Dialog component reference for choosing a parent site.
        /// </summary>
        private SitesSelectParent AssignParent;

        #endregion

        #region search Bar and grids

        public string searchName { get; set; }
        /// <summary>
        /// Refreshed in detailsDialogClosed from /GetLayouts with panelID 3.
        /// </summary>
        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }

        [Inject]
        public shared.ModelsEx.PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject]
        public NavigationManager uriHelper { get; set; }
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// GridData is the collection the dialog callbacks search by CustomerID. They change the
        /// matching item in place rather than replacing it, so the same object stays in the
        /// collection.
        /// </summary>
        public List<MiniCustomerSearch> entityData { get; set; }
        // gridview set up
        public ObservableCollection<MiniCustomerSearch> GridData { get; set; }

        #endregion

        #region Auth set up

        /// <summary>
        /// Supplied by an ancestor that cascades Task&lt;AuthenticationState&gt;; awaiting it
        /// yields the current user.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        #endregion
        #endregion"

        #region Grid Set up

        // grid component
        #region
        SfListBox<string[], MiniCustomerSearch> gridList;

        /// <summary>
        /// Component reference set by the renderer, so it is null before the first render, which is
        /// why the dialog callbacks check it before use.
        /// </summary>
        SfGrid<MiniCustomerSearch> mainDataGrid;

        /// <summary>
        /// Kept as a string but read through Convert.ToInt32. A null value becomes quick view 0,
        /// and non-numeric text throws FormatException.
        /// </summary>
        public string QuickViewVal;
        public string rowVal;
        public int? rowUserVal;

        /// <summary>
        /// Selected ID arrays of the row filter multi-selects (regions, stages, lead sources, lead
        /// statuses, potential statuses, customer types), matching the SfMultiSelect references
        /// below.
        /// </summary>
        public Nullable<int>[] rowRegionVal;
        public Nullable<int>[] rowStageVal;
        public Nullable<int>[] rowLeadSourceVal;
        public Nullable<int>[] rowLeadStatusVal;
        public Nullable<int>[] rowPotentialStatusVal;
        public Nullable<int>[] rowCustomerTypesVal;

        private ToolbarItem ExcelExport;
        private ToolbarItem PrintExport;
        private ToolbarItem BatchOperations;
        private ToolbarItem columnChooser;

        SfDropDownButton BatchOperationsDD;
        SfDropDownButton DDfilter;
        SfDropDownList<string, Filter> QuickViewDD;
        SfDropDownList<string, Filter> rowFilterDD;
        SfMultiSelect<Nullable<int>[], Regions> rowFilterRegions;
        SfMultiSelect<Nullable<int>[], Stage> rowFilterStages;
        SfMultiSelect<Nullable<int>[], LeadSource> rowFilterLeadSources;
        SfMultiSelect<Nullable<int>[], LeadStatus> rowFilterLeadStatus;
        SfMultiSelect<Nullable<int>[], PotentialStatus> rowFilterPotentialStatus;
        SfMultiSelect<Nullable<int>[], custTypeEnumStrings> rowFilterCustomerType;
        SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;
        /// <summary>
        /// Selected value of the hierarchy filter dropdown; null means nothing is selected.
        /// </summary>
        public Nullable<int> HierarchyVal;
        SfButton newButton;

        SfTextBox searchBox;
        SfSwitch<bool> hasContract;
        bool loaded = false;
        bool initited = false;
        /// <summary>
        /// Page-level spinner, separate from the grid's own spinner that
        /// mainDataGrid.HideSpinnerAsync controls.
        /// </summary>
        SfSpinner SpinnerObj;
        public int windowHeight;
        public int windowWidth;
        public int CCg = 0;
        public bool canRenderDropdowns;
        private bool isPressing = false;
        public bool Closed = false;
        /// <summary>
        /// Kept as decimal, so dividing by it does not truncate the way int division would.
        /// </summary>
        decimal totalCount = 0;
        decimal noPages = 0;
        #endregion
        ColumnsVisibility_SiteList columnsVisSettings;
        public bool hasRendered;
        public bool IsFiltered;
        private bool arefiltersOn { get; set; }
        SfDropDownList<int?, MiniUser> userFilterDD;
        UsersDropDownListField userDDList;
        public compDetailsData company;
        WrapperSubscriptionDialog wrapSub;
        public bool canshowSub;
        public int[]? TotalValue;
        public bool isDisQB;
        private bool isOpening;
        public bool Clicked;
        /// <summary>
        /// Range picker change handler: both ends are stored on the component every time, but local
        /// storage is written only when both dates are set. Clearing the range leaves the
        /// previously saved start and end values in storage.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            this.StartValue = args.StartDate;
            this.EndValue = args.EndDate;
            if (StartValue.HasValue)
            {
                if (EndValue.HasValue)
                {
                    // set local storage values and update page
                    await localStorage.SetItemAsync<DateTime?>("searchSiteListStartValue", this.StartValue);
                    await localStorage.SetItemAsync<DateTime?>("searchSiteListEndValue", this.EndValue);
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Reloads the whole list with the current quick view after a create; the refresh argument
        /// is not used.
        /// </summary>
        public async void MiniCustomerSearchCreated(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }

        /// <summary>
        /// Clears the grid selection first so that no selection remains on rows the reload removes.
        /// It then closes an open details dialog and hides the batch bar before reloading with the
        /// current quick view; the passed list is not used.
        /// </summary>
        public async void deleteDialogClosed(List<MiniCustomerSearch> refresh)
        {
            if (mainDataGrid != null)
                await mainDataGrid.ClearRowSelectionAsync();
            if (DetailsDialog != null)
                DetailsDialog.closedD(true);
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        }

        /// <summary>
        /// Same reload as after a delete, but the details dialog is closed only after the reload
        /// has finished.
        /// </summary>
        public async void cloneDialogClosed(bool refresh)
        {
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            if (DetailsDialog != null)
                DetailsDialog.closedD(true);
        }

        // WRAPPERS-------
        public async void canReopenCreate(bool refresht)
        {
            // Hides the page spinner that detailsCreateDialogClosed shows; the argument is not
            // used.
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Shows the page spinner and takes the create dialog out of the render tree.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {
            await SpinnerObj.ShowAsync();
            CanRenderCreate = false;
            // InvokeAsync runs StateHasChanged on the renderer's synchronization context, which an
            // async void callback cannot be sure it is on after an await.
            await InvokeAsync(StateHasChanged);
        }

        // DETAILS ----------------------------

        public async void canReopen(bool refresht)
        {
            // Only on Android or iOS does it wait 200 ms before hiding the spinner; on other
            // platforms the spinner is hidden at once.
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
        /// Refreshes each returned row one at a time, with one token call and one GET per row, so
        /// five rows mean five sequential round trips. The loop assumes every returned CustomerID
        /// is present in GridData, because the copy step below dereferences est.
        /// </summary>
        public async void assignDialogClosed(List<MiniCustomerSearch> refresht2)
        {
            foreach (MiniCustomerSearch refresht in refresht2)
            {
                MiniCustomerSearch est = GridData.FirstOrDefault(x => x.CustomerID == refresht.CustomerID);

                await httpService.setToken();
                MiniCustomerSearch cont = await _httpClient.GetFromJsonAsync<MiniCustomerSearch>("/GetCustomerForListByIdMinis?id=" + refresht.CustomerID.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                // Copies the server's fields onto the existing grid item one by one. This list
                // matches detailsDialogClosed except that ParentSite is not copied here.
                est.CustomerID = cont.CustomerID;
                est.CustomerRef = cont.CustomerRef;
                est.Salutaion = cont.Salutaion;
                est.CustomerName = cont.CustomerName;
                est.FirstName = cont.FirstName;
                est.SurName = cont.SurName;
                est.isPerson = cont.isPerson;
                est.CustomerNameFull = cont.CustomerNameFull;
                est.BillingPostalName = cont.BillingPostalName;
                est.BillingAddress1 = cont.BillingAddress1;
                est.BillingAddress2 = cont.BillingAddress2;
                est.BillingAddress3 = cont.BillingAddress3;
                est.BillingAddress4 = cont.BillingAddress4;
                est.BillingCity = cont.BillingCity;
                est.BillingState = cont.BillingState;
                est.BillingCountry = cont.BillingCountry;
                est.BillingZipCode = cont.BillingZipCode;
                est.BillingEmail = cont.BillingEmail;
                est.Phone = cont.Phone;
                est.Grouping = cont.Grouping;
                est.LastupdatedBy = cont.LastupdatedBy;
                est.CreatedBy = cont.CreatedBy;
                est.Potential = cont.Potential;
                est.Lead = cont.Lead;
                est.Account = cont.Account;
                est.Probability = cont.Probability;
                est.ExpectedRevenue = cont.ExpectedRevenue;
                est.UserName = cont.UserName;
                est.SalesPerson = cont.SalesPerson;
                est.OnHoldStatus = cont.OnHoldStatus;
                est.OnHold = cont.OnHold;
                est.CreditLimit = cont.CreditLimit;
                est.ExpectedContractRev = cont.ExpectedContractRev;
                est.ContractPeriod = cont.ContractPeriod;
                est.CurrentBalance = cont.CurrentBalance;
                est.ClosingDate = cont.ClosingDate;
                est.LastUpdated = cont.LastUpdated;
                est.DateAdded = cont.DateAdded;
                // A null Region becomes an empty string, so the grid shows a blank cell.
                est.Region = cont.Region != null ? cont.Region : "";
                est.SpareDate1 = cont.SpareDate1;
                est.SpareDate2 = cont.SpareDate2;
                est.SpareDatetime1 = cont.SpareDatetime1;
                est.SpareDatetime2 = cont.SpareDatetime2;
                est.SpareTime1 = cont.SpareTime1;
                est.SpareTime2 = cont.SpareTime2;
                est.SpareNum1 = cont.SpareNum1;
                est.SpareNum2 = cont.SpareNum2;
                est.SpareBool1 = cont.SpareBool1;
                est.SpareBool2 = cont.SpareBool2;
                est.SpareBool3 = cont.SpareBool3;
                est.SpareBool4 = cont.SpareBool4;
                est.SpareDropDown1 = cont.SpareDropDown1;
                est.SpareDropDown2 = cont.SpareDropDown2;
                est.SpareDropDown3 = cont.SpareDropDown3;
                est.SpareDropDown4 = cont.SpareDropDown4;
                est.SpareNum3 = cont.SpareNum3;
                est.SpareNum4 = cont.SpareNum4;
                est.Spare1 = cont.Spare1;
                est.Spare2 = cont.Spare2;
                est.Spare3 = cont.Spare3;
                est.Spare4 = cont.Spare4;
                est.Spare5 = cont.Spare5;
                est.Spare6 = cont.Spare6;
                try
                {
                    // SetRowDataAsync locates the row by the key passed, so CustomerID must be the
                    // grid's primary-key column. An exception here is caught and ignored, and the
                    // loop goes on with the next row.
                    await mainDataGrid.SetRowDataAsync(est.CustomerID, est);
                }
                catch (System.Exception e)
                {
                }
            }

            // The grid spinner is hidden only after every row has been processed.
            await mainDataGrid.HideSpinnerAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Receives the ID of the customer whose details dialog closed and shows the page spinner
        /// while it refreshes that row.
        /// </summary>
        public async void detailsDialogClosed(int refresht)
        {
            await SpinnerObj.ShowAsync();
            // If the ID is not in GridData, est is null and the spinner is hidden again.
            MiniCustomerSearch est = GridData.FirstOrDefault(x => x.CustomerID == refresht);
            // An ID not present in GridData ends the method early, with only the spinner hidden.
            if (est == null)
            {
                await SpinnerObj.HideAsync();
                return;
            }
            await httpService.setToken();
            // Fresh copy of the single row, fetched with the same serializer settings as the other
            // list requests.
            MiniCustomerSearch cont = await _httpClient.GetFromJsonAsync<MiniCustomerSearch>("/GetCustomerForListByIdMinis?id=" + refresht.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            est.CustomerID = cont.CustomerID;
            est.CustomerRef = cont.CustomerRef;
            est.Salutaion = cont.Salutaion;
            est.CustomerName = cont.CustomerName;
            // Unlike assignDialogClosed, this copy includes ParentSite.
            est.ParentSite = cont.ParentSite;
            est.FirstName = cont.FirstName;
            est.SurName = cont.SurName;
            est.isPerson = cont.isPerson;
            est.CustomerNameFull = cont.CustomerNameFull;
            est.BillingPostalName = cont.BillingPostalName;
            est.BillingAddress1 = cont.BillingAddress1;
            est.BillingAddress2 = cont.BillingAddress2;
            est.BillingAddress3 = cont.BillingAddress3;
            est.BillingAddress4 = cont.BillingAddress4;
            est.BillingCity = cont.BillingCity;
            est.BillingState = cont.BillingState;
            est.BillingCountry = cont.BillingCountry;
            est.BillingZipCode = cont.BillingZipCode;
            est.BillingEmail = cont.BillingEmail;
            est.Phone = cont.Phone;
            est.Grouping = cont.Grouping;
            est.LastupdatedBy = cont.LastupdatedBy;
            est.CreatedBy = cont.CreatedBy;
            est.Potential = cont.Potential;
            est.Lead = cont.Lead;
            est.Account = cont.Account;
            est.Probability = cont.Probability;
            est.ExpectedRevenue = cont.ExpectedRevenue;
            est.UserName = cont.UserName;
            est.SalesPerson = cont.SalesPerson;
            est.OnHoldStatus = cont.OnHoldStatus;
            est.OnHold = cont.OnHold;
            est.CreditLimit = cont.CreditLimit;
            est.ExpectedContractRev = cont.ExpectedContractRev;
            est.ContractPeriod = cont.ContractPeriod;
            est.CurrentBalance = cont.CurrentBalance;
            est.ClosingDate = cont.ClosingDate;
            est.LastUpdated = cont.LastUpdated;
            est.DateAdded = cont.DateAdded;
            est.Region = cont.Region != null ? cont.Region : "";
            est.SpareDate1 = cont.SpareDate1;
            est.SpareDate2 = cont.SpareDate2;
            est.SpareDatetime1 = cont.SpareDatetime1;
            est.SpareDatetime2 = cont.SpareDatetime2;
            est.SpareTime1 = cont.SpareTime1;
            est.SpareTime2 = cont.SpareTime2;
            est.SpareNum1 = cont.SpareNum1;
            est.SpareNum2 = cont.SpareNum2;
            est.SpareBool1 = cont.SpareBool1;
            est.SpareBool2 = cont.SpareBool2;
            est.SpareBool3 = cont.SpareBool3;
            est.SpareBool4 = cont.SpareBool4;
            est.SpareDropDown1 = cont.SpareDropDown1;
            est.SpareDropDown2 = cont.SpareDropDown2;
            est.SpareDropDown3 = cont.SpareDropDown3;
            est.SpareDropDown4 = cont.SpareDropDown4;
            est.SpareNum3 = cont.SpareNum3;
            est.SpareNum4 = cont.SpareNum4;
            est.Spare1 = cont.Spare1;
            est.Spare2 = cont.Spare2;
            est.Spare3 = cont.Spare3;
            est.Spare4 = cont.Spare4;
            est.Spare5 = cont.Spare5;
            est.Spare6 = cont.Spare6;
            // When the grid exists, only the changed row is replaced. When it does not, the whole
            // list is rebuilt from the saved search text and quick view.
            if (mainDataGrid != null)
            {
                try
                {
                    await mainDataGrid.SetRowDataAsync(est.CustomerID, est);
                }
                catch (System.Exception e)
                {
                }
            }
            else
            {
                // Saves the current search text under searchTextSite before the list is reloaded.
                await localStorage.SetItemAsync<string>("searchTextSite", searchText);
                var checkQuick = await localStorage.GetItemAsync<string>("QuickViewSite");
                // A stored literal "null" string is treated the same as a missing value.
                if (checkQuick == "null")
                    checkQuick = null;
                if (checkQuick != null)
                    await quickViewUpdateAsync(Convert.ToInt32(checkQuick));
                else
                {
                    // No saved quick view: rowVal becomes "10", and Convert.ToInt32 of the null
                    // string returns 0, so quick view 0 is loaded.
                    rowVal = "10";
                    await quickViewUpdateAsync(Convert.ToInt32(checkQuick));
                }
            }

            // Checked again because the else branch above runs when the grid reference is null.
            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
            await httpService.setToken();
            // Layout info for panel 3 is fetched again after every details dialog closes.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=3", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            // Removes the details dialog from the render tree before the final re-render.
            CanRenderDetails = false;
            await SpinnerObj.HideAsync();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Returns the display text for a dropdown value. For example, value 7 requests
        /// /GetDropDownName?value=7 and returns the response body as a string. Any exception from
        /// the request is caught and gives null, but setToken runs outside the try, so an exception
        /// from it still propagates.
        /// </summary>
        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync("/GetDropDownName?value=" + value.ToString());
            }
            catch (System.Exception EX)
            {
                return null;
            }
        }

        #endregion
    }
}
