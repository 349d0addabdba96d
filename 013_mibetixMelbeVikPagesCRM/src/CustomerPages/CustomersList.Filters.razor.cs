/*
 * Handles the customer list page's filter controls, paging, batch menu actions and lookup loading.
 * Filter handlers write each selection to browser local storage under its own key. Search and
 * paging handlers read the saved quick-view value back and pass it to quickViewUpdateAsync, which
 * runs the matching search and then re-renders. A shared shouldClose flag is cleared by the
 * selection and popup handlers and set by regionClose, and it decides whether
 * OnDropDownButtonClose lets the filter dropdown close. The set* loaders call httpService.setToken
 * before each request, fetch lookup lists from the API and wrap them in observable collections for
 * the dropdowns.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using CustomerUI = mibetix.shared.ModelsCore.Customers;
using CustomersDelete = mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersDelete;
using CustomersClone = mibetix.MelbeVik.Pages.CRM.CustomerPages.CustomersClone;
using ModelsEx = mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages
{
  public partial class CustomersList
  {
    private async Task<bool> setColumnOrder()
    {
      return true;
    }

    /// <summary>
    /// Records which grid columns are visible into columnsVisSettings, then PUTs those settings to
    /// the server. Each public property whose name matches a column Uid is set to true if that
    /// column is visible and false if it is hidden. Properties with no matching column keep their
    /// value. Matched properties receive a bool, so they must be bool-typed or SetValue throws. The
    /// method returns true whether or not the grid exists.
    /// </summary>
    private async Task<bool> setColumnVisInit()
    {
      if (mainDataGrid != null)
      {
        List<GridColumn> visGC = await mainDataGrid.GetVisibleColumnsAsync();
        List<GridColumn> gridCols = await mainDataGrid.GetColumnsAsync();
        foreach (PropertyInfo prop in columnsVisSettings.GetType().GetProperties())
        {
          object? val = prop.GetValue(columnsVisSettings);
          string pName = prop.Name;
          if (gridCols.Any(x => x.Uid == pName))
          {
            if (visGC.Any(x => x.Uid == pName))
            {
              bool isVisible = true;
              prop.SetValue(columnsVisSettings, isVisible);
            }
            else
            {
              bool isVisible = false;
              prop.SetValue(columnsVisSettings, isVisible);
            }
          }
        }
        // Every API call in this file sets the token first and then builds the same serializer
        // options.
        await httpService.setToken();
        CancellationToken ct;
        ct = default(CancellationToken);
        // Preserve makes the JSON carry $id/$ref metadata, and property names match
        // case-sensitively. The same options are used again to read the reply.
        JsonSerializerOptions options = new JsonSerializerOptions
        {
          PropertyNameCaseInsensitive = false,
          ReferenceHandler = ReferenceHandler.Preserve,
          MaxDepth = 128
        };
        // The bool reply is awaited but not stored, so its value does not change anything here.
        await (await _httpClient.PutAsJsonAsync("/saveColumnVisibilitySiteListAPI", columnsVisSettings, options, ct))
         .Content.ReadFromJsonAsync<bool>(options);
      }
      return true;
    }
    /// <summary>
    /// Reacts only to the grid's DataReady action. It saves column visibility only when
    /// company.SubscriptionStatus is 0, then waits 200 ms before auto-fitting columns and
    /// re-rendering. Because it is async void, exceptions are not returned to the grid.
    /// </summary>
    public async void onComplete(ActionEventArgs<ModelsEx.MiniCustomerSearch> Args)
    {
      if (Args.RequestType == Syncfusion.Blazor.Grids.Action.DataReady)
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
    /// Copies, by matching name, each public instance property of this component into the property
    /// of the same name on columnsVisSettings. Names with no counterpart on the component are
    /// skipped.
    /// </summary>
    private async Task setColumnVisInitOLD()
    {
      foreach (PropertyInfo prop in columnsVisSettings.GetType().GetProperties())
      {
        object value = prop.GetValue(columnsVisSettings);
        string pName = prop.Name;
        PropertyInfo? cdiProp = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty).FirstOrDefault(v => v.Name == pName);
        if (cdiProp != null)
        {
          var value3 = cdiProp.GetValue(this);
          prop.SetValue(columnsVisSettings, value3);
        }
      }
    }
    /// <summary>
    /// Sets maxResults from the chosen value and saves it under "rowFilterCust". Convert.ToInt32
    /// turns a null value into 0 and throws FormatException on non-numeric text.
    /// </summary>
    private async void onRowFilterChange(ChangeEventArgs<string, Filter> args)
    {
      maxResults = Convert.ToInt32(args.Value);
      await localStorage.SetItemAsync("rowFilterCust", args.Value);
      maxResults = Convert.ToInt32(args.Value);

      var searchtext = await localStorage.GetItemAsync<string>("QuickViewCust");
    }
    /// <summary>
    /// Saves the selected user id as it is. The int overload below saves the profile id under the
    /// same key instead.
    /// </summary>
    private async void onRowUsersChange(ChangeEventArgs<int?, ModelsEx.MiniUser> args)
    {
      await localStorage.SetItemAsync("rowUserFiltersCust", args.Value);
    }
    /// <summary>
    /// These selection and popup handlers all set shouldClose to false. That keeps the enclosing
    /// dropdown button open while the user works inside its nested controls.
    /// </summary>
    private async void rowsSelect(SelectEventArgs<Filter> args)
    {
      shouldClose = false;
    }
    private async void rowsSelectH(SelectEventArgs<HierarchyDefinitions> args)
    {
      shouldClose = false;
    }
    private void regionSelect(PopupEventArgs args)
    {
      shouldClose = false;
    }
    /// <summary>
    /// Sets shouldClose to true, so the next close request in OnDropDownButtonClose is allowed. No
    /// other method in this file sets it to true.
    /// </summary>
    public void regionClose()
    {
      shouldClose = true;
    }
    private async void filtersSelect(PopupEventArgs args)
    {
      shouldClose = false;
    }
    private async void leadsourcesSelect(PopupEventArgs args)
    {
      shouldClose = false;
    }
    private async void leadstatusesSelect(PopupEventArgs args)
    {
      shouldClose = false;
    }
    private async void potentialstatusesSelect(PopupEventArgs args)
    {
      shouldClose = false;
    }
    private async void customertypesSelect(PopupEventArgs args)
    {
      shouldClose = false;
    }
    private async void DatePickerSel(RangePickerEventArgs<DateTime?> args)
    {
      shouldClose = false;
    }
    /// <summary>
    /// Resolves a user id to its profile record and saves ProfileDataID, not the user id, under
    /// "rowUserFiltersCust". An id of 0 clears the stored value to null instead of calling the API.
    /// </summary>
    private async void onRowUsersChange(int args)
    {
      if (args != 0)
      {
        await httpService.setToken();
        CancellationToken ct;
        ct = default(CancellationToken);
        JsonSerializerOptions options = new JsonSerializerOptions
        {
          PropertyNameCaseInsensitive = false,
          ReferenceHandler = ReferenceHandler.Preserve,
          MaxDepth = 128
        };
        ProfileData pdmp = await _httpClient.GetFromJsonAsync<ProfileData>("/GetProfileDataByIdAsync?userId=" + args.ToString(), options, ct);
        int? pbUID = pdmp.ProfileDataID;
        await localStorage.SetItemAsync("rowUserFiltersCust", pbUID);
      }
      else
      {
        await localStorage.SetItemAsync<int?>("rowUserFiltersCust", null);
      }
    }
    /// <summary>
    /// Also keeps the dropdown open. The selected ids are stored as a JSON array, which can include
    /// null entries.
    /// </summary>
    private async void onRowFilterRegionChange(MultiSelectChangeEventArgs<int?[]> args)
    {
      shouldClose = false;
      await localStorage.SetItemAsync("rowRegionFiltersCust", args.Value);
    }
    private async void onRowFilterStageChange(MultiSelectChangeEventArgs<int?[]> args)
    {
      await localStorage.SetItemAsync("rowStageFiltersCust", args.Value);
    }
    private async void onRowFilterLeadSourceChange(MultiSelectChangeEventArgs<int?[]> args)
    {
      await localStorage.SetItemAsync("rowLeadSourceFiltersCust", args.Value);
    }
    private async void onRowFilterLeadStatusChange(MultiSelectChangeEventArgs<int?[]> args)
    {
      await localStorage.SetItemAsync("rowLeadStatusFiltersCust", args.Value);
    }
    private async void onRowFilterPotentialStatusChange(MultiSelectChangeEventArgs<int?[]> args)
    {
      await localStorage.SetItemAsync("rowPotentialStatusFiltersCust", args.Value);
    }
    /// <summary>
    /// Unlike the other filter keys, this key has no "Cust" suffix, so anything reading it must use
    /// this exact literal.
    /// </summary>
    private async void onRowFilterCustomerTypeChange(MultiSelectChangeEventArgs<int?[]> args)
    {
      await localStorage.SetItemAsync("rowCustomerTypeFilters", args.Value);
    }
    /// <summary>
    /// Uses the grid's spinner when the grid exists, otherwise the standalone SpinnerObj. It resets
    /// to page 1, saves the search text (null becomes ""), then reloads using the saved quick view.
    /// With no saved view, rowVal becomes "10" and Convert.ToInt32(null) yields 0, so
    /// SearchCurrent(0) runs. The spinner is hidden on the same object it was shown on.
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
      await localStorage.SetItemAsync("searchTextCust", searchText);
      var searchtext = await localStorage.GetItemAsync<string>("QuickViewCust");
      if (searchtext != null)
      {
        await quickViewUpdateAsync(Convert.ToInt32(searchtext));
      }
      else
      {
        rowVal = "10";
        await quickViewUpdateAsync(Convert.ToInt32(searchtext));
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
    /// Only stores the text. Searching happens when searchEntity runs.
    /// </summary>
    private void searchChanged(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
      var value = args.Value;
      searchText = args.Value;
    }
    /// <summary>
    /// Refreshes selectedConts from the grid when the grid exists, then chooses the action by
    /// comparing the menu item's Text, so renaming a menu label changes which branch runs. Each
    /// branch does nothing when no records are selected. Clone and the mobile actions require
    /// EditCustomers, and Delete requires DeleteCustomers.
    /// </summary>
    public async void batchClick(MenuEventArgs args)
    {
      if (mainDataGrid != null)
      {
        selectedConts = await mainDataGrid.GetSelectedRecordsAsync();
      }
      if (args.Item.Text == "Clone")
      {
        if (permissionsMethods.Permission.EditCustomers == true)
        {
          if (selectedConts.Count > 0)
          {
                // The flag lets the dialog component render before openDialog is called on it. On
                // platforms other than Android and iOS, a 1000 ms delay gives that render time to
                // finish.
                CanRenderClone = true;
                await InvokeAsync(StateHasChanged);
                if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
                {
                  await Task.Delay(1000);
                }
                CloneDialog.openDialog();
          }
        }
        else
        {
          AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");
        }
      }
      if (args.Item.Text == "Delete")
      {
        if(permissionsMethods.Permission.DeleteCustomers == true)
        {
          if (selectedConts.Count > 0)
          {
            CanRenderDelete = true;
            await InvokeAsync(StateHasChanged);
            if (OperatingSystem.IsAndroid() == false && OperatingSystem.IsIOS() == false)
            {
              await Task.Delay(1000);
            }
            // Quick view "100" blocks deletion with an alert instead of opening the delete dialog.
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
          AlertDialogs.openDialog("No Permission", "You do not have permission to delete a customer.");
        }
      }
      if (args.Item.Text == "UnDelete")
      {
        if (selectedConts.Count > 0)
        {
          await httpService.setToken();
          CancellationToken ct;
          ct = default(CancellationToken);
          JsonSerializerOptions options = new JsonSerializerOptions
          {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
          };
          // Sends the selected records for undelete, then returns to page 1, hides the batch bar
          // and reloads the current quick view so the list reflects the change.
          bool ur = await (await _httpClient.PutAsJsonAsync("/UnDeleteCustomers", selectedConts, options, ct))
             .Content.ReadFromJsonAsync<bool>(options);
          currentPage = 1;
          await hideBatch();
          await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
          StateHasChanged();
        }
      }
      if (args.Item.Text == "Allow on Mobile")
      {
        if (permissionsMethods.Permission.EditCustomers == true)
        {
          if (selectedConts.Any())
          {
            // Sends the selection with allow set to true. The list is not reloaded afterwards.
            setMobileAccessCustomerData data = new setMobileAccessCustomerData();
            data.allow = true;
            data.cs = selectedConts;
            await httpService.setToken();
            CancellationToken ct;
            ct = default(CancellationToken);
            JsonSerializerOptions options = new JsonSerializerOptions
            {
              PropertyNameCaseInsensitive = false,
              ReferenceHandler = ReferenceHandler.Preserve,
              MaxDepth = 128
            };
            bool ur = await (await _httpClient.PutAsJsonAsync("/SetMobileAccessC", data, options, ct))
               .Content.ReadFromJsonAsync<bool>(options);
          }
        }
        else
        {
          AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");
        }
      }
      if (args.Item.Text == "Hide on Mobile")
      {
        if (permissionsMethods.Permission.EditCustomers == true)
        {
          if (selectedConts.Any())
          {
            // Same request as "Allow on Mobile", but with allow set to false.
            setMobileAccessCustomerData data = new setMobileAccessCustomerData();
            data.allow = false;
            data.cs = selectedConts;
            await httpService.setToken();
            CancellationToken ct;
            ct = default(CancellationToken);
            JsonSerializerOptions options = new JsonSerializerOptions
            {
              PropertyNameCaseInsensitive = false,
              ReferenceHandler = ReferenceHandler.Preserve,
              MaxDepth = 128
            };
            bool ur = await (await _httpClient.PutAsJsonAsync("/SetMobileAccessC", data, options, ct))
               .Content.ReadFromJsonAsync<bool>(options);
          }
        }
        else
        {
          AlertDialogs.openDialog("No Permission", "You do not have permission to edit a customer.");
        }
      }
    }

    /// <summary>
    /// Both dialog-close callbacks only trigger a re-render and ignore their bool argument.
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
    /// Chooses the query from the view number: 1 runs SearchRecents, and any other value runs
    /// SearchCurrent with that value (for example 100 gives SearchCurrent(100)). It then reloads
    /// the quick item list and re-renders.
    /// </summary>
    private async Task quickViewUpdateAsync(int val)
    {
      if (val == 1)
      {
        await SearchRecents();
      }
      else
      {
        await SearchCurrent(val);
      }

      await loadQuickItemList();
      StateHasChanged();
    }
    /// <summary>
    /// Saves the view before loading it, because paging handlers later read it back from
    /// "QuickViewCust". It also clears hasRendered and resets to page 1 so the new view starts on
    /// its first page.
    /// </summary>
    private async void quickViewChange(ChangeEventArgs<string, Filter> args)
    {
      hasRendered = false;
      currentPage = 1;
      await localStorage.SetItemAsync("QuickViewCust", args.Value);
      await quickViewUpdateAsync(Convert.ToInt32(args.Value));
    }

    /// <summary>
    /// Cancels the close unless shouldClose is true. When the close is allowed, it closes the user
    /// list and the date picker and resets the flag, so each later close needs regionClose to run
    /// again.
    /// </summary>
    public async Task OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
    {
      if (shouldClose == false)
      {
        args.Cancel = true;
      }
      else
      {
        userDDList?.closeMan();
        await dPickerCon.Hide();
        shouldClose = false;

      }
    }
    /// <summary>
    /// Turns on canRenderDropdowns so the markup can render the nested filter controls, and clears
    /// shouldClose so an outside click does not immediately close the panel again.
    /// </summary>
    public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
    {
      canRenderDropdowns = true;
      args.Cancel = false;
      shouldClose = false;
    }
    /// <summary>
    /// Replaces the whole _hierarchyDefs collection with the server's list instead of updating the
    /// existing one.
    /// </summary>
    public async Task setHierarchy()
    {
      await httpService.setToken();
      CancellationToken ct;
      ct = default(CancellationToken);
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      List<HierarchyDefinitions> hd = await _httpClient.GetFromJsonAsync<List<HierarchyDefinitions>>("/GetHierarchyDefs", options, ct);
      _hierarchyDefs = new ObservableCollection<HierarchyDefinitions>(hd);
    }
    /// <summary>
    /// Posts an empty search string with null hierarchy and team values, then stores the returned
    /// users in a new UsersL collection.
    /// </summary>
    public async Task setUsers()
    {
      await httpService.setToken();
      CancellationToken ct;
      ct = default(CancellationToken);
      getProfileDataSimpleData getpd = new getProfileDataSimpleData();
      getpd.searcharg = "";
      getpd.HierarchyVal = null;
      getpd.teamID = null;
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      List<ModelsEx.MiniUser> users = await (await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", getpd, options, ct))
         .Content.ReadFromJsonAsync<List<ModelsEx.MiniUser>>(options);
      UsersL = new ObservableCollection<ModelsEx.MiniUser>(users);
    }
    /// <summary>
    /// Regions, stages, lead sources, lead statuses and potential statuses each load the same way:
    /// a GET on their own endpoint, then a fresh ObservableCollection.
    /// </summary>
    public async Task setRegions()
    {
      await httpService.setToken();
      CancellationToken ct;
      ct = default(CancellationToken);
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      List<Regions> rg = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, ct);
      _regions = new ObservableCollection<Regions>(rg);
    }
    public async Task setStages()
    {
      await httpService.setToken();
      CancellationToken ct;
      ct = default(CancellationToken);
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      List<Stage> st = await _httpClient.GetFromJsonAsync<List<Stage>>("/GetStages", options, ct);
      _stages = new ObservableCollection<Stage>(st);
    }
    public async Task setLeadSources()
    {
      await httpService.setToken();
      CancellationToken ct;
      ct = default(CancellationToken);
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      List<LeadSource> ls = await _httpClient.GetFromJsonAsync<List<LeadSource>>("/GetLeadSources", options, ct);
      _leadsources = new ObservableCollection<LeadSource>(ls);
    }
    public async Task setLeadStatuses()
    {
      await httpService.setToken();
      CancellationToken ct;
      ct = default(CancellationToken);
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      List<LeadStatus> ls = await _httpClient.GetFromJsonAsync<List<LeadStatus>>("/GetLeadStatuses", options, ct);
      _leadstatuses = new ObservableCollection<LeadStatus>(ls);
    }
    public async Task setPotentialStatuses()
    {
      await httpService.setToken();
      CancellationToken ct;
      ct = default(CancellationToken);
      JsonSerializerOptions options = new JsonSerializerOptions
      {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
      };
      List<PotentialStatus> ls = await _httpClient.GetFromJsonAsync<List<PotentialStatus>>("/GetPotentialStatuses", options, ct);
      _potentialstatuses = new ObservableCollection<PotentialStatus>(ls);
    }
    /// <summary>
    /// Builds the customer types locally from the enum; no API request is made.
    /// </summary>
    public async Task setCustomerTypes()
    {
      ObservableCollection<ModelsEx.custTypeEnumStrings> ctyp = await GetCustomerTypes();
      _customertypes = ctyp;
    }

    /// <summary>
    /// Takes the enum names in Enum.GetNames order (by underlying value), skips any name containing
    /// "None", and numbers the rest from 1 as string IDs. For example, members None, A and B give A
    /// with ID "1" and B with ID "2". IDs are list positions, not enum values. The method contains
    /// no await, so it completes synchronously.
    /// </summary>
    public async Task<ObservableCollection<ModelsEx.custTypeEnumStrings>> GetCustomerTypes()
    {
      List<string> names = Enum.GetNames(typeof(CustomerUI.CustomerTypeEnum)).ToList();
      ObservableCollection<CustomerUI.CustomerTypeEnum> custEnums = new ObservableCollection<CustomerUI.CustomerTypeEnum>();
      names.Where(e => !e.Contains("None")).ToList().ForEach(x => { custEnums.Add((CustomerUI.CustomerTypeEnum)Enum.Parse(typeof(CustomerUI.CustomerTypeEnum), x, true)); });

      ObservableCollection<ModelsEx.custTypeEnumStrings> customerTypes = new ObservableCollection<ModelsEx.custTypeEnumStrings>();
      int count = 1;
      foreach (CustomerUI.CustomerTypeEnum custEnum in custEnums)
      {
        ModelsEx.custTypeEnumStrings cte = new ModelsEx.custTypeEnumStrings();
        cte.ID = count.ToString();
        cte.Text = custEnum.ToString();
        customerTypes.Add(cte);
        count = count + 1;
      }
      return customerTypes;
    }

    public void OnDropDownListOpen(BeforeOpenEventArgs args)
    {

    }

    /// <summary>
    /// Moves to the given page and reloads it using the quick view saved in local storage.
    /// </summary>
    public async void pageClick(int PageN)
    {
      currentPage = PageN;
      string? qViewVal = await localStorage.GetItemAsync<string>("QuickViewCust");
      await quickViewUpdateAsync(Convert.ToInt32(qViewVal));
    }
    /// <summary>
    /// The navigation methods set butdis to true, change currentPage, and reload through the saved
    /// quick view, in the same way as pageClick.
    /// </summary>
    private async void MoveFirst()
    {
      butdis = true;
      currentPage = 1;
      string? qViewVal = await localStorage.GetItemAsync<string>("QuickViewCust");
      await quickViewUpdateAsync(Convert.ToInt32(qViewVal));
    }
    private async void MoveBack()
    {
      butdis = true;
      currentPage = currentPage - 1;
      string? qViewVal = await localStorage.GetItemAsync<string>("QuickViewCust");
      await quickViewUpdateAsync(Convert.ToInt32(qViewVal));
    }
    private async void MoveNext()
    {
      butdis = true;
      currentPage = currentPage + 1;
      string? qViewVal = await localStorage.GetItemAsync<string>("QuickViewCust");
      await quickViewUpdateAsync(Convert.ToInt32(qViewVal));
    }
    private async void MoveLast()
    {
      butdis = true;
      // Jumps to the last page by converting noPages to an int.
      currentPage = Convert.ToInt32(noPages);
      string? qViewVal = await localStorage.GetItemAsync<string>("QuickViewCust");
      await quickViewUpdateAsync(Convert.ToInt32(qViewVal));
    }
  }
}
