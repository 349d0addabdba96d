/*
 * Runs a Blazor admin page at /Admin/CompanyPortalSettings that loads one company record and its
 * lookup lists over HTTP, lets the user edit them, and posts the record back. On first render it
 * asks /GetIsEnterprise for a flag. It then loads job titles, regions and departments one after
 * another, then the company from /GetAllCompany into PageData, and clears notloaded after a fixed
 * delay. A valid form submit posts PageData to /SaveCompany and shows a success or error toast
 * around a spinner. Each request awaits httpService.setToken first and uses JSON options with
 * ReferenceHandler.Preserve, and disposal clears the in-memory lists and releases the .NET object
 * reference.
 */
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using System.Text.Json;
using System.Text.Json.Serialization;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AdminPages;

[Route("/Admin/CompanyPortalSettings")]
public partial class CompanyPortalSettings : IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Only setToken is called on this service, always awaited just before a request on
    /// _httpClient.
    /// </summary>
    [Inject] private HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }

    [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }

    [Parameter] public bool isVisExp { get; set; }

    [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
    /// <summary>
    /// Success and error toasts shown by HandleValidSubmit; ToastContent and ToastContentE hold
    /// their texts.
    /// </summary>
    private SfToast ToastObj;
    private SfToast ToastObjE;
    string ToastContent { get; set; } = "Succesfully Saved";
    string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// Cascaded edit flag, copied into _isEditing by OnParametersSetAsync each time parameters are
    /// set.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    bool isEditing { get; set; }
    private bool _isEditing { get; set; }
    [Parameter] public Action<bool, string> expanderChanged { get; set; }
    [Parameter] public Action<bool> tabRefresh { get; set; }
    [Parameter] public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// Stays false until the /GetIsEnterprise call on first render returns.
    /// </summary>
    private bool _isEnterprise { get; set; } = false;
    [Inject] public PermissionsMethodsClient permMethods { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }

    [Parameter] public Action<bool> contactCreated { get; set; }
    [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
    /// <summary>
    /// Opened by editJobtitle, editRegion and editDepartment with the current collection; the
    /// matching ...DialogClosed handler reloads that list afterwards.
    /// </summary>
    private GenericEditListDialog<Job_Titles> jobTitlesDialog;
    private GenericEditListDialog<Regions> regionTitlesDialog;
    private GenericEditListDialog<Departments> departmentTitlesDialog;
    private CompanyChangeLogo _CompanyChangeLogo;

    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    private AlertDialog? AlertDialogs;
    public bool firstNameField { get; set; } = false;
    public bool isVisEx { get; set; }

    public Companies pageDataEntity;
    public ValidationMessage<Companies> valMessage;
    public bool isLookingUp;

    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }
    private string textVal { get; set; }

    private DropDownListField<Job_Titles>? jobTitleDD;
    private DropDownListField<Regions>? regionDD;
    private DropDownListField<Departments>? departmentDD;
    private SfDialog? DialogObj;
    /// <summary>
    /// Builds the field identifier on PageData, not on args.Model, then notifies the edit context
    /// so that field is revalidated and messages refresh; a null fieldN does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var revVal = new FieldIdentifier(PageData, fieldN);
            if (revVal.FieldName != null && revVal.Model != null)
            {
                args.NotifyFieldChanged(revVal);
                args.NotifyValidationStateChanged();
            }
        }
    }
    private async void onRowUsersChange(int args)
    {

    }
    public async void setFocusedJobTitles(bool args)
    {

    }

    public async void setFocusedRegions(bool args)
    {

    }
    public async void setFocusedDepartments(bool args)
    {

    }
    public async void setFocusedDefaultPhone(bool args)
    {

    }
    public async void setFocusedDefaultEmail(bool args)
    {

    }
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }
    public async void diagChangeClosedAlert(bool args)
    {

        StateHasChanged();
    }
    
    

    /// <summary>
    /// Set to true by keypressH when Enter is pressed.
    /// </summary>
    bool avoidSaveOnEnter = false;
    EditForm? mainForm;

    /// <summary>
    /// async void, so the form does not wait for it. Order: show spinner, set token, post, decide
    /// the result, show a toast, pause, hide spinner.
    /// </summary>
    private  async void HandleValidSubmit()
    {

        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        await httpService.setToken();
        // A default CancellationToken can never be cancelled, so the request ends only on
        // response, failure or the client's own timeout.
        var ct = new CancellationToken();
        // Preserve writes and reads $id/$ref metadata, so shared or cyclic references in the
        // Companies graph round-trip; the server side has to use the same reference format.
        var cust = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        bool resultAgain;
        // A network error, a non-success status (thrown by EnsureSuccessStatusCode) or an
        // unreadable body all end up as false and show the error toast.
        try
        {
            var stateResult =await _httpClient.PostAsJsonAsync<Companies>("/SaveCompany", PageData, cust, ct);
            stateResult.EnsureSuccessStatusCode();
            resultAgain = await stateResult.Content.ReadFromJsonAsync<bool>(cust);
        }
        catch (Exception)
        {
            resultAgain = false;
        }
        if (resultAgain == false)
        {
            await ToastObjE.ShowAsync();
        }
        else
        {
            if (ToastObj != null)
            {
                await ToastObj.ShowAsync();
            }
        }
        // Keeps the spinner up for half a second after the toast is shown, even when the save
        // returns at once.
        await Task.Delay(500);
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
        Console.WriteLine("OnValidSubmit");

    }

    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }
    [Parameter] public bool ExpanderChangedd { get; set; }
    [Parameter] public Companies selContact { get; set; }
    /// <summary>
    /// Bound by the form; setDataSources and clearDataSource replace the instance, so a reference
    /// to the old object does not see the new data.
    /// </summary>
    public Companies PageData { get; set; } = new Companies();

    protected override async Task OnInitializedAsync()
    {

    }
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    public bool Checked { get; set; } = true;
    private async Task loadActionList()
    {

        StateHasChanged();
    }
    public async void MoreClick(MenuEventArgs args)
    {
        if (args.Item.Text == "Delete All Data")
        { }
    }

    private SfSpinner? SpinnerObj;

    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// On Android or iOS the link goes through ScreenSizeJSInterop.openLink. On other platforms,
    /// when openInNewTab is false, NavigateTo without forceLoad routes inside the running app. Each
    /// interop path creates a fresh ScreenSizeJSInterop stored in JSscreen.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
    {

        if (OperatingSystem.IsAndroid() == true || OperatingSystem.IsIOS() == true)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(url, "_self");
        }
        else
        {
            if (openInNewTab == true)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else
            {
                NavigationManager.NavigateTo(url, false, false);
            }
        }
    }
    public async void tabSelected()
    {

    }
    public async void CloseAlert(MouseEventArgs args)
    {
        // Null-conditional, so nothing happens when the parent has not bound dialogClosed.
        dialogClosed?.Invoke(true);
    }

    public class CountryListItem
    {
        public long ID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Choices for the country picker; Dispose and DisposeAsync empty this list.
    /// </summary>
    List<CountryListItem> rowCountryData = new List<CountryListItem>()
    {
        new CountryListItem() { ID = 1, Text = "Australia"},
        new CountryListItem() { ID = 2, Text = "Canada"},
        new CountryListItem() { ID = 4, Text = "United Kingdom"},
        new CountryListItem() { ID = 3, Text = "USA"},

    };
    string target { get; set; } = "#containerSpin";
    SfCheckBox<bool>? expanderCheckbox;
    /// <summary>
    /// Builds a new Countries object instead of editing the current one. UK gives "£"; Australia,
    /// Canada and US give "$"; any other value leaves the currency character at its default. The
    /// result replaces PageData.CompanyCountry.
    /// </summary>
    public async void countryValChange(ChangeEventArgs<long?, Countries> args)
    {
        var country = new Countries();
        if (args.Value == (long)CountriesEnum.UK)
        {
            country.CountryCurrencyCharacter = "£";
        }
        if (args.Value == (long)CountriesEnum.Australia)
        {
            country.CountryCurrencyCharacter = "$";
        }
        if (args.Value == (long)CountriesEnum.Canada)
        {
            country.CountryCurrencyCharacter = "$";
        }
        if (args.Value == (long)CountriesEnum.US)
        {
            country.CountryCurrencyCharacter = "$";
        }
        // args.Value has to hold a value here, since .Value on an empty nullable throws
        // InvalidOperationException.
        country.CountryID = args.Value.Value;
        PageData.CompanyCountry = country;
    }

    SfDropDownList<long, CountryListItem>? countryPicker;
    public async void tabSelectedReload()
    {

    }
    /// <summary>
    /// Empties CustomersSuppliers, then loads the three lookup lists before the company record.
    /// </summary>
    public async Task<bool> setDataForPage(Companies selectedContacts)
    {
        CustomersSuppliers.Clear();

        await setDropdownSources();
        await setDataSources();
        return true;
    }

    protected override async Task OnParametersSetAsync()
    {

        _isEditing = isEditing;
    }

    public async Task<bool> setDataSources()
    {
        await httpService.setToken();
        var ct = new CancellationToken();
        var cust = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        // GetFromJsonAsync throws on a non-success status, so a failure propagates to the caller,
        // here OnAfterRenderAsync.
        PageData = await _httpClient.GetFromJsonAsync<Companies>($"/GetAllCompany", cust, ct);
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Awaited in sequence, so each request finishes before the next one starts.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {
        await setJobTitles();
        await setRegions();
        await setDepartments();
        return true;
    }

    /// <summary>
    /// After this, selContact and PageData refer to the same new empty Companies.
    /// </summary>
    public void clearDataSource()
    {
        selContact = new Companies();
        PageData = selContact;
    }

    /// <summary>
    /// Flips isVisEx instead of copying args.Checked, while the parent gets args.Checked and a
    /// fixed identifier string. expanderChanged is called without a null check, so the parent must
    /// supply it.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
    {
        isVisEx = !isVisEx;
        expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
        StateHasChanged();
    }
    public Boolean CanRenderDetails;

    bool selDD { get; set; } = false;
    System.Nullable<int>[] selectVals;
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        // The load runs once: create the object reference, copy isVisExp, fetch the enterprise
        // flag, load the page data, wait 1.5 s, clear notloaded and re-render.
        if (firstRender)
        {
            // Released by Dispose, DisposeAsync and DisposeOld.
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            await loadActionList();
            await httpService.setToken();
            var ct = new CancellationToken();
            var cust = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var stateResult = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", cust, ct);
            _isEnterprise = stateResult;

            await setDataForPage(selContact);
            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();
        }
    }

    public async void setFocused(bool args)
    {

    }

    public void editJobtitle(string args)
    {
        // Mode 1 and the current _jobTitles are passed to the dialog; the string argument is not
        // read.
        jobTitlesDialog.openDialog(1, _jobTitles);
        StateHasChanged();
    }

    public void editRegion(string args)
    {
        regionTitlesDialog.openDialog(1, _regions);
        StateHasChanged();
    }
    public void editDepartment(string args)
    {
        departmentTitlesDialog.openDialog(1, _departments);
        StateHasChanged();
    }
    public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();

    /// <summary>
    /// Replaces _jobTitles with a new collection on each call. A JSON null response makes the
    /// ObservableCollection constructor throw ArgumentNullException.
    /// </summary>
    public async Task setJobTitles()
    {
        await httpService.setToken();
        var ct = new CancellationToken();
        var cust = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        var jobs = await _httpClient.GetFromJsonAsync<List<Job_Titles>>($"/GetJobTitles", cust, ct);
        _jobTitles = new ObservableCollection<Job_Titles>(jobs);
    }
    /// <summary>
    /// Reloads job titles, then hands the new collection to jobTitleDD through triggerBinding2,
    /// because the dropdown still holds the previous instance.
    /// </summary>
    public async void jobtitlesDialogClosed(bool args)
    {
        await setJobTitles();
        jobTitleDD.triggerBinding2(_jobTitles);
    }
    public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();

    /// <summary>
    /// Same pattern as setJobTitles, for /GetRegions into _regions.
    /// </summary>
    public async Task setRegions()
    {
        await httpService.setToken();
        var ct = new CancellationToken();
        var cust = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        var jobs = await _httpClient.GetFromJsonAsync<List<Regions>>($"/GetRegions", cust, ct);
        _regions = new ObservableCollection<Regions>(jobs);
    }
    public async void regionsDialogClosed(bool args)
    {
        await setRegions();
        regionDD.triggerBinding2(_regions);
    }
    public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();

    /// <summary>
    /// Same pattern as setJobTitles, for /GetDepartments into _departments.
    /// </summary>
    public async Task setDepartments()
    {
        await httpService.setToken();
        var ct = new CancellationToken();
        var cust = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        var jobs = await _httpClient.GetFromJsonAsync<List<Departments>>($"/GetDepartments", cust, ct);
        _departments = new ObservableCollection<Departments>(jobs);
    }
    public async void departmentsDialogClosed(bool args)
    {
        await setDepartments();
        departmentDD.triggerBinding2(_departments);
    }
    /// <summary>
    /// Releases only the object reference and leaves the lists as they are.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    DotNetObjectReference<CompanyPortalSettings> ObjectReference;
    /// <summary>
    /// True until the first-render load and its delay have finished.
    /// </summary>
    public bool notloaded { get; set; } = true;

    /// <summary>
    /// Empties every in-memory list, then releases the object reference; Dispose performs the same
    /// steps.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        ActionItems.Clear();
        _jobTitles.Clear();
        _regions.Clear();
        _departments.Clear();
        _defaultContactPhoneMethods.Clear();
        _defaultContactEmailMethods.Clear();
        CustomersSuppliers.Clear();
        HierarchyDefs.Clear();
        rowCountryData.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    public async void Dispose()
    {
        ActionItems.Clear();
        _jobTitles.Clear();
        _regions.Clear();
        _departments.Clear();
        _defaultContactPhoneMethods.Clear();
        _defaultContactEmailMethods.Clear();
        CustomersSuppliers.Clear();
        HierarchyDefs.Clear();
        rowCountryData.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Phone and email method lists, emptied by Dispose and DisposeAsync.
    /// </summary>
    public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
    public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();

    public string defVal = "";
    public string nameOfString = "";
}
