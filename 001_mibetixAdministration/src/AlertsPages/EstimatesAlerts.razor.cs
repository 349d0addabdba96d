/*
 * Renders an admin page where estimate alerts are switched on or off for email and SMS, separately
 * for internal contacts and for the customer, and where the matching message templates are edited.
 * All markup is built in code by BuildRenderTree. A Skeleton is shown until OnAfterRenderAsync has
 * run on first render: it fetches the enterprise flag and the company country, reads "isConfig"
 * from local storage, loads activity item types and the Companies_Notifications record into
 * PageData, and derives the two customer-row flags. The switches write straight into PageData. The
 * whole object is PUT to /SaveCompanyNotifications by the Save button and again each time a
 * template dialog closes, and a failed save shows the error toast.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Data;
using System.Collections.ObjectModel;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Lists;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using System.Net.Mail;
using MatBlazor;
using mibetix.shared.ModelsCore;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using Microsoft.JSInterop.Infrastructure;
using Blazored.LocalStorage;
using mibetix.Global;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Accelist.FluentValidation.Blazor;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.IO;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AlertsPages
{
 /// <summary>
 /// Both IDisposable and IAsyncDisposable are implemented with the same cleanup. The page shares no
 /// state with other components except through the parameters and cascading values below.
 /// </summary>
 [Route("/Admin/AlertsPages/EstimatesAlerts")]
    public class EstimatesAlerts : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// setActItemTypes replaces this list with a new one. It starts out empty so that the
        /// dispose methods can call Clear on it before any load has happened.
        /// </summary>
        public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();
        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();
        /// <summary>
        /// Stays null until the first render creates it. Each of DisposeOld, Dispose and
        /// DisposeAsync checks for null before disposing it.
        /// </summary>
        private DotNetObjectReference<EstimatesAlerts> ObjectReference;

        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>
    {
        { "class", "tooltip_style" },
        { "autocorrect", "off" },
        { "spellcheck", "false" },
        { "autocomplete", "new-password" }
    };

        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// The text of the only toast BuildRenderTree renders. ToastObjE shows it whenever a save
        /// returns false or throws.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";

        /// <summary>
        /// The IDs are fixed and do not follow list order: United Kingdom is 4 and USA is 3. Code
        /// that matches a country by ID must not rely on its position in the list.
        /// </summary>
        List<CountryListItem> rowCountryData = new List<CountryListItem>()
            {
                    new CountryListItem { ID = 1, Text = "Australia" },
                    new CountryListItem { ID = 2, Text = "Canada" },
                    new CountryListItem { ID = 4, Text = "United Kingdom" },
                    new CountryListItem { ID = 3, Text = "USA" }
            };
        public SfDropDownList<int, ReduceInvMethods> reduceonDD;

        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        private SfButton editBut;


        /// <summary>
        /// Set by the reference capture in BuildRenderTree. The toast is rendered on every pass,
        /// including while the Skeleton shows, so it exists before the form appears.
        /// </summary>
        private SfToast ToastObjE;

        /// <summary>
        /// The EditForm model, whose switches bind directly to its properties. setDataSources
        /// replaces it with the server copy, clearDataSource replaces it with an empty object, and
        /// the template dialogs write into it by property name.
        /// </summary>
        public Companies_Notifications PageData { get; set; } = new Companies_Notifications();
        /// <summary>
        /// Captured only once renderSMS is true, because the SMS dialog is not rendered before
        /// that.
        /// </summary>
        private SMSTemplateDialog sMSTemplateDialogEstimates;
        /// <summary>
        /// Captured only once renderEmail is true. Like the SMS dialog, it stays in the render tree
        /// from then on.
        /// </summary>
        private EmailTemplateDialog emailTemplateDialogEstimates;
        private AlertDialog AlertDialogs;

        /// <summary>
        /// setToken is awaited before every request sent through _httpClient in this class.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }


        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Copied into _isEditing by OnParametersSetAsync. When it is true, the Save button and the
        /// validation summary are left out of the form.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }
        /// <summary>
        /// Called by exvisCheckChanged without a null check, so the parent must supply it.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public ObservableCollection<inheritenceData> inhData { get; set; }


        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;


        private bool _isEditing { get; set; }
        private bool _isEnterprise { get; set; }
        private SfDialog DialogObj;
        private EditForm mainForm;

        private SfCheckBox<bool> expanderCheckbox;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Gets the JavaScript runtime.
        /// </summary>
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Parameter]
        public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// The record shown always comes from /GetAllCompanyNotifications. setDataForPage takes
        /// this value but never reads it, and clearDataSource overwrites it.
        /// </summary>
        [Parameter]
        public Companies_Notifications selContact { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }

        private SfDropDownList<long, CountryListItem> countryPicker;
        /// <summary>
        /// Only triggers a re-render; the change argument is not read.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {


            StateHasChanged();

        }
        private string textVal { get; set; }
        public Companies_Notifications pageDataEntity;
        public ValidationMessage<Companies_Notifications> valMessage;
        /// <summary>
        /// Builds a FieldIdentifier for the PageData property named fieldN and raises the
        /// field-changed event on the given EditContext, so validators listening to it, such as
        /// FluentValidator, re-check that field. The validation-state event then makes the message
        /// and summary components re-render. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var field = new FieldIdentifier(PageData, fieldN);
                if (field.FieldName != null && field.Model != null)
                {
                    {
                        args.NotifyFieldChanged(field);
                        args.NotifyValidationStateChanged();
                    }
                }


            }
        }

        private async void onRowUsersChange(int args)
        {



        }
        /// <summary>
        /// Appends the two items on every call. It runs once per component on first render, so
        /// calling it again would add duplicate menu entries.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Change Logo" });

            StateHasChanged();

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
        /// Loads activity item types. The request is case sensitive and expects the $id/$ref
        /// metadata of ReferenceHandler.Preserve. A new CancellationToken equals
        /// CancellationToken.None, so the request cannot be cancelled. GetFromJsonAsync throws on a
        /// non-success status, and that exception reaches the caller.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();

            CancellationToken cts = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options, cts);

        }

        /// <summary>
        /// Reloads the item types so that a dialog that may have edited them leaves the local list
        /// current.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await this.setActItemTypes();
        }

        public async void taxcodesDialogClosed(bool args)
        {


        }
        /// <summary>
        /// Saves the whole PageData object. The error toast appears only when the save is refused
        /// or the server replies with false. On success there is no toast, only a console line.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            bool res;
            try
            {
                // Sends the whole PageData, not only the changed fields. The body must be JSON
                // true for the save to count. For example, status 200 with a body of false gives
                // res = false, and status 500 gives res = false without reading the body.
                var response = await this._httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, options, cts);
                var Content = response.Content;
                res = response.IsSuccessStatusCode && await Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                res = false;
            }
            if (res == false)
            {
                await ToastObjE.ShowAsync();
            }
            // This console line is written after every attempt, whether the save succeeded or
            // failed.
            Console.WriteLine("OnValidSubmit");
        }

        private async void HandleInValidSubmit()
        {


            Console.WriteLine("OnInvalidValidSubmit");
        }
        private bool avoidSaveOnEnter = false;
        /// <summary>
        /// Attached to the form's keypress. The first Enter press sets avoidSaveOnEnter to true,
        /// and it stays true for the life of the component.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }


        protected override async Task OnInitializedAsync()
        {

        }

        public bool isLookingUp = false;

        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS, or when openInNewTab is set, the link is opened through a new
        /// ScreenSizeJSInterop wrapper with target "_self". Otherwise NavigationManager navigates
        /// inside the app without a full reload and adds a history entry.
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
                    NavigationManager.NavigateTo(url, forceLoad: false, replace: false);
                }
            }
        }


        /// <summary>
        /// The order matters: the dropdown sources load first and PageData last, so the form's
        /// model is replaced only after the lookups exist. An exception from either request
        /// propagates; otherwise the result is always true.
        /// </summary>
        public async Task<bool> setDataForPage(Companies_Notifications selectedContacts)
        {
            CustomersSuppliers.Clear();
            await this.setDropdownSources();
            await this.setDataSources();
            return true;
        }
        public bool CanRenderDetails = false;
        bool selDD = false;
        public void tabSelected()
        {
        }
        public void tabSelectedReload()
        {


        }
        /// <summary>
        /// Runs each time the parent sends new parameters, so the Save button appears or disappears
        /// as soon as the cascading editing flag changes.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {

            this._isEditing = this.isEditing;
        }
        System.Nullable<int>[] selectVals;


        /// <summary>
        /// Flips isVisEx instead of copying args.Checked, so it stays in step only if every change
        /// of the checkbox raises this event once. The parent receives the checked state together
        /// with the fixed identifier string.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {

            this.isVisEx = !this.isVisEx;
            this.expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            this.StateHasChanged();

        }

        /// <summary>
        /// Runs the page's whole load on the first render only. That first render showed the
        /// Skeleton, because notloaded starts true. If any request below throws, the method stops
        /// and notloaded stays true, so the form never appears.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                this.ObjectReference = DotNetObjectReference.Create(this);
                this.isVisEx = this.isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                await loadActionList();
                await httpService.setToken();
                CancellationToken cts1 = new CancellationToken();
                var options1 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The result is stored in _isEnterprise but does not change what BuildRenderTree
                // renders.
                bool res = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options1, cts1);
                this._isEnterprise = res;

                await httpService.setToken();
                CancellationToken cts2 = new CancellationToken();
                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Only CountryID is kept from the returned Countries object.
                Countries res2 = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options2, cts2);
                this.countryID = res2.CountryID;
                // The stored value is read only when the key exists; without it, isConfig keeps
                // its default of false.
                var contains = await localStorage.ContainKeyAsync("isConfig");
                if (contains)
                {
                    bool res3 = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = res3;
                }
                await this.setDataForPage(this.selContact);

                // The customer email switch is shown only when the customer or the site is
                // informed. For example, InformCustomer false with InformSite true gives true, and
                // both false removes the switch from the customer row.
                if (this.PageData.InformCustomer == true || this.PageData.InformSite == true)
                {
                    customerEmailAl = true;
                }
                else
                {
                    customerEmailAl = false;
                }

                // The same rule for SMS: InformCustomerSMS or InformSiteSMS being true keeps the
                // customer SMS switch in the form.
                if (this.PageData.InformCustomerSMS == true || this.PageData.InformSiteSMS == true)
                {
                    customerSMSAl = true;
                }
                else
                {
                    customerSMSAl = false;
                }
                // Holds the Skeleton on screen for 1500 ms after the data has arrived. Then the
                // flag is cleared and StateHasChanged swaps in the form.
                await Task.Delay(1500);

                notloaded = false;
                StateHasChanged();
            }
        }


        private bool customerEmailAl = false;
        /// <summary>
        /// Recomputes customerSMSAl from the current PageData, not from the event argument, then
        /// re-renders so the customer SMS switch appears or disappears.
        /// </summary>
        public async void checkRefSMS(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {

            if (this.PageData.InformCustomerSMS == true || this.PageData.InformSiteSMS == true)
            {
                customerSMSAl = true;
            }
            else
            {
                customerSMSAl = false;
            }
            this.StateHasChanged();


        }
        /// <summary>
        /// The email counterpart of checkRefSMS. It reads InformCustomer and InformSite from
        /// PageData and re-renders.
        /// </summary>
        public async void checkRefEmail(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {

            if (this.PageData.InformCustomer == true || this.PageData.InformSite == true)
            {
                customerEmailAl = true;
            }
            else
            {
                customerEmailAl = false;
            }
            this.StateHasChanged();


        }

        private bool customerSMSAl = false;
        public async void setFocused(bool args)
        {



        }


        /// <summary>
        /// Sets renderEmail so BuildRenderTree includes the dialog, then forces a render so its
        /// reference capture fills emailTemplateDialogEstimates. Outside Android and iOS it waits
        /// 1000 ms before opening it. The property names for the body and the subject travel to the
        /// dialog and come back in emailTemplateDialogClosed, which writes to them by reflection.
        /// </summary>
        public async void editEmailTemplateEstimate(string editEmailTemplate, string propName, string subName, string subject)
        {
            renderEmail = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            await this.emailTemplateDialogEstimates.openDialog(editEmailTemplate, 3, propName, subName, subject);
            StateHasChanged();
        }
        /// <summary>
        /// Works like editEmailTemplateEstimate for SMS. It passes only the body property name,
        /// because an SMS template has no subject.
        /// </summary>
        public async void editSMSTemplateEstimate(string editSMSTemplate, string propName)
        {
            renderSMS = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            await this.sMSTemplateDialogEstimates.openDialog(editSMSTemplate, 3, propName);
            StateHasChanged();
        }




        /// <summary>
        /// Wraps the result in a new ObservableCollection. The reference changes, so bound
        /// dropdowns do not see it until they are rebound. If the server returns JSON null, the
        /// collection constructor throws.
        /// </summary>
        public async Task setJobTitles()
        {

            await httpService.setToken();

            CancellationToken cts = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var jobsReceived = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, cts);
            _jobTitles = new ObservableCollection<Job_Titles>(jobsReceived);


        }
        /// <summary>
        /// Reloads, then hands the new collection to the dropdown, because replacing _jobTitles
        /// does not update it.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await this.setJobTitles();
            this.jobTitleDD.triggerBinding2(_jobTitles);
        }
        public async Task setRegions()
        {

            await httpService.setToken();

            CancellationToken cts = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var jobsReceived = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, cts);
            _regions = new ObservableCollection<Regions>(jobsReceived);


        }
        /// <summary>
        /// The same reload-then-rebind sequence as jobtitlesDialogClosed, for regions.
        /// </summary>
        public async void regionsDialogClosed(bool args)
        {
            await this.setRegions();
            this.regionDD.triggerBinding2(_regions);
        }
        public async Task setDepartments()
        {

            await httpService.setToken();

            CancellationToken cts = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var jobsReceived = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, cts);
            _departments = new ObservableCollection<Departments>(jobsReceived);


        }

        /// <summary>
        /// propName and subName must name writable string properties of Companies_Notifications.
        /// Otherwise GetProperty returns null and SetValue throws. The button handlers pass literal
        /// names for this. The bool argument is not checked, so the save runs on every close
        /// callback.
        /// </summary>
        public async void emailTemplateDialogClosed(bool args, string text, string propName, string subName, string subject)
        {
            this.PageData.GetType().GetProperty(propName).SetValue(this.PageData, text);
            this.PageData.GetType().GetProperty(subName).SetValue(this.PageData, subject);
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // The same save endpoint as the Save button. An error status or a false result shows
            // the error toast.
            bool res;
            try
            {
                // Sends the whole PageData, so unsaved switch changes on the form are saved along
                // with the new template.
                var response = await this._httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, options, cts);
                var Content = response.Content;
                res = response.IsSuccessStatusCode && await Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                res = false;
            }
            if (res == false)
            {
                await ToastObjE.ShowAsync();
            }
        }

        /// <summary>
        /// Writes only the body property; propName must be a string property of
        /// Companies_Notifications, as in the email case. The whole PageData is then saved
        /// immediately, with the same failure handling as the email dialog.
        /// </summary>
        public async void sMSTemplateDialogClosed(bool args, string text, string propName)
        {
            this.PageData.GetType().GetProperty(propName).SetValue(this.PageData, text);
            await httpService.setToken();
            CancellationToken cts = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            bool res;
            try
            {
                var response = await this._httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, options, cts);
                var Content = response.Content;
                res = response.IsSuccessStatusCode && await Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                res = false;
            }
            if (res == false)
            {
                await ToastObjE.ShowAsync();
            }
        }

        public async void departmentsDialogClosed(bool args)
        {
            await this.setDepartments();
            this.departmentDD.triggerBinding2(_departments);
        }




        /// <summary>
        /// Replaces PageData with the server copy. Because EditForm receives a different Model on
        /// the next render, it builds a new EditContext, and earlier validation state is dropped.
        /// </summary>
        public async Task<bool> setDataSources()
        {

            await httpService.setToken();

            CancellationToken cts = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            this.PageData = await _httpClient.GetFromJsonAsync<Companies_Notifications>("/GetAllCompanyNotifications", options, cts);
            StateHasChanged();
            return true;


        }
        /// <summary>
        /// Only the activity item types are loaded here. Job titles, regions and departments load
        /// only when their dialogs close.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await this.setActItemTypes();
            return true;


        }




        /// <summary>
        /// After this call, selContact and PageData point to the same new object, so an edit made
        /// through either one shows through the other.
        /// </summary>
        public void clearDataSource()
        {
            this.selContact = new Companies_Notifications();
            this.PageData = this.selContact;
        }

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        public bool isConfig;
        

        /// <summary>
        /// True until OnAfterRenderAsync finishes, and BuildRenderTree shows a Skeleton instead of
        /// the form while it is true.
        /// </summary>
        public bool notloaded { get; set; } = true;
       
        public long countryID = 0;
        /// <summary>
        /// Both flags start false and are only ever set to true, so each dialog stays in the render
        /// tree once it has been opened.
        /// </summary>
        public bool renderEmail = false;
        public bool renderSMS = false;
        /// <summary>
        /// Disposes the JS reference but leaves the field set, so Dispose or DisposeAsync will call
        /// Dispose on it again later.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }

        }

        /// <summary>
        /// The sequence numbers are literals tied to each source position, so Blazor's diff can
        /// match nodes between renders, including in the conditional blocks. A new node needs its
        /// own unused number rather than one computed at run time. The order is: optional dialogs,
        /// the alert dialog, the toast and the spinner, then the Skeleton or the form, then a style
        /// block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (renderSMS)
            {
                builder.OpenComponent<SMSTemplateDialog>(0);
                builder.AddAttribute(1, "dialogClosed", new Action<bool, string, string>(sMSTemplateDialogClosed));
                builder.AddComponentReferenceCapture(2, value => sMSTemplateDialogEstimates = (SMSTemplateDialog)value);
                builder.CloseComponent();
            }
            if (renderEmail)
            {
                builder.OpenComponent<EmailTemplateDialog>(3);
                builder.AddAttribute(4, "dialogClosed", new Action<bool, string, string, string, string>(emailTemplateDialogClosed));
                builder.AddComponentReferenceCapture(5, value => emailTemplateDialogEstimates = (EmailTemplateDialog)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(6);
            builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(8, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<SfToast>(9);
            builder.AddAttribute(10, "Title", "Info");
            builder.AddAttribute(11, "CssClass", "ToastTopE");
            builder.AddAttribute(12, "Timeout", 1500);
            builder.AddAttribute(13, "ShowCloseButton", true);
            builder.AddAttribute(14, "ShowProgressBar", true);
            builder.AddAttribute(15, "Icon", "e-meeting");
            builder.AddAttribute(16, "Content", ToastContentE);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(toastContent =>
            {
                toastContent.OpenComponent<ToastAnimationSettings>(18);
                toastContent.AddAttribute(19, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(20);
                    animation.AddAttribute(21, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(22);
                    animation.AddAttribute(23, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toastContent.CloseComponent();
                toastContent.OpenComponent<ToastPosition>(24);
                toastContent.AddAttribute(25, "X", "Right");
                toastContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(26, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The empty div matches the "#containerSpin" selector held in target; the spinner
            // follows it.
            builder.AddMarkupContent(27, "<div id=\"containerSpin\"></div>");
            builder.OpenComponent<SfSpinner>(28);
            builder.AddAttribute(29, "Size", "80");
            builder.AddAttribute(30, "ChildContent", (RenderFragment)(spinnerContent =>
            {
                spinnerContent.OpenComponent<SpinnerTemplates>(31);
                spinnerContent.AddAttribute(32, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(33);
                    template.CloseComponent();
                }));
                spinnerContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(34, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(35);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "id", "targetEstimatesAlertsPage");
                builder.OpenComponent<EditForm>(38);
                builder.AddAttribute(39, "Model", PageData);
                // The lambdas drop the EditContext. The handlers are async void, so EditForm does
                // not wait for the save to finish.
                builder.AddAttribute(40, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, () => HandleValidSubmit()));
                builder.AddAttribute(41, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, () => HandleInValidSubmit()));
                // EditForm passes attributes it does not recognise on to its form element, so this
                // handler sees key presses from any field inside the form.
                builder.AddAttribute(42, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, args => keypressH(args)));
                builder.AddAttribute(43, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    // Runs the FluentValidation validators for the PageData model when the form is
                    // submitted; an invalid model routes to HandleInValidSubmit.
                    form.OpenComponent<FluentValidator>(44);
                    form.CloseComponent();

                    form.OpenElement(45, "div");
                    form.AddAttribute(46, "class", "ml-1");
                    form.AddMarkupContent(47, "<div class=\"row mt-3 ml-1\"><div><h5>Estimates Alerts</h5></div></div>");

                    form.OpenElement(48, "div");
                    // The outer div scrolls sideways once the fixed 940px grid is wider than 90%
                    // of the viewport.
                    form.AddAttribute(49, "style", "overflow-x:auto; width:90vw");
                    form.OpenElement(50, "div");
                    form.AddAttribute(51, "style", "width:940px");

                    // Column headers: a 250px label column, then 60px Email and 60px SMS columns
                    // with a 25px gap, which each row below repeats.
                    form.AddMarkupContent(52, "<div class=\"row mt-3 ml-1\">"
                        + "<div style=\"width:250px\"></div>"
                        + "<div style=\"width:60px\"><div class=\"wizard-title \">Email</div></div>"
                        + "<div style=\"width:25px\"></div>"
                        + "<div style=\"width:60px\"><div class=\"wizard-title \">SMS</div></div>"
                        + "</div>");
                    form.AddMarkupContent(53, "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert on Estimate Created:</h6></div></div>");

                    // Internal contacts row
                    form.OpenElement(54, "div");
                    form.AddAttribute(55, "class", "row mt-3 ml-1");
                    form.AddMarkupContent(56, "<div style=\"width:250px\"><div class=\"wizard-title \">Send to Internal Contacts:</div></div>");

                    form.OpenElement(57, "div");
                    form.AddAttribute(58, "style", "width:60px");
                    form.OpenComponent<SfSwitch<bool>>(59);
                    // Checked, CheckedChanged and CheckedExpression together act as a two-way
                    // binding. The expression tells the EditContext which field the switch edits.
                    // A change is stored only in PageData until a save runs.
                    form.AddAttribute(60, "Checked", PageData.InformOfficeOfNewQuote);
                    form.AddAttribute(61, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => PageData.InformOfficeOfNewQuote = value));
                    form.AddAttribute(62, "CheckedExpression", (Expression<Func<bool>>)(() => PageData.InformOfficeOfNewQuote));
                    form.CloseComponent();
                    form.CloseElement();

                    form.AddMarkupContent(63, "<div style=\"width:25px\"></div>");

                    form.OpenElement(64, "div");
                    form.AddAttribute(65, "style", "width:60px");
                    form.OpenComponent<SfSwitch<bool?>>(66);
                    form.AddAttribute(67, "Checked", PageData.InformOfficeOfNewQuoteSMS);
                    form.AddAttribute(68, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.InformOfficeOfNewQuoteSMS = value));
                    form.AddAttribute(69, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.InformOfficeOfNewQuoteSMS));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(70, "div");
                    form.AddAttribute(71, "style", "width:250px");
                    form.OpenComponent<SfButton>(72);
                    // type "button" keeps this from submitting the form. Preventing the default
                    // keypress stops Enter on the button from reaching the form.
                    form.AddAttribute(73, "type", "button");
                    form.AddEventPreventDefaultAttribute(74, "onkeypress", true);
                    form.AddAttribute(75, "Content", "Email Template");
                    form.AddAttribute(76, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        editEmailTemplateEstimate(PageData.InformOfficeOfNewQuoteTemplate, "InformOfficeOfNewQuoteTemplate", "InformOfficeOfNewQuoteTemplateSubject", PageData.InformOfficeOfNewQuoteTemplateSubject)));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(77, "div");
                    form.AddAttribute(78, "style", "width:250px");
                    form.OpenComponent<SfButton>(79);
                    form.AddAttribute(80, "type", "button");
                    form.AddEventPreventDefaultAttribute(81, "onkeypress", true);
                    form.AddAttribute(82, "Content", "sms Template");
                    form.AddAttribute(83, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        editSMSTemplateEstimate(PageData.InformOfficeOfNewQuoteTemplateSMS, "InformOfficeOfNewQuoteTemplateSMS")));
                    form.CloseComponent();
                    form.CloseElement();

                    form.CloseElement();

                    // Customer row
                    form.OpenElement(84, "div");
                    form.AddAttribute(85, "class", "row mt-3 ml-1");
                    form.AddMarkupContent(86, "<div style=\"width:250px\"><div class=\"wizard-title \">Send to Customer:</div></div>");

                    form.OpenElement(87, "div");
                    form.AddAttribute(88, "style", "width:60px");
                    // When customerEmailAl is false, the switch is left out of the render tree
                    // rather than disabled. Because it is rendered only when the flag is true, the
                    // Disabled value it receives is always false.
                    if (customerEmailAl)
                    {
                        form.OpenComponent<SfSwitch<bool>>(89);
                        form.AddAttribute(90, "Disabled", !customerEmailAl);
                        form.AddAttribute(91, "Checked", PageData.InformCustomerOfCompleteQuote);
                        form.AddAttribute(92, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => PageData.InformCustomerOfCompleteQuote = value));
                        form.AddAttribute(93, "CheckedExpression", (Expression<Func<bool>>)(() => PageData.InformCustomerOfCompleteQuote));
                        form.CloseComponent();
                    }
                    form.CloseElement();

                    form.AddMarkupContent(94, "<div style=\"width:25px\"></div>");

                    form.OpenElement(95, "div");
                    form.AddAttribute(96, "style", "width:60px");
                    // Like the email column, the SMS switch is omitted when customerSMSAl is
                    // false; it has no Disabled attribute.
                    if (customerSMSAl)
                    {
                        form.OpenComponent<SfSwitch<bool?>>(97);
                        form.AddAttribute(98, "Checked", PageData.InformCustomerOfCompleteQuoteSMS);
                        form.AddAttribute(99, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.InformCustomerOfCompleteQuoteSMS = value));
                        form.AddAttribute(100, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.InformCustomerOfCompleteQuoteSMS));
                        form.CloseComponent();
                    }
                    form.CloseElement();

                    form.OpenElement(101, "div");
                    form.AddAttribute(102, "style", "width:250px");
                    form.OpenComponent<SfButton>(103);
                    form.AddAttribute(104, "type", "button");
                    form.AddEventPreventDefaultAttribute(105, "onkeypress", true);
                    form.AddAttribute(106, "Content", "Email Template");
                    // Passes the customer template's current body and subject together with the
                    // names of both properties, so the dialog's result is written back to the
                    // customer template and not the internal one.
                    form.AddAttribute(107, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        editEmailTemplateEstimate(PageData.InformCustomerOfCompleteQuoteTemplate, "InformCustomerOfCompleteQuoteTemplate", "InformCustomerOfCompleteQuoteTemplateSubject", PageData.InformCustomerOfCompleteQuoteTemplateSubject)));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(108, "div");
                    form.AddAttribute(109, "style", "width:250px");
                    form.OpenComponent<SfButton>(110);
                    form.AddAttribute(111, "type", "button");
                    form.AddEventPreventDefaultAttribute(112, "onkeypress", true);
                    form.AddAttribute(113, "Content", "sms Template");
                    form.AddAttribute(114, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        editSMSTemplateEstimate(PageData.InformCustomerOfCompleteQuoteTemplateSMS, "InformCustomerOfCompleteQuoteTemplateSMS")));
                    form.CloseComponent();
                    form.CloseElement();

                    form.CloseElement();

                    form.CloseElement();
                    form.CloseElement();
                    form.CloseElement();

                    // The Save button submits the EditForm, which validates first. Only a valid
                    // model reaches HandleValidSubmit and its PUT.
                    if (!_isEditing)
                    {
                        form.OpenComponent<ValidationSummary>(115);
                        form.CloseComponent();
                        form.AddMarkupContent(116, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }));
                builder.AddComponentReferenceCapture(117, value => mainForm = (EditForm)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // The style block is global, not scoped. While the page is rendered it sets overflow
            // hidden on html and body, and it colours every .wizard-title white across the whole
            // document.
            builder.AddMarkupContent(118, @"<style>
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
        /// Clears every collection and disposes the JS reference, exactly as Dispose does, so
        /// either path leaves the same state. Clearing the lists in place also empties them for any
        /// component still holding a reference. ObjectReference is null if the first render never
        /// completed.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            this.ActionItems.Clear();
            this._actItemTypes.Clear();
            this._taxCodes.Clear();
            this._jobTitles.Clear();
            this._regions.Clear();
            this._departments.Clear();

            this._defaultContactPhoneMethods.Clear();
            this._defaultContactEmailMethods.Clear();
            this.CustomersSuppliers.Clear();
            this.HierarchyDefs.Clear();
            this.rowCountryData.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }

        }

        /// <summary>
        /// Performs the same cleanup as DisposeAsync, for hosts that call the synchronous path.
        /// </summary>
        public async void Dispose()
        {
            this.ActionItems.Clear();
            this._actItemTypes.Clear();
            this._taxCodes.Clear();
            this._jobTitles.Clear();
            this._regions.Clear();
            this._departments.Clear();

            this._defaultContactPhoneMethods.Clear();
            this._defaultContactEmailMethods.Clear();
            this.CustomersSuppliers.Clear();
            this.HierarchyDefs.Clear();
            this.rowCountryData.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }

        }
        /// <summary>
        /// Filled with the two menu entries by loadActionList on first render, and cleared on
        /// dispose.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        /// <summary>
        /// The CSS selector of the spinner container div that BuildRenderTree renders with id
        /// "containerSpin".
        /// </summary>
        private string target { get; set; } = "#containerSpin";
        private SfSpinner SpinnerObj;


        public bool Checked { get; set; } = true;

        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();

        public string defVal = "";

        public string nameOfString = "";

        /// <summary>
        /// A long ID paired with display text, the item type of rowCountryData and of the
        /// SfDropDownList held in countryPicker.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }

    }

}
