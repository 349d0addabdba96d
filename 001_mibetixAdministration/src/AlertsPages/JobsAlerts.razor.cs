/*
 * Loads a company's job notification settings from a web service into PageData, lets the user edit
 * them along with SMS and email message templates, and saves the whole object back. The first
 * render does the loading in this order: the enterprise flag, the company country, a local-storage
 * flag, the activity item types and then the settings. It then works out whether the customer
 * email and SMS options are on from four Inform switches. A template edit first sets a render flag
 * and waits for the dialog's reference before opening the dialog. When the dialog closes,
 * reflection writes the result into a named PageData property and the object is saved at once.
 * Both dispose paths empty the lists and release the .NET object reference.
 */
using Microsoft.AspNetCore.Components.Forms;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using System.Reflection;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Text.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Lists;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AlertsPages;

[Route("/Admin/AlertsPages/JobsAlerts")]
public partial class JobsAlerts : ComponentBase, IDisposable, IAsyncDisposable
{

    /// <summary>
    /// setToken() on this service is awaited before every request this component sends through
    /// _httpClient.
    /// </summary>
    [Inject] HttpService httpService { get; set; } = null!;
    [Inject] HttpClient _httpClient { get; set; } = null!;
    [CascadingParameter(Name = "renameFields")]
    List<RenameField> renameFields { get; set; } = null!;
    [CascadingParameter(Name = "regionalVocab")]
    List<RegionalVocab> regionalVocab { get; set; } = null!;
    /// <summary>
    /// Read only once, after the first render, to seed isVisEx. Later changes to this parameter do
    /// not reach isVisEx.
    /// </summary>
    [Parameter] public bool isVisExp { get; set; }
    [CascadingParameter(Name = "configItems")]
    controlsConfigTemp ccT { get; set; } = null!;
    [CascadingParameter(Name = "layoutID")]
    string layoutID { get; set; } = null!;
    /// <summary>
    /// Copied into _isEditing by OnParametersSetAsync each time the parent sets parameters.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    bool isEditing { get; set; } = false;
    /// <summary>
    /// exvisCheckChanged calls this with the checkbox state and a fixed identifier string, so the
    /// parent must supply it before that checkbox is used.
    /// </summary>
    [Parameter] public Action<bool, string> expanderChanged { get; set; } = null!;
    [Parameter] public Action<bool> tabRefresh { get; set; } = null!;
    public ObservableCollection<inheritenceData> inhData { get; set; } = null!;
    bool _isEditing { get; set; } = false;
    bool _isEnterprise { get; set; } = false;
    [Inject] public PermissionsMethodsClient permMethods { get; set; } = null!;
    [Inject] public Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; } = null!;
    [Inject] public Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; } = null!;
    [Parameter] public Action<bool> contactCreated { get; set; } = null!;
    [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; } = null!;//inject localStorage
    public bool firstNameField { get; set; } = false;
    /// <summary>
    /// Starts from isVisExp after the first render. After that it is flipped by exvisCheckChanged
    /// rather than set from the checkbox value.
    /// </summary>
    public bool isVisEx { get; set; } = false;
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }
    string textVal { get; set; } = null!;
    /// <summary>
    /// Builds a FieldIdentifier for the named PageData property and raises field-changed and
    /// validation-changed on the form's EditContext, so its validation messages are recomputed. A
    /// null field name does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var fieldIdentifier = new Microsoft.AspNetCore.Components.Forms.FieldIdentifier(PageData, fieldN);
            if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
            {
                args.NotifyFieldChanged(in fieldIdentifier);
                args.NotifyValidationStateChanged();
            }
        }
    }
    /// <summary>
    /// customerEmailAl is true when InformCustomer or InformSite is true, and customerSMSAl when
    /// either SMS switch is. A null switch counts as off.
    /// </summary>
    bool customerEmailAl = false;
    bool customerSMSAl = false;
    /// <summary>
    /// keypressH sets this to true when Enter is pressed.
    /// </summary>
    bool avoidSaveOnEnter = false;
    private async void onRowUsersChange(int args)
    {
    }
    public async void setFocusedJobTitles(bool args) { }
    public async void setFocusedRegions(bool args) { }
    public async void setFocusedDepartments(bool args) { }
    public async void setFocusedDefaultPhone(bool args) { }
    public async void setFocusedDefaultEmail(bool args) { }

    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }
    public async void diagChangeClosedAlert(bool args)
    {
        StateHasChanged();
    }
    /// <summary>
    /// Replaces _actItemTypes with the list from /GetActItemTypes. Property names must match
    /// exactly, and Preserve allows $id/$ref metadata in the JSON. A non-success status makes
    /// GetFromJsonAsync throw to the caller.
    /// </summary>
    public async Task setActItemTypes()
    {
        await httpService.setToken();

        _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        });

    }
    /// <summary>
    /// Reloads the activity item types after their dialog closes, so the list shows any changes
    /// made in it.
    /// </summary>
    public async void acttypesDialogClosed(bool args)
    {
        await setActItemTypes();
    }
    public async void taxcodesDialogClosed(bool args)
    {
    }
    /// <summary>
    /// The save sends the whole PageData, including every switch, and reads a bool back. An error
    /// status, a false result, a non-JSON success body or a failed request shows the error toast.
    /// </summary>
    private async void HandleValidSubmit()
    {
        await httpService.setToken();
        bool rslt;
        try
        {
            System.Net.Http.HttpResponseMessage addUps = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", PageData,
                         new JsonSerializerOptions
                         {
                             PropertyNameCaseInsensitive = false,
                             ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                             MaxDepth = 128
                         });
            rslt = addUps.IsSuccessStatusCode && await addUps.Content.ReadFromJsonAsync<bool>();
        }
        catch (Exception)
        {
            rslt = false;
        }
        if (rslt == false)
        {
            // Only failures give feedback here. A successful save shows no toast.
            await this.ToastObjE.ShowAsync();
        }
        Console.WriteLine("OnValidSubmit");
    }
    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }
    /// <summary>
    /// Only the Enter key changes state. Any other key leaves avoidSaveOnEnter as it is.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    [Parameter] public bool ExpanderChangedd { get; set; } = false;
    [Parameter] public Companies_Notifications selContact { get; set; } = null!;
    /// <summary>
    /// Nothing loads here. All loading happens in OnAfterRenderAsync on the first render, after the
    /// JS-backed local storage service can be called.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
    }
    /// <summary>
    /// Appends to ActionItems without clearing it first. It runs once on the first render, and a
    /// second call would add the two items again.
    /// </summary>
    async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem() { Text = "Delete All Data" });
        ActionItems.Add(new DropDownMenuItem() { Text = "Change Logo" });

        StateHasChanged();

    }
    public ScreenSizeJSInterop JSscreen { get; set; } = null!;
    /// <summary>
    /// On Android or iOS, and whenever openInNewTab is true, the link opens through a new
    /// ScreenSizeJSInterop with the "_self" target. Otherwise NavigationManager navigates inside
    /// the app without a reload and adds a history entry, because replace is false.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
    {
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(url, "_self");
        }
        else if (openInNewTab)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(url, "_self");
        }
        else
        {
            NavigationManager.NavigateTo(url, forceLoad: false, replace: false);

        }
    }
    public async void tabSelected()
    {
    }
    public async void tabSelectedReload()
    {
    }
    /// <summary>
    /// The argument is not read, and the settings always come from the service. Activity types load
    /// before PageData is replaced. The result is always true, and a failed request throws instead.
    /// </summary>
    public async Task<bool> setDataForPage(Companies_Notifications selectedContacts)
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
    /// <summary>
    /// Stays true through the whole first-render load and its extra 1500 ms wait, then turns false.
    /// </summary>
    public bool notloaded { get; set; } = true;
    /// <summary>
    /// Replaces PageData with the server's copy, which drops any unsaved edits. The render is then
    /// queued so the form binds to the new instance.
    /// </summary>
    public async Task<bool> setDataSources()
    {
        await httpService.setToken();

        PageData = await _httpClient.GetFromJsonAsync<Companies_Notifications>("/GetAllCompanyNotifications", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        StateHasChanged();
        return true;
    }
    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
    public async Task<bool> setDropdownSources()
    {
        await setActItemTypes();



        return true;
    }

    /// <summary>
    /// Assigns one new empty instance to both selContact and PageData, so a change through either
    /// one is seen through the other.
    /// </summary>
    public void clearDataSource()
    {
        selContact = new Companies_Notifications();
        PageData = selContact;
    }
    /// <summary>
    /// isVisEx is flipped instead of copied from args.Checked, so it matches the checkbox only
    /// while both start in the same state.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
    {
        isVisEx = !isVisEx;
        expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
        StateHasChanged();
    }
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Created here and released by Dispose, DisposeAsync or DisposeOld. It stays null if
            // the component goes away before its first render.
            ObjectReference = DotNetObjectReference.Create<JobsAlerts>(this);
            isVisEx = isVisExp;
            CanRenderDetails = true;
            System.Console.WriteLine("initcontdetails");
            await loadActionList();
            await httpService.setToken();

            bool is_Enterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // Set before the settings load, so markup that checks _isEnterprise has it by the time
            // PageData arrives.
            _isEnterprise = is_Enterprise;
            await httpService.setToken();

            Countries My_Current_Country = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // The company country's ID is kept in countryID. A null response would fail here and
            // stop the rest of the load.
            countryID = My_Current_Country.CountryID;
            // isConfig keeps its default of false unless local storage already holds the key.
            if (await localStorage.ContainKeyAsync("isConfig"))
            {
                bool isExpanded = await localStorage.GetItemAsync<bool>("isConfig");
                isConfig = isExpanded;
            }
            // This must finish before the checks below, because they read the PageData that
            // setDataSources just loaded.
            await setDataForPage(selContact);

            // Example: InformCustomer null and InformSite true gives customerEmailAl true. Both
            // null or both false gives false.
            if ((PageData.InformCustomer.HasValue && PageData.InformCustomer.Value) || (PageData.InformSite.HasValue && PageData.InformSite.Value))
            {
                customerEmailAl = true;
            }
            else
            {
                customerEmailAl = false;
            }

            if ((PageData.InformCustomerSMS.HasValue && PageData.InformCustomerSMS.Value) || (PageData.InformSiteSMS.HasValue && PageData.InformSiteSMS.Value))
            {
                customerSMSAl = true;
            }
            else
            {
                customerSMSAl = false;
            }

            // The 1500 ms wait keeps notloaded true a little longer after the data is in. The
            // render then shows the loaded page.
            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();
        }
    }
    /// <summary>
    /// Recomputes customerSMSAl from the current PageData switches. The event argument is not read,
    /// so the result depends only on PageData.
    /// </summary>
    public async void checkRefSMS(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        if ((PageData.InformCustomerSMS.HasValue && PageData.InformCustomerSMS.Value) || (PageData.InformSiteSMS.HasValue && PageData.InformSiteSMS.Value))
        {
            customerSMSAl = true;
        }
        else
        {
            customerSMSAl = false;
        }
        StateHasChanged();
    }
    /// <summary>
    /// Like checkRefSMS, but for the two email switches behind customerEmailAl.
    /// </summary>
    public async void checkRefEmail(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        if ((PageData.InformCustomer.HasValue && PageData.InformCustomer.Value) || (PageData.InformSite.HasValue && PageData.InformSite.Value))
        {
            customerEmailAl = true;
        }
        else
        {
            customerEmailAl = false;
        }
        StateHasChanged();
    }
    public async void setFocused(bool args) { }
    public async void editSMSTemplateJobs(string editSMSTemplate, string propName)
    {
        // The SMS dialog is rendered only while renderSMS is true, so sMSTemplateDialogJobs stays
        // null until a render has run with the flag set. InvokeAsync(StateHasChanged) queues that
        // render, and openDialog is called on the reference once that render has set it.
        renderSMS = true;
        await InvokeAsync(StateHasChanged);
        if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
        {
            // On desktop the 1000 ms wait gives the newly rendered dialog time to get its @ref
            // before openDialog is called. On Android and iOS there is no wait, so the loop below
            // yields until the render has set it.
            await Task.Delay(1000);
        }
        while (sMSTemplateDialogJobs == null)
        {
            await Task.Yield();
        }
        await sMSTemplateDialogJobs.openDialog(editSMSTemplate, 0, propName);
        StateHasChanged();
    }
    /// <summary>
    /// Follows the same sequence as editSMSTemplateJobs, using the email dialog.
    /// emailTemplateDialogClosed takes parameters with the same names and writes the text and
    /// subject into PageData properties named by propName and subName.
    /// </summary>
    public async void editEmailTemplateJobs(string editEmailTemplate, string propName, string subName, string subject)
    {
        renderEmail = true;
        await InvokeAsync(StateHasChanged);
        if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
        {
            await Task.Delay(1000);
        }
        // Waits, yielding each time, until a render has set the email dialog's @ref.
        while (emailTemplateDialogJobs == null)
        {
            await Task.Yield();
        }
        await emailTemplateDialogJobs.openDialog(editEmailTemplate, 0, propName, subName, subject);
        StateHasChanged();
    }
    /// <summary>
    /// Timer variants pass 4 where the event templates pass 0. They render the dialog first, in the
    /// same order as the event templates, so they work when no other template was opened before.
    /// </summary>
    public async void editSMSTemplateJobsTimer(string editSMSTemplate, string propName)
    {
        renderSMS = true;
        await InvokeAsync(StateHasChanged);
        if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
        {
            await Task.Delay(1000);
        }
        while (sMSTemplateDialogJobs == null)
        {
            await Task.Yield();
        }
        await sMSTemplateDialogJobs.openDialog(editSMSTemplate, 4, propName);

        StateHasChanged();
    }
    /// <summary>
    /// As with the SMS timer variant, renderEmail is set and a render run before
    /// emailTemplateDialogJobs is used.
    /// </summary>
    public async void editEmailTemplateJobsTimer(string editEmailTemplate, string propName, string subName, string subject)
    {
        renderEmail = true;
        await InvokeAsync(StateHasChanged);
        if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
        {
            await Task.Delay(1000);
        }
        while (emailTemplateDialogJobs == null)
        {
            await Task.Yield();
        }
        await emailTemplateDialogJobs.openDialog(editEmailTemplate, 4, propName, subName, subject);
        StateHasChanged();
    }

    /// <summary>
    /// Wraps the fetched list in a new ObservableCollection. That replaces the _jobTitles instance
    /// instead of refilling the old one, and a null body would make the constructor throw.
    /// </summary>
    public async Task setJobTitles()
    {
        await httpService.setToken();

        var _jobTitlesList = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        _jobTitles = new ObservableCollection<Job_Titles>(_jobTitlesList!);
    }
    /// <summary>
    /// setJobTitles swaps in a new collection, so the new instance is handed to the job title
    /// dropdown, which otherwise still holds the old one.
    /// </summary>
    public async void jobtitlesDialogClosed(bool args)
    {
        await setJobTitles();
        jobTitleDD.triggerBinding2(_jobTitles);
    }

    /// <summary>
    /// Works the same way as setJobTitles, for regions from /GetRegions.
    /// </summary>
    public async Task setRegions()
    {
        await httpService.setToken();

        var _regionsList = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        _regions = new ObservableCollection<Regions>(_regionsList!);
    }
    /// <summary>
    /// Reloads the regions and passes the new collection to the region dropdown.
    /// </summary>
    public async void regionsDialogClosed(bool args)
    {
        await setRegions();
        regionDD.triggerBinding2(_regions);
    }

    /// <summary>
    /// Works the same way as setJobTitles, for departments from /GetDepartments.
    /// </summary>
    public async Task setDepartments()
    {
        await httpService.setToken();

        var _departmentsList = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", new System.Text.Json.JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        _departments = new ObservableCollection<Departments>(_departmentsList!);
    }
    /// <summary>
    /// propName and subName must name settable string properties of Companies_Notifications. An
    /// unknown name makes GetProperty return null and the SetValue call throw. The save then runs
    /// at once, whatever args is, and any failure shows the error toast.
    /// </summary>
    public async void emailTemplateDialogClosed(bool args, string text, string propName, string subName, string subject)
    {
        PageData.GetType().GetProperty(propName).SetValue(PageData, text);//Dynamice set based on passed in from icons
        PageData.GetType().GetProperty(subName).SetValue(PageData, subject);//Dynamice set based on passed in from icons
        await httpService.setToken();
        bool rslt;
        try
        {
            System.Net.Http.HttpResponseMessage addUps = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", PageData,
                      new JsonSerializerOptions
                      {
                          PropertyNameCaseInsensitive = false,
                          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                          MaxDepth = 128
                      });
            rslt = addUps.IsSuccessStatusCode && await addUps.Content.ReadFromJsonAsync<bool>();
        }
        catch (Exception)
        {
            rslt = false;
        }
        if (rslt == false)
        {
            await this.ToastObjE.ShowAsync();
        }
    }
    /// <summary>
    /// Writes the SMS text into the property named by propName, then saves all of PageData at once
    /// in the same way as the email handler.
    /// </summary>
    public async void sMSTemplateDialogClosed(bool args, string text, string propName)
    {
        PageData.GetType().GetProperty(propName).SetValue(PageData, text);//Dynamice set based on passed in from icons
        await httpService.setToken();
        bool rslt;
        try
        {
            System.Net.Http.HttpResponseMessage addUps = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", PageData,
                      new JsonSerializerOptions
                      {
                          PropertyNameCaseInsensitive = false,
                          ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                          MaxDepth = 128
                      });
            // An error status or a false result from the service shows the error toast, as the Save
            // button does.
            rslt = addUps.IsSuccessStatusCode && await addUps.Content.ReadFromJsonAsync<bool>();
        }
        catch (Exception)
        {
            rslt = false;
        }
        if (rslt == false)
        {
            await this.ToastObjE.ShowAsync();
        }

    }
    /// <summary>
    /// Reloads the departments and passes the new collection to the department dropdown.
    /// </summary>
    public async void departmentsDialogClosed(bool args)
    {
        await setDepartments();
        departmentDD.triggerBinding2(_departments);
    }
    /// <summary>
    /// Each of these lists is replaced as a whole by its loader, never added to item by item.
    /// </summary>
    public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
    public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
    public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
    public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
    public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();
    public string defVal = "";
    public string nameOfString = "";
    /// <summary>
    /// Extra HTML attributes for inputs. "new-password" for autocomplete is a value browsers use to
    /// stop offering saved entries.
    /// </summary>
    private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>
    {
        {"class","tooltip_style"},
        {"autocorrect", "off"},
        {"spellcheck", "false"},
        {"autocomplete","new-password"},
    };
    /// <summary>
    /// Text for the two toasts. HandleValidSubmit and the two dialog-closed handlers only ever show
    /// ToastObjE.
    /// </summary>
    private string ToastContent { get; set; } = "Succesfully Saved";
    private string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// The IDs are not in list order (United Kingdom is 4, USA is 3), so look items up by ID, not
    /// by position.
    /// </summary>
    List<CountryListItem> rowCountryData = new List<CountryListItem>()
    {
        new CountryListItem(){ ID=1, Text="Australia"},
        new CountryListItem(){ ID=2, Text="Canada"},
        new CountryListItem(){ ID=4, Text="United Kingdom"},
        new CountryListItem(){ ID=3, Text="USA"}
    };
    /// <summary>
    /// ID is long so it can serve as the value type of the country picker, SfDropDownList&lt;long,
    /// CountryListItem&gt;.
    /// </summary>
    public class CountryListItem
    {
        public long ID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Starts as an empty instance so the form can bind before setDataSources replaces it with the
    /// server's object.
    /// </summary>
    public Companies_Notifications PageData { get; set; } = new Companies_Notifications();
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    public bool Checked { get; set; } = true;
    private string target { get; set; } = "#containerSpin";
    /// <summary>
    /// Releases only the .NET object reference and leaves the lists alone.
    /// </summary>
    public void DisposeOld()
    {

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Does the same work as Dispose: empties every list held here and releases ObjectReference
    /// when it was created.
    /// </summary>
    public async ValueTask DisposeAsync()
    {

        ActionItems.Clear();
        _actItemTypes.Clear();
        _taxCodes.Clear();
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
    /// Null until the first render. That is why each dispose path checks it before releasing it.
    /// </summary>
    DotNetObjectReference<JobsAlerts> ObjectReference { get; set; } = null!;
    public void Dispose()
    {
        ActionItems.Clear();
        _actItemTypes.Clear();
        _taxCodes.Clear();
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
    /// Replaced as a whole by setActItemTypes and emptied on dispose.
    /// </summary>
    public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();
    public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();
    private SfButton editBut = null!;
    private SfToast ToastObjE = null!;

    private SMSTemplateDialog sMSTemplateDialogJobs = null!;
    private EmailTemplateDialog emailTemplateDialogJobs = null!;
    private AlertDialog AlertDialogs = null!;
    private void TooltipAction()
    {
    }

    /// <summary>
    /// The dialog-closed handlers push reloaded collections into these dropdowns through
    /// triggerBinding2.
    /// </summary>
    private DropDownListField<Job_Titles> jobTitleDD = null!;
    private DropDownListField<Regions> regionDD = null!;
    private DropDownListField<Departments> departmentDD = null!;
    public bool isLookingUp = false;
    /// <summary>
    /// Set true on the first render, before any data is requested.
    /// </summary>
    public bool CanRenderDetails = false;
    private SfDialog DialogObj = null!;
    private EditForm mainForm = null!;
    private SfCheckBox<bool> expanderCheckbox = null!;


    public SfDropDownList<int, ReduceInvMethods> reduceonDD = null!;
    public SfDropDownList<int?, TaxCodes> TaxCodeDD = null!;
    private SfDropDownList<long, CountryListItem> countryPicker { get; set; } = null!;

    public Companies_Notifications pageDataEntity = null!;
    public bool isConfig = false;
    public ValidationMessage<Companies_Notifications> valMessage = null!;
    private SfSpinner SpinnerObj = null!;//Need Spinner object
    /// <summary>
    /// Filled from the company country's CountryID during the first-render load.
    /// </summary>
    public long countryID = 0;
    /// <summary>
    /// The template edit methods set these to true, and nothing here sets them back, so a dialog
    /// stays rendered once it has been opened.
    /// </summary>
    public bool renderSMS = false;
    public bool renderEmail = false;
    private bool selDD { get; set; } = false;
    private int?[] selectVals = null!;

}
