/*
 * Handles the filter, search, paging and batch-menu events of the assets list grid. Filter
 * dropdown handlers store each choice in browser local storage, while searchEntity,
 * quickViewChange, pageClick and the Move methods all reload through quickViewUpdateAsync, which
 * calls SearchCurrent and then loadQuickItemList. SearchCurrent turns the component's filter
 * fields, searchText, maxResults and currentPage into one /GetAssets request and replaces
 * GridData, noPages and pages from the reply. The quick-view mode is read back from the
 * "QuickViewAss" key on each reload, so it must be stored before paging or searching relies on it.
 * The select handlers and OnDropDownButtonClose share shouldClose to keep the filter menu open
 * while choices are made.
 */
#nullable enable
namespace mibetix.MelbeVik.Pages.Objects.AssetPages;

using global::Blazored.LocalStorage;
using global::Syncfusion.Blazor.DropDowns;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.SymbolStore;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

public partial class AssetsList : global::Microsoft.AspNetCore.Components.ComponentBase
{
    /// <summary>
    /// Copies values from this component's public instance properties into columnsVisSettings,
    /// matching by property name. A settings property with no same-named component property keeps
    /// its current value. The body has no await, so it completes synchronously.
    /// </summary>
    async Task setColumnVisInitOLD()
    {
        ColumnsVisibility_AssetsList data = this.columnsVisSettings;
        foreach (PropertyInfo prop in data.GetType().GetProperties())
        {
            var pType = prop.GetValue(this.columnsVisSettings);
            String pName = prop.Name;
            // The component's property list is fetched again for every settings property; if the
            // matched value's type does not fit the settings property, PropertyInfo.SetValue
            // throws.
            PropertyInfo? prf = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.GetProperty).FirstOrDefault(v => v.Name == pName);
            if (prf != null)
            {
                dynamic? tval = prf.GetValue(this);
                prop.SetValue(this.columnsVisSettings, tval);
            }
        }
    }

    /// <summary>
    /// Sets the page size from the selected value and stores it under "rowFilterAss", but does not
    /// reload; the new size takes effect on the next SearchCurrent. A null value converts to 0 and
    /// a non-numeric one throws FormatException.
    /// </summary>
    private async void onRowFilterChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<String, Filter> args)
    {
        maxResults = Convert.ToInt32(args.Value);
        await localStorage.SetItemAsync<string>("rowFilterAss", args.Value);
        maxResults = Convert.ToInt32(args.Value);

        string? QVal = await localStorage.GetItemAsync<string>("QuickViewAss");
    }

    /// <summary>
    /// Only clears shouldClose so OnDropDownButtonClose keeps the menu open after this event.
    /// </summary>
    private async void onRowUsersChange()
    {
        shouldClose = false;
    }

    /// <summary>
    /// A non-zero user id is looked up through /GetProfileDataByIdAsync and its ProfileDataID is
    /// stored under "rowUserFiltersAss"; zero stores null instead. setUsers reads this key back to
    /// rebuild UsersL.
    /// </summary>
    private async void onRowUsersChange(Int32 args)
    {
        if (args != 0)
        {
            await httpService.setToken();
            // Names are matched case-sensitively and Preserve writes and expects $id/$ref
            // metadata, so the server must use the same reference format. Every request in this
            // file builds the same options.
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", args, options);
            ProfileData pdM = await response.Content.ReadFromJsonAsync<ProfileData>(options);
            await localStorage.SetItemAsync<int?>("rowUserFiltersAss", pdM.ProfileDataID);
        }
        else
        {
            await localStorage.SetItemAsync<int?>("rowUserFiltersAss", null);
        }
    }

    /// <summary>
    /// Only stores the selected type id; SearchCurrent filters on the AssetTypeVal field, not on
    /// this stored value.
    /// </summary>
    private async void onRowFilterAssetTypesChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<String, Assets_Types> args)
    {
        await localStorage.SetItemAsync("rowAssetTypeFiltersAss", args.Value);
    }

    private async void onRowFilterAssetSubTypesChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<String, Assets_SubTypes> args)
    {
        await localStorage.SetItemAsync("rowAssetSubTypeFiltersAss", args.Value);
    }

    /// <summary>
    /// This and the handlers below store a nullable bool where null means no filter. In
    /// SearchCurrent a null value leaves arefiltersOn untouched and is sent as an empty string.
    /// </summary>
    private async void onRowFilterOnRepairChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowOnRepairsFiltersAss", args.Value);
    }

    private async void onRowFilterOnSiteChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowOnSiteFiltersAss", args.Value);
    }

    private async void onRowFilterOnHireChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowOnHireFiltersAss", args.Value);
    }

    private async void onRowFilterIsVehicleChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowIsVehicleFiltersAss", args.Value);
    }

    private async void onRowFilterIsEquipmentChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowIsEquipmentFiltersAss", args.Value);
    }

    private async void onRowFilterInWarrantyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowInWarrantyFiltersAss", args.Value);
    }

    private async void onRowFilterInOtherWarrantyChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<bool?, BoolFilter> args)
    {
        await localStorage.SetItemAsync("rowInOtherWarrantyFiltersAss", args.Value);
    }

    /// <summary>
    /// Shows a spinner, resets to page 1, stores the search text and reloads with the stored quick
    /// view. If mainDataGrid is null, the spinner is SpinnerObj instead of the grid's.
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
        // A null search text is stored and sent as "" so the key and request always carry a
        // string.
        if (searchText == null)
        {
            searchText = "";
        }
        await localStorage.SetItemAsync("searchTextAss", searchText);
        string? QVal = await localStorage.GetItemAsync<string>("QuickViewAss");
        if (QVal != null)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QVal));
        }
        else
        {
            // With no stored quick view, QVal is null and Convert.ToInt32(null) returns 0, so this
            // branch reloads in mode 0 after setting rowVal to "10".
            this.rowVal = "10";
            await quickViewUpdateAsync(Convert.ToInt32(QVal));
        }

        // The grid is checked again rather than reusing the first result, so if mainDataGrid was
        // assigned during the reload its spinner is the one hidden.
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
    }

    /// <summary>
    /// Only records the text; nothing is queried until searchEntity runs.
    /// </summary>
    private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        string currentValue = args.Value;
        searchText = args.Value;
    }
    /// <summary>
    /// Dispatches on the clicked menu item's text, and each branch is a separate if that matches at
    /// most one item. The selection is refreshed from the grid when it exists; otherwise the
    /// previous selectedConts is used.
    /// </summary>
    public async void batchClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {
        if (mainDataGrid != null)
        {
            selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
        }

        if (args.Item.Text == "Clone")
        {
            if (permissionsMethods.Permission.EditAssets)
            {
                if (selectedConts.Count > 0)
                {
                    // CanRenderClone is set and a render is requested before openDialog. Outside
                    // Android and iOS a one-second delay comes between the render and the call.
                    CanRenderClone = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    CloneDialog.openDialog();
                }
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a asset.");
            }
        }
        if (args.Item.Text == "Delete")
        {
            if (permissionsMethods.Permission.DeleteAssets)
            {
                if (selectedConts.Count > 0)
                {
                    CanRenderDelete = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    // Quick view "100" is the mode passed to SearchCurrent(100); with that view
                    // active the delete dialog is not opened and an alert is shown instead.
                    if (this.QuickViewVal == "100")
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
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a asset.");
            }
        }
        // Unlike the other items there is no permission check here. With a selection, the records
        // are sent to /UnDeleteAssets. In every case the list then returns to page 1, the batch
        // menu is hidden, and the current QuickViewVal is reloaded.
        if (args.Item.Text == "UnDelete")
        {
            if (selectedConts.Count > 0)
            {
                await httpService.setToken();
                JsonSerializerOptions options = new()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await _httpClient.PutAsJsonAsync("/UnDeleteAssets", selectedConts, options);
                Boolean worked = await response.Content.ReadFromJsonAsync<bool>(options);
            }
            currentPage = 1;
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(this.QuickViewVal));
            StateHasChanged();
        }
        // Sends the selected records to /SetMobileAccessA with allow true; "Hide on Mobile" sends
        // the same request with allow false. Neither branch reloads the grid.
        if (args.Item.Text == "Allow on Mobile")
        {
            if (permissionsMethods.Permission.EditAssets)
            {
                if (selectedConts.Any())
                {
                    setMobileAccessAData sd = new()
                    {
                        allow = true,
                        cs = selectedConts
                    };
                    await httpService.setToken();
                    JsonSerializerOptions options = new()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var response = await _httpClient.PutAsJsonAsync("/SetMobileAccessA", sd, options);
                    Boolean worked = await response.Content.ReadFromJsonAsync<bool>(options);
                }
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a asset.");
            }
        }
        if (args.Item.Text == "Hide on Mobile")
        {
            if (permissionsMethods.Permission.EditAssets)
            {
                if (selectedConts.Any())
                {
                    setMobileAccessAData sd = new()
                    {
                        allow = false,
                        cs = selectedConts
                    };
                    await httpService.setToken();
                    JsonSerializerOptions options = new()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var response = await _httpClient.PutAsJsonAsync("/SetMobileAccessA", sd, options);
                    Boolean worked = await response.Content.ReadFromJsonAsync<bool>(options);
                }
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to edit a asset.");
            }
        }
    }

    /// <summary>
    /// Both dialog-close callbacks only re-render; the bool argument is not read.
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
    /// Only modes 0, 1, 2 and 100 run a query; any other value, such as 5, skips SearchCurrent but
    /// still calls loadQuickItemList.
    /// </summary>
    private async Task quickViewUpdateAsync(Int32 val)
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
        if (val == 100)
        {
            await SearchCurrent(100);
        }
        await loadQuickItemList();
    }

    /// <summary>
    /// The mode is stored before the reload because pageClick, the Move methods and searchEntity
    /// read it back from "QuickViewAss". hasRendered stays false until DataBoundHandler sets it
    /// again.
    /// </summary>
    private async void quickViewChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<String, Filter> args)
    {
        hasRendered = false;
        currentPage = 1;
        await localStorage.SetItemAsync<string>("QuickViewAss", args.Value);
        await quickViewUpdateAsync(Convert.ToInt32(args.Value));
    }

    /// <summary>
    /// Cancels the menu close unless shouldClose is true. An allowed close resets shouldClose to
    /// false, so the next close is cancelled again unless something sets it first.
    /// </summary>
    public void OnDropDownButtonClose(Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs args)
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

    /// <summary>
    /// Rebuilds UsersL with exactly one entry: the stored user's profile mapped into a MiniUser, or
    /// an empty MiniUser when no user filter is stored. Clearing first stops repeated calls from
    /// adding duplicates.
    /// </summary>
    public async Task setUsers()
    {
        int? rowUsersFilter = await localStorage.GetItemAsync<int?>("rowUserFiltersAss");
        UsersL.Clear();
        if (rowUsersFilter.HasValue)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PostAsJsonAsync("/GetProfileDataByIdAsync", Convert.ToInt32(rowUsersFilter), options);
            ProfileData pdM = await response.Content.ReadFromJsonAsync<ProfileData>(options);
            MiniUser u1 = new MiniUser();
            u1.ProfileDataID = pdM.ProfileDataID;
            u1.Fullname = pdM.Fullname;
            u1.WorkPhone = pdM.WorkPhone;
            UsersL.Add(u1);
        }
        else
        {
            UsersL.Add(new MiniUser());
        }
    }

    /// <summary>
    /// Loads the hierarchy definitions that SearchCurrent searches by HierarchyDefinitionID. If the
    /// response body is JSON null, the ObservableCollection constructor throws
    /// ArgumentNullException.
    /// </summary>
    public async Task setHierarchy()
    {
        await httpService.setToken();
        JsonSerializerOptions options = new()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        List<HierarchyDefinitions>? hd = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", options);
        _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(hd);
    }

    /// <summary>
    /// Loads the asset types that SearchCurrent searches by AssetTypeID. A selected id missing from
    /// this list results in a null type in the request.
    /// </summary>
    public async Task setAssetTypes()
    {
        await httpService.setToken();
        JsonSerializerOptions options = new()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        List<Assets_Types>? astbyd = await _httpClient.GetFromJsonAsync<List<Assets_Types>>("/GetAssetTypes", options);
        _assetTypes = new ObservableCollection<Assets_Types>(astbyd);
    }

    /// <summary>
    /// Loads the asset subtypes that SearchCurrent searches by AssetSubTypeID, in the same way as
    /// setAssetTypes.
    /// </summary>
    public async Task setAssetSubTypes()
    {
        await httpService.setToken();
        JsonSerializerOptions options = new()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        List<Assets_SubTypes>? asstbyd = await _httpClient.GetFromJsonAsync<List<Assets_SubTypes>>("/GetAssetSubTypes", options);
        _assetSubTypes = new ObservableCollection<Assets_SubTypes>(asstbyd);
    }

    /// <summary>
    /// Each select handler, including the date range picker, clears shouldClose so the filter menu
    /// stays open while a value is chosen.
    /// </summary>
    private async void rowsSelect(Syncfusion.Blazor.DropDowns.SelectEventArgs<Filter> args)
    {
        shouldClose = false;
    }
    private async void rowsSelectT(Syncfusion.Blazor.DropDowns.SelectEventArgs<Assets_Types> args)
    {
        shouldClose = false;
    }
    private async void rowsSelectST(Syncfusion.Blazor.DropDowns.SelectEventArgs<Assets_SubTypes> args)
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
    private async void DatePickerSel(Syncfusion.Blazor.Calendars.RangePickerEventArgs<DateTime?> args)
    {
        shouldClose = false;
    }
    /// <summary>
    /// Lists the customer type names, dropping any that contain "None", and numbers them from 1 as
    /// strings. Enum.GetNames orders by underlying value, so for members A, None, B the result is
    /// ("1", A) and ("2", B). The IDs are list positions, not enum values.
    /// </summary>
    public async Task<ObservableCollection<custTypeEnumStrings>> GetCustomerTypes()
    {
        var allNames = Enum.GetNames(typeof(mibetix.shared.ModelsCore.Customers.CustomerTypeEnum)).ToList();
        ObservableCollection<mibetix.shared.ModelsCore.Customers.CustomerTypeEnum> custEnums = new ObservableCollection<mibetix.shared.ModelsCore.Customers.CustomerTypeEnum>();
        allNames.Where(e => !e.Contains("None")).ToList().ForEach(x =>
        {
            custEnums.Add((mibetix.shared.ModelsCore.Customers.CustomerTypeEnum)Enum.Parse(typeof(mibetix.shared.ModelsCore.Customers.CustomerTypeEnum), x, true));
        });

        ObservableCollection<custTypeEnumStrings> custtypeenumstr = new ObservableCollection<custTypeEnumStrings>();
        int counter = 1;
        foreach (mibetix.shared.ModelsCore.Customers.CustomerTypeEnum item in custEnums)
        {
            custTypeEnumStrings ct = new custTypeEnumStrings();
            ct.ID = counter.ToString();
            ct.Text = item.ToString();
            custtypeenumstr.Add(ct);
            counter++;
        }
        return custtypeenumstr;
    }

    public void OnDropDownListOpen(Syncfusion.Blazor.DropDowns.BeforeOpenEventArgs args)
    {
    }

    public int pager { get; set; }

    /// <summary>
    /// Moves to the clicked page and reloads in the stored quick-view mode.
    /// </summary>
    public async void pageClick(int PageN)
    {
        currentPage = PageN;
        string? QVal = await localStorage.GetItemAsync<string>("QuickViewAss");
        await quickViewUpdateAsync(Convert.ToInt32(QVal));
    }

    /// <summary>
    /// butdis disables the navigation buttons until DataBoundHandler or a list-box event clears it
    /// after the reload.
    /// </summary>
    private async void MoveFirst()
    {
        butdis = true;
        currentPage = 1;
        string? QVal = await localStorage.GetItemAsync<string>("QuickViewAss");
        await quickViewUpdateAsync(Convert.ToInt32(QVal));
    }
    private async void MoveBack()
    {
        butdis = true;
        // The page is changed by one with no bounds check in this method.
        currentPage = currentPage - 1;
        string? QVal = await localStorage.GetItemAsync<string>("QuickViewAss");
        await quickViewUpdateAsync(Convert.ToInt32(QVal));
    }
    private async void MoveNext()
    {
        butdis = true;
        currentPage = currentPage + 1;
        string? QVal = await localStorage.GetItemAsync<string>("QuickViewAss");
        await quickViewUpdateAsync(Convert.ToInt32(QVal));
    }
    private async void MoveLast()
    {
        butdis = true;
        // noPages comes from the last SearchCurrent, so this jumps to the last page of that
        // result.
        currentPage = Convert.ToInt32(this.noPages);
        string? QVal = await localStorage.GetItemAsync<string>("QuickViewAss");
        await quickViewUpdateAsync(Convert.ToInt32(QVal));
    }

    /// <summary>
    /// Builds and sends the /GetAssets query for the given mode and rebuilds the paging data from
    /// the reply. arefiltersOn starts false and becomes true when any filter field is set, even if
    /// its lookup then finds nothing.
    /// </summary>
    private async System.Threading.Tasks.Task SearchCurrent(int mode)
    {
        this.pages = new List<int>();
        this.arefiltersOn = false;

        Assets_Types? astVal = null;
        if (this.AssetTypeVal != null)
        {
            // AssetTypeVal is converted to an int for each comparison; an id not in _assetTypes
            // leaves astVal null while arefiltersOn is still set.
            astVal = _assetTypes.FirstOrDefault(x => x.AssetTypeID == Convert.ToInt32(this.AssetTypeVal));
            arefiltersOn = true;
        }

        Assets_SubTypes? asstVal = null;
        if (this.AssetSubTypeVal != null)
        {
            asstVal = _assetSubTypes.FirstOrDefault(x => x.AssetSubTypeID == Convert.ToInt32(this.AssetSubTypeVal));
            arefiltersOn = true;
        }

        if (this.OnRepairVal != null)
        {
            arefiltersOn = true;
        }

        if (this.OnSiteVal != null)
        {
            arefiltersOn = true;
        }

        if (this.OnHireVal != null)
        {
            arefiltersOn = true;
        }

        if (this.IsVehicleVal != null)
        {
            arefiltersOn = true;
        }

        if (this.IsEquipmentVal != null)
        {
            arefiltersOn = true;
        }

        if (this.InWarrantyVal != null)
        {
            arefiltersOn = true;
        }

        if (this.InOtherWarrantyVal != null)
        {
            arefiltersOn = true;
        }

        HierarchyDefinitions? hDef = null;
        // HierarchyVal is matched directly against HierarchyDefinitionID, with no conversion
        // needed.
        if (this.HierarchyVal.HasValue)
        {
            hDef = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == this.HierarchyVal);
            arefiltersOn = true;
        }

        // The bool filters are sent as strings: "True", "False", or "" when null. parentCustomerID
        // and custAdd are always null from this list.
        getAssetsData asd = new()
        {
            searchText = this.searchText,
            hd = hDef,
            searchMode = mode,
            MaxResults = maxResults,
            asstyp = astVal,
            asssubtyp = asstVal,
            onRepairFilter = this.OnRepairVal.ToString(),
            onSiteFilter = this.OnSiteVal.ToString(),
            onHireFilter = this.OnHireVal.ToString(),
            isVehicleFilter = this.IsVehicleVal.ToString(),
            isEquipmentFilter = this.IsEquipmentVal.ToString(),
            inWarrantyFilter = this.InWarrantyVal.ToString(),
            inOtherWarrantyFilter = this.InOtherWarrantyVal.ToString(),
            updatedDateFilterFrom = this.StartValue,
            updatedDateFilterTo = this.EndValue,
            parentCustomerID = null,
            custAdd = null,
            pageNumber = currentPage
        };
        await httpService.setToken();
        JsonSerializerOptions options = new()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var response = await _httpClient.PostAsJsonAsync("/GetAssets", asd, options);
        getAssetsDataRet d = await response.Content.ReadFromJsonAsync<getAssetsDataRet>(options);

        // asss holds the current page of assets and pagen is used as the total result count for
        // the page calculation.
        this.entityData = d.asss;
        totalCount = d.pagen;
        // Integer division is avoided as totalCount is a decimal. For example, 45 results at 10
        // per page gives 4.5, which rounds toward positive infinity to 5 pages.
        decimal mod = totalCount / this.maxResults;
        this.noPages = Math.Round(mod, 0, System.MidpointRounding.ToPositiveInfinity);

        // Fills pages with 1 through noPages, for example 1 to 5 when noPages is 5, and leaves it
        // empty when there are no results.
        for (Int32 j = 1; j <= noPages; j++)
        {
            this.pages.Add(j);
        }

        // Replaces GridData with a new collection instead of changing the old one in place.
        GridData = new ObservableCollection<Assets>(entityData);
    }

    /// <summary>
    /// Shows the grid spinner and marks the first render; DataBoundHandler later clears
    /// InitialRender and hides the spinner.
    /// </summary>
    public async void Created()
    {
        await mainDataGrid.ShowSpinnerAsync();

        try
        {
            this.InitialRender = true;
        }
        catch (Exception ex)
        { }
    }

    public async void searchBoxCreated()
    {
    }

    /// <summary>
    /// Hides the batch menu as soon as it is created.
    /// </summary>
    public async void batchCreated()
    {
        await initialHideBatch();
    }

    /// <summary>
    /// Runs after the grid binds data. It passes 20 for enterprise accounts and 10 otherwise to the
    /// column chooser script for the dialog whose id is the grid id plus "_ccdlg". Any interop
    /// exception is caught and ignored, so the flags below are still reset. It then re-enables the
    /// buttons, sets hasRendered and hides the grid spinner.
    /// </summary>
    private async void DataBoundHandler()
    {
        Int32 n = 10;
        if (this._isEnterprise)
        {
            n = 20;
        }
        else
        {
            n = 10;
        }
        try
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.Columnchooser(n, mainDataGrid.ID + "_ccdlg");
        }
        catch (Exception oEx)
        {
        }
        if (this.InitialRender == true || this.IsFiltered == true)
        {
            this.InitialRender = false;
            this.IsFiltered = false;
        }
        // The first data bind also enables the new-item button; the lines after it apply on every
        // bind.
        if (loaded == false)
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
    /// Marks the first render, enables the buttons and hides SpinnerObj. The first call also sets
    /// loaded and enables the new-item button.
    /// </summary>
    public async void listBoxCreated()
    {
        this.InitialRender = true;
        butdis = false;
        StateHasChanged();
        await SpinnerObj.HideAsync();
        if (loaded == false)
        {
            loaded = true;
            newDisabled = false;
            butdis = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Disables the new button while the create dialog is prepared. CanRenderCreate and a render
    /// come before openDialog, with a one-second delay outside Android and iOS, and the button is
    /// enabled again afterwards.
    /// </summary>
    public async void newEntity()
    {
        newDisabled = true;
        this.CanRenderCreate = true;
        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        this.CreateDialog.openDialog();
        this.newDisabled = false;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Fetches the saved asset in list form from /GetAssetForListById and inserts it at the top of
    /// GridData without querying the list again, so noPages and pages are left as they were.
    /// </summary>
    public async void assetCreated(Boolean refresh, mibetix.shared.ModelsCore.Assets asset)
    {
        Assets newAsset = new();
        await httpService.setToken();
        JsonSerializerOptions options = new()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var response = await _httpClient.PostAsJsonAsync("/GetAssetForListById", asset.AssetID, options);
        newAsset = await response.Content.ReadFromJsonAsync<Assets>(options);

        GridData.Insert(0, newAsset);
    }
}

#nullable disable
