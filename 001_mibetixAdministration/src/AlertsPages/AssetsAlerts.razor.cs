/*
 * Blazor admin page, routed at /Admin/AlertsPages/AssetsAlerts, that loads the company's
 * notification settings from the server, shows email and SMS switches for asset warranty alerts,
 * and saves the whole settings object back with a PUT. Markup is built by hand in BuildRenderTree:
 * a Skeleton shows until the first-render load in OnAfterRenderAsync finishes, and then an
 * EditForm bound to PageData takes its place. Switch cells write straight into PageData. Template
 * buttons render an email or SMS template dialog on demand and open it; when it closes, the edited
 * text is written into PageData by property name and saved at once. Failed saves show the error
 * toast captured as ToastObjE, and every request first awaits httpService.setToken.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Text.Json;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using System.Linq.Expressions;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using System.Threading.Tasks;
using Syncfusion.Blazor.Spinner;
using FieldIdentifier = Microsoft.AspNetCore.Components.Forms.FieldIdentifier;

using System.Net.Http;
using Blazored.LocalStorage;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AlertsPages
{
    /// <summary>
    /// Implements both IDisposable and IAsyncDisposable, and both paths run the same steps: they
    /// clear the component's lists and release ObjectReference.
    /// </summary>
    [Route("/Admin/AlertsPages/AssetsAlerts")]
    public class AssetsAlerts : ComponentBase, IDisposable, IAsyncDisposable
    {


        /// <summary>
        /// Created only in the first-render branch of OnAfterRenderAsync and released by Dispose,
        /// DisposeAsync and DisposeOld. It stays null until that first render completes, which is
        /// why each release checks it first.
        /// </summary>
        private DotNetObjectReference<AssetsAlerts> ObjectReference;
        /// <summary>
        /// Error toast, assigned by the reference capture in BuildRenderTree, so it exists only
        /// after the first render has run. The save paths call ShowAsync on it when a save fails.
        /// </summary>
        private SfToast ToastObjE;
        public SfDropDownList<int, ReduceInvMethods> reduceonDD;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();
        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();
        string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Passed as the toast's Content attribute each time BuildRenderTree runs, so changing it
        /// changes the message on the next render.
        /// </summary>
        string ToastContentE { get; set; } = "Error Saving";
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
    {
                { "class", "tooltip_style" },
                { "autocorrect", "off" },
                { "spellcheck", "false" },
                { "autocomplete", "new-password" },
        };
        SfButton editBut;
        SMSTemplateDialog sMSTemplateDialogProjects;
        EmailTemplateDialog emailTemplateDialogProjects;
        AlertDialog AlertDialogs;

        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;

        private SfDialog DialogObj;

        List<CountryListItem> rowCountryData = new List<CountryListItem>()
    {
        new CountryListItem() { ID = 1, Text = "Australia" },
        new CountryListItem() { ID = 2, Text = "Canada" },
        new CountryListItem() { ID = 4, Text = "United Kingdom" },
        new CountryListItem() { ID = 3, Text = "USA" }

    };

        /// <summary>
        /// Tells the given EditContext that a field of PageData changed, then asks it to refresh
        /// its validation state, so validators attached to that context re-check the field and
        /// message displays update. The identifier is always built on PageData rather than on
        /// args.Model, so the two must be the same object for the message to reach the form's
        /// field. A null fieldN does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                // Use FieldIdentifier to explicitly specify a submodel and property
                var onFieldChangedArgs = new FieldIdentifier(PageData, fieldN);
                if (onFieldChangedArgs.FieldName != null && onFieldChangedArgs.Model != null)
                {
                    args.NotifyFieldChanged(onFieldChangedArgs);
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

        /// <summary>
        /// Each _httpClient request in this class is preceded by an awaited setToken call on this
        /// service. New requests should keep that order.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Initial expander state. It is read once, in the first-render branch, and copied into
        /// isVisEx, so later changes from the parent do not reach isVisEx.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; } = false;


        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Cascading edit flag. OnParametersSetAsync copies it into _isEditing every time
        /// parameters are set, and while it is true the form leaves out ValidationSummary and the
        /// Save button.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        /// <summary>
        /// Invoked directly by exvisCheckChanged, so a parent must supply it before the expander
        /// checkbox can fire.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }

        [Parameter] public Action<bool> tabRefresh { get; set; }

        public ObservableCollection<inheritenceData> inhData { get; set; }
        private bool _isEditing { get; set; } = false;

        private bool _isEnterprise { get; set; } = false;

        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        /// <summary>
        /// Wired as the AlertDialog's dialogClosed callback in BuildRenderTree. It only re-renders,
        /// and the bool argument is not read.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        public async void diagChangeClosedAlert(bool args)
        {
            StateHasChanged();
        }

        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Parameter] public Action<bool> contactCreated { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; } = false;

        /// <summary>
        /// Fetches activity item types from /GetActItemTypes and replaces _actItemTypes with the
        /// result. The options are case-sensitive and use ReferenceHandler.Preserve, which reads
        /// $id/$ref metadata, so the payload must use that format. The same options appear on every
        /// request in this class, and a network or JSON error propagates to the caller.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });;
            _actItemTypes = response;
        }

        /// <summary>
        /// Reloads the activity item types once a dialog reports that it closed, so the list
        /// reflects anything added there.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();
        }

        public async void taxcodesDialogClosed(bool args)
        {
        }


        /// <summary>
        /// Runs only when the form passes validation. It saves the whole PageData. The error toast
        /// appears when the request fails or the server answers false; nothing is shown when it answers true.
        /// </summary>
        private async void HandleValidSubmit()
        {
            // Token first, so the PUT below goes out after setToken has finished.
            await httpService.setToken();
            bool outPut;
            try
            {
                // Sends the entire PageData object, not just the changed fields, so every switch
                // and template value is written in one request.
                var response = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", PageData, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                // The && short-circuits, so the body is read as a bool only on a success status.
                // For example, 500 gives false and the toast; 200 with body false also gives the
                // toast; 200 with body true shows nothing.
                outPut = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });
            }
            catch (Exception)
            {
                // Any exception, such as a network failure or a body that is not a JSON bool,
                // becomes false. The user then sees the error toast instead of the exception
                // leaving this async void handler.
                outPut = false;
            }

            if (outPut == false)
            {
                await ToastObjE.ShowAsync();
            }

            // Logged after either outcome, once the toast decision is made.
            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// EditForm calls this when validation fails. It only logs and sends nothing; the messages
        /// appear through ValidationSummary when not editing.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");


            return;
        }

        private bool avoidSaveOnEnter = false;

        /// <summary>
        /// Attached to the EditForm's onkeypress attribute. It only records that an Enter key press
        /// happened inside the form; the key itself is not blocked here.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;

        /// <summary>
        /// clearDataSource replaces this with a new empty Companies_Notifications and points
        /// PageData at the same instance. The first-render load passes it to setDataForPage.
        /// </summary>
        [Parameter]
        public Companies_Notifications selContact { get; set; }
        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Appends two fixed menu items and re-renders. Each call appends again, so a second call
        /// would duplicate them; it is only called from the first-render branch.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });

            StateHasChanged();
            return;
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Android or iOS, and when openInNewTab is true, the link goes through
        /// ScreenSizeJSInterop.openLink with the "_self" target, using a new interop object each
        /// time. Otherwise NavigationManager navigates client-side without a forced reload and adds
        /// a history entry.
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
        /// Clears CustomersSuppliers, reloads the dropdown sources (currently the activity item
        /// types), then replaces PageData from the server. It always returns true: failures surface
        /// as exceptions from the awaited calls, not as false. The argument is not read.
        /// </summary>
        public async Task<bool> setDataForPage(Companies_Notifications selectedContacts)
        {
            CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();
            return true;
        }

/// <summary>
/// Runs each time parameters are set, so _isEditing follows the cascading value on every parent
/// update.
/// </summary>
protected override async Task OnParametersSetAsync()
{
    _isEditing = isEditing;
}

/// <summary>
/// Replaces PageData with a new instance from /GetAllCompanyNotifications. Because the EditForm's
/// Model is PageData, the form receives a different model object on the next render and builds a
/// new EditContext for it.
/// </summary>
public async Task<bool> setDataSources()
{

    await httpService.setToken();
    PageData = await _httpClient.GetFromJsonAsync<Companies_Notifications>("/GetAllCompanyNotifications", new JsonSerializerOptions
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128,
    });




    StateHasChanged();
    return true;

}

public async Task<bool> setDropdownSources()
{
    await setActItemTypes();

    return true;
}

/// <summary>
/// Leaves selContact and PageData pointing at one new empty object, so edits through either name
/// affect the same instance.
/// </summary>
public void clearDataSource()
{
    selContact = new Companies_Notifications();

    PageData = selContact;
}

/// <summary>
/// Flips isVisEx whatever args.Checked holds, then reports args.Checked to the parent together with
/// a fixed identifier string, and re-renders.
/// </summary>
public async void exvisCheckChanged(ChangeEventArgs<bool> args)
{
    isVisEx = !isVisEx;
    expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
    StateHasChanged();
}

/// <summary>
/// All loading happens only on the first render, and later renders pass through without work. The
/// first render therefore shows the Skeleton, because notloaded starts true.
/// </summary>
protected override async Task OnAfterRenderAsync(bool firstRender)
{
    if (firstRender == true)
    {
        ObjectReference = DotNetObjectReference.Create(this);
        isVisEx = isVisExp;
        CanRenderDetails = true;
        Console.WriteLine("initcontdetails");


        // Action items first. This call does not depend on the requests below.
        await loadActionList();

        await httpService.setToken();
        // Enterprise flag from the server, kept in _isEnterprise.
        var response = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        });

        _isEnterprise = response;

        await httpService.setToken();
        // Company country; only its CountryID is kept, in countryID.
        var response2 = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        });

        countryID = response2.CountryID;
        
        // isConfig is read from browser local storage only when the key exists; otherwise it stays
        // false.
        if (await localStorage.ContainKeyAsync("isConfig"))

                        {
            bool config = await localStorage.GetItemAsync<bool>("isConfig");
            isConfig = config;
        }

        // Loads the lists and PageData first, because the two flags below are derived from the
        // freshly loaded PageData.
        await setDataForPage(selContact);
        // A null flag counts as false. Example: InformCustomer null and InformSite true gives
        // true; both null or false gives false.
        if ((PageData.InformCustomer.HasValue && PageData.InformCustomer.Value) || (PageData.InformSite.HasValue && PageData.InformSite.Value))
        {
            customerEmailAl = true;
        }
        else
        {
            customerEmailAl = false;
        }

        // Same rule for the SMS pair: true if either InformCustomerSMS or InformSiteSMS holds
        // true.
        if ((PageData.InformCustomerSMS.HasValue && PageData.InformCustomerSMS.Value) || (PageData.InformSiteSMS.HasValue && PageData.InformSiteSMS.Value))
        {
            customerSMSAl = true;
        }
        else
        {
            customerSMSAl = false;
        }

        // Fixed 1500 ms wait after loading, so the Skeleton stays up at least that long.
        // StateHasChanged is needed afterwards because OnAfterRenderAsync does not re-render on
        // its own.
        await Task.Delay(1500);
        notloaded = false;
        StateHasChanged();
    }
}

        /// <summary>
        /// The event argument is ignored; the flag is recomputed from PageData. Example:
        /// InformCustomerSMS false and InformSiteSMS true gives true.
        /// </summary>
        public async void checkRefSMS(ChangeEventArgs<bool?> args)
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
        /// Same recomputation for email, from InformCustomer and InformSite. Example: both null
        /// gives false.
        /// </summary>
        public async void checkRefEmail(ChangeEventArgs<bool?> args)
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
        /// The dialog is only part of the render tree once renderEmail is true. This method sets
        /// the flag, renders, waits, then opens the dialog with the current template text and the
        /// names of the properties to write back.
        /// </summary>
        public async void editEmailTemplateAssets(string editEmailTemplate, string propName, string subName, string subject)
        {

            // Once true it stays true, so later clicks reuse the same EmailTemplateDialog
            // instance.
            renderEmail = true;

            // Let the UI update with the new state
            await InvokeAsync(StateHasChanged);

            // Mobile platforms skip the wait and open the dialog straight after the render.
            if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
            {
                // Add a delay of 1 second
                await Task.Delay(1000);
            }

            // Passes the text, the number 4 as is, and the property and subject names.
            // emailTemplateDialogClosed expects those names back as its propName and subName
            // arguments.
            await emailTemplateDialogProjects.openDialog(editEmailTemplate, 4, propName, subName, subject);


            StateHasChanged();

        }


        /// <summary>
        /// Same sequence as editEmailTemplateAssets, for the SMS dialog, with one property name and
        /// no subject.
        /// </summary>
        public async void editSMSTemplateAssets(string editSMSTemplate, string propName)
        {

            // Once set, BuildRenderTree keeps emitting the SMS dialog, so its captured reference
            // stays valid for later clicks.
            renderSMS = true;

            // Let the UI update with the new state
            await InvokeAsync(StateHasChanged);

            if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()))
            {
                // Add a delay of 1 second
                await Task.Delay(1000);
            }

            // sMSTemplateDialogClosed expects propName back in order to write the edited text into
            // PageData.
            await sMSTemplateDialogProjects.openDialog(editSMSTemplate, 4, propName);


            StateHasChanged();

        }




        /// <summary>
        /// Replaces _jobTitles with a new collection built from the response, rather than updating
        /// the old one, so holders of the previous collection do not see the change.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            var jobTitles = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });
            _jobTitles = new ObservableCollection<Job_Titles>(jobTitles);
        }

        /// <summary>
        /// Reloads the job titles, then hands the new collection to jobTitleDD through
        /// triggerBinding2, because the reload replaced the instance.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();

            jobTitleDD.triggerBinding2(_jobTitles);
        }
        /// <summary>
        /// Same pattern as setJobTitles, for /GetRegions into _regions.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();
            var regions = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });
            _regions = new ObservableCollection<Regions>(regions);
        }

        /// <summary>
        /// Reloads regions and pushes the new collection to regionDD.
        /// </summary>
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }
        /// <summary>
        /// Same pattern, for /GetDepartments into _departments.
        /// </summary>
        public async Task setDepartments()
        {
            await httpService.setToken();
            var departments = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });
            _departments = new ObservableCollection<Departments>(departments);
        }

        /// <summary>
        /// Writes the edited text and subject into PageData by reflection, then saves at once.
        /// propName and subName must name public writable string properties of
        /// Companies_Notifications; the buttons pass them with nameof. Example: the warranty email
        /// button passes InformCustomerAssetExpireWarrantlyEndEmailTemplate and its Subject
        /// counterpart. The args value is not read, so the save runs either way.
        /// </summary>
        public async void emailTemplateDialogClosed(bool args, string text, string propName, string subName, string subject)
        {


            PageData.GetType().GetProperty(propName).SetValue(PageData, text);
            PageData.GetType().GetProperty(subName).SetValue(PageData, subject);

            // From here it is the same save as HandleValidSubmit. The whole PageData is sent, and
            // the error toast shows only when the request throws, returns a non-success status or
            // answers false.
            await httpService.setToken();
            bool outPut;
            try
            {
                var response = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", PageData, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                outPut = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });
            }
            catch (Exception)
            {
                outPut = false;
            }

            if (outPut == false)
            {
                await ToastObjE.ShowAsync();
            }

        }


        /// <summary>
        /// SMS counterpart: writes one property by reflection and saves the whole PageData.
        /// propName must name a public writable string property of Companies_Notifications.
        /// </summary>
        public async void sMSTemplateDialogClosed(bool args, string text, string propName)
        {


            PageData.GetType().GetProperty(propName).SetValue(PageData, text);

            await httpService.setToken();
            bool outPut;
            try
            {
                var response = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications", PageData, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                outPut = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });
            }
            catch (Exception)
            {
                outPut = false;
            }

            if (outPut == false)
            {
                await ToastObjE.ShowAsync();
            }

        }
        /// <summary>
        /// Reloads departments and pushes the new collection to departmentDD.
        /// </summary>
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }

        /// <summary>
        /// Releases ObjectReference if it was created; the steps are the same as that part of
        /// Dispose.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals, so the renderer can match frames between renders.
        /// Conditional blocks keep their numbers whether or not they emit. Output order: optional
        /// SMS dialog, optional email dialog, alert dialog, error toast, spinner, then either the
        /// Skeleton or the form, then the style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (renderSMS)
            {
                builder.OpenComponent<SMSTemplateDialog>(0);
                builder.AddAttribute(1, "dialogClosed", new Action<bool, string, string>(sMSTemplateDialogClosed));
                builder.AddComponentReferenceCapture(2, value => sMSTemplateDialogProjects = (SMSTemplateDialog)value);
                builder.CloseComponent();
            }

            if (renderEmail)
            {
                builder.OpenComponent<EmailTemplateDialog>(3);
                builder.AddAttribute(4, "dialogClosed", new Action<bool, string, string, string, string>(emailTemplateDialogClosed));
                builder.AddComponentReferenceCapture(5, value => emailTemplateDialogProjects = (EmailTemplateDialog)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(6);
            builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(8, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Error toast: 1500 ms timeout, close button, progress bar, fade in and out, placed on
            // the right. It appears only when ShowAsync is called.
            builder.OpenComponent<SfToast>(9);
            builder.AddAttribute(10, "Title", "Info");
            builder.AddAttribute(11, "CssClass", "ToastTopE");
            builder.AddAttribute(12, "Timeout", 1500);
            builder.AddAttribute(13, "ShowCloseButton", true);
            builder.AddAttribute(14, "ShowProgressBar", true);
            builder.AddAttribute(15, "Icon", "e-meeting");
            builder.AddAttribute(16, "Content", ToastContentE);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(18);
                toastBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(20);
                    animationBuilder.AddAttribute(21, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(22);
                    animationBuilder.AddAttribute(23, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(24);
                toastBuilder.AddAttribute(25, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(26, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.AddMarkupContent(27, "<div id=\"containerSpin\"></div>");
            builder.OpenComponent<SfSpinner>(28);
            builder.AddAttribute(29, "Size", "80");
            builder.AddAttribute(30, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(31);
                spinnerBuilder.AddAttribute(32, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(33);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(34, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // notloaded is cleared only at the end of the first-render load, so the form is never
            // built before PageData has been fetched.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(35);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "id", "targetAssetsAlertsPage");
                builder.OpenComponent<EditForm>(38);
                builder.AddAttribute(39, "Model", PageData);
                // new Action wraps the parameterless handlers, so the EditContext that EditForm
                // supplies is dropped.
                builder.AddAttribute(40, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                builder.AddAttribute(41, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                // EditForm passes unmatched attributes to its form element, so this handler sees
                // key presses from every field inside the form.
                builder.AddAttribute(42, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
                builder.AddAttribute(43, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    formBuilder.OpenComponent<FluentValidator>(44);
                    formBuilder.CloseComponent();

                    formBuilder.OpenElement(45, "div");
                    formBuilder.AddAttribute(46, "class", "ml-1");

                    formBuilder.OpenElement(47, "div");
                    formBuilder.AddAttribute(48, "class", "row mt-3 ml-1");
                    formBuilder.AddMarkupContent(49, "<div style=\"width:450px\"><div class=\"wizard-title \">Include PDF of merged jobs for project with Email on completion:</div></div>");
                    // Each switch gets its current value, a setter that writes PageData, and an
                    // expression that identifies the bound property within the form.
                    AddSwitchCell(formBuilder, 50, "width:450px", PageData.IncludeCompleteProjectPDF, value => PageData.IncludeCompleteProjectPDF = value, () => PageData.IncludeCompleteProjectPDF);
                    formBuilder.CloseElement();

                    formBuilder.AddMarkupContent(51, "<div class=\"row mt-3 ml-1\"><div><h5>Assets Alerts</h5></div></div>");

                    formBuilder.OpenElement(52, "div");
                    // The outer div is 90vw wide and scrolls horizontally; the inner 1240px row
                    // keeps the columns aligned on narrow screens.
                    formBuilder.AddAttribute(53, "style", "overflow-x:auto; width:90vw");
                    formBuilder.OpenElement(54, "div");
                    formBuilder.AddAttribute(55, "style", "width:1240px");

                    // Header widths 450, 60, 25 and 60 px match the label, email switch, spacer
                    // and SMS switch cells in the rows below.
                    formBuilder.AddMarkupContent(56, "<div class=\"row mt-3 ml-1\"><div style=\"width:450px\"></div><div style=\"width:60px\"><div class=\"wizard-title \">Email</div></div><div style=\"width:25px\"></div><div style=\"width:60px\"><div class=\"wizard-title \">SMS</div></div></div>");

                    formBuilder.AddMarkupContent(57, "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alerts on Asset Warranty Expire:</h6></div></div>");
                    formBuilder.OpenElement(58, "div");
                    formBuilder.AddAttribute(59, "class", "row mt-3 ml-1");
                    formBuilder.AddMarkupContent(60, "<div style=\"width:450px\"><div class=\"wizard-title \">Send to Customer or Site:</div></div>");
                    AddSwitchCell(formBuilder, 61, "width:60px", PageData.InformCustomerAssetExpireWarrantlyEnd, value => PageData.InformCustomerAssetExpireWarrantlyEnd = value, () => PageData.InformCustomerAssetExpireWarrantlyEnd);
                    formBuilder.AddMarkupContent(62, "<div style=\"width:25px\"></div>");
                    AddSwitchCell(formBuilder, 63, "width:60px", PageData.InformCustomerAssetExpireWarrantlyEndSMS, value => PageData.InformCustomerAssetExpireWarrantlyEndSMS = value, () => PageData.InformCustomerAssetExpireWarrantlyEndSMS);
                    // The lambda reads PageData when it is clicked, not when it is rendered, so
                    // the dialog opens with whatever template and subject PageData holds at that
                    // moment.
                    AddTemplateButton(formBuilder, 64, "Email Template", () => editEmailTemplateAssets(PageData.InformCustomerAssetExpireWarrantlyEndEmailTemplate, nameof(Companies_Notifications.InformCustomerAssetExpireWarrantlyEndEmailTemplate), nameof(Companies_Notifications.InformCustomerAssetExpireWarrantlyEndEmailTemplateSubject), PageData.InformCustomerAssetExpireWarrantlyEndEmailTemplateSubject));
                    AddTemplateButton(formBuilder, 65, "sms Template", () => editSMSTemplateAssets(PageData.InformCustomerAssetExpireWarrantlyEndSMSTemplate, nameof(Companies_Notifications.InformCustomerAssetExpireWarrantlyEndSMSTemplate)));
                    formBuilder.CloseElement();

                    formBuilder.AddMarkupContent(66, "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alerts on Asset Other Warranty Expire:</h6></div></div>");
                    formBuilder.OpenElement(67, "div");
                    formBuilder.AddAttribute(68, "class", "row mt-3 ml-1");
                    formBuilder.AddMarkupContent(69, "<div style=\"width:450px\"><div class=\"wizard-title \">Send to Customer or Site:</div></div>");
                    AddSwitchCell(formBuilder, 70, "width:60px", PageData.InformCustomerAssetExpireOtherWarrantlyEnd, value => PageData.InformCustomerAssetExpireOtherWarrantlyEnd = value, () => PageData.InformCustomerAssetExpireOtherWarrantlyEnd);
                    formBuilder.AddMarkupContent(71, "<div style=\"width:25px\"></div>");
                    AddSwitchCell(formBuilder, 72, "width:60px", PageData.InformCustomerAssetExpireOtherWarrantlyEndSMS, value => PageData.InformCustomerAssetExpireOtherWarrantlyEndSMS = value, () => PageData.InformCustomerAssetExpireOtherWarrantlyEndSMS);
                    AddTemplateButton(formBuilder, 73, "Email Template", () => editEmailTemplateAssets(PageData.InformCustomerAssetExpireOtherWarrantlyEndEmailTemplate, nameof(Companies_Notifications.InformCustomerAssetExpireOtherWarrantlyEndEmailTemplate), nameof(Companies_Notifications.InformCustomerAssetExpireOtherWarrantlyEndEmailTemplateSubject), PageData.InformCustomerAssetExpireOtherWarrantlyEndEmailTemplateSubject));
                    AddTemplateButton(formBuilder, 74, "sms Template", () => editSMSTemplateAssets(PageData.InformCustomerAssetExpireOtherWarrantlyEndSMSTemplate, nameof(Companies_Notifications.InformCustomerAssetExpireOtherWarrantlyEndSMSTemplate)));
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();

                    // While editing, no ValidationSummary and no Save button are emitted, so this
                    // form offers no submit button of its own.
                    if (!_isEditing)
                    {
                        formBuilder.OpenComponent<ValidationSummary>(75);
                        formBuilder.CloseComponent();
                        // This is the only submit button in the form; the template buttons are
                        // type button, so clicking them does not submit.
                        formBuilder.AddMarkupContent(76, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }));
                // Captures the EditForm instance into mainForm on each render of this branch.
                builder.AddComponentReferenceCapture(77, value => mainForm = (EditForm)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Global style block, emitted on every render after the form or Skeleton.
            builder.AddMarkupContent(78, @"<style>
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

        /// <summary>
        /// OpenRegion gives each call its own sequence space, so the inner numbers 0 to 5 can
        /// repeat across calls; the outer sequence tells the calls apart. CheckedChanged uses this
        /// component as receiver, so after setValue runs the page re-renders and the switch
        /// receives the new value.
        /// </summary>
        private void AddSwitchCell(RenderTreeBuilder builder, int sequence, string style, bool? value, Action<bool?> setValue, Expression<Func<bool?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", style);
            builder.OpenComponent<SfSwitch<bool?>>(2);
            builder.AddAttribute(3, "Checked", value);
            builder.AddAttribute(4, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, setValue));
            builder.AddAttribute(5, "CheckedExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// type button keeps clicks from submitting the surrounding EditForm, and default keypress
        /// handling on the button is prevented. The click callback uses this component as receiver,
        /// so the page re-renders after onClick returns.
        /// </summary>
        private void AddTemplateButton(RenderTreeBuilder builder, int sequence, string content, Action onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "width:250px");
            builder.OpenComponent<SfButton>(2);
            builder.AddAttribute(3, "type", "button");
            builder.AddEventPreventDefaultAttribute(4, "onkeypress", true);
            builder.AddAttribute(5, "Content", content);
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private string target { get; set; } = "#containerSpin";

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Replaced wholesale by setJobTitles and cleared on dispose.
        /// </summary>
        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();

        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();

        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();

        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();

        public string defVal = "";
        public string nameOfString = "";

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool isVisEx { get; set; }
        /// <summary>
        /// Starts true so the first render shows the Skeleton; only the first-render branch of
        /// OnAfterRenderAsync sets it to false.
        /// </summary>
        public bool notloaded { get; set; } = true;
        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private string textVal { get; set; }
        /// <summary>
        /// Starts as an empty instance so the EditForm always has a non-null model. setDataSources
        /// and clearDataSource replace it.
        /// </summary>
        public Companies_Notifications PageData { get; set; } = new Companies_Notifications();

        private EditForm mainForm;

       

        private SfCheckBox<bool> expanderCheckbox;
        private SfDropDownList<long, CountryListItem> countryPicker;

        public Companies_Notifications pageDataEntity;
        public ValidationMessage<Companies_Notifications> valMessage;
        private SfSpinner SpinnerObj;

        public bool isLookingUp;

        /// <summary>
        /// Clears every list field, then releases ObjectReference if it exists.
        /// </summary>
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
        /// Runs the same steps as Dispose without awaiting anything, so the returned ValueTask is
        /// already complete.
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

        private bool selDD = false;
        private int?[] selectVals;

        /// <summary>
        /// ID/Text pair used as the item type of rowCountryData.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Set to true in the first-render branch of OnAfterRenderAsync.
        /// </summary>
        public bool CanRenderDetails = false;
        public bool isConfig = false;

        /// <summary>
        /// Holds the CountryID returned by /GetCompanyCountry; it stays 0 until the first-render
        /// load reaches that request.
        /// </summary>
        public long countryID = 0;

        /// <summary>
        /// Set true by editEmailTemplateAssets, which makes BuildRenderTree emit the email template
        /// dialog from then on.
        /// </summary>
        public bool renderEmail = false;

        /// <summary>
        /// Set true by editSMSTemplateAssets, which makes BuildRenderTree emit the SMS template
        /// dialog from then on.
        /// </summary>
        public bool renderSMS = false;

        /// <summary>
        /// True when either InformCustomer or InformSite is true. It is computed on the first load
        /// and again by checkRefEmail.
        /// </summary>
        private bool customerEmailAl = false;

        /// <summary>
        /// True when either InformCustomerSMS or InformSiteSMS is true. It is computed on the first
        /// load and again by checkRefSMS.
        /// </summary>
        private bool customerSMSAl = false;
    }
}
