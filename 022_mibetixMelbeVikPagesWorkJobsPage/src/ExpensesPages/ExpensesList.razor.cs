/*
 * Lists expenses page by page from the server, with quick views, search, a filter popup, and batch
 * edit, delete and restore, building all its markup in code. The first render loads screen size,
 * company, permission and column-rename data, restores saved filters from local storage, then runs
 * the first load. Every reload goes through quickViewUpdateAsync, which calls SearchCurrent or
 * SearchRecents to rebuild GridData and the page count, then refreshes the quick-view counts.
 * Paging and Apply read the quick view back from local storage, so its change handler saves it
 * before loading. Wide desktop screens get an editable grid, and other screens get a list box.
 */
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Maps;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.XlsIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Tewr.Blazor.FileReader;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.TimeSheetCard;

namespace mibetix.MelbeVik.Pages.Work.ExpensesPages
{
    /// <summary>
    /// The route matches the path written to LastUserModule during the first render. All markup
    /// comes from BuildRenderTree and its Build helpers, so every element's sequence number lives
    /// in C#. Both disposal methods clear the same cached lists.
    /// </summary>
    [Route("/Work/ExpensesPages/ExpensesList")]
    public class ExpensesList : ComponentBase, IAsyncDisposable, IDisposable
    {

        /// <summary>
        /// Created once on the first render in OnAfterRenderAsync and released by DisposeOld,
        /// DisposeAsync and Dispose, each of which checks for null first. Until the first render
        /// finishes it is null, so disposing earlier releases nothing.
        /// </summary>
        DotNetObjectReference<ExpensesList> ObjectReference;

        /// <summary>
        /// Module key added to the rename-field query by both OnAfterRenderAsync and getFieldRN, so
        /// the first load and a later refresh ask for the same rename set. Changing it changes
        /// which server rename entries the column headers can pick up.
        /// </summary>
        private string modName = "Expenses"; 

        /// <summary>
        /// setToken on this service is awaited before the requests this class makes through
        /// _httpClient. A new request added here should follow the same pattern, with setToken
        /// awaited right before the call.
        /// </summary>
        [Inject]
        HttpService httpService { get; set; }

        [Inject] HttpClient _httpClient { get; set; }
        [Inject]
        IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Cascaded from a parent under the name "MenuState". On wide screens a true value gives
        /// the pager columns pageGapOpen and the grid wrapper gridWidthDynamicMenu. Otherwise the
        /// Closed and Full classes are used, so the widths follow the side menu.
        /// </summary>
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }

        /// <summary>
        /// Created on the first render and used once to read the window size. DisposeAsync disposes
        /// it, and Dispose leaves it alone.
        /// </summary>
        ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Total expense count from the request with a null body in loadQuickItemList. While it is
        /// 0, the quick-view dropdown, the toolbar search item and the narrow-screen search box are
        /// all left out of the render, so an empty company sees only New, Save and the filter
        /// button.
        /// </summary>
        public int CCg = 0;
        /// <summary>
        /// Both flags come from the server on the first render. The hierarchy dropdown in the
        /// filter popup shows only when both are true. A stored hierarchy ID is still applied to
        /// searches when either flag is false.
        /// </summary>
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy {get; set;}
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Stage> _stages { get; set; } = new ObservableCollection<Stage>();
        public ObservableCollection<LeadSource> _leadsources { get; set; } = new ObservableCollection<LeadSource>();
        public ObservableCollection<LeadStatus> _leadstatuses { get; set; } = new ObservableCollection<LeadStatus>();
        public ObservableCollection<PotentialStatus> _potentialstatuses { get; set; } = new ObservableCollection<PotentialStatus>();
        public ObservableCollection<custTypeEnumStrings> _customertypes { get; set; } = new ObservableCollection<custTypeEnumStrings>();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();
       
       public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();
        /// <summary>
        /// Captured by BuildGrid, which runs only on wide desktop layouts once CanRender is true.
        /// On mobile or narrow screens it stays null, which is why several handlers test it before
        /// calling the grid and fall back to SpinnerObj.
        /// </summary>
        private SfGrid<Expenses> mainDataGrid;

        /// <summary>
        /// ToastObj is shown by batchClick after the server confirms a restore. Both toasts are
        /// built by BuildToast from their content strings, each inside its own region.
        /// </summary>
        private SfToast ToastObj;
        private SfToast ToastObj2;
        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";
        /// <summary>
        /// Page-wide overlay spinner captured in BuildRenderTree. searchEntity (when there is no
        /// grid), detailsCreateDialogClosed and EditClicked show it. listBoxCreated, canReopen,
        /// EditClicked, searchEntity and the expired-trial path hide it.
        /// </summary>
        private SfSpinner SpinnerObj;
        /// <summary>
        /// Read once on the first render and not refreshed on resize. A width above 767 on a
        /// non-mobile OS picks the wide layout and lets the stored page size apply. Resizing the
        /// window later does not switch layouts until the page renders from scratch.
        /// </summary>
        public int windowHeight = 0;
        public int windowWidth = 0;
        private int countSuppliers = 0;
        private int countRecentsuppliers = 0;
        string target { get; set; } = "#container";
        public bool canRenderDropdowns = false;
        private bool ispopUp = false;
        private bool isPressing;
        public bool Closed = false;
        /// <summary>
        /// Rows per server page. It is sent as MaxResults and used as the divisor for the page
        /// count. It starts at 10, becomes 8 on mobile or narrow screens, and otherwise takes the
        /// stored page size or a new choice from the page-size dropdown.
        /// </summary>
        private int maxResults = 10;
        /// <summary>
        /// totalCount holds the record total returned by the last search. noPages is derived from
        /// it and decides whether the pagers appear and which page MoveLast jumps to.
        /// </summary>
        private decimal totalCount = 0;
        private decimal noPages = 0;
        /// <summary>
        /// Text sent as searchText with every search. It is restored from searchTextExp on the
        /// first render, updated by searchChanged and stored again by searchEntity. searchName is
        /// the separate value bound to the text boxes, so the two can differ until the box commits
        /// its value.
        /// </summary>
        private string searchText = "";
        /// <summary>
        /// Set by applyFilters and cleared by the next DataBoundHandler run, together with
        /// InitialRender.
        /// </summary>
        public bool IsFiltered = false;
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        public mibetix.shared.ModelsAuthCore.compDetailsData company;
        private WrapperSubscriptionDialog wrapSub;
        public bool canshowSub;
        private Syncfusion.Blazor.Navigations.ToolbarItem ExcelExport;
        private Syncfusion.Blazor.Navigations.ToolbarItem PrintExport;
        private Syncfusion.Blazor.Navigations.ToolbarItem BatchOperations;

        private Syncfusion.Blazor.Navigations.ToolbarItem columnChooser;

        /// <summary>
        /// These starting ranges last only until the first render, which replaces them with the
        /// stored range or with four years on either side of today. Both values are sent as
        /// fromDate and toDate with every search.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        private SfListBox<string[], Expenses> gridList;

        private SfDropDownButton BatchOperationsDD;

        private SfDropDownButton DDfilter;
        SfDropDownList<string, Filter> QuickViewDD;

        /// <summary>
        /// Selected quick-view ID as text, one of the IDs built by loadQuickItemList. Handlers
        /// convert it with Convert.ToInt32 before passing it to quickViewUpdateAsync, so it must
        /// hold digits. A null converts to 0, which is the All view.
        /// </summary>
        public string QuickViewVal;

        /// <summary>
        /// Page size as text, bound two-way to the page-size dropdown in the filter popup.
        /// maxResults is the numeric copy that searches actually send.
        /// </summary>
        public string rowVal;

        SfDropDownList<string, Filter> rowFilterDD;

        SfDropDownList<int?, mibetix.shared.ModelsCore.HierarchyDefinitions> hierarchyFilterDD;

        /// <summary>
        /// Selected HierarchyDefinitionID, bound to the hierarchy dropdown and restored from
        /// rowUserHierarchyFiltersExp. When it is non-null, each search looks up the matching
        /// definition in _hierarchyDefs and sends that object.
        /// </summary>
        public int? HierarchyVal;

        public int? rowUserVal;
        public string[] rowRegionVal;
        public string[] rowStageVal;
        public string[] rowLeadSourceVal;
        public string[] rowLeadStatusVal;
        public string[] rowPotentialStatusVal;
        public string[] rowCustomerTypesVal;

