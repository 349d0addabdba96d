/*
 * Drives a customer list page: it gathers the filter selections held on the component into one
 * search request, posts it to the server, and loads the returned page of customers into the grid
 * along with a numbered page list. Filter values are also kept in browser local storage, which
 * clearFilters wipes key by key while reloading each option list. applyFilters closes the filter
 * drop-down and refreshes using the stored quick-view setting. Grid and list-box lifecycle
 * handlers share flags such as InitialRender, IsFiltered, loaded, butdis and newDisabled, and the
 * spinner shown when the grid is created is hidden once data binds. Row selection swaps the Excel
 * and Print buttons for a batch toolbar, and the create, details and subscription dialogs are
 * first enabled for rendering, then opened after a short delay on non-mobile platforms.
 */
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Net.Http.Json;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.SplitButtons;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages;

public partial class CustomersList
{
    /// <summary>
    /// Builds a customer search from every active filter and posts it for currentPage and the given
    /// searchMode. It then fills entityData, totalCount, the page list and GridData from the
    /// response. arefiltersOn ends true when any filter is set other than a user value of zero.
    /// </summary>
    private async Task SearchCurrent(int searchMode)
    {
        // The page list is rebuilt from scratch, so it reflects only this response's total.
        pages = new List<int>();
        arefiltersOn = false;
        ProfileData profile = null;
        // The same options are used for sending and reading: property names must match case
        // exactly, and Preserve writes and expects $id/$ref reference metadata, so the server must
        // use the same format.
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        // A user value of 0 still fetches a profile for ID 0 but does not count as an active
        // filter; any other user value marks filters on. Because this check runs first, any later
        // filter block can set arefiltersOn back to true.
        if (rowUserVal != null)
        {
            if (rowUserVal == 0)
            { arefiltersOn = false; }
            else
            { arefiltersOn = true; }
            // The token is set again before each request.
            await httpService.setToken();
            profile = await (await _httpClient.PostAsJsonAsync<int>("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), options)).Content
                .ReadFromJsonAsync<ProfileData>(options);
        }
        List<Regions> regs = new List<Regions>();
        // Each selected region ID is looked up in the cached _regions list, and an ID with no
        // match adds a null entry instead of being skipped. The list stays empty when nothing is
        // selected. The stage, lead source, lead status and potential status blocks below follow
        // the same pattern.
        if (rowRegionVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowRegionVal)
            {
                regs.Add(_regions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
            }
        }
        List<Stage> stages = new List<Stage>();
        if (rowStageVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowStageVal)
            {
                stages.Add(_stages.FirstOrDefault(x => x.StageID == Convert.ToInt32(reg)));
            }
        }
        List<LeadSource> leadsources = new List<LeadSource>();
        if (rowLeadSourceVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowLeadSourceVal)
            {
                leadsources.Add(_leadsources.FirstOrDefault(x => x.LeadSourceID == Convert.ToInt32(reg)));
            }
        }
        List<LeadStatus> leadstatus = new List<LeadStatus>();
        if (rowLeadStatusVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowLeadStatusVal)
            {
                leadstatus.Add(_leadstatuses.FirstOrDefault(x => x.LeadStatusID == Convert.ToInt32(reg)));
            }
        }
        List<PotentialStatus> potentialstatus = new List<PotentialStatus>();
        if (rowPotentialStatusVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowPotentialStatusVal)
            {
                potentialstatus.Add(_potentialstatuses.FirstOrDefault(x => x.PotentialStatusID == Convert.ToInt32(reg)));
            }
        }
        List<custTypeEnumStrings> customertypes = new List<custTypeEnumStrings>();
        if (rowCustomerTypesVal != null) {
            arefiltersOn = true;
            foreach (int? reg in rowCustomerTypesVal)
            {
                // Customer types are matched by string ID, so a selected value 3 matches the entry
                // whose ID is "3".
                customertypes.Add(_customertypes.FirstOrDefault(x => x.ID == reg.ToString()));
            }
        }
        HierarchyDefinitions? hd = null;
        // The hierarchy filter holds a single value; hd stays null when the value is unset or
        // matches no cached definition.
        if (HierarchyVal != null)
        {
            hd = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }
        // The request is flagged as a customer search rather than a site search, with no parent,
        // group or letter filter, and isRecents off.
        setCustomerSearchData args = new setCustomerSearchData
        {
            searchText = searchText,
            hd = hd,
            searchMode = searchMode,
            letterNumFilter = null,
            isCustomer = true,
            isSite = false,
            customerParentID = null,
            siteParentID = null,
            MaxResults = maxResults,
            isWithoutContractsFilter = hasContractBool,
            enableHasContract = enableHasContract,
            isGroupFilter = false,
            profile = profile,
            regions = regs, stages = stages,
            leadSources = leadsources,
            leadStatus = leadstatus,
            potentialStatus = potentialstatus,
            custType = customertypes,
            lastUpdatedDateFrom = StartValue,
            lastUpdatedDateTo = EndValue,
            groups = null,
            isRecents = false,
            pageNumber = currentPage,
        };
        await httpService.setToken();
        var response = await (await _httpClient.PostAsJsonAsync<setCustomerSearchData>("/GetCustSiteSuppSimpleModelsMini", args, options)).Content
            .ReadFromJsonAsync<setCustomerMiniSearchDataRet>(options);
        // Each returned customer's four spare drop-down IDs are turned into display names through
        // getDropDownName, one awaited call at a time. Lookup time therefore grows with rows times
        // set fields. The ?? lets the loop run when the list is null.
        foreach (MiniCustomerSearch entres in response.customers ?? new List<MiniCustomerSearch>())
        {
            if (entres.SpareDropDown1 != null)
            {
                entres.SpareDropDown1v = await (getDropDownName(Convert.ToInt32(entres.SpareDropDown1)));
            }
            if (entres.SpareDropDown2 != null)
            {
                entres.SpareDropDown2v = await (getDropDownName(Convert.ToInt32(entres.SpareDropDown2)));
            }
            if (entres.SpareDropDown3 != null)
            {
                entres.SpareDropDown3v = await (getDropDownName(Convert.ToInt32(entres.SpareDropDown3)));
            }
            if (entres.SpareDropDown4 != null)
            {
                entres.SpareDropDown4v = await (getDropDownName(Convert.ToInt32(entres.SpareDropDown4)));
            }
        }
        // A null list is replaced only after the loop, so entityData and GridData are never null.
        if (response.customers == null)
        {
            response.customers = new List<MiniCustomerSearch>();
        }
        entityData = response.customers;
        // pagen is used as the total number of matches across all pages.
        totalCount = response.pagen;
        decimal totalPages = totalCount / maxResults;
        // Rounding toward positive infinity turns any fractional quotient into the next whole
        // page. For example, a quotient of 2.25 gives noPages 3 and pages 1, 2, 3, while a total
        // of 0 leaves the page list empty.
        noPages = Math.Round(totalPages, 0, System.MidpointRounding.ToPositiveInfinity);
        for (int mi = 1; mi <= noPages; mi++)
        {
            pages.Add(mi);
        }
        // A new collection is assigned on each search, so the grid always receives a fresh
        // instance.
        GridData = new ObservableCollection<MiniCustomerSearch>(entityData);
    }
    /// <summary>
    /// Builds the same filters as SearchCurrent but always sends searchMode 1 with isRecents set.
    /// The page list is cleared here before it is filled.
    /// </summary>
    private async Task SearchRecents()
    {
        arefiltersOn = false;
        ProfileData profile = null;
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        // Same user rule as in SearchCurrent: zero fetches a profile but leaves filters off.
        if (rowUserVal != null)
        {
            if (rowUserVal == 0)
            { arefiltersOn = false; }
            else
            { arefiltersOn = true; }
            await httpService.setToken();
            profile = await (await _httpClient.PostAsJsonAsync<int>("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), options)).Content
                .ReadFromJsonAsync<ProfileData>(options);
        }
        List<Regions> regs = new List<Regions>();
        if (rowRegionVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowRegionVal)
            {
                regs.Add(_regions.FirstOrDefault(x => x.RegionID == Convert.ToInt32(reg)));
            }
        }
        List<Stage> stages = new List<Stage>();
        if (rowStageVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowStageVal)
            {
                stages.Add(_stages.FirstOrDefault(x => x.StageID == Convert.ToInt32(reg)));
            }
        }
        List<LeadSource> leadsources = new List<LeadSource>();
        if (rowLeadSourceVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowLeadSourceVal)
            {
                leadsources.Add(_leadsources.FirstOrDefault(x => x.LeadSourceID == Convert.ToInt32(reg)));
            }
        }
        List<LeadStatus> leadstatus = new List<LeadStatus>();
        if (rowLeadStatusVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowLeadStatusVal)
            {
                leadstatus.Add(_leadstatuses.FirstOrDefault(x => x.LeadStatusID == Convert.ToInt32(reg)));
            }
        }
        List<PotentialStatus> potentialstatus = new List<PotentialStatus>();
        if (rowPotentialStatusVal != null)
        {
            arefiltersOn = true;
            foreach (int? reg in rowPotentialStatusVal)
            {
                potentialstatus.Add(_potentialstatuses.FirstOrDefault(x => x.PotentialStatusID == Convert.ToInt32(reg)));
            }
        }
        List<custTypeEnumStrings> customertypes = new List<custTypeEnumStrings>();
        if (rowCustomerTypesVal != null) {
            arefiltersOn = true;
            foreach (int? reg in rowCustomerTypesVal)
            {
                customertypes.Add(_customertypes.FirstOrDefault(x => x.ID == reg.ToString()));
            }
        }
        HierarchyDefinitions? hd = null;
        if (HierarchyVal != null)
        {
            hd = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }
        setCustomerSearchData args = new setCustomerSearchData
        {
            searchText = searchText,
            hd = hd,
            searchMode = 1,
            letterNumFilter = null,
            isCustomer = true,
            isSite = false,
            customerParentID = null,
            siteParentID = null,
            MaxResults = maxResults,
            isWithoutContractsFilter = hasContractBool,
            enableHasContract = enableHasContract,
            isGroupFilter = false,
            profile = profile,
            regions = regs, 
            stages = stages,
            leadSources = leadsources,
            leadStatus = leadstatus,
            potentialStatus = potentialstatus,
            custType = customertypes,
            lastUpdatedDateFrom = StartValue,
            lastUpdatedDateTo = EndValue,
            groups = null,
            isRecents = true,
            pageNumber = currentPage,
        };
        await httpService.setToken();
        // Unlike SearchCurrent, no drop-down names are resolved; a null customers list is
        // replaced with an empty one.
        setCustomerMiniSearchDataRet retData = await (await _httpClient.PostAsJsonAsync<setCustomerSearchData>("/GetCustSiteSuppSimpleModelsMini", args, options)).Content
            .ReadFromJsonAsync<setCustomerMiniSearchDataRet>(options);
        entityData = retData.customers ?? new List<MiniCustomerSearch>();
        totalCount = retData.pagen;
        // Here pages is reset only after the response has been read, so a failed request leaves
        // the previous page list in place.
        pages = new List<int>();
        decimal totalPages = totalCount / maxResults;
        noPages = Math.Round(totalPages, 0, System.MidpointRounding.ToPositiveInfinity);
        for (int mi = 1; mi <= noPages; mi++)
        {
            pages.Add(mi);
        }

        GridData = new ObservableCollection<MiniCustomerSearch>(entityData);

    }
    /// <summary>
    /// Shows the grid spinner as soon as the grid exists and marks InitialRender; DataBoundHandler
    /// later clears the flag and hides the spinner.
    /// </summary>
    public async void Created()
    {
        await mainDataGrid.ShowSpinnerAsync();
        try {
            InitialRender = true;
        } catch
        {

        }
    }
    public async void searchBoxCreated()
    {

    }
    /// <summary>
    /// The batch toolbar starts hidden and appears only after a row is selected.
    /// </summary>
    public async void batchCreated()
    {
        await initialHideBatch();
    }
    public int pager { get; set; }
   
    /// <summary>
    /// Runs after each data bind. It sizes the column chooser through JS interop on the element
    /// whose ID is the grid ID plus "_ccdlg", passing 20 for enterprise companies and 10 otherwise.
    /// It then clears the one-shot InitialRender and IsFiltered flags.
    /// </summary>
    private async void DataBoundHandler()
    {
        int ccHeight = 10;
        if (_isEnterprise)
        {
            ccHeight = 20;
        } else
        {
            ccHeight = 10;
        }
        // Interop errors are swallowed so the buttons are still enabled and the spinner is still
        // hidden below.
        try
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.Columnchooser(ccHeight, mainDataGrid.ID + "_ccdlg");

        }
        catch (Exception)
        {
        }
        if ( InitialRender || IsFiltered )
        {
            InitialRender = false;
            IsFiltered = false;
        }
        
        // Only the first bind enables the New button; every bind re-enables butdis.
        if (!loaded)
        {
            loaded = true;
            newDisabled = false;
            butdis = false;
        }
        butdis = false;
        hasRendered = true;
        StateHasChanged();
        await mainDataGrid.HideSpinnerAsync();
    }

    public async void listBoxRender()
    {
        butdis = false;
    }
    /// <summary>
    /// Hides the page spinner once the list box exists and, on the first load, enables the New
    /// button, re-rendering after each state change.
    /// </summary>
    public async void listBoxCreated()
    {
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
    /// Enables the create dialog's rendering and re-renders before opening it, so the dialog
    /// component exists when openDialog is called. newDisabled blocks a second click while this
    /// runs.
    /// </summary>
    public async void newEntity()
    {
        newDisabled = true;
        CanRenderCreate = true;
        await InvokeAsync(StateHasChanged);

        // On non-mobile platforms the page waits one second after the render before opening.
        if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        CreateDialog.openDialog();
        newDisabled = false;
        await InvokeAsync(StateHasChanged);
    }
    /// <summary>
    /// Resets every filter in turn: it reloads the option list, removes the stored local-storage
    /// value, then clears the bound field. Dates go back to a window four years either side of now.
    /// No search runs here.
    /// </summary>
    public async void clearFilters()
    {
        await setHierarchy();
        await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersCust", null);
        HierarchyVal = null;
        await setUsers();
        await localStorage.SetItemAsync<int?>("rowUserFiltersCust", null);
        rowUserVal = null;
        await setRegions();
        await localStorage.SetItemAsync<int?[]?>("rowRegionFiltersCust", null);
        rowRegionVal = null;
        await setStages();
        await localStorage.SetItemAsync<int?[]?>("rowStageFiltersCust", null);
        rowStageVal = null;
        await setLeadSources();
        await localStorage.SetItemAsync<int?[]?>("rowLeadSourceFiltersCust", null);
        rowLeadSourceVal = null;
        await setLeadStatuses();
        await localStorage.SetItemAsync<int?[]?>("rowLeadStatusFiltersCust", null);
        rowLeadStatusVal = null;
        await setPotentialStatuses();
        await localStorage.SetItemAsync<int?[]?>("rowPotentialStatusFiltersCust", null);
        rowPotentialStatusVal = null;
        await setCustomerTypes();
        await localStorage.SetItemAsync<int?[]?>("rowCustomerTypeFilters", null);
        rowCustomerTypesVal = null;

        await localStorage.SetItemAsync<DateTime?>("searchCustListStartValue", null);
        StartValue = DateTime.Now.AddYears(-4);
        await localStorage.SetItemAsync<DateTime?>("searchCustListEndValue", null);
        EndValue = DateTime.Now.AddYears(4);
        await localStorage.SetItemAsync<string>("searchTextCust", null);
        searchText = "";
        // searchName is kept equal to the cleared search text.
        searchName = searchText;
        arefiltersOn = false;
        StateHasChanged();
    }
    /// <summary>
    /// Marks the next bind as filtered and closes the filter drop-down, ignoring any error from
    /// Toggle. It then refreshes through quickViewUpdateAsync using the stored quick-view value.
    /// </summary>
    public async void applyFilters()
    {
        IsFiltered = true;
        shouldClose = true;
        try
        {
            DDfilter.Toggle();
        }
        catch (Exception ex)
        {
            _ = ex;
        }
        StateHasChanged();
        string quick = await localStorage.GetItemAsync<string>("QuickViewCust");
        // Convert.ToInt32 on a null string returns 0, so a missing QuickViewCust value is passed
        // as 0.
        await quickViewUpdateAsync(Convert.ToInt32(quick));
    }
    /// <summary>
    /// Closes the subscription wrapper by hiding it on the next render.
    /// </summary>
    private async void wrapClose(bool args)
    {
        canshowSub = false;
        StateHasChanged();
    }
    public async void closeFilters()
    {
        shouldClose = true;
        try
        {
            DDfilter.Toggle();
        }
        catch (Exception ex)
        {
            _ = ex;
        }
    }
    /// <summary>
    /// With a SubscriptionStatus of 0 the column chooser is not opened. Instead the subscription
    /// wrapper is rendered and, after the same non-mobile delay as other dialogs, opened with a
    /// message.
    /// </summary>
    public async void columnSelection(Syncfusion.Blazor.Navigations.ClickEventArgs args)
    {
        if (company.SubscriptionStatus != 0)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.OpenColumnChooserAsync(50, 100);
            }
        }
        else
        {
            canshowSub = true;
            await InvokeAsync(StateHasChanged);
            if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
        }
    }
    /// <summary>
    /// Wraps the Excel export in the grid spinner; nothing happens when the grid reference is not
    /// yet set.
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
    /// A null url becomes an empty string, which NavigationManager resolves against the base URI.
    /// </summary>
    protected  void onOpen(string url)
    {
        uriHelper.NavigateTo(url ?? "");
    }
    /// <summary>
    /// Down and DownL set Clicked on mouse-down. The row selection that follows is cancelled once
    /// and the flag is reset, so those clicks do not select the row.
    /// </summary>
    private async void TriggerOpenB(RowSelectingEventArgs<MiniCustomerSearch> args)
    {
        if (Clicked)
        {
            args.Cancel = true;
            Clicked = false;
        }
    }

    /// <summary>
    /// Refreshes selectedConts from the grid's full selection and shows the batch toolbar.
    /// </summary>
    private async void RowSel(RowSelectEventArgs<MiniCustomerSearch> args)
    {

        if (args.Data != null)
        {
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync();

            await showBatch();
        }
    }
    /// <summary>
    /// Once the last selected row is deselected, the batch toolbar is hidden and Excel and Print
    /// come back.
    /// </summary>
    private async void RowDeSel(RowDeselectEventArgs<MiniCustomerSearch> args)
    {
        TotalValue = (await mainDataGrid.GetSelectedRowIndexes()).ToArray();
        if (TotalValue.Count() == 0)
        {
            await hideBatch();
        }
    }
    /// <summary>
    /// Opens the details dialog for one customer. isDisQB blocks re-entry until the whole attempt
    /// finishes, and isOpening guards the open sequence itself.
    /// </summary>
    protected async void EditClicked(MiniCustomerSearch customer)
    {
        if (SpinnerObj != null) {
            await SpinnerObj.ShowAsync();
        }
        if (!isDisQB)
        {
            newDisabled = true;
            
            isDisQB = true;
            try
            {
                if (!isOpening)
                {
                    if (mainDataGrid != null)
                    {
                        await mainDataGrid.ShowSpinnerAsync();
                    }
                    
                    // The details component is enabled and rendered first. On non-mobile platforms
                    // a two-second wait follows before openDialog receives the customer's ID and
                    // full name.
                    CanRenderDetails = true;
                    await InvokeAsync(StateHasChanged);
                    if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                    {
                        await Task.Delay(2000);
                    }

                    isOpening = true;
                    selectedCont = customer.CustomerID;
                    await DetailsDialog.openDialog(selectedCont, customer.CustomerNameFull);
                    if (mainDataGrid != null)
                    {
                        await mainDataGrid.HideSpinnerAsync();
                    }
                    else
                    {
                        await SpinnerObj.HideAsync();
                    }
                     if (SpinnerObj != null) {
                        await SpinnerObj.HideAsync();
                    }
                    isOpening = false;
                }
            }
            catch (Exception ex)
            {
                // On any failure the spinners are hidden, the guards are reset and the user is
                // asked to try again.
                _ = ex;
                isOpening = false;
                if (mainDataGrid != null)
                {
                    await mainDataGrid.HideSpinnerAsync();
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

                newDisabled = false;
                isDisQB = false;
                AlertDialogs.openDialog("Error", "Please try to open again.");
            }
            // The guards are released after success or failure, so the next click can open a
            // dialog.
            newDisabled = false;
            isDisQB = false;
        }
    }
   
    public async void DownL(MouseEventArgs args)
    {
        Clicked = true;
    }
    public async void Down(MouseEventArgs args)
    {
        Clicked = true;
    }
    public bool IsBatchVisible { get; set; }
    private async Task initialHideBatch()
    {
        IsBatchVisible = false;
        StateHasChanged();
    }
    /// <summary>
    /// Batch mode and the Excel/Print buttons are mutually exclusive: hideBatch restores Excel and
    /// Print, and showBatch hides them.
    /// </summary>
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
    /// Disposes the held object reference when one is set.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }
}
