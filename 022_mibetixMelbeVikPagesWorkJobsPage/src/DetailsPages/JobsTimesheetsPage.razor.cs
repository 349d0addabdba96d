/*
 * Drives a job's timesheet tab. On first render it fetches company settings, permissions, the job
 * record and lookup lists, restores saved filters from browser local storage, then searches the
 * server for the job's timesheet rows and binds them to a Syncfusion batch-edit grid. Each row has
 * per-category time, cost and price fields; SearchCurrent copies the first filled category into
 * one set of temporary fields for editing, and processTimeSheets writes them back into at most one
 * category before anything is sent. Saving, and changing the job's selling-rate or cost-rate
 * method, push rows through processTimeSheets, may ask the server to recompute charges, update
 * each row, then rerun the search. Filter, quick-view and row-count choices live in page fields
 * mirrored to local storage keys, and the static lookup and category lists are shared by every
 * instance of this page.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
// The job's timesheet tab is the users' timesheet list (021) narrowed to one job: it shares that list's lookup rows and
// delete dialog.
using SupplierL = mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.SupplierL;
using AssetL = mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.AssetL;
using CustomerL = mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.CustomerL;
using UserL2 = mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.UserL;
using JobsTimesheetsDeletePage = mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsDelete;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

#nullable enable
[Route("/Work/JobsPages/JobsTimesheetsPage")]
public partial class JobsTimesheetsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    #region INJECTED METHODS    
    /// <summary>
    /// Read in batchClick for Permission.DeleteTimesheet and in EditClicked, so its Permission
    /// object must be filled before either handler runs.
    /// </summary>
    [Inject]
    public PermissionsMethodsClient permissionsMethods { get; set; }

    [Inject]
    public NavigationManager uriHelper { get; set; }

    /// <summary>
    /// Browser local storage holds this page's filter state under keys such as QuickViewTS,
    /// rowFilterTS, searchJobTSTextTS and the date keys, plus the cached "perms" set that first
    /// render checks against the server.
    /// </summary>
    [Inject]
    public ILocalStorageService localStorage { get; set; }

    #endregion

    #region GRID AND GRID RELATED DATA
    //one of these 2 is the master list which will be used for the grid
    public List<Activities_Items_Timesheet> entityData { get; set; } = null!;

    /// <summary>
    /// Both entityData and GridData are replaced on every SearchCurrent call: entityData is the
    /// list the server returned and GridData a new ObservableCollection built from it. The
    /// rate-method handlers iterate a ToList snapshot of GridData, so they act on the rows of the
    /// most recent search.
    /// </summary>
    public ObservableCollection<Activities_Items_Timesheet> GridData { get; set; } = null!;
    #endregion

    /// <summary>
    /// Created once on first render with DotNetObjectReference.Create(this); Dispose, DisposeAsync
    /// and DisposeOld each release it, and their null checks let them run even when first render
    /// never happened.
    /// </summary>
    private Microsoft.JSInterop.DotNetObjectReference<JobsTimesheetsPage> ObjectReference;

    #region VARIABLES SECTION     
    /// <summary>
    /// Sent as the ID query value of /GetRenameFieldsForModule during first render.
    /// </summary>
    private string modName = "";
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    /// <summary>
    /// Grid reference used for batch changes, selection queries, the grid spinner, Excel export,
    /// print and the column chooser.
    /// </summary>
    private SfGrid<Activities_Items_Timesheet> mainDataGrid;

    private ToolbarItem ExcelExport = new();
    private ToolbarItem PrintExport = new();
    private ToolbarItem BatchOperations = new();

    private ToolbarItem columnChooser = new();
    /// <summary>
    /// Error toast shown from the catch blocks of onSaveClick and both rate-method handlers.
    /// </summary>
    SfToast ToastObjE = new SfToast();

    /// <summary>
    /// Page-level spinner shown around the rate-method recomputes and searchEntity, separate from
    /// the spinner toggled through mainDataGrid.
    /// </summary>
    private SfSpinner SpinnerObj;

    private SfDropDownButton BatchOperationsDD;
    private SfButton SaveOperationsB;

    /// <summary>
    /// Filter drop-down button; applyFilters and closeFilters toggle it only after setting
    /// shouldClose, so OnDropDownButtonClose lets it shut.
    /// </summary>
    SfDropDownButton DDfilter = new();

    SfDropDownList<string, Filter> QuickViewDD = new();

    SfDropDownList<string, Filter> rowFilterDD = new();


    SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD = new();

    SfCheckBox<bool?> expanderCheckbox;

    private Syncfusion.Blazor.Inputs.SfTextBox searchBox;

    private SfSwitch<bool> hasContract;

    /// <summary>
    /// batchClick opens it only after canshowdelete is set and a render has run; deleteDialogClosed
    /// reloads rows afterwards.
    /// </summary>
    private JobsTimesheetsDeletePage DeleteDialog;
    /// <summary>
    /// Selected hierarchy definition id, restored on first render from rowUserHierarchyFiltersTS
    /// for enterprise companies and reset to null by clearFilters. Each search and lookup load
    /// resolves it against _hierarchyDefs and sends the whole definition, except the users lookup,
    /// which sends only the id. Null means no hierarchy filter.
    /// </summary>
    public int? HierarchyVal = null;

    public AlertDialog? AlertDialogs;


    SfButton newButton = new();

    /// <summary>
    /// newDisabled and saveDisabled start true and are set true again on first render;
    /// DataBoundHandler clears both on the grid's first DataBound event only.
    /// </summary>
    public bool newDisabled = true;

    public bool saveDisabled = true;

    /// <summary>
    /// Quick-view choice as a string: "0" for all timesheets and "1" for recently added, matching
    /// the Filter IDs built in loadQuickItemList. Handlers convert it with Convert.ToInt32 and pass
    /// the number on as the search mode.
    /// </summary>
    public string QuickViewVal;

    /// <summary>
    /// Row-count choice as a string, mirrored into maxResults; when rowFilterTS is empty, first
    /// render sets it to "10" and stores that value.
    /// </summary>
    public string rowVal;

    public int? rowUserVal;

    public string[] rowRegionVal = null;

    public string[] rowStageVal = null;

    public string[] rowLeadSourceVal = null;

    public string[] rowLeadStatusVal = null;

    public string[] rowPotentialStatusVal = null;

    public string[] rowCustomerTypesVal = null;


    /// <summary>
    /// Free-text search sent with every SearchCurrent call. searchChanged updates it as the box
    /// changes; first render and searchEntity turn null, and on load the stored literal "null",
    /// into "".
    /// </summary>
    string searchText = null;


    /// <summary>
    /// Set by the first DataBoundHandler run, so buttons and render flags are enabled only once per
    /// component instance.
    /// </summary>
    bool loaded = false;

    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    public SfDropDownList<int?, SellingRateMethods> sellingRateFilterDD = new();


    public SfDropDownList<int?, CostRateMethods> costRateFilterDD = new();

    bool initited = false;

    /// <summary>
    /// Page size sent as MaxResults in SearchCurrent. onRowFilterChange changes it, but the grid
    /// keeps its current rows until the next search, for example from applyFilters or a quick-view
    /// change.
    /// </summary>
    int maxResults = 10;
    string ToastContent { get; set; }
    [Inject]
    HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    /// <summary>
    /// Expression-bodied, so each access builds a new JsonSerializerOptions.
    /// ReferenceHandler.Preserve reads and writes $id/$ref metadata, so shared or cyclic references
    /// in payloads survive the round trip; property-name matching is case-sensitive, and nesting
    /// deeper than 128 levels fails.
    /// </summary>
    private static JsonSerializerOptions JsonOptions => new JsonSerializerOptions
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
    };

    string ToastContentE { get; set; }

    /// <summary>
    /// Raised by exvisCheckChanged with the checkbox's new state and PanelGUID, so the parent can
    /// tell which panel changed.
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }
    [Parameter]
    public string PanelGUID { get; set; } = null!;
    [Parameter]
    public bool isVisExp { get; set; } = false;
    #endregion

    /// <summary>
    /// Fetched on first render. Only when it is true are the hierarchy flag fetched and the
    /// hierarchy definitions and stored hierarchy filter loaded.
    /// </summary>
    private bool _isEnterprise { get; set; } = false;
    private bool _isHierarchy { get; set; } = false;

    /// <summary>
    /// Definitions from /GetHierarchyDefs. Every lookup that turns HierarchyVal into a definition
    /// searches this collection, so it must be loaded before HierarchyVal is non-null.
    /// </summary>
    public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; }
    public ObservableCollection<MiniUser> UsersL { get; set; }

    public Countries companyCountry { get; set; }

    public List<RegionalVocab>? regionalVocab { get; set; }

    public List<RenameField> renameFields { get; set; }

    #region PROPERTIES

    /// <summary>
    /// Set from the grid's selected records by RowSel and batchClick; batchClick opens the delete
    /// dialog only when it holds at least one row.
    /// </summary>
    public List<Activities_Items_Timesheet>? selectedConts { get; set; }
    public Activities_Items_Timesheet? selectedCont { get; set; }
    public ProfileData profileData { get; set; }
    public bool exportPerms { get; set; } = false;
    /// <summary>
    /// Set true at the end of first render; while it is false, first render also loads the profile,
    /// vocabulary, company, job record, menus and lookups.
    /// </summary>
    public bool CanRender { get; set; }
    public bool CanRenderCreate { get; set; }
    public bool CanRenderDelete { get; set; }
    public bool CanRenderClone { get; set; }

    public bool CanRenderDetails { get; set; }

    public bool hasContractBool { get; set; }

    public bool enableHasContract { get; set; } = false;

    public bool ReferenceColumn { get; set; } = false;

    public bool StartTimeColumn { get; set; } = true;

    public bool EndTimeColumn { get; set; } = true;

    public bool BillableColumn { get; set; } = true;
    /// <summary>
    /// Start of the search date range. First render restores it from storage, falling back to four
    /// years before now, and clearFilters resets it to that offset; EndValue below mirrors it at
    /// four years after now.
    /// </summary>
    public DateTime? StartValue { get; set; }
    public DateTime? EndValue { get; set; }
    public string? searchName { get; set; }
    public List<Companies_LayoutInfo>? currentCompanyLayoutInfo { get; set; }

    /// <summary>
    /// The job whose timesheets are shown. Its ActivityItemID scopes searches, asset lookups and
    /// new rows, and the whole record is sent as act with every timesheet update and add request.
    /// </summary>
    public Activities_Items? PageData { get; set; }

    /// <summary>
    /// Id of the job to show; first render passes it to setDataForPage.
    /// </summary>
    [Parameter]
    public long selContact { get; set; }
    [Parameter]
    public bool ExpanderChangedd { get; set; } = false;
    /// <summary>
    /// A typeOfChargeRates of 3 gives true, while null, 0 or -1 give false.
    /// IsTypeOfChargeCostVisible below applies the same test to typeOfChargeCost.
    /// </summary>
    public bool IsTypeOfChargeRatesVisible
    {
        get
        {
            return typeOfChargeRates != null && typeOfChargeRates != 0 && typeOfChargeRates != -1;
        }
    }

    public bool IsTypeOfChargeCostVisible
    {
        get
        {
            return typeOfChargeCost != null && typeOfChargeCost != 0 && typeOfChargeCost != -1;
        }
    }

    #endregion

    #region EDIT PARAMS
    public object SupplierIDEditParams;
    public object AssetIDEditParams;
    public object TSTypeIDEditParams;


    public object CustomerIDEditParams;

    public object UserIDEditParams;

    #endregion
    #region DROPDOWNLIST ADD ONS
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();
    List<Filter> rowFilterData = new List<Filter>();

    /// <summary>
    /// Static, so each list is shared by every instance of this page in the process. The load
    /// methods add one row per returned entity, with the entity's id and display name.
    /// </summary>
    private static List<SupplierL> _suppliers = new List<SupplierL>();
    private static List<AssetL> _assets = new List<AssetL>();
    private static List<CustomerL> _customers = new List<CustomerL>();
    private static List<UserL2> _users = new List<UserL2>();

    /// <summary>
    /// Selected charge-rate and charge-cost methods, seeded from PageData.TypeOfChargeRates2 and
    /// TypeOfChargeCost2 on first render. When non-null they are copied back into PageData and
    /// trigger a server recompute in every save and rate-change pass.
    /// </summary>
    public int? typeOfChargeRates;
    public int? typeOfChargeCost;

    public List<Filter> quickViewData = new List<Filter>();

    /// <summary>
    /// Static list of enabled time categories rebuilt by buildTimeSheetPivot; each Ref is one of
    /// the TSTempItem values that processTimeSheets recognises.
    /// </summary>
    public static List<MiniTimesheetRef> timeSheetRefs = new List<MiniTimesheetRef>();



    /// <summary>
    /// Company visibility flag for each time category, fetched on first render before
    /// buildTimeSheetPivot reads it.
    /// </summary>
    Companies_TimeChargeVis companies_TimeChargeVis { get; set; } = null!;
    #endregion

    Syncfusion.Blazor.Popups.SfTooltip tooltipref = new();
    private string currentTooltipText = string.Empty;



    /// <summary>
    /// Item shape for the quick-view and row-count drop-downs: ID carries the value handed to the
    /// change handlers, and Text is the label.
    /// </summary>
    public class Filter
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }

    public class ListData
    {
        public string Text { get; set; }
        public string Id { get; set; }
        public string Class { get; set; }
    }



    int countSuppliers = 0;
    int countRecentsuppliers = 0;


    /// <summary>
    /// Gate for the filter drop-down: OnDropDownButtonClose cancels any close while it is false.
    /// Selections inside the drop-down set it false to keep it open; applyFilters and closeFilters
    /// set it true just before toggling, and the close handler resets it.
    /// </summary>
    private bool shouldClose = false;

    private bool isPressing = false;

    /// <summary>
    /// Set before opening the delete dialog or the no-permission alert, followed by a render before
    /// the dialog call.
    /// </summary>
    public bool canshowdelete = false;
    public bool Closed = false;
    /// <summary>
    /// InitialRender (set in Created) and IsFiltered (set in applyFilters) are both cleared by the
    /// next DataBoundHandler call.
    /// </summary>
    public bool InitialRender = false;




    public bool IsFiltered = false;

    /// <summary>
    /// Company details from first render. Its countryID selects the regional vocabulary, and its
    /// SubscriptionStatus decides whether columnSelection opens the column chooser or the
    /// subscription dialog.
    /// </summary>
    public compDetailsData company;
    WrapperSubscriptionDialog wrapSub;
    /// <summary>
    /// Set by columnSelection before the subscription dialog opens; wrapClose clears it.
    /// </summary>
    public bool canshowSub = false;


    /// <summary>
    /// Selected row indexes captured on deselect; when the array is empty the batch toolbar is
    /// hidden.
    /// </summary>
    public int[] TotalValue;

    /// <summary>
    /// Cascaded editing flag, copied into _isEditing by OnParametersSetAsync each time parameters
    /// are set.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Forwards true to fieldUpdatedCasc whatever arg holds, so the parent must supply
    /// fieldUpdatedCasc.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }

    private bool _isEditing { get; set; } = false;

    public bool isVisEx { get; set; }

    /// <summary>
    /// Flips isVisEx on each change instead of reading the checkbox. It reports the checked state
    /// only when Checked is non-null, then always notifies fieldUpdatedCasc and rerenders. For
    /// example, isVisEx false and Checked true give isVisEx true and expanderChanged(true,
    /// PanelGUID).
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            expanderChanged.Invoke(args.Checked.Value, PanelGUID);
        }
        fieldUpdatedCasc.Invoke(true);

        StateHasChanged();
    }

    /// <summary>
    /// Empty: all loading happens in OnAfterRenderAsync on the first render, after the grid and
    /// dialogs exist.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Copies both range ends into StartValue and EndValue, but writes them to storage and
    /// rerenders only when both are non-null. It does not search; the next SearchCurrent uses the
    /// new range.
    /// </summary>
    private async void onChange(Syncfusion.Blazor.Calendars.RangePickerEventArgs<DateTime?> args)
    {
        StartValue = args.StartDate;
        EndValue = args.EndDate;
        if (StartValue != null)
        {
            if (EndValue != null)
            {
                await localStorage.SetItemAsync<DateTime?>("searchCustListStartValue", StartValue);
                await localStorage.SetItemAsync<DateTime?>("searchCustListEndValue", EndValue);
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// Reruns the current quick-view search and the count refresh after a create, whatever refresh
    /// holds.
    /// </summary>
    public async void customersCreated(bool refresh)
    {
        await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        StateHasChanged();
    }

    /// <summary>
    /// After a delete it clears the grid selection, hides the batch toolbar so Excel and Print come
    /// back, then reloads rows and counts.
    /// </summary>
    public async void deleteDialogClosed(bool refresh)
    {
        await mainDataGrid.ClearRowSelectionAsync();
        await hideBatch();
        await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        StateHasChanged();
    }

    /// <summary>
    /// Reloads rows and counts after a clone, whatever refresh holds.
    /// </summary>
    public async void cloneDialogClosed(bool refresh)
    {
        await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        StateHasChanged();
    }

    public async void detailsDialogClosed(bool refresh)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Adds one entry per enabled flag in a fixed order; IDs do not follow list order. Each flag is
    /// read with .Value, so a null flag throws InvalidOperationException. It always returns true.
    /// For example, with only NormalTimeVis and OvertimeVis true the list is ActualDuration then
    /// Overtime.
    /// </summary>
    public async Task<bool> buildTimeSheetPivot()
    {
        // The list is static, so without this clear, entries from earlier builds would remain
        // beside the new ones.
        timeSheetRefs.Clear();
        if (companies_TimeChargeVis.NormalTimeVis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 1,
                Text = "Normal Time",
                Ref = "ActualDuration"
            };
            timeSheetRefs.Add(mi);
        }

        if (companies_TimeChargeVis.OvertimeVis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 2,
                Text = "Overtime",
                Ref = "Overtime"
            };
            timeSheetRefs.Add(mi);
        }

        if (companies_TimeChargeVis.DoubleTimeVis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 3,
                Text = "Double Time",
                Ref = "DoubleTime"
            };
            timeSheetRefs.Add(mi);
        }

        if (companies_TimeChargeVis.TravelTimeVis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 4,
                Text = "Travel Time",
                Ref = "TravelTime"
            };
            timeSheetRefs.Add(mi);
        }

        if (companies_TimeChargeVis.BreakTimeVis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 5,
                Text = "Break Time",
                Ref = "BreakTime"
            };
            timeSheetRefs.Add(mi);
        }


        // Idle Time uses Ref Time1_75, so processTimeSheets stores its values in Time1_75,
        // ChargeCost1_75 and ChargeRate1_75.
        if (companies_TimeChargeVis.IdleTimeVis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 8,
                Text = "Idle Time",
                Ref = "Time1_75"
            };
            timeSheetRefs.Add(mi);
        }

        if (companies_TimeChargeVis.Time125Vis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 6,
                Text = "1.25x Time",
                Ref = "Time1_25"
            };
            timeSheetRefs.Add(mi);
        }
        if (companies_TimeChargeVis.Time15Vis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 7,
                Text = "1.5x Time",
                Ref = "Time1_5"
            };
            timeSheetRefs.Add(mi);
        }

        if (companies_TimeChargeVis.Time2Vis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 9,
                Text = "2.0x Time",
                Ref = "Time2_0"
            };
            timeSheetRefs.Add(mi);
        }

        if (companies_TimeChargeVis.Time225Vis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 10,
                Text = "2.25x Time",
                Ref = "Time2_25"
            };
            timeSheetRefs.Add(mi);
        }

        if (companies_TimeChargeVis.time25Vis.Value)
        {
            MiniTimesheetRef mi = new MiniTimesheetRef()
            {
                ID = 11,
                Text = "2.5x Time",
                Ref = "Time2_5"
            };
            timeSheetRefs.Add(mi);
        }
        return true;
    }

    /// <summary>
    /// Issues a GET with the value in the query string and returns the response body as text. Any
    /// exception, including the HttpRequestException that GetStringAsync throws on a non-success
    /// status, yields null.
    /// </summary>
    public async Task<string> getDropDownName(int value)
    {
        await httpService.setToken();
        try
        {
            return await _httpClient.GetStringAsync(
                $"/GetDropDownName?value=" + value.ToString());
        }
        catch (Exception e)
        {
            return null;
        }
    }

    /// <summary>
    /// Builds the text as JobName + " - " + Notes; a null part concatenates as empty, so a row with
    /// JobName "Roof" and no notes shows "Roof - ".
    /// </summary>
    private async void tooltipopened(Activities_Items_Timesheet ts)
    {
        string val = ts.JobName + " - " + ts.Notes;
        currentTooltipText = val;
    }


    bool arefiltersOn { get; set; } = false;

    private Companies currentComp { get; set; }


    #region INITIAL LOADING FOR PAGE
    /// <summary>
    /// Does all page loading once, on the first render. Order matters: time-charge visibility
    /// before buildTimeSheetPivot, setDataForPage before anything that reads PageData, and
    /// hierarchy definitions before the stored hierarchy id is used. Saved quick view, row count,
    /// dates and search text are then restored, and one search fills the grid before CanRender is
    /// set.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Takes the expander state passed in by the parent and clears ExpanderChangedd so a
            // later pass does not treat it as a new change.
            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");

            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;

            }
            newDisabled = true;
            saveDisabled = true;


            // Fetched before the other calls because buildTimeSheetPivot, run later in this
            // method, reads every flag of it.
            await httpService.setToken();
            companies_TimeChargeVis = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>(
  $"/GetTimeChargeVis", JsonOptions);

            await httpService.setToken();
            _isEnterprise = await _httpClient.GetFromJsonAsync<bool>(
            $"/GetIsEnterprise", JsonOptions);


            if (_isEnterprise == true)
            {
                await httpService.setToken();
                _isHierarchy = await _httpClient.GetFromJsonAsync<bool>(
                $"/GetIsHierarchy", JsonOptions);
            }

            PermissionsMini perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

            await httpService.setToken();
            company = await _httpClient.GetFromJsonAsync<compDetailsData>(
$"/GetAllCompanyDetails", JsonOptions);

            await httpService.setToken();
            DateTime? updated =
            await _httpClient.GetFromJsonAsync<DateTime?>(
             $"/GetLastUpdate", JsonOptions);

            // The cached set is refetched and stored when it is missing or its LastUpdated differs
            // from the server's last-update time; for example, a cache stamped at 10:00 against a
            // server value of 10:05 triggers a fetch. Otherwise the cached set is posted back to
            // /setInitialPermissions.
            if (perms == null || updated != perms.LastUpdated)
            {
                await httpService.setToken();
                var permptr =
                    await _httpClient.GetFromJsonAsync<PermissionsMini>(
                     $"/getInitialPermissions", JsonOptions);
                await localStorage.SetItemAsync<PermissionsMini>("perms", permptr);
            }
            else
            {
                await httpService.setToken();
                var postResult1 =
                    await _httpClient.PostAsJsonAsync<PermissionsMini>(
                        $"/setInitialPermissions", perms, JsonOptions);

                bool p1 = await postResult1.Content.ReadFromJsonAsync<bool>(JsonOptions);
            }

            await httpService.setToken();
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>(
       $"/GetLayouts?panelID=5", JsonOptions);

            ObjectReference = DotNetObjectReference.Create(this);

            // This block runs only while CanRender is false, which is the case on first render
            // since CanRender is set true at the end of this method.
            if (!CanRender)
            {
                await httpService.setToken();
                profileData = await _httpClient.GetFromJsonAsync<ProfileData>(
        $"/getProfileData", JsonOptions);
                // Regional vocabulary is loaded only when the company has a country; otherwise
                // regionalVocab stays null for the rename helpers.
                if (company.countryID != null)
                {
                    await httpService.setToken();
                    var postResult2 =
                    await _httpClient.PostAsJsonAsync<long>(
                        $"/GetRegionalVocabsByID", company.countryID.Value, JsonOptions);

                    List<RegionalVocab> regionalVocabptr = await postResult2.Content.ReadFromJsonAsync<List<RegionalVocab>>(JsonOptions);

                    regionalVocab = regionalVocabptr;
                }

                await httpService.setToken();
                renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>(
                    $"/GetRenameFieldsForModule?ID=" + $"{modName}", JsonOptions);

                await httpService.setToken();
                currentComp = await _httpClient.GetFromJsonAsync<Companies>(
                    $"/GetAllCompany", JsonOptions);


                // Must run before the next lines and loadAssetsList, which read PageData directly
                // and would throw if it were still null.
                await setDataForPage(selContact);

                if (PageData.TypeOfChargeRates2 != null)
                {
                    typeOfChargeRates = PageData.TypeOfChargeRates2;
                }
                if (PageData.TypeOfChargeCost2 != null)
                {
                    typeOfChargeCost = PageData.TypeOfChargeCost2;
                }

                // The menu loaders append entries rather than replace them, so each call adds a
                // fresh set of items to ActionItems and batchItems.
                await loadActionList();
                await loadBatchList();
                // Builds the category list now that companies_TimeChargeVis has been fetched
                // above.
                await buildTimeSheetPivot();
                //load supplier list
                await loadSuppliersList();
                // These lookup loads read HierarchyVal. For enterprise companies the stored id is
                // restored only further down, so here they use whatever HierarchyVal held on
                // entry.
                await loadAssetsList();
                await loadCustomersList();
                await loadUsersList();

            }

            // Loads the definitions before reading the stored hierarchy id, so any later lookup or
            // search can resolve HierarchyVal against them.
            if (_isEnterprise == true)
            {
                //load hierarchy list
                await setHierarchy();

                var val = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersTS");

                if (val != null)
                {
                    HierarchyVal = Convert.ToInt32(val);

                    arefiltersOn = true;
                }

            }



            // A stored literal "null" is treated like a missing value, so both fall back to quick
            // view "0".
            var val1 = await localStorage.GetItemAsync<string>("QuickViewTS");
            if (val1 == "null")
            {
                val1 = null;
            }
            if (val1 != null)
            {
                QuickViewVal = val1;
            }
            else
            {
                QuickViewVal = "0";
            }
            // Same "null" handling for the row count; when nothing is stored, "10" is both used
            // and written back. For example, a stored "25" sets rowVal "25" and maxResults 25.
            var val2 = await localStorage.GetItemAsync<string>("rowFilterTS");
            if (val2 == "null")
            {
                val2 = null;
            }
            if (val2 != null)
            {
                rowVal = val2;
                maxResults = Convert.ToInt32(rowVal);
            }
            else
            {
                rowVal = "10";


                await localStorage.SetItemAsync<string>("rowFilterTS", rowVal);

                maxResults = Convert.ToInt32(rowVal);

            }

            arefiltersOn = false;
            var val4 = await localStorage.GetItemAsync<DateTime?>("searchJobTSListStartValue");

            if (val4 != null)
            {
                StartValue = val4;

                // Stored starts outside the range checked here, such as DateTime.MinValue, are
                // replaced by now minus four years; the end date below gets the same bounds with
                // now plus four years.
                if (StartValue < new DateTime(1754, 1, 1))
                {
                    StartValue = DateTime.Now.AddYears(-4);
                }
                if (StartValue > new DateTime(9998, 12, 30))
                {
                    StartValue = DateTime.Now.AddYears(-4);
                }
            }
            else
            {
                StartValue = DateTime.Now.AddYears(-4);
            }

            var val5 = await localStorage.GetItemAsync<DateTime?>("searchJobTSListEndValue");
            if (val5 != null)
            {
                EndValue = val5;

                if (EndValue < new DateTime(1754, 1, 1))
                {
                    EndValue = DateTime.Now.AddYears(4);
                }
                if (EndValue > new DateTime(9998, 12, 30))
                {
                    EndValue = DateTime.Now.AddYears(4);

                }
            }
            else
            {
                EndValue = DateTime.Now.AddYears(4);
            }

            // Restored search text: a missing value or the literal "null" becomes "", and
            // searchName mirrors the result.
            var val6 = await localStorage.GetItemAsync<string>("searchJobTSTextTS");

            searchText = val6;

            if (searchText == "null")
            {
                searchText = null;
            }

            if (searchText == null)
            {
                searchText = "";
            }

            searchName = searchText;


            // One search with the restored settings fills the grid and refreshes the quick-view
            // counts; CanRender is set only after that.
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            CanRender = true;
            StateHasChanged();

        }
    }
    #endregion


    /// <summary>
    /// Fetches the job from /GetActivityItemByIdTS when PageData is null or its Equals does not
    /// match the id, then hands it to setDataSources. It always returns true.
    /// </summary>
    public async Task<bool> setDataForPage(long selectedContactsid)
    {
        if (PageData == null || !PageData.Equals(selectedContactsid))
        {
            await httpService.setToken();
            Activities_Items selectedContacts = await _httpClient.GetFromJsonAsync<Activities_Items>(
        $"/GetActivityItemByIdTS?id=" + selectedContactsid.ToString(), JsonOptions);

            await setDataSources(selectedContacts);
        }


        return true;
    }

    /// <summary>
    /// Stores the job in PageData and requests a render; it always returns true.
    /// </summary>
    public async Task<bool> setDataSources(Activities_Items selectedContacts)
    {
        PageData = selectedContacts;

        StateHasChanged();

        return true;
    }

    protected override async void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
    }

    /// <summary>
    /// Posts the flag, rename rules, field name and the type's simple name to the server and
    /// returns the bool it sends back. It completes synchronously by waiting on .Result of both the
    /// post and the read.
    /// </summary>
    public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
    {

        renameFieldData renameFieldDataD = new renameFieldData()
        {
            value = value,
            renameFields = renameFields,
            fieldName = fieldName,
            typeName = _type.Name,
        };

        return (_httpClient.PostAsJsonAsync<renameFieldData>(
                                       $"/GetRenamedFieldVisAPINA", renameFieldDataD, JsonOptions).Result.Content.ReadFromJsonAsync<bool>(JsonOptions).Result);

    }

    /// <summary>
    /// Same pattern as GetRenamedFieldVis, adding the regional vocabulary and returning the
    /// server's string. It calls setTokenNA without awaiting it, then waits synchronously on the
    /// request.
    /// </summary>
    public string GetRenamedField(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
    {
        httpService.setTokenNA();

        renameFieldDatas renameFieldDataD = new renameFieldDatas()
        {
            value = value,
            renameFields = renameFields,
            regionalVocab = regionalVocab,
            fieldName = fieldName,
            typeName = _type.Name,
        };

        return _httpClient.PostAsJsonAsync<renameFieldDatas>(
                                       $"/GetRenamedFieldNA", renameFieldDataD, JsonOptions).Result.Content.ReadFromJsonAsync<string>(JsonOptions).Result;
    }

    /// <summary>
    /// Allows the filter drop-down to open and resets shouldClose, so a later close is cancelled
    /// until applyFilters or closeFilters sets it again.
    /// </summary>
    public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
    {
        args.Cancel = false;
        shouldClose = false;
    }

    /// <summary>
    /// Adds the two column-layout entries of the action menu.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem()
        {
            Text = "Save Column Visibility",
        });
        ActionItems.Add(new DropDownMenuItem()
        {
            Text = "Save Column Order",
        });


    }


    /// <summary>
    /// Adds the single Delete entry that batchClick matches by its text.
    /// </summary>
    private async Task loadBatchList()
    {

        batchItems.Add(new DropDownMenuItem()
        {
            Text = "Delete",
        });
    }

    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    /// <summary>
    /// Fetches up to 10000 active suppliers, with no search text, under the current hierarchy
    /// filter and adds each as a SupplierL built from CustomerID and CustomerNameFull.
    /// </summary>
    private async Task loadSuppliersList()
    {
        HierarchyDefinitions hier = null;
        if (HierarchyVal != null)
        {
            hier = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }

        searchSuppliers searchAssetsD = new searchSuppliers()
        {
            searchText = "",
            results = 10000,
            includeInactive = false,
            HierarchyVal = hier,
        };

        await httpService.setToken();

        var postResult2 =
        await _httpClient.PostAsJsonAsync<searchSuppliers>(
            $"/SearchSuppliers", searchAssetsD, JsonOptions);

        List<Customers> entityDatanew = await postResult2.Content.ReadFromJsonAsync<List<Customers>>(JsonOptions);

        foreach (var job in entityDatanew)
        {
            _suppliers.Add(new SupplierL()
            {
                ID = job.CustomerID,
                Text = job.CustomerNameFull
            });
        }
    }

    /// <summary>
    /// Same shape as loadSuppliersList against /SearchCustomers, filling the static customer list.
    /// </summary>
    private async Task loadCustomersList()
    {
        HierarchyDefinitions hier = null;
        if (HierarchyVal != null)
        {
            hier = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }


        searchCustomers searchAssetsD = new searchCustomers()
        {
            searchText = "",
            results = 10000,
            includeInactive = false,
            HierarchyVal = hier,
        };


        await httpService.setToken();

        var postResult2 =
        await _httpClient.PostAsJsonAsync<searchCustomers>(
            $"/SearchCustomers", searchAssetsD, JsonOptions);

        List<Customers> entityDatanew = await postResult2.Content.ReadFromJsonAsync<List<Customers>>(JsonOptions);

        foreach (var job in entityDatanew)
        {
            _customers.Add(new CustomerL()
            {
                ID = job.CustomerID,
                Text = job.CustomerNameFull
            });
        }
    }

    private async void CellSaved(CellSaveArgs<Activities_Items_Timesheet> args)
    {
    }

    /// <summary>
    /// Moves the temporary edit values into one category: TSTempItem names it, and the time, cost
    /// and price go into that category's fields after voidallTimeSheets has cleared every category.
    /// For example, TSTempItem "Overtime" with 01:30 sets Overtime to 01:30 and the out-of-hours
    /// cost and charge from the temp values, leaving the other categories null. Any other
    /// TSTempItem, including null, leaves every category cleared.
    /// </summary>
    private async Task<Activities_Items_Timesheet> processTimeSheets(Activities_Items_Timesheet add)
    {
        if (add.TSTempItem == "ActualDuration")
        {
            add = await voidallTimeSheets(add);
            // When TSTempTimeItem is null the conditional yields default(TimeOnly), which is
            // 00:00, not null. TimeOnly.FromTimeSpan throws ArgumentOutOfRangeException for a
            // negative span or one of 24 hours or more.
            add.ActualDuration = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.NormalLabourChargeCost = add.TSTempCostItem;
            add.NormalLabourCharge = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "Overtime")
        {
            add = await voidallTimeSheets(add);
            add.Overtime = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.OutOfHoursLabourChargeCost = add.TSTempCostItem;
            add.OutOfHoursLabourCharge = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "DoubleTime")
        {
            add = await voidallTimeSheets(add);
            add.DoubleTime = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.CalloutChargeCost = add.TSTempCostItem;
            add.CalloutCharge = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "TravelTime")
        {
            add = await voidallTimeSheets(add);
            add.TravelTime = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.TravelChargeCost = add.TSTempCostItem;
            add.TravelCharge = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "BreakTime")
        {
            add = await voidallTimeSheets(add);
            add.BreakTime = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.BreakChargeCost = add.TSTempCostItem;
            add.BreakCharge = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "Time1_25")
        {
            add = await voidallTimeSheets(add);
            add.Time1_25 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.ChargeCost1_25 = add.TSTempCostItem;
            add.ChargeRate1_25 = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "Time1_5")
        {
            add = await voidallTimeSheets(add);
            add.Time1_5 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.ChargeCost1_5 = add.TSTempCostItem;
            add.ChargeRate1_5 = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "Time1_75")
        {
            add = await voidallTimeSheets(add);
            add.Time1_75 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.ChargeCost1_75 = add.TSTempCostItem;
            add.ChargeRate1_75 = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "Time2_0")
        {
            add = await voidallTimeSheets(add);
            add.Time2_0 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.ChargeCost2_0 = add.TSTempCostItem;
            add.ChargeRate2_0 = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "Time2_25")
        {
            add = await voidallTimeSheets(add);
            add.Time2_25 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.ChargeCost2_25 = add.TSTempCostItem;
            add.ChargeRate2_25 = add.TSTempPriceItem;
        }
        else if (add.TSTempItem == "Time2_5")
        {
            add = await voidallTimeSheets(add);
            add.Time2_5 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : default;
            add.ChargeCost2_5 = add.TSTempCostItem;
            add.ChargeRate2_5 = add.TSTempPriceItem;
        }
        else
        {
            add = await voidallTimeSheets(add);
        }

        return add;
    }

    /// <summary>
    /// Nulls the time, cost and price of all eleven categories, 33 fields in all; mileage fields
    /// such as MilesCharge and KmCharge are left as they are. It returns the same object it was
    /// given.
    /// </summary>
    private async Task<Activities_Items_Timesheet> voidallTimeSheets(Activities_Items_Timesheet add)
    {

        add.ActualDuration = null;
        add.NormalLabourChargeCost = null;
        add.NormalLabourCharge = null;
        add.Overtime = null;
        add.OutOfHoursLabourChargeCost = null;
        add.OutOfHoursLabourCharge = null;
        add.DoubleTime = null;
        add.CalloutChargeCost = null;
        add.CalloutCharge = null;
        add.TravelTime = null;
        add.TravelChargeCost = null;
        add.TravelCharge = null;
        add.BreakTime = null;
        add.BreakChargeCost = null;
        add.BreakCharge = null;
        add.Time1_25 = null;
        add.ChargeCost1_25 = null;
        add.ChargeRate1_25 = null;
        add.Time1_5 = null;
        add.ChargeCost1_5 = null;
        add.ChargeRate1_5 = null;
        add.Time1_75 = null;
        add.ChargeCost1_75 = null;
        add.ChargeRate1_75 = null;
        add.Time2_0 = null;
        add.ChargeCost2_0 = null;
        add.ChargeRate2_0 = null;
        add.Time2_25 = null;
        add.ChargeCost2_25 = null;
        add.ChargeRate2_25 = null;
        add.Time2_5 = null;
        add.ChargeCost2_5 = null;
        add.ChargeRate2_5 = null;
        return add;
    }

    public void manualEdit(Activities_Items_Timesheet args)
    {
    }

    /// <summary>
    /// Runs when the selling-rate method changes, using the typeOfChargeRates field rather than
    /// args. For each grid row it rebuilds the category fields, asks the server to recompute the
    /// job's rates when a method is set, copies back the rates of the matching row, then saves the
    /// row with the job. Afterwards it reloads rows and counts.
    /// </summary>
    public async void sellingRatesChange(ChangeEventArgs<int?, SellingRateMethods> args)
    {
        try
        {
            await SpinnerObj.ShowAsync();
            List<Activities_Items_Timesheet> AllRecords = GridData.ToList();


            for (int i = 0; i < AllRecords.Count; i++)
            {

                Activities_Items_Timesheet add = AllRecords[i];

                if (add != null)
                {


                    add = await processTimeSheets(add);
                    // With a method selected it is stored on the job and sent to
                    // /UpdateChargeRatesOfJobByType with ts null, so the request carries the job
                    // alone.
                    if (typeOfChargeRates != null)
                    {
                        PageData.TypeOfChargeRates2 = typeOfChargeRates;



                        chargeRatesByJobType args2 = new chargeRatesByJobType()
                        {
                            act = PageData,
                            showMessage = false,
                            showErrorMessage = false,
                            otherUserId = null,
                            ts = null
                        };



                        await httpService.setToken();

                        var postResult1 =
                        await _httpClient.PutAsJsonAsync<chargeRatesByJobType>(
                            $"/UpdateChargeRatesOfJobByType", args2, JsonOptions);

                        chargeRatesByJobTypeRet p =
                            await postResult1.Content.ReadFromJsonAsync<chargeRatesByJobTypeRet>(JsonOptions);

                        if (p is not null)
                        {
                            PageData.ChargeRateNotNull = p.act.ChargeRateNotNull;
                            // Only the returned row with the same TimesheetItemId updates this
                            // row; every rate field, mileage charges included, is replaced by the
                            // server's value.
                            foreach (Activities_Items_Timesheet tsdata in p.ts.ToList())
                            {
                                if (add.TimesheetItemId == tsdata.TimesheetItemId)
                                {
                                    add.OutOfHoursLabourCharge = tsdata.OutOfHoursLabourCharge;
                                    add.NormalLabourCharge = tsdata.NormalLabourCharge;
                                    add.TravelCharge = tsdata.TravelCharge;
                                    add.CalloutCharge = tsdata.CalloutCharge;
                                    add.MilesCharge = tsdata.MilesCharge;
                                    add.KmCharge = tsdata.KmCharge;
                                    add.BreakCharge = tsdata.BreakCharge;
                                    add.ChargeRate1_25 = tsdata.ChargeRate1_25;
                                    add.ChargeRate1_5 = tsdata.ChargeRate1_5;
                                    add.ChargeRate1_75 = tsdata.ChargeRate1_75;
                                    add.ChargeRate2_0 = tsdata.ChargeRate2_0;
                                    add.ChargeRate2_25 = tsdata.ChargeRate2_25;
                                    add.ChargeRate2_5 = tsdata.ChargeRate2_5;
                                }
                            }
                        }
                    }

                    // Each row is sent with the whole job record, so the job's updated charge
                    // settings go along with every row.
                    await httpService.setToken();

                    UpdateTimesheetsandJobData args24 = new UpdateTimesheetsandJobData()
                    {
                        act = PageData,
                        ts = add
                    };

                    var postResult =
                    await _httpClient.PutAsJsonAsync<UpdateTimesheetsandJobData>(
                        $"/UpdateTimesheetsandJob", args24, JsonOptions);

                    bool p2 = await postResult.Content.ReadFromJsonAsync<bool>(JsonOptions);



                }
            }
            await SpinnerObj.HideAsync();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
        catch (Exception ex)
        {
            // An exception stops the loop; rows saved before it stay saved, and the error toast is
            // shown without a reload.
            await ToastObjE.ShowAsync();
        }
    }

    /// <summary>
    /// Mirrors sellingRatesChange for cost: it uses typeOfChargeCost, calls
    /// /UpdateChargeCostOfJobByType, and copies back cost fields, including mileage costs, for the
    /// matching row before saving it.
    /// </summary>
    public async void costRatesChange(ChangeEventArgs<int?, CostRateMethods> args)
    {
        try
        {
            await SpinnerObj.ShowAsync();
            List<Activities_Items_Timesheet> AllRecords = GridData.ToList();


            for (int i = 0; i < AllRecords.Count; i++)
            {

                Activities_Items_Timesheet add = AllRecords[i];

                if (add != null)
                {


                    add = await processTimeSheets(add);
                    if (typeOfChargeCost != null)
                    {
                        PageData.TypeOfChargeCost2 = typeOfChargeCost;



                        updateChargeCostbyTData args2 = new updateChargeCostbyTData()
                        {
                            act = PageData,
                            showMessage = false,
                            showErrorMessage = false,
                            otherUserId = null,
                            ts = null
                        };



                        await httpService.setToken();

                        var postResult1 =
                        await _httpClient.PutAsJsonAsync<updateChargeCostbyTData>(
                            $"/UpdateChargeCostOfJobByType", args2, JsonOptions);

                        updateChargeCostbyTDataRet p =
                            await postResult1.Content.ReadFromJsonAsync<updateChargeCostbyTDataRet>(JsonOptions);

                        if (p is not null)
                        {
                            PageData.ChargeCostNotNull = p.act.ChargeCostNotNull;
                            foreach (Activities_Items_Timesheet tsdata in p.ts.ToList())
                            {
                                if (add.TimesheetItemId == tsdata.TimesheetItemId)
                                {
                                    add.OutOfHoursLabourChargeCost = tsdata.OutOfHoursLabourChargeCost;
                                    add.NormalLabourChargeCost = tsdata.NormalLabourChargeCost;
                                    add.TravelChargeCost = tsdata.TravelChargeCost;
                                    add.CalloutChargeCost = tsdata.CalloutChargeCost;
                                    add.MilesChargeCost = tsdata.MilesChargeCost;
                                    add.KmChargeCost = tsdata.KmChargeCost;
                                    add.BreakChargeCost = tsdata.BreakChargeCost;
                                    add.ChargeCost1_25 = tsdata.ChargeCost1_25;
                                    add.ChargeCost1_5 = tsdata.ChargeCost1_5;
                                    add.ChargeCost1_75 = tsdata.ChargeCost1_75;
                                    add.ChargeCost2_0 = tsdata.ChargeCost2_0;
                                    add.ChargeCost2_25 = tsdata.ChargeCost2_25;
                                    add.ChargeCost2_5 = tsdata.ChargeCost2_5;
                                }
                            }
                        }
                    }

                    await httpService.setToken();

                    UpdateTimesheetsandJobData args24 = new UpdateTimesheetsandJobData()
                    {
                        act = PageData,
                        ts = add
                    };

                    var postResult =
                    await _httpClient.PutAsJsonAsync<UpdateTimesheetsandJobData>(
                        $"/UpdateTimesheetsandJob", args24, JsonOptions);

                    bool p2 = await postResult.Content.ReadFromJsonAsync<bool>(JsonOptions);



                }
            }

            await SpinnerObj.HideAsync();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
        catch (Exception ex)
        {
            await ToastObjE.ShowAsync();
        }
    }


    /// <summary>
    /// Saves the grid's pending batch. Changed rows are updated with PUT /UpdateTimesheetsandJob
    /// and added rows are created with POST /AddTimesheetsandUpdateJob. Each row first goes through
    /// processTimeSheets and, when a rate or cost method is set, a server recompute. Then the grid
    /// edit ends and the search reruns. Any exception stops the pass and shows the error toast.
    /// </summary>
    private async Task onSaveClick()
    {
        try
        {
            // Serialising the batch changes and reading them back as a dictionary gives plain JSON
            // values keyed by change kind; only the ChangedRecords and AddedRecords entries are
            // handled.
            var AllRecords = JsonSerializer.Deserialize<Dictionary<string, object>>(JsonSerializer.Serialize(await mainDataGrid.GetBatchChanges()));
            foreach (KeyValuePair<string, object> batches in AllRecords)
            {
                string key = batches.Key;
                if (batches.Key == "ChangedRecords")
                {
                    List<Activities_Items_Timesheet> EditedRecords = JsonSerializer.Deserialize<List<Activities_Items_Timesheet>>(JsonSerializer.Serialize(batches.Value)).ToList();
                    for (int i = 0; i < EditedRecords.Count; i++)
                    {
                        Activities_Items_Timesheet add = EditedRecords[i];

                        // Changed rows are stamped with the current UTC time before they are
                        // processed and sent.
                        add.UpdatedDate = DateTime.UtcNow;

                        if (add != null)
                        {
                            add = await processTimeSheets(add);

                            // For changed rows the recompute is sent with ts null; the returned
                            // job and rows are null-checked before any value is copied.
                            if (typeOfChargeRates != null)
                            {
                                PageData.TypeOfChargeRates2 = typeOfChargeRates;



                                chargeRatesByJobType args2 = new chargeRatesByJobType()
                                {
                                    act = PageData,
                                    showMessage = false,
                                    showErrorMessage = false,
                                    otherUserId = null,
                                    ts = null
                                };



                                await httpService.setToken();

                                var postResult1 =
                                await _httpClient.PutAsJsonAsync<chargeRatesByJobType>(
                                    $"/UpdateChargeRatesOfJobByType", args2, JsonOptions);

                                chargeRatesByJobTypeRet p =
                                    await postResult1.Content.ReadFromJsonAsync<chargeRatesByJobTypeRet>(JsonOptions);

                                if (p is not null)
                                {
                                    if (p.act is not null)
                                    {
                                        PageData.ChargeRateNotNull = p.act.ChargeRateNotNull;
                                    }
                                    if (p.ts is not null)
                                    {

                                        foreach (Activities_Items_Timesheet tsdata in p.ts.ToList())
                                        {
                                            if (add.TimesheetItemId == tsdata.TimesheetItemId)
                                            {
                                                add.OutOfHoursLabourCharge = tsdata.OutOfHoursLabourCharge;
                                                add.NormalLabourCharge = tsdata.NormalLabourCharge;
                                                add.TravelCharge = tsdata.TravelCharge;
                                                add.CalloutCharge = tsdata.CalloutCharge;
                                                add.MilesCharge = tsdata.MilesCharge;
                                                add.KmCharge = tsdata.KmCharge;
                                                add.BreakCharge = tsdata.BreakCharge;
                                                add.ChargeRate1_25 = tsdata.ChargeRate1_25;
                                                add.ChargeRate1_5 = tsdata.ChargeRate1_5;
                                                add.ChargeRate1_75 = tsdata.ChargeRate1_75;
                                                add.ChargeRate2_0 = tsdata.ChargeRate2_0;
                                                add.ChargeRate2_25 = tsdata.ChargeRate2_25;
                                                add.ChargeRate2_5 = tsdata.ChargeRate2_5;
                                            }
                                        }
                                    }
                                }
                            }

                            if (typeOfChargeCost != null)
                            {
                                PageData.TypeOfChargeCost2 = typeOfChargeCost;



                                updateChargeCostbyTData args2 = new updateChargeCostbyTData()
                                {
                                    act = PageData,
                                    showMessage = false,
                                    showErrorMessage = false,
                                    otherUserId = null,
                                    ts = null
                                };



                                await httpService.setToken();

                                var postResult1 =
                                await _httpClient.PutAsJsonAsync<updateChargeCostbyTData>(
                                    $"/UpdateChargeCostOfJobByType", args2, JsonOptions);

                                updateChargeCostbyTDataRet p =
                                    await postResult1.Content.ReadFromJsonAsync<updateChargeCostbyTDataRet>(JsonOptions);

                                if (p is not null)
                                {
                                    if (p.act is not null)
                                    {
                                        PageData.ChargeCostNotNull = p.act.ChargeCostNotNull;
                                    }
                                    if (p.ts is not null)
                                    {

                                        foreach (Activities_Items_Timesheet tsdata in p.ts.ToList())
                                        {
                                            if (add.TimesheetItemId == tsdata.TimesheetItemId)
                                            {
                                                add.OutOfHoursLabourChargeCost = tsdata.OutOfHoursLabourChargeCost;
                                                add.NormalLabourChargeCost = tsdata.NormalLabourChargeCost;
                                                add.TravelChargeCost = tsdata.TravelChargeCost;
                                                add.CalloutChargeCost = tsdata.CalloutChargeCost;
                                                add.MilesChargeCost = tsdata.MilesChargeCost;
                                                add.KmChargeCost = tsdata.KmChargeCost;
                                                add.BreakChargeCost = tsdata.BreakChargeCost;
                                                add.ChargeCost1_25 = tsdata.ChargeCost1_25;
                                                add.ChargeCost1_5 = tsdata.ChargeCost1_5;
                                                add.ChargeCost1_75 = tsdata.ChargeCost1_75;
                                                add.ChargeCost2_0 = tsdata.ChargeCost2_0;
                                                add.ChargeCost2_25 = tsdata.ChargeCost2_25;
                                                add.ChargeCost2_5 = tsdata.ChargeCost2_5;
                                            }
                                        }
                                    }
                                }
                            }

                            await httpService.setToken();

                            UpdateTimesheetsandJobData args24 = new UpdateTimesheetsandJobData()
                            {
                                act = PageData,
                                ts = add
                            };

                            var postResult =
                            await _httpClient.PutAsJsonAsync<UpdateTimesheetsandJobData>(
                                $"/UpdateTimesheetsandJob", args24, JsonOptions);

                            bool saved = await postResult.Content.ReadFromJsonAsync<bool>(JsonOptions);



                        }
                    }


                }
                // Added rows follow the same steps, but are stamped with today's UTC date and the
                // current time, and their recompute requests carry the whole list of added rows.
                if (batches.Key == "AddedRecords")
                {
                    List<Activities_Items_Timesheet> EditedRecords = JsonSerializer.Deserialize<List<Activities_Items_Timesheet>>(JsonSerializer.Serialize(batches.Value)).ToList();

                    for (int i = 0; i < EditedRecords.Count; i++)
                    {
                        Activities_Items_Timesheet add = EditedRecords[i];

                        if (add != null)
                        {
                            add = await processTimeSheets(add);

                            add.TimesheetItemDate = DateOnly.FromDateTime(DateTime.UtcNow);
                            add.UpdatedDate = DateTime.UtcNow;

                            if (typeOfChargeRates != null)
                            {
                                PageData.TypeOfChargeRates2 = typeOfChargeRates;



                                chargeRatesByJobType args2 = new chargeRatesByJobType()
                                {
                                    act = PageData,
                                    showMessage = false,
                                    showErrorMessage = false,
                                    otherUserId = null,
                                    ts = EditedRecords
                                };



                                await httpService.setToken();

                                var postResult1 =
                                await _httpClient.PutAsJsonAsync<chargeRatesByJobType>(
                                    $"/UpdateChargeRatesOfJobByType", args2, JsonOptions);

                                chargeRatesByJobTypeRet p =
                                    await postResult1.Content.ReadFromJsonAsync<chargeRatesByJobTypeRet>(JsonOptions);

                                if (p is not null)
                                {
                                    if (p.act is not null)
                                    {
                                        PageData.ChargeRateNotNull = p.act.ChargeRateNotNull;
                                    }
                                    if (p.ts is not null)
                                    {
                                        foreach (Activities_Items_Timesheet tsdata in p.ts.ToList())
                                        {
                                            add.OutOfHoursLabourCharge = tsdata.OutOfHoursLabourCharge;
                                            add.NormalLabourCharge = tsdata.NormalLabourCharge;
                                            add.TravelCharge = tsdata.TravelCharge;
                                            add.CalloutCharge = tsdata.CalloutCharge;
                                            add.MilesCharge = tsdata.MilesCharge;
                                            add.KmCharge = tsdata.KmCharge;
                                            add.BreakCharge = tsdata.BreakCharge;
                                            add.ChargeRate1_25 = tsdata.ChargeRate1_25;
                                            add.ChargeRate1_5 = tsdata.ChargeRate1_5;
                                            add.ChargeRate1_75 = tsdata.ChargeRate1_75;
                                            add.ChargeRate2_0 = tsdata.ChargeRate2_0;
                                            add.ChargeRate2_25 = tsdata.ChargeRate2_25;
                                            add.ChargeRate2_5 = tsdata.ChargeRate2_5;
                                        }
                                    }
                                }
                            }

                            if (typeOfChargeCost != null)
                            {
                                PageData.TypeOfChargeCost2 = typeOfChargeCost;



                                updateChargeCostbyTData args2 = new updateChargeCostbyTData()
                                {
                                    act = PageData,
                                    showMessage = false,
                                    showErrorMessage = false,
                                    otherUserId = null,
                                    ts = EditedRecords
                                };



                                await httpService.setToken();

                                var postResult1 =
                                await _httpClient.PutAsJsonAsync<updateChargeCostbyTData>(
                                    $"/UpdateChargeCostOfJobByType", args2, JsonOptions);

                                updateChargeCostbyTDataRet p =
                                    await postResult1.Content.ReadFromJsonAsync<updateChargeCostbyTDataRet>(JsonOptions);

                                if (p is not null)
                                {
                                    if (p.act is not null)
                                    {
                                        PageData.ChargeCostNotNull = p.act.ChargeCostNotNull;
                                    }
                                    if (p.ts is not null)
                                    {
                                        foreach (Activities_Items_Timesheet tsdata in p.ts.ToList())
                                        {
                                            if (add.TimesheetItemId == tsdata.TimesheetItemId)
                                            {
                                                add.OutOfHoursLabourChargeCost = tsdata.OutOfHoursLabourChargeCost;
                                                add.NormalLabourChargeCost = tsdata.NormalLabourChargeCost;
                                                add.TravelChargeCost = tsdata.TravelChargeCost;
                                                add.CalloutChargeCost = tsdata.CalloutChargeCost;
                                                add.MilesChargeCost = tsdata.MilesChargeCost;
                                                add.KmChargeCost = tsdata.KmChargeCost;
                                                add.BreakChargeCost = tsdata.BreakChargeCost;
                                                add.ChargeCost1_25 = tsdata.ChargeCost1_25;
                                                add.ChargeCost1_5 = tsdata.ChargeCost1_5;
                                                add.ChargeCost1_75 = tsdata.ChargeCost1_75;
                                                add.ChargeCost2_0 = tsdata.ChargeCost2_0;
                                                add.ChargeCost2_25 = tsdata.ChargeCost2_25;
                                                add.ChargeCost2_5 = tsdata.ChargeCost2_5;
                                            }
                                        }
                                    }
                                }
                            }



                            await httpService.setToken();

                            UpdateTimesheetsandJobData args24 = new UpdateTimesheetsandJobData()
                            {
                                act = PageData,
                                ts = add
                            };

                            // New rows go to a POST endpoint, while changed rows above use PUT
                            // /UpdateTimesheetsandJob.
                            var postResult =
                            await _httpClient.PostAsJsonAsync<UpdateTimesheetsandJobData>(
                                $"/AddTimesheetsandUpdateJob", args24, JsonOptions);

                            bool saved = await postResult.Content.ReadFromJsonAsync<bool>(JsonOptions);



                        }
                    }
                }



            }

            // The grid edit is ended only after every row has been sent, then the search reruns so
            // the grid shows server values.
            await mainDataGrid.EndEdit();

            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }

        catch (Exception ex)
        {
            await ToastObjE.ShowAsync();
        }


    }

    /// <summary>
    /// Same shape as the supplier load, but the request also carries the job's ActivityItemID, so
    /// PageData must already be set.
    /// </summary>
    private async Task loadAssetsList()
    {
        HierarchyDefinitions HierarchyValA = null;
        if (HierarchyVal != null)
        {
            HierarchyValA = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }

        await httpService.setToken();


        searchAssets searchAssetsD = new searchAssets()
        {
            searchText = "",
            results = 10000,
            includeInactive = false,
            HierarchyVal = HierarchyValA,
            ActivityItemID = PageData.ActivityItemID,
        };


        var postResult2 =
        await _httpClient.PostAsJsonAsync<searchAssets>(
            $"/SearchAssets", searchAssetsD, JsonOptions);

        List<Assets> entityDatanew = await postResult2.Content.ReadFromJsonAsync<List<Assets>>(JsonOptions);

        foreach (var job in entityDatanew)
        {
            _assets.Add(new AssetL()
            {
                ID = job.AssetID,
                Text = job.Name
            });
        }
    }

    /// <summary>
    /// Loads company users under the current hierarchy filter, sending only the definition id and
    /// no team, and adds each as a UserL with UserID and Fullname.
    /// </summary>
    private async Task loadUsersList()
    {

        HierarchyDefinitions HierarchyValA = null;
        if (HierarchyVal != null)
        {
            HierarchyValA = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }

        await httpService.setToken();

        getProfileDataSimpleData allprofiles = new getProfileDataSimpleData()
        {
            searcharg = "",
            HierarchyVal = HierarchyValA == null ? null : HierarchyValA.HierarchyDefinitionID,
            teamID = null,
        };

        var postResultprofiles =
        await _httpClient.PostAsJsonAsync<getProfileDataSimpleData>(
            $"/GetAllCompanyUsersMiniSimpleTask", allprofiles, JsonOptions);

        List<MiniUser> profilesData = await postResultprofiles.Content.ReadFromJsonAsync<List<MiniUser>>(JsonOptions);

        foreach (var job in profilesData)
        {
            _users.Add(new UserL2()
            {
                ID = job.UserID,
                Text = job.Fullname
            });
        }
    }

    /// <summary>
    /// Rebuilds the quick-view items from two server counts; for example, counts 42 and 3 give "All
    /// Timesheets - 42" with ID "0" and "Recently Added - 3" with ID "1".
    /// </summary>
    private async Task loadQuickItemList()
    {
        quickViewData.Clear();
        List<Filter> data = new List<Filter>();

        await httpService.setToken();


        int AE = await _httpClient.GetFromJsonAsync<int>(
            $"/GetTimesheetCount", JsonOptions);

        await httpService.setToken();

        int RE = await _httpClient.GetFromJsonAsync<int>(
            $"/GetRecentTimesheetCount", JsonOptions);

        data.Add(new Filter()
        {
            ID = "0",
            Text = "All Timesheets" + " - " + AE.ToString()
        });

        data.Add(new Filter()
        {
            ID = "1",
            Text = "Recently Added" + " - " + RE.ToString()
        });

        quickViewData = data;

        StateHasChanged();
    }



    public int pager { get; set; }

    private async Task<bool> setColumnOrder()
    {
        return true;

    }

    public async void onComplete(ActionEventArgs<Activities_Items_Timesheet> Args)
    {
    }
    /// <summary>
    /// Stores the chosen hierarchy id under rowUserHierarchyFiltersTS, which first render reads
    /// back.
    /// </summary>
    private async void onRowFilterHierarchyChange(ChangeEventArgs<int?, HierarchyDefinitions> args)
    {

        await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersTS", args.Value);
    }
    /// <summary>
    /// Sets and stores the new page size; the rows shown change only on the next search.
    /// </summary>
    private async void onRowFilterChange(ChangeEventArgs<string, Filter> args)
    {
        maxResults = Convert.ToInt32(args.Value);
        await localStorage.SetItemAsync<string>("rowFilterTS", args.Value);
        maxResults = Convert.ToInt32(args.Value);
        var val1 = await localStorage.GetItemAsync<string>("QuickViewTS");
    }

    /// <summary>
    /// A non-zero user id is resolved to its profile and the ProfileDataID is stored under
    /// rowUserFiltersTS; 0 stores null to clear the stored user filter.
    /// </summary>
    private async void onRowUsersChange(int args)
    {

        if (args != 0)
        {

            await httpService.setToken();

            var postResult3 =
            await _httpClient.PostAsJsonAsync<int>(
                $"/GetProfileDataByIdAsync", args, JsonOptions);

            ProfileData prof = await postResult3.Content.ReadFromJsonAsync<ProfileData>(JsonOptions);

            int? pid = prof.ProfileDataID;
            await localStorage.SetItemAsync<int?>("rowUserFiltersTS", pid);
        }
        else
        {
            int? pid = null;
            await localStorage.SetItemAsync<int?>("rowUserFiltersTS", pid);
        }




    }

    /// <summary>
    /// These multi-select handlers each store the chosen values under their own local storage key
    /// and change nothing else on the page.
    /// </summary>
    private async void onRowFilterRegionChange(MultiSelectChangeEventArgs<string[]> args)
    {
        await localStorage.SetItemAsync<string[]>("rowRegionFiltersTS", args.Value);
    }
    private async void onRowFilterStageChange(MultiSelectChangeEventArgs<string[]> args)
    {
        await localStorage.SetItemAsync<string[]>("rowStageFiltersTS", args.Value);
    }
    private async void onRowFilterLeadSourceChange(MultiSelectChangeEventArgs<string[]> args)
    {
        await localStorage.SetItemAsync<string[]>("rowLeadSourceFiltersTS", args.Value);
    }
    private async void onRowFilterLeadStatusChange(MultiSelectChangeEventArgs<string[]> args)
    {
        await localStorage.SetItemAsync<string[]>("rowLeadStatusFiltersTS", args.Value);
    }
    private async void onRowFilterPotentialStatusChange(MultiSelectChangeEventArgs<string[]> args)
    {
        await localStorage.SetItemAsync<string[]>("rowPotentialStatusFiltersTS", args.Value);
    }
    private async void onRowFilterCustomerTypeChange(MultiSelectChangeEventArgs<string[]> args)
    {
        await localStorage.SetItemAsync<string[]>("rowTimesheetTypeFilters", args.Value);


    }

    /// <summary>
    /// Stores the search text and reruns the stored quick view. When QuickViewTS is missing,
    /// Convert.ToInt32(null) returns 0, so the search runs in the all-timesheets mode and rowVal is
    /// set to "10".
    /// </summary>
    public async void searchEntity()
    {
        await SpinnerObj.ShowAsync();
        if (searchText == null)
        {
            searchText = "";
        }

        await mainDataGrid.ShowSpinnerAsync();




        await localStorage.SetItemAsync<string>("searchJobTSTextTS", searchText);

        var val1 = await localStorage.GetItemAsync<string>("QuickViewTS");
        if (val1 != null)
        {
            await quickViewUpdateAsync(Convert.ToInt32(val1));
        }
        else
        {
            rowVal = "10";
            await quickViewUpdateAsync(Convert.ToInt32(val1));
        }
        await SpinnerObj.HideAsync();
    }

    public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
    {
        string s = args.Value;
    }

    /// <summary>
    /// Keeps searchText in step with the box; nothing is searched until searchEntity or
    /// applyFilters runs.
    /// </summary>
    private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        string x = args.Value;
        searchText = args.Value;
    }

    /// <summary>
    /// For Delete it first takes the grid selection. With the delete permission and at least one
    /// row, it renders with canshowdelete set, waits a second except on Android or iOS, then opens
    /// the delete dialog; an empty selection does nothing. Without the permission it shows a
    /// no-permission alert after the same render and wait.
    /// </summary>
    public async void batchClick(MenuEventArgs args)
    {
        selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
        if (args.Item.Text == "Delete")
        {
            if (permissionsMethods.Permission.DeleteTimesheet == true)
            {
                if (selectedConts.Count > 0)
                {
                    canshowdelete = true;
                    await InvokeAsync(StateHasChanged);

                    if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                    {
                        // Specific iOS or Android code here...
                    }
                    else
                    {
                        await Task.Delay(1000);
                    }

                    DeleteDialog.openDialog();
                }
            }
            else
            {
                canshowdelete = true;
                await InvokeAsync(StateHasChanged);

                if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                {
                    // Specific iOS or Android code here...
                }
                else
                {
                    await Task.Delay(1000);
                }

                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a timesheet.");
            }
        }

    }

    public async void diagClosedAlert(bool args)
    {

        StateHasChanged();
    }

    public async void groupDialogClosed(bool args)
    {

        StateHasChanged();
    }

    /// <summary>
    /// Both branches call SearchCurrent with the mode, so 0 and 1 differ only in what the server
    /// does with it; the quick-view counts are then refreshed.
    /// </summary>
    private async Task quickViewUpdateAsync(int val)
    {
        if (val == 1)
        {
            await SearchCurrent(val);
        }
        else
        {
            await SearchCurrent(val);
        }
        await loadQuickItemList();
    }

    /// <summary>
    /// Stores the new quick view before searching, so later reloads and searchEntity read the same
    /// value.
    /// </summary>
    private async void quickViewChange(ChangeEventArgs<string, Filter> args)
    {



        await localStorage.SetItemAsync<string>("QuickViewTS", args.Value);

        await quickViewUpdateAsync(Convert.ToInt32(args.Value));
    }

    /// <summary>
    /// Selecting inside the filter drop-down sets shouldClose false so the drop-down stays open;
    /// the next three handlers do the same.
    /// </summary>
    private async void rowsSelect(SelectEventArgs<Filter> args)
    {
        shouldClose = false;
    }

    private async void rowsSelectH(SelectEventArgs<HierarchyDefinitions> args)
    {
        shouldClose = false;
    }

    private async void rowsSelect(SelectEventArgs<HierarchyDefinitions> args)
    {
        shouldClose = false;
    }

    private async void DatePickerSel(Syncfusion.Blazor.Calendars.RangePickerEventArgs<DateTime?> args)
    {
        shouldClose = false;
    }


    /// <summary>
    /// Cancels the close while shouldClose is false; when applyFilters or closeFilters has set it
    /// true, the close goes ahead and the flag is reset for the next opening.
    /// </summary>
    public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
    {
        if (shouldClose == false)
        {
            args.Cancel = true;
        }
        else
        {
            shouldClose = false;
        }
    }

    /// <summary>
    /// Replaces _hierarchyDefs with a new collection of the server's definitions.
    /// </summary>
    public async Task setHierarchy()
    {
        await httpService.setToken();
        var postResult =
        await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>(
            $"/GetHierarchyDefs", JsonOptions);
        _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(postResult);
    }

    public void OnDropDownListOpen(BeforeOpenEventArgs args)
    {
    }

    /// <summary>
    /// Builds the search from the current filters and the job's ActivityItemID, replaces entityData
    /// and GridData with the result, then fills each row's temporary edit fields. arefiltersOn ends
    /// true only when a hierarchy filter is set.
    /// </summary>
    private async Task SearchCurrent(int quickval)
    {
        arefiltersOn = false;

        HierarchyDefinitions HierarchyValA = null;
        if (HierarchyVal != null)
        {
            HierarchyValA = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }

        await httpService.setToken();

        // No page number or user is sent; MaxResults carries the row-count choice and searchMode
        // the quick-view value.
        searchTimesheetsData searchTimesheetsDataData = new searchTimesheetsData()
        {
            searchText = searchText,
            HierarchyVal = HierarchyValA,
            searchMode = quickval,
            fromDate = StartValue,
            toDate = EndValue,
            MaxResults = maxResults,
            ActivityItemID = PageData.ActivityItemID,
            pageNumber = null,
            UserID = null,
        };

        var postResult =
        await _httpClient.PostAsJsonAsync<searchTimesheetsData>(
            $"/SearchAllTimesheetItems", searchTimesheetsDataData, JsonOptions);

        searchTimesheetsDataRet p =
            await postResult.Content.ReadFromJsonAsync<searchTimesheetsDataRet>(JsonOptions);

        entityData = p.ts;

        GridData = new ObservableCollection<Activities_Items_Timesheet>(entityData);


        int count = 0;
        // Each row's first non-null category, checked from normal time through the 2.5x fields in
        // this order, is copied into the temporary time, cost and price fields. For example, a row
        // with only Time1_5 of 02:00 gets a two-hour TSTempTimeItem with ChargeCost1_5 and
        // ChargeRate1_5; a row with no category keeps its temporary values.
        foreach (Activities_Items_Timesheet ts in GridData.ToList())
        {
            if (ts.ActualDuration.HasValue)
            {
                ts.TSTempTimeItem = ts?.ActualDuration == null ? null : (ts.ActualDuration.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.NormalLabourChargeCost;
                ts.TSTempPriceItem = ts.NormalLabourCharge;
            }
            else if (ts.Overtime.HasValue)
            {
                ts.TSTempTimeItem = ts?.Overtime == null ? null : (ts.Overtime.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.OutOfHoursLabourChargeCost;
                ts.TSTempPriceItem = ts.OutOfHoursLabourCharge;
            }
            else if (ts.DoubleTime.HasValue)
            {
                ts.TSTempTimeItem = ts?.DoubleTime == null ? null : (ts.DoubleTime.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.CalloutChargeCost;
                ts.TSTempPriceItem = ts.CalloutCharge;
            }
            else if (ts.TravelTime.HasValue)
            {
                ts.TSTempTimeItem = ts?.TravelTime == null ? null : (ts.TravelTime.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.TravelChargeCost;
                ts.TSTempPriceItem = ts.TravelCharge;
            }
            else if (ts.BreakTime.HasValue)
            {
                ts.TSTempTimeItem = ts?.BreakTime == null ? null : (ts.BreakTime.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.BreakChargeCost;
                ts.TSTempPriceItem = ts.BreakCharge;
            }
            else if (ts.Time1_25.HasValue)
            {
                ts.TSTempTimeItem = ts?.Time1_25 == null ? null : (ts.Time1_25.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.ChargeCost1_25;
                ts.TSTempPriceItem = ts.ChargeRate1_25;
            }
            else if (ts.Time1_5.HasValue)
            {
                ts.TSTempTimeItem = ts?.Time1_5 == null ? null : (ts.Time1_5.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.ChargeCost1_5;
                ts.TSTempPriceItem = ts.ChargeRate1_5;
            }
            else if (ts.Time1_75.HasValue)
            {
                ts.TSTempTimeItem = ts?.Time1_75 == null ? null : (ts.Time1_75.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.ChargeCost1_75;
                ts.TSTempPriceItem = ts.ChargeRate1_75;
            }
            else if (ts.Time2_0.HasValue)
            {
                ts.TSTempTimeItem = ts?.Time2_0 == null ? null : (ts.Time2_0.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.ChargeCost2_0;
                ts.TSTempPriceItem = ts.ChargeRate2_0;
            }
            else if (ts.Time2_25.HasValue)
            {
                ts.TSTempTimeItem = ts?.Time2_25 == null ? null : (ts.Time2_25.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.ChargeCost2_25;
                ts.TSTempPriceItem = ts.ChargeRate2_25;
            }
            else if (ts.Time2_5.HasValue)
            {
                ts.TSTempTimeItem = ts?.Time2_5 == null ? null : (ts.Time2_5.Value.ToTimeSpan());
                ts.TSTempCostItem = ts.ChargeCost2_5;
                ts.TSTempPriceItem = ts.ChargeRate2_5;
            }
            count = count++;
        }
        StateHasChanged();
    }

    /// <summary>
    /// Shows the grid spinner when the grid is created and marks the initial render;
    /// DataBoundHandler hides the spinner and clears the flag.
    /// </summary>
    public async void Created()
    {
        await mainDataGrid.ShowSpinnerAsync();
        try
        {
            InitialRender = true;
        }
        catch { }


    }

    public async void searchBoxCreated()
    {


    }

    /// <summary>
    /// Hides the batch toolbar once it is created, so it appears only after a row is selected.
    /// </summary>
    public async void batchCreated()
    {
        await initialHideBatch();
    }

    /// <summary>
    /// On every data bind it clears InitialRender and IsFiltered and hides the grid spinner. Only
    /// the first bind enables the create, delete, clone and details flags and the New and Save
    /// buttons.
    /// </summary>
    private async void DataBoundHandler()
    {
        if (InitialRender || IsFiltered)
        {
            InitialRender = false;
            IsFiltered = false;
        }
        if (!loaded)
        {
            loaded = true;
            CanRenderDelete = true;
            CanRenderCreate = true;
            CanRenderClone = true;
            CanRenderDetails = true;
            newDisabled = false;
            saveDisabled = false;


            StateHasChanged();


        }

        await mainDataGrid.HideSpinnerAsync();
    }

    /// <summary>
    /// Fetches a blank timesheet from the server, ties it to the current job and adds it to the
    /// grid's batch; it is stored only when onSaveClick handles AddedRecords.
    /// </summary>
    public async Task newEntity()
    {

        await httpService.setToken();

        Activities_Items_Timesheet act =
            await _httpClient.GetFromJsonAsync<Activities_Items_Timesheet>($"/CreateNewTimesheet", JsonOptions);

        act.ActivityItemId = PageData.ActivityItemID;

        await mainDataGrid.AddRecord(act, null);
    }

    /// <summary>
    /// Resets the hierarchy, date range and search text in both storage and fields, reloading
    /// hierarchy definitions first. It does not search; the grid changes on the next search, such
    /// as applyFilters.
    /// </summary>
    public async void clearFilters()
    {
        await setHierarchy();

        await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersTS", null);
        HierarchyVal = null;

        await localStorage.SetItemAsync<DateTime?>("searchJobTSListStartValue", null);
        StartValue = DateTime.Now.AddYears(-4);

        await localStorage.SetItemAsync<DateTime?>("searchJobTSListEndValue", null);
        EndValue = DateTime.Now.AddYears(4);

        await localStorage.SetItemAsync<string>("searchJobTSTextTS", null);
        searchText = "";

        searchName = searchText;
        arefiltersOn = false;
        StateHasChanged();
    }

    /// <summary>
    /// Marks the next data bind as filtered, lets the drop-down close, then searches with the
    /// stored quick view; a missing QuickViewTS converts to 0.
    /// </summary>
    public async void applyFilters()
    {
        IsFiltered = true;
        shouldClose = true;
        try
        {
            // Any exception from Toggle is ignored, so the search below still runs.
            DDfilter.Toggle();
        }
        catch (Exception ex)
        {
        }
        StateHasChanged();

        var val1 = await localStorage.GetItemAsync<string>("QuickViewTS");
        await quickViewUpdateAsync(Convert.ToInt32(val1));
    }
    private async void wrapClose(bool args)
    {
        canshowSub = false;
        StateHasChanged();
    }

    /// <summary>
    /// Lets the filter drop-down close without searching, ignoring any exception from Toggle.
    /// </summary>
    public async void closeFilters()
    {

        shouldClose = true;
        try
        {
            DDfilter.Toggle();
        }
        catch (Exception ex)
        {
        }

    }

    /// <summary>
    /// With an inactive subscription it renders the subscription dialog, waits a second except on
    /// Android or iOS, then opens it; otherwise it opens the column chooser at offset 50, 100 when
    /// the grid exists.
    /// </summary>
    public async void columnSelection(ClickEventArgs args)
    {
        if (company.SubscriptionStatus == StripePaymentStatus.Inactive)
        {
            canshowSub = true;
            await InvokeAsync(StateHasChanged);

            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                // Specific iOS or Android code here...
            }
            else
            {
                await Task.Delay(1000);
            }

            wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
        }
        else
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.OpenColumnChooserAsync(50, 100);
            }
        }

    }

    /// <summary>
    /// The grid spinner stays on while the export runs; printEx below does the same around Print.
    /// </summary>
    public async void excelEx(ClickEventArgs args)
    {
        await mainDataGrid.ShowSpinnerAsync();
        await mainDataGrid.ExcelExport();
        await mainDataGrid.HideSpinnerAsync();
    }

    public async void printEx(ClickEventArgs args)
    {
        await mainDataGrid.ShowSpinnerAsync();
        await mainDataGrid.Print();
        await mainDataGrid.HideSpinnerAsync();
    }

    /// <summary>
    /// Navigates to url, or to "" when url is null.
    /// </summary>
    protected void onOpen(string url)
    {

        uriHelper.NavigateTo(url ?? "");
    }

    /// <summary>
    /// Set by Down on a mouse press; the next row-selecting event is cancelled and the flag
    /// cleared, so that press does not select the row.
    /// </summary>
    public bool Clicked = false;
    private async void TriggerOpenB(RowSelectingEventArgs<Activities_Items_Timesheet> args)
    {

        if (Clicked)
        {
            args.Cancel = true;
            Clicked = false;
        }


    }

    /// <summary>
    /// Updates selectedConts and shows the batch toolbar whenever a row with data is selected.
    /// </summary>
    private async void RowSel(RowSelectEventArgs<Activities_Items_Timesheet> args)
    {
        if (args.Data != null)
        {
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            await showBatch();
        }
    }



    /// <summary>
    /// Hides the batch toolbar only when no row remains selected.
    /// </summary>
    private async void RowDeSel(RowDeselectEventArgs<Activities_Items_Timesheet> args)
    {
        TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();
        if (TotalValue.Count() == 0)
        {
            await hideBatch();
        }
    }

    /// <summary>
    /// isOpening blocks a second entry while one is running. Between showing and hiding the grid
    /// spinner it shows a no-permission alert when the checked permission flag is false.
    /// </summary>
    protected async void EditClicked(Activities_Items_Timesheet expense)
    {
        // Prevent multiple opens
        if (isOpening) return;
        isOpening = true;
        await mainDataGrid.ShowSpinnerAsync();

        if (!permissionsMethods.Permission.DeleteExpenses)
        {
            AlertDialogs.openDialog("No Permission", "You do not have permission to edit a timesheet.");
        }

        await mainDataGrid.HideSpinnerAsync();

        isOpening = false;
    }


    private bool isOpening = false;
    public void Down(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        Clicked = true;
    }

    /// <summary>
    /// The batch toolbar and the Excel and Print buttons are shown alternately: showBatch turns
    /// batch on and the others off, and hideBatch reverses that.
    /// </summary>
    public bool IsBatchVisible { get; set; } = false;
    public bool IsExcelVisible { get; set; } = true;
    public bool IsPrintVisible { get; set; } = true;

    private async Task initialHideBatch()
    {
        IsBatchVisible = false;
        StateHasChanged();

    }

    private async Task hideBatch()
    {
        IsBatchVisible = false;
        IsExcelVisible = true;
        IsPrintVisible = true;
        StateHasChanged();

    }
    private async Task showBatch()
    {
        IsBatchVisible = true;
        IsExcelVisible = false;
        IsPrintVisible = false;
        StateHasChanged();

    }
    /// <summary>
    /// Releases the JS interop reference alone, leaving the page's collections untouched.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Clears the grid, lookup and menu collections and disposes the JS interop reference; the null
    /// checks cover first render never having run.
    /// </summary>
    public void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }


        _hierarchyDefs?.Clear();


        if (selectedConts != null)
        {
            selectedConts.Clear();
        }

        if (currentCompanyLayoutInfo != null)
        {
            currentCompanyLayoutInfo.Clear();
        }


        if (entityData != null)
        {
            entityData.Clear();
        }

        quickViewData.Clear();

        UsersL?.Clear();


        rowFilterData.Clear();

        batchItems.Clear();

        ActionItems.Clear();
        if (ObjectReference is not null)
        {
            ObjectReference?.Dispose();
        }

    }

    /// <summary>
    /// Does the same clearing and disposal as Dispose, so either disposal path leaves the page in
    /// the same state.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }


        _hierarchyDefs?.Clear();


        if (selectedConts != null)
        {
            selectedConts.Clear();
        }

        if (currentCompanyLayoutInfo != null)
        {
            currentCompanyLayoutInfo.Clear();
        }


        if (entityData != null)
        {
            entityData.Clear();
        }

        quickViewData.Clear();

        UsersL?.Clear();


        rowFilterData.Clear();

        batchItems.Clear();

        ActionItems.Clear();
        if (ObjectReference is not null)
        {
            ObjectReference?.Dispose();
        }


    }
}