        /// <summary>
        /// Page-size choices for the filter popup. ID and Text hold the same digits, so the chosen
        /// ID converts straight into maxResults. For example, picking "30" gives 30 rows per page
        /// on the next load.
        /// </summary>
        private List<Filter> rowFilterData = new List<Filter>() {
        new Filter() { ID = "10", Text = "10" },
        new Filter() { ID = "15", Text = "15" },
        new Filter() { ID = "20", Text = "20" },
        new Filter() { ID = "30", Text = "30" },
        new Filter() { ID = "40", Text = "40" },
        };

        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }


        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject]
        public NavigationManager uriHelper { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// loaded lets the first DataBoundHandler or listBoxCreated run enable the buttons. Later
        /// runs skip that block because the flag stays true.
        /// </summary>
        private bool loaded = false;
        private bool initited = false;
        SfButton newButton;
        SfTextBox searchBox;
        SfSwitch<bool> hasContract;

        /// <summary>
        /// Both start false, but OnInitializedAsync sets them true, so New and Save stay disabled
        /// until data first binds.
        /// </summary>
        public bool newDisabled = false;
        public bool saveDisabled = false;


        SfButton SaveOperationsB;

        private ExpensesDelete DeleteDialog;

        /// <summary>
        /// entityData is the raw list from the last search, and GridData is a new
        /// ObservableCollection built from it each time. While GridData is null, BuildRenderTree
        /// shows only the loader and not the page layout.
        /// </summary>
        public List<Expenses> entityData { get; set; }
        public ObservableCollection<Expenses> GridData { get; set; }
        public AlertDialog AlertDialogs;
        /// <summary>
        /// Currently checked rows, refreshed from the grid in RowSel and batchClick. It is cascaded
        /// to the delete dialog as "selectedConts" and sent whole to the restore endpoint.
        /// </summary>
        public List<Expenses> selectedConts { get; set; }
        public long selectedCont { get; set; }
        public ProfileData profileData { get; set; }
        public bool exportPerms { get; set; } = false;
        private bool arefiltersOn { get; set; } = false;

        /// <summary>
        /// CanRender becomes true after the first load on the subscribed or in-trial path, and it
        /// gates the grid and the list box. CanRenderDelete is switched on when a delete starts and
        /// gates the delete dialog.
        /// </summary>
        public bool CanRender { get; set; }
        public bool CanRenderCreate { get; set; }
        public bool CanRenderDelete { get; set; } = false;
        public bool CanRenderClone { get; set; } = false;
        public bool CanRenderDetails { get; set; } = false;

        public bool hasContractBool { get; set; }
        public bool enableHasContract { get; set; }
        public string searchName { get; set; }

        /// <summary>
        /// Default visibility for each column. Reference, Paid and PaidBy use these values
        /// directly. The other six pass through GetRenamedFieldVis, where a server entry flagged
        /// isUpdated can override them.
        /// </summary>
        public bool ReferenceColumn { get; set; } = true;
        public bool DescriptionColumn { get; set; } = true;
        public bool CreatedDateColumn { get; set; } = true;
        public bool DatePaidColumn { get; set; } = true;
        public bool CostColumn { get; set; } = true;
        public bool SellColumn { get; set; } = true;
        public bool QuantityColumn { get; set; } = true;
        public bool PaidColumn { get; set; } = true;
        public bool PaidByColumn { get; set; } = true;

        public Countries companyCountry { get; set; }

        /// <summary>
        /// Row indexes still selected after a deselect, filled by RowDeSel. An empty array hides
        /// the batch menu.
        /// </summary>
        public int[] TotalValue;

        /// <summary>
        /// Starts getFieldRN without awaiting it, so this callback returns before the new rename
        /// fields arrive. The redraw happens inside getFieldRN once they do.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }

        public List<RegionalVocab> regionalVocab { get; set; }
        public List<RenameField> renameFields { get; set; }

        /// <summary>
        /// Server replies from GetRenamedFields and GetRenamedFieldsVis. The column builders look
        /// up entries whose typeName equals the field name each time a column renders, so replacing
        /// these lists changes headers and visibility on the next render.
        /// </summary>
        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();
        /// <summary>
        /// Reloads only renameFields and redraws. allRenameFields and allRenameFieldsVis, which
        /// drive the headers, are not fetched again here.
        /// </summary>
        public async Task<bool> getFieldRN()
        {
            await httpService.setToken();
            // The HTTP JSON calls in this class all pass these options: case-sensitive property
            // names and reference-preserving handling. The server's property names must match the
            // models exactly.
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Runs before the first render, so New and Save start disabled. The data load itself waits
        /// for OnAfterRenderAsync.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            newDisabled = true;
            saveDisabled = true;
        }
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            // The fields take the picker's values as they are, null included. A search after
            // clearing the picker sends null dates, while storage keeps the old range for the next
            // visit.
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if (StartValue != null)
            {
                if (EndValue != null)
                {
                    // Both dates are saved only when both ends are set. Clearing the picker leaves
                    // the stored range unchanged.
                    await localStorage.SetItemAsync("searchExpListStartValue", StartValue);
                    await localStorage.SetItemAsync("searchExpListEndValue", EndValue);
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Reloads the current quick view after the create dialog reports back. The bool argument
        /// is ignored.
        /// </summary>
        public async void customersCreated(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
        /// <summary>
        /// The selection is cleared before reloading, so deleted rows don't stay selected or keep
        /// the batch menu open.
        /// </summary>
        public async void deleteDialogClosed(List<Expenses> refresh)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ClearRowSelectionAsync();
            }
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }

        /// <summary>
        /// Same reload as customersCreated, for the clone dialog.
        /// </summary>
        public async void cloneDialogClosed(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }

        /// <summary>
        /// Shows the page spinner and drops CanRenderCreate, redrawing through InvokeAsync because
        /// the call can come from outside the render cycle. canReopen hides the spinner again.
        /// </summary>
        public async void detailsCreateDialogClosed(bool refresht)
        {
            await SpinnerObj.ShowAsync();
            CanRenderCreate = false;
            await InvokeAsync(StateHasChanged);
        }

        public async void canReopen(bool refresht)
        {
            // On Android and iOS a short wait comes before hiding the spinner.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                await Task.Delay(200);

            }

            // SpinnerObj may not be captured yet when this runs, so it is checked before hiding.
            if(SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }            
        }

        /// <summary>
        /// Reloads the current view, then fetches the layout list again with the same panelID used
        /// on the first render, so both loads use one query.
        /// </summary>
        public async void detailsDialogClosed(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            await httpService.setToken();
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=5", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            StateHasChanged();
        }

        /// <summary>
        /// Returns the server's text for a value, or null when the request throws. setToken runs
        /// outside the try block, so a failure there still reaches the caller.
        /// </summary>
        public async Task<string> getDropDownName(int value)
        {
            await httpService.setToken();
            try
            {
                return await _httpClient.GetStringAsync("/GetDropDownName?value=" + value);
            }
            catch (System.Exception ex)
            {

                return null;
            }
        }

        /// <summary>
        /// Each fetch here finishes before the stored filters are restored and the first search
        /// runs, because SearchCurrent reads HierarchyVal, maxResults, the date range and
        /// searchText from the fields set below. Moving the search earlier would send the starting
        /// defaults and not the saved filters.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // JS interop is used only after the first render, when the page exists in the
                // browser, so the screen helper is created here and not in OnInitializedAsync.
                JSscreen = new ScreenSizeJSInterop(JsRuntime);


                var dimension = await JSscreen.getWindowSize();
                windowHeight = dimension.Height;
                windowWidth = dimension.Width;
                await localStorage.SetItemAsStringAsync("LastUserModule", "/Work/ExpensesPages/ExpensesList");

                await httpService.setToken();
                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                
                await httpService.setToken();
                _isHierarchy = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
               
                // Cached permissions from local storage under "perms". The value is null on first
                // use, which forces a fresh fetch below.
                var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");

               await httpService.setToken();
                company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                await httpService.setToken();
                // The server's last-update time for permissions. It is compared with the cached
                // LastUpdated to decide whether to fetch again.
                var updated = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

                // Permissions are fetched again when none are cached or the server's last-update
                // time differs from the cached one. Otherwise the cached set is posted back to the
                // server.
                if ((perms == null) || (updated != perms.LastUpdated))
                {
                 await httpService.setToken();
                    var result = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                    await localStorage.SetItemAsync("perms", result);
                }
                else
                {

                    await httpService.setToken();
                    // The posted set is read back as a bool, but the value is not used.
                    await (await _httpClient.PostAsJsonAsync("/setInitialPermissions", perms, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                }


                await httpService.setToken();
                // Layout list for panelID 5. detailsDialogClosed loads it again the same way.
                currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>("/GetLayouts?panelID=5", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

                ObjectReference = DotNetObjectReference.Create(this);
                // Rename data, regional vocabulary and the action and batch menus load only before
                // the first CanRender. This keeps the menu lists from being added to twice.
                if(CanRender == false)
                {


                await httpService.setToken();
                renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
       
                // Every public property name of Expenses is sent, so the server can return
                // visibility and header text for each grid column.
                var properties = typeof(Expenses).GetProperties();

                 List<string> propertiesToPass = new List<string>();
                 foreach (var property in properties)
                 {
                     propertiesToPass.Add(property.Name);
                 }

                // The default passed here is false, but GetRenamedFieldVis uses each column's own
                // default when the server has no override, so this value does not hide columns by
                // itself.
                await GetRenamedFieldsVis(false, typeof(Expenses), renameFields, propertiesToPass);

                // Regional vocabulary is fetched only when the company has a country. Otherwise
                // regionalVocab stays null.
                if(company.countryID != null)
                {
                    await httpService.setToken();
                    regionalVocab = await (await _httpClient.PostAsJsonAsync("/GetRegionalVocabsByID", company.countryID.Value, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content
                    .ReadFromJsonAsync<List<RegionalVocab>>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                }
                // These add items to lists that start empty, which is why the CanRender guard
                // matters. A second pass would show each menu entry twice.
                await loadActionList();  
                await loadBatchList();
                // Header data is requested after regionalVocab is known, because the vocabulary is
                // posted with the request.
                await GetRenamedFields("", typeof(Expenses), regionalVocab, renameFields, propertiesToPass);
                }

                // Hierarchy definitions load before the stored hierarchy ID is restored, so the
                // first search can find the matching definition in _hierarchyDefs.
                await setHierarchy();


                var rowUserHierarchyFilters = await localStorage.GetItemAsync<string>("rowUserHierarchyFiltersExp");
                // Clearing a filter writes a null value to local storage, and reading it back as a
                // string can return the text "null". That text is treated the same as "no stored
                // value".
                if (rowUserHierarchyFilters == "null")
                {
                    rowUserHierarchyFilters = null;
                }
                if (rowUserHierarchyFilters != null)
                {
                    // Convert.ToInt32 throws on text that isn't a whole number, so the stored
                    // value must be digits.
                    HierarchyVal = Convert.ToInt32(rowUserHierarchyFilters);
                    arefiltersOn = true;
                }
                
                var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");
                // A stored "null" counts as no quick view, so the view falls back to "0" (All
                // Expenses).
                if (quickView == "null")
                {
                    quickView = null;
                }
                if (quickView != null)
                {
                    QuickViewVal = quickView;
                }
                else
                {
                    QuickViewVal = "0";
                }

                var rowFilter = await localStorage.GetItemAsync<string>("rowFilterExp");
                // A stored "null" counts as no stored page size.
                if (rowFilter == "null")
                {
                    rowFilter = null;
                }
                // Only wide desktop screens, over 767px to match the CSS media queries, use the
                // stored page size. Mobile and narrow screens always get 8 rows and leave the
                // stored value untouched.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
                {
                    if (rowFilter != null)
                    {
                        rowVal = rowFilter;
                        // The stored text is also the dropdown's value, so rowVal and maxResults
                        // agree after the restore. For example, a stored "20" gives 20 rows per
                        // page.
                        maxResults = Convert.ToInt32(rowVal);
                    }
                    else
                    {
                        rowVal = "10";
                        // On first use the default page size of 10 is saved, so paging and the
                        // filter popup find a value in storage.
                        await localStorage.SetItemAsync("rowFilterExp", rowVal);
                        maxResults = Convert.ToInt32(rowVal);
                    }
                }
                else
                {
                    maxResults = 8;
                }

                // SearchCurrent and SearchRecents set arefiltersOn again from HierarchyVal, so a
                // restored hierarchy still shows the gold filter icon after the first load.
                arefiltersOn = false;

                var searchListStartValue = await localStorage.GetItemAsync<DateTime?>("searchExpListStartValue");

                if (searchListStartValue != null)
                {
                    StartValue = searchListStartValue;
                    // A stored start date outside 1 Jan 1754 to 30 Dec 9998 is replaced with a
                    // date four years back, so the request never sends a date outside that window.
                    if(StartValue < new DateTime(1754, 1, 1))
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
                    // With no stored start date the range opens four years back. The field's
                    // initial value of one year back is overwritten here.
                    StartValue = DateTime.Now.AddYears(-4);
                }

                var searchListEndValue = await localStorage.GetItemAsync<DateTime?>("searchExpListEndValue");

                if (searchListEndValue != null)
                {
                    EndValue = searchListEndValue;
                    // The end date uses the same window, with four years ahead as its fallback.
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
                    // With no stored end date the range runs four years ahead.
                    EndValue = DateTime.Now.AddYears(4);
                }

                var searchListText = await localStorage.GetItemAsync<string>("searchTextExp");
                searchText = searchListText;
                // A stored "null" or a missing search becomes an empty string, so later code never
                // gets null search text.
                if (searchText == "null")
                {
                    searchText = null;
                }
                if (searchText == null)
                {
                    searchText = "";
                }
                searchName = searchText;


                // When the trial has ended (less than one whole day left), SubscriptionStatus is 0
                // and the company is not flagged isSub, the grid gets an empty collection and
                // CanRender stays false, so no grid or list is built.
                if (((company.TrialEndDate - DateTime.Now).Days < 1) && company.SubscriptionStatus == 0)
                {
                    if (company.isSub != true)
                    {
                        // An empty collection still shows the heading and layout, because
                        // BuildRenderTree checks GridData only for null.
                        GridData = new ObservableCollection<Expenses>();
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }
                }
                else
                {
                    // The first data load happens only on the subscribed or in-trial path. It also
                    // fills the quick-view counts.
                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    
                    CanRender = true;

                }             

                // Redraws once with every restored value, so the filter popup, pagers and quick
                // view show them.
                StateHasChanged();
            }
        }

        /// <summary>
        /// With EditExpenses it sets CanRenderClone, redraws and waits one second. Without it, the
        /// no-permission alert opens.
        /// </summary>
        public async void callClone(bool args, long? orderID)
        {
            if (permissionsMethods.Permission.EditExpenses == true)
            {
                CanRenderClone = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(1000);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a expense.");
            }
        }

        /// <summary>
        /// With DeleteExpenses it renders the delete dialog and hands it the given ID. Without it,
        /// the no-permission alert opens.
        /// </summary>
        public async void callDelete(bool args, long? orderID)
        {
            if (permissionsMethods.Permission.DeleteExpenses == true)
            {
                // The delete dialog is built only after CanRenderDelete is set. The wait gives the
                // render time to capture DeleteDialog before it is used.
                CanRenderDelete = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(1000);


                DeleteDialog.openDialog(orderID);
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a expense.");
            }
        }
        /// <summary>
        /// Only forwards to the base. The async loading happens in OnAfterRenderAsync.
        /// </summary>
        protected override async void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }
        /// <summary>
        /// A server visibility entry overrides the column's default only when it is flagged
        /// isUpdated. Without a matching entry the passed default is returned unchanged.
        /// </summary>
        public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
        {
            // Only allRenameFieldsVis is consulted, so the type and renameFields arguments don't
            // change the result. Example: CostColumn true with an entry for "Cost" flagged
            // isUpdated and holding value false hides the column. With no entry, the column shows.
            var newVis = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);

            if (newVis != null)
            {
                if (newVis.isUpdated)
                {
                    return newVis.value;
                }
            }

            if (value == true)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A server entry flagged newValue wins outright. Otherwise the header text goes through
        /// regional vocabulary replacement and brace stripping.
        /// </summary>
        public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
        {
            // Only allRenameFields decides an override here, and the type and renameFields
            // arguments are not read.
            var newVis = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);

            if (newVis != null)
            {
                if (newVis.newValue)
                {
                    return newVis.value;
                }
            }

            // Each MergeName found in the header is replaced by its MergeValue, applied in list
            // order. A null regionalVocab means no replacements.
            foreach (var vocab in regionalVocab ?? new List<RegionalVocab>())
            {
                // Example: an entry with MergeName "{Colour}" and MergeValue "Color" turns
                // "{Colour} code" into "Color code". String.Replace throws on a null or empty
                // search string, so each entry needs a non-empty MergeName.
                valueF = valueF.Replace(vocab.MergeName, vocab.MergeValue);
            }


            // Braces are removed only when both kinds appear, so "{Cost}" left after replacement
            // shows as "Cost", while a lone "{" stays.
            if (valueF.Contains('{') && valueF.Contains('}'))
            {
                valueF = valueF.Replace("{", "").Replace("}", "");
            }

            return valueF;
        }





        /// <summary>
        /// Posts the header text, field names, rename fields and vocabulary, keyed by the type's
        /// Name, and keeps the server's list as allRenameFields.
        /// </summary>
        public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
        {
            // The old list is emptied before the request. Header lookups made while the request is
            // pending find no override.
            allRenameFields.Clear();

            await httpService.setToken();

            var newVis = new renameFieldsDatas
            {
                value = value,
                renameFields = renameFields,
                regionalVocab = regionalVocab,
                fieldName = fieldNames,
                typeName = _type.Name
            };


            var visRes = await (await _httpClient.PostAsJsonAsync("/GetRenamedFieldsNA", newVis, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            // The reply replaces the list object cleared above. Code holding the old list keeps an
            // empty one, and headers read this new list on the next render.
            allRenameFields = visRes;

            return true;
        }
        /// <summary>
        /// Same exchange as GetRenamedFields, but for visibility and without the vocabulary. The
        /// reply becomes allRenameFieldsVis.
        /// </summary>
        public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
        {
            // The old list is emptied first. Visibility lookups made while the request is pending
            // fall back to the column defaults.
            allRenameFieldsVis.Clear();

            await httpService.setToken();

            var newVis = new renameFieldsData
            {
                value = value,
                renameFields = renameFields,
                fieldName = fieldNames,
                typeName = _type.Name
            };


            var visRes = await (await _httpClient.PostAsJsonAsync("/GetRenamedFieldsVisAPINA", newVis, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            allRenameFieldsVis = visRes;

            return true;
        }

        /// <summary>
        /// Adds two entries on every call. OnAfterRenderAsync calls it only inside the CanRender
        /// guard.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Visibility" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Order" });
        }

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();


        /// <summary>
        /// batchClick matches the menu text "Delete" and "UnDelete" exactly, so renaming an entry
        /// here also means changing the checks there.
        /// </summary>
        private async Task loadBatchList()
        {
            batchItems.Add(new DropDownMenuItem() { Text = "Delete" });
            
            if (permissionsMethods.isAdmin())
            {
                batchItems.Add(new DropDownMenuItem() { Text = "UnDelete" }); 
            }
        }


        /// <summary>
        /// Three count calls send null, true and false. The results go into the All, Paid and
        /// Unpaid labels. CCg keeps the total, and the quick view and search controls show only
        /// when it is non-zero.
        /// </summary>
        private async Task loadQuickItemList()
        {
            quickViewData.Clear();

             List<Filter> data = new List<Filter>();



              await httpService.setToken();
              // A null body gives the total, kept as CCg. Below, true feeds the Paid label and
              // false feeds the Unpaid label.
              var AE = await( await _httpClient.PostAsJsonAsync<bool?>("/GetExpensesCount", null, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<int>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            CCg = AE;
            
            await httpService.setToken();
            var APE = await (await _httpClient.PostAsJsonAsync<bool?>("/GetExpensesCount", true, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<int>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            await httpService.setToken();
            var UPE = await (await _httpClient.PostAsJsonAsync<bool?>("/GetExpensesCount", false, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<int>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

            // The IDs become searchMode values when chosen: "1" for Unpaid and "2" for Paid, even
            // though the Paid count is fetched first.
            data.Add(new Filter()
             {
                 ID = "0",
                 Text = "All Expenses - " + AE
             });
            data.Add(new Filter()
            {
                ID = "1",
                Text = "Unpaid Expenses - " + UPE
            });
            data.Add(new Filter()
            {
                ID = "2",
                Text = "Paid Expenses - " + APE
            });
            // Only admins see the Deleted view. It uses ID "100", which batchClick checks to
            // refuse deleting again.
            if (permissionsMethods.isAdmin())
            {

                    // Admin-only count of deleted expenses, shown as the fourth quick-view entry.
                    var DCg = await _httpClient.GetFromJsonAsync<int>("/GetInactiveExpensesCount", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

                    data.Add(new Filter() 
                    {
                        ID = "100",
                        Text = "Deleted Expenses - " + DCg
                    });
            }


            // Assigning a new list gives the dropdown a fresh DataSource object on the next
            // render.
            quickViewData = data;
            StateHasChanged();
        }

        public List<Filter> quickViewData = new List<Filter>();
        /// <summary>
        /// OnDropDownButtonOpen sets this false, so after the popup opens every close is cancelled
        /// until Apply or Close sets it true. The close that then passes sets it false again.
        /// </summary>
        bool shouldClose = true;
        /// <summary>
        /// 1-based page number sent as pageNumber. New searches, quick-view changes and restores
        /// set it back to 1.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Page numbers from 1 to noPages, rebuilt by SearchCurrent.
        /// </summary>
        public List<int> pages = new List<int>();

        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {
            canRenderDropdowns = true;
            args.Cancel = false;
            // Opening the filter button first sets canRenderDropdowns, so the popup contents are
            // built only once the button has been opened.
            shouldClose = false;
        }


        /// <summary>
        /// The grid's batch changes are turned into JSON and read back as a dictionary keyed by
        /// change kind. Only "ChangedRecords" and "AddedRecords" are acted on, so deletions in the
        /// batch are ignored.
        /// </summary>
        private async Task onSaveClick()
        {
            // After the round trip into Dictionary<string, object>, each value is a JsonElement,
            // so it is serialized again and read back as List<Expenses>.
            var dataRow = JsonSerializer.Serialize(await mainDataGrid.GetBatchChanges());
            var changes = JsonSerializer.Deserialize<Dictionary<string, object>>(dataRow);
            Expenses records;

            foreach (var batches in changes)
            {
                if (batches.Key == "ChangedRecords")
                {
                    // Each edited record is re-read as an Expenses object and sent in its own PUT.
                    // The returned bool is read but not checked.
                    var EditedRecords = JsonSerializer.Deserialize<List<Expenses>>(JsonSerializer.Serialize(batches.Value)).ToList();
                    // Requests go out one after another, so ten edited rows mean ten sequential
                    // PUTs before EndEdit runs.
                    for (int i = 0; i < EditedRecords.Count; i++)
                    {
                        records = EditedRecords[i];
                        await httpService.setToken();
                        await (await _httpClient.PutAsJsonAsync("/UpdateExpenses", records, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

                    }
                }
                if (batches.Key == "AddedRecords")
                {
                    // New rows go one at a time to the add endpoint, also without checking the
                    // result.
                    var EditedRecords = JsonSerializer.Deserialize<List<Expenses>>(JsonSerializer.Serialize(batches.Value)).ToList();
                    for (int i = 0; i < EditedRecords.Count; i++)
                    {
                        records = EditedRecords[i];
                        await httpService.setToken();
                        await (await _httpClient.PostAsJsonAsync("/AddExpenses", records, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });

                    }
                }

            }

             // Ending the edit only after every request has been awaited keeps the grid's pending
             // changes intact until all of them are sent.
             mainDataGrid.EndEdit();
        }

        /// <summary>
        /// Bound to the grid's OnLoad event. It returns true and does no other work.
        /// </summary>
        private async Task<bool> setColumnOrder()
        {
            return true;
        }



        /// <summary>
        /// Bound to OnActionComplete, and it does nothing.
        /// </summary>
        public async void onComplete(ActionEventArgs<Expenses> Args)
        {
        }

        /// <summary>
        /// Stores the new hierarchy ID, or null when the dropdown is cleared. HierarchyVal itself
        /// changes through the dropdown binding, and no search runs until Apply.
        /// </summary>
        private async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.shared.ModelsCore.HierarchyDefinitions> args)
        {
            await localStorage.SetItemAsync("rowUserHierarchyFiltersExp", args.Value);
        }

        private async void onRowFilterChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
        {
            maxResults = Convert.ToInt32(args.Value);

            // The new page size is stored and used by the next search. Nothing reloads here.
            await localStorage.SetItemAsync("rowFilterExp", args.Value);
            maxResults = Convert.ToInt32(args.Value);
            var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");
        }

        private async void onRowUsersChange(int args)
        {
            if (args != 0)
            {
                await httpService.setToken();
                var tempU = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", args, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<ProfileData>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
                // The stored user filter is the ProfileDataID from the server, not the ID passed
                // in. 0 clears it.
                int? value = tempU.ProfileDataID;
                await localStorage.SetItemAsync("rowUserFiltersExp", value);

            }
            else
            {
                await localStorage.SetItemAsync("rowUserFiltersExp", (int?)null);
            }
        }

        private async void onRowFilterRegionChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            // Each multi-select handler writes the chosen strings as an array under its own
            // local-storage key, with no reload.
            await localStorage.SetItemAsync("rowRegionFiltersExp", args.Value);
        }
        private async void onRowFilterStageChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowStageFiltersExp", args.Value);
        }
        private async void onRowFilterLeadSourceChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowLeadSourceFiltersExp", args.Value);
        }
        private async void onRowFilterLeadStatusChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowLeadStatusFiltersExp", args.Value);
        }
        private async void onRowFilterPotentialStatusChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowPotentialStatusFiltersExp", args.Value);
        }
        private async void onRowFilterCustomerTypeChange(Syncfusion.Blazor.DropDowns.MultiSelectChangeEventArgs<string[]> args)
        {
            await localStorage.SetItemAsync("rowExpenseTypeFilters", args.Value);
        }

        /// <summary>
        /// Bound to the search button in both layouts. It shows the grid spinner when a grid exists
        /// and the page spinner otherwise, reloads from the stored quick view, then hides the same
        /// spinner.
        /// </summary>
        public async void searchEntity()
        {
            if (mainDataGrid != null)
            {

                await mainDataGrid.ShowSpinnerAsync();

            }
            else
            {

                await SpinnerObj.ShowAsync();

            }
            // A new search always starts again at page 1.
            currentPage = 1;

            if (searchText == null)
            {
                searchText = "";
            }

            // Empty text is stored too, so the next first render restores an empty search and not
            // an older one.
            await localStorage.SetItemAsync("searchTextExp", searchText);

            var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");

            // If nothing is stored, Convert.ToInt32 of null gives 0, so the search runs against
            // All Expenses.
            if (quickView != null)
            {
                await quickViewUpdateAsync(Convert.ToInt32(quickView));
            }
            else
            {
                // Only the dropdown text resets to "10" here. maxResults keeps its current value
                // for this search.
                rowVal = "10";
                await quickViewUpdateAsync(Convert.ToInt32(quickView));
            }

            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();

            }
            else
            {
                await SpinnerObj.HideAsync();

            }
        }

        public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            string value = args.Value;
        }
        /// <summary>
        /// searchText follows this ValueChange handler and not Input, so a search uses whatever the
        /// box last committed.
        /// </summary>
        private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
        {
            string value = args.Value;
            searchText = args.Value;
        }

        /// <summary>
        /// Disabled state for the pager buttons. The Move handlers set it true, and data binding
        /// clears it.
        /// </summary>
        private bool butdis = true;
        public bool InitialRender = true;
        /// <summary>
        /// Each rendered list item enables the pager buttons again. This is the list-box
        /// counterpart of DataBoundHandler.
        /// </summary>
        public async void listBoxRender()
        {
            butdis = false;
        }

        public bool IsExcelVisible { get; set; } = true;
        public bool IsPrintVisible { get; set; } = true;

        public async void listBoxCreated()
        {
            InitialRender = true;
            butdis = false;
            StateHasChanged();
            // The list box has no DataBound step, so its creation hides the page spinner and
            // enables the buttons.
            await SpinnerObj.HideAsync();
            // Only New is enabled here. Save stays disabled on the list-box path, because only
            // DataBoundHandler clears saveDisabled.
            if (loaded == false)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Bound to the Batch dropdown's ItemSelected. Without a grid the selection is not
        /// refreshed, so selectedConts keeps its last value.
        /// </summary>
        public async void batchClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            if (mainDataGrid != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            }

            if (args.Item.Text == "Delete")
            {
              if (permissionsMethods.Permission.DeleteExpenses == true)
              {
                // Delete only starts when at least one row is selected. Nothing happens on an
                // empty selection.
                if (selectedConts.Count > 0)
                {
                    CanRenderDelete = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(1000);

                    // In the Deleted view (ID "100") a second delete is refused with an alert.
                    if (QuickViewVal == "100")
                    {
                        AlertDialogs.openDialog("Already Deleted", "Cannot delete already deleted items.");
                    }
                    else
                    {
                        // A null ID tells the dialog to use the cascaded selectedConts and not a
                        // single record.
                        DeleteDialog.openDialog(null);
                    }
                }
              }
              else
              {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to delete a expense.");
              }
            }
            // Only admins get this path, because loadBatchList adds "UnDelete" only for them.
            if (args.Item.Text == "UnDelete")
            {
                // Restore sends the whole selection in one request. The toast appears only when
                // the server returns true, and the list reloads either way.
                if (selectedConts.Count > 0)
                {
                    await httpService.setToken();
                    // The body is the full list of selected Expenses objects, sent in one PUT.
                    if (await (await _httpClient.PutAsJsonAsync("/UnDeleteExpenses", selectedConts, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 }))
                    {
                        await ToastObj.ShowAsync();
                    }

                    // Restored rows change the counts, so the reload starts again at page 1.
                    currentPage = 1;

                    await hideBatch();

                    await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                    StateHasChanged();


                    
                }
            }
        }

        /// <summary>
        /// Redraws after the alert closes. The argument is ignored.
        /// </summary>
        public async void diagClosedAlert(bool args)
        { 
            StateHasChanged();
            
        }
        public async void groupDialogClosed(bool args)
        { 
            StateHasChanged();
        }

        /// <summary>
        /// Shared reload for searches, paging, Apply, restores and dialog closes. Callers set
        /// currentPage, maxResults and the filter fields first, because the search methods read
        /// them from fields and not from arguments.
        /// </summary>
        private async Task quickViewUpdateAsync(int val)
        {
            // Quick view 3 goes to the recent-expenses endpoint. Every other value goes to the
            // standard search with that value as searchMode.
            if(val == 3)
            {
                await SearchRecents(val);
            }
            else
            {
                await SearchCurrent(val);
            }
            // Counts reload after every search, so the quick-view labels stay current after saves,
            // deletes and restores.
            await loadQuickItemList();
        }

        /// <summary>
        /// Drives the Batch toolbar item's Visible attribute. hideBatch and showBatch flip it
        /// together with the export and print items.
        /// </summary>
        public bool IsBatchVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Runs when the Batch dropdown is created, so the item starts hidden even though the
        /// toolbar builds it.
        /// </summary>
        private async System.Threading.Tasks.Task initialHideBatch()
        {
            IsBatchVisible = false;

            StateHasChanged();
        }
        /// <summary>
        /// Hides the batch menu and brings back export and print in one redraw.
        /// </summary>
        private async Task hideBatch()
        {
            IsBatchVisible = false;
            IsExcelVisible = true;
            IsPrintVisible = true;
            StateHasChanged();
        }

        /// <summary>
        /// The batch menu and the export and print buttons are never shown together.
        /// </summary>
        private async Task showBatch()
        {
            IsBatchVisible = true;
            IsExcelVisible = false;
            IsPrintVisible = false;
            StateHasChanged();
        }



        private async void quickViewChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
        {
            currentPage = 1;
            // The view is saved before loading, because paging and filtering read it back from
            // storage.
            await localStorage.SetItemAsync("QuickViewExp", args.Value);
            await quickViewUpdateAsync(Convert.ToInt32(args.Value));
        }

        /// <summary>
        /// These selection handlers keep the filter popup open after a page-size, hierarchy or date
        /// pick, by cancelling the close request that follows the pick.
        /// </summary>
        private async void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter> args)
        {
            shouldClose = false;
        }

        private async void rowsSelectH(Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.HierarchyDefinitions> args)
        {
            shouldClose = false;
        }

        private async void DatePickerSel(RangePickerEventArgs<DateTime?> args)
        {
            shouldClose = false;
        }
        /// <summary>
        /// Choosing a value inside the filter popup sets shouldClose to false, which cancels the
        /// close that the choice would otherwise trigger. The flag then resets, so the next outside
        /// click closes the popup.
        /// </summary>
        public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
        {
            if (!shouldClose)
            {
                //Cancels the drop down button from closing.
                args.Cancel = true;
                return;
            }
            shouldClose = false;
        }

        /// <summary>
        /// Replaces _hierarchyDefs with a new collection, so the hierarchy dropdown gets a new
        /// DataSource on the next render.
        /// </summary>
        public async Task setHierarchy()
        {
            await httpService.setToken();

            var _HierarchyDefs = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.HierarchyDefinitions>>("/GetHierarchyDefs", new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            _hierarchyDefs = new ObservableCollection<mibetix.shared.ModelsCore.HierarchyDefinitions>(_HierarchyDefs);
        }


        public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args)
        {
        }

        /// <summary>
        /// Jumps to the given page using the stored quick view, like the Move handlers but without
        /// disabling the pager.
        /// </summary>
        public async void pageClick(int PageN)
        {
            currentPage = PageN;
            // Paging reads the quick view from storage, not QuickViewVal. quickViewChange saves it
            // before loading, so both match.
            var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");

            await quickViewUpdateAsync(Convert.ToInt32(quickView));
        }

        private async void MoveFirst()
        {
            // Pager buttons are disabled until the grid's DataBound handler turns them back on,
            // which blocks repeat clicks during a load.
            butdis = true;
            currentPage = 1;
            var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");

            await quickViewUpdateAsync(Convert.ToInt32(quickView));
        }

        private async void MoveBack()
        {
            butdis = true;
            // Nothing stops this going below 1. The buttons simply aren't wired on page 1.
            currentPage = currentPage - 1;
            var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");

            await quickViewUpdateAsync(Convert.ToInt32(quickView));
        }

        private async void MoveNext()
        {
            butdis = true;
            // The next and last buttons are wired only while currentPage is below noPages, which
            // keeps this within range.
            currentPage = currentPage + 1;
            var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");

            await quickViewUpdateAsync(Convert.ToInt32(quickView));
        }

        private async void MoveLast()
        {
            butdis = true;
            // noPages is already whole after rounding, so the conversion only changes the type.
            // For example, 3m becomes 3.
            currentPage = Convert.ToInt32(noPages);
            var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");

            await quickViewUpdateAsync(Convert.ToInt32(quickView));
        }

        private async System.Threading.Tasks.Task SearchCurrent(int quickval)
        {
            // The page list is rebuilt for every search. SearchRecents doesn't reset it, so the
            // recent view appends to the existing list.
            pages = new List<int>();
            // The filter icon turns gold only when a hierarchy filter actually applies to this
            // search.
            arefiltersOn = false;
            HierarchyDefinitions hierarchyVal = null;
            if (HierarchyVal != null)
            {
                // When no definition has the stored ID, the request goes out with a null
                // hierarchy.
                hierarchyVal = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }

            // letterNumFilter is always empty and IsPaid null. The quick-view choice travels only
            // as searchMode.
            var getExp = new expensesGetData()
            {
                searchText = searchText,
                HierarchyVal = hierarchyVal,
                letterNumFilter = "",
                MaxResults = maxResults,
                pageNumber = currentPage,
                searchMode = quickval,
                IsPaid = null,
                fromDate = StartValue,
                toDate = EndValue

            };

            await httpService.setToken();
            var myData = await (await _httpClient.PostAsJsonAsync("/GetExpenses", getExp, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<expensesGetDataRet>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            entityData = myData.expns;
            // PageN is used as the total record count and not as a page count, because it is
            // divided by maxResults below.
            totalCount = myData.PageN;
            // Dividing a decimal by an int is decimal division, so the fraction reaches the
            // rounding step. MidpointRounding only decides the .5 case: 25 records at 10 per page
            // gives 2.5, which becomes 3 pages.
            decimal increment = totalCount / maxResults;

            // noPages feeds the page list, the "x of y" label and MoveLast, which jumps to this
            // value.
            noPages = Math.Round(increment, 0, System.MidpointRounding.ToPositiveInfinity);

            // Example: 0 records give noPages 0 and an empty list, so no pager renders. Three
            // pages give [1, 2, 3].
            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            GridData = new ObservableCollection<Expenses>(entityData);
        }

        /// <summary>
        /// Serves quick view 3. searchMode goes out as 0 whatever quickval holds, and the request
        /// goes to a different endpoint from SearchCurrent.
        /// </summary>
        private async System.Threading.Tasks.Task SearchRecents(int quickval)
        {
            arefiltersOn = false;
            HierarchyDefinitions hierarchyVal = null;
            if (HierarchyVal != null)
            {
                hierarchyVal = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
                arefiltersOn = true;
            }

            var getExp = new expensesGetData()
            {
                searchText = searchText,
                HierarchyVal = hierarchyVal,
                letterNumFilter = "",
                MaxResults = maxResults,
                pageNumber = currentPage,
                searchMode = 0,
                IsPaid = null,
                fromDate = StartValue,
                toDate = EndValue

            };

            await httpService.setToken();
            var myData = await (await _httpClient.PostAsJsonAsync("/GetRecentExpenses", getExp, new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 })).Content.ReadFromJsonAsync<expensesGetDataRet>(new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 });
            entityData = myData.expns;
            totalCount = myData.PageN;
            // Same page-count rule as SearchCurrent: 25 records at 10 per page gives 2.5, which
            // becomes 3.
            decimal increment = totalCount / maxResults;

            noPages = Math.Round(increment, 0, System.MidpointRounding.ToPositiveInfinity);

            for (int i = 1; i <= noPages; i++)
            {
                pages.Add(i);
            }

            GridData = new ObservableCollection<Expenses>(entityData);
        }

        /// <summary>
        /// Grid Created handler. It shows the grid spinner, which DataBoundHandler hides after each
        /// bind.
        /// </summary>
        public async void Created()
        {
            await mainDataGrid.ShowSpinnerAsync();

            try
            {
                InitialRender = true;

            }
            catch
            {

            }


        }

        public async void searchBoxCreated()
        {
        }

        /// <summary>
        /// Batch dropdown Created handler, used to hide the Batch item from the start.
        /// </summary>
        public async void batchCreated()
        {
            await initialHideBatch();
        }

        public int pager { get; set; }


        private async void DataBoundHandler()
        {
            // The one-shot render and filter flags clear on each bind.
            if (InitialRender || IsFiltered == true)
            {
                InitialRender = false;
                IsFiltered = false;

            }

            // New and Save stay disabled from OnInitializedAsync until the first data bind.
            if (loaded == false)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
                saveDisabled = false;

            }

            butdis = false;
            StateHasChanged();

            // The grid spinner from Created or searchEntity is hidden only after the redraw above
            // is queued.
            await mainDataGrid.HideSpinnerAsync();
        }

        /// <summary>
        /// Bound to the New button, which renders only when GetExpenseNewP allows it.
        /// </summary>
        public async System.Threading.Tasks.Task newEntity()
        {
            await httpService.setToken();
            var myData = await _httpClient.GetFromJsonAsync<Expenses>("/CreateNewExpense",new System.Text.Json.JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            // The server builds the new expense. It is added to the grid's pending batch and is
            // stored only when Save is pressed.
            await mainDataGrid.AddRecord(myData);
        }

        /// <summary>
        /// Only the stored values and fields are reset, and no search runs. The list refreshes on
        /// the next Apply or search.
        /// </summary>
        public async void clearFilters()
        {
            await setHierarchy();

            // Page size and quick view are left as they are. Only the hierarchy, the dates and the
            // search text reset.
            await localStorage.SetItemAsync("rowUserHierarchyFiltersExp", (int?)null);
            HierarchyVal = null;

            await localStorage.SetItemAsync("searchExpListStartValue", (DateTime?)null);
            // These match the defaults used on the first render when nothing is stored.
            StartValue = DateTime.Now.AddYears(-4);

            await localStorage.SetItemAsync("searchExpListEndValue", (DateTime?)null);
            EndValue = DateTime.Now.AddYears(4);

            await localStorage.SetItemAsync("searchTextExp", (string)null);
            searchText = "";
            searchName = searchText;

            arefiltersOn = false;
            StateHasChanged();
        }

        public async void applyFilters()
        {
            IsFiltered = true;
            // Setting shouldClose before Toggle lets OnDropDownButtonClose allow this close.
            // Toggle's exceptions are swallowed, so a popup that was never created doesn't stop
            // the reload.
            shouldClose = true;
            try
            {
                DDfilter.Toggle();
            }
            catch (Exception exception)
            {
            }

            StateHasChanged();

            // The quick view is read from storage, as in paging, so Apply reloads the view last
            // chosen.
            var quickView = await localStorage.GetItemAsync<string>("QuickViewExp");
            await quickViewUpdateAsync(Convert.ToInt32(quickView));
        }

        /// <summary>
        /// Removes the subscription dialog from the render tree once it closes.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }
        public async void closeFilters()
        {
            // Same close handshake as applyFilters, but nothing is reloaded.
            shouldClose = true;
            try
            {
                DDfilter.Toggle();
            }
            catch (Exception exception)
            {
            }
        }

        public async void columnSelection(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            // Only a non-zero SubscriptionStatus opens the column chooser. Otherwise the
            // subscription dialog is shown.
            if(company.SubscriptionStatus != 0)
            {
                if (mainDataGrid != null)
                {
                    await mainDataGrid.OpenColumnChooserAsync(50, 100);
                }
            }
            else
            {
                // Same pattern as delete: the subscription dialog must render and capture wrapSub
                // before openDialog.
                canshowSub = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(1000);

                wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
            }
        }

        /// <summary>
        /// With grid paging off, the export covers the rows bound to the grid, which is the current
        /// server page.
        /// </summary>
        public async void excelEx(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();

                await mainDataGrid.ExcelExport();

                await mainDataGrid.HideSpinnerAsync();
            }
        }
        /// <summary>
        /// Print uses the same spinner pattern as excelEx, on the same current-page rows.
        /// </summary>
        public async void printEx(Syncfusion.Blazor.Navigations.ClickEventArgs args)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ShowSpinnerAsync();

                await mainDataGrid.Print();

                await mainDataGrid.HideSpinnerAsync();
            }
        }

        /// <summary>
        /// A null url becomes an empty relative address, which NavigationManager resolves to the
        /// app's base URI.
        /// </summary>
        protected void onOpen(string url)
        {
            uriHelper.NavigateTo(url ?? "", false, false);
        }

        private async void CellSaved(CellSaveArgs<Expenses> args)
        {
        }

        private async void TriggerOpenB(RowSelectingEventArgs<Expenses> args)
        {
            
            // The "View Image" button sets Clicked on mousedown. The row selection that follows is
            // cancelled once and the flag cleared, so pressing the button doesn't tick the row.
            if (Clicked)
            {
                args.Cancel = true;
                Clicked = false;
            }
        }

        private async void RowSel(RowSelectEventArgs<Expenses> args)
        {
            if (args.Data != null)
            {
                // Each selection reads every selected record again, so selectedConts always holds
                // the full set even with PersistSelection.
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
                await showBatch();
            }
        }

        /// <summary>
        /// Indexes are read from the grid after each deselect, so the batch menu follows the
        /// selection that actually remains.
        /// </summary>
        private async void RowDeSel(RowDeselectEventArgs<Expenses> args)
        {
            TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()
                                                       ).ToArray();

            // The batch menu hides only when no rows are left selected. Export and print come back
            // at the same time.
            if (TotalValue.Count() == 0)
            {
                await hideBatch();
            }
        }

        private bool isOpening = false;
        /// <summary>
        /// Bound to mouseup on the View Image button and on list items. It shows spinners and,
        /// without DeleteExpenses, an alert. Nothing in it opens an edit view.
        /// </summary>
        protected async void EditClicked(Expenses expense)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();

            }
            


            // isOpening blocks a second mouseup from running the body while the first one is still
            // awaiting.
            if (isOpening == false)
            {
                isOpening = true;

                if (mainDataGrid != null)
                {
                    await mainDataGrid.ShowSpinnerAsync();
                }

                // The edit message is shown based on the DeleteExpenses flag.
                if (permissionsMethods.Permission.DeleteExpenses == false)
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a expense.");
                }

                if (mainDataGrid != null)
                {
                    await mainDataGrid.HideSpinnerAsync();
                }
                else if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

                // The page spinner shown at the top is hidden in every case, including when the
                // grid spinner was used.
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();

                }

                isOpening = false;
            }
        }

        /// <summary>
        /// Set on mousedown by Down and DownL. TriggerOpenB consumes it on the grid path.
        /// </summary>
        public bool Clicked = false;
        public async void DownL(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            Clicked = true;
        }
        public async void Down(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            Clicked = true;
        }

        /// <summary>
        /// Frees the interop reference on demand without clearing any lists.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The same 767px breakpoint is used in the CSS media queries. Wide screens get the
            // grid and two pagers; mobile or narrow screens get the list box and the compact bar.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
            bool isWideScreen = !isMobile && windowWidth > 767;

            // Blazor matches render frames by these sequence numbers between renders, so each
            // position keeps a fixed literal, even inside branches.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                builder.AddAttribute(1, "dialogClosed", new Action<bool>(wrapClose));
                builder.AddComponentReferenceCapture(2, value => wrapSub = (WrapperSubscriptionDialog)value);
                builder.CloseComponent();
            }

            // Each helper writes inside its own region, which has its own sequence numbers. That
            // lets helpers number from 0 and be reused more than once on a page.
            builder.OpenRegion(3);
            BuildToast(builder, ToastContent, value => ToastObj = (SfToast)value);
            builder.CloseRegion();

            builder.OpenRegion(4);
            BuildToast(builder, ToastContent2, value => ToastObj2 = (SfToast)value);
            builder.CloseRegion();

            // The alert dialog renders every time, so AlertDialogs is set before the permission
            // checks use it.
            builder.OpenComponent<AlertDialog>(5);
            builder.AddAttribute(6, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(7, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The overlay spinner sits outside the GridData check, so SpinnerObj exists during the
            // first load too.
            builder.OpenElement(8, "div");
            builder.AddMarkupContent(9, "<div id=\"containerT\"></div>");
            builder.OpenComponent<SfSpinner>(10);
            builder.AddAttribute(11, "Size", "80");
            builder.AddAttribute(12, "ZIndex", "6000");
            builder.AddAttribute(13, "CssClass", "e-spin-overlay overlaybg");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(15);
                spinnerBuilder.AddAttribute(16, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(17);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(18, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Until the first load assigns GridData, only the loader is shown. Once it is
            // assigned, even an empty collection shows the page.
            if (GridData != null)
            {
                if (!isMobile)
                {
                    builder.AddMarkupContent(19, "<h2 style=\"color: #212529;font-weight: 400;\">Expenses</h2>");
                }
                else
                {
                    builder.AddMarkupContent(20, "<h3 style=\"color: #ffffff;font-weight: 400;\">Expenses</h3>");
                }
            }

            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(21);
                builder.CloseComponent();
            }
            else
            {
                // The four wrapper divs opened here close together at the end of this branch.
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "style", "height:100vh;width:100%;");
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "control-section screenwidth");
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "style", "height:100%;");
                builder.AddAttribute(28, "class", "content-wrapper");
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "style", "height:100%;");

                // The delete dialog is created only on demand and gets the current selection as a
                // cascading value named "selectedConts".
                if (CanRenderDelete)
                {
                    builder.OpenComponent<CascadingValue<List<Expenses>>>(31);
                    builder.AddAttribute(32, "Value", selectedConts);
                    builder.AddAttribute(33, "Name", "selectedConts");
                    builder.AddAttribute(34, "ChildContent", (RenderFragment)(deleteBuilder =>
                    {
                        deleteBuilder.OpenComponent<ExpensesDelete>(35);
                        deleteBuilder.AddAttribute(36, "dialogClosed", new Action<List<Expenses>>(deleteDialogClosed));
                        deleteBuilder.AddComponentReferenceCapture(37, value => DeleteDialog = (ExpensesDelete)value);
                        deleteBuilder.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                // Command row with the buttons and quick view, followed by either the wide pager
                // or the narrow bar.
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "style", (isMobile ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
                builder.AddAttribute(40, "class", "row");

                builder.OpenRegion(41);
                BuildCommandButtons(builder, isMobile);
                builder.CloseRegion();

                if (isWideScreen)
                {
                    builder.OpenElement(42, "div");
                    builder.AddAttribute(43, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(44, "style", "min-width:300px;");
                    builder.OpenRegion(45);
                    BuildWidePager(builder);
                    builder.CloseRegion();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenRegion(46);
                    BuildNarrowBar(builder);
                    builder.CloseRegion();
                }
                builder.CloseElement();

                builder.OpenElement(47, "div");
                builder.AddAttribute(48, "class", menuState && isWideScreen ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                builder.AddAttribute(49, "style", "height:100%; min-height:100px");
                // The grid or list is built only when CanRender is true. With an expired trial the
                // layout shows without data controls.
                if (CanRender)
                {
                    if (isWideScreen)
                    {
                        builder.OpenRegion(50);
                        BuildGrid(builder);
                        builder.CloseRegion();
                    }
                    else
                    {
                        builder.OpenRegion(51);
                        BuildListBox(builder);
                        builder.CloseRegion();
                    }
                }
                builder.CloseElement();

                if (isWideScreen)
                {
                    builder.OpenElement(52, "div");
                    builder.AddAttribute(53, "style", "margin-top: 10px; width: 98vw;");
                    builder.AddAttribute(54, "class", "row");
                    builder.OpenElement(55, "div");
                    builder.AddAttribute(56, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(57, "style", "min-width:300px;");
                    builder.OpenRegion(58);
                    // A second pager below the grid. Both pagers use BuildWidePager in their own
                    // regions, so they show the same page and the same button states.
                    BuildWidePager(builder);
                    builder.CloseRegion();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The page's style block is appended after everything else on each render.
            builder.AddMarkupContent(59, PageStyles);
        }

        /// <summary>
        /// Builds one toast with a 5000 ms timeout, fade-in and fade-out, placed on the right. The
        /// capture delegate lets each caller store the toast in its own field.
        /// </summary>
        private void BuildToast(RenderTreeBuilder builder, string content, Action<object> capture)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "Timeout", 5000);
            builder.AddAttribute(3, "Icon", "e-meeting");
            builder.AddAttribute(4, "Content", content);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(6);
                toastBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(8);
                    animationBuilder.AddAttribute(9, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(10);
                    animationBuilder.AddAttribute(11, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(12);
                toastBuilder.AddAttribute(13, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(14, capture);
            builder.CloseComponent();
        }

        /// <summary>
        /// New needs GetExpenseNewP, and Save needs GetExpenseEditP. The quick view gets the ID
        /// QuickView on mobile and QuickView2 elsewhere, which PageStyles colors white or dark.
        /// </summary>
        private void BuildCommandButtons(RenderTreeBuilder builder, bool isMobile)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-1");
            builder.AddAttribute(2, "style", "min-width:400px");
            if (permissionsMethods.GetExpenseNewP())
            {
                builder.OpenComponent<SfButton>(3);
                builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, newEntity));
                builder.AddAttribute(5, "Disabled", newDisabled);
                builder.AddAttribute(6, "Content", "New");
                builder.AddAttribute(7, "CssClass", "e-success e-large mr-2");
                builder.AddAttribute(8, "IsPrimary", true);
                builder.AddComponentReferenceCapture(9, value => newButton = (SfButton)value);
                builder.CloseComponent();
            }
            if (permissionsMethods.GetExpenseEditP())
            {
                builder.OpenComponent<SfButton>(10);
                builder.AddAttribute(11, "ID", "SaveOperationsBBBEx");
                builder.AddAttribute(12, "Disabled", saveDisabled);
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, onSaveClick));
                builder.AddAttribute(14, "CssClass", "e-success e-large mr-2");
                builder.AddAttribute(15, "Content", "Save");
                builder.AddComponentReferenceCapture(16, value => SaveOperationsB = (SfButton)value);
                builder.CloseComponent();
            }
            // When there are no expenses at all, the quick view is left out.
            if (CCg != 0)
            {
                builder.OpenComponent<SfDropDownList<string, Filter>>(17);
                builder.AddAttribute(18, "EnableVirtualization", false);
                builder.AddAttribute(19, "ID", isMobile ? "QuickView" : "QuickView2");
                builder.AddAttribute(20, "Width", "150px");
                builder.AddAttribute(21, "Placeholder", "Quick View");
                builder.AddAttribute(22, "DataSource", quickViewData);
                builder.AddAttribute(23, "Value", QuickViewVal);
                // The binding only updates QuickViewVal. The reload comes from the ValueChange
                // event wired through DropDownListEvents below.
                builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { QuickViewVal = value; }));
                builder.AddAttribute(25, "ValueExpression", (Expression<Func<string>>)(() => QuickViewVal));
                builder.AddAttribute(26, "ChildContent", (RenderFragment)(listBuilder =>
                {
                    listBuilder.OpenComponent<DropDownListEvents<string, Filter>>(27);
                    listBuilder.AddAttribute(28, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter>>(this, quickViewChange));
                    listBuilder.CloseComponent();
                    listBuilder.OpenComponent<DropDownListFieldSettings>(29);
                    listBuilder.AddAttribute(30, "Value", "ID");
                    listBuilder.AddAttribute(31, "Text", "Text");
                    listBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(32, value => QuickViewDD = (SfDropDownList<string, Filter>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// With a null onClick the button shows but does nothing. This is how the first or last
        /// buttons go inactive.
        /// </summary>
        private void AddPagerButton(RenderTreeBuilder builder, int sequence, string cssClass, string iconCss, System.Action onClick)
        {
            // Each button gets its own region, so its inner numbers start at 0. Distinct outer
            // numbers for the wired and inactive variants make Blazor treat them as different
            // components when the page changes.
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddAttribute(1, "Disabled", butdis);
            if (onClick != null)
            {
                builder.AddAttribute(2, "IsPrimary", true);
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, onClick));
            }
            builder.AddAttribute(4, "CssClass", cssClass);
            builder.AddAttribute(5, "IconCss", iconCss);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Example: on page 1 of 3, the first and back buttons are inactive and next and last are
        /// wired, and the label reads "1 of 3". On page 3 of 3 this reverses.
        /// </summary>
        private void BuildWidePager(RenderTreeBuilder builder)
        {
            // The pager shows only when there is more than one page.
            if (noPages > 1)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "pager-display mb-2");
                if (currentPage == 1)
                {
                    AddPagerButton(builder, 2, "e-round e-flat", "fas fa-chevron-double-left custIconSize", null);
                    AddPagerButton(builder, 3, "e-round e-flat", "fas fa-chevron-left custIconSize", null);
                }
                else
                {
                    AddPagerButton(builder, 4, "e-round e-flat", "fas fa-chevron-double-left custIconSize", MoveFirst);
                    AddPagerButton(builder, 5, "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);
                }
                builder.OpenElement(6, "span");
                builder.AddAttribute(7, "class", "ml-2 mr-2");
                builder.AddAttribute(8, "style", "color:black");
                builder.AddContent(9, currentPage);
                builder.AddContent(10, " of ");
                builder.AddContent(11, noPages);
                builder.CloseElement();
                if (currentPage < noPages)
                {
                    AddPagerButton(builder, 12, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
                    AddPagerButton(builder, 13, "e-round e-flat", "fas fa-chevron-double-right custIconSize", MoveLast);
                }
                else
                {
                    AddPagerButton(builder, 14, "e-round e-outline", "fas fa-chevron-right custIconSize", null);
                    AddPagerButton(builder, 15, "e-round e-flat", "fas fa-chevron-double-right custIconSize", null);
                }
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Narrow layout: a search box and search button when any expenses exist, then a back and
        /// next pager labelled like "2 / 5".
        /// </summary>
        private void BuildNarrowBar(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col text-left");
            builder.AddAttribute(2, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col");
            builder.AddAttribute(7, "style", "justify-content:right; text-align:right");
            if (CCg != 0)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "row");
                builder.AddAttribute(10, "style", "color:white");
                builder.OpenElement(11, "div");
                builder.OpenRegion(12);
                BuildSearchBox(builder, "116px", "", "SearchOperationsDDDCsm");
                builder.CloseRegion();
                builder.CloseElement();
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "title", "Search using entered text");
                builder.OpenRegion(15);
                BuildSearchButton(builder);
                builder.CloseRegion();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            if (noPages > 1)
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "pager-display mb-2");
                if (currentPage == 1)
                {
                    AddPagerButton(builder, 18, "e-round e-flat", "fas fa-chevron-left custIconSize", null);
                }
                else
                {
                    AddPagerButton(builder, 19, "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);
                }
                builder.OpenElement(20, "span");
                builder.AddAttribute(21, "class", "ml-2 mr-2");
                builder.AddAttribute(22, "style", "color:white");
                builder.AddContent(23, currentPage);
                builder.AddContent(24, " / ");
                builder.AddContent(25, noPages);
                builder.CloseElement();
                if (currentPage < noPages)
                {
                    AddPagerButton(builder, 26, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
                }
                else
                {
                    AddPagerButton(builder, 27, "e-round e-outline", "fas fa-chevron-right custIconSize", null);
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// A null width leaves the Width attribute off. The box shows searchName, while
        /// searchChanged copies committed text into searchText for the next search.
        /// </summary>
        private void BuildSearchBox(RenderTreeBuilder builder, string width, string placeholder, string cssClass)
        {
            builder.OpenComponent<SfTextBox>(0);
            if (width != null)
            {
                builder.AddAttribute(1, "Width", width);
            }
            builder.AddAttribute(2, "Placeholder", placeholder);
            builder.AddAttribute(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
            builder.AddAttribute(4, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
            builder.AddAttribute(5, "CssClass", cssClass);
            builder.AddAttribute(6, "ShowClearButton", true);
            builder.AddAttribute(7, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
            builder.AddAttribute(8, "Value", searchName);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { searchName = value; }));
            builder.AddAttribute(10, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            builder.AddComponentReferenceCapture(11, value => searchBox = (SfTextBox)value);
            builder.CloseComponent();
        }

        private void BuildSearchButton(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfButton>(0);
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, searchEntity));
            builder.AddAttribute(2, "CssClass", "mb-1 mt-1 e-flat");
            builder.AddAttribute(3, "IsPrimary", true);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(iconBuilder =>
            {
                iconBuilder.AddMarkupContent(5, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// GridData is replaced on every search, which makes the grid bind again and raise
        /// DataBound.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<Expenses>>(0);
            builder.AddAttribute(1, "ID", "AppDGExpenses");
            builder.AddAttribute(2, "AllowExcelExport", true);
            // AllPages prints every row the grid holds. Here that is the current server page,
            // because grid paging is off.
            builder.AddAttribute(3, "PrintMode", Syncfusion.Blazor.Grids.PrintMode.AllPages);
            builder.AddAttribute(4, "AllowPdfExport", false);
            builder.AddAttribute(5, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
            builder.AddAttribute(6, "AllowResizing", true);
            builder.AddAttribute(7, "AllowReordering", false);
            builder.AddAttribute(8, "DataSource", GridData);
            builder.AddAttribute(9, "Height", "100%");
            builder.AddAttribute(10, "AllowSelection", true);
            // The grid doesn't page itself. Paging is done on the server through currentPage and
            // maxResults.
            builder.AddAttribute(11, "AllowPaging", false);
            builder.AddAttribute(12, "AllowSorting", false);
            builder.AddAttribute(13, "AllowFiltering", false);
            builder.AddAttribute(14, "AllowGrouping", false);
            builder.AddAttribute(15, "ShowColumnChooser", true);
            builder.AddAttribute(16, "AllowTextWrap", true);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenRegion(18);
                BuildGridSettings(gridBuilder);
                gridBuilder.CloseRegion();

                gridBuilder.OpenRegion(19);
                BuildToolbar(gridBuilder);
                gridBuilder.CloseRegion();

                gridBuilder.OpenRegion(20);
                BuildColumns(gridBuilder);
                gridBuilder.CloseRegion();
            }));
            builder.AddComponentReferenceCapture(21, value => mainDataGrid = (SfGrid<Expenses>)value);
            builder.CloseComponent();
        }

        private void BuildGridSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridTemplates>(0);
            builder.AddAttribute(1, "EmptyRecordTemplate", (RenderFragment<EmptyRecordTemplateContext>)(context => emptyBuilder =>
            {
                emptyBuilder.AddMarkupContent(2, "<span>Start by creating a new record</span>");
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridEditSettings>(3);
            builder.AddAttribute(4, "ShowConfirmDialog", false);
            builder.AddAttribute(5, "ShowDeleteConfirmDialog", false);
            builder.AddAttribute(6, "AllowAdding", true);
            builder.AddAttribute(7, "AllowEditing", true);
            builder.AddAttribute(8, "AllowDeleting", false);
            // Batch mode holds every cell edit in the grid until Save runs onSaveClick. Nothing is
            // sent to the server per cell.
            builder.AddAttribute(9, "Mode", Syncfusion.Blazor.Grids.EditMode.Batch);
            builder.CloseComponent();

            // Maps grid events to handlers: selection drives the batch menu, DataBound and Created
            // manage the spinners and buttons, and RowSelecting guards the View Image click.
            builder.OpenComponent<GridEvents<Expenses>>(10);
            builder.AddAttribute(11, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<Expenses>>(this, onComplete));
            builder.AddAttribute(12, "CellSaved", EventCallback.Factory.Create<CellSaveArgs<Expenses>>(this, CellSaved));
            builder.AddAttribute(13, "RowSelecting", EventCallback.Factory.Create<RowSelectingEventArgs<Expenses>>(this, TriggerOpenB));
            builder.AddAttribute(14, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
            builder.AddAttribute(15, "Created", EventCallback.Factory.Create<object>(this, Created));
            builder.AddAttribute(16, "OnLoad", EventCallback.Factory.Create<object>(this, setColumnOrder));
            builder.AddAttribute(17, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<Expenses>>(this, RowSel));
            builder.AddAttribute(18, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<Expenses>>(this, RowDeSel));
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(19);
            builder.AddAttribute(20, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(21);
            // With checkbox-only selection, clicking a row resets the selection and doesn't toggle
            // the row. PersistSelection keeps selections across data refreshes by primary key.
            builder.AddAttribute(22, "CheckboxOnly", true);
            builder.AddAttribute(23, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
            builder.AddAttribute(24, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
            builder.AddAttribute(25, "PersistSelection", true);
            builder.CloseComponent();

            // Empty page settings, since paging is off on the grid.
            builder.OpenComponent<GridPageSettings>(26);
            builder.CloseComponent();
        }

        /// <summary>
        /// The filter button always shows, export and print need GetExportExpenses, the Batch item
        /// follows IsBatchVisible, and the search item shows only when CCg is non-zero.
        /// </summary>
        private void BuildToolbar(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Syncfusion.Blazor.Navigations.SfToolbar>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(toolbarBuilder =>
            {
                toolbarBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItems>(2);
                toolbarBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(itemsBuilder =>
                {
                    itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(4);
                    itemsBuilder.AddAttribute(5, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                    itemsBuilder.AddAttribute(6, "TooltipText", "Filter the current grid");
                    itemsBuilder.AddAttribute(7, "Template", (RenderFragment)(filterBuilder =>
                    {
                        filterBuilder.OpenElement(8, "div");
                        filterBuilder.AddAttribute(9, "id", "menuFExpenses");
                        filterBuilder.OpenComponent<SfDropDownButton>(10);
                        filterBuilder.AddAttribute(11, "TooltipText", "Filter the current grid");
                        filterBuilder.AddAttribute(12, "CssClass", "e-caret-hide");
                        // The icon class switches with arefiltersOn, and PageStyles turns
                        // e-Filter_B_on gold.
                        filterBuilder.AddAttribute(13, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
                        filterBuilder.AddAttribute(14, "IconPosition", SplitButtonIconPosition.Left);
                        filterBuilder.AddAttribute(15, "PopupContent", (RenderFragment)(popupBuilder =>
                        {
                            popupBuilder.OpenRegion(16);
                            BuildFilterPopup(popupBuilder);
                            popupBuilder.CloseRegion();
                        }));
                        filterBuilder.AddAttribute(17, "ChildContent", (RenderFragment)(eventsBuilder =>
                        {
                            eventsBuilder.OpenComponent<DropDownButtonEvents>(18);
                            eventsBuilder.AddAttribute(19, "OnOpen", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                            eventsBuilder.AddAttribute(20, "OnClose", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                            eventsBuilder.CloseComponent();
                        }));
                        filterBuilder.AddComponentReferenceCapture(21, value => DDfilter = (SfDropDownButton)value);
                        filterBuilder.CloseComponent();
                        filterBuilder.CloseElement();
                    }));
                    itemsBuilder.CloseComponent();

                    // Export and print appear only with the export permission. Their visibility
                    // also follows the batch state.
                    if (permissionsMethods.GetExportExpenses())
                    {
                        itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(22);
                        itemsBuilder.AddAttribute(23, "Visible", IsExcelVisible);
                        itemsBuilder.AddAttribute(24, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                        itemsBuilder.AddAttribute(25, "Id", "ExcelExport");
                        itemsBuilder.AddAttribute(26, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, excelEx));
                        itemsBuilder.AddAttribute(27, "PrefixIcon", "e-Excel_Export fas fa-file-export e-fontover");
                        itemsBuilder.AddAttribute(28, "Text", "");
                        itemsBuilder.AddComponentReferenceCapture(29, value => ExcelExport = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
                        itemsBuilder.CloseComponent();

                        itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(30);
                        itemsBuilder.AddAttribute(31, "Visible", IsPrintVisible);
                        itemsBuilder.AddAttribute(32, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                        itemsBuilder.AddAttribute(33, "Id", "PrintButton");
                        itemsBuilder.AddAttribute(34, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, printEx));
                        itemsBuilder.AddAttribute(35, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                        itemsBuilder.AddAttribute(36, "Text", "");
                        itemsBuilder.AddComponentReferenceCapture(37, value => PrintExport = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
                        itemsBuilder.CloseComponent();
                    }

                    itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(38);
                    itemsBuilder.AddAttribute(39, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                    itemsBuilder.AddAttribute(40, "Visible", IsBatchVisible);
                    itemsBuilder.AddAttribute(41, "Template", (RenderFragment)(batchBuilder =>
                    {
                        batchBuilder.OpenComponent<SfDropDownButton>(42);
                        batchBuilder.AddAttribute(43, "ID", "BatchOperationsDDD");
                        batchBuilder.AddAttribute(44, "Content", "Batch");
                        batchBuilder.AddAttribute(45, "CssClass", "BatchOperationsDDDC");
                        batchBuilder.AddAttribute(46, "Items", batchItems);
                        batchBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(eventsBuilder =>
                        {
                            eventsBuilder.OpenComponent<DropDownButtonEvents>(48);
                            eventsBuilder.AddAttribute(49, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, batchClick));
                            eventsBuilder.AddAttribute(50, "Created", EventCallback.Factory.Create<object>(this, batchCreated));
                            eventsBuilder.CloseComponent();
                        }));
                        batchBuilder.AddComponentReferenceCapture(51, value => BatchOperationsDD = (SfDropDownButton)value);
                        batchBuilder.CloseComponent();
                    }));
                    itemsBuilder.AddComponentReferenceCapture(52, value => BatchOperations = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
                    itemsBuilder.CloseComponent();

                    if (CCg != 0)
                    {
                        itemsBuilder.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(53);
                        itemsBuilder.AddAttribute(54, "Width", "120");
                        itemsBuilder.AddAttribute(55, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                        itemsBuilder.AddAttribute(56, "TooltipText", "Search using entered text");
                        itemsBuilder.AddAttribute(57, "Template", (RenderFragment)(searchBuilder =>
                        {
                            searchBuilder.OpenRegion(58);
                            BuildSearchBox(searchBuilder, null, "Search", "SearchOperationsDDDC");
                            searchBuilder.CloseRegion();
                            searchBuilder.OpenRegion(59);
                            BuildSearchButton(searchBuilder);
                            searchBuilder.CloseRegion();
                        }));
                        itemsBuilder.CloseComponent();
                    }
                }));
                toolbarBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The content builds only after the popup has opened once, so its dropdowns and buttons
        /// don't exist before that.
        /// </summary>
        private void BuildFilterPopup(RenderTreeBuilder builder)
        {
            if (canRenderDropdowns)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "id", "dropDownFilterExpenses");

                builder.OpenComponent<SfDropDownList<string, Filter>>(2);
                builder.AddAttribute(3, "EnableVirtualization", false);
                // Page-size choice. onRowFilterChange stores it, and it takes effect on the next
                // load.
                builder.AddAttribute(4, "Placeholder", "Page Size");
                builder.AddAttribute(5, "DataSource", rowFilterData);
                builder.AddAttribute(6, "Value", rowVal);
                builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { rowVal = value; }));
                builder.AddAttribute(8, "ValueExpression", (Expression<Func<string>>)(() => rowVal));
                builder.AddAttribute(9, "ChildContent", (RenderFragment)(listBuilder =>
                {
                    listBuilder.OpenComponent<DropDownListEvents<string, Filter>>(10);
                    listBuilder.AddAttribute(11, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter>>(this, onRowFilterChange));
                    listBuilder.AddAttribute(12, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter>>(this, rowsSelect));
                    listBuilder.CloseComponent();
                    listBuilder.OpenComponent<DropDownListFieldSettings>(13);
                    listBuilder.AddAttribute(14, "Value", "ID");
                    listBuilder.AddAttribute(15, "Text", "Text");
                    listBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(16, value => rowFilterDD = (SfDropDownList<string, Filter>)value);
                builder.CloseComponent();

                // The hierarchy filter shows only for enterprise companies with hierarchy enabled.
                if (_isEnterprise && _isHierarchy)
                {
                    builder.OpenComponent<SfDropDownList<int?, mibetix.shared.ModelsCore.HierarchyDefinitions>>(17);
                    builder.AddAttribute(18, "EnableVirtualization", false);
                    builder.AddAttribute(19, "ShowClearButton", true);
                    builder.AddAttribute(20, "Placeholder", "Hierarchy");
                    builder.AddAttribute(21, "DataSource", _hierarchyDefs);
                    builder.AddAttribute(22, "Value", HierarchyVal);
                    builder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? value) => { HierarchyVal = value; }));
                    builder.AddAttribute(24, "ValueExpression", (Expression<Func<int?>>)(() => HierarchyVal));
                    builder.AddAttribute(25, "ChildContent", (RenderFragment)(listBuilder =>
                    {
                        listBuilder.OpenComponent<DropDownListTemplates<mibetix.shared.ModelsCore.HierarchyDefinitions>>(26);
                        listBuilder.AddAttribute(27, "NoRecordsTemplate", (RenderFragment)(noRecordsBuilder =>
                        {
                            noRecordsBuilder.AddMarkupContent(28, "<span class='norecord'>No Records Returned</span>");
                        }));
                        listBuilder.CloseComponent();
                        listBuilder.OpenComponent<DropDownListEvents<int?, mibetix.shared.ModelsCore.HierarchyDefinitions>>(29);
                        listBuilder.AddAttribute(30, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, onRowFilterHierarchyChange));
                        listBuilder.AddAttribute(31, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, rowsSelectH));
                        listBuilder.CloseComponent();
                        listBuilder.OpenComponent<DropDownListFieldSettings>(32);
                        listBuilder.AddAttribute(33, "Value", "HierarchyDefinitionID");
                        listBuilder.AddAttribute(34, "Text", "Name");
                        listBuilder.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(35, value => hierarchyFilterDD = (SfDropDownList<int?, mibetix.shared.ModelsCore.HierarchyDefinitions>)value);
                    builder.CloseComponent();
                }

                builder.OpenComponent<SfDateRangePicker<DateTime?>>(36);
                builder.AddAttribute(37, "Placeholder", "Updated Date");
                builder.AddAttribute(38, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
                builder.AddAttribute(39, "ShowClearButton", true);
                // StrictMode keeps the range to valid dates the picker accepts.
                builder.AddAttribute(40, "StrictMode", true);
                builder.AddAttribute(41, "StartDate", StartValue);
                builder.AddAttribute(42, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => { StartValue = value; }));
                builder.AddAttribute(43, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
                builder.AddAttribute(44, "EndDate", EndValue);
                builder.AddAttribute(45, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => { EndValue = value; }));
                builder.AddAttribute(46, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
                builder.AddAttribute(47, "ChildContent", (RenderFragment)(pickerBuilder =>
                {
                    pickerBuilder.OpenComponent<DateRangePickerEvents<DateTime?>>(48);
                    // ValueChange stores the range, while RangeSelected only keeps the popup open.
                    pickerBuilder.AddAttribute(49, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, onChange));
                    pickerBuilder.AddAttribute(50, "RangeSelected", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, DatePickerSel));
                    pickerBuilder.CloseComponent();
                }));
                builder.CloseComponent();

                builder.OpenElement(51, "div");
                builder.AddAttribute(52, "class", "row mt-2 ml-1");

                // Apply reloads with the chosen filters, Clear resets the stored values, and Close
                // only closes.
                builder.OpenComponent<SfButton>(53);
                builder.AddAttribute(54, "Content", "Apply");
                builder.AddAttribute(55, "CssClass", "e-success");
                builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, applyFilters));
                builder.CloseComponent();

                builder.OpenComponent<SfButton>(57);
                builder.AddAttribute(58, "Content", "Clear");
                builder.AddAttribute(59, "CssClass", "e-warning e-outline ml-2");
                builder.AddAttribute(60, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, clearFilters));
                builder.CloseComponent();

                builder.OpenComponent<SfButton>(61);
                builder.AddAttribute(62, "Content", "Close");
                builder.AddAttribute(63, "CssClass", "e-flat ml-2");
                builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, closeFilters));
                builder.CloseComponent();

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private Type GridItemType()
        {
            // The column helpers ask the grid for its item type. This relies on mainDataGrid
            // already being captured.
            return Syncfusion.Blazor.Data.EnumerableExtensions.GetItemType(mainDataGrid.DataSource, true);
        }

        /// <summary>
        /// Each column gets its own region, so its inner numbers start at 0. Optional attributes
        /// are left off when their argument is null or false.
        /// </summary>
        private void AddRenamedColumn(RenderTreeBuilder builder, int sequence, string field, string header, Syncfusion.Blazor.Grids.ColumnType type, bool autoFit, string format, bool allowEditing, Syncfusion.Blazor.Grids.EditType? editType, string uid, bool visible, string width)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "Type", type);
            if (autoFit)
            {
                builder.AddAttribute(3, "AutoFit", true);
            }
            if (format != null)
            {
                builder.AddAttribute(4, "Format", format);
            }
            builder.AddAttribute(5, "AllowEditing", allowEditing);
            if (editType != null)
            {
                builder.AddAttribute(6, "EditType", editType.Value);
            }
            builder.AddAttribute(7, "Uid", uid);
            // Visibility and header text come from the server rename data when present, and from
            // the defaults passed in otherwise.
            builder.AddAttribute(8, "Visible", GetRenamedFieldVis(visible, GridItemType(), renameFields, field));
            builder.AddAttribute(9, "HeaderText", GetRenamedField(header, GridItemType(), regionalVocab, renameFields, field));
            builder.AddAttribute(10, "Width", width);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumns>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(columnsBuilder =>
            {
                // Hidden, read-only ExpenseID column. The Reference, Paid and PaidBy headers are
                // fixed, and the six columns between them go through AddRenamedColumn.
                columnsBuilder.OpenComponent<GridColumn>(2);
                columnsBuilder.AddAttribute(3, "Field", "ExpenseID");
                // The primary key is how batch edit tells rows apart. Without it, changed records
                // can't be matched to their rows.
                columnsBuilder.AddAttribute(4, "IsPrimaryKey", true);
                columnsBuilder.AddAttribute(5, "AllowEditing", false);
                columnsBuilder.AddAttribute(6, "HeaderText", "ID");
                columnsBuilder.AddAttribute(7, "Visible", false);
                columnsBuilder.AddAttribute(8, "Width", "95");
                columnsBuilder.CloseComponent();

                // Checkbox column that carries the multiple selection set up with CheckboxOnly.
                columnsBuilder.OpenComponent<GridColumn>(9);
                columnsBuilder.AddAttribute(10, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                columnsBuilder.AddAttribute(11, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                columnsBuilder.AddAttribute(12, "AutoFit", false);
                columnsBuilder.AddAttribute(13, "AllowResizing", false);
                columnsBuilder.AddAttribute(14, "MinWidth", "50");
                columnsBuilder.AddAttribute(15, "Width", "50");
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(16);
                columnsBuilder.AddAttribute(17, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.AddAttribute(18, "HeaderText", "View Image");
                columnsBuilder.AddAttribute(19, "AutoFit", true);
                columnsBuilder.AddAttribute(20, "Width", "100");
                columnsBuilder.AddAttribute(21, "MinWidth", "100");
                // The template context is cast with as, so a context that isn't Expenses reaches
                // EditClicked as null.
                columnsBuilder.AddAttribute(22, "Template", (RenderFragment<object>)(context => cellBuilder =>
                {
                    cellBuilder.OpenComponent<SfButton>(23);
                    cellBuilder.AddAttribute(24, "CssClass", "e-link");
                    cellBuilder.AddAttribute(25, "onmousedown", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Down));
                    // Mouseup opens the item. The matching mousedown sets Clicked so the row
                    // selection is skipped.
                    cellBuilder.AddAttribute(26, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => EditClicked(context as Expenses)));
                    cellBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        textBuilder.AddContent(28, "View Image");
                    }));
                    cellBuilder.CloseComponent();
                }));
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(29);
                columnsBuilder.AddAttribute(30, "Field", "Reference");
                columnsBuilder.AddAttribute(31, "HeaderText", "Reference");
                columnsBuilder.AddAttribute(32, "AutoFit", true);
                columnsBuilder.AddAttribute(33, "AllowEditing", false);
                columnsBuilder.AddAttribute(34, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.AddAttribute(35, "Uid", "ReferenceColumn");
                columnsBuilder.AddAttribute(36, "Visible", ReferenceColumn);
                columnsBuilder.AddAttribute(37, "Width", "300");
                columnsBuilder.CloseComponent();

                AddRenamedColumn(columnsBuilder, 38, "Description", "Description", Syncfusion.Blazor.Grids.ColumnType.String, false, null, true, Syncfusion.Blazor.Grids.EditType.DefaultEdit, "DescriptionColumn", DescriptionColumn, "400");
                AddRenamedColumn(columnsBuilder, 39, "DateAdded", "Date Created", Syncfusion.Blazor.Grids.ColumnType.DateTime, true, "d", false, null, "CreatedDateColumn", CreatedDateColumn, "150");
                AddRenamedColumn(columnsBuilder, 40, "DatePaid", "Date Paid", Syncfusion.Blazor.Grids.ColumnType.DateTime, true, "d", true, Syncfusion.Blazor.Grids.EditType.DateTimePickerEdit, "DatePaidColumn", DatePaidColumn, "150");
                // N2 shows two decimals, so a cost of 12.5 displays as 12.50. The date columns use
                // "d", the current culture's short date pattern.
                AddRenamedColumn(columnsBuilder, 41, "Cost", "Cost", Syncfusion.Blazor.Grids.ColumnType.Number, true, "N2", true, Syncfusion.Blazor.Grids.EditType.NumericEdit, "CostColumn", CostColumn, "95");
                AddRenamedColumn(columnsBuilder, 42, "Sell", "Sell", Syncfusion.Blazor.Grids.ColumnType.Number, true, "N2", true, Syncfusion.Blazor.Grids.EditType.NumericEdit, "SellColumn", SellColumn, "95");
                AddRenamedColumn(columnsBuilder, 43, "Quantity", "Quantity", Syncfusion.Blazor.Grids.ColumnType.Number, true, "N2", true, Syncfusion.Blazor.Grids.EditType.NumericEdit, "QuantityColumn", QuantityColumn, "95");

                columnsBuilder.OpenComponent<GridColumn>(44);
                columnsBuilder.AddAttribute(45, "Field", "Paid");
                columnsBuilder.AddAttribute(46, "HeaderText", "Paid");
                columnsBuilder.AddAttribute(47, "AutoFit", true);
                columnsBuilder.AddAttribute(48, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
                columnsBuilder.AddAttribute(49, "EditType", Syncfusion.Blazor.Grids.EditType.BooleanEdit);
                columnsBuilder.AddAttribute(50, "DisplayAsCheckBox", true);
                columnsBuilder.AddAttribute(51, "AllowEditing", true);
                columnsBuilder.AddAttribute(52, "Uid", "PaidColumn");
                columnsBuilder.AddAttribute(53, "Visible", PaidColumn);
                columnsBuilder.AddAttribute(54, "Width", "95");
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(55);
                columnsBuilder.AddAttribute(56, "Field", "PaidBy");
                columnsBuilder.AddAttribute(57, "HeaderText", "PaidBy");
                columnsBuilder.AddAttribute(58, "AutoFit", true);
                columnsBuilder.AddAttribute(59, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.AddAttribute(60, "AllowEditing", false);
                columnsBuilder.AddAttribute(61, "Uid", "PaidByColumn");
                columnsBuilder.AddAttribute(62, "Visible", PaidByColumn);
                columnsBuilder.AddAttribute(63, "Width", "300");
                columnsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Narrow-layout list in which each item shows Reference and Description. Mousedown sets
        /// Clicked, and mouseup calls EditClicked.
        /// </summary>
        private void BuildListBox(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfListBox<string[], Expenses>>(0);
            builder.AddAttribute(1, "AllowDragAndDrop", false);
            builder.AddAttribute(2, "DataSource", GridData);
            builder.AddAttribute(3, "AllowFiltering", false);
            builder.AddAttribute(4, "CssClass", "e-list-template");
            builder.AddAttribute(5, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.None);
            builder.AddAttribute(6, "Height", "100%");
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(listBuilder =>
            {
                listBuilder.OpenComponent<ListBoxEvents<string[], Expenses>>(8);
                listBuilder.AddAttribute(9, "Created", EventCallback.Factory.Create<object>(this, listBoxCreated));
                listBuilder.AddAttribute(10, "OnItemRender", EventCallback.Factory.Create<BeforeItemRenderEventArgs<Expenses>>(this, listBoxRender));
                listBuilder.CloseComponent();

                listBuilder.OpenComponent<ListBoxFieldSettings>(11);
                // ExpenseID serves as both the text and the value of each item.
                listBuilder.AddAttribute(12, "Text", "ExpenseID");
                listBuilder.AddAttribute(13, "Value", "ExpenseID");
                listBuilder.CloseComponent();

                listBuilder.OpenComponent<ListBoxTemplates<Expenses>>(14);
                listBuilder.AddAttribute(15, "NoRecordsTemplate", (RenderFragment)(noRecordsBuilder =>
                {
                    noRecordsBuilder.AddContent(16, "No records - click new above");
                }));
                listBuilder.AddAttribute(17, "ItemTemplate", (RenderFragment<Expenses>)(expense => itemBuilder =>
                {
                    itemBuilder.OpenElement(18, "div");
                    itemBuilder.AddAttribute(19, "class", "e-list-wrapper e-list-multi-line");
                    itemBuilder.AddAttribute(20, "onmousedown", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, DownL));
                    itemBuilder.AddAttribute(21, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => EditClicked(expense)));
                    itemBuilder.OpenElement(22, "div");
                    itemBuilder.AddAttribute(23, "class", "row");
                    itemBuilder.OpenElement(24, "div");
                    itemBuilder.AddAttribute(25, "class", "col");
                    itemBuilder.OpenElement(26, "span");
                    itemBuilder.AddAttribute(27, "class", "e-list-item-header");
                    // Null Reference and Description show placeholder text, not an empty line.
                    if (expense.Reference != null)
                    {
                        itemBuilder.OpenElement(28, "h5");
                        itemBuilder.AddAttribute(29, "style", "color: #37b8eb");
                        itemBuilder.AddContent(30, expense.Reference.ToString());
                        itemBuilder.CloseElement();
                    }
                    else
                    {
                        itemBuilder.AddMarkupContent(31, "<h5 style=\"color: #37b8eb\">No Reference</h5>");
                    }
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                    itemBuilder.OpenElement(32, "div");
                    itemBuilder.AddAttribute(33, "class", "col");
                    itemBuilder.AddAttribute(34, "style", "justify-content: right;text-align: right;overflow: hidden;text-overflow: ellipsis; white-space: nowrap;");
                    if (expense.Description != null)
                    {
                        itemBuilder.OpenElement(35, "span");
                        itemBuilder.AddContent(36, expense.Description.ToString());
                        itemBuilder.CloseElement();
                    }
                    else
                    {
                        itemBuilder.AddMarkupContent(37, "<span>No Description</span>");
                    }
                    itemBuilder.AddMarkupContent(38, "<br>");
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                    itemBuilder.CloseElement();
                }));
                listBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(39, value => gridList = (SfListBox<string[], Expenses>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The 767px media queries match the layout breakpoint used in code. #QuickView and
        /// #QuickView2 match the IDs set in BuildCommandButtons, and e-Filter_B_on colors the
        /// active filter icon.
        /// </summary>
        private const string PageStyles = @"<style>
        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label {
            color: white !important;
        }

        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material {
            color: white !important;
        }

            .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label {
                color: white !important;
            }

         @media only screen and (max-width: 767px) {

            #QuickView {
                color: white !important;
            }
        }

       @media only screen and (min-width: 768px) {

            .screenwidth {
                height: calc(100% - 220px);
                width: 100%;
                width: 98vw;
            }
        }

        #menuFExpenses > .e-dropdown-btn.e-btn {
            background: transparent;
        }


        #QuickView2 {
                color: #212529 !important;
            }

               #QuickView {
                color: white !important;
            }


        @media only screen and (max-width: 767px) {

            .screenwidth {
                height: calc(100% - 190px);
                width: 100%;
            }
        }

        .e-grid td.e-updatedtd {
            background-color: #2f6616 !important;
        }

        body {
            overflow-y: hidden;
        }

        .col-md {
            padding-left: 2px;
            padding-left: 17px;
        }


        .e-large {
            font-size: 18px;
            line-height: 1.8em;
            padding: 2px 12px 1px;
        }

        .e-small {
            font-size: 12px;
            line-height: 1.2em;
            padding: 2px 8px 1px;
        }

        .e-grid .e-rowcell {
            border-style: none !important;
        }

        .BatchOperationsDDDC {
        }

        .SearchOperationsDDDC {
        }


        .e-Circle_Help::before {
            content: '\e73d';
        }

        .e-Excel_Export:before {
            font-size: 20px;
        }


        .e-printer-01:before {
            font-size: 20px;
        }


        .e-Column_chooser fas fa-columns:before {
            font-size: 20px;
        }

        .e-Filter_B::before {
            font-size: 20px;
        }

        .e-Filter_B_on::before {
            font-size: 20px;
            color: gold;
        }

        .e-Clearfilter_M::before {
            color: aqua !important;
        }

         .e-fontover{
            font-family: 'Font Awesome 6 Pro' !important;
        }

        .e-dropdown-btn.e-custom {
            width: 30px;
        }

            .e-dropdown-btn.e-custom .e-Filter_B::before {
                font-size: 20px;
            }

        .e-listview .e-text-content.e-checkbox .e-list-text {
            width: 100%;
        }


         .SearchOperationsDDDCsm {
                color: white !important;
            background: transparent !important;
    margin-top: 4px;
       border-color: white !important;
        }

        @media only screen and (max-width: 767px) {
            .custIconSize{
                line-height: 0em !important;
            }
            }

          .e-listbox-wrapper .e-list-group-item, .e-listbox-container .e-list-group-item {
            background-color:#FAFFAFA;
        }

        .e-down::before {
            content: '\e969';
        }

        .e-checkbox-wrapper {
            margin: 5px 0 5px 0;
            display: block;
        }

        #dropDownFilterExpenses {
            margin: 10px;
            min-width: 300px;
        }
    </style>";

        /// <summary>
        /// Clears the cached lists and frees the .NET reference handed to script. Dispose repeats
        /// the same clean-up for synchronous disposal.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Only the async path disposes JSscreen.
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            if (GridData != null)
            {
                GridData.Clear();
            }

            _hierarchyDefs.Clear();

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

            _regions.Clear();

            _stages.Clear();

            _leadsources.Clear();

            _leadstatuses.Clear();

            _potentialstatuses.Clear();

            _customertypes.Clear();

            UsersL.Clear();

            if (renameFields != null)
            {
                renameFields.Clear();
            }

            // After disposal the page-size choices list is empty as well.
            rowFilterData.Clear();

            if (regionalVocab != null)
            {
                regionalVocab.Clear();
            }

            batchItems.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        /// <summary>
        /// Same clean-up as DisposeAsync, except that JSscreen is not disposed.
        /// </summary>
        public void  Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }

            _hierarchyDefs.Clear();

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

            _regions.Clear();

            _stages.Clear();

            _leadsources.Clear();

            _leadstatuses.Clear();

            _potentialstatuses.Clear();

            _customertypes.Clear();

            UsersL.Clear();

            if (renameFields != null)
            {
                renameFields.Clear();
            }

            rowFilterData.Clear();

            if (regionalVocab != null)
            {
                regionalVocab.Clear();
            }

            batchItems.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        

        /// <summary>
        /// Value and text pair for the quick-view and page-size dropdowns. The field settings map
        /// Value to ID and Text to Text.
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
    }
}
