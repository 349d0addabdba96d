using System.Collections.ObjectModel;
using System.Net.Http.Json;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using System.Net.Http.Headers;
using System.Text.Json;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Http;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Popups;
using Microsoft.JSInterop;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.Maps;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using MatBlazor;

namespace mibetix.MelbeVik.Pages.Work.JobsPages;

public partial class JobsList : ComponentBase, IDisposable, IAsyncDisposable
{
    // A repeat of JobsList.Filter, built from JobsList.FieldsAndDisposal.razor.cs.
#if false
    public class Filter
    {
        public string? ID { get; set; }
        public string? Text { get; set; }
    };
#endif

    private async Task loadQuickItemList()
    {
        quickViewData.Clear();
        List<Filter> data = new List<Filter>();
        await httpService.setToken();

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        // Ten or more counts are requested one after another before the list is replaced. If any
        // request throws, quickViewData stays cleared and countComplete is not set.
        int AllItems = await _httpClient.GetFromJsonAsync<int>("/GetAllInJobListCount", options);
        // The total job count is also kept in CCg for use elsewhere on the page.
        CCg = AllItems;
        int AllRecentlyAddedItems = await _httpClient.GetFromJsonAsync<int>("/GetRecentAllInJobListCount", options);
        int completeJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=2", options);
        int incompleteJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=3", options);
        int cancelledJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=4", options);
        int unassignedJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=5", options);
        int unreviewedJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=6", options);
        int furtherworkrequiredJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=10", options);
        int invoicedJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=11", options);
        // The invoiced count is kept because quickViewUpdateAsync passes it to the profit dialog.
        invJobsCount = invoicedJobs;
        int uninvoicedJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=12", options);

        int requestCount = 0;
        // The request count is fetched only when the user may view requests. Otherwise the "Job
        // Requests" entry shows 0 but is still listed.
        if (permissionsMethods.Permission.ViewRequest.Value)
        {
            requestCount = await _httpClient.GetFromJsonAsync<int>("/JobsListSearchJobRequestsCount", options);
        }                

        // A Filter ID is the quick-view value stored and passed to quickViewUpdateAsync. IDs 0 to
        // 6 match the searchMode used for their count, but IDs 8 to 10 show the counts from
        // searchMode 10 to 12. For example, "Invoiced" has ID 9 but its number comes from
        // searchMode=11.
        data.Add(new Filter { ID = "0", Text = "All Jobs - " + AllItems.ToString() });
        data.Add(new Filter { ID = "1", Text = "Recently Added - " + AllRecentlyAddedItems.ToString() });
        data.Add(new Filter { ID = "2", Text = "Complete - " + completeJobs.ToString() });
        data.Add(new Filter { ID = "3", Text = "Incomplete - " + incompleteJobs.ToString() });
        data.Add(new Filter { ID = "4", Text = "Cancelled - " + cancelledJobs.ToString() });
        data.Add(new Filter { ID = "5", Text = "No user - " + unassignedJobs.ToString() });
        data.Add(new Filter { ID = "6", Text = "Not reviewed - " + unreviewedJobs.ToString() });
        data.Add(new Filter { ID = "7", Text = "Job Requests - " + requestCount.ToString() });
        data.Add(new Filter { ID = "8", Text = "Further work required - " + furtherworkrequiredJobs.ToString() });
        data.Add(new Filter { ID = "9", Text = "Invoiced - " + invoicedJobs.ToString() });
        data.Add(new Filter { ID = "10", Text = "Un-invoiced - " + uninvoicedJobs.ToString() });            

        // Only admins get the "Deleted Jobs" entry, with ID 100.
        if (permissionsMethods.isAdmin())
        {
            int deletedJobs = await _httpClient.GetFromJsonAsync<int>("/GetJobsCount?searchMode=100", options);
            data.Add(new Filter { ID = "100", Text = "Deleted Jobs - " + deletedJobs.ToString() });
        }


        quickViewData = data;
        StateHasChanged();
        // The flag is set after StateHasChanged, so the render triggered here still sees the
        // flag's previous value.
        countComplete = true;
    }

