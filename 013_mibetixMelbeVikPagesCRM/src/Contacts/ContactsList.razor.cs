/*
 * Shows the company's contacts in a Syncfusion grid and coordinates the create, delete, clone and
 * details dialogs that act on them. On first render it reads the window size and loads company,
 * permission, layout, column-visibility and field-rename data. It then restores the quick view,
 * rows per page and search text from browser local storage and loads rows through
 * quickViewUpdateAsync. Dialog callbacks either patch GridData in place or reload the current
 * quick view, and they show or hide the shared spinner. Every HTTP call shown here is preceded by
 * an awaited httpService.setToken.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Json;
using WFA = mibetix.Administration;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik;
using Microsoft.AspNetCore.Http.Features;
using System.Drawing;
using System.Data.SqlTypes;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using HttpService = mibetix.shared.ModelsEx.HttpService;

namespace mibetix.MelbeVik.Pages.CRM.Contacts;
[Route("/CRM/Contacts/ContactsList")]
public partial class ContactsList : IDisposable, IAsyncDisposable
{
    #region Company/CustomizationVar

    /// <summary>
    /// Its setToken is awaited before each request made on _httpClient in this component.
    /// </summary>
    [Inject]
    private HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }
    [Inject] public PermissionsMethodsClient permissionsMethods { get; set; }
    [Inject] private mibetix.shared.ModelsCore.TokenProvider TokenPro { get; set; }
    /// <summary>
    /// Null until the first OnAfterRenderAsync creates it from JsRuntime to read the window size.
    /// </summary>
    private ScreenSizeJSInterop JSscreen { get; set; } = null;
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] public NavigationManager uriHelper { get; set; }
    [Inject] public ILocalStorageService localStorage { get; set; }
    [CascadingParameter(Name = "MenuState")] protected bool menuState { get; set; }

    private DotNetObjectReference<ContactsList>? ObjectReference = null;

    public Countries companyCountry { get; set; }
    public List<RegionalVocab> regionalVocab { get; set; } = new();
    public List<RenameField> renameFields { get; set; }

    SfListBox<string[], MiniCustomerContactSearch> gridList;

    /// <summary>
    /// The flag is ignored. getFieldRN is started without being awaited, so this returns before the
    /// renames arrive, and the re-render happens later inside getFieldRN.
    /// </summary>
    public void ListRenameFieldsUpdate(bool arg)
    {
        getFieldRN();
    }

    /// <summary>
    /// Refetches the rename list for module modName and re-renders. It returns true once the
    /// request succeeds; a failed request throws instead of returning false.
    /// </summary>
    public async Task<bool> getFieldRN()
    {
        await httpService.setToken();
        renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName);
        StateHasChanged();
        return true;
    }

    public List<MiniCustomerContactSearch> selectedConts { get; set; }
    public int selectedCont { get; set; }

    public ProfileData profileData { get; set; }
    public bool exportPerms { get; set; }

    #endregion

    #region Fields
    /// <summary>
    /// Set true only after the first quick view has loaded in OnAfterRenderAsync. While it is false
    /// on first render, column settings, renames, profile, country and vocab data are loaded.
    /// </summary>
    public bool CanRender { get; set; }
    /// <summary>
    /// Cleared in detailsCreateDialogClosed. The clone and delete flags are set just before their
    /// dialogs are opened, and CanRenderDetails is cleared when details close.
    /// </summary>
    public bool CanRenderCreate { get; set; }
    public bool CanRenderDelete { get; set; }
    public bool CanRenderClone { get; set; }

    public bool CanRenderDetails { get; set; }
    public bool NameColumn { get; set; }
    public bool AddressColumn { get; set; }
    public bool PhoneColumn { get; set; }
    public bool MobilePhoneColumn { get; set; }
    public bool EmailColumn { get; set; }
    public bool JobTitleColumn { get; set; }
    public bool DateAddedColumn { get; set; }
    public bool HierarchyColumn { get; set; }
    public bool CityColumn { get; set; }
    public bool StateColumn { get; set; }
    public bool ZipCodeColumn { get; set; }
    public bool CountryColumn { get; set; }
    public bool WorkFaxColumn { get; set; }
    public bool Spare1Column { get; set; }
    public bool Spare2Column { get; set; }
    public bool Spare3Column { get; set; }
    public bool Spare4Column { get; set; }
    public bool Spare5Column { get; set; }
    public bool Spare6Column { get; set; }
    public bool LastupdatedByColumn { get; set; }
    public bool CreatedByColumn { get; set; }
    public bool LastUpdatedColumn { get; set; }
    public bool SpareDate1Column { get; set; }
    public bool SpareDate2Column { get; set; }
    public bool SpareDatetime1Column { get; set; }
    public bool SpareDatetime2Column { get; set; }
    public bool SpareTime1Column { get; set; }
    public bool SpareTime2Column { get; set; }
    public bool SpareNum1Column { get; set; }
    public bool SpareNum2Column { get; set; }
    public bool SpareNum3Column { get; set; }
    public bool SpareNum4Column { get; set; }
    public bool SpareBool1Column { get; set; }
    public bool SpareBool2Column { get; set; }
    public bool SpareBool3Column { get; set; }
    public bool SpareBool4Column { get; set; }
    public bool SpareDropDown1Column { get; set; }
    public bool SpareDropDown2Column { get; set; }
    public bool SpareDropDown3Column { get; set; }
    public bool SpareDropDown4Column { get; set; }
    public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }
    /// <summary>
    /// Fetched on first render. _isHierarchy is fetched only when this is true and otherwise stays
    /// false.
    /// </summary>
    private bool _isEnterprise { get; set; }
    private bool _isHierarchy { get; set; }

    public String searchName { get; set; }

    public List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }
    public List<MiniCustomerContactSearch>? entityData { get; set; }
    /// <summary>
    /// Rows bound to the grid. contactCreated inserts at index 0 and detailsDialogClosed looks rows
    /// up by ContactID. It is set to an empty collection when the trial has lapsed.
    /// </summary>
    public ObservableCollection<MiniCustomerContactSearch> GridData { get; set; }
    private SfGrid<MiniCustomerContactSearch> mainDataGrid { get; set; }
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    SfToast ToastObj2;

    ToolbarItem ExcelExport = new ToolbarItem();
    ToolbarItem PrintExport = new ToolbarItem();
    ToolbarItem BatchOperations = new ToolbarItem();
    ToolbarItem columnChooser = new ToolbarItem();
    SfDropDownButton BatchOperationsDD;
    SfDropDownButton DDfilter;
    SfDropDownList<string, Filter> QuickViewDD;

    SfDropDownList<string, Filter> rowFilterDD;
    SfDropDownList<int?, mibetix.shared.ModelsCore.HierarchyDefinitions> hierarchyFilterDD;

    /// <summary>
    /// Restored from the local storage key "rowUserHierarchyFiltersCont", only for enterprise
    /// companies.
    /// </summary>
    public int? HierarchyVal;
    SfButton newButton;
    SfTextBox searchBox;

    ContactsCreate CreateDialog;
    ContactsDelete DeleteDialog;
    ContactsClone CloneDialog;
    ContactsDetails DetailsDialog;
    public AlertDialog AlertDialogs;
    public int CCg = 0;
    public bool IsFiltered;

    private decimal totalCount;
    private decimal noPages;
    private ColumnsVisibility_ContactList columnsVisSettings;

    #endregion

    /// <summary>
    /// Set true in OnInitializedAsync; nothing shown here clears it.
    /// </summary>
    public bool newDisabled;
    /// <summary>
    /// Quick view ID held as a string and passed through Convert.ToInt32, which gives 0 for a null
    /// string. It defaults to "0" when storage holds nothing.
    /// </summary>
    public string? QuickViewVal;
    /// <summary>
    /// Rows per page as a string. It defaults to "10" and is persisted under "rowFilterCont".
    /// </summary>
    public string? rowVal;
    SfSpinner SpinnerObj;


    #region Initialization

    /// <summary>
    /// Only disables the New button. Loading runs in the first OnAfterRenderAsync, which also makes
    /// the JS interop and local storage calls.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        newDisabled = true;
    }

    #endregion

    #region Screen Size Settings
    private bool isPressing = false;
    public bool Closed = false;
    #endregion

    #region CRUD Comp Callbacks

    /// <summary>
    /// The refresh flag is ignored. The full row is fetched by ContactID and inserted at index 0,
    /// so the new contact shows first whatever the current sort or view. GridData must already
    /// exist.
    /// </summary>
    public async void contactCreated(bool refresh, Customers_Contacts contact)
    {
        MiniCustomerContactSearch contactT = new MiniCustomerContactSearch();
        await httpService.setToken();
        contactT = await _httpClient.GetFromJsonAsync<MiniCustomerContactSearch>("/GetContactByIdAsync?id=" + contact.ContactID);

        GridData.Insert(0, contactT);
    }

    /// <summary>
    /// The list argument is ignored. Selection is cleared and the batch menu hidden, only when the
    /// grid exists. Any open details dialog is closed, then the current quick view is reloaded so
    /// deleted rows disappear.
    /// </summary>
    public async void deleteDialogClosed(List<MiniCustomerContactSearch> refresh)
    {
        if (mainDataGrid != null)
            await mainDataGrid.ClearRowSelectionAsync();
        if (mainDataGrid != null)
            await hideBatch();
        if (DetailsDialog != null)
            DetailsDialog.closedD(true);
        await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
    }

    /// <summary>
    /// Unlike the delete callback, this leaves row selection alone and reloads the quick view
    /// before closing the details dialog.
    /// </summary>
    public async void cloneDialogClosed(bool refresh)
    {
        await hideBatch();
        await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        if (DetailsDialog != null)
            DetailsDialog.closedD(true);
    }

    public async void canReopenCreate(bool refresht)
    {
        await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// Large defaults until the first render measures the real window, so the pair reads as a wide
    /// screen before that.
    /// </summary>
    public int windowHeight = 9999;
    public int windowWidth = 9999;
    /// <summary>
    /// Shows the spinner and drops the create dialog from the render tree. InvokeAsync is used
    /// because this callback is invoked from the child dialog; canReopenCreate later hides the
    /// spinner.
    /// </summary>
    public async void detailsCreateDialogClosed(bool refresht)
    {
        if (SpinnerObj != null)
            await SpinnerObj.ShowAsync();
        CanRenderCreate = false;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// On Android and iOS, hiding the spinner waits 200 ms after the dialog reports it can reopen.
    /// </summary>
    public async void canReopen(bool refresht)
    {
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            await Task.Delay(200);
        }
        if (SpinnerObj != null)
            await SpinnerObj.HideAsync();
    }

    /// <summary>
    /// refresht is the contact ID and b is ignored.
    /// </summary>
    public async void detailsDialogClosed(int refresht, bool b)
    {
        await SpinnerObj.ShowAsync();

        // Only a contact already present in the grid is refreshed. For an unknown ID, the
        // spinner shown above is hidden again.
        MiniCustomerContactSearch? checkitem = GridData.FirstOrDefault(x => x.ContactID == refresht);

        if (checkitem != null)
        {
            await httpService.setToken();
            // Refetches the one row and replaces the grid row keyed by ContactID. Any exception
            // from SetRowDataAsync is swallowed, so the grid may keep the old values.
            checkitem = await _httpClient.GetFromJsonAsync<MiniCustomerContactSearch>("/GetContactByIdAsync?id=" + refresht);

            if (mainDataGrid != null)
            {
                try
                {
                    await mainDataGrid.SetRowDataAsync(checkitem.ContactID, checkitem);
                }
                catch (Exception e)
                {

                }
            }
            else
            {
                // Without a grid, the search text is saved and the stored quick view is reloaded
                // instead of patching a single row.
                await localStorage.SetItemAsync("searchTextCont", searchText);
                String temp = await localStorage.GetItemAsync<String>("QuickView");
                // The stored value may be the literal string "null", which is treated as absent.
                if (temp == "null")
                    temp = null;
                if (temp != null)
                {
                    await quickViewUpdateAsync(Convert.ToInt32(temp));
                }
                else
                {
                    // Here temp is null, so Convert.ToInt32 yields 0 and quick view 0 is loaded
                    // with 10 rows.
                    rowVal = "10";
                    await quickViewUpdateAsync(Convert.ToInt32(temp));
                }
            }

            if (mainDataGrid != null)
            {
                await mainDataGrid.HideSpinnerAsync();
            }
            await httpService.setToken();
            // Layouts for panel 5 are refetched after the details dialog closes.
            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>("/GetLayouts?panelID=" + 5);

            CanRenderDetails = false;
            await SpinnerObj.HideAsync();
            await InvokeAsync(StateHasChanged);
            // Cleared after the render, so the next details open starts from a fresh component
            // reference.
            DetailsDialog = null;

        }
        else
        {
            await SpinnerObj.HideAsync();
        }

    }

    /// <summary>
    /// Returns the server's text for the value, or null if the request fails for any reason.
    /// setToken sits outside the try, so a failure there propagates.
    /// </summary>
    public async Task<string?> getDropDownName(int value)
    {
        await httpService.setToken();
        try
        {
            return await _httpClient.GetStringAsync("/getDropDownValue?value=" + value);
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    #endregion

    bool loaded = false;
    bool initited = false;
    #region OnAfterRender & Initializations
    /// <summary>
    /// All work happens on the first render only; later renders do nothing here.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);

            var screenResolution = await JSscreen.getWindowSize();
            windowHeight = screenResolution.Height;
            windowWidth = screenResolution.Width;

            await localStorage.SetItemAsStringAsync("LastUserModule", "/CRM/Contacts/contactslist");

            await httpService.setToken();
            _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise");
            if (_isEnterprise)
            {
                await httpService.setToken();
                _isHierarchy = await _httpClient.GetFromJsonAsync<bool>("/GetIsHierarchy");
            }

            var perms = await localStorage.GetItemAsync<PermissionsMini>("perms");
            await httpService.setToken();
            company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany");

            await httpService.setToken();

            var LastUpdate = await _httpClient.GetFromJsonAsync<DateTime?>("/GetLastUpdate");

            // The cached permissions are refetched and stored when there are none or when their
            // LastUpdated differs from the server's last update. Otherwise the cached copy is
            // posted back and the returned bool is discarded. For example, matching timestamps
            // mean no refetch.
            if (perms == null || LastUpdate != perms.LastUpdated)
            {
                await httpService.setToken();

                perms = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions");

                await localStorage.SetItemAsync("perms", perms);

            }
            else
            {
                await httpService.setToken();

                await (await _httpClient.PostAsJsonAsync<PermissionsMini>("/setInitialPermissions", perms)).Content.ReadFromJsonAsync<bool>();
            }

            await httpService.setToken();

            currentCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>("/GetLayouts?panelID=" + 5);
            ObjectReference = DotNetObjectReference.Create(this);

            // On Android and iOS, the saved column visibility and getColumnVisInit are skipped.
            // The property names of MiniCustomerContactSearch, read by reflection, are passed to
            // both rename helpers.
            if (!CanRender)
            {
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await httpService.setToken();
                    columnsVisSettings = await _httpClient.GetFromJsonAsync<ColumnsVisibility_ContactList>("/GetProfileColumnsVisibilityContact");
                }
                await httpService.setToken();

                renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName);
                var properties = typeof(MiniCustomerContactSearch).GetProperties();
                List<string?> propertiesToPass = new List<string?>();
                foreach (var prop in properties)
                {
                    propertiesToPass.Add(prop.Name);
                }
                await GetRenamedFieldsVis(false, typeof(MiniCustomerContactSearch), renameFields, propertiesToPass);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await getColumnVisInit();
                }
                await httpService.setToken();
                profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData");
                await httpService.setToken();
                companyCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry");
                await httpService.setToken();
                regionalVocab = await (await _httpClient.PostAsJsonAsync<Countries>("/GetRegionalVocabs", companyCountry)).Content.ReadFromJsonAsync<List<RegionalVocab>>();

                // regionalVocab is loaded before this point because GetRenamedFields receives it.
                await loadActionList();
                await loadBatchList();
                await GetRenamedFields("", typeof(MiniCustomerContactSearch), regionalVocab, renameFields, propertiesToPass);

            }

            // Reset here and set true only when an enterprise company has a stored hierarchy
            // filter.
            arefiltersOn = false;

            if (_isEnterprise)
            {
                // setHierarchy completes before the stored hierarchy filter is read and applied.
                await setHierarchy();
                int? temp1 = await localStorage.GetItemAsync<int?>("rowUserHierarchyFiltersCont");
                if (temp1 != null)
                {
                    HierarchyVal = Convert.ToInt32(temp1);
                    arefiltersOn = true;
                }
            }

            String temp = await localStorage.GetItemAsync<String>("QuickView");
            if (temp == "null")
                temp = null;

            if (temp != null)
            {
                QuickViewVal = temp;
            }
            else
            {
                QuickViewVal = "0";
            }

            String temp2 = await localStorage.GetItemAsync<String>("rowFilterCont");
            if (temp2 == "null")
                temp2 = null;

            // Only non-mobile windows wider than 767 px use the stored row count, storing "10"
            // when none exists. Others get a fixed 8 rows, and storage is untouched. For example,
            // a width of 700 gives 8 rows.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && windowWidth > 767)
            {
                if (temp2 != null)
                {
                    rowVal = temp2;
                    maxResults = Convert.ToInt32(rowVal);
                }
                else
                {
                    rowVal = "10";
                    await localStorage.SetItemAsync("rowFilterCont", rowVal);
                    maxResults = Convert.ToInt32(rowVal);
                }
            }
            else
            {
                maxResults = 8;
            }

            // Stored search text of null or "null" becomes an empty string. searchName mirrors it.
            String temp3 = await localStorage.GetItemAsync<String>("searchTextCont");
            searchText = temp3;
            if (searchText == "null")
                searchText = null;
            if (searchText == null)
                searchText = "";
            searchName = searchText;

            // TimeSpan.Days truncates, so 23 hours left gives 0 and counts as expired. When that
            // happens with status 0 and isSub not true, the grid gets an empty collection. If
            // isSub is true in that case, no data loads and CanRender stays false.
            if (((company.TrialEndDate - DateTime.Now).Days) < 1 && company.SubscriptionStatus == 0)
            {
                if (company.isSub != true)
                {
                    GridData = new ObservableCollection<MiniCustomerContactSearch>();
                    if (SpinnerObj != null)
                        await SpinnerObj.HideAsync();
                }
            }
            else
            {
                await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
                CanRender = true;
            }

            StateHasChanged();
        }
    }


    #endregion

    #region Buttons

    /// <summary>
    /// Requires the EditContacts permission and ignores args. After rendering the clone dialog, the
    /// 1000 ms wait gives the render time to assign CloneDialog before openDialog is called on it
    /// with orderID.
    /// </summary>
    public async void callClone(bool args, int? orderID)
    {
        if (permissionsMethods.Permission.EditContacts)
        {
            CanRenderClone = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            CloneDialog.openDialog(orderID);
        }
        else
            AlertDialogs.openDialog("No Permission", "You do not have permission to edit a contact.");
    }

    /// <summary>
    /// Same sequence as callClone, but it checks the DeleteContacts permission and opens
    /// DeleteDialog.
    /// </summary>
    public async void callDelete(bool args, int? orderID)
    {
        if (permissionsMethods.Permission.DeleteContacts)
        {
            CanRenderDelete = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(1000);
            DeleteDialog.openDialog(orderID);
        }
        else
            AlertDialogs.openDialog("No Permission", "You do not have permission to delete a contact.");
    }
    #endregion

    #region CustomMethods


    public bool hasRendered = false;

    public mibetix.shared.ModelsAuthCore.Companies company;

    WFA.AdminPages.WrapperSubscriptionDialog wrapSub;
    public bool canshowSub;
    public int[] TotalValue = new int[4];

    public bool isDisQB;

    public bool canRenderDropdowns = false;
    bool isOpening;
    public bool Clicked;
    /// <summary>
    /// Only forwards to the base implementation.
    /// </summary>
    protected override async void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

    }


    /// <summary>
    /// _type and renameFields are ignored. An entry in allRenameFieldsVis with isUpdated true
    /// decides the result. Otherwise the passed value is returned, so an entry with isUpdated false
    /// and value true gives true.
    /// </summary>
    public bool GetRenamedFieldVis(bool value, Type _type, List<RenameField> renameFields, string fieldName)
    {
        
        var field = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
        if ((field != null) && (field.isUpdated == true))
        {
            return field.value;
        }

        if(value == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Expects an entry with that typeName to exist in allRenameFieldsVis, and returns its value
    /// with no fallback.
    /// </summary>
    public bool GetRenamedFieldVisOld(bool value, Type _type, List<RenameField> renameFields, string fieldName)
    {
        var field = allRenameFieldsVis.FirstOrDefault(x => x.typeName == fieldName);
        return field.value;
    }

    /// <summary>
    /// A matching entry in allRenameFields with newValue true returns its stored name. Otherwise
    /// every MergeName in regionalVocab is replaced by its MergeValue in list order. Braces are
    /// stripped only when both kinds remain, so "{Zip}" with no match gives "Zip" but "{Zip" stays
    /// unchanged.
    /// </summary>
    public string GetRenamedField(string valueF, Type _type, List<RegionalVocab> regionalVocab, List<RenameField> renameFields, string fieldName)
    {
        var field = allRenameFields.FirstOrDefault(x => x.typeName == fieldName);
        if ((field != null) && (field.newValue == true))
        {
            return field.value;
        }
        foreach (var regionalVocabVar in regionalVocab)
        {
            valueF = valueF.Replace(regionalVocabVar.MergeName, regionalVocabVar.MergeValue);
        }
        if (valueF.Contains('{') && valueF.Contains('}'))
        {
            valueF = valueF.Replace("{", "").Replace("}", "");
        }
        return valueF;
    }

    /// <summary>
    /// Cleared at the start of first-render loading and set when a stored hierarchy filter is
    /// applied.
    /// </summary>
    private bool arefiltersOn { get; set; }

    #endregion
}
