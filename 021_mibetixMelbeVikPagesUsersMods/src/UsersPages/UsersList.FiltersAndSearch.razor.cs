/*
 * Runs the filter, search, paging and batch-action side of the users list page, where every search
 * ends in SearchCurrent posting the current filters and page to the server and refilling the grid
 * data and page numbers. Filter dropdown handlers write each choice to browser local storage, and
 * the search and paging handlers read the stored quick view back to pick the search mode. The
 * shouldClose flag, set by apply and close and cleared by selections inside the popup, decides
 * whether the filter dropdown may close. Flags such as butdis, newDisabled, isDisQB, isOpening and
 * Clicked are shared between handlers to stop repeated clicks or stray row selections.
 */
namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;

using Microsoft.JSInterop;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsCore;

using System.Collections.ObjectModel;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;




using mibetix.Administration.AdminPages;


using Blazored.LocalStorage;


using System.Text.Json.Nodes;
using System.Buffers.Text;



using System.Collections.Generic;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;

using Syncfusion.Blazor.DropDowns;

using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;

using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Calendars;


using Syncfusion.Blazor.Popups;




using System.Net.Http.Json;

using Syncfusion.Blazor.Inputs;


    public partial class UsersList : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region pagination and search

        /// <summary>
        /// Is Batch Visible
        /// </summary>
        public bool IsBatchVisible { get; set; } = false;

        #endregion

        #region Filter Dialog

        /// <summary>
        /// A nonzero value resolves the user through the profile endpoint and stores its
        /// ProfileDataID under rowUserFiltersUsr. Zero stores an empty value instead. The id posted
        /// is taken from rowUserVal, not from args.
        /// </summary>
        private async void onRowUsersChange(int args)
    {
        if (args != 0)
        {
            await httpService.setToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // ReferenceHandler.Preserve is used on both the request and the response, so the
            // server must send the payload with the same $id/$ref metadata for it to deserialize.
            ProfileData pd = (await (await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUserVal), options)).Content.ReadFromJsonAsync<ProfileData>(options))!;

            int? cpd = pd.ProfileDataID;

            await localStorage.SetItemAsync("rowUserFiltersUsr", cpd);
        }
        else
        {
            await localStorage.SetItemAsync("rowUserFiltersUsr", default(int?));
        }

    }
    /// <summary>
    /// The handlers below only persist the chosen value. Filtering happens only when SearchCurrent
    /// later reads the bound values.
    /// </summary>
    private async void onRowFilterUserTeamsChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, Users_Teams> args)
    {
        await localStorage.SetItemAsync("rowUserTeamsFiltersUsr", args.Value);
    }
    private async void onRowFilterHierarchyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, HierarchyDefinitions> args)
    {
        await localStorage.SetItemAsync("rowUserHierarchyFiltersUsr", args.Value);
    }
    private async void onRowFilterIsAdminChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowIsAdminFiltersUsr", args.Value);
    }
    private async void onRowFilterUserTypeChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowUserTypeFiltersUsr", args.Value);
    }

    /// <summary>
    /// Every new search goes back to page 1 and saves the search text before it reruns the stored
    /// quick view. The grid spinner is used once the grid exists, and the standalone spinner before
    /// that.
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

        currentPage = 1;

        if (searchText == null)
        {
            searchText = "";
        }

        await localStorage.SetItemAsync("searchTextUsr", searchText);

        // Convert.ToInt32 turns a null string into 0, so with no stored quick view the search runs
        // in mode 0.
        var value = await localStorage.GetItemAsync<string>("QuickViewUsr");

        if (value != null)
        {
            await quickViewUpdateAsync(Convert.ToInt32(value));
        }
        else
        {
            rowVal = "10";

            await quickViewUpdateAsync(Convert.ToInt32(value));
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
    /// Reads the typed value into a local that is not used, so keystrokes change no component
    /// state. Only searchChanged stores the text.
    /// </summary>
    public void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
    {
        string newSearchVal = args.Value;
    }
    private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        string newSearchVal = args.Value;



        searchText = args.Value;

    }

    #endregion


    /// <summary>
    /// Delete needs an admin and at least one selected record. It then sets CanRenderDelete so the
    /// delete component is rendered, and waits on desktop for it to initialize.
    /// </summary>
    public async void batchClick(MenuEventArgs args)
    {

        if (mainDataGrid != null)
        {
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
        }

        if (args.Item.Text == "Delete")
        {
            if (permissionsMethods.isAdmin())
            {
                if (selectedConts.Count > 0)
                {


                    await SpinnerObjD.ShowAsync();

                    CanRenderDelete = true;

                    await InvokeAsync(StateHasChanged);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        //Wait some time so the blazor component can be initialized
                        await Task.Delay(1000);
                    }

                }
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a user.");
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
    /// Only values 0 to 4 run a search, each passing the same number as the mode. Any other value
    /// skips the search, but the quick item list is reloaded in every case.
    /// </summary>
    private async Task quickViewUpdateAsync(int val)
    {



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
        if (val == 3)
        {
            await SearchCurrent(3);

        }
        if (val == 4)
        {
            await SearchCurrent(4);

        }
        await loadQuickItemList();

    }

    /// <summary>
    /// Stores the new quick view before searching, so later paging and search calls read it back
    /// from local storage.
    /// </summary>
    private async void quickViewChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
    {
        currentPage = 1;

        await localStorage.SetItemAsync("QuickViewUsr", args.Value);

        await quickViewUpdateAsync(Convert.ToInt32(args.Value));
    }


    /// <summary>
    /// Cancels every close attempt on the filter dropdown unless shouldClose is set. After one
    /// allowed close the flag is reset, so the next close is blocked again until applyFilters or
    /// closeFilters sets it.
    /// </summary>
    public void OnDropDownButtonClose(Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs args)
    {
        if (!shouldClose)
        {
            args.Cancel = true;
            return;
        }
        shouldClose = false;
    }

    /// <summary>
    /// Replaces _userTeams with a fresh collection from the server. SearchCurrent looks up the
    /// selected team in this list.
    /// </summary>
    public async Task setUsersTeams()
    {

        await httpService.setToken();

        List<Users_Teams> _us = await _httpClient.GetFromJsonAsync<List<Users_Teams>>("/GetUSerTeamsList", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        });

        _userTeams = new ObservableCollection<Users_Teams>(_us);
    }

    public async Task setHierarchy()
    {

        await httpService.setToken();

        List<HierarchyDefinitions> _hds = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        });

        _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(_hds);
    }

    /// <summary>
    /// These selection handlers clear shouldClose so that choosing a value inside the filter popup
    /// is not followed by the popup closing.
    /// </summary>
    private async void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter> args)
    {
        shouldClose = false;
    }



    private async void rowsSelectH(Syncfusion.Blazor.DropDowns.SelectEventArgs<HierarchyDefinitions> args)
    {
        shouldClose = false;
    }

    private async void rowsSelectBF(Syncfusion.Blazor.DropDowns.SelectEventArgs<BoolFilter> args)
    {
        shouldClose = false;
    }

    private async void rowsSelectUT(Syncfusion.Blazor.DropDowns.SelectEventArgs<Users_Teams> args)
    {
        shouldClose = false;
    }

    private async void DatePickerSel(RangePickerEventArgs<DateTime?> args)
    {
        shouldClose = false;
    }

    public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args)
    {

    }

    /// <summary>
    /// Every paging method sets currentPage and then reruns the stored quick view, so the page
    /// number is sent with the same mode as the last search. The Move methods also set butdis,
    /// which DataBoundHandler clears again once the grid has rebound.
    /// </summary>
    public async void pageClick(int PageN)
    {


        currentPage = PageN;

        var value = await localStorage.GetItemAsync<string>("QuickViewUsr");

        await quickViewUpdateAsync(Convert.ToInt32(value));


    }

    private async void MoveFirst()
    {
        butdis = true;

        currentPage = 1;

        var value = await localStorage.GetItemAsync<string>("QuickViewUsr");

        await quickViewUpdateAsync(Convert.ToInt32(value));
    }

    private async void MoveBack()
    {
        butdis = true;

        // No lower or upper bound is checked here. The page buttons are expected to stop moves
        // past the ends.
        currentPage--;

        var value = await localStorage.GetItemAsync<string>("QuickViewUsr");

        await quickViewUpdateAsync(Convert.ToInt32(value));

    }

    private async void MoveNext()
    {
        butdis = true;

        currentPage++;
        var value = await localStorage.GetItemAsync<string>("QuickViewUsr");

        await quickViewUpdateAsync(Convert.ToInt32(value));
    }

    private async void MoveLast()
    {
        butdis = true;

        // noPages is the rounded page count from the last SearchCurrent, so this jumps to its
        // final page.
        currentPage = Convert.ToInt32(noPages);

        var value = await localStorage.GetItemAsync<string>("QuickViewUsr");

        await quickViewUpdateAsync(Convert.ToInt32(value));
    }

    /// <summary>
    /// Builds the request from the search text, page size, mode, current page and the filter
    /// values. Team and hierarchy ids are resolved to full objects from the loaded lists.
    /// arefiltersOn ends true if any of the four filters has a value.
    /// </summary>
    private async Task SearchCurrent(int mode)
    {

        pages = new List<int>();

        arefiltersOn = false;
        Users_Teams? currentUT = null;
        HierarchyDefinitions? currentHD = null;

        if (UserTeamsVal.HasValue)
        {

            // If the id is not in _userTeams, currentUT stays null and the team is sent as no
            // filter, while arefiltersOn is still set.
            currentUT = _userTeams.Where(x => x.TeamID == UserTeamsVal).FirstOrDefault();
            arefiltersOn = true;
        }

        if (HierarchyVal.HasValue)
        {

            currentHD = _hierarchyDefs.Where(x => x.HierarchyDefinitionID == HierarchyVal).FirstOrDefault();
            arefiltersOn = true;
        }

        if (IsAdminVal.HasValue)
        {
            arefiltersOn = true;
        }

        if (UserTypeVal.HasValue)
        {
            arefiltersOn = true;
        }


        getAllUsersData getAllUsersVariables = new getAllUsersData
        {
            searchText = searchText,
            MaxResults = maxResults,
            mode = mode,
            userTeam = currentUT,
            hd = currentHD,
            IsAdminVal = IsAdminVal,
            UserTypeVal = UserTypeVal,
            pageNumber = currentPage
        };

        await httpService.setToken();

        var options = new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        getAllUsersRet lda = await (await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersData", getAllUsersVariables, options)).Content.ReadFromJsonAsync<getAllUsersRet>(options);

        // pageN in the response is used as the total record count, not as a page number.
        entityData = lda.compUserData;
        totalCount = lda.pageN;

        // The quotient is rounded to a whole number, with exact halves going up. For example, a
        // PageD of 2.5 becomes 3 pages, and 3.0 stays 3.
        decimal PageD = totalCount / maxResults;
        noPages = Math.Round(PageD, 0, System.MidpointRounding.ToPositiveInfinity);

        // Rebuilds the page number list from 1 to noPages. A zero count leaves it empty.
        for (int i = 1; i <= noPages; i++)
        {
            pages.Add(i);
        }

        GridData = new ObservableCollection<CompanyUserData>(entityData);



    }



    /// <summary>
    /// Marks the first render so that DataBoundHandler can clear the flag after the first bind. The
    /// grid spinner is hidden again in DataBoundHandler.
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

    public async void batchCreated()
    {

        await initialHideBatch();

    }


    public int pager { get; set; }


    /// <summary>
    /// Runs after each grid bind. It sets up the column chooser dialog through JS interop, with 20
    /// columns for enterprise and 10 otherwise, and ignores any error from it. It then clears the
    /// render and filter flags and re-enables the buttons before hiding the grid spinner.
    /// </summary>
    private async void DataBoundHandler()
    {
        int noColumns = 10;

        if (_isEnterprise)
        {
            noColumns = 20;
        }
        else
        {
            noColumns = 10;
        }

        try
        {


            JSscreen = new ScreenSizeJSInterop(JsRuntime);

            // The dialog id is derived from the grid id with the _ccdlg suffix, so it depends on
            // the grid's ID being set.
            await JSscreen.Columnchooser(noColumns, mainDataGrid.ID + "_ccdlg");


        }
        catch (Exception)
        {

        }

        if (InitialRender || IsFiltered)
        {
            InitialRender = false;

            IsFiltered = false;

        }

        if (!loaded)
        {

            loaded = true;
            newDisabled = false;
            butdis = false;



        }
        butdis = false;


        StateHasChanged();

        await mainDataGrid.HideSpinnerAsync();
    }

    public async void listBoxRender()
    {


        butdis = false;

    }

    /// <summary>
    /// Same role as DataBoundHandler for the list view used when there is no grid. It hides the
    /// standalone spinner and enables the buttons the first time.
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
    /// Sets CanRenderCreate so the create dialog is rendered, then waits on desktop before opening
    /// it. newDisabled blocks a second click while this runs.
    /// </summary>
    public async void newEntity()
    {
        newDisabled = true;

        CanRenderCreate = true;

        await InvokeAsync(StateHasChanged);

        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            //Wait some time so the blazor component can be initialized
            await Task.Delay(1000);
        }

        CreateDialog.openDialog();



        newDisabled = false;

        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Reloads the team and hierarchy lists, then resets every stored filter key and the bound
    /// values. The date range resets to four years either side of now, and the stored dates are
    /// left empty. It does not rerun the search. applyFilters does that.
    /// </summary>
    public async void clearFilters()
    {
        #region User Teams

        await setUsersTeams();

        await localStorage.SetItemAsync<long?>("rowUserTeamsFiltersUsr", default(long?));

        UserTeamsVal = default(long?);

        #endregion

        #region Hierarchy

        await setHierarchy();

        await localStorage.SetItemAsync<int?>("rowUserHierarchyFiltersUsr", default(int?));

        HierarchyVal = default(int?);

        #endregion

        await localStorage.SetItemAsync<bool?>("rowIsAdminFiltersUsr", default(bool?));

        IsAdminVal = default(bool?);

        await localStorage.SetItemAsync<bool?>("rowUserTypeFiltersUsr", default(bool?));

        UserTypeVal = default(bool?);

        await localStorage.SetItemAsync<DateTime?>("searchUsrListStartValue", default(DateTime?));

        StartValue = DateTime.Now.AddYears(-4);

        await localStorage.SetItemAsync<DateTime?>("searchUsrListEndValue", default(DateTime?));

        EndValue = DateTime.Now.AddYears(4);

        await localStorage.SetItemAsync<string?>("searchTextUsr", null);

        searchText = "";
        searchName = searchText;

        arefiltersOn = false;

        StateHasChanged();
    }

    /// <summary>
    /// Sets shouldClose before Toggle so that OnDropDownButtonClose lets the popup close. Toggle
    /// errors are ignored, so the search still runs.
    /// </summary>
    public async void applyFilters()
    {
        IsFiltered = true;



        shouldClose = true;

        try
        {
            DDfilter.Toggle();
        }
        catch (Exception)
        {

        }





        StateHasChanged();

        var value = await localStorage.GetItemAsync<string>("QuickViewUsr");

        // A stored literal "null" string is treated as missing, which Convert.ToInt32 then turns
        // into mode 0.
        if (value == "null")
        {
            value = null;
        }
        await quickViewUpdateAsync(Convert.ToInt32(value));


    }



    /// <summary>
    /// Clearing canshowSub removes the subscription dialog from the render when it closes.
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
        catch (Exception)
        {

        }
    }



    /// <summary>
    /// Companies with SubscriptionStatus 0 get a subscription dialog instead of the column chooser.
    /// That dialog is rendered first and given time to initialize on desktop.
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

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                //Wait some time so the blazor component can be initialized
                await Task.Delay(1000);
            }

            wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
        }
    }



    /// <summary>
    /// The spinner stays visible around the export or print and is hidden after it completes.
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

    #region Grid Control

    /// <summary>
    /// A null url navigates to the empty relative path, which is the app base.
    /// </summary>
    protected void onOpen(string? url)
    {
        uriHelper.NavigateTo(url ?? "", false, false);
    }

    /// <summary>
    /// Clicked is set on mouse-down by DownL and Down. When it is set, the next row selection is
    /// cancelled and the flag cleared, so clicks on those elements do not select the row.
    /// </summary>
    private async void TriggerOpenB(Syncfusion.Blazor.Grids.RowSelectingEventArgs<CompanyUserData> args)
    {

        if (Clicked)
        {

            args.Cancel = true;
            Clicked = false;
        }

    }

    /// <summary>
    /// Caches the selected records for batchClick and shows the batch menu, which hides the Excel
    /// and print buttons.
    /// </summary>
    private async void RowSel(Syncfusion.Blazor.Grids.RowSelectEventArgs<CompanyUserData> args)
    {
        if (args.Data != null)
        {
            if (mainDataGrid != null)
            {
                selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            }



            await showBatch();
        }

    }

    /// <summary>
    /// Hides the batch menu only when no row indexes remain selected.
    /// </summary>
    private async void RowDeSel(Syncfusion.Blazor.Grids.RowDeselectEventArgs<CompanyUserData> args)
    {
        if (mainDataGrid != null)
        {
            TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();
        }

        if (TotalValue.Count() == 0)
        {
            await hideBatch();
        }

    }



    /// <summary>
    /// Admins get the delete component rendered and opened for this one record. Others get a
    /// permission alert. It returns true in every case.
    /// </summary>
    public async Task<bool> delUser(CompanyUserData customer)
    {

        if (permissionsMethods.isAdmin())
        {
            await SpinnerObjD.ShowAsync();

            CanRenderDelete = true;

            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                //Wait some time so the blazor component can be initialized
                await Task.Delay(1000);
            }

            await SpinnerObjD.HideAsync();
            DeleteDialog.openDialog(customer, null);

        }
        else
        {
            AlertDialogs.openDialog("No Permission", "You do not have permission to delete a user.");
        }

        return true;
    }
    protected async void DeleteClicked(CompanyUserData customer)
    {


        await delUser(customer);

    }
    /// <summary>
    /// isDisQB blocks re-entry while an edit is in progress, and isOpening guards the dialog open
    /// itself. The details dialog is rendered on first use and given 2000 ms on desktop before it
    /// is opened.
    /// </summary>
    protected async void EditClicked(CompanyUserData customer)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        if (isDisQB == false)
        {
            newDisabled = true;

            isDisQB = true;



            try
            {
                if (isOpening == false)
                {
                    if (DetailsDialog == null)
                    {
                        CanRenderDetails = true;

                        await InvokeAsync(StateHasChanged);

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            //Wait some time so the blazor component can be initialized
                            await Task.Delay(2000);
                        }
                    }

                    selectedCont = customer.ProfileDataID;

                    isOpening = true;
                    if (permissionsMethods.isAdmin())
                    {
                        if (DetailsDialog != null)
                        {

                            await DetailsDialog.openDialog(selectedCont, customer.Fullname);
                        }
                    }
                    else
                    {

                        AlertDialogs.openDialog("No Permission", "Only administrators can edit users.");
                    }

                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }

                    isOpening = false;
                }
            }
            catch (Exception ex)
            {
                _ = ex;



                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

                newDisabled = false;

                isDisQB = false;

                isOpening = false;

                if (AlertDialogs != null)
                {
                    AlertDialogs.openDialog("Error", "Please try to open again.");
                }



            }

            // Reached after success or failure, so the edit button is re-enabled either way.
            newDisabled = false;

            isDisQB = false;
        }
    }
    /// <summary>
    /// For admins this only shows and hides the grid spinner. Non-admins get a permission alert.
    /// </summary>
    protected async void EditAdminClicked(CompanyUserData customer)
    {
        if (isOpening == false)
        {
            isOpening = true;

            await mainDataGrid.ShowSpinnerAsync();
            if (permissionsMethods.isAdmin())
            {

            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a user.");
            }

            await mainDataGrid.HideSpinnerAsync();

            isOpening = false;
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

    #endregion


    /// <summary>
    /// Used when the batch component is created, so it starts hidden without changing the Excel and
    /// print buttons.
    /// </summary>
    private async Task initialHideBatch()
    {
        IsBatchVisible = false;

        StateHasChanged();
    }
    /// <summary>
    /// Batch actions and the Excel and print buttons are shown alternately: hiding one set shows
    /// the other.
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
    /// Disposes the held object reference if there is one. The field itself is left set.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {


            ObjectReference?.Dispose();

        }
    }
}