    /// <summary>
    /// Copies each property of columnsVisSettings onto the public property of this page that has
    /// the same name. Settings with no matching page property are skipped. The types must match, or
    /// SetValue throws.
    /// </summary>
    private async Task<bool> getColumnVisInit()
    {
        foreach (var prop in columnsVisSettings.GetType().GetProperties())
        {
            var val = prop.GetValue(columnsVisSettings);
            var pName = prop.Name;
            var DestProp = this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance |
                                                        System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
            if (DestProp != null)
            {
                DestProp.SetValue(this, val);
            }
        }
        return true;
    }

    private async Task saveColumnOrder()
    {

    }

    private async Task<bool> setColumnOrder()
    {
        return true;
    }
    /// <summary>
    /// Reads the grid's current columns and stores, for each setting whose name matches a column
    /// Uid, whether that column is visible. It then saves all the settings to the server. Settings
    /// without a matching column keep their old value. If the grid is not set, nothing is saved.
    /// </summary>
    private async Task<bool> setColumnVisInit()
    {
        if (mainDataGrid != null)
        {
            var visGC = await mainDataGrid.GetVisibleColumnsAsync();
            var allGC = await mainDataGrid.GetColumnsAsync();

            foreach (var prop in columnsVisSettings.GetType().GetProperties())
            {
                var val = prop.GetValue(columnsVisSettings);
                var pName = prop.Name;

                //if found in all columns
                if (allGC.Any(x=>x.Uid == pName))
                {
                    if (visGC.Any(x => x.Uid == pName))
                    {
                        {
                            var darkMode = true;
                            prop.SetValue(columnsVisSettings, darkMode);
                        }
                    }
                    else
                    {
                        {
                            var darkMode = false;
                            prop.SetValue(columnsVisSettings, darkMode);
                        }
                    }
                }
            }
            await httpService.setToken();

            CancellationToken cts = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response1 = await _httpClient.PutAsJsonAsync("/saveColumnVisibilityJobListAPI", columnsVisSettings, options);
            var result1 = await response1.Content.ReadFromJsonAsync<bool>(options);
        }
        return true;


    }


    public async void onComplete(ActionEventArgs<JobSDEntity> Args)
    {
        // Column visibility is saved only for companies whose SubscriptionStatus is 0. Columns are
        // auto-fitted in every case.
        if(Args.RequestType == Syncfusion.Blazor.Grids.Action.AutoFitAll)
        {
            if(company.SubscriptionStatus == 0)
            {
                await setColumnVisInit();
            }

            // The short pause lets the grid finish its own action before columns are fitted again.
            await Task.Delay(200);
            await mainDataGrid.AutoFitColumnsAsync();
            StateHasChanged();
        }
    }

