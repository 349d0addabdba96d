/*
 * Event handlers for a project list page built on a grid with a filter drop-down, a quick view
 * selector, a custom pager and a batch menu. Filter choices, search text, page size and the chosen
 * quick view are saved to browser local storage under keys ending in "Project", and each search
 * reads the view back from "QuickViewProject". Every search goes through quickViewUpdateAsync,
 * which calls SearchCurrent to post the filters and current page and rebuild GridData and the page
 * list, then refreshes the view counts. Shared flags link the handlers: shouldClose keeps the
 * filter drop-down open, Clicked stops row selection after a button press, and butdis stays set
 * from a pager click until the grid's data-bound event.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using static mibetix.shared.ModelsCore.Customers;

namespace mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages;

public partial class ProjectsList : ComponentBase, IDisposable, IAsyncDisposable
{
    // on item selected from dropdown menu
    private async void onRowUsersChange(int args)
    {
        // Zero means no user filter, so the stored key is cleared; any other id is looked up first
        // and the returned profile's id is stored, which setUsers reads back later.
        if (args != 0)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            ProfileData? data = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", args, options)).Content.ReadFromJsonAsync<ProfileData>(options);
            int? x = data.ProfileDataID;
            await localStorage.SetItemAsync<int?>("rowUserFiltersProject", x);
        }
        else
        {
            await localStorage.SetItemAsync<int?>("rowUserFiltersProject", null);
        }
    }
    // on item selected from dropdown menu
    private async void onRowFilterProjectStatusChange(ChangeEventArgs<string, Statuses> args)
    {
        await localStorage.SetItemAsync<string>("rowProjectStatusFiltersProject", args.Value);
    }
    /// <summary>
    /// Main search entry point - applies user filters to the grid
    /// on enter or button clicked, or when the row quantity dropdown changes,
    /// or whenever a quick view change occurs
    /// </summary>
    public async void searchEntity()
    {
        // The grid's own spinner is used once the grid exists; before that the page-level
        // SpinnerObj covers the load.
        if (mainDataGrid != null)
        {
            await mainDataGrid.ShowSpinnerAsync();
        }
        else
        {
            await SpinnerObj.ShowAsync();
        }
        if (searchText == null)
        {
            searchText = "";
        }
        // A new search always starts again from the first page.
        currentPage = 1;

        await localStorage.SetItemAsync<string>("searchTextProject", searchText);

        // Convert.ToInt32 turns a null string into 0, so with no saved view the active-projects
        // search (mode 0) runs, as in the else branch.
        string? QuickView = await localStorage.GetItemAsync<string>("QuickViewProject");
        if (QuickView != null)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickView));
        }
        else
        {
            rowVal = "10";
            await quickViewUpdateAsync(Convert.ToInt32(QuickView));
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
    /// <summary>
    /// on every non enter keypress
    /// </summary>
    /// <param name="args"></param>
    public void Input(InputEventArgs args)
    {
        string value = args.Value;
    }
    /// <summary>
    /// on search box change
    /// </summary>
    /// <param name="args"></param>
    private void searchChanged(ChangedEventArgs args)
    {
        string value = args.Value;
        searchText = args.Value;
    }
    /// <summary>
    /// bottom batch click handler
    /// </summary>
    /// <param name="args"></param>
    public async void batchClick(MenuEventArgs args)
    {
        // The selection is refreshed from the grid before any menu choice so Delete and UnDelete
        // act on the rows that are checked now.
        if (mainDataGrid != null)
        {
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
        }

        if (args.Item.Text == "Delete")
        {
            if (permissionsMethods.Permission.DeleteProjects)
            {
                // With nothing selected, Delete does nothing and shows no message.
                if (selectedConts.Count > 0)
                {
                    // Setting CanRenderDelete and asking for a render comes before opening the
                    // dialog; on desktop a one-second pause follows, while on Android and iOS the
                    // dialog opens at once.
                    CanRenderDelete = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }

                    //Cannot delete an already deleted entity
                    if (QuickViewVal == "100")
                    {
                        AlertDialogs.openDialog("Already Deleted", "Cannot delete already deleted items.");

                    }
                    else
                    {
                        DeleteDialog.openDialog();
                    }

                }
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a project.");
            }

        }
        if (args.Item.Text == "UnDelete")
        {
            // The selected rows are sent to the server, then the page is reset to 1, the batch
            // menu is hidden and the current quick view is searched again so the restored rows
            // leave the list.
            if (selectedConts.Count > 0)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                bool test = await (await _httpClient.PutAsJsonAsync("/UnDeleteProjects", selectedConts, options)).Content.ReadFromJsonAsync<bool>(options);
                currentPage = 1;
                await hideBatch();
                await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                StateHasChanged();
            }
        }
    }
    /// <summary>
    /// back from Delete dialog
    /// </summary>
    /// <param name="args"></param>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// from the create group dialog
    /// </summary>
    /// <param name="args"></param>
    public async void groupDialogClosed(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Only the modes 0, 1, 2 and 100 run a search; any other value skips the search but still
    /// reloads the quick view counts.
    /// </summary>
    private async Task quickViewUpdateAsync(int val)
    {
        //0 active, 1 archive, 2 all, 100 deleted
        if (val == 0)
        {
            await SearchCurrent(0);
        }
        if (val == 1)
        {
            await SearchCurrent(1);
        }
        if (val == 2)
        {
            await SearchCurrent(2);
        }
        if (val == 100)
        {
            await SearchCurrent(val);
        }

        await loadQuickItemList();
    }


    /// <summary>
    /// quick view change
    /// </summary>
    /// <param name="args"></param>
    private async void quickViewChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
    {
        // The view is saved before searching, so pager and filter handlers that read
        // "QuickViewProject" later use the same view.
        await localStorage.SetItemAsync<string>("QuickViewProject", args.Value);
        await quickViewUpdateAsync(Convert.ToInt32(args.Value));
    }

    /// <summary>
    /// Fills the quick view drop-down with each view and its project count. The IDs are the modes
    /// quickViewUpdateAsync takes (0 active, 1 archive, 2 all, 100 deleted); the deleted view is
    /// offered only to admins, as UnDelete is. CCg keeps the count of all projects.
    /// </summary>
    private async Task loadQuickItemList()
    {
        // The list is emptied at once and filled again only after all count requests finish; the
        // four requests are awaited one after another.
        quickViewData.Clear();
        List<Filter> data = new List<Filter>();
        await httpService.setToken();
        JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        int active = await _httpClient.GetFromJsonAsync<int>("/GetProjectsCount?searchMode=0", options);
        int archived = await _httpClient.GetFromJsonAsync<int>("/GetProjectsCount?searchMode=1", options);
        int all = await _httpClient.GetFromJsonAsync<int>("/GetProjectsCount?searchMode=2", options);
        CCg = all;
        data.Add(new Filter() { ID = "0", Text = "Active Projects - " + active });
        data.Add(new Filter() { ID = "1", Text = "Archived Projects - " + archived });
        data.Add(new Filter() { ID = "2", Text = "All Projects - " + all });
        if (permissionsMethods.isAdmin())
        {
            int deleted = await _httpClient.GetFromJsonAsync<int>("/GetProjectsCount?searchMode=100", options);
            data.Add(new Filter() { ID = "100", Text = "Deleted Projects - " + deleted });
        }
        // A new list is assigned instead of filling the cleared one in place, so the drop-down
        // gets a new data source reference.
        quickViewData = data;
        StateHasChanged();
    }

    /// <summary>
    /// Page size change: the size is stored and the current view is searched again from page 1.
    /// </summary>
    private async void onRowFilterChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
    {
        // maxResults is both sent as MaxResults in SearchCurrent and used there to divide the
        // total count into pages.
        maxResults = Convert.ToInt32(args.Value);
        await localStorage.SetItemAsync<string>("rowFilterProject", args.Value);
        currentPage = 1;
        string? QuickView = await localStorage.GetItemAsync<string>("QuickViewProject");
        await quickViewUpdateAsync(Convert.ToInt32(QuickView));
        StateHasChanged();
    }

    private async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, HierarchyDefinitions> args)
    {
        // Only the storage key is written here; the search itself uses HierarchyVal.
        await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersProject", args.Value);
    }

    /// <summary>
    /// Runs when the grid loads: reads the user's saved column settings and shows or hides each
    /// column whose Uid has a saved value.
    /// </summary>
    private async Task<bool> setColumnOrder()
    {
        await httpService.setToken();
        JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        // Saved visibility is matched to grid columns by reflection: each column's Uid names a
        // property of the settings object.
        columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_ProjectsList>("/GetProfileColumnsVisibilityProject", options);
        if (columnsVisSettings != null && mainDataGrid != null)
        {
            foreach (GridColumn column in await mainDataGrid.GetColumnsAsync())
            {
                // A null Uid looks up an empty name, which matches no property, so that column
                // keeps its current visibility, as does any column whose Uid has no matching
                // property.
                bool? visible = (bool?)typeof(ColumnsVisibility_ProjectsList).GetProperty(column.Uid ?? "")?.GetValue(columnsVisSettings);
                if (visible != null)
                {
                    column.Visible = visible.Value;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// After the grid has taken new rows, its columns are fitted to their content.
    /// </summary>
    public async void onComplete(ActionEventArgs<Projects> Args)
    {
        // Other grid actions such as paging or sorting are ignored; the 200 ms pause comes before
        // fitting the columns to the new rows.
        if (Args.RequestType == Syncfusion.Blazor.Grids.Action.RefreshDataSource && mainDataGrid != null)
        {
            await Task.Delay(200);
            await mainDataGrid.AutoFitColumnsAsync();
            StateHasChanged();
        }
    }

    public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
    {

        // Closing the filter drop-down is cancelled unless shouldClose was set by applyFilters or
        // closeFilters; the flag is then reset so the next close is blocked again.
        if (!shouldClose)
        {
            args.Cancel = true;
            return;
        }
        else
        {
            shouldClose = false;
        }
    }

    #region FilterLists
    public async Task setUsers()
    {

        // The stored id is the one written by onRowUsersChange.
        int? rowUsersFilter = await localStorage.GetItemAsync<int?>("rowUserFiltersProject");

        // After this method UsersL holds exactly one entry: the stored user, or an empty MiniUser
        // when no user filter is saved.
        UsersL.Clear();
        if (rowUsersFilter != null)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            ProfileData? data = await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUsersFilter), options)).Content.ReadFromJsonAsync<ProfileData>(options);
            MiniUser x = new();
            x.ProfileDataID = data.ProfileDataID;
            x.Fullname = data.Fullname;
            x.WorkPhone = data.WorkPhone;
            UsersL.Add(x);
        }
        else
        {
            UsersL.Add(new MiniUser());
        }
    }
    public async Task setHierarchy()
    {
        List<HierarchyDefinitions>? _H;
        await httpService.setToken();
        JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        _H = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>($"/GetHierarchyDefs", options);
        // The fetched list is wrapped in a new collection, so components bound to the old
        // _hierarchyDefs see a new reference.
        _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(_H);
    }
    public async Task setProjectStatus()
    {
        List<Statuses>? _PS;
        await httpService.setToken();
        JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        _PS = await _httpClient.GetFromJsonAsync<List<Statuses>>($"/GetProjectStatus", options);
        _projectStatus = new ObservableCollection<Statuses>(_PS);
    }
    public async Task setProjectPriorities()
    {
        // The priority choices are fixed at 0 to 8; SearchCurrent matches ProjectPriVal against
        // this list.
        _projectPri = new ObservableCollection<int?> {
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8
        };
    }



    #endregion
    private async void rowsSelect(SelectEventArgs<Filter> args)
    {
        // Picking a value inside the filter drop-down clears shouldClose, so the drop-down stays
        // open while more filters are chosen.
        shouldClose = false;
    }
    private async void rowsSelectH(SelectEventArgs<HierarchyDefinitions> args)
    {
        shouldClose = false;
    }
    private async void rowsSelectST(SelectEventArgs<Statuses> args)
    {
        shouldClose = false;
    }


    private async void DatePickerSel(RangePickerEventArgs<DateTime?> args)
    {
        shouldClose = false;
    }
    /// <summary>
    /// used to get custtypeenums values for datasource population as text and value pairs
    /// </summary>
    /// <returns></returns>
    public async Task<ObservableCollection<custTypeEnumStrings>> GetCustomerTypes()
    {
        // Names are taken in the order Enum.GetNames returns them, and any name containing "None"
        // is dropped before parsing each name back to its enum value.
        List<string> CustTypes = System.Enum.GetNames(typeof(CustomerTypeEnum)).ToList();
        ObservableCollection<CustomerTypeEnum> custEnums = new ObservableCollection<CustomerTypeEnum>();
        //convert returned list to enum
        (from e in CustTypes where e.Contains("None") == false select e).ToList().ForEach(x => custEnums.Add((CustomerTypeEnum)Enum.Parse(typeof(CustomerTypeEnum), x, true)));

        ObservableCollection<custTypeEnumStrings> CT = new ObservableCollection<custTypeEnumStrings>();
        // IDs are numbered from 1 in list order, so the first kept name gets "1", the second "2",
        // and so on, whatever their enum values are.
        int sel = 1;
        foreach (var item in custEnums)
        {

            custTypeEnumStrings t = new custTypeEnumStrings();
            t.ID = sel.ToString();
            t.Text = item.ToString();
            CT.Add(t);
            sel += 1;
        }

        return CT;

    }
    public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args)
    {
    }
    #region PagerDrops
    public async void pageClick(int PageN)
    {
        // butdis is not set here, unlike the arrow buttons below; all of them reuse the saved
        // quick view.
        currentPage = PageN;
        string? QuickView = await localStorage.GetItemAsync<string>("QuickViewProject");
        await quickViewUpdateAsync(Convert.ToInt32(QuickView));
    }
    private async void MoveFirst()
    {
        // butdis disables the pager buttons until DataBoundHandler clears it once the grid has
        // bound the new rows.
        butdis = true;
        currentPage = 1;
        string? QuickView = await localStorage.GetItemAsync<string>("QuickViewProject");
        await quickViewUpdateAsync(Convert.ToInt32(QuickView));
    }
    private async void MoveBack()
    {
        butdis = true;
        currentPage = currentPage - 1;
        string? QuickView = await localStorage.GetItemAsync<string>("QuickViewProject");
        await quickViewUpdateAsync(Convert.ToInt32(QuickView));
    }
    private async void MoveNext()
    {
        butdis = true;
        currentPage = currentPage + 1;
        string? QuickView = await localStorage.GetItemAsync<string>("QuickViewProject");
        await quickViewUpdateAsync(Convert.ToInt32(QuickView));
    }
    private async void MoveLast()
    {
        butdis = true;
        // noPages is filled by SearchCurrent from the last search.
        currentPage = Convert.ToInt32(noPages);
        string? QuickView = await localStorage.GetItemAsync<string>("QuickViewProject");
        await quickViewUpdateAsync(Convert.ToInt32(QuickView));
    }
    #endregion

    public bool IsBatchVisible { get; set; }

    /// <summary>
    /// apply search parameters
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    private async Task SearchCurrent(int mode)
    {
        // The page list and the filter-on flag are rebuilt on every search; arefiltersOn ends true
        // only if a status, priority, end date range or hierarchy filter is in use.
        pages = new List<int>();
        arefiltersOn = false;
        Statuses? ProjectStatusValA = null;
        if (ProjectStatusVal != null) {
            // The selected status id is turned back into the full Statuses object from the loaded
            // list; an id not in the list sends a null status.
            ProjectStatusValA = _projectStatus.FirstOrDefault(x => x.StatusId == Convert.ToInt32(ProjectStatusVal));
            arefiltersOn = true;
        }
        int? ProjectPriValA = null;
        if (ProjectPriVal != null) {
            ProjectPriValA = _projectPri.FirstOrDefault(x => x == Convert.ToInt32(ProjectPriVal));
            arefiltersOn = true;
        }
        // The end date range switch is read from local storage, where blurrcon saved it, and a
        // missing value counts as off.
        bool? he = await localStorage.GetItemAsync<bool?>("rowHasEndDateFiltersProject");
        if (he == null) { enableEndRange = false; } else { enableEndRange = (bool)he; }
        if (enableEndRange) { arefiltersOn = true; }
        

        HierarchyDefinitions? hdA = null;
        if (HierarchyVal != null)
        {
            hdA = _hierarchyDefs.FirstOrDefault(x => (x.HierarchyDefinitionID == HierarchyVal));
            arefiltersOn = true;
        }
        // The date ranges, search text and page number come from page state; the end date range is
        // sent together with enableEndRange, which tells whether it applies.
        searchProjectsData searchData = new()
        {
            searchText = searchText,
            hds = hdA,
            searchMode = mode,
            letterNumFilter = null,
            fromD = StartValue,
            toD = EndValue,
            MaxResults = maxResults,
            endDateFrom = EndStartValue,
            endDateTo = EndEndValue,
            projStatus = ProjectStatusValA,
            priority = ProjectPriValA,
            enableEndRange = enableEndRange,
            pageNumber = currentPage
        };
        await httpService.setToken();
        JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        // The response carries both the page of projects and pageN, which is kept as the total
        // count used to work out the number of pages.
        searchProjectsDataRet? customerdatalist = await (await _httpClient.PostAsJsonAsync("/GetNewProjects", searchData, options)).Content.ReadFromJsonAsync<searchProjectsDataRet>(options);
        entityData = customerdatalist.projects;
        totalCount = customerdatalist.pageN;
        decimal d = totalCount / maxResults;
        noPages = Math.Round(d, 0, System.MidpointRounding.ToPositiveInfinity);
        // pages holds 1 up to noPages, one entry for each page button in the pager.
        for (int i = 1; i <= noPages; i++)
        {
            pages.Add(i);
        }
        GridData = new ObservableCollection<Projects>(entityData);
    }
    public async void blurrcon(Microsoft.AspNetCore.Components.Web.FocusEventArgs args)
    {
        // Saving on blur lets the next SearchCurrent read the same end date switch value.
        await localStorage.SetItemAsync<bool?>("rowHasEndDateFiltersProject", enableEndRange);
    }

    /// <summary>
    /// Initial datagrid created and render events
    /// </summary>
    public async void Created() {
        // The spinner shown here is hidden in DataBoundHandler once the first rows are bound.
        await mainDataGrid.ShowSpinnerAsync();
        try
        {
            InitialRender = true;
        }
        catch
        {

        }
    }
    public async void searchBoxCreated() {
    }
    public int pager { get; set; }

    public async void batchCreated()
    {
        await initialHideBatch();
    }

    private async void DataBoundHandler()
    {
        // The column chooser dialog is placed with an offset of 20 for enterprise users and 10
        // otherwise; errors from the script call are ignored so binding still completes.
        int chooserOffset = 10;
        if (_isEnterprise)
        {
            chooserOffset = 20;
        }
        else
        {
            chooserOffset = 10;
        }
        //since the gridv22 we need to manage the ui for screen size seperately
        try
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.Columnchooser(chooserOffset, mainDataGrid.ID + "_ccdlg");
        }
        catch (Exception)
        {
        }

        if (InitialRender || IsFiltered)
        {
            InitialRender = false;
            IsFiltered = false;
        }
        // On the first bind only, the page is marked loaded and the New button is enabled.
        if (!loaded)
        {
            loaded = true;
            newDisabled = false;
            butdis = false;
        }
        // The pager buttons are enabled again after every bind, ending the disable set by the Move
        // methods.
        butdis = false;
        StateHasChanged();
        await mainDataGrid.HideSpinnerAsync();
    }
    public async void listBoxRender()
    {
        butdis = false;
    }
    public async void listBoxCreated()
    {
        // This runs when the list box is created: it hides the page-level spinner and, if the grid
        // has not bound yet, marks the page loaded.
        InitialRender = true;
        butdis = false;
        StateHasChanged();
        await SpinnerObj.HideAsync();
        if (!loaded)
        {
            loaded = true;
            newDisabled = false;
            butdis = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Clear all the user filters
    /// </summary>
    public async void clearFilters()
    {
        // Each lookup list is reloaded and its stored key cleared before the bound value is reset.
        await setHierarchy();
        await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersProject", null);
        HierarchyVal = null;
        await setProjectStatus();
        await localStorage.SetItemAsync<string>("rowProjectStatusFiltersProject", null);
        ProjectStatusVal = null;
        await setProjectPriorities();
        await localStorage.SetItemAsync<string>("rowProjectPriFiltersProject", null);
        ProjectPriVal = null;
        enableEndRange = false;
        await localStorage.SetItemAsync<bool?>("rowHasEndDateFiltersProject",null);
        await localStorage.SetItemAsync<DateTime?>("searchProjectListStartValue", null);
        // The start and end date ranges go back to a window of four years before and after the
        // current time.
        StartValue = DateTime.Now.AddYears(-4);
        await localStorage.SetItemAsync<DateTime?>("searchProjectListEndValue", null);
        EndValue = DateTime.Now.AddYears(4);
        await localStorage.SetItemAsync<DateTime?>("searchProjectListEndStartValue", null);
        EndStartValue = DateTime.Now.AddYears(-4);
        await localStorage.SetItemAsync<DateTime?>("searchProjectListEndEndValue", null);
        EndEndValue = DateTime.Now.AddYears(4);
        await localStorage.SetItemAsync<string>("searchTextProject",null);
        searchText = "";
        searchName = searchText;
        arefiltersOn = false;
        // No search is run here; the grid keeps its rows until the next search or filter apply.
        StateHasChanged();
    }
    /// <summary>
    /// New entity method
    /// </summary>
    public void newEntity() { }

    public void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    public async void applyFilters()
    {
        // shouldClose must be set before Toggle so that OnDropDownButtonClose lets the filter
        // drop-down close; any error from Toggle is ignored and the search still runs.
        IsFiltered = true;
        shouldClose = true;
        try
        {
            DDfilter.Toggle();
        }
        catch (Exception ex)
        {

        }
        StateHasChanged();
        string? QuickView = await localStorage.GetItemAsync<string>("QuickViewProject");
        await quickViewUpdateAsync(Convert.ToInt32(QuickView));
    }

    public async void closeFilters()
    {
        // Same closing step as applyFilters, but no search follows.
        shouldClose = true;
        try
        {
            DDfilter.Toggle();
        }
        catch (Exception ex)
        {

        }
    }

    //subscription dialogs
    private async void wrapClose(bool args)
    {
        // Clearing canshowSub on the next render removes the subscription dialog that
        // columnSelection showed.
        canshowSub = false;
        StateHasChanged();
    }
    public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
    {
        canRenderDropdowns = true;
        args.Cancel = false;
        // Each opening resets shouldClose, so the drop-down can only close through applyFilters or
        // closeFilters.
        shouldClose = false;
    }

    /// <summary>
    /// column selection - we are going to check if there is an active subscription
    /// </summary>
    /// <param name="args"></param>
    public async void columnSelection(ClickEventArgs args)
    {
        //if company.SubscriptionStatus==0 = None
        if (company.SubscriptionStatus != 0)
        {
            // With an active subscription the grid's column chooser opens at position 50, 100.
            if (mainDataGrid != null)
            {
                await mainDataGrid.OpenColumnChooserAsync(50, 100);
            }
        }
        else
        {
            // Without a subscription the dialog is rendered first, then, after a one-second pause
            // on desktop only, opened with its message.
            canshowSub = true;
            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
        }
    }
    public async void excelEx(ClickEventArgs args)
    {
        if (mainDataGrid != null)
        {
            // The grid spinner stays visible while the export runs.
            await mainDataGrid.ShowSpinnerAsync();
            await mainDataGrid.ExcelExport();
            await mainDataGrid.HideSpinnerAsync();
        }

    }
    public async void printEx(ClickEventArgs args)
    {
        if (mainDataGrid != null)
        {
            await mainDataGrid.ShowSpinnerAsync();
            await mainDataGrid.Print();
            await mainDataGrid.HideSpinnerAsync();
        }

    }
    /// <summary>
    /// open 
    /// </summary>
    /// <param name="url"></param>
    protected void onOpen(string url)
    {
        // A null url navigates to the empty relative path.
        uriHelper.NavigateTo(url ?? "", false, false);
    }

    /// <summary>
    /// Row Click handler
    /// </summary>
    /// <param name="args"></param>
    private async void TriggerOpenB(RowSelectingEventArgs<Projects> args)
    {
        // A mouse-down on a button inside the row sets Clicked, so the row selection that follows
        // is cancelled once and the flag is cleared.
        if (Clicked)
        {
            args.Cancel = true;
            Clicked = false;
        }
    }

    /// <summary>
    /// RowSelect and Deselect handlers
    /// </summary>
    /// <param name="args"></param>
    private async void RowSel(RowSelectEventArgs<Projects> args) {
        if (args.Data != null) {
            // Any new selection shows the batch menu, which in turn hides the Excel and Print
            // buttons.
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            await showBatch();
        }
    }
    /// <summary>
    /// RowDeselect handler
    /// </summary>
    /// <param name="args"></param>
    private async void RowDeSel(RowDeselectEventArgs<Projects> args) {
        TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();

        // The batch menu is hidden only when no row is left selected, since deselecting one row
        // can leave others checked.
        if (TotalValue.Count() == 0)
        {
            await hideBatch();
        }
    }

    /// <summary>
    ///  edit method triggered from update view
    /// </summary>
    /// <param name="customer"></param>
    protected async void EditClicked(Projects customer) {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        // isOpening stops a second click from starting another open while one is in progress; both
        // spinners are hidden before the flag is released.
        if (!isOpening)
        {
            isOpening = true;
            if (mainDataGrid != null) {
                await mainDataGrid.ShowSpinnerAsync();
            }
            if (mainDataGrid != null) {
                await mainDataGrid.HideSpinnerAsync();
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            isOpening = false;
        }
    }

    /// <summary>
    /// used for hiding / showing buttons in the row
    /// </summary>
    /// <param name="args"></param>
    public async void DownL(MouseEventArgs args)
    {
        // Read and cleared by TriggerOpenB to stop the row being selected.
        Clicked = true;
    }
    /// <summary>
    /// used for hiding / showing buttons in the row
    /// </summary>
    /// <param name="args"></param>
    public async void Down(MouseEventArgs args)
    {
        Clicked = true;
    }

    async Task initialHideBatch()
    {
        // Used when the batch menu is first created; unlike hideBatch it leaves the Excel and
        // Print buttons as they are.
        IsBatchVisible = false;
        StateHasChanged();
    }
    async Task hideBatch()
    {
        IsBatchVisible = false;
        // The batch menu and the Excel and Print buttons are never shown together: hiding the
        // batch brings them back, and showBatch hides them.
        IsExcelVisible = true;
        IsPrintVisible = true;

        StateHasChanged();
    }
    async Task showBatch()
    {
        IsBatchVisible = true;
        IsExcelVisible = false;
        IsPrintVisible = false;
        StateHasChanged();
    }

}
