/*
 * Loads a company's notification settings from HTTP endpoints, shows them as an invoice alerts
 * form, and saves changes back with PUT /SaveCompanyNotifications. On the first render,
 * OnAfterRenderAsync fills the action menu and reads the enterprise flag, company country, sales
 * invoice forms and the local-storage config flag. It then calls setDataForPage to load PageData,
 * derives the email and SMS alert flags, and finally clears notloaded so the form replaces the
 * skeleton. BuildRenderTree builds all markup by hand, and the template dialogs are added to the
 * tree only after editEmailTemplateInvoice or editSMSTemplateInvoice raises renderEmail or
 * renderSMS. Dialog close callbacks write the edited text into PageData by property name and save
 * at once, and any failed save shows the error toast. Every method that calls _httpClient first
 * awaits httpService.setToken().
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AlertsPages;

/// <summary>
/// Pages the router can reach at this path, and BuildRenderTree below produces all of its output.
/// </summary>
[Route("/Admin/AlertsPages/InvoiceAlerts")]
public class InvoiceAlerts : ComponentBase, IAsyncDisposable, IDisposable
{
    #region Props

    /// <summary>
    /// Created once in OnAfterRenderAsync on the first render and disposed by Dispose or
    /// DisposeOld.
    /// </summary>
    private DotNetObjectReference<InvoiceAlerts>? ObjectReference = null;

    /// <summary>
    /// Assigned through the reference capture on the SfToast in BuildRenderTree, so it stays null
    /// until the first render has run; the save paths call ShowAsync on it when a save fails.
    /// </summary>
    private SfToast? ToastObjE;

    public List<Activities_Items_Types> _actItemTypes { get; set; } = new();
    public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new();

    private string ToastContent { get; set; } = "Succesfully Saved";
    /// <summary>
    /// Bound to the Content of the rendered SfToast, so this text appears on every save-failure
    /// toast.
    /// </summary>
    private string ToastContentE { get; set; } = "Error Saving";

    private Dictionary<string, object> HtmlAttribute = new()
    {
        { "class", "tooltip_style" },
        { "autocorrect", "off" },
        { "spellcheck", "false" },
        { "autocomplete", "new-password" }
    };

    /// <summary>
    /// The invoice form drop down
    /// </summary>
    public SfDropDownList<Guid?, InvoiceFormMethods> JobsOrderDD;

    /// <summary>
    /// Filled on the first render from GET /GetSalesInvoiceCustomFormsAlerts, one entry per form
    /// with ID from FormID and Text from TitleText, and bound as the DataSource of the invoice PDF
    /// template drop-down.
    /// </summary>
    public ObservableCollection<InvoiceFormMethods> invForms = new();
    /// <summary>
    /// The reduceon drop down
    /// </summary>

    public SfDropDownList<int, ReduceInvMethods>? reduceonDD;

    /// <summary>
    /// The tax code drop down
    /// </summary>
    public SfDropDownList<int?, TaxCodes>? TaxCodeDD;

    private SfButton? editBut;

    /// <summary>
    /// Its setToken is awaited before every request made through _httpClient in this class.
    /// </summary>
    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }


    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }


    [Parameter]
    public bool isVisExp { get; set; } = false;


    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }

    /// <summary>
    /// Cascaded editing flag; OnParametersSetAsync copies it into the private _isEditing, which
    /// BuildRenderTree reads.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    /// <summary>
    /// Supplied by the parent and invoked by exvisCheckChanged; a missing delegate makes that call
    /// throw NullReferenceException.
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    private SMSTemplateDialog? sMSTemplateDialogInvoice;

    private EmailTemplateDialog? emailTemplateDialogInvoice;

    private AlertDialog? AlertDialogs;

    private SfDialog? DialogObj;

    public bool firstNameField { get; set; } = false;

    public ObservableCollection<inheritenceData> inhData { get; set; }

    private bool _isEditing { get; set; } = false;

    private bool _isEnterprise { get; set; } = false;

    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }


    [Inject]
    public IJSRuntime JsRuntime { get; set; }

    public bool isVisEx { get; set; } = false;

    public bool isLookingUp;

    public bool CanRenderDetails;

    private DropDownListField<Job_Titles>? jobTitleDD;
    private DropDownListField<Regions>? regionDD;
    private DropDownListField<Departments>? departmentDD;

    private bool selDD;
    private int?[] selectVals;

    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    private string? textVal { get; set; } = null;

    /// <summary>
    /// Builds a FieldIdentifier for the named PageData property and notifies the EditContext, so
    /// validators attached to it re-check that field and validation messages refresh. A null field
    /// name skips both notifications.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var fIdentifier =
                new FieldIdentifier(PageData, fieldN);
            if (fIdentifier.FieldName != null && fIdentifier.Model != null)
            {
                args.NotifyFieldChanged(fIdentifier);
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
    /// Replaces _actItemTypes with the list returned by GET /GetActItemTypes.
    /// </summary>
    public async Task setActItemTypes()
    {
        await httpService.setToken();
        var cts = new CancellationTokenSource();
        // Preserve makes the deserializer resolve $id/$ref metadata in the response, so shared or
        // cyclic object graphs come back as linked objects. Case sensitivity is kept, so JSON
        // names must match property names exactly. MaxDepth 128 allows twice the default nesting
        // of 64.
        var jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>(
            "/GetActItemTypes", jsonSerializerOptions, cts.Token);
    }

    /// <summary>
    /// Reloads the activity item types each time the matching dialog reports it has closed.
    /// </summary>
    public async void acttypesDialogClosed(bool args)
    {
        await setActItemTypes();
    }

    public async void taxcodesDialogClosed(bool args)
    {
    }

    /// <summary>
    /// Handles the valid submit.
    /// </summary>
    private async void HandleValidSubmit()
    {
        // Sends the whole PageData object, not just changed fields, so the switches and drop-down
        // bound to it are saved together.
        await httpService.setToken();
        var cts = new CancellationTokenSource();
        var jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // Defaults to false through the catch, so network errors, non-success statuses and bodies
        // that are not a JSON boolean all lead to the error toast.
        bool saved;
        try
        {
            var response = await _httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, jsonSerializerOptions,
                    cts.Token);
           

            // The service answers with a JSON boolean; an error status or false shows the error toast,
            // and a true result shows nothing.
            saved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
        }
        catch (Exception)
        {
            saved = false;
        }
        if (!saved)
        {
            await ToastObjE.ShowAsync();
        }

        // Logged on every valid submit, whether or not the save succeeded.
        Console.WriteLine("OnValidSubmit");
    }

    /// <summary>
    /// Handles the invalid submit.
    /// </summary>
    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    /// <summary>
    /// Raised by keypressH when Enter is pressed anywhere inside the form.
    /// </summary>
    bool avoidSaveOnEnter = false;

    /// <summary>
    /// Bound as the onkeypress handler of the EditForm; only a Key value of exactly "Enter" sets
    /// the flag.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    #endregion

    [Parameter]
    public bool ExpanderChangedd { get; set; }

    /// <summary>
    /// Passed to setDataForPage on first render and replaced by clearDataSource.
    /// </summary>
    [Parameter]
    public Companies_Notifications selContact { get; set; }

    public List<DropDownMenuItem> ActionItems = new();

    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Appends two items on every call, so a second call would list each entry twice;
    /// OnAfterRenderAsync calls it once, on the first render.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem() { Text = "Delete All Data" });
        ActionItems.Add(new DropDownMenuItem() { Text = "Change Logo" });
        StateHasChanged();
    }

    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// On Android or iOS, and on other platforms when openInNewTab is true, a new
    /// ScreenSizeJSInterop is created and openLink is called with the target "_self". Otherwise the
    /// URL goes through NavigationManager.NavigateTo.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
    {
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(url, "_self");
        }
        else
        {
            if (openInNewTab)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else
            {
                NavigationManager.NavigateTo(url);
            }
        }
    }

    public async void tabSelected()
    {
    }

    public async void tabSelectedReload()
    {
    }

    /// <summary>
    /// The argument is not read; PageData always comes from the server. Dropdown sources load
    /// before PageData, and the method returns true once both calls have finished.
    /// </summary>
    public async Task<bool> setDataForPage(Companies_Notifications selectedContacts)
    {
        CustomersSuppliers.Clear();
        await setDropdownSources();
        await setDataSources();

        return true;
    }

    /// <summary>
    /// Runs each time parameters or cascading values are set, so the Save button follows the
    /// cascaded editing flag.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    /// <summary>
    /// Replaces PageData with the object from GET /GetAllCompanyNotifications. The EditForm gets a
    /// new Model on the next render, and later code reads PageData members directly, so the
    /// endpoint is expected to return an object rather than null.
    /// </summary>
    public async Task<bool> setDataSources()
    {
        await httpService.setToken();
        var cts = new CancellationTokenSource();
        var jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        PageData = await _httpClient.GetFromJsonAsync<Companies_Notifications>(
            "/GetAllCompanyNotifications", jsonSerializerOptions, cts.Token);
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Only the activity item types are loaded here.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {
        await setActItemTypes();
        return true;
    }

    /// <summary>
    /// Leaves selContact and PageData pointing at the same new, empty instance, so a change through
    /// either one shows in the other.
    /// </summary>
    public void clearDataSource()
    {
        selContact = new Companies_Notifications();
        PageData = selContact;
    }

    /// <summary>
    /// Flips isVisEx rather than copying args.Checked. It then passes the new checked state and a
    /// fixed identifier string to the parent's expanderChanged.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
    {
        isVisEx = !isVisEx;
        expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
        StateHasChanged();
    }

    [Inject]
    public ILocalStorageService localStorage { get; set; }

    /// <summary>
    /// Email alert flag: true when InformCustomer or InformSite holds true; null counts as false.
    /// For example, InformCustomer null and InformSite true gives true.
    /// </summary>
    bool customerEmailAl=false;
    /// <summary>
    /// SMS alert flag, derived the same way from InformCustomerSMS and InformSiteSMS.
    /// </summary>
    bool customerSMSAl = false;

    [Parameter]
    public Action<bool> contactCreated { get; set; }

    /// <summary>
    ///     Called when [after render asynchronous].
    /// </summary>
    /// <param name="firstRender">if set to <c>true</c> [first render].</param>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // All loading happens once, after the first render; later renders skip this block.
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            // Copies the parent's initial expander state into the local toggle that
            // exvisCheckChanged flips.
            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");

            await loadActionList();

            await httpService.setToken();
            var cts = new CancellationTokenSource();
            var jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Reads the enterprise flag as a bare JSON boolean.
            bool _isEnterpriseg = await _httpClient.GetFromJsonAsync<bool>(
                "/GetIsEnterprise", jsonSerializerOptions, cts.Token);
            _isEnterprise = _isEnterpriseg;

            await httpService.setToken();
            var ctsc = new CancellationTokenSource();
            var jsonc = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Only the CountryID of the returned country is kept.
            var uco = await _httpClient.GetFromJsonAsync<Countries>(
                "/GetCompanyCountry", jsonc, ctsc.Token);
            countryID = uco.CountryID;


            await httpService.setToken();
            var getusssccCanc = new CancellationTokenSource();
            var getuseropt6 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
           
            // Awaits the whole form list and then appends each entry to invForms, which starts
            // empty, so the drop-down sees entries only once this loop has run.
            foreach(var x in await _httpClient.GetFromJsonAsync<List<CustomFormDetails>>(
                 "/GetSalesInvoiceCustomFormsAlerts", getuseropt6, getusssccCanc.Token)){
                invForms.Add(new()
                {
                    ID = x.FormID,
                    Text = x.TitleText
                });
            }

            // isConfig is overwritten only when the key exists in local storage; otherwise it
            // keeps its default of false.
            if (await localStorage.ContainKeyAsync("isConfig"))
            {
                bool _isConfigg = await localStorage.GetItemAsync<bool>("isConfig");
                isConfig = _isConfigg;
            }

            // PageData must be loaded here before the flag checks below read its properties.
            await setDataForPage(selContact);

            // Same rule as checkRefEmail: either customer or site email set to true turns on the
            // email flag.
            if ((PageData.InformCustomer.HasValue && PageData.InformCustomer.Value)|| (PageData.InformSite.HasValue && PageData.InformSite.Value))
            {

                customerEmailAl = true;
            }
            else
            {
                customerEmailAl = false;
            }

            // Same rule as checkRefSMS: either customer or site SMS set to true turns on the SMS
            // flag.
            if ((PageData.InformCustomerSMS.HasValue && PageData.InformCustomerSMS.Value) || (PageData.InformSiteSMS.HasValue && PageData.InformSiteSMS.Value))
            {

                customerSMSAl = true;
            }
            else
            {
                customerSMSAl = false;
            }





            // Keeps the skeleton on screen for a further 1.5 seconds after all data has arrived.
            await Task.Delay(1500);
            notloaded = false;
            // A re-render is requested explicitly because Blazor does not re-render on its own
            // after OnAfterRenderAsync completes.
            StateHasChanged();
        }
    }


    /// <summary>
    /// Read from the local storage key "isConfig" on the first render.
    /// </summary>
    public bool isConfig = false;

    public long countryID;

    /// <summary>
    /// Ignores the event argument and recomputes the SMS flag from PageData. It therefore relies on
    /// the bound value having reached PageData before this handler runs.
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
    /// Email counterpart of checkRefSMS, recomputing the flag from InformCustomer and InformSite.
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

    public async void setFocused(bool args)
    {
    }

    /// <summary>
    /// Sets renderEmail and re-renders so the EmailTemplateDialog joins the tree and its reference
    /// capture fills emailTemplateDialogInvoice. Outside Android and iOS it waits one second before
    /// calling openDialog on that reference. The property and subject names travel with the call so
    /// that emailTemplateDialogClosed knows which PageData properties to write.
    /// </summary>
    public async void editEmailTemplateInvoice(string editEmailTemplate, string propName, string subName, string subject)
    {
        renderEmail = true;
        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        await emailTemplateDialogInvoice.openDialog(
          editEmailTemplate, 2, propName, subName, subject);
        StateHasChanged();
    }

    /// <summary>
    /// Same sequence as the email version, using renderSMS and sMSTemplateDialogInvoice; only one
    /// property name is passed because SMS templates have no subject.
    /// </summary>
    public async void editSMSTemplateInvoice(string editSMSTemplate, string propName)
    {
        renderSMS = true;
        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        await sMSTemplateDialogInvoice.openDialog(
          editSMSTemplate, 2, propName);
        StateHasChanged();
    }

    /// <summary>
    /// Wraps the fetched list in a new ObservableCollection, so _jobTitles points at a new instance
    /// after each call rather than being updated in place.
    /// </summary>
    public async Task setJobTitles()
    {
        await httpService.setToken();
        var cts = new CancellationTokenSource();
        var jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        List<Job_Titles> jT = await _httpClient.GetFromJsonAsync<List<Job_Titles>>(
            "/GetJobTitles", jsonSerializerOptions, cts.Token);
        _jobTitles = new ObservableCollection<Job_Titles>(jT);
    }

    /// <summary>
    /// The new collection instance is pushed to the drop-down through triggerBinding2, because
    /// replacing _jobTitles does not reach a component that holds the old instance.
    /// </summary>
    public async void jobtitlesDialogClosed(bool args)
    {
        await setJobTitles();
        jobTitleDD.triggerBinding2(_jobTitles);
    }



    /// <summary>
    /// Region equivalent of setJobTitles, loading GET /GetRegions into a new collection.
    /// </summary>
    public async Task setRegions()
    {
        await httpService.setToken();
        var cts = new CancellationTokenSource();
        var jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        List<Regions> regions = await _httpClient.GetFromJsonAsync<List<Regions>>(
            "/GetRegions", jsonSerializerOptions, cts.Token);
        _regions = new ObservableCollection<Regions>(regions);
    }

    /// <summary>
    /// Reloads regions and hands the new collection to regionDD.
    /// </summary>
    public async void regionsDialogClosed(bool args)
    {
        await setRegions();
        regionDD.triggerBinding2(_regions);
    }

    /// <summary>
    /// Department equivalent of setJobTitles, loading GET /GetDepartments into a new collection.
    /// </summary>
    public async Task setDepartments()
    {
        await httpService.setToken();
        var cts = new CancellationTokenSource();
        var jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        List<Departments> departments = await _httpClient.GetFromJsonAsync<List<Departments>>(
            "/GetDepartments", jsonSerializerOptions, cts.Token);
        _departments = new ObservableCollection<Departments>(departments);
    }

    public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new();
    public ObservableCollection<Regions> _regions { get; set; } = new();
    public ObservableCollection<Departments> _departments { get; set; } = new();
    public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new();
    public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new();
    public string defVal = "";
    public string nameOfString = "";

    /// <summary>
    /// Writes the template text and subject into PageData by reflection on the passed property
    /// names, then saves PageData at once. Each name must match a writable string property of
    /// Companies_Notifications; an unknown name makes GetProperty return null and the SetValue call
    /// throw. For example, the customer row's button leads here with
    /// InformCustomerAutoInvoiceGeneratedTemplate and InformCustomerAutoInvoiceGeneratedSubject.
    /// The bool argument is not read.
    /// </summary>
    public async void emailTemplateDialogClosed(bool args, string text, string propName, string subName, string subject)
    {
        PageData.GetType().GetProperty(propName).SetValue(PageData, text, null);
        PageData.GetType().GetProperty(subName).SetValue(PageData, subject, null);

        await httpService.setToken();
        var cts = new CancellationTokenSource();
        var jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // Same success rule as HandleValidSubmit: a success status and a JSON true body; anything
        // else, including exceptions, shows the error toast.
        bool jsResult;
        try
        {
            var response = await _httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, jsonSerializerOptions,
                    cts.Token);

            jsResult = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
        }
        catch (Exception)
        {
            jsResult = false;
        }
        if (!jsResult)
        {
            await ToastObjE.ShowAsync();
        }
    }

    /// <summary>
    /// SMS variant of emailTemplateDialogClosed: it writes only the template text property by
    /// reflection, then saves the whole PageData.
    /// </summary>
    public async void sMSTemplateDialogClosed(bool args, string text, string propName)
    {
        PageData.GetType().GetProperty(propName).SetValue(PageData, text, null);

        await httpService.setToken();
        var cts = new CancellationTokenSource();
        var jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        bool jsResult;
        try
        {
            var response = await _httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, jsonSerializerOptions,
                    cts.Token);

            jsResult = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
        }
        catch (Exception)
        {
            jsResult = false;
        }
        if (!jsResult)
        {
            await ToastObjE.ShowAsync();
        }
    }

    /// <summary>
    /// Reloads departments and hands the new collection to departmentDD.
    /// </summary>
    public async void departmentsDialogClosed(bool args)
    {
        await setDepartments();
        departmentDD.triggerBinding2(_departments);
    }

    /// <summary>
    /// Cleared at the start of setDataForPage and again in Dispose.
    /// </summary>
    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    /// <summary>
    /// Matches the id of the containerSpin div emitted in BuildRenderTree.
    /// </summary>
    private string target { get; set; } = "#containerSpin";
    private List<CountryListItem> rowCountryData = new List<CountryListItem>()
    {
        new CountryListItem { ID = 1, Text = "Australia" },
        new CountryListItem { ID = 2, Text = "Canada" },
        new CountryListItem { ID = 4, Text = "United Kingdom" },
        new CountryListItem { ID = 3, Text = "USA" }
    };

    public bool Checked { get; set; } = true;
    /// <summary>
    /// While true, BuildRenderTree shows a Skeleton instead of the form; only the end of the
    /// first-render load sets it to false.
    /// </summary>
    public bool notloaded { get; set; } = true;
    private SfSpinner? SpinnerObj;
    private EditForm? mainForm;
    private SfCheckBox<bool>? expanderCheckbox;
    private SfDropDownList<long, CountryListItem>? countryPicker;

    public class CountryListItem
    {
        public long ID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Item shape for the invoice PDF template drop-down; its nullable Guid ID matches the
    /// drop-down's value type and PageData.AutoInvoiceCustFormId.
    /// </summary>
    public class InvoiceFormMethods
    {
        public Guid? ID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Starts as an empty instance and is replaced by setDataSources. The EditForm Model, every
    /// switch and drop-down binding, and the reflection writes in the dialog callbacks all go
    /// through this property.
    /// </summary>
    public Companies_Notifications PageData { get; set; } = new Companies_Notifications();

    public Companies_Notifications pageDataEntity;

    /// <summary>
    ///     The message format validation message
    /// </summary>
    public ValidationMessage<Companies_Notifications> valMessage;

    /// <summary>
    /// Once set, these flags stay true, so each template dialog stays in the render tree for the
    /// rest of the component's life.
    /// </summary>
    public bool renderEmail = false;
    public bool renderSMS = false;

    /// <summary>
    /// Releases the .NET object reference created on the first render, when there is one.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Sequence numbers are literal constants so Blazor's diff can match frames across renders. A
    /// block that is skipped leaves its numbers unused rather than shifting later ones. Each nested
    /// RenderFragment has its own builder, whose numbers only need to be ordered within that
    /// fragment.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (renderSMS)
        {
            // Added only after editSMSTemplateInvoice has set renderSMS; the capture on the next
            // line fills sMSTemplateDialogInvoice once this frame renders.
            builder.OpenComponent<SMSTemplateDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool, string, string>(sMSTemplateDialogClosed));
            builder.AddComponentReferenceCapture(2, value => sMSTemplateDialogInvoice = (SMSTemplateDialog)value);
            builder.CloseComponent();
        }

        if (renderEmail)
        {
            // Same pattern for the email dialog; its callback takes text, property name, subject
            // property name and subject.
            builder.OpenComponent<EmailTemplateDialog>(3);
            builder.AddAttribute(4, "dialogClosed", new Action<bool, string, string, string, string>(emailTemplateDialogClosed));
            builder.AddComponentReferenceCapture(5, value => emailTemplateDialogInvoice = (EmailTemplateDialog)value);
            builder.CloseComponent();
        }

        // The alert dialog is always rendered; its close callback only triggers a re-render.
        builder.OpenComponent<AlertDialog>(6);
        builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(8, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        // Child content for the toast: fade-in and fade-out animation settings plus a
        // right-aligned X position.
        RenderFragment toastContent = toastBuilder =>
        {
            RenderFragment animationContent = animationBuilder =>
            {
                animationBuilder.OpenComponent<ToastShowAnimationSettings>(20);
                animationBuilder.AddAttribute(21, "Effect", ToastEffect.FadeIn);
                animationBuilder.CloseComponent();
                animationBuilder.OpenComponent<ToastHideAnimationSettings>(22);
                animationBuilder.AddAttribute(23, "Effect", ToastEffect.FadeOut);
                animationBuilder.CloseComponent();
            };

            toastBuilder.OpenComponent<ToastAnimationSettings>(24);
            toastBuilder.AddAttribute(25, "ChildContent", animationContent);
            toastBuilder.CloseComponent();
            toastBuilder.OpenComponent<ToastPosition>(26);
            toastBuilder.AddAttribute(27, "X", "Right");
            toastBuilder.CloseComponent();
        };

        // The single toast on the page; ToastObjE points to it, and it closes itself after 1500
        // ms.
        builder.OpenComponent<SfToast>(9);
        builder.AddAttribute(10, "Title", "Info");
        builder.AddAttribute(11, "CssClass", "ToastTopE");
        builder.AddAttribute(12, "Timeout", 1500);
        builder.AddAttribute(13, "ShowCloseButton", true);
        builder.AddAttribute(14, "ShowProgressBar", true);
        builder.AddAttribute(15, "Icon", "e-meeting");
        builder.AddAttribute(16, "Content", ToastContentE);
        builder.AddAttribute(17, "ChildContent", toastContent);
        builder.AddComponentReferenceCapture(18, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        // Element that the target field names for the spinner.
        builder.AddMarkupContent(30, "<div id=\"containerSpin\"></div>");

        RenderFragment spinnerContent = spinnerBuilder =>
        {
            RenderFragment loaderTemplate = templateBuilder =>
            {
                templateBuilder.OpenComponent<CubeLoader>(31);
                templateBuilder.CloseComponent();
            };

            spinnerBuilder.OpenComponent<SpinnerTemplates>(32);
            spinnerBuilder.AddAttribute(33, "Template", loaderTemplate);
            spinnerBuilder.CloseComponent();
        };

        builder.OpenComponent<SfSpinner>(34);
        builder.AddAttribute(35, "Size", "80");
        builder.AddAttribute(36, "ChildContent", spinnerContent);
        builder.AddComponentReferenceCapture(37, value => SpinnerObj = (SfSpinner)value);
        builder.CloseComponent();

        if (notloaded)
        {
            builder.OpenComponent<Skeleton>(40);
            builder.CloseComponent();
        }
        else
        {
            // The form body is built only after loading finishes, so every binding below reads a
            // PageData that has already been loaded.
            RenderFragment<EditContext> formContent = context => formBuilder =>
            {
                // Placed inside the EditForm so it can attach to the form's EditContext and supply
                // the validation that decides between valid and invalid submit.
                formBuilder.OpenComponent<FluentValidator>(50);
                formBuilder.CloseComponent();

                formBuilder.OpenElement(51, "div");
                formBuilder.AddAttribute(52, "class", "ml-1");
                formBuilder.AddMarkupContent(53,
                    "<div class=\"row mt-3 ml-1\"><div><h5>Invoice Alerts</h5></div></div>");

                // Scrolls horizontally inside 90vw around a fixed 940px inner block, so the
                // fixed-width columns below keep their alignment on narrow screens.
                formBuilder.OpenElement(54, "div");
                formBuilder.AddAttribute(55, "style", "overflow-x:auto; width:90vw");
                formBuilder.OpenElement(56, "div");
                formBuilder.AddAttribute(57, "style", "width:940px");

                // Header row with column widths of 250, 60, 25 and 60 px; every settings row below
                // reuses these widths so the Email and SMS columns line up.
                formBuilder.AddMarkupContent(58,
                    "<div class=\"row mt-3 ml-1\">" +
                    "<div style=\"width:250px\"></div>" +
                    "<div style=\"width:60px\"><div class=\"wizard-title \">Email</div></div>" +
                    "<div style=\"width:25px\"></div>" +
                    "<div style=\"width:60px\"><div class=\"wizard-title \">SMS</div></div>" +
                    "</div>");
                formBuilder.AddMarkupContent(59,
                    "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert internal contacts on project completion:</h6></div></div>");
                formBuilder.AddMarkupContent(60,
                    "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert assigned user on auto invoice completion:</h6></div></div>");

                // Main user row
                formBuilder.OpenElement(61, "div");
                formBuilder.AddAttribute(62, "class", "row mt-3 ml-1");
                formBuilder.AddMarkupContent(63,
                    "<div style=\"width:250px\"><div class=\"wizard-title \">Send to Main User:</div></div>");
                formBuilder.OpenElement(64, "div");
                formBuilder.AddAttribute(65, "style", "width:60px");
                // Checked, CheckedChanged and CheckedExpression together are what @bind-Checked
                // expands to; the expression gives validation a FieldIdentifier for the property.
                formBuilder.OpenComponent<SfSwitch<bool?>>(66);
                formBuilder.AddAttribute(67, "Checked", PageData.InformUserAutoInvoiceGenerated);
                formBuilder.AddAttribute(68, "CheckedChanged",
                    EventCallback.Factory.Create<bool?>(this, value => PageData.InformUserAutoInvoiceGenerated = value));
                formBuilder.AddAttribute(69, "CheckedExpression",
                    (Expression<Func<bool?>>)(() => PageData.InformUserAutoInvoiceGenerated));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(70, "<div style=\"width:25px\"></div><div style=\"width:60px\"></div>");
                formBuilder.OpenElement(71, "div");
                formBuilder.AddAttribute(72, "style", "width:250px");
                formBuilder.OpenComponent<SfButton>(73);
                formBuilder.AddAttribute(74, "Content", "Email Template");
                // The lambda reads PageData at click time, so the dialog opens with the current
                // template and subject rather than the values seen at render time.
                formBuilder.AddAttribute(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    editEmailTemplateInvoice(PageData.InvoiceEmailTemplate,
                        "InvoiceEmailTemplate", "InvoiceEmailTemplateSubject",
                        PageData.InvoiceEmailTemplateSubject)));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(76, "<div style=\"width:250px\"></div>");
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(77,
                    "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert customer/ site on auto invoice completion:</h6></div></div>");

                // Customer / site row
                formBuilder.OpenElement(78, "div");
                formBuilder.AddAttribute(79, "class", "row mt-3 ml-1");
                formBuilder.AddMarkupContent(80,
                    "<div style=\"width:250px\"><div class=\"wizard-title \">Send to Customer / Site:</div></div>");
                formBuilder.OpenElement(81, "div");
                formBuilder.AddAttribute(82, "style", "width:60px");
                formBuilder.OpenComponent<SfSwitch<bool?>>(83);
                formBuilder.AddAttribute(84, "Checked", PageData.InformCustomerAutoInvoiceGenerated);
                formBuilder.AddAttribute(85, "CheckedChanged",
                    EventCallback.Factory.Create<bool?>(this, value => PageData.InformCustomerAutoInvoiceGenerated = value));
                formBuilder.AddAttribute(86, "CheckedExpression",
                    (Expression<Func<bool?>>)(() => PageData.InformCustomerAutoInvoiceGenerated));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(87, "<div style=\"width:25px\"></div><div style=\"width:60px\"></div>");
                formBuilder.OpenElement(88, "div");
                formBuilder.AddAttribute(89, "style", "width:250px");
                formBuilder.OpenComponent<SfButton>(90);
                // A button type of "button" keeps this button from submitting the enclosing
                // EditForm, and the default keypress action on it is suppressed.
                formBuilder.AddAttribute(91, "type", "button");
                formBuilder.AddEventPreventDefaultAttribute(92, "onkeypress", true);
                formBuilder.AddAttribute(93, "Content", "Email Template");
                formBuilder.AddAttribute(94, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    editEmailTemplateInvoice(PageData.InformCustomerAutoInvoiceGeneratedTemplate,
                        "InformCustomerAutoInvoiceGeneratedTemplate", "InformCustomerAutoInvoiceGeneratedSubject",
                        PageData.InformCustomerAutoInvoiceGeneratedSubject)));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(95, "<div style=\"width:250px\"></div>");
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(96,
                    "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Invoice PDF Settings:</h6></div></div>");

                // Invoice PDF row
                formBuilder.OpenElement(97, "div");
                formBuilder.AddAttribute(98, "class", "row mt-3 ml-1");
                formBuilder.AddMarkupContent(99,
                    "<div style=\"width:250px\"><div class=\"wizard-title \">Generate invoice PDF on send:</div></div>");
                formBuilder.OpenElement(100, "div");
                formBuilder.AddAttribute(101, "style", "width:60px");
                formBuilder.OpenComponent<SfSwitch<bool?>>(102);
                formBuilder.AddAttribute(103, "Checked", PageData.AttachInvoicePDF);
                formBuilder.AddAttribute(104, "CheckedChanged",
                    EventCallback.Factory.Create<bool?>(this, value => PageData.AttachInvoicePDF = value));
                formBuilder.AddAttribute(105, "CheckedExpression",
                    (Expression<Func<bool?>>)(() => PageData.AttachInvoicePDF));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                // Maps the drop-down's Value to InvoiceFormMethods.ID and its Text to
                // InvoiceFormMethods.Text.
                RenderFragment formsDropDownContent = dropDownBuilder =>
                {
                    dropDownBuilder.OpenComponent<DropDownListEvents<Guid?, InvoiceFormMethods>>(106);
                    dropDownBuilder.CloseComponent();
                    dropDownBuilder.OpenComponent<DropDownListFieldSettings>(107);
                    dropDownBuilder.AddAttribute(108, "Value", "ID");
                    dropDownBuilder.AddAttribute(109, "Text", "Text");
                    dropDownBuilder.CloseComponent();
                };

                formBuilder.OpenElement(110, "div");
                formBuilder.AddAttribute(111, "style", "width:250px");
                formBuilder.OpenComponent<SfDropDownList<Guid?, InvoiceFormMethods>>(112);
                formBuilder.AddAttribute(113, "EnableVirtualization", false);
                formBuilder.AddAttribute(114, "Width", "calc(100% - 50px)");
                formBuilder.AddAttribute(115, "FloatLabelType", FloatLabelType.Auto);
                formBuilder.AddAttribute(116, "Placeholder", "Invoice PDF Template Form");
                formBuilder.AddAttribute(117, "DataSource", invForms);
                // Two-way binds the chosen form's Guid to AutoInvoiceCustFormId; no selection
                // leaves it null.
                formBuilder.AddAttribute(118, "Value", PageData.AutoInvoiceCustFormId);
                formBuilder.AddAttribute(119, "ValueChanged",
                    EventCallback.Factory.Create<Guid?>(this, value => PageData.AutoInvoiceCustFormId = value));
                formBuilder.AddAttribute(120, "ValueExpression",
                    (Expression<Func<Guid?>>)(() => PageData.AutoInvoiceCustFormId));
                formBuilder.AddAttribute(121, "ChildContent", formsDropDownContent);
                formBuilder.AddComponentReferenceCapture(122,
                    value => JobsOrderDD = (SfDropDownList<Guid?, InvoiceFormMethods>)value);
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(123, "<div style=\"width:25px\"></div><div style=\"width:60px\"></div>");
                formBuilder.CloseElement();

                // These three closes end the 940px block, the scroll wrapper and the outer ml-1
                // div, in that order.
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                // The validation summary and Save button appear only when not in editing mode; the
                // plain submit button goes through EditForm validation before HandleValidSubmit
                // runs.
                if (!_isEditing)
                {
                    formBuilder.OpenComponent<ValidationSummary>(124);
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(125,
                        "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                }
            };

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "id", "targetInvoiceAlertsPage");
            builder.OpenComponent<EditForm>(43);
            builder.AddAttribute(44, "Model", PageData);
            // Both submit callbacks take no arguments, so the factory's parameterless overload
            // wraps them and the EditContext passed in is dropped.
            builder.AddAttribute(45, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddAttribute(46, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            // EditForm passes unmatched attributes through to its form element, so this handler
            // sees key presses from every field inside the form.
            builder.AddAttribute(47, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            builder.AddAttribute(48, "ChildContent", formContent);
            builder.AddComponentReferenceCapture(49, value => mainForm = (EditForm)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        // Emitted on every render alongside the component; .ToastTopE gives the error toast its
        // orange-red background.
        builder.AddMarkupContent(130, @"<style>
        html,
        body,
        #container {
            height: 100%;
            overflow: hidden;
            width: 100%;
        }

        tempInvis {
            visibility: hidden;
        }

        .DialogClass {
            max-width: 450px;
        }

        #defaultDialog table,
        #defaultDialog th,
        #defaultDialog td {
            border: 1px solid #D8D8D8;
            border-collapse: collapse;
        }

        #container {
            height: 365px;
        }

        #defaultDialog .e-dialog .e-footer-content {
            padding: 0px 10px 10px;
        }

        #target {
            min-height: 450px;
            height: 100%;
        }

        .e-dialog .e-dlgcontent {
            padding: 10px 16px 10px;
        }

        .e-radio + label .e-label {
            line-height: 18px;
        }

        td {
            padding: 4px;
        }

        .wizard-title {
            color: white;
        }

        .e-edit-06::before {
            content: '\e7a3';
        }

        .ToastTop {
            background-color: forestgreen !important;
        }

        .ToastTopE {
            background-color: orangered !important;
        }

        .e-plus::before {
            content: '\e7f9';
        }
    </style>");
    }

    public async ValueTask DisposeAsync()
    {
    }

    /// <summary>
    /// Empties every list and collection the component holds, then disposes the object reference
    /// when one was created.
    /// </summary>
    public async void Dispose()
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
}
