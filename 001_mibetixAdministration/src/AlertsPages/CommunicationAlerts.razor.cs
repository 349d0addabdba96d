/*
 * Backs a Blazor page that edits a company's notification settings: which office email addresses
 * and SMS numbers receive alerts, and whether customers or sites are informed. On first render it
 * loads the action menu, enterprise flag, company country and a stored config flag. It then loads
 * the notifications record into PageData and splits its semicolon-joined email and SMS strings
 * into the EmailsData and SMSsData collections. The add and delete handlers keep those collections
 * and the joined strings in PageData in step. The valid-submit handler can therefore PUT PageData
 * as it stands and report the outcome with a toast. Each server call first awaits
 * httpService.setToken and uses the same serializer options.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using AuthCore = mibetix.shared.ModelsAuthCore;

#nullable enable

namespace mibetix.Administration.AlertsPages
{
    public partial class CommunicationAlerts : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on first render and released by Dispose, DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<CommunicationAlerts> ObjectReference;
        public SfDropDownList<int, ReduceInvMethods> reduceonDD;
        private SfToast ToastObjE1;
        private SfToast ToastObjE2;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        private SfButton editBut;
        private SfToast ToastObj;
        private AlertDialog AlertDialogs;
        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool> expanderCheckbox;
        private SfDropDownList<long, CountryListItem> countryPicker;
        public AuthCore.Companies_Notifications pageDataEntity;
        public ValidationMessage<AuthCore.Companies> valMessage;
        private SfSpinner SpinnerObj;
        /// <summary>
        /// Set to true by keypressH when Enter is pressed; no other shown code changes it.
        /// </summary>
        private bool avoidSaveOnEnter;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;
        public bool isConfig;
        /// <summary>
        /// Static, so one value is shared by every instance of the page; loadActionList overwrites
        /// it from /GetJobsStatus.
        /// </summary>
        private static bool jobstatus;
        /// <summary>
        /// Filled from the CountryID of the record returned by /GetCompanyCountry during first
        /// render.
        /// </summary>
        public long countryID;
        private SfListView<EmailData> EmailListBoxObj;
        private SfListView<SMSData> SMSListBoxObj;
        /// <summary>
        /// These two flags are recomputed from PageData by checkRefEmail and checkRefSMS.
        /// </summary>
        private bool customerEmailAl;
        private bool customerSMSAl;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<AuthCore.RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        public ObservableCollection<inheritenceData> inhData { get; set; }

        private bool _isEditing { get; set; }

        private bool _isEnterprise { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; }

        public bool isVisEx { get; set; }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private string textVal { get; set; }

        /// <summary>
        /// Builds a FieldIdentifier on PageData for the named property, then raises field-changed
        /// followed by validation-state-changed so the edit context re-checks that field. A null
        /// field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var field = new FieldIdentifier(PageData, fieldN);
                if (field.FieldName != null && field.Model != null)
                {
                    args.NotifyFieldChanged(field);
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
        /// Replaces _actItemTypes with the server list rather than merging into it.
        /// setDropdownSources and both action-item dialog-close handlers call it.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();
            // Case-sensitive names mean JSON properties must match the C# names exactly, and
            // Preserve makes the serializer read $id/$ref metadata so shared or cyclic objects in
            // the payload are rebuilt.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options);
        }

        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();
        }

        public async void taxcodesDialogClosed(bool args)
        {
        }

        /// <summary>
        /// Runs when the form passes validation and sends the whole PageData record, including the
        /// joined email and SMS strings kept current by the list handlers.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            bool saved;
            try
            {
                var response = await _httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, options);
                // Counts as saved only when the status is a success and the body reads as true.
                // For example, a 200 response whose body is false gives saved = false, and so does
                // any exception from sending or reading.
                saved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                saved = false;
            }
            // Failure shows ToastObjE2 and success shows ToastObjE1.
            if (!saved)
            {
                await ToastObjE2.ShowAsync();
            }
            else
            {
                await ToastObjE1.ShowAsync();
            }
            Console.WriteLine("OnValidSubmit");
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Only the Enter key changes state here; other keys leave avoidSaveOnEnter as it was.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public AuthCore.Companies_Notifications selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Loads the jobs status into the static flag, then appends the two menu entries. A second
        /// call would append them again, because ActionItems is not cleared here.
        /// </summary>
        private async Task loadActionList()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            jobstatus = await _httpClient.GetFromJsonAsync<bool>("/GetJobsStatus", options);
            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });
            StateHasChanged();
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Android or iOS, or when openInNewTab is true, the link goes through
        /// ScreenSizeJSInterop.openLink with "_self". Otherwise NavigationManager handles the
        /// navigation inside the app.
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
                NavigationManager.NavigateTo(url);
            }
        }

        public async void tabSelected()
        {
        }

        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Clears CustomersSuppliers, loads the dropdown sources, then replaces PageData. Callers
        /// that rebuild the email and SMS lists must do so after this returns.
        /// </summary>
        public async Task<bool> setDataForPage(AuthCore.Companies_Notifications selectedContacts)
        {
            CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();
            return true;
        }

        /// <summary>
        /// Copies the cascaded editing flag into the private property each time parameters are set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }

        /// <summary>
        /// Replaces the PageData instance with the server record. EmailsData and SMSsData are not
        /// rebuilt here, so loademailsList and loadsmssList must run afterwards.
        /// </summary>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            PageData = await _httpClient.GetFromJsonAsync<AuthCore.Companies_Notifications>("/GetAllCompanyNotifications", options);
            StateHasChanged();
            return true;
        }

        public async Task<bool> setDropdownSources()
        {
            await setActItemTypes();
            return true;
        }

        /// <summary>
        /// Points selContact and PageData at the same new empty record.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new AuthCore.Companies_Notifications();
            PageData = selContact;
        }

        /// <summary>
        /// Flips isVisEx whatever the checkbox value is, then forwards args.Checked with a fixed
        /// identifier string to the parent. The parent must supply expanderChanged, because it is
        /// invoked without a null check.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;
            expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            StateHasChanged();
        }

        /// <summary>
        /// All loading happens once, on the first render. The order matters: setDataForPage must
        /// fill PageData before loademailsList and loadsmssList split its strings.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                await loadActionList();

                await httpService.setToken();
                var enterpriseOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", enterpriseOptions);

                await httpService.setToken();
                var countryOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var country = await _httpClient.GetFromJsonAsync<AuthCore.Countries>("/GetCompanyCountry", countryOptions);
                countryID = country.CountryID;

                // isConfig is read only when the key exists; otherwise it keeps its default of
                // false.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    isConfig = await localStorage.GetItemAsync<bool>("isConfig");
                }

                await setDataForPage(selContact);
                await loademailsList();
                await loadsmssList();
                // Keeps notloaded true for a further 1.5 seconds after loading, before the render
                // that clears it.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        public async void setFocused(bool args)
        {
        }

        /// <summary>
        /// Wraps the result in a new ObservableCollection, so _jobTitles becomes a different
        /// instance after each call.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var jobTitles = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options);
            _jobTitles = new ObservableCollection<Job_Titles>(jobTitles);
        }

        /// <summary>
        /// The reload must finish before triggerBinding2 is called, so the dropdown receives the
        /// new collection instance rather than the old one.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }

        /// <summary>
        /// Like setJobTitles, this swaps in a new _regions instance that regionsDialogClosed then
        /// passes to regionDD.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var regions = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options);
            _regions = new ObservableCollection<Regions>(regions);
        }

        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }

        /// <summary>
        /// Replaces _departments with a new instance, which departmentsDialogClosed then passes to
        /// departmentDD.
        /// </summary>
        public async Task setDepartments()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var departments = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options);
            _departments = new ObservableCollection<Departments>(departments);
        }

        public async void actitemTypeDialogClosed(bool args)
        {
            await setActItemTypes();
        }

        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }

        private string OfficeEmailTE { get; set; }

        private string OfficeSMSTE { get; set; }

        /// <summary>
        /// An address is added only when it is non-empty and passes IsValidEmail; otherwise the
        /// toast is shown. No duplicate check is made, so the same address entered twice appears
        /// twice.
        /// </summary>
        private async void addData()
        {
            if (OfficeEmailTE != null && OfficeEmailTE != "" && IsValidEmail(OfficeEmailTE))
            {
                EmailsData.Add(new EmailData { Id = OfficeEmailTE, Text = OfficeEmailTE });
            }
            else
            {
                await ToastObj.ShowAsync();
            }

            if (EmailsData.Count > 0)
            {
                PageData.OfficeNotificationEmails = string.Join(";", EmailsData.Select(e => e.Id));
                OfficeEmailTE = "";
                StateHasChanged();
            }
        }

        /// <summary>
        /// Any non-empty text is accepted as an SMS entry; empty or null input shows the toast
        /// instead.
        /// </summary>
        private async void addDataSMS()
        {
            if (OfficeSMSTE != null && OfficeSMSTE != "")
            {
                SMSsData.Add(new SMSData { Id = OfficeSMSTE, Text = OfficeSMSTE });
            }
            else
            {
                await ToastObj.ShowAsync();
            }

            // Rejoins the numbers with ";" into PageData and clears the input box.
            if (SMSsData.Count > 0)
            {
                PageData.OfficeNotificationSMS = string.Join(";", SMSsData.Select(s => s.Id));
                OfficeSMSTE = "";
                StateHasChanged();
            }
        }

        /// <summary>
        /// Removes the first entry whose Id matches the argument. The item must be present, because
        /// FindIndex returns -1 otherwise and RemoveAt then throws.
        /// </summary>
        private async void OnDelete(EmailData listDataMode)
        {
            EmailsData.RemoveAt(EmailsData.ToList().FindIndex(e => e.Id == listDataMode.Id));

            if (EmailsData.Count > 0)
            {
                PageData.OfficeNotificationEmails = string.Join(";", EmailsData.Select(e => e.Id));
                OfficeEmailTE = "";
                StateHasChanged();
            }
            else
            {
                // Once the last entry is removed, the stored string is set to empty.
                PageData.OfficeNotificationEmails = "";
            }
        }

        /// <summary>
        /// Same flow as OnDelete, applied to the SMS list and PageData.OfficeNotificationSMS.
        /// </summary>
        private async void OnSMSDelete(SMSData listDataMode)
        {
            SMSsData.RemoveAt(SMSsData.ToList().FindIndex(s => s.Id == listDataMode.Id));

            if (SMSsData.Count > 0)
            {
                PageData.OfficeNotificationSMS = string.Join(";", SMSsData.Select(s => s.Id));
                OfficeSMSTE = "";
                StateHasChanged();
            }
            else
            {
                PageData.OfficeNotificationSMS = "";
            }
        }

        private async Task<bool> loademailsList()
        {
            if (PageData.OfficeNotificationEmails != null && PageData.OfficeNotificationEmails != "")
            {
                foreach (var email in PageData.OfficeNotificationEmails.Split(";"))
                {
                    EmailsData.Add(new EmailData { Id = email, Text = email });
                }
                StateHasChanged();
            }
            return true;
        }

        /// <summary>
        /// Same splitting as loademailsList, applied to the SMS numbers.
        /// </summary>
        private async Task<bool> loadsmssList()
        {
            if (PageData.OfficeNotificationSMS != null && PageData.OfficeNotificationSMS != "")
            {
                foreach (var number in PageData.OfficeNotificationSMS.Split(";"))
                {
                    SMSsData.Add(new SMSData { Id = number, Text = number });
                }
                StateHasChanged();
            }
            return true;
        }

        private bool IsValidEmail(string email)
        {
            try
            {
                var address = new MailAddress(email);
                return address.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts an E.164-style number: "+", a first digit from 1 to 9, then 1 to 14 more digits,
        /// so 2 to 15 digits in all. For example, "+441234567890" passes and "00441234567890"
        /// fails.
        /// </summary>
        private bool IsValidSMSNo(string sms)
        {
            string pattern = "^\\+[1-9]\\d{1,14}$";
            return Regex.Match(sms, pattern, RegexOptions.IgnoreCase).Success;
        }

        /// <summary>
        /// Ignores the event value and recomputes from PageData; a null flag counts as false.
        /// </summary>
        public async void checkRefSMS(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            customerSMSAl = PageData.InformCustomerSMS == true || PageData.InformSiteSMS == true;
            StateHasChanged();
        }

        /// <summary>
        /// True when either customer or site email informing is set on PageData.
        /// </summary>
        public async void checkRefEmail(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            customerEmailAl = PageData.InformCustomer == true || PageData.InformSite == true;
            StateHasChanged();
        }

        /// <summary>
        /// Releases only the JS object reference, leaving the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            ObjectReference?.Dispose();
        }

        /// <summary>
        /// Performs the same cleanup as Dispose: it clears every lookup collection and releases the
        /// object reference.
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
            ObjectReference?.Dispose();
        }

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
            ObjectReference?.Dispose();
        }

        /// <summary>
        /// Replaced wholesale by setActItemTypes and cleared on dispose.
        /// </summary>
        public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();

        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();

        private string ToastContentE1 { get; set; } = "Succesfully Saved";

        private string ToastContentE2 { get; set; } = "Error Saving";

        private string ToastContent { get; set; } = "Entered data is invalid";

        /// <summary>
        /// Fixed country options as ID and name pairs; cleared on dispose.
        /// </summary>
        private List<CountryListItem> rowCountryData = new List<CountryListItem>
        {
            new CountryListItem { ID = 1, Text = "Australia" },
            new CountryListItem { ID = 2, Text = "Canada" },
            new CountryListItem { ID = 4, Text = "United Kingdom" },
            new CountryListItem { ID = 3, Text = "USA" }
        };

        /// <summary>
        /// Starts as an empty record so handlers can read it before setDataSources replaces it.
        /// </summary>
        public AuthCore.Companies_Notifications PageData { get; set; } = new AuthCore.Companies_Notifications();

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool Checked { get; set; } = true;

        private string target { get; set; } = "#containerSpin";

        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();

        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();

        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();

        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();

        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();

        public string defVal = "";
        public string nameOfString = "";

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// Extra attribute that sets type="button"; a button inside a form with this type does not
        /// submit the form.
        /// </summary>
        private Dictionary<string, object> regAttr = new Dictionary<string, object>
        {
            { "type", "button" }
        };

        public bool viewSites = true;

        /// <summary>
        /// Stays true until the first-render load and its delay have finished.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Attributes that switch off autocorrect and spellcheck, and set autocomplete to
        /// new-password so browsers do not fill in saved values.
        /// </summary>
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>
        {
            { "class", "tooltip_style" },
            { "autocorrect", "off" },
            { "spellcheck", "false" },
            { "autocomplete", "new-password" }
        };

        /// <summary>
        /// Each entry uses the address as both Id and Text; Id is the value that is joined into
        /// PageData and matched on delete.
        /// </summary>
        public ObservableCollection<EmailData> EmailsData = new ObservableCollection<EmailData>();

        /// <summary>
        /// Each entry uses the number as both Id and Text, and Id is the value joined into
        /// PageData.OfficeNotificationSMS.
        /// </summary>
        public ObservableCollection<SMSData> SMSsData = new ObservableCollection<SMSData>();

        public class CountryListItem
        {
            #nullable enable
            public long ID { get; set; }
            public string? Text { get; set; }
        }

        public class EmailData
        {
            #nullable enable
            public string? Text { get; set; }
            public string? Id { get; set; }
        }

         public class SMSData
        {
            #nullable enable
            public string? Text { get; set; }
            public string? Id { get; set; }
        }
    }
}
