/*
 * Event handlers and server loaders for a contacts list shown in a Syncfusion grid. Search,
 * quick-view, paging and filter events save their choices to browser local storage and to fields
 * such as currentPage, maxResults, searchText and HierarchyVal, then call quickViewUpdateAsync.
 * That method runs SearchCurrent to post the query and load one page into GridData, then refreshes
 * the quick-view counts. Flags shared between handlers (shouldClose, butdis, Clicked, isDisQB, the
 * CanRender* switches) control when the filter dropdown may close, when buttons are enabled, and
 * when conditionally rendered dialogs may be opened.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;

namespace mibetix.MelbeVik.Pages.CRM.Contacts;
public partial class ContactsList
{




    /// <summary>
    /// Posts the value, vocabulary, rename rules, field names and the short type name to the
    /// server, and stores the returned list in allRenameFields. The list is cleared first, so
    /// callers reading it during the await see it empty. The method returns true whenever no
    /// exception is thrown.
    /// </summary>
    public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
    {

        allRenameFields.Clear();
        await httpService.setToken();
        CancellationToken CT = new CancellationToken();
        renameFieldsDatas retF = new renameFieldsDatas
        {
            value = value,
            renameFields = renameFields,
            regionalVocab = regionalVocab,
            fieldName = fieldNames,
            typeName = _type.Name,
        };
        // Reference preservation makes the JSON carry $id/$ref metadata, so the server must use
        // the same setting. With case-insensitive matching off, property names must match exactly.
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var response = await _httpClient.PostAsJsonAsync("/GetRenamedFieldsNA", retF, options, CT);
        var dataR = await response.Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(options);
        allRenameFields = dataR;
        return true;

    }

    /// <summary>
    /// Same round trip as GetRenamedFields, but with a boolean value and no regional vocabulary.
    /// The result goes into allRenameFieldsVis.
    /// </summary>
    public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)
    {

        allRenameFieldsVis.Clear();
        await httpService.setToken();
        CancellationToken CT = new CancellationToken();
        renameFieldsData retF = new renameFieldsData
        {
            value = value,
            renameFields = renameFields,
            fieldName = fieldNames,
            typeName = _type.Name,
        };
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var response = await _httpClient.PostAsJsonAsync("/GetRenamedFieldsVisAPINA", retF, options, CT);
        var dataR = await response.Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(options);
        allRenameFieldsVis = dataR;
        return true;

    }
    async Task loadActionList()
    {
        // These menu texts are the keys a handler sees, so renaming one changes which branch it
        // reaches.
        ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Visibility" });
        ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Order" });
    }

    /// <summary>
    /// Builds the batch menu. batchClick dispatches on these exact texts, and UnDelete is added
    /// only for admins because batchClick performs no permission check of its own for it.
    /// </summary>
    async Task loadBatchList()
    {

        batchItems.Add(new DropDownMenuItem() { Text = "Clone" });
        batchItems.Add(new DropDownMenuItem() { Text = "Delete" });
        if (permissionsMethods.isAdmin())
        {
            batchItems.Add(new DropDownMenuItem() { Text = "UnDelete" });
        }

    }

    /// <summary>
    /// Rebuilds the quick-view dropdown from live counts. The IDs "0" and "100" are the modes that
    /// quickViewUpdateAsync and SearchCurrent recognise, for all and deleted contacts.
    /// </summary>
    async Task loadQuickItemList() 
    {
        quickViewData.Clear();
        List<Filter> Data2 = new List<Filter>(); 
        await httpService.setToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        CancellationToken CT = new CancellationToken();
        // The active count is also kept in CCg. The deleted-contacts option and its extra request
        // exist only for admins.
        var responseP = await _httpClient.GetFromJsonAsync<int>("/GetContactsCount", options, CT);
        CCg = responseP;
        Data2.Add(new Filter { ID = "0", Text = "All Contacts - " + responseP.ToString() });

        if (permissionsMethods.isAdmin())
        {
            var responseA = await _httpClient.GetFromJsonAsync<int>("/GetInactiveContactsCount", options, CT);
            Data2.Add(new Filter { ID = "100", Text = "Deleted Contacts - " + responseA.ToString() });
        }
        quickViewData = Data2;


        // This method runs after awaits, outside a normal render cycle, so it asks the component
        // to re-render itself.
        StateHasChanged();
    }

    /// <summary>
    /// Copies each property of columnsVisSettings onto the public instance property of this
    /// component that has the same name. Settings with no matching component property are skipped.
    /// Matching types are required, or SetValue throws.
    /// </summary>
    async Task<bool> getColumnVisInit()
    {

        foreach (var property in columnsVisSettings.GetType().GetProperties())
        {
            var value = property.GetValue(columnsVisSettings);
            string pName = property.Name;

            var childProperty = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty | BindingFlags.GetProperty)
                .FirstOrDefault(v => v.Name == pName);
            if (childProperty != null)
            {
                childProperty.SetValue(this, value);
            }
        }
        return true;
    }

    async Task saveColumnOrder()
    {
        return;
    }

    private async Task<bool> setColumnOrder()
    {


        return true;
    }

    /// <summary>
    /// Saves the grid's current column visibility. Each settings property whose name equals a
    /// column Uid becomes true if that column is visible and false if it is hidden. For example, a
    /// hidden column with Uid "Email" sets Email to false. Properties that match no column keep
    /// their value, and the whole settings object is then PUT to the server. Nothing happens while
    /// the grid reference is null.
    /// </summary>
    private async Task<bool> setColumnVisInit()
    {

        if (mainDataGrid != null)
        {
            List<GridColumn> visGC = await mainDataGrid.GetVisibleColumnsAsync();
            List<GridColumn> GC = await mainDataGrid.GetColumnsAsync();
            var AddressC = AddressColumn;
            foreach (var property in columnsVisSettings.GetType().GetProperties())
            {
                var value1 = property.GetValue(columnsVisSettings);
                string pName = property.Name;
                if (GC.Any(x => x.Uid == pName))
                {
                    if (visGC.Any(x => x.Uid == pName))
                    {
                        bool val = true;
                        property.SetValue(columnsVisSettings, val);
                    }
                    else
                    {
                        bool val = false;
                        property.SetValue(columnsVisSettings, val);
                    }
                }
            }
            await httpService.setToken();
            CancellationToken CT = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PutAsJsonAsync("/saveColumnVisibilityContactListAPI", columnsVisSettings, options, CT);
            bool returnVal = await response.Content.ReadFromJsonAsync<bool>(options);
        }
        return true;
    }
/// <summary>
/// On each grid refresh, accounts with SubscriptionStatus 0 save their visibility settings. The 200
/// ms wait lets the grid finish drawing before its columns are auto-fitted to their content.
/// </summary>
public async void onComplete(ActionEventArgs<MiniCustomerContactSearch> Args)
{
    if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Refresh)
    {
        if (company.SubscriptionStatus == 0)
        {
            await setColumnVisInit();
        }
        await Task.Delay(200);
        await mainDataGrid.AutoFitColumnsAsync();
        StateHasChanged();
    }
}

    /// <summary>
    /// Reverse of getColumnVisInit: reads the same-named public properties of this component back
    /// into columnsVisSettings.
    /// </summary>
    async Task setColumnVisInitOLD()
    {
        var AddressC = AddressColumn;
        foreach (var property in columnsVisSettings.GetType().GetProperties())
        {
            var value1 = property.GetValue(columnsVisSettings);
            string pName = property.Name;

            var childProperty = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty | BindingFlags.GetProperty)
                .FirstOrDefault(v => v.Name == pName);
            if (childProperty != null)
            {
                var valueChild = childProperty.GetValue(this);
                property.SetValue(columnsVisSettings, valueChild);
            }
        }
    }

    /// <summary>
    /// Selecting inside the filter dropdown clears shouldClose, so OnDropDownButtonClose cancels
    /// the dropdown's close and it stays open.
    /// </summary>
    private async void rowsSelect(SelectEventArgs<Filter> args)
    {
        shouldClose = false;
    }
    private async void rowsSelectH(SelectEventArgs<HierarchyDefinitions> args)
    {
        shouldClose = false;
    }

    private async void DatePickerSel(RangeEventArgs args)
    {
        shouldClose = false;
    }

    /// <summary>
    /// IsFiltered is reset by DataBoundHandler after the next bind. shouldClose is set before
    /// Toggle so that OnDropDownButtonClose lets this close go through. Any exception from Toggle
    /// is ignored so the reload still runs.
    /// </summary>
    public async void applyFilters()
    {
        IsFiltered = true;
        shouldClose = true;
        try
        {
            DDfilter.Toggle();
        }
        catch (Exception e)
        {

        }
        StateHasChanged();
        // Convert.ToInt32 turns a missing (null) QuickView entry into 0, so the search falls back
        // to all contacts.
        var quickView = await localStorage.GetItemAsync<string>("QuickView");
        await quickViewUpdateAsync(Convert.ToInt32(quickView));
    }

    /// <summary>
    /// Stores the page size and persists it under rowFilterCont without reloading. The value must
    /// be a numeric string, or Convert.ToInt32 throws.
    /// </summary>
    private async void onRowFilterChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
    {
        maxResults = Convert.ToInt32(args.Value);
        await localStorage.SetItemAsync("rowFilterCont", args.Value);
        maxResults = Convert.ToInt32(args.Value);
        var quickView = await localStorage.GetItemAsync<string>("QuickView");
    }
    /// <summary>
    /// Shows a spinner on the grid, or on the standalone spinner before the grid exists. It then
    /// normalises a null search to empty, resets to page 1, persists the text and reloads the
    /// current quick view.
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

        if (searchText == null)
        {
            searchText = "";
        }
        if (searchText == null)
        {
            searchText = "";
        }
        currentPage = 1;
        await localStorage.SetItemAsync($"searchTextCont", searchText);
        var quickView = await localStorage.GetItemAsync<string>("QuickView");
        if (quickView != null)
        {
            await quickViewUpdateAsync(Convert.ToInt32(quickView));
        }
        else
        {
            // With no stored quick view, the null string converts to 0, so the all-contacts search
            // runs.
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
    public void Input(InputEventArgs args)
    {
        var value = args.Value;
    }

    /// <summary>
    /// Only records the text. The query runs when searchEntity is called.
    /// </summary>
    private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        var value = args.Value;
        searchText = args.Value;

    }
    /// <summary>
    /// Reloads the hierarchy definitions that SearchCurrent looks up by ID when a hierarchy filter
    /// is set.
    /// </summary>
    public async Task setHierarchy()
    {
        await httpService.setToken();
        CancellationToken CT = new CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var data = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", options, CT);
        _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(data);

    }

    /// <summary>
    /// Refreshes the selection from the grid, then acts by the clicked item's text.
    /// </summary>
    public async void batchClick(MenuEventArgs args)
    {
        if (mainDataGrid != null)
        {
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
        }
        if (args.Item.Text == "Clone")
        {
            if (permissionsMethods.Permission.EditContacts)
            {
                if (selectedConts.Count > 0)
                {
                    // The dialog component is rendered only after its CanRender flag is set. The
                    // re-render and one-second wait give the component time to render and attach
                    // its reference before openDialog is called.
                    CanRenderClone = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(1000);
                    CloneDialog.openDialog();
                }
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
            }
        }
        if (args.Item.Text == "Delete")
        {
            if (permissionsMethods.Permission.DeleteContacts) 
            {
                if (selectedConts.Count > 0)
                {
                    CanRenderDelete = true;
                    await InvokeAsync(StateHasChanged);
                    await Task.Delay(1000);
                    // Quick view "100" lists deleted contacts, so Delete is refused there.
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
            AlertDialogs.openDialog("No Permission", "You do not have permission to delete a contact.");
        }
        }
        // Sends the selected contacts to be restored. A false reply shows the toast. In either
        // case the page resets to 1, the batch menu hides and the current quick view reloads.
        if (args.Item.Text == "UnDelete")
        {
            if (selectedConts.Count > 0)
            {
                await httpService.setToken();
                CancellationToken CT = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await _httpClient.PutAsJsonAsync("/UnDeleteContacts", selectedConts, options, CT);
                var data = await response.Content.ReadFromJsonAsync<bool>(options);
                if (!data)
                {
                    await this.ToastObj2.ShowAsync();
                }
                currentPage = 1;
                await hideBatch();
                await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                StateHasChanged();
            }
        }
    }

    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }


    /// <summary>
    /// Only modes 0, 1 and 100 run a search. Any other value leaves the grid unchanged, though the
    /// quick-view counts are still reloaded.
    /// </summary>
    private async Task quickViewUpdateAsync(int val)
    {
        if (val == 0)
        {
            await SearchCurrent(val);
        }
        if (val == 1)
        {
            await SearchCurrent(val);
        }
        if (val == 100)
        {
            await SearchCurrent(val);
        }
        await loadQuickItemList();
    }

    /// <summary>
    /// Only persists the hierarchy choice. It takes effect on the next search through HierarchyVal.
    /// </summary>
    private async void onRowFilterHierarchyChange(ChangeEventArgs<int?, HierarchyDefinitions> args)
    {
        await localStorage.SetItemAsync($"rowUserHierarchyFiltersCont", args.Value);
    }
    private async void quickViewChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter> args)
    {
        // hasRendered stays false until DataBoundHandler runs for the new data.
        hasRendered = false;
        await localStorage.SetItemAsync($"QuickView", args.Value);
        await quickViewUpdateAsync(Convert.ToInt32(args.Value));
    }

    /// <summary>
    /// Cancels every close of the filter dropdown while shouldClose is false. An allowed close
    /// resets the flag, so each close must be enabled again explicitly.
    /// </summary>
    public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
    {
        if (!shouldClose)
        {
            args.Cancel = true;
        }
        else
        {
            shouldClose = false;
        }
    }

    public void OnDropDownListOpen(BeforeOpenEventArgs args)
    {

    }
    /// <summary>
    /// The page handlers set currentPage and reload the stored quick view. butdis disables the
    /// paging buttons until DataBoundHandler or listBoxRender clears it.
    /// </summary>
    public async void pageClick(int PageN)
    {
        currentPage = PageN;
        var quickView = await localStorage.GetItemAsync<string>("QuickView");
        await quickViewUpdateAsync(Convert.ToInt32(quickView));
    }

    private async void MoveFirst()
    {
        butdis = true;
        currentPage = 1;
        var quickView = await localStorage.GetItemAsync<string>("QuickView");
        await quickViewUpdateAsync(Convert.ToInt32(quickView));
    }
    private async void MoveBack()
    {
        butdis = true;
        currentPage -= 1;
        var quickView = await localStorage.GetItemAsync<string>("QuickView");
        await quickViewUpdateAsync(Convert.ToInt32(quickView));
    }
    private async void MoveNext()
    {
        butdis = true;
        currentPage += 1;
        var quickView = await localStorage.GetItemAsync<string>("QuickView");
        await quickViewUpdateAsync(Convert.ToInt32(quickView));
    }
    private async void MoveLast()
    {
        butdis = true;
        // noPages comes from SearchCurrent and is rounded to a whole number there before
        // conversion.
        currentPage = Convert.ToInt32(noPages);
        var quickView = await localStorage.GetItemAsync<string>("QuickView");
        await quickViewUpdateAsync(Convert.ToInt32(quickView));
    }


    /// <summary>
    /// Builds the search request from the shared filter fields, posts it, and fills entityData,
    /// totalCount, noPages, pages and GridData. arefiltersOn turns on whenever HierarchyVal is set,
    /// even if no matching definition is found and null is sent.
    /// </summary>
    async Task SearchCurrent(int searchMode)
    {
        pages = new List<int>();
        arefiltersOn = false;
        HierarchyDefinitions? hierarchyVal = null;
        if (HierarchyVal != null)
        {
            hierarchyVal = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }
        getContactsModel args = new getContactsModel
        {
            searchText = searchText,
            HierarchyVal = hierarchyVal,
            searchMode = searchMode,
            parentCustomerID = null,
            letterNumFilter = null,
            pageNumber = currentPage,
            MaxResults = maxResults,
        };
        await httpService.setToken();
        CancellationToken CT = new CancellationToken();
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var response = await _httpClient.PostAsJsonAsync("/GetContactsAPIMini", args, options, CT);
        var retData = await response.Content.ReadFromJsonAsync<getContactsMiniModelRet>(options);
        // Each non-null spare dropdown ID is resolved to its display name one awaited call at a
        // time. A page with many filled dropdowns therefore makes that many sequential lookups.
        foreach (var cs in retData.contacts ?? new List<MiniCustomerContactSearch>())
        {
            if (cs.SpareDropDown1 != null)
            {
                cs.SpareDropDown1v = await getDropDownName(cs.SpareDropDown1.Value);
            }
            if (cs.SpareDropDown2 != null)
            {
                cs.SpareDropDown2v = await getDropDownName(cs.SpareDropDown2.Value);
            }
            if (cs.SpareDropDown3 != null)
            {
                cs.SpareDropDown3v = await getDropDownName(cs.SpareDropDown3.Value);
            }
            if (cs.SpareDropDown4 != null)
            {
                cs.SpareDropDown4v = await getDropDownName(cs.SpareDropDown4.Value);
            }
        }
        // A missing contact list is stored as empty, so the grid and the page count below still
        // work.
        if (retData.contacts == null)
        {
            retData.contacts = new List<MiniCustomerContactSearch>();
        }
        entityData = retData.contacts;
        totalCount = retData.totalCount;

        // The quotient is rounded toward positive infinity. pages then holds 1 through noPages for
        // the pager. maxResults must be non-zero, or the division throws.
        decimal totalPages = totalCount / maxResults;
        noPages = Math.Round(totalPages, 0, System.MidpointRounding.ToPositiveInfinity);
        for (int i = 1; i <= noPages; i++)
        {
            pages.Add(i);
        }

        GridData = new ObservableCollection<MiniCustomerContactSearch>(entityData);
    }



    /// <summary>
    /// The spinner shown here is hidden by DataBoundHandler once data is bound.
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
    public async void batchCreated()
    {
        await initialHideBatch();
    }
    public int pager { get; set; }

    /// <summary>
    /// Closes the filter dropdown without applying anything, using the same shouldClose handshake
    /// as applyFilters.
    /// </summary>
    public async void closeFilters()
    {
        shouldClose = true;
        try
        {
            DDfilter.Toggle();
        }
        catch (Exception e)
        {

        }
    }
    /// <summary>
    /// canRenderDropdowns lets the filter contents render only after the first open.
    /// </summary>
    public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
    {
        canRenderDropdowns = true;
        args.Cancel = false;
        shouldClose = false;

    }
    /// <summary>
    /// Runs after each data bind. The column-chooser dialog, found by the grid ID plus "_ccdlg", is
    /// paged through JS at 20 rows for enterprise and 10 otherwise, and JS failures are ignored. It
    /// then clears the one-shot render and filter flags, enables the New and paging buttons, and
    /// hides the grid spinner.
    /// </summary>
    private async void DataBoundHandler()
    {
        int pageSize = 10;
        if (_isEnterprise)
        {
            pageSize = 20;
        }
        else
        {
            pageSize = 10;
        }
        try
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.Columnchooser(pageSize, mainDataGrid.ID + "_ccdlg");
        }
        catch (Exception e)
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
        hasRendered = true;
        StateHasChanged();
        await mainDataGrid.HideSpinnerAsync();
    }

    /// <summary>
    /// New is disabled while the create dialog renders and opens, so repeated clicks cannot start a
    /// second open.
    /// </summary>
    public async void newEntity()
    {
        newDisabled = true;
        CanRenderCreate = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(1000);
        CreateDialog.openDialog();
        newDisabled = false;
        await InvokeAsync(StateHasChanged);
    }


    public async void listBoxRender()
    {
        butdis = false;
    }

    private async void wrapClose(bool args)
    {
        canshowSub = false;
        StateHasChanged();
    }

    /// <summary>
    /// On the standalone list's first creation, this hides the spinner and enables the New and
    /// paging buttons once.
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
    /// Paid subscriptions (status non-zero) open the column chooser at offset 50, 100. Otherwise
    /// the subscription dialog is rendered and then opened after the same one-second wait used for
    /// the other dialogs.
    /// </summary>
    public async void columnSelection(ClickEventArgs args)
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
            await Task.Delay(1000);
            wrapSub.openDialog("Subscription Required to select Grid Columns", true, false);
        }


    }
    /// <summary>
    /// The spinner is hidden only after the export call returns.
    /// </summary>
    public async void excelEx(ClickEventArgs args)
    {
        if (mainDataGrid != null)
        {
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

    protected void onOpen(string url)
    {

        // A null URL becomes the empty relative URI, which NavigationManager resolves to the app's
        // base address.
        uriHelper.NavigateTo(url ?? "", false);
    }
    /// <summary>
    /// Clicked is set by the Down/DownL mouse handlers on elements inside a row. One pending click
    /// cancels this row selection, then the flag is cleared.
    /// </summary>
    private async void TriggerOpenB(RowSelectingEventArgs<MiniCustomerContactSearch> args)
    {
        if (Clicked == true)
        {
            args.Cancel = true;
            Clicked = false;
        }
        if (args.IsCtrlPressed != true && args.IsShiftPressed != true)
        {
        }
    }
    /// <summary>
    /// Any selection shows the batch menu in place of the Excel and print buttons.
    /// </summary>
    private async void RowSel(RowSelectEventArgs<MiniCustomerContactSearch> args)
    {
        if (args.Data is not null)
        {
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
            await showBatch();
        }
    }

    private async void RowDeSel(RowDeselectEventArgs<MiniCustomerContactSearch> args)
    {
        // The batch menu hides only when the last selected row is deselected.
        TotalValue = (await mainDataGrid.GetSelectedRowIndexesAsync()).ToArray();
        if (TotalValue.Count() == 0)
        {
            await hideBatch();
        }
    }
    /// <summary>
    /// isDisQB blocks a second open while one is running, and isOpening guards the dialog call
    /// itself. The details dialog is rendered first and, except on Android and iOS, given two
    /// seconds to attach before it is opened with the contact's ID and name. On an exception the
    /// flags are reset and the user is asked to try again.
    /// </summary>
    protected async void EditClicked(MiniCustomerContactSearch contact)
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
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.ShowAsync();
                    }
                    CanRenderDetails = true;
                    await InvokeAsync(StateHasChanged);
                    if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                    {
                        await Task.Delay(2000);
                    }
                    isOpening = true;
                    selectedCont = contact.ContactID;
                    if (DetailsDialog != null)
                    {

                        await DetailsDialog.openDialog(selectedCont, contact.Fullname);

                    }
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    isOpening = false;
                }
            }
            catch (Exception e)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

                newDisabled = false; isDisQB = false; isOpening = false;
                AlertDialogs.openDialog("Error", "Please try to open again.");

            }
            newDisabled = false;
            isDisQB = false;
        }
    }

    /// <summary>
    /// Reloads the hierarchy definitions and clears the hierarchy and search filters in memory and
    /// in local storage. No search is run, so the grid keeps its rows until the next reload.
    /// </summary>
    public async void clearFilters()
    {

        await setHierarchy();
        await localStorage.SetItemAsync("rowUserHierarchyFiltersCont", (int?)null);
        HierarchyVal = null;
        await localStorage.SetItemAsync("searchTextCont", (String)null);
        searchText = "";
        searchName = searchText;
        arefiltersOn = false;
        StateHasChanged();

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
    async Task initialHideBatch()
    {
        IsBatchVisible = false;
        StateHasChanged();
    }

    /// <summary>
    /// The batch menu and the Excel/print buttons are shown as alternatives: hideBatch restores the
    /// export buttons, and showBatch hides them.
    /// </summary>
    async Task hideBatch()
    {
        IsBatchVisible = false;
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

    /// <summary>
    /// Releases ObjectReference if one was created.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
