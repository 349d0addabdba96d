/*
 * Code-behind for the jobs list page at /Work/JobsPages/JobsList, which shows jobs in a Syncfusion
 * grid with filter controls and create, clone, delete, email, status and details dialogs. Each
 * dialog is rendered only while its CanRender flag is true, and its close callback here updates
 * the page. Closing a dialog either patches the affected rows in GridData or reloads the current
 * quick view through quickViewUpdateAsync. Spinners, local-storage keys and an authenticated
 * HttpClient (prepared by httpService.setToken before every request) are shared across these
 * callbacks.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.MelbeVik.TimeSheetCard;
using Syncfusion.Blazor.Calendars;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Linq;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.JSInterop;
using mibetix.MelbeVik;
using mibetix.shared.ModelsAuthCore;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Forms;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    [Route("/Work/JobsPages/JobsList")]
    public partial class JobsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Lets JavaScript call back into this component; a DotNetObjectReference stays alive until
        /// it is disposed, which is why the class implements IDisposable and IAsyncDisposable.
        /// </summary>
        private DotNetObjectReference<JobsList> ObjectReference;

        [Inject]
        private TSPopup tpop { get; set; }

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Filled from an ancestor's CascadingValue with the matching name "MenuState"; it stays
        /// false when no such value is supplied.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; } = false;

        private ScreenSizeJSInterop JSscreen { get; set; }

        private bool _isEnterprise { get; set; } = false;

        public List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }

        private bool _isHierarchy { get; set; } = false;

        /// <summary>
        /// Component references like this one are assigned by Blazor only after the markup has
        /// rendered, so they can be null during initialization or while their element is not
        /// rendered.
        /// </summary>
        private SfListBox<String[],JobSDEntity> gridList;

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        public mibetix.shared.ModelsAuthCore.Countries companyCountry { get; set; }

        /// <summary>
        /// Can be null while the grid is not rendered; detailsDialogClosed and deleteDialogClosed
        /// check it before calling into the grid.
        /// </summary>
        private SfGrid<JobSDEntity> mainDataGrid { get; set; }


        private ToolbarItem ExcelExport { get; set; }

        private ToolbarItem PrintExport { get; set; }

        private ToolbarItem BatchOperations { get; set; }

        private ToolbarItem columnChooser { get; set; }

        private ToolbarItem totalsChooser { get; set; }

        private ToolbarItem JobTypeKeys { get; set; }


        private SfDropDownButton BatchOperationsDD { get; set; }

        private SfDropDownButton DDfilter { get; set; }

        private SfDropDownList<string, Filter> QuickViewDD { get; set; }


        public bool showTotals = false;

        public List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }

        public List<RenameField> renameFields { get; set; }

        private SfDropDownList<string, Filter> rowFilterDD { get; set; }

        private SfMultiSelect<int?[], Regions> rowFilterSiteRegions { get; set; }

        private SfMultiSelect<int?[], Regions> rowFilterCustomerRegions { get; set; }

        private SfMultiSelect<int?[], Users_Skillsets> rowFilterSkillset { get; set; }

        private SfMultiSelect<int?[], LeadStatus> rowFilterLeadStatus { get; set; }

        private SfMultiSelect<int?[], Activities_Items_Types> rowFilterJobType { get; set; }

        private SfMultiSelect<int?[], Activities_Items_Status> rowFilterStatus { get; set; }

        private SfMultiSelect<int?[], Projects> rowFilterProjects { get; set; }

        private SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD { get; set; }

        private SfTextBox worktodoFilter { get; set; }

        private SfTextBox workdoneFilter { get; set; }

        /// <summary>
        /// Holds the grid rows chosen for batch operations.
        /// </summary>
        public List<JobSDEntity> selectedConts { get; set; }


        private SfSpinner SpinnerObj { get; set; }

        private SfSpinner SpinnerObjLong { get; set; }

        /// <summary>
        /// Job and request IDs are longs, matching the long job ID that detailsDialogClosed
        /// receives.
        /// </summary>
        public long selectedJob { get; set; }

        public long selectedRequest { get; set; }

        public int? HierarchyVal;

        private SfButton newButton { get; set; }


        private SfButton searchButton { get; set; }

        private SfTextBox searchBox { get; set; }

        private SfSwitch<bool> hasContract { get; set; }

        public bool hasContractBool {  get; set; }

        private UsersDropDownListField userDDList { get; set; }

        public ProfileData profileData { get; set; }

        public int CCg;

        //dialog properties
        private JobsDetails DetailsDialog { get; set; }

        /// <summary>
        /// Supplied by the Blazor authentication cascade; awaiting it yields the current user's
        /// AuthenticationState.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        private SfToast ToastObj2;

        public double pointerValue = 0;      

        //Alert dialog
        public AlertDialog AlertDialogs;      

        //data loading dialog
        public DataLoadingDialog dataLoadingDialog;

        //canrender dialog
        private JobsDeletes DeleteDialog { get; set; }

        private JobsClone CloneDialog { get; set; }

        private JobsEmail EmailDialog { get; set; }

        private JobsStatus StatusDialog { get; set; }
        
        private JobsCreate CreateDialog { get; set; }

        /// <summary>
        /// Held as a string and turned into a number with Convert.ToInt32 before it is passed to
        /// quickViewUpdateAsync; a null value converts to 0, and non-numeric text throws
        /// FormatException.
        /// </summary>
        public string QuickViewVal;

        public string rowVal;

        public int? rowUserVal;

        private SfDropDownList<int?, MiniUser> userFilterDD { get; set; }

        /// <summary>
        /// Nullable-int arrays hold the IDs picked in the matching multi-select row filters; null
        /// means nothing is picked.
        /// </summary>
        public int?[] rowCustomerRegionVal;

        public int?[] rowSiteRegionVal;

        public int?[] rowSkillsetVal;

        public int?[] rowJobTypeVal;

        public int?[] rowStatusVal;

        public int?[] rowProjectVal;

        public string rowWorkToDoVal;

        public string rowWorkDoneVal;

        private bool loaded { get; set; } = false;

        private bool initited { get; set; } = false;

        /// <summary>
        /// Starts true and is reset to true in OnInitializedAsync; newEntity sets it to true while
        /// the create dialog is opening and back to false afterwards.
        /// </summary>
        public bool newDisabled = true;

        /// <summary>
        /// These flags are static, so every JobsList instance in the app shares them and they
        /// outlive a single page visit; each starts as true.
        /// </summary>
        private static bool invstatus = true;
        private static bool eststatus = true;
        private static bool projstatus = true;
        private static bool assstatus = true;
        private static bool aistatus = true;
        private static bool formsstatus = true;
        private static bool psstatus = true;
        private static bool tsstatus = true;
        private static bool repstatus = true;
        private static bool cpstatus = true;
        private static bool omstatus = true;
        private static bool sostatus = true;
        private static bool contstatus = true;

        public bool exportPerms { get; set; } = false;

        public string searchName { get; set; }

        public bool canRenderDropdowns = false;

        public int windowHeight;

        public int windowWidth;

        private int countSuppliers = 0;
        private int countRecentsuppliers = 0;
        private bool countComplete = false;

        /// <summary>
        /// The CanRender... flags decide whether each dialog component is in the render tree;
        /// clearing one and re-rendering removes that dialog, which is why detailsDialogClosed
        /// clears CanRenderDetails before it drops DetailsDialog.
        /// </summary>
        public bool CanRender { get; set; } = false;

        public bool CanRenderCreate { get; set; } = false;

        public bool CanRenderDelete { get; set; } = false;

        public bool CanRenderClone { get; set; } = false;

        public bool CanRenderEmail { get; set; } = false;

        public bool CanRenderStatus { get; set; } = false;

        public bool CanRenderDetails { get; set; } = false;

        private int invJobsCount;

        private bool isPressing = false;

        public bool Closed = false;

        private decimal totalCount { get; set; } = 0;

        private decimal noPages { get; set; } = 0;

        /// <summary>
        /// Two separate cancellation sources, so operations tied to one can be cancelled without
        /// cancelling those tied to the other.
        /// </summary>
        private System.Threading.CancellationTokenSource ctsL;

        private System.Threading.CancellationTokenSource cts;


        private ColumnsVisibility_JobsList columnsVisSettings { get; set; }

        public bool enableHasContract { get; set; } = false;

        private bool resizecomplete { get; set; } = false;

        private SfTooltip tooltipref;

        private SfTooltip tooltipref2;


        public bool ReferenceColumn { get; set; }
        public bool DurationColumn { get; set; }

        public bool ProgressColumn { get; set; }

        public bool InvoiceStatusColumn { get; set; }

        public bool SiteNameColumn { get; set; }

        public bool SiteCityColumn { get; set; }

        public bool SitePhoneColumn { get; set; }

        public bool WorkToBeDoneColumn { get; set; }

        public bool WorkDoneColumn { get; set; }
        
        public bool AssignedUserNameColumn { get; set; }

        public bool SiteCountyColumn { get; set; }

        public bool SitePostcodeColumn { get; set; }

        public bool SiteRegionColumn { get; set; }

        public bool SiteContactColumn { get; set; }

        public bool SiteContactTelColumn { get; set; }

        public bool CustomerNameColumn { get; set; }

        public bool CustomerPostcodeColumn { get; set; }

        public bool CustomerRegionColumn { get; set; }

        public bool CustomerContactColumn { get; set; }

        public bool CustomerContactTelColumn { get; set; }

        public bool ProjectNameColumn { get; set; }

        public bool TypeColumn { get; set; }

        public bool StatusColumn { get; set; }

        public bool DueByColumn { get; set; }

        public bool CreatedOnColumn { get; set; }

        public bool ServiceRenewalDateColumn { get; set; }

        public bool JobCompletedDateColumn { get; set; }

        public bool JobReviewedColumn { get; set; }

        public bool Skillset { get; set; }


        public bool TotalProfitColumn { get; set; }

        public bool TotalNetColumn { get; set; }

        public bool TotalLaborColumn { get; set; }

        public bool TotalPartsColumn { get; set; }

        public bool TotalGrossColumn { get; set; }

        public bool TotalTaxColumn { get; set; }

        public bool Spare1 { get; set; }

        public bool Spare2 { get; set; }

        public bool Spare3 { get; set; }

        public bool Spare4 { get; set; }

        public bool Spare5 { get; set; }

        public bool Spare6Column { get; set; }

        public bool LastupdatedByColumn { get; set; }

        public bool CreatedByColumn { get; set; }

        public bool ModifiedDateColumn { get; set; }


        public bool SpareDate1Column { get; set; }

        public bool SpareDate2Column { get; set; }

        public bool SpareDatetime1Column { get; set; }

        public bool SpareDatetime2Column { get; set; }

        public bool SpareTime1Column { get; set; }

        public bool SpareTime2Column { get; set; }

        public bool SpareNumeric1Column { get; set; }

        public bool SpareNumeric2Column { get; set; }

        public bool SpareNumeric3Column { get; set; }

        public bool SpareNumeric4Column { get; set; }

        public bool SpareBool1Column { get; set; }

        public bool SpareBool2Column { get; set; }

        public bool SpareBool3Column { get; set; }

        public bool SpareBool4Column { get; set; }



        public bool SpareDropdown1Column { get; set; }

        public bool SpareDropdown2Column { get; set; }

        public bool SpareDropdown3Column { get; set; }

        public bool SpareDropdown4Column { get; set; }


        public bool IsFiltered;

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        public mibetix.shared.ModelsEx.PermissionsMethodsClient permissionsMethods { get; set; }

        [Inject]
        public NavigationManager uriHelper { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// An ObservableCollection, so the Remove calls in deleteDialogClosed raise change
        /// notifications, and detailsDialogClosed can update a row in place without rebuilding the
        /// list.
        /// </summary>
        public ObservableCollection<JobSDEntity> GridData { get; set; }

        public compDetailsData company;

        private mibetix.Administration.AdminPages.WrapperSubscriptionDialog wrapSub;

        public bool canshowSub = false;

        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }


        public int[] TotalValue;

        private bool isOpening;

        public bool isDisQB;

        public bool Clicked;


        /// <summary>
        /// Reloads the renamed field labels by running getFieldRN, which fetches them and
        /// re-renders the page.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {

            getFieldRN();

        }

        /// <summary>
        /// Sets the auth token, then GETs the rename fields for modName. The JSON options use
        /// case-sensitive property names and ReferenceHandler.Preserve, which resolves $id/$ref
        /// metadata in the payload, with a depth limit of 128. GetFromJsonAsync throws on a
        /// non-success status, in which case renameFields keeps its old value and no re-render
        /// happens. On success it re-renders and returns true.
        /// </summary>
        public async Task<bool> getFieldRN()
        {
            await httpService.setToken();
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Only disables the New button at start-up; the loading that enables it is done elsewhere.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
           
            newDisabled = true;


        }


        /// <summary>
        /// Copies the picked range into StartValue and EndValue on every change, but writes it to
        /// local storage and re-renders only when both ends are set. For example, picking only a
        /// start date updates StartValue while the stored range keeps its previous values.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;

            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    await localStorage.SetItemAsync("searchJobListStartValue", StartValue);
                    await localStorage.SetItemAsync("searchJobListEndValue", EndValue);
                    StateHasChanged();
                }
            }

        }

        /// <summary>
        /// Same pattern as onChange for the created-date range, under its own pair of storage keys
        /// so the two ranges do not overwrite each other.
        /// </summary>
        private async void onChangeCreated(RangePickerEventArgs<DateTime?> args)
        {
            StartValueCreated = args.StartDate;
            EndValueCreated = args.EndDate;

            if (StartValueCreated != null)
            {
                if (EndValueCreated != null)
                {
                    await localStorage.SetItemAsync("searchJobCreatedListStartValue", StartValueCreated);
                    await localStorage.SetItemAsync("searchJobCreatedListEndValue", EndValueCreated);
                    StateHasChanged();
                }
            }


        }

       
        /// <summary>
        /// Disables New so a second click cannot start another open, then sets CanRenderCreate and
        /// re-renders so the create dialog is in the render tree before CreateDialog is used. On
        /// platforms other than Android and iOS it waits 1000 ms before calling openDialog with all
        /// six arguments null, which opens the dialog for a new job. It re-enables New afterwards.
        /// InvokeAsync runs StateHasChanged on the renderer's context, because this async void
        /// method continues after awaits.
        /// </summary>
        public async void newEntity()
        {
            newDisabled = true;
            CanRenderCreate = true;
            await InvokeAsync(StateHasChanged);
            if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            CreateDialog.openDialog(null, null, null, null, null, null);
            newDisabled = false;
            await InvokeAsync(StateHasChanged);

        }

        /// <summary>
        /// Called when the create dialog reports a save. It reloads the whole quick view instead of
        /// inserting a single row, so the new job appears in its correct place.
        /// </summary>
        public async void customersCreated(bool refresh)
        {

            
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));

            StateHasChanged();
        }

        /// <summary>
        /// Clears the grid selection first so no removed row stays selected. It then removes each
        /// deleted item from GridData by matching its ActivityItemID to the row ID. Items with no
        /// matching row, and repeats of an ID already removed, are skipped because FirstOrDefault
        /// returns null. An open details dialog is closed because its job may be among those
        /// deleted, and then hideBatch runs.
        /// </summary>
        public async void deleteDialogClosed(List<Activities_Items> refresh)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ClearRowSelectionAsync();
            }
            foreach (Activities_Items item in refresh)
            {
                var toRemove = GridData.FirstOrDefault(x => x.ID == item.ActivityItemID);
                if (toRemove != null)
                {
                    GridData.Remove(toRemove);
                }
            }

            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
            
            await hideBatch();
        }

        /// <summary>
        /// Sets shouldClose to false whenever a user is selected in the MiniUser list.
        /// </summary>
        private async void rowsSelectT(SelectEventArgs<MiniUser> args)
        {
            shouldClose = false;
        }

        /// <summary>
        /// A clone adds new jobs rather than changing existing rows, so the quick view is reloaded
        /// in full after the batch controls are hidden, and any open details dialog is closed.
        /// </summary>
        public async void cloneDialogClosed(bool refresh)
        {
           
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
            StateHasChanged();
            
        }

        /// <summary>
        /// Hides the spinner that detailsCreateDialogClosed shows.
        /// </summary>
        public async void canReopenCreate(bool refresht)
        {
            
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Shows the spinner and removes the create dialog from the render tree; canReopenCreate
        /// hides the spinner again.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {
            await SpinnerObj.ShowAsync();
            CanRenderCreate = false;
            await InvokeAsync(StateHasChanged);
        }


        /// <summary>
        /// On Android and iOS it waits 200 ms before hiding the spinner. The null check covers the
        /// case where the spinner has not been rendered yet.
        /// </summary>
        public async void canReopen(bool refresht)
        {
            if (System.OperatingSystem.IsAndroid()  || System.OperatingSystem.IsIOS())
            {
                await Task.Delay(200);
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// Runs when the details dialog closes, with the ID of the job it showed. It fetches that
        /// job again and builds a JobSDEntity from it with a null second argument. If the job is
        /// already a row in GridData, its fields are copied in place and the grid row is refreshed.
        /// Otherwise, or when the grid is not rendered, the quick view is reloaded. It then reloads
        /// the layouts and removes the dialog.
        /// </summary>
        public async void detailsDialogClosed(long refresht)
        {
            await SpinnerObj.ShowAsync();
            var est = GridData.FirstOrDefault(x => x.ID == refresht);
            await httpService.setToken();
            // The fetched JobSimplified is wrapped in a JobSDEntity, so the copy below reads
            // values from either the wrapper, such as DueBy and IsComplete, or its Job.
            JobSDEntity estT = new JobSDEntity(await _httpClient.GetFromJsonAsync<JobSimplified>("/GetJob?jobid=" + refresht, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 }), null);
            if (est != null)
            {
              

                // Fields are assigned one by one onto the existing est.Job instead of replacing
                // the row object. This keeps the same instance in GridData and in the grid, and
                // any field missing from this list keeps its old value.
                est.Job.ActivityItemID = estT.Job.ActivityItemID;
                est.Job.ActivityItemName = estT.Job.ActivityItemName;
                est.Job.ScheduledDate = estT.Job.ScheduledDate;
                est.Job.ProposedDate = estT.Job.ProposedDate;
                est.Job.ActivityItemEndDateTime = estT.Job.ActivityItemEndDateTime;
                est.Job.DueBy = estT.DueBy;
                est.Job.ActivityItemDetails = estT.Job.ActivityItemDetails;
                est.Job.UserDefinedReference = estT.UserDefinedReference;
                est.Job.IsComplete = estT.IsComplete;
                est.Job.IsCancelled = estT.IsCancelled;
                est.Job.DateAdded = estT.Job.DateAdded;
                est.Job.Paid = estT.Paid;
                est.Job.AssignedUser = estT.Job.AssignedUser;
                est.Job.AssignedUserName = estT.AssignedUserName;
                est.Job.AddedBy = estT.AddedBy;
                est.Job.ProposedDuration = estT.Job.ProposedDuration;
                est.Job.InActive = estT.Job.InActive;
                est.Job.ActivityItemTypeID = estT.Job.ActivityItemTypeID;
                est.Job.Status = estT.Job.Status;
                est.Job.ActivityItemCompletionTime = estT.ActivityItemCompletionTime;
                est.Job.Reviewed = estT.Reviewed;
                est.Job.SpareDate1 = estT.SpareDate1;
                est.Job.SpareDate2 = estT.SpareDate2;
                est.Job.SpareDatetime1 = estT.SpareDatetime1;
                est.Job.SpareDatetime2 = estT.SpareDatetime2;
                est.Job.SpareTime1 = estT.SpareTime1;
                est.Job.SpareTime2 = estT.SpareTime2;
                est.Job.SpareNum1 = estT.SpareNum1;
                est.Job.SpareNum2 = estT.SpareNum2;
                est.Job.SpareBool1 = estT.SpareBool1;
                est.Job.SpareBool2 = estT.SpareBool2;
                est.Job.SpareBool3 = estT.SpareBool3;
                est.Job.SpareBool4 = estT.SpareBool4;
                est.Job.SpareDropDown1 = estT.SpareDropDown1;
                est.Job.SpareDropDown2 = estT.SpareDropDown2;
                est.Job.SpareDropDown3 = estT.SpareDropDown3;
                est.Job.SpareDropDown4 = estT.SpareDropDown4;
                est.Job.SpareNum3 = estT.SpareNum3;
                est.Job.SpareNum4 = estT.SpareNum4;
                est.Job.JobSite_CustomerId = estT.Job.JobSite_CustomerId;
                est.Job.JobCustomer_CustomerId = estT.Job.JobCustomer_CustomerId;
                est.Job.CustomerContactTel = estT.Job.CustomerContactTel;
                est.Job.ActivityContactTel = estT.Job.ActivityContactTel;
                est.Job.CustomerContact = estT.Job.CustomerContact;
                est.Job.ActivityContact = estT.Job.ActivityContact;
                est.Job.ActivityCity = estT.Job.ActivityCity;
                est.Job.ActivityState = estT.Job.ActivityState;
                est.Job.ActivityCountry = estT.Job.ActivityCountry;
                est.Job.ActivityPostcode = estT.Job.ActivityPostcode;
                est.Job.JobSite_CustomerName = estT.Job.JobSite_CustomerName;
                est.Job.JobSite_Phone = estT.Job.JobSite_Phone;
                est.Job.JobCustomer_CustomerName = estT.Job.JobCustomer_CustomerName;
                est.Job.JobCustomer_Phone = estT.Job.JobCustomer_Phone;
                est.Job.JobSite_RegionName = estT.Job.JobSite_RegionName;
                est.Job.JobCustomer_RegionName = estT.Job.JobCustomer_RegionName;
                est.Job.NextServiceDateBooked = estT.Job.NextServiceDateBooked;
                est.Job.BillingPostcode = estT.Job.BillingPostcode;
                est.Job.ProjectID = estT.Job.ProjectID;
                est.Job.FurtherworksDesc = estT.Job.FurtherworksDesc;
                est.Job.Order_UserDefinedReference = estT.Job.Order_UserDefinedReference;
                est.Job.CustomerRef = estT.Job.CustomerRef;
                est.Job.Project_Alias = estT.Job.Project_Alias;
                est.Job.QuoteID = estT.Job.QuoteID;
                est.Job.ReadyToPost = estT.Job.ReadyToPost;
                est.Job.Spare1 = estT.Spare1;
                est.Job.Spare2 = estT.Spare2;
                est.Job.Spare3 = estT.Spare3;
                est.Job.Spare4 = estT.Spare4;
                est.Job.Spare5 = estT.Spare5;
                est.Job.PenciledIn = estT.Job.PenciledIn;
                est.Job.ActivityAddress1 = estT.Job.ActivityAddress1;
                est.Job.ActivityAddress2 = estT.Job.ActivityAddress2;
                est.Job.ActivityAddress4 = estT.Job.ActivityAddress4;
                est.Job.ActualDuration = estT.Job.ActualDuration;
                est.Job.ActivitiesItemsTypeName = estT.Job.ActivitiesItemsTypeName;
                est.Job.ActivitiesItemsStatusName = estT.Job.ActivitiesItemsStatusName;
                est.Job.FurtherWorkRequiredOff = estT.Job.FurtherWorkRequiredOff;
                est.Job.Activities_Items_Status = estT.Job.Activities_Items_Status;
                est.Job.Activities_Items_Types = estT.Job.Activities_Items_Types;
                // The totals are converted with Convert.ToSingle because the row stores them as
                // float; a null source value becomes 0.
                est.Job.TotalCalculatedLabourSum = Convert.ToSingle(estT.Job.TotalCalculatedLabourSum);
                est.Job.TotalCalculatedNetPriceSum = Convert.ToSingle(estT.Job.TotalCalculatedNetPriceSum);
                est.Job.TotalCalculatedPartsSum = Convert.ToSingle(estT.Job.TotalCalculatedPartsSum);
                est.Job.CalcDurationSum = Convert.ToSingle(estT.Job.CalcDurationSum);
                est.Job.TaxSum = Convert.ToSingle(estT.Job.TaxSum);
                est.Job.GrossSum = Convert.ToSingle(estT.Job.GrossSum);
                est.Job.contractID = estT.Job.contractID;

                if (mainDataGrid != null)
                {
                    try
                    {
                        // SetRowDataAsync finds the row by its primary key est.ID and redraws it
                        // with the updated object. An exception here is caught so the rest of the
                        // close sequence still runs.
                        await mainDataGrid.SetRowDataAsync(est.ID, est);
                    }
                    catch (Exception e)
                    {
                    }
                }
                else
                {
                    // With no grid to patch, the current search text is saved and the quick view
                    // is reloaded from storage.
                    await SpinnerObj.ShowAsync();

                    await localStorage.SetItemAsync("searchTextJob", searchText);
                    var QuickVal = await localStorage.GetItemAsync<string>("QuickViewJob");
                    if (QuickVal != null)
                    {
                        await quickViewUpdateAsync(Convert.ToInt32(QuickVal));
                    }
                    else
                    { 
                        // When no quick view was stored, rowVal is set to "10" and the null
                        // QuickVal converts to 0, so quick view 0 is loaded.
                        rowVal = "10";
                        await quickViewUpdateAsync(Convert.ToInt32(QuickVal));
                    }
                    await SpinnerObj.HideAsync();
                }
            }
            else
            {
               
                // The job is not in GridData, for example when it did not match the loaded view,
                // so the whole view is reloaded under the same rules as the branch above.
                await SpinnerObj.ShowAsync();

                await localStorage.SetItemAsync("searchTextJob", searchText);
                var QuickVal = await localStorage.GetItemAsync<string>("QuickViewJob");
                if (QuickVal != null)
                {
                    await quickViewUpdateAsync(Convert.ToInt32(QuickVal));
                }
                else
                { 
                    rowVal = "10";
                    await quickViewUpdateAsync(Convert.ToInt32(QuickVal));
                }
                await SpinnerObj.HideAsync();
            }

            if (mainDataGrid != null)
            {
                // The grid may have shown its own spinner during the refresh, so it is hidden here
                // whichever branch ran.
                await mainDataGrid.HideSpinnerAsync();
            }

            await httpService.setToken();
            // Reloads the layout info for panel 9, so the page uses the current layouts after the
            // dialog closes.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>("/GetLayouts?panelID=9", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            // The render with CanRenderDetails false takes the details dialog out of the tree
            // before its reference is cleared, so a later open starts from a fresh component.
            CanRenderDetails = false;
            await InvokeAsync(StateHasChanged);

            DetailsDialog = null;

        }

        /// <summary>
        /// Emailing does not change any rows, so the only follow-up is hiding the batch controls.
        /// </summary>
        public async void emailDialogClosed(bool refresh)
        {

            await hideBatch();

        }

       
    }
}
