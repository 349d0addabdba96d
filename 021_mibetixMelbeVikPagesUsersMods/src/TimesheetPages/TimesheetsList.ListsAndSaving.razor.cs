/*
 * Loads lookup data for a timesheet grid page and saves the grid's edits back to the server. The
 * lookup loaders post a search request, filtered by a hierarchy definition when HierarchyVal is
 * set, and append ID/Text pairs to page-level lists. GetRenamedFields and GetRenamedFieldsVis fill
 * the allRenameFields and allRenameFieldsVis caches, and GetRenamedField later reads the first of
 * these synchronously, so the fetch has to finish before labels can show server overrides. Saving
 * reads the batch changes from mainDataGrid, keeps one chosen time bucket per record through
 * processTimeSheets, and sends the records one at a time. Dropdown handlers keep filter choices in
 * browser local storage.
 */
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using Blazored.LocalStorage;
using System.Text.Json.Nodes;
using System.Security.Claims;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.Extensions.Primitives;
using System.Net.Http;
using Accelist.FluentValidation.Blazor;
using FluentValidation;
using mibetix.Global;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Buttons;
using static mibetix.MelbeVik.Pages.UsersMods.TimesheetPages.TimesheetsList;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Data;
using Microsoft.AspNetCore.Components.Routing;
using Syncfusion.Blazor.DropDowns;

namespace mibetix.MelbeVik.Pages.UsersMods.TimesheetPages;

public partial class TimesheetsList
{
    /// <summary>
    /// Returns a label for a field. A cached override wins when an entry's typeName equals
    /// fieldName and its newValue flag is set. Otherwise each regional vocabulary MergeName is
    /// replaced by its MergeValue, and braces are then removed. Example: "{Customer} Name" with a
    /// vocab pair "{Customer}"→"Client" gives "Client Name"; with no matching pair it gives
    /// "Customer Name". The cache is whatever GetRenamedFields last stored.
    /// </summary>
    public string GetRenamedField(string valueF, Type? _type, List<RegionalVocab>? regionalVocab, List<RenameField>? renameFields, string fieldName)
    {
        // The match compares the cached entry's typeName with fieldName, not with the _type
        // parameter. When several entries match, the first one is used.
        var hasVisField = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
        if (hasVisField != null)
        {
            // An entry that exists but has newValue false does not stop the lookup. It falls
            // through to vocabulary substitution, as if no override were cached.
            if (hasVisField.newValue)
            {
                return hasVisField.value;
            }
        }
        // Replacements run in list order, so a later pair acts on text that earlier pairs have
        // already substituted.
        foreach (var regionalItem in regionalVocab)
        {
            valueF = valueF.Replace(regionalItem.MergeName, regionalItem.MergeValue);
        }

        // Braces are stripped only when the string holds both "{" and "}". Replace then removes
        // every brace, not just one pair, so "{a}{b}" becomes "ab". A string with only "{" keeps
        // it.
        if (valueF.Contains("{") && valueF.Contains("}"))
        {
            valueF = valueF.Replace("{", "");
            valueF = valueF.Replace("}", "");
        }
        return valueF;
    }

    /// <summary>
    /// Clears the override cache before the request. While the call is pending, or after it throws,
    /// GetRenamedField finds no overrides and falls back to vocabulary substitution. Returns true
    /// once the server list is stored; HTTP or JSON errors propagate to the caller.
    /// </summary>
    public async Task<bool> GetRenamedFields(string value, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, List<string> fieldNames)
    {
        allRenameFields.Clear();
        await httpService.setToken();
        // A default CancellationToken can never be cancelled, so this request runs until the
        // server answers or the HttpClient times out.
        var cancellationToken = new CancellationToken();

        renameFieldsDatas argsNames = new renameFieldsDatas
        {
            value = value,
            renameFields = renameFields,
            regionalVocab = regionalVocab,
            fieldName = fieldNames,
            typeName = _type.Name
        };

        // With ReferenceHandler.Preserve, System.Text.Json writes $id/$ref metadata and expects it
        // when reading. Together with case-sensitive property names, the server's JSON has to
        // follow the same conventions and casing. The same options object is reused in every
        // request in this class.
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128 // Adjust as needed
        };