    /// <summary>
    /// The reverse of getColumnVisInit: copies values from this page's same-named properties into
    /// columnsVisSettings.
    /// </summary>
    private async Task setColumnVisInitOLD()
    {
        foreach (var prop in columnsVisSettings.GetType().GetProperties())
        {
            var val = prop.GetValue(columnsVisSettings);
            var pName = prop.Name;
            var DestProp = this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance |
              System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);

            if (DestProp != null)
            {
                var sourceV = DestProp.GetValue(this);

                prop.SetValue(columnsVisSettings, sourceV);
            }
        }
    }

    private async void onRowFilterChange(ChangeEventArgs<string, Filter> args)
    {

        // The row limit is parsed from the dropdown value. A non-numeric value makes
        // Convert.ToInt32 throw before anything is stored.
        maxResults = Convert.ToInt32(args.Value);
        await localStorage.SetItemAsync("rowFilterJob", args.Value);


        maxResults = Convert.ToInt32(args.Value);

        var quickView = await localStorage.GetItemAsync<string>("QuickViewJob");
    }
    private async void onRowUsersChange(ChangeEventArgs<int?, MiniUser> args)
    {

        await localStorage.SetItemAsync("rowUserFiltersJob", args.Value);
    }

    /// <summary>
    /// A nonzero user id is resolved to its ProfileDataID, and that ID is stored instead of the
    /// user id. An id of 0 clears the stored filter by writing null.
    /// </summary>
    private async void onRowUsersChange(int args)
    {
        if (args != 0)
        {
            await httpService.setToken();

            var options1 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            CancellationToken cts = new CancellationToken();


            var response1 = await _httpClient.PostAsJsonAsync<int>("/GetProfileDataByIdAsync", args, options1);
            var result1 = await response1.Content.ReadFromJsonAsync<ProfileData>(options1);

            // Throws if the profile lookup returns null.
            int? userProfileId = result1.ProfileDataID;

            await localStorage.SetItemAsync("rowUserFiltersJob", userProfileId);
        }
        else
        {
            await localStorage.SetItemAsync<int?>("rowUserFiltersJob", null);
        }
    }

    /// <summary>
    /// Each multi-select stores its whole selected array under its own key, so a cleared selection
    /// is stored as it arrives.
    /// </summary>
    private async void onRowFilterCustomerRegionChange(MultiSelectChangeEventArgs<int?[]> args)
    {
        await localStorage.SetItemAsync("rowCustomerRegionFiltersJob", args.Value);
    }

    private async void onRowFilterSiteRegionChange(MultiSelectChangeEventArgs<int?[]> args)
    {
        await localStorage.SetItemAsync("rowSiteRegionFiltersJob", args.Value);
    }

    private async void onRowFilterSkillsetChange(MultiSelectChangeEventArgs<int?[]> args)
    {
        await localStorage.SetItemAsync("rowSkillsetFiltersJob", args.Value);
    }

    private async void onRowFilterJobTypeChange(MultiSelectChangeEventArgs<int?[]> args)
    {
        await localStorage.SetItemAsync("rowJobTypeFiltersJob", args.Value);
    }

    private async void onRowFilterStatusChange(MultiSelectChangeEventArgs<int?[]> args)
    {
        await localStorage.SetItemAsync("rowStatusFiltersJob", args.Value);
    }

    private async void onRowFilterProjectChange(MultiSelectChangeEventArgs<int?[]> args)
    {
        await localStorage.SetItemAsync("rowProjectFiltersJob", args.Value);
    }

    private async void onRowFilterWorkToDoChange(ChangedEventArgs args)
    {
        await localStorage.SetItemAsync("rowWorkToDoFiltersJob", args.Value);
    }
    
    private async void onRowFilterWorkDoneChange(ChangedEventArgs args)
    {
        await localStorage.SetItemAsync("rowWorkDoneFiltersJob", args.Value);
    }

    public void Input(InputEventArgs args)
    {
        var val = args.Value;
    }

    private void searchChanged(ChangedEventArgs args)
    {
        var val = args.Value;
        searchText = args.Value;
    }

    public async void batchClick(MenuEventArgs args)
    {
        // The selection is read from the grid again on every menu click. If the grid is not set,
        // the selection from the previous call is used.
        if (mainDataGrid != null)
        {
            selectedConts = await this.mainDataGrid!.GetSelectedRecordsAsync();
        }
        // Menu items are matched on their display text, so renaming an item in the markup turns
        // its action off.
        if (args.Item.Text == "Clone")
        {
                if (permissionsMethods.Permission.EditJobs)
                {
                    if (selectedConts.Count > 0)
                    {
                        // Rows without a Job are job requests and are dropped here. If every
                        // selected row is a request, the loop below does nothing and the else
                        // branch shows the request message.
                        var activitiesItems = selectedConts.Select(x => x.Job).Where(x => x != null).ToArray();

                        var resultFullJobsList = new List<Activities_Items>();

                        // Each job is fetched one at a time, in selection order, through the clone
                        // endpoint, so the dialog gets full records instead of grid rows. A null
                        // result is added to the list as it is.
                        foreach (var activitiesItem in activitiesItems)
                        {
                            await httpService.setToken();
                            CancellationToken cts = new CancellationToken();
                            var options = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };


                            var result = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemByIdForClone?id=" + activitiesItem!.ActivityItemID.ToString(), options);
                            resultFullJobsList.Add(result);
                        }

                        if (activitiesItems.Any())
                        {

                            // The clone dialog is only rendered once this flag is set, so the page
                            // must re-render before CloneDialog is used; the pause on non-mobile
                            // platforms gives the dialog time to appear before openDialog is
                            // called.
                            CanRenderClone = true;
                            await InvokeAsync(StateHasChanged);

                            // Android and iOS skip the one-second pause; every other platform
                            // waits before opening the dialog.
                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(1000);
                            }

                            // Pass the fetched data to the clone
                            CloneDialog!.openDialog(resultFullJobsList);
                        }
                        else
                        {
                            AlertDialogs.openDialog("Job Requests", "You cannot clone a job request.");
                        }
                    }
                }
                else
                {
                    AlertDialogs.openDialog("No Permission", "You do not have permission to edit a Job.");
                }
        }

        if (args.Item.Text == "Delete")
        {
            if (permissionsMethods.Permission.DeleteJobs)
            {
                if (selectedConts.Count > 0)
                {
                    // Selected rows are either requests (requestID set, no Job) or jobs (Job set,
                    // no requestID). This branch runs as soon as any one row is a request, even if
                    // jobs are also selected, so the title and warning say requests are deleted
                    // permanently.
                    if (selectedConts.Any(x=>x.requestID!=null && x.Job == null))
                    {
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }

                        CanRenderClone = true;
                        await InvokeAsync(StateHasChanged);

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }

                        // The whole selection is passed to the dialog, including rows of both
                        // kinds.
                        DeleteDialog!.openDialog(selectedConts, "Delete Requests", "Please confirm you would like to delete selected requests. Warning these will be permanently deleted.");
                    }
                    else if (selectedConts.Any(x => x.requestID == null && x.Job != null))
                    {
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }

                        await InvokeAsync(StateHasChanged);

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }
                        DeleteDialog!.openDialog(selectedConts, "Delete Jobs", "Please confirm you would like to delete selected jobs. These will be available to restore form the recycle bin.");
                    }
                    else
                    {
                        CanRenderDelete = true;
                        await InvokeAsync(StateHasChanged);

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }

                        CanRenderClone = true;
                        await InvokeAsync(StateHasChanged);

                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                        {
                            await Task.Delay(1000);
                        }

                        DeleteDialog!.openDialog(selectedConts, "Delete Requests and Jobs", "Please confirm you would like to delete selected jobs and requests. Warning requests will be permanently deleted, however jobs will be available in the recycle bin.");
                    }
                }
            }
            else
            {
                AlertDialogs.openDialog("No Permission", "You do not have permission to delete a Job.");
            }
        }

        // Restoring has no permission check in this method. After the PUT, the list goes back to
        // page 1 and is reloaded using the stored quick-view value.
        if (args.Item.Text == "UnDelete")
        {
            if (selectedConts.Count > 0)
            {
                await httpService.setToken();
                CancellationToken cts = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };


                var response = await _httpClient.PutAsJsonAsync("/UnDeleteJobs", selectedConts, options);
                var result = await response.Content.ReadFromJsonAsync<bool>(options);

                currentPage = 1;
                await hideBatch();
                // QuickViewVal must hold a numeric string, or Convert.ToInt32 throws. A null value
                // converts to 0.
                await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                StateHasChanged();
            }            
        }
        if (args.Item.Text == "Email")
        {
                if (permissionsMethods.Permission.EditJobs)
                {
                    if (selectedConts.Count > 0)
                    {
                        var activitiesItems = selectedConts.Select(x => x.Job).Where(x => x != null).ToArray();

                        var resultFullJobsList = new List<Activities_Items>();

                        foreach (var activitiesItem in activitiesItems)
                        {
                            await httpService.setToken();
                            CancellationToken cts = new CancellationToken();
                            var options = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };


                            // Email and Change Status read the job through GetActivityItemById,
                            // while Clone uses GetActivityItemByIdForClone.
                            var result = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + activitiesItem!.ActivityItemID.ToString(), options);
                            resultFullJobsList.Add(result);
                        }

                        if (activitiesItems.Any())
                        {
                            CanRenderEmail = true;
                            await InvokeAsync(StateHasChanged);

                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(1000);
                            }

                            EmailDialog!.openDialog(resultFullJobsList);
                        }
                        else
                        {
                            AlertDialogs.openDialog("Email Requests", "This option is not available for job requests.");
                        }
                    }
                }
        }

        if (args.Item.Text == "Change Status")
        {
                if (permissionsMethods.Permission.EditJobs)
                {
                    if (selectedConts.Count > 0)
                    {
                        var activitiesItems = selectedConts.Select(x => x.Job).Where(x => x != null).ToArray();

                        var resultFullJobsList = new List<Activities_Items>();

                        foreach (var activitiesItem in activitiesItems)
                        {
                            await httpService.setToken();
                            CancellationToken cts = new CancellationToken();
                            var options = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };


                            var result = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + activitiesItem!.ActivityItemID.ToString(), options);
                            resultFullJobsList.Add(result);
                        }

                        if (activitiesItems.Any())
                        {
                            CanRenderStatus = true;
                            await InvokeAsync(StateHasChanged);

                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(1000);
                            }

                            StatusDialog!.openDialog(resultFullJobsList);
                        }
                        else
                        {
                            AlertDialogs.openDialog("Status Requests", "This option is not available for job requests.");
                        }
                    }
                }
        }

    }

    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// A true result means the user chose to skip, which cancels the running load through ctsL.
    /// That token source must already exist when this dialog can close.
    /// </summary>
    public async void diagClosedDataLoading(bool args)
    {
        if (args)
        {
            ctsL!.Cancel();
        }

        StateHasChanged();
    }

    public async void groupDialogClosed(bool args)
    {

        StateHasChanged();
    }

    private async Task<bool> quickViewUpdateAsync(int val)
    {
        // The loading dialog opens only when totals are shown, and it gets the invoiced-job count
        // from the last count load. It is closed again only in the same case.
        if (showTotals)
            await dataLoadingDialog.openDialog("Calculating Profit", "Skip calculation", invJobsCount);

        // Quick view 1 (Recently Added) is the only value that passes true to SearchCurrent.
        if (val == 1)
        {
            await SearchCurrent(true, val);
        }
        else
        {
            await SearchCurrent((false), val);
        }

        if (showTotals)
            dataLoadingDialog.closeDialog();

        // Counts are reloaded after every quick-view search, so the labels reflect the current
        // data.
        await loadQuickItemList();

        return true;
    }

    /// <summary>
    /// The choice is stored before searching, so it is kept even if the search fails.
    /// </summary>
    private async void quickViewChange(ChangeEventArgs<string, Filter> args)
    {
        await localStorage.SetItemAsync("QuickViewJob", args.Value);

        await quickViewUpdateAsync(Convert.ToInt32(args.Value));
    }

    /// <summary>
    /// The user dropdown stays open unless shouldClose was set. When the menu does close, the flag
    /// is reset so the next close attempt is blocked again.
    /// </summary>
    public async void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
    {
        if (!shouldClose)
        {
            args.Cancel = true;
        }
        else
        {
            userDDList?.closeMan();
            shouldClose = false;
        }
    }

    public async System.Threading.Tasks.Task setHierarchy()
    {
        await httpService.setToken();
        CancellationToken cts = new CancellationToken();

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var results = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", options);
        // Throws if the response body is null.
        _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(results);
    }

    public async System.Threading.Tasks.Task setUsers()
    {
        await httpService.setToken();
        CancellationToken cts = new CancellationToken(); ;
        // Empty search text and default hierarchy and team values are passed to request all
        // company users.
        getProfileDataSimpleData gpd = new getProfileDataSimpleData() { searcharg = "", HierarchyVal = default, teamID = default };

        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };


        var response = await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", gpd, options);
        var result = await response.Content.ReadFromJsonAsync<List<MiniUser>>(options);

        // Throws if the response deserializes to null.
        UsersL = new ObservableCollection<MiniUser>(result);
    }
}
