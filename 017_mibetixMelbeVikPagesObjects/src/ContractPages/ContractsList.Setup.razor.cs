/*
 * Loads the contracts list page once after its first render: reads the window size, refreshes
 * cached permissions, and fetches company, layout, column and rename settings from the server,
 * then restores saved filters and paging from browser local storage before loading the first quick
 * view. The helper methods support this setup. Two of them post field lists to the server and
 * cache the responses in allRenameFields and allRenameFieldsVis, which the per-field lookups then
 * read. Others move column visibility between a settings object, same-named component properties
 * and the grid. Clone and delete first check permissions and render the dialog before opening it.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.Services;
using mibetix.MelbeVik.Pages.Objects.AssetPages;

namespace mibetix.MelbeVik.Pages.Objects.ContractPages;

// Route built once, in ContractsList.razor.cs.
public partial class ContractsList :IAsyncDisposable, IDisposable
{
    
    /// <summary>
    /// Does all setup once, on the first render. Later renders return at once.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender) {

        if (!firstRender) return;

        JSscreen = new ScreenSizeJSInterop(JsRuntime);
        // ReferenceHandler.Preserve makes the serializer read and write $id/$ref metadata, so
        // these options are passed to every call here that deals with such payloads.
        var options = new JsonSerializerOptions {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var d = await JSscreen.getWindowSize();
        windowHeight = d.Height;
        windowWidth = d.Width;

        // Stores this page as the last visited module.
        await localStorage.SetItemAsStringAsync("LastUserModule", "/Objects/ContractPages/ContractsList");
        // The token is set again before each request in this method.
        await httpService.setToken();
        _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options);
        if (_isEnterprise) {
            await httpService.setToken();
            _isHierarchy = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy", options);
        }
        var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");
        await httpService.setToken();
        company = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", options);
        await httpService.setToken();
        var LastUpdated = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate", options);
        // The cached permissions are replaced when none are stored or when their LastUpdated
        // differs from the server's value. Otherwise the cached copy is posted back to the server,
        // and the returned bool is not used.
        if (perms == null || perms.LastUpdated != LastUpdated) {
            await httpService.setToken();
            var PermV = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions", options);
            await localStorage.SetItemAsync<PermissionsMini>("perms", PermV);
        }
        else {
            await httpService.setToken();
            var callAPI = await (await _httpClient.PostAsJsonAsync<PermissionsMini>("/setInitialPermissions", perms, options)).Content.ReadFromJsonAsync<bool>(options);
        }
        await httpService.setToken();
        currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>($"/GetLayouts?panelID=6", options);
        // Keeps a .NET object reference to this component for JavaScript callbacks, then lets the
        // details and create parts render before the slower loading below.
        ObjectReference = DotNetObjectReference.Create(this);
        CanRenderDetails = true;
        CanRenderCreate = true;
        await InvokeAsync(StateHasChanged);
        // CanRender is set true only at the end of a successful load, so the block below runs
        // while the page is not yet marked as rendered.
        if (!CanRender) {
            // Saved column visibility is fetched only on non-mobile platforms, and
            // getColumnVisInit at 84 reads it under the same check.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) {
                await httpService.setToken();
                columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_ContractList>("/GetProfileColumnsVisibilityContract", options);
            }
            await httpService.setToken();
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID="+modName, options);
            // The property names of Customers_Contracts are the field list sent to both rename
            // requests.
            PropertyInfo[] propertiesToPass = typeof(Customers_Contracts).GetProperties();
            List<string> propertiesNames = new List<string>();
            foreach (PropertyInfo property in propertiesToPass) {
                propertiesNames.Add(property.Name);
            }
            await GetRenamedFieldsVis(false, typeof(Customers_Contracts), renameFields, propertiesNames);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) {
                await getColumnVisInit();
            }

            await httpService.setToken();
            profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", options);
            // Regional vocabulary is loaded only when the company has a country; it is what
            // GetRenamedField substitutes into labels.
            if (company.countryID != null) {
                await httpService.setToken();
                regionalVocab = await (await _httpClient.PostAsJsonAsync<long>("/GetRegionalVocabsByID", ((long)company.countryID), options)).Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
            }

            await setContractsCustomersTypes();
            // A saved customer-type filter is restored and marks filters as active.
            int? ContractCustomerTypeValS = await localStorage.GetItemAsync<int?>("rowContractCustomerFiltersContract");
            if (ContractCustomerTypeValS != null) {
                ContractCustomerTypeVal = ContractCustomerTypeValS;
                arefiltersOn = true;
            }

            await loadActionList();
            await loadBatchList();

            await GetRenamedFields("",typeof(Customers_Contracts), regionalVocab, renameFields, propertiesNames);

        }
        // The hierarchy filter exists only for enterprise companies.
        if (_isEnterprise) {
            await setHierarchy();
            int? HierarchyValueS = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersContract");
            if (HierarchyValueS != null) {
                HierarchyVal = Convert.ToInt32(HierarchyValueS);
                arefiltersOn = true;
            }
        }
        // With no saved quick view, the default is "0", which is the "All Contracts" entry built
        // in loadQuickItemList.
        string? quickViewValS = await localStorage.GetItemAsync<string>("QuickViewContract");
        if (quickViewValS != null) {
            QuickViewVal = quickViewValS;
        }
        else {
            QuickViewVal = "0";
        }
        string? rowValS = await localStorage.GetItemAsync<string>("rowFilterContract");
        // A saved page size is used only on desktop platforms with a window wider than 767 pixels.
        // The first time, "10" is saved. Mobile or narrow screens always get 8 rows.
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767) {
            if (rowValS != null) {
                rowVal = rowValS;
                maxResults = Convert.ToInt32(rowVal);
            }
            else {
                rowVal = "10";
                await localStorage.SetItemAsync<string>("rowFilterContract", rowVal);
                maxResults = Convert.ToInt32(rowVal);
            }
        }
        else {
            maxResults = 8;
        }

        // arefiltersOn is reset here. From this point only the filters restored below can set it,
        // whatever the earlier blocks did.
        arefiltersOn = false;
        await setContractTypes();
        string? ContractTypeValS = await localStorage.GetItemAsync<string>("rowContractTypeFiltersContract");
        // Local storage may hold the literal string "null", which is treated as no filter.
        if (ContractTypeValS == "null") {
            ContractTypeValS = null;
        }
        if (ContractTypeValS != null) {
            ContractsTypeVal = ContractTypeValS;
            arefiltersOn = true;
        }
        await setContractsCustomersTypes();
        // The customer-type filter is read again after the reset above, so it counts toward
        // arefiltersOn.
        int? ContractCustomerTypeValS1 = await localStorage.GetItemAsync<int?>("rowContractCustomerFiltersContract");
        if (ContractCustomerTypeValS1 != null) {
            ContractCustomerTypeVal = ContractCustomerTypeValS1;
            arefiltersOn = true;
        }
        await setContractsJobsTypes();
        string? ContractJobTypeValS = await localStorage.GetItemAsync<string>("rowJobTypesFiltersContract");
        if (ContractJobTypeValS == "null") {
            ContractJobTypeValS = null;
        }
        if (ContractJobTypeValS != null) {
            ContractJobTypeVal = ContractJobTypeValS;
            arefiltersOn = true;
        }

        bool? ExpiringValS = await localStorage.GetItemAsync<bool?>("rowExpiringFiltersContracts");
        if (ExpiringValS != null) {
            ExpiringVal = ExpiringValS;
            arefiltersOn = true;
        }
        bool? NotStartedValS = await localStorage.GetItemAsync<bool?>("rowNotStartedFiltersContracts");
        if (NotStartedValS != null) {
            NotStartedVal = NotStartedValS;
            arefiltersOn = true;
        }
        DateTime? StartValues = await localStorage.GetItemAsync<DateTime?>("searchContractsListStartValue");
        if (StartValues != null) {
            StartValue = StartValues;
            // A stored start date outside 1754-01-01..9998-12-30 is replaced, as is a missing one,
            // with four years before now. For example, DateTime.MinValue becomes now minus 4
            // years.
            if (StartValue < new DateTime(1754, 1, 1)) {
                StartValue = DateTime.Now.AddYears(-4);
            }
            if (StartValue > new DateTime(9998, 12, 30)) {
                StartValue = DateTime.Now.AddYears(-4);
            }
        }
        else {
            StartValue = DateTime.Now.AddYears(-4);
        }
        DateTime? EndValues = await localStorage.GetItemAsync<DateTime?>("searchContractsListEndValue");
        if (EndValues != null) {
            EndValue = EndValues;
            // The end date uses the same window, with a fallback of four years after now.
            if (EndValue < new DateTime(1754, 1, 1)) {
                EndValue = DateTime.Now.AddYears(4);
            }
            if (EndValue > new DateTime(9998, 12, 30)) {
                EndValue = DateTime.Now.AddYears(4);
            }
        }
        else {
            EndValue = DateTime.Now.AddYears(4);
        }
        string? _searchText = await localStorage.GetItemAsync<string>("searchTextContracts");
        searchText = _searchText;
        // A stored "null" string or a missing value both become an empty search.
        if (searchText == "null") {
            searchText = null;
        }
        if (searchText == null) {
            searchText = "";
        }
        searchName = searchText;
        // TimeSpan.Days truncates, so 23 hours left gives 0 and counts as expired. When the trial
        // has expired with status 0 and isSub is not true, the grid is emptied and the spinner
        // hidden. When isSub is true in that case, neither branch runs, so no data loads and
        // CanRender keeps its value.
        if ((company.TrialEndDate - DateTime.Now).Days < 1 && company.SubscriptionStatus == 0) {
            if (company.isSub != true) {
                GridData = new ObservableCollection<Customers_Contracts>();
                if (SpinnerObj != null) {
                    await SpinnerObj.HideAsync();
                }
            }
        }
        else {
            // QuickViewVal must hold an integer string such as "0" or "100" for this conversion.
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            CanRender = true;
        }
        StateHasChanged();
    }
   
    // task clone
    public async void callClone(bool args, long? orderID) {
        if (permissionsMethods.Permission.EditContracts) {
            CanRenderClone = true;
            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) {
                // On non-mobile platforms, waits one second after the re-render before CloneDialog
                // is used.
                await Task.Delay(1000);
            }

            CloneDialog.openDialog(orderID);
        }
        else {
            AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contract.");
        }
    }
    /// <summary>
    /// Same flow as callClone, gated on DeleteContracts and using DeleteDialog.
    /// </summary>
    public async void callDelete(bool args, long? orderID) {
        if (permissionsMethods.Permission.DeleteContracts) {
            CanRenderDelete = true;
            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()) {
                await Task.Delay(1000);
            }

            DeleteDialog.openDialog(orderID);
        }
        else {
            AlertDialogs.openDialog("No Permission", "You do not have permission to delete a contract.");
        }
    }
    /// <summary>
    /// Only forwards to the base implementation and awaits nothing.
    /// </summary>
    protected override async void OnAfterRender(bool firstRender) {
        base.OnAfterRender(firstRender);
    }

    /// <summary>
    /// The result comes only from allRenameFieldsVis and value. An entry whose typeName equals
    /// fieldName and whose isUpdated is set supplies its stored value; in every other case value is
    /// returned unchanged. Results depend on GetRenamedFieldsVis having filled the list.
    /// </summary>
    public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName) {

        var fieldNamePull = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
        if (fieldNamePull != null) {
            if (fieldNamePull.isUpdated) {
                return fieldNamePull.value;
            }
            else {
                if (value) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }
        else {
            if (value) {
                return true;
            }
            else {
                return false;
            }
        }
    }
    /// <summary>
    /// A server entry with newValue set wins outright. Otherwise each MergeName in regionalVocab is
    /// replaced by its MergeValue, and braces are stripped when both kinds appear. For example,
    /// "{Customer} Ref" with no matching merge name becomes "Customer Ref". regionalVocab must be
    /// non-null, because it is enumerated.
    /// </summary>
    public string GetRenamedField(string valueF, Type _type, List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName) {

        var fieldNamePull = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
        if (fieldNamePull != null) {
            if (fieldNamePull.newValue) {
                return fieldNamePull.value;
            }
        }


        foreach (mibetix.shared.ModelsAuthCore.RegionalVocab regional in regionalVocab) {
            valueF = valueF.Replace(regional.MergeName, regional.MergeValue);
        }

        if (valueF.Contains('{') && valueF.Contains('}')) {
            valueF = valueF.Replace("{", "").Replace("}", "");
        }

        return valueF;
    }
    public async Task<bool> GetRenamedFields(string value, Type _type, List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames) {
        // The cache is cleared before the request, so lookups made while it is in flight fall back
        // to their defaults.
        allRenameFields.Clear();
        await httpService.setToken();
        renameFieldsDatas datas = new renameFieldsDatas {
            value = value,
            renameFields = renameFields,
            regionalVocab = regionalVocab,
            fieldName = fieldNames,
            typeName = _type.Name
        };
        var options = new JsonSerializerOptions {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // The whole cache is replaced by the server's response for this type and field list.
        allRenameFields = await (await _httpClient.PostAsJsonAsync<renameFieldsDatas>("/GetRenamedFieldsNA", datas, options)).Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(options);

        return true;
    }
    /// <summary>
    /// The visibility counterpart of GetRenamedFields. It fills allRenameFieldsVis, which
    /// GetRenamedFieldVis reads.
    /// </summary>
    public async Task<bool> GetRenamedFieldsVis(bool value, Type _type, List<RenameField> renameFields, List<string> fieldNames)  {
        allRenameFieldsVis.Clear();
        await httpService.setToken();
        renameFieldsData datas = new renameFieldsData {
            value = value,
            renameFields = renameFields,
            fieldName = fieldNames,
            typeName = _type.Name
        };
        var options = new JsonSerializerOptions {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        allRenameFieldsVis = await (await _httpClient.PostAsJsonAsync<renameFieldsData>("/GetRenamedFieldsVisAPINA", datas, options)).Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(options);

        return true;
    }
    /// <summary>
    /// Ids "1" and "2" identify the save-visibility and save-order actions. Items are appended, so
    /// each call adds another pair.
    /// </summary>
    private async Task loadActionList() {
        ActionItems.Add(new DropDownMenuItem() { Id = "1", Text = "Save Column Visibility" });
        ActionItems.Add(new DropDownMenuItem() { Id = "2", Text = "Save Column Order" });
    }
    private async Task loadBatchList() {
        
        batchItems.Add(new DropDownMenuItem() { Id = "0", Text = "Clone" });
        batchItems.Add(new DropDownMenuItem() { Id = "1", Text = "Delete" });
        // The "UnDelete" batch item is added only for admins, and it has no Id.
        if (permissionsMethods.isAdmin()) {
            batchItems.Add(new DropDownMenuItem() { Text = "UnDelete" });
        }
        
       
    }
    /// <summary>
    /// Marks the dropdowns as renderable and keeps the menu open.
    /// </summary>
    public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args) {
        canRenderDropdowns = true;
        args.Cancel = false; // Open or close the DropdownButton menu over click and keydown events based on this argument value.
        shouldClose = false;
    }
    private async void rowsSelectT(SelectEventArgs<mibetix.shared.ModelsEx.MiniCustomer> args) {
        shouldClose = false;
    }
    /// <summary>
    /// Builds the quick-view choices with live counts, for example "All Contracts - 42". The total
    /// is also kept in CCg.
    /// </summary>
    private async Task loadQuickItemList() {
        quickViewData.Clear();
        var data = new List<Filter>();
        await httpService.setToken();
        var options = new JsonSerializerOptions {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
		CancellationToken ct = new();
        var CC = await _httpClient.GetFromJsonAsync<int>("/GetContractsCount", options, ct);
        CCg = CC;
        data.Add(new Filter() { ID = "0", Text = "All Contracts - " + CC });
        // Admins also get the deleted-contracts view, with ID "100".
        if (permissionsMethods.isAdmin()) {
            var Con = await _httpClient.GetFromJsonAsync<int>("/GetInactiveContractsCount", options, ct);
            data.Add(new Filter() { ID = "100", Text = "Deleted Contracts - " + Con });
        }
        quickViewData = data;
        StateHasChanged();
    }
    /// <summary>
    /// Persists the chosen hierarchy under the key that setup reads back.
    /// </summary>
    private async void onRowFilterHierarchyChange(ChangeEventArgs<int?, HierarchyDefinitions> args) {
        await localStorage.SetItemAsync("rowUserHierarchyFiltersContract", args.Value);
    }
    /// <summary>
    /// Copies each value in columnsVisSettings onto the public instance property of this component
    /// with the same name. Settings with no matching property are skipped.
    /// </summary>
    private async Task<bool> getColumnVisInit() {
        foreach(PropertyInfo property in columnsVisSettings.GetType().GetProperties()) {
            var value = property.GetValue(columnsVisSettings);
            string pName = property.Name;
            PropertyInfo fo = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
            if (fo != null) {
                fo.SetValue(this, value);
            }
        }
        return true;
    }
    private async Task saveColumnOrder() {
    }
    private async Task<bool> setColumnOrder() {
        return true;
    }
    /// <summary>
    /// Does nothing unless the grid exists. Each settings property whose name matches a column Uid
    /// is set true if that column is visible and false otherwise. Properties with no matching
    /// column keep their value. The result is then saved to the server with PUT. The method returns
    /// true in all cases.
    /// </summary>
    private async Task<bool> setColumnVisInit() {
        if (mainDataGrid != null) {
            List<GridColumn> visGC = await mainDataGrid.GetVisibleColumnsAsync();
            List<GridColumn> gridC = await mainDataGrid.GetColumnsAsync();
            foreach (PropertyInfo property in columnsVisSettings.GetType().GetProperties()) {
                var value = property.GetValue(columnsVisSettings);
                string pName = property.Name;
                if (gridC.Any(x => x.Uid == pName)) {
                    if (visGC.Any(x => x.Uid == pName)) {
                        bool newVal = true;
                        property.SetValue(columnsVisSettings, newVal);
                    }
                    else {
                        bool newVal = false;
                        property.SetValue(columnsVisSettings, newVal);
                    }
                }
            }
            await httpService.setToken();
            CancellationToken ct = new();
            var options = new JsonSerializerOptions {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var afVal = await (await _httpClient.PutAsJsonAsync<ColumnsVisibility_ContractList>("/saveColumnVisibilityContractListAPI", columnsVisSettings, options, ct)).Content.ReadFromJsonAsync<bool>(options);
        }
        return true;
    }
    /// <summary>
    /// Runs only after a data-source refresh. It saves column visibility when the subscription
    /// status is 0, then waits 200 ms before auto-fitting the columns.
    /// </summary>
    public async void onComplete(ActionEventArgs<Customers_Contracts> Args) {
        if (Args.RequestType == Syncfusion.Blazor.Grids.Action.RefreshDataSource) {
            if (company.SubscriptionStatus == 0) {
                await setColumnVisInit();
            }

            await Task.Delay(200);
            await mainDataGrid.AutoFitColumnsAsync();
            StateHasChanged();
        }
    }
    /// <summary>
    /// The reverse of getColumnVisInit: it copies same-named component property values into
    /// columnsVisSettings without sending them to the server.
    /// </summary>
    private async Task setColumnVisInitOLD() {
        foreach (PropertyInfo property in columnsVisSettings.GetType().GetProperties()) {
            var value = property.GetValue(columnsVisSettings);
            string pName = property.Name;
            PropertyInfo fo = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
            if (fo != null) {
                var val = fo.GetValue(this);
                property.SetValue(columnsVisSettings, val);
            }
        }
    }
}