        var response = await _httpClient.PostAsJsonAsync(@"/GetRenamedFieldsNA", argsNames, options, cancellationToken: cancellationToken);
        // The null-forgiving operator only silences the compiler. A JSON null body would still be
        // stored as null in allRenameFields.
        var data2 = (await response.Content.ReadFromJsonAsync<List<renameFieldsDatasRet>>(options))!;

        // The deserialised list replaces the cleared one, so the Clear above only matters for the
        // time the request is in flight.
        allRenameFields = data2;
        return true;
    }


    /// <summary>
    /// Same flow as GetRenamedFields, with a boolean value and no regional vocabulary. It posts to
    /// the visibility endpoint and fills allRenameFieldsVis instead.
    /// </summary>
    public async Task<bool> GetRenamedFieldsVis(bool value, Type _type,List<RenameField> renameFields, List<string> fieldNames)
    {
        allRenameFieldsVis.Clear();
        await httpService.setToken();
        var cancellationToken = new CancellationToken();

        renameFieldsData argsNames = new renameFieldsData
        {
            value = value,
            renameFields = renameFields,
            fieldName = fieldNames,
            typeName = _type.Name
        };

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128 // Adjust as needed
        };

        var response = await _httpClient.PostAsJsonAsync(@"/GetRenamedFieldsVisAPINA", argsNames, options, cancellationToken: cancellationToken);
        var data2 = (await response.Content.ReadFromJsonAsync<List<renameFieldsDataRet>>(options))!;

        allRenameFieldsVis = data2;
        return true;
    }

    /// <summary>
    /// Sets the flags the markup reads when a dropdown menu opens. Leaving Cancel false lets the
    /// Syncfusion menu open.
    /// </summary>
    public async System.Threading.Tasks.Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
    {
        canRenderDropdowns = true;
        args.Cancel = false;
        shouldClose = false;
    }

    /// <summary>
    /// Appends the two grid action entries. Nothing clears ActionItems first, so a second call
    /// would list each entry twice.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Visibility" });
        ActionItems.Add(new DropDownMenuItem() { Text = "Save Column Order" });
        
    }

    /// <summary>
    /// Appends the single batch action. Like loadActionList, repeated calls add duplicates.
    /// </summary>
    private async Task loadBatchList()
    {
        batchItems.Add(new DropDownMenuItem() { Text = "Delete" });

    }

    /// <summary>
    /// Fetches every company user with an empty search and no hierarchy or team filter. UsersL is
    /// replaced with a new ObservableCollection rather than updated in place, so bindings must pick
    /// up the new instance.
    /// </summary>
    public async Task setUsers()
    {
        await httpService.setToken();
        var cancellationToken = new CancellationToken();

        getProfileDataSimpleData argsSelectList = new getProfileDataSimpleData
        {
            searcharg = "",
            HierarchyVal = null,
            teamID = null
        };

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128 // Adjust as needed
        };

        var response = await _httpClient.PostAsJsonAsync(@"/GetAllCompanyUsersMiniSimpleTask", argsSelectList, options, cancellationToken: cancellationToken);
        var result = await response.Content.ReadFromJsonAsync<List<MiniUser>>(options);
        UsersL = new ObservableCollection<MiniUser>(result);
    }

    /// <summary>
    /// Keeps shouldClose false after a row is picked in the users grid.
    /// </summary>
    private async void rowsSelectT(SelectEventArgs<MiniUser> args)
    {
        shouldClose = false;
    }

    /// <summary>
    /// Fills _suppliers for the supplier dropdown. When HierarchyVal is set, the matching
    /// definition is looked up and arefiltersOn is raised. The flag is raised even when no
    /// definition matches, in which case hd stays null and the request is unfiltered.
    /// </summary>
    private async Task loadSuppliersList()
    {
        HierarchyDefinitions? hd = null;
        if (HierarchyVal.HasValue)
        {
            hd = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }
        // The empty search text with a 10000 cap asks for all active suppliers in one request
        // rather than paging.
        var argsSearchSuppliers = new searchSuppliers
        {
            searchText = "",
            results = 10000,
            includeInactive = false,
            HierarchyVal = hd
        };
        await httpService.setToken();
        var cancellationToken = new CancellationToken();

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128 // Adjust as needed
        };

        var response = await _httpClient.PostAsJsonAsync(@"/SearchSuppliers", argsSearchSuppliers, options, cancellationToken: cancellationToken);
        // The supplier endpoint answers with Customers objects, so CustomerID and CustomerNameFull
        // become the ID and Text of each entry.
        var dataS = (await response.Content.ReadFromJsonAsync<List<Customers>>(options))!;
        foreach (var objSup in dataS)
        {
            var newObj = new SupplierL
            {
                ID = objSup.CustomerID,
                Text = objSup.CustomerNameFull
            };
            // Entries are appended without clearing _suppliers, so reloading adds a second copy of
            // each supplier.
            _suppliers.Add(newObj);
        }
    }

    /// <summary>
    /// Same flow as loadSuppliersList, against the customer endpoint. The results are appended to
    /// _customers.
    /// </summary>
    private async Task loadCustomersList()
    {
        HierarchyDefinitions? hd = null;
        if (HierarchyVal.HasValue)
        {
            hd = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }

        var argsSearchCustomers = new searchCustomers
        {
            searchText = "",
            results = 10000,
            includeInactive = false,
            HierarchyVal = hd
        };
        await httpService.setToken();
        var cancellationToken = new CancellationToken();

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128 // Adjust as needed
        };

        var response = await _httpClient.PostAsJsonAsync(@"/SearchCustomers", argsSearchCustomers, options, cancellationToken: cancellationToken);
        var data = (await response.Content.ReadFromJsonAsync<List<Customers>>(options))!;
        foreach (var objCust in data)
        {
            var newObj = new CustomerL
            {
                ID = objCust.CustomerID,
                Text = objCust.CustomerNameFull
            };
            _customers.Add(newObj);
        }
    }

    private async void CellSaved(CellSaveArgs<Activities_Items_Timesheet> args)
    {
    }
 
    /// <summary>
    /// TSTempItem names which time bucket the grid's single editable TimeSpan, TSTempTimeItem,
    /// belongs to. All eleven buckets are cleared first, and only the named one is set, so at most
    /// one bucket holds a value afterwards. Example: "Overtime" with 01:30 gives Overtime = 01:30
    /// and every other bucket null. Names are matched case-sensitively. An unknown or null name, or
    /// a null TSTempTimeItem, leaves every bucket null.
    /// </summary>
    private async Task<Activities_Items_Timesheet> processTimeSheets(Activities_Items_Timesheet add)
    {
        if (add.TSTempItem == "ActualDuration")
        {
            add = await voidallTimeSheets(add);
            // TimeOnly.FromTimeSpan throws ArgumentOutOfRangeException for spans that are negative
            // or 24 hours or longer. Such a value ends the caller's save loop.
            add.ActualDuration = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "Overtime")
        {
            add = await voidallTimeSheets(add);
            add.Overtime = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "DoubleTime")
        {
            add = await voidallTimeSheets(add);
            add.DoubleTime = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "TravelTime")
        {
            add = await voidallTimeSheets(add);
            add.TravelTime = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "BreakTime")
        {
            add = await voidallTimeSheets(add);
            add.BreakTime = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "Time1_25")
        {
            add = await voidallTimeSheets(add);
            add.Time1_25 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "Time1_5")
        {
            add = await voidallTimeSheets(add);
            add.Time1_5 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "Time1_75")
        {
            add = await voidallTimeSheets(add);
            add.Time1_75 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "Time2_0")
        {
            add = await voidallTimeSheets(add);
            add.Time2_0 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "Time2_25")
        {
            add = await voidallTimeSheets(add);
            add.Time2_25 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else if (add.TSTempItem == "Time2_5")
        {
            add = await voidallTimeSheets(add);
            add.Time2_5 = add.TSTempTimeItem.HasValue ? TimeOnly.FromTimeSpan(add.TSTempTimeItem.Value) : null;
        }
        else
        {
            // The fallback still clears the buckets, so an unrecognised TSTempItem wipes any
            // durations the record arrived with.
            add = await voidallTimeSheets(add);
        }

        return add;
    }

    /// <summary>
    /// Nulls every duration bucket on the same instance and returns it. Nothing is awaited, so it
    /// completes synchronously despite the Task signature.
    /// </summary>
    private async Task<Activities_Items_Timesheet> voidallTimeSheets(Activities_Items_Timesheet add)
    {
        add.ActualDuration = null;
        add.Overtime = null;
        add.DoubleTime = null;
        add.TravelTime = null;
        add.BreakTime = null;
        add.Time1_25 = null;
        add.Time1_5 = null;
        add.Time1_75 = null;
        add.Time2_0 = null;
        add.Time2_25 = null;
        add.Time2_5 = null;
        return add;
    }

    /// <summary>
    /// Sends the grid's pending batch edits record by record: updates go by PUT and additions by
    /// POST. The batch object is round-tripped through JSON into a dictionary so its property names
    /// can be read as keys. Only the ChangedRecords and AddedRecords keys are acted on. Any
    /// exception stops the remaining records and shows ToastObjE. Records already sent stay saved,
    /// and EndEdit is skipped.
    /// </summary>
    private async Task onSaveClick()
    {
        try
        {
            var batch = await mainDataGrid.GetBatchChanges();
            var JSONStringb = JsonSerializer.Serialize(batch);
            // The dictionary values come back as JsonElement, which is why each one is serialised
            // again before being read as a list of timesheets.
            var batches = JsonSerializer.Deserialize<Dictionary<string, object>>(JSONStringb);

            foreach (var changedRecords in batches)
            {
                List<Activities_Items_Timesheet> EditedRecords;
                if (changedRecords.Key == "ChangedRecords")
                {
                    var data5 = JsonSerializer.Serialize(changedRecords.Value);
                    EditedRecords = JsonSerializer.Deserialize<List<Activities_Items_Timesheet>>(data5).ToList();
                    for (int i = 0; i < EditedRecords.Count; i++)
                    {
                        // Null array entries are skipped rather than sent.
                        Activities_Items_Timesheet? add = EditedRecords[i];
                        if (add is not null)
                        {
                            // Time buckets are normalised before the timestamp is set, so the
                            // server receives the record with a single bucket filled.
                            add = await processTimeSheets(add);

                            // UpdatedDate is always written in UTC at the moment each record is
                            // sent, so records in one batch can differ slightly.
                            add.UpdatedDate = DateTime.UtcNow;
                            await httpService.setToken();
                            var cancellationToken = new CancellationToken();

                            var options = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128 // Adjust as needed
                            };

                            var response = await _httpClient.PutAsJsonAsync<Activities_Items_Timesheet>(@"/UpdateTimesheets", add, options, cancellationToken: cancellationToken);

                            var timesheetReturnObj = await response.Content.ReadFromJsonAsync<bool>(options);
                        }
                    }
                }
                // This check is a separate if, not an else, but a dictionary key can only equal
                // one of the two names.
                if (changedRecords.Key == "AddedRecords")
                {
                    var data6 = JsonSerializer.Serialize(changedRecords.Value);
                    EditedRecords = JsonSerializer.Deserialize<List<Activities_Items_Timesheet>>(data6).ToList();
                    for (int i = 0; i < EditedRecords.Count; i++)
                    {
                        var add = EditedRecords[i];
                        if (add is not null)
                        {
                            add = await processTimeSheets(add);
                             // Added rows get today's UTC date, overwriting any date entered in
                             // the grid.
                             add.TimesheetItemDate = DateOnly.FromDateTime(DateTime.UtcNow);
                            add.UpdatedDate = DateTime.UtcNow;
                            await httpService.setToken();
                            var cancellationToken = new CancellationToken();

                            var options = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128 // Adjust as needed
                            };


                            var response = await _httpClient.PostAsJsonAsync<Activities_Items_Timesheet>(@"/AddTimesheets", add, options, cancellationToken: cancellationToken);

                            var timesheetReturnObj = await response.Content.ReadFromJsonAsync<bool>(options);
                        }
                    }
                }
            }
            // Ends the grid's edit state only after every record has been sent without an
            // exception.
            await mainDataGrid.EndEdit();
        }
        catch (Exception e)
        {
            await ToastObjE.ShowAsync();
        }
    }

    
    /// <summary>
    /// Same flow as the supplier and customer loaders, against the asset endpoint. ActivityItemID
    /// is null, and AssetID and Name fill _assets without clearing it first.
    /// </summary>
    private async Task loadAssetsList()
    {
        HierarchyDefinitions? HierarchyValA = null;
        if (HierarchyVal.HasValue)
        {
            HierarchyValA = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }
        await httpService.setToken();
        var cancellationToken = new CancellationToken();
        searchAssets argsSearchAssets = new searchAssets
        {
            searchText = "",
            results = 10000,
            includeInactive = false,
            HierarchyVal = HierarchyValA,
            ActivityItemID = null
        };

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128 // Adjust as needed
        };

        var response = await _httpClient.PostAsJsonAsync(@"/SearchAssets", argsSearchAssets, options, cancellationToken: cancellationToken);
        var data = (await response.Content.ReadFromJsonAsync<List<Assets>>(options))!;

        foreach (var objCust in data)
        {
            var newObj = new AssetL
            {
                ID = objCust.AssetID,
                Text = objCust.Name
            };
            _assets.Add(newObj);
        }

    }

    /// <summary>
    /// Unlike setUsers, this passes the matched hierarchy's ID, which is null when HierarchyVal is
    /// unset or has no match. Each user's UserID and Fullname is appended to _users.
    /// </summary>
    private async Task loadUsersList()
    {
        HierarchyDefinitions? HierarchyValA = null;
        if (HierarchyVal.HasValue)
        {
            HierarchyValA = _hierarchyDefs.FirstOrDefault(x => x.HierarchyDefinitionID == HierarchyVal);
            arefiltersOn = true;
        }
        await httpService.setToken();
        var cancellationToken = new CancellationToken();

        getProfileDataSimpleData argsSelectList = new getProfileDataSimpleData
        {
            searcharg = "",
            HierarchyVal = HierarchyValA?.HierarchyDefinitionID,
            teamID = null
        };

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128 // Adjust as needed
        };

        var response = await _httpClient.PostAsJsonAsync(@"/GetAllCompanyUsersMiniSimpleTask", argsSelectList, options, cancellationToken: cancellationToken);
        var dataUsers = (await response.Content.ReadFromJsonAsync<List<MiniUser>>(options))!;
        foreach (var objCust in dataUsers)
        {
            var newObj = new UserL
            {
                ID = objCust.UserID,
                Text = objCust.Fullname
            };
            _users.Add(newObj);
        }
    }

    /// <summary>
    /// Rebuilds the quick-view filter list from two count requests. The total count is also kept in
    /// CCg. Example: counts 42 and 5 give "All Timesheets - 42" with ID "0" and "Recently Added -
    /// 5" with ID "1".
    /// </summary>
    private async Task loadQuickItemList()
    {

        quickViewData.Clear();
        List<Filter> data = new List<Filter>();

        await httpService.setToken();

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128 // Adjust as needed
        };

        var CT = new CancellationToken();

        var returnObjC = await _httpClient.GetFromJsonAsync<int>(@"/GetTimesheetCount", options, CT);
        CCg = returnObjC;
        var returnObjR = await _httpClient.GetFromJsonAsync<int>(@"/GetRecentTimesheetCount", options, CT);

        data.Add(new Filter() { ID = "0", Text = "All Timesheets - " + returnObjC.ToString() });
        data.Add(new Filter() { ID = "1", Text = "Recently Added - " + returnObjR.ToString() });

        quickViewData = data;
        // The counts arrive after awaits, so an explicit re-render is requested to show the new
        // list.
        StateHasChanged();

    }

    private async Task<bool> setColumnOrder()
    {
        return true;
    }

    /// <summary>
    /// Reacts to completed grid actions. A column state change saves column visibility and closes
    /// the column dialog. An Add builds default times and status fields on the new row and posts it
    /// to the server straight away.
    /// </summary>
    public async void onComplete(ActionEventArgs<Activities_Items_Timesheet> Args)
    {
        if (Args.RequestType == Syncfusion.Blazor.Grids.Action.SearchComplete)
        {
        }
        else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.ColumnStateChanged)
        {
            await mainDataGrid.SaveColumnVisibilityAsync();
            await onColumnDialogClose();
        }
        else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Save)
        {
        }
        else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Add)
        {
            if (Args is not null)
            {
                var valDate = DateTime.UtcNow.Date;
                //Set default start and end times
                var start = new TimeSpan(7, 0, 0);
                var end = new TimeSpan(17, 0, 0);

                //Check if value exists
                if (Args.Data.StartTime is not null && Args.Data.EndTime is not null)
                {
                    //Set start and end time from args
                    start = Args.Data.StartTime.Value.ToTimeSpan();
                    end = Args.Data.EndTime.Value.ToTimeSpan();
                }

                //Check if time is ahead of 00:00
                if (start < new TimeSpan(0, 0, 0))
                {
                    valDate = valDate.AddDays(-1);
                    start += TimeSpan.FromHours(24.0);
                    end += TimeSpan.FromHours(24.0);
                    // Only hours and minutes are added, so seconds are dropped. Example: a start
                    // of 08:30:45 becomes 08:30 today.
                    valDate = valDate.AddHours(start.Hours);
                    valDate = valDate.AddMinutes(start.Minutes);
                }
                else
                {
                    // Example: today at midnight UTC plus a start of 08:30 gives a valDate of
                    // today 08:30, which then supplies both the item date and the start time.
                    valDate = valDate.AddHours(start.Hours);
                    valDate = valDate.AddMinutes(start.Minutes);
                
                }
                    //Set to UTC.
                    Args.Data.TimesheetItemDate = DateOnly.FromDateTime(valDate);
                    Args.Data.StartTime = TimeOnly.FromTimeSpan(valDate.TimeOfDay);
                    // EndTime takes only the end's hours and minutes on valDate's day. With an end
                    // of 16:45, EndTime is 16:45 whatever the start was.
                    Args.Data.EndTime = TimeOnly.FromTimeSpan(valDate.Date.AddHours(end.Hours).AddMinutes(end.Minutes).TimeOfDay);


                    Args.Data.ProcessedByWCUser = new Guid("00000000-0000-0000-0000-000000000000");
                    // A new timesheet starts as not submitted and unapproved, with its comment,
                    // exception, rejection and follow-up flags all false.
                    Args.Data.Status = "NotSubmitted";
                    Args.Data.ApprovalStatus = "Unapproved";
                    Args.Data.TSTempTimeItemDate = DateOnly.FromDateTime(DateTime.UtcNow);
                    Args.Data.UpdatedDate = DateTime.UtcNow;
                    Args.Data.CreatedDate = DateTime.UtcNow;
                    Args.Data.hasComment = false;
                    Args.Data.hasException = false;
                    Args.Data.hasRejected = false;
                    Args.Data.hasFollowUp = false;

                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();

                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128 // Adjust as needed
                    };


                    var response = await _httpClient.PostAsJsonAsync<Activities_Items_Timesheet>(@"/AddTimesheets", Args.Data, options, cancellationToken: cancellationToken);
                
                    var timesheetReturnObj = await response.Content.ReadFromJsonAsync<bool>(options);
                

            }
            
        }
        else if (Args.RequestType == Syncfusion.Blazor.Grids.Action.Delete)
        {
        }
    }

    /// <summary>
    /// Stores the chosen hierarchy filter under its own local storage key. A cleared selection
    /// stores null.
    /// </summary>
    private async void onRowFilterHierarchyChange(ChangeEventArgs<int?,HierarchyDefinitions> args)
    {

        await localStorage.SetItemAsync("rowUserHierarchyFiltersTS", args.Value);
    }
    private async void onRowFilterChange(ChangeEventArgs<string?,Filter> args)
    {
        // Convert.ToInt32 returns 0 for a null string and throws FormatException for non-numeric
        // text. The raw string, not the number, is what gets stored.
        maxResults = Convert.ToInt32(args.Value);

        await localStorage.SetItemAsync("rowFilterTS", args.Value);


        maxResults = Convert.ToInt32(args.Value);

        var checkQuickView = await localStorage.GetItemAsync<string>("QuickViewTS");
    }

    /// <summary>
    /// Stores the chosen user filter ID in local storage, separately from the row and hierarchy
    /// filters.
    /// </summary>
    private async void onRowUsersChange(ChangeEventArgs<int?,MiniUser> args)
    {

        await localStorage.SetItemAsync("rowUserFiltersTS", args.Value);
    }
}
