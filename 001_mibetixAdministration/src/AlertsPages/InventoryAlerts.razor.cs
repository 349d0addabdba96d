/*
 * Loads a company's notification settings from the server, lets the user edit low-stock alert
 * recipients and message templates, and saves them back with PUT /SaveCompanyNotifications.
 * Loading happens once, in the first OnAfterRenderAsync. That call fetches enterprise status, the
 * company country and invoice custom forms, then setDataForPage fills PageData, and only after
 * that are the email and SMS recipient collections rebuilt from it. PageData is the shared state:
 * its LowStockAlertEmailsList and LowStockAlertSMSList hold semicolon-joined recipients that
 * EmailsData and SMSsData mirror, and every add or delete rewrites the matching string. Template
 * edits are written into PageData by reflection and saved at once, while HandleValidSubmit saves
 * on form submit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;

using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;

using mibetix.shared.Helpers;
using System.Reflection;
using mibetix.shared.ModelsCore;
using System.Linq.Expressions;
using mibetix.shared.ModelsAuthCore;
using System.Text.Json;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;

using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;

using Syncfusion.Blazor.Spinner;

using Syncfusion.Blazor.Lists;

using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components.Web;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AlertsPages
{
    [Route("/Admin/AlertsPages/InventoryAlerts")]

    public partial class InventoryAlerts : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld; each
        /// checks for null first, so disposing before the first render does nothing.
        /// </summary>
        private DotNetObjectReference<InventoryAlerts> ObjectReference;
        public SfDropDownList<Guid?, InvoiceFormMethods> JobsOrderDD;
        public SfDropDownList<int, ReduceInvMethods> reduceonDD;
        /// <summary>
        /// ToastObjE1 is shown only after a successful form save; ToastObjE2 after any failed save,
        /// whether from the form or from a template dialog.
        /// </summary>
        SfToast ToastObjE1;
        SfToast ToastObjE2;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        SfButton editBut;
        SfListView<EmailData> EmailListBoxObj;
        SfListView<SMSData> SMSListBoxObj;

        /// <summary>
        /// Opened by editSMSTemplateInventory after renderSMS has been set and a render requested.
        /// </summary>
        SMSTemplateDialog sMSTemplateDialogInventory;


        /// <summary>
        /// Opened by editEmailTemplateInventory after renderEmail has been set and a render
        /// requested.
        /// </summary>
        EmailTemplateDialog emailTemplateDialogInventory;




        AlertDialog AlertDialogs;

        DropDownListField<Job_Titles> jobTitleDD;
        DropDownListField<Regions> regionDD;
        DropDownListField<Departments> departmentDD;
        SfDialog DialogObj;
        EditForm mainForm;
        SfCheckBox<bool> expanderCheckbox;
        SfDropDownList<long, CountryListItem> countryPicker;

        public Companies_Notifications pageDataEntity;

        public ValidationMessage<Companies_Notifications> valMessage;

        SfSpinner SpinnerObj;

        /// <summary>
        /// Shown by addData and addDataSMS when the typed address or number fails validation.
        /// </summary>
        SfToast ToastObj;
        /// <summary>
        /// httpService.setToken() is awaited before every request this component sends through
        /// _httpClient.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Copied into isVisEx only on the first render, so later changes to this parameter don't
        /// reach isVisEx.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; } = false;

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Copied into _isEditing each time parameters are set.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        /// <summary>
        /// Called by exvisCheckChanged with the new checked state and a fixed identifier string; it
        /// is invoked directly, so it must be set before the checkbox changes.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [Parameter] public Action<bool> tabRefresh { get; set; }


        public ObservableCollection<inheritenceData> inhData { get; set; }

        private bool _isEditing { get; set; } = false;

        private bool _isEnterprise { get; set; } = false;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; } = false;
        public bool isVisEx { get; set; } = false;


        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }


        private string textVal { get; set; }

        /// <summary>
        /// Makes the EditContext re-check one PageData field by name. NotifyFieldChanged lets
        /// field-level validators run, and NotifyValidationStateChanged then asks validation
        /// message components to re-render. A null field name does nothing, which also keeps
        /// FieldIdentifier's constructor from receiving null.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldIdentifier = new FieldIdentifier(PageData, fieldN);



                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }



        /// <summary>
        /// Text-box values for the next email address and SMS number to add.
        /// </summary>
        private string OfficeEmailTE { get; set; }
        private string OfficeSMSTE { get; set; }

        /// <summary>
        /// Adds the typed address to EmailsData when it is non-empty and passes IsValidEmail,
        /// otherwise shows ToastObj. Either way, if the list has entries, it rejoins every Id with
        /// semicolons into PageData.LowStockAlertEmailsList. Example: entries A and B give "A;B".
        /// </summary>
        private async void addData()
        {

            if (OfficeEmailTE != null && OfficeEmailTE != "" && IsValidEmail(OfficeEmailTE))
            {

                EmailsData.Add(new EmailData() { Id = OfficeEmailTE, Text = OfficeEmailTE });


            }
            else
            {
                await ToastObj.ShowAsync();
            }
            if (EmailsData.Count() > 0)
            {
                var listData = EmailsData.ToArray();
                string liststrdata = "";
                // The first Id starts the string and each later one is appended after a semicolon,
                // so no leading or trailing separator appears.
                for (int idx = 0; idx < listData.Count(); idx++)
                {
                    if (idx == 0)
                    {
                        liststrdata = listData[idx].Id;
                    }
                    else
                    {
                        liststrdata = liststrdata + ";" + listData[idx].Id;
                    }
                }
                PageData.LowStockAlertEmailsList = liststrdata;
                StateHasChanged();

            }

        }

        /// <summary>
        /// Works like addData for numbers checked by IsValidSMSNo, writing
        /// PageData.LowStockAlertSMSList, and clears the number box after rejoining.
        /// </summary>
        private async void addDataSMS()
        {

            if (OfficeSMSTE != null && OfficeSMSTE != "" && IsValidSMSNo(OfficeSMSTE))
            {

                SMSsData.Add(new SMSData() { Id = OfficeSMSTE, Text = OfficeSMSTE });


            }
            else
            {
                await ToastObj.ShowAsync();
            }
            if (SMSsData.Count() > 0)
            {
                var listData = SMSsData.ToArray();
                string liststrdata = "";
                for (int idx = 0; idx < listData.Count(); idx++)
                {
                    if (idx == 0)
                    {
                        liststrdata = listData[idx].Id;
                    }
                    else
                    {
                        liststrdata = liststrdata + ";" + listData[idx].Id;
                    }
                }
                PageData.LowStockAlertSMSList = liststrdata;
                OfficeSMSTE = "";

                StateHasChanged();

            }

        }

        /// <summary>
        /// Removes the first EmailsData entry whose Id matches the deleted item, then rebuilds
        /// LowStockAlertEmailsList as addData does. When nothing remains, the string becomes empty
        /// rather than null, and that path requests no re-render.
        /// </summary>
        private async void OnDelete(EmailData listDataMode)
        {
            EmailsData.RemoveAt(EmailsData.ToList().FindIndex(e => e.Id == listDataMode.Id));
            if (EmailsData.Count() > 0)
            {


                var listData = EmailsData.ToArray();
                string liststrdata = "";
                for (int idx = 0; idx < listData.Count(); idx++)
                {
                    if (idx == 0)
                    {
                        liststrdata = listData[idx].Id;
                    }
                    else
                    {
                        liststrdata = liststrdata + ";" + listData[idx].Id;
                    }
                }
                PageData.LowStockAlertEmailsList = liststrdata;
                OfficeEmailTE = "";
                StateHasChanged();
            }
            else
            {
                PageData.LowStockAlertEmailsList = "";
            }
        }
        /// <summary>
        /// Does for SMSsData and LowStockAlertSMSList what OnDelete does for emails.
        /// </summary>
        private async void OnSMSDelete(SMSData listDataMode)
        {
            SMSsData.RemoveAt(SMSsData.ToList().FindIndex(e => e.Id == listDataMode.Id));
            if (SMSsData.Count() > 0)
            {


                var listData = SMSsData.ToArray();
                string liststrdata = "";
                for (int idx = 0; idx < listData.Count(); idx++)
                {
                    if (idx == 0)
                    {
                        liststrdata = listData[idx].Id;
                    }
                    else
                    {
                        liststrdata = liststrdata + ";" + listData[idx].Id;
                    }
                }
                PageData.LowStockAlertSMSList = liststrdata;

                OfficeSMSTE = "";
                StateHasChanged();
            }
            else
            {
                PageData.LowStockAlertSMSList = "";
            }
        }

        /// <summary>
        /// Splits LowStockAlertEmailsList on semicolons and appends one entry per piece, using the
        /// piece as both Id and Text; this is the reverse of the join in addData. It appends
        /// without clearing EmailsData, so it relies on being called once, after PageData is loaded
        /// in the first render. A null or empty string adds nothing, and the result is always true.
        /// </summary>
        private async Task<bool> loademailsList()
        {
            if (PageData.LowStockAlertEmailsList != null && PageData.LowStockAlertEmailsList != "")
            {
                List<EmailData> emailData = new List<EmailData>();
                var emailsbyr = PageData.LowStockAlertEmailsList.Split(";");
                for (int emails = 0; emails < emailsbyr.Count(); emails++)
                {


                    EmailsData.Add(new EmailData() { Id = emailsbyr[emails], Text = emailsbyr[emails] });


                }


                StateHasChanged();

            }


            return true;
        }



        /// <summary>
        /// Does for LowStockAlertSMSList and SMSsData what loademailsList does for emails.
        /// </summary>
        private async Task<bool> loadsmssList()
        {
            if (PageData.LowStockAlertSMSList != null && PageData.LowStockAlertSMSList != "")
            {
                List<SMSData> SMSData = new List<SMSData>();
                var SMSbyr = PageData.LowStockAlertSMSList.Split(";");
                for (int smsn = 0; smsn < SMSbyr.Count(); smsn++)
                {


                    SMSsData.Add(new SMSData() { Id = SMSbyr[smsn], Text = SMSbyr[smsn] });


                }


                StateHasChanged();

            }


            return true;
        }
        /// <summary>
        /// Accepts a value only if MailAddress can parse it and the parsed Address equals the input
        /// exactly. A form carrying a display name, such as Name &lt;address&gt;, is therefore
        /// rejected, because Address holds only the bare part. A parse failure throws inside
        /// MailAddress and is turned into false.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Requires a leading plus, a first digit from 1 to 9 and then 1 to 14 more digits, so 2 to
        /// 15 digits in all. Spaces, dashes or a leading 00 fail. Example: a plus followed by 11
        /// digits passes; a plus followed by 16 digits fails.
        /// </summary>
        private bool IsValidSMSNo(string sms)
        {
            string str = @"^\+[1-9]\d{1,14}$";//RegEx for international number

            Regex rgx = new Regex(str, RegexOptions.IgnoreCase);

            if (rgx.Match(sms).Success)
            {
                return true;
            }



            return false;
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
        /// Replaces _actItemTypes with the list from GET /GetActItemTypes. The serializer options
        /// repeated on every call in this class keep property names case-sensitive and honour
        /// $id/$ref reference metadata through ReferenceHandler.Preserve.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();
            _actItemTypes = await _httpClient!.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes",
                   new JsonSerializerOptions
                   {
                       PropertyNameCaseInsensitive = false,
                       ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                       MaxDepth = 128
                   });


        }


        /// <summary>
        /// Reloads activity item types after their dialog closes.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();

        }

        public async void taxcodesDialogClosed(bool args)
        {


        }


        /// <summary>
        /// Runs on a valid form submit and sends the whole PageData with PUT
        /// /SaveCompanyNotifications.
        /// </summary>
        private async void HandleValidSubmit()
        {

            //save data

            await httpService.setToken();
            bool saved;
            try
            {
                var PageDataresponse = await _httpClient.PutAsJsonAsync<Companies_Notifications>("/SaveCompanyNotifications",
                           PageData, new JsonSerializerOptions
                           {
                               PropertyNameCaseInsensitive = false,
                               ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                               MaxDepth = 128
                           });

                // The server answers with a bare bool; an error status or false shows the orange-red
                // error toast, true the green success toast.
                saved = PageDataresponse.IsSuccessStatusCode && await PageDataresponse.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            }
            catch (Exception)
            {
                // Network, status or deserialization exceptions are folded into false, so a
                // failure ends in the error toast instead of escaping this async void handler.
                saved = false;
            }
            if (!saved)
            {
                await ToastObjE2.ShowAsync();
            }
            else
            {
                await ToastObjE1.ShowAsync();
            }

            //save data end

            System.Console.WriteLine("OnValidSubmit");
        }

        private async void HandleInValidSubmit()
        {

            System.Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Only records that Enter was pressed, in avoidSaveOnEnter; other keys leave the flag as
        /// it is.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }

        [Parameter] public bool ExpanderChangedd { get; set; } = false;
        [Parameter] public Companies_Notifications selContact { get; set; }


        protected override async Task OnInitializedAsync()
        {



        }

        /// <summary>
        /// Appends the two action menu entries; it is called only from the first render, so they
        /// are added once.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data", });
            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo", });
            StateHasChanged();
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Android or iOS, and on other platforms when openInNewTab is true, the link is opened
        /// through ScreenSizeJSInterop.openLink. Otherwise NavigationManager navigates within the
        /// app without forcing a reload and without replacing the history entry.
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
                    NavigationManager.NavigateTo(url, false, false);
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
        /// Clears CustomersSuppliers, loads activity item types, then loads PageData; the first
        /// render reads PageData only after this returns.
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
        /// Replaces PageData with the object from GET /GetAllCompanyNotifications. The alert flags
        /// and recipient lists built later in the first render all read this object, so it must
        /// finish first.
        /// </summary>
        public async Task<bool> setDataSources()
        {

            await httpService.setToken();
            PageData = await _httpClient!.GetFromJsonAsync<Companies_Notifications>("/GetAllCompanyNotifications",
                     new JsonSerializerOptions
                     {
                         PropertyNameCaseInsensitive = false,
                         ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                         MaxDepth = 128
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
        /// Points selContact and PageData at one new empty object, so edits through either
        /// reference show in both.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies_Notifications();
            PageData = selContact;
        }


        /// <summary>
        /// Flips isVisEx rather than reading it from args, then passes args.Checked and a fixed
        /// identifier string to expanderChanged.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            this.isVisEx = !this.isVisEx;
            expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");

            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                // Everything below runs only after the first render, so the page first shows with
                // default, empty data and notloaded still true.
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;

                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                await loadActionList();

                await httpService.setToken();
                _isEnterprise = await _httpClient!.GetFromJsonAsync<bool>("/GetIsEnterprise",
                   new JsonSerializerOptions
                   {
                       PropertyNameCaseInsensitive = false,
                       ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                       MaxDepth = 128
                   });

                await httpService.setToken();
                var country = await _httpClient!.GetFromJsonAsync<Countries>("/GetCompanyCountry",
                   new JsonSerializerOptions
                   {
                       PropertyNameCaseInsensitive = false,
                       ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                       MaxDepth = 128
                   });


                // countryID is a long, matching the key type of CountryListItem.ID used by the
                // country dropdown.
                countryID = country.CountryID;

                await httpService.setToken();
                List<CustomFormDetails> invF = await _httpClient!.GetFromJsonAsync<List<CustomFormDetails>>("/GetSalesInvoiceCustomFormsAlerts",
                  new JsonSerializerOptions
                  {
                      PropertyNameCaseInsensitive = false,
                      ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                      MaxDepth = 128
                  });
                // Each custom form becomes one invForms entry, with FormID as ID and TitleText as
                // Text; entries are appended, so this relies on running once.
                foreach (var item in invF)
                {
                    invForms.Add(new InvoiceFormMethods() { ID = item.FormID, Text = item.TitleText });
                }



                // isConfig is read only when the key exists; otherwise it keeps its default of
                // false.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {

                    isConfig = await localStorage.GetItemAsync<bool>("isConfig");
                }


                await setDataForPage(selContact);

                // The email block is enabled when either the customer flag or the site flag is
                // true, and a null flag counts as false. Example: InformCustomer null and
                // InformSite true gives true. checkRefEmail and checkRefSMS recompute these flags
                // the same way when the switches change.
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

                // Recipient lists are rebuilt from PageData only after setDataForPage has replaced
                // it.
                await loademailsList();
                await loadsmssList();

                // notloaded turns false only after this fixed 1.5-second wait following the loads,
                // and the final StateHasChanged shows the result.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();

            }
        }



        /// <summary>
        /// Recomputes customerSMSAl from the two SMS flags in PageData rather than from args.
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
        /// Recomputes customerEmailAl from the two email flags in PageData rather than from args.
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
        /// These two flags are true when either the customer flag or the site flag for that channel
        /// is true in PageData; they are set by the first render and by checkRefEmail and
        /// checkRefSMS.
        /// </summary>
        private bool customerEmailAl = false;
        private bool customerSMSAl = false;

        /// <summary>
        /// Set to true by keypressH when Enter is pressed.
        /// </summary>
        private bool avoidSaveOnEnter = false;

        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;

        /// <summary>
        /// Sets renderEmail and requests a render through InvokeAsync before calling openDialog on
        /// emailTemplateDialogInventory; outside Android and iOS it waits one second between the
        /// two. emailTemplateDialogClosed takes the same propName and subName to write the edited
        /// text back.
        /// </summary>
        public async void editEmailTemplateInventory(string editEmailTemplate, string propName, string subName, string subject)
        {
            renderEmail = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            await emailTemplateDialogInventory.openDialog(editEmailTemplate, 1, propName, subName, subject);

            StateHasChanged();
        }


        /// <summary>
        /// Works like editEmailTemplateInventory for the SMS dialog, without a subject.
        /// </summary>
        public async void editSMSTemplateInventory(string editSMSTemplate, string propName)
        {
            renderSMS = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            await sMSTemplateDialogInventory.openDialog(editSMSTemplate, 1, propName);

            StateHasChanged();
        }


        /// <summary>
        /// Wraps the fetched list in a new ObservableCollection, so jobtitlesDialogClosed has to
        /// hand the new instance to the dropdown through triggerBinding2.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();

            List<Job_Titles> jt = await _httpClient!.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles",
                     new JsonSerializerOptions
                     {
                         PropertyNameCaseInsensitive = false,
                         ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                         MaxDepth = 128
                     });

            _jobTitles = new ObservableCollection<Job_Titles>(jt);
        }

        /// <summary>
        /// Refetches job titles after their dialog closes and passes the new collection to the
        /// dropdown; regionsDialogClosed and departmentsDialogClosed do the same for their lists.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }

        public async Task setRegions()
        {
            await httpService.setToken();

            List<Regions> jt = await _httpClient!.GetFromJsonAsync<List<Regions>>("/GetRegions",
                     new JsonSerializerOptions
                     {
                         PropertyNameCaseInsensitive = false,
                         ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                         MaxDepth = 128
                     });

            _regions = new ObservableCollection<Regions>(jt);
        }

        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }


        public async Task setDepartments()
        {
            await httpService.setToken();
            List<Departments> jt = await _httpClient!.GetFromJsonAsync<List<Departments>>("/GetDepartments",
                     new JsonSerializerOptions
                     {
                         PropertyNameCaseInsensitive = false,
                         ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                         MaxDepth = 128
                     });

            _departments = new ObservableCollection<Departments>(jt);
        }

        /// <summary>
        /// Writes the template text into the PageData property named by propName and the subject
        /// into the one named by subName, both looked up by reflection. Both names must therefore
        /// be public properties of Companies_Notifications.
        /// </summary>
        public async void emailTemplateDialogClosed(bool args, string text, string propName, string subName, string subject)
        {

            typeof(Companies_Notifications).GetProperty(propName).SetValue(PageData, text);
            typeof(Companies_Notifications).GetProperty(subName).SetValue(PageData, subject);
            // The whole PageData, including any unsaved switch or recipient changes, is saved as
            // soon as a template dialog closes, not only on the Save button. An error status or a
            // false result shows the orange-red error toast.
            await httpService.setToken();
            bool saved;
            try
            {
                var response = await _httpClient.PutAsJsonAsync<mibetix.shared.ModelsAuthCore.Companies_Notifications>("/SaveCompanyNotifications",
                           PageData, new JsonSerializerOptions
                           {
                               PropertyNameCaseInsensitive = false,
                               ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                               MaxDepth = 128
                           });


                saved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            }
            catch (Exception)
            {
                saved = false;
            }
            // Success shows no toast here, unlike HandleValidSubmit.
            if (!saved)
            {
                await ToastObjE2.ShowAsync();
            }
        }

        /// <summary>
        /// Works like emailTemplateDialogClosed but sets only the message text, since SMS templates
        /// carry no subject.
        /// </summary>
        public async void sMSTemplateDialogClosed(bool args, string text, string propName)
        {

            typeof(Companies_Notifications).GetProperty(propName).SetValue(PageData, text);

            await httpService.setToken();
            bool saved;
            try
            {
                var response = await _httpClient.PutAsJsonAsync<mibetix.shared.ModelsAuthCore.Companies_Notifications>("/SaveCompanyNotifications",
                           PageData, new JsonSerializerOptions
                           {
                               PropertyNameCaseInsensitive = false,
                               ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                               MaxDepth = 128
                           });


                saved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            }
            catch (Exception)
            {
                saved = false;
            }
            if (!saved)
            {
                await ToastObjE2.ShowAsync();
            }
        }
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }



        /// <summary>
        /// True until the first render finishes loading and its 1.5-second wait ends.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Disposes only ObjectReference and leaves the collections intact, unlike Dispose and
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public List<Activities_Items_Types> _actItemTypes { get; set; } = new();



        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new();

        /// <summary>
        /// Extra input attributes: a CSS class plus hints asking the browser not to autocorrect,
        /// spell-check or autofill the field.
        /// </summary>
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
        {
           {"class","tooltip_style"},
           { "autocorrect", "off" },
           { "spellcheck", "false" },
           { "autocomplete", "new-password" }
        };

        private string ToastContentE1 { get; set; } = "Succesfully Saved";

        private string ToastContentE2 { get; set; } = "Error Saving";

        /// <summary>
        /// Each entry's Id and Text hold the same address or number; Id is what gets joined into
        /// PageData and matched on delete.
        /// </summary>
        public ObservableCollection<EmailData> EmailsData = new ObservableCollection<EmailData>();
        public ObservableCollection<SMSData> SMSsData = new ObservableCollection<SMSData>();

        public class EmailData
        {

            public string Text { get; set; }

            public string Id { get; set; }
        }

        public class SMSData
        {

            public string Text { get; set; }

            public string Id { get; set; }
        }

        /// <summary>
        /// Filled on the first render from GET /GetSalesInvoiceCustomFormsAlerts.
        /// </summary>
        public ObservableCollection<InvoiceFormMethods> invForms = new ObservableCollection<InvoiceFormMethods>();

        public class InvoiceFormMethods
        {
            public Guid? ID { get; set; }

            public string Text { get; set; }
        }

        /// <summary>
        /// Listed alphabetically by Text, which is why the IDs run 1, 2, 4, 3; Dispose and
        /// DisposeAsync clear it.
        /// </summary>
        private List<CountryListItem> rowCountryData = new List<CountryListItem>(
          new List<CountryListItem>() {
              new()
              {
                  ID = 1,
                  Text= "Australia"
              },
              new()
              {
                  ID = 2,
                  Text= "Canada"
              },
              new()
              {
                  ID = 4,
                  Text= "United Kingdom"
              },
              new()
              {
                  ID = 3,
                  Text= "USA"
              }
          }

          );

        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }

        private string ToastContent { get; set; } = "Entered data is invalid";


        /// <summary>
        /// type "button" keeps the button it is applied to from submitting the enclosing form,
        /// since a button's default type is submit.
        /// </summary>
        private Dictionary<string, object> regAttr = new()
        {
            { "type", "button" }
        };


        /// <summary>
        /// Starts as an empty object and is replaced by setDataSources. Recipient strings, alert
        /// flags and templates all live here, and the whole object is sent on each save.
        /// </summary>
        public Companies_Notifications PageData { get; set; } = new Companies_Notifications();


        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool Checked { get; set; } = true;

        /// <summary>
        /// CSS id selector for the element the spinner covers.
        /// </summary>
        private string target { get; set; } = "#containerSpin";

        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new();

        public ObservableCollection<Regions> _regions { get; set; } = new();

        public ObservableCollection<Departments> _departments { get; set; } = new();

        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new();



        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new();



        public string defVal = "";

        public string nameOfString = "";

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new();

        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new();


        public bool isConfig { get; set; } = false;
        public long countryID { get; set; } = 0;

        /// <summary>
        /// Set when a template dialog is first opened and not reset afterwards in this class.
        /// </summary>
        public bool renderEmail { get; set; } = false;

        public bool renderSMS { get; set; } = false;


        /// <summary>
        /// Clears every list the component holds and disposes ObjectReference; DisposeAsync below
        /// repeats the same steps, so either path leaves the component in the same state.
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
    }
}
