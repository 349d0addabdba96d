/*
 * Builds an admin page, in code rather than markup, where the company's project-completion alerts
 * are switched on or off per recipient group for email and SMS, and where their templates are
 * edited. Nothing loads until the first render: OnAfterRenderAsync fetches the enterprise flag and
 * the company country, reads isConfig from local storage, then calls setDataForPage, which loads
 * activity item types and the Companies_Notifications record into PageData, and only after a fixed
 * delay clears notloaded so the form replaces the skeleton. The switches write straight into
 * PageData, and the Save button submits the EditForm so that HandleValidSubmit PUTs the whole
 * record. Each template button first sets renderEmail or renderSMS so its dialog gets rendered and
 * its reference captured, then opens it; the dialog's close callback writes the text back into
 * PageData by property name and PUTs the record again. Every request first awaits
 * httpService.setToken, and a failed save shows the error toast.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.ObjectModel;
using System.Net.Http.Json;

using System.Text.Json;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.shared.ModelsAuthCore;
using System.Linq.Expressions;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.LocalStorage;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Forms;
using Accelist.FluentValidation.Blazor;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Spinner;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AlertsPages
{
    [Route("/Admin/AlertsPages/ProjectAlerts")]
    public class ProjectAlerts : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Every HTTP call in this component first awaits setToken on this service and then sends
        /// its request through the injected _httpClient.
        /// </summary>
        [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }


        /// <summary>
        /// Cascading values are matched by the Name given here, so an ancestor must cascade under
        /// exactly "renameFields" (or "regionalVocab" below) for these to be filled.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }





        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp? ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string? layoutID { get; set; }
        /// <summary>
        /// Cascaded under the name "_isEditing". OnParametersSetAsync copies it into the private
        /// _isEditing on every parameter pass, and the render tree reads only the copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        /// <summary>
        /// exvisCheckChanged calls this with the switch's checked value and a fixed identifier
        /// string, passed unchanged.
        /// </summary>
        [Parameter] public Action<bool, string>? expanderChanged { get; set; }
        [Parameter] public Action<bool>? tabRefresh { get; set; }

        public ObservableCollection<inheritenceData> inhData { get; set; }

        private bool _isEditing { get; set; }
        private bool _isEnterprise { get; set; }



        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }


        [Parameter] public Action<bool>? contactCreated { get; set; } = null;



        [Inject] public ILocalStorageService localStorage { get; set; }



        /// <summary>
        /// Created once on the first render. Dispose and DisposeOld both release it.
        /// </summary>
        DotNetObjectReference<ProjectAlerts> ObjectReference;







        public bool firstNameField { get; set; }

        /// <summary>
        /// Starts from the isVisExp parameter on the first render. After that, exvisCheckChanged
        /// flips it on each change event.
        /// </summary>
        public bool isVisEx { get; set; }
        void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }



        public SfDropDownList<int, ReduceInvMethods>? reduceonDD;
        public SfDropDownList<int?, TaxCodes>? TaxCodeDD;








        private SfButton editBut;

        private SfToast ToastObjE;

        /// <summary>
        /// Filled by loadActionList on the first render with two menu entries. Dispose empties it.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();
        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();
        string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Passed as the Content of the error toast built in BuildRenderTree, so this text is what
        /// a failed save shows.
        /// </summary>
        string ToastContentE { get; set; } = "Error Saving";

        /// <summary>
        /// Captured only while renderSMS is true. It stays null until the render after
        /// editSMSTemplateProjects sets that flag, which is why that method re-renders and waits
        /// before opening it.
        /// </summary>
        SMSTemplateDialog? sMSTemplateDialogProjects;
        /// <summary>
        /// Captured only while renderEmail is true. It stays null until editEmailTemplateProjects
        /// has set the flag and the component has re-rendered.
        /// </summary>
        EmailTemplateDialog? emailTemplateDialogProjects;

        /// <summary>
        /// The alert dialog is rendered on every pass, so this reference is set after the first
        /// render. Its close callback only re-renders.
        /// </summary>
        AlertDialog? AlertDialogs;

        DropDownListField<shared.ModelsCore.Job_Titles> jobTitleDD;
        DropDownListField<mibetix.shared.ModelsCore.Regions> regionDD;
        DropDownListField<mibetix.shared.ModelsCore.Departments> departmentDD;

        /// <summary>
        /// Builds a FieldIdentifier for the named property on PageData and raises field-changed,
        /// then validation-state-changed, on the given EditContext. Validators attached to that
        /// context re-check the field and the displayed messages refresh. A null field name does
        /// nothing.
        /// </summary>
        public async void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var field = new Microsoft.AspNetCore.Components.Forms.FieldIdentifier(PageData, fieldN);
                if (field.FieldName != null)
                {



                    if (field.Model != null)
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
        /// Reloads the activity item types from the server and replaces _actItemTypes with the
        /// returned list.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();
            var ct = new CancellationToken();

            // Preserve makes the reader resolve the $id/$ref/$values metadata the server is
            // expected to emit. Case-sensitive matching means JSON names must match the C#
            // property casing exactly. The same settings are repeated for every request in this
            // class.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };
            _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options, ct);

        }

        /// <summary>
        /// Closing the activity types dialog reloads the list, so types added in the dialog appear
        /// without reloading the page.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();
        }

        public async void taxcodesDialogClosed(bool args)
        {
        }



        /// <summary>
        /// Runs from the EditForm's OnValidSubmit, only after the attached validators pass. It
        /// sends the whole PageData record in one PUT.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            var ct = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };

            bool succ;
            try
            {
                var req = await _httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, options, ct);
                // The && short-circuits. With an error status such as 500, the body is never read
                // and succ is false; with 200 and a body of true, succ is true.
                succ = req.IsSuccessStatusCode && await req.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                // Network failures and a body that is not a JSON bool both land here and count as
                // a failed save.
                succ = false;
            }
            // An error status, a false reply or a request that fails shows the error toast. A true
            // reply shows nothing.
            if (succ == false)
            {
                await ToastObjE.ShowAsync();
            }
            // Logged whichever way the save went.
            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Runs from OnInvalidSubmit when validation fails. Nothing is sent; the messages appear
        /// through the ValidationSummary rendered in the form.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }




        bool avoidSaveOnEnter = false;

        /// <summary>
        /// Attached to the EditForm's onkeypress. It sets avoidSaveOnEnter when the key is Enter
        /// and never resets the flag; the key itself is not cancelled here.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }




        //Parameters
        [Parameter]
        public bool isVisExp { get; set; }
        public bool isLookingUp;
        [Parameter]
        public bool ExpanderChangedd { get; set; }


        /// <summary>
        /// clearDataSource replaces this parameter and PageData with one shared new empty record.
        /// </summary>
        [Parameter]
        public Companies_Notifications selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Appends rather than replaces, so each call adds the same two entries again. It runs
        /// once, on the first render.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Change Logo" });
            StateHasChanged();
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On Android or iOS, or when openInNewTab is set, it opens the link through a fresh
        /// ScreenSizeJSInterop with the "_self" target. Otherwise it uses in-app navigation with no
        /// forced reload.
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
                NavigationManager.NavigateTo(url, false);
            }
        }
        public async void tabSelected()
        {


        }
        public async void tabSelectedReload()
        {






        }




        /// <summary>
        /// Empties CustomersSuppliers, then loads the dropdown sources before the page record. It
        /// returns true once both finish; any request failure throws to the caller instead of
        /// returning false.
        /// </summary>
        public async Task<bool> setDataForPage(Companies_Notifications selectedContacts)
        {
            CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();
            return true;
        }

        /// <summary>
        /// Runs on every parameter update, so a change to the cascaded isEditing shows or hides the
        /// Save button on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        private string textVal { get; set; }

        /// <summary>
        /// Replaces PageData with a new object deserialized from the server. The EditForm is bound
        /// to PageData, so the next render passes it a new model, and EditForm then builds a fresh
        /// EditContext for it.
        /// </summary>
        public async Task<bool> setDataSources()
        {



            await httpService.setToken();
            var ct = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };

            PageData = await _httpClient.GetFromJsonAsync<Companies_Notifications>("/GetAllCompanyNotifications", options, ct);
            StateHasChanged();
            return true;


        }

        /// <summary>
        /// Only the activity item types are loaded here. Job titles, regions and departments load
        /// only when their dialog-closed handlers run.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setActItemTypes();
            return true;
        }

        /// <summary>
        /// The one notifications record behind the page. Switches bind to its nullable bool
        /// properties, the template editors write into its string properties by name, and each save
        /// sends the whole object.
        /// </summary>
        public Companies_Notifications PageData { get; set; } = new Companies_Notifications();

        public void clearDataSource()
        {


            selContact = new Companies_Notifications();
            PageData = selContact;

        }
        /// <summary>
        /// Toggles isVisEx rather than copying args.Checked, so it stays in step with the switch
        /// only while each change fires exactly once. It then reports the new checked value to the
        /// parent.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;
            expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");

            StateHasChanged();

        }



        /// <summary>
        /// True when InformCustomer or InformSite is true. A null counts as false: InformCustomer
        /// null and InformSite true gives true; both null gives false.
        /// </summary>
        private bool customerEmailAl = false;

        /// <summary>
        /// The SMS counterpart, derived from InformCustomerSMS and InformSiteSMS with the same
        /// null-as-false rule.
        /// </summary>
        private bool customerSMSAl = false;

        /// <summary>
        /// All loading happens here rather than in OnInitializedAsync, so the first render always
        /// shows the skeleton. The steps run in sequence, and any request that throws ends the
        /// method before notloaded is cleared, leaving the skeleton in place.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                // The parameter is read once here. Later changes to isVisExp do not reach isVisEx.
                isVisEx = isVisExp;



                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");

                await loadActionList();



                await httpService.setToken();



                var ctn = new CancellationToken();

                JsonSerializerOptions optionsn = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128

                };
                // Read into _isEnterprise once per component instance.
                bool act = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", optionsn, ctn);
                _isEnterprise = act;


                await httpService.setToken();



                var ctnName = new CancellationToken();

                JsonSerializerOptions optionsName = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128

                };
                Countries companyCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", optionsName, ctnName);
               
                // Only the CountryID of the returned company country is kept, in countryID.
                countryID = companyCountry.CountryID;

                // When the key is absent, isConfig keeps its default of false.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    bool config = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = config;
                }

                // PageData must be loaded before the two flag checks below, which read its
                // properties.
                await setDataForPage(selContact);

                // Derives customerEmailAl from the freshly loaded record. checkRefEmail repeats
                // the same test when a switch changes.
                if ((PageData.InformCustomer.HasValue && PageData.InformCustomer.Value == true) || (PageData.InformSite.HasValue && PageData.InformSite.Value == true))
                {
                    customerEmailAl = true;
                }
                else
                {
                    customerEmailAl = false;
                }


                if ((PageData.InformCustomerSMS.HasValue && PageData.InformCustomerSMS.Value == true) || (PageData.InformSiteSMS.HasValue && PageData.InformSiteSMS.Value == true))
                {
                    customerSMSAl = true;
                }
                else
                {
                    customerSMSAl = false;
                }

                // A fixed 1.5-second pause with the skeleton still showing, before the form is
                // revealed.
                await Task.Delay(1500);


                notloaded = false;
                // Needed because Blazor does not re-render after OnAfterRenderAsync on its own;
                // without it the skeleton would remain until some other event.
                StateHasChanged();
            }
        }
        /// <summary>
        /// Ignores the event value and recomputes customerSMSAl from PageData, so the result
        /// depends only on the record's current InformCustomerSMS and InformSiteSMS.
        /// </summary>
        public async void checkRefSMS(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if ((PageData.InformCustomerSMS.HasValue && PageData.InformCustomerSMS.Value == true) || (PageData.InformSiteSMS.HasValue && PageData.InformSiteSMS.Value == true))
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
        /// Email counterpart of checkRefSMS, recomputing customerEmailAl from InformCustomer and
        /// InformSite.
        /// </summary>
        public async void checkRefEmail(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if ((PageData.InformCustomer.HasValue && PageData.InformCustomer.Value == true) || (PageData.InformSite.HasValue && PageData.InformSite.Value == true))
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




        public bool renderEmail;

        /// <summary>
        /// Setting renderEmail adds the EmailTemplateDialog to the render tree, and
        /// InvokeAsync(StateHasChanged) renders it so its reference is captured. On non-mobile
        /// platforms it then waits one second before calling openDialog. The flag is never cleared,
        /// so the dialog stays in the tree once opened.
        /// </summary>
        public async void editEmailTemplateProjects(string editEmailTemplate, string propName, string subName, string subject)
        {

            renderEmail = true;
            await this.InvokeAsync(this.StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            // propName and subName are property names of Companies_Notifications.
            // emailTemplateDialogClosed sets them by reflection, so they must match exactly; for
            // example "InformOfficeOfCompleteProjectTemplate" and its "...Subject" partner.
            await emailTemplateDialogProjects.openDialog(editEmailTemplate, 0, propName, subName, subject);
            StateHasChanged();



        }






        public bool renderSMS;

        /// <summary>
        /// Same sequence as the email editor: set renderSMS, render, wait one second except on
        /// Android or iOS, then open with the current text and the property name to write back to.
        /// </summary>
        public async void editSMSTemplateProjects(string editSMSTemplate, string propName)
        {
            renderSMS = true;
            await this.InvokeAsync(this.StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            await sMSTemplateDialogProjects.openDialog(editSMSTemplate, 0, propName);
            StateHasChanged();

        }

        /// <summary>
        /// Builds a new ObservableCollection from the reply and replaces _jobTitles with it, rather
        /// than refilling the old instance.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            var ct = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var jtitles = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, ct);
            _jobTitles = new ObservableCollection<Job_Titles>(jtitles);
        }
        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        /// <summary>
        /// After reloading, it hands the newly built collection to the job-title dropdown field,
        /// because the field does not see the replaced property on its own.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();



            jobTitleDD.triggerBinding2(_jobTitles);
        }

        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();

        /// <summary>
        /// Same pattern as setJobTitles: fetch, then replace _regions with a new collection.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();
            var ct = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var jtitles = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, ct);
            _regions = new ObservableCollection<Regions>(jtitles);
        }

        public async void regionsDialogClosed(bool args)
        {
            await setRegions();



            regionDD.triggerBinding2(_regions);
        }

        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Same pattern again for departments, replacing _departments.
        /// </summary>
        public async Task setDepartments()
        {
            await httpService.setToken();
            var ct = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var jtitles = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, ct);
            _departments = new ObservableCollection<Departments>(jtitles);
        }

        /// <summary>
        /// Writes the edited text into the property named propName and the subject into the one
        /// named subName, using reflection. GetProperty matches public instance properties by
        /// exact, case-sensitive name, and a name that does not exist gives null and throws before
        /// anything is sent. The record is then PUT at once, without the form's validation.
        /// </summary>
        public async void emailTemplateDialogClosed(bool args, string text, string propName, string subName, string subject)
        {
            PageData.GetType().GetProperty(propName).SetValue(PageData, text, null);
            PageData.GetType().GetProperty(subName).SetValue(PageData, subject, null);


            await httpService.setToken();
            var ct = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };
            bool succ;
            try
            {
                var req = await _httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, options, ct);
                // The server's bool reply is read here. An error status or a false reply shows the
                // error toast; a true reply shows nothing.
                succ = req.IsSuccessStatusCode && await req.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                // Any exception from the PUT or from reading the reply counts as a failed save.
                succ = false;
            }
            if (succ == false)
            {
                await ToastObjE.ShowAsync();
            }

        }

        /// <summary>
        /// SMS counterpart: only the text property is set by reflection before the same immediate
        /// PUT and error-toast handling.
        /// </summary>
        public async void sMSTemplateDialogClosed(bool args, string text, string propName)
        {
            PageData.GetType().GetProperty(propName).SetValue(PageData, text, null);


            await httpService.setToken();
            var ct = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };
            bool succ;
            try
            {
                var req = await _httpClient.PutAsJsonAsync("/SaveCompanyNotifications", PageData, options, ct);
                succ = req.IsSuccessStatusCode && await req.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                succ = false;
            }
            if (succ == false)
            {
                await ToastObjE.ShowAsync();
            }

        }


        /// <summary>
        /// Reloads departments and passes the new collection to the department dropdown field.
        /// </summary>
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();

            departmentDD.triggerBinding2(_departments);
        }

        private SfDialog DialogObj;


        private EditForm mainForm;


        /// <summary>
        /// Releases the .NET object reference if one was created. Dispose does the same.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }




        private SfCheckBox<bool> expanderCheckbox;

        /// <summary>
        /// Sequence numbers are fixed constants that must stay unique and unchanged between renders
        /// so the diff can match frames. Each conditional block keeps its own numbers. Tree order
        /// is: the optional template dialogs, the alert dialog, the error toast, the spinner, then
        /// either the skeleton or the form, and finally the style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (renderSMS)
            {
                builder.OpenComponent<SMSTemplateDialog>(0);
                // Blazor binds the dialogClosed parameter to this three-argument callback, which
                // receives the edited text and the property name to store it in.
                builder.AddAttribute(1, "dialogClosed", new Action<bool, string, string>(sMSTemplateDialogClosed));
                builder.AddComponentReferenceCapture(2, value => sMSTemplateDialogProjects = (SMSTemplateDialog)value);
                builder.CloseComponent();
            }
            if (renderEmail)
            {
                builder.OpenComponent<EmailTemplateDialog>(3);
                // The five-argument callback receives the edited body, the subject and both
                // property names.
                builder.AddAttribute(4, "dialogClosed", new Action<bool, string, string, string, string>(emailTemplateDialogClosed));
                builder.AddComponentReferenceCapture(5, value => emailTemplateDialogProjects = (EmailTemplateDialog)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(6);
            builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(8, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The error toast: orange-red through the ToastTopE class, shown for 1500 ms with a
            // progress bar, fading in and out, anchored right.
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
            // Every save path calls ShowAsync on this reference when the save fails.
            builder.AddComponentReferenceCapture(26, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The empty div whose id matches the "#containerSpin" selector held in target. The
            // spinner below uses a CubeLoader template and is captured into SpinnerObj.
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

            // notloaded starts true, so the skeleton shows until OnAfterRenderAsync has finished
            // loading.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(35);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "id", "targetProjectAlertsPage");

                builder.OpenComponent<EditForm>(38);
                builder.AddAttribute(39, "Model", PageData);
                // HandleValidSubmit returns void, so the EditForm does not wait for the save; the
                // callback re-renders this component when the handler's synchronous part returns.
                builder.AddAttribute(40, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddAttribute(41, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                // EditForm passes unknown attributes such as this one to its form element, so
                // keypresses anywhere in the form reach keypressH.
                builder.AddAttribute(42, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                builder.AddAttribute(43, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    // Attaches the FluentValidation validators for the model to the form's
                    // EditContext.
                    formBuilder.OpenComponent<FluentValidator>(44);
                    formBuilder.CloseComponent();

                    formBuilder.OpenElement(45, "div");
                    formBuilder.AddAttribute(46, "class", "ml-1");

                    formBuilder.OpenElement(47, "div");
                    formBuilder.AddAttribute(48, "class", "row mt-3 ml-1");
                    formBuilder.AddMarkupContent(49, "<div style=\"width:450px\"><div class=\"wizard-title \">Include PDF of merged jobs for project with Email on completion:</div></div>");
                    formBuilder.OpenElement(50, "div");
                    formBuilder.AddAttribute(51, "style", "width:450px");
                    // Each switch uses the same three parts: Checked shows the current value,
                    // CheckedChanged writes the new value back into PageData, and
                    // CheckedExpression lets validation identify which field changed.
                    formBuilder.OpenComponent<SfSwitch<bool?>>(52);
                    formBuilder.AddAttribute(53, "Checked", PageData.IncludeCompleteProjectPDF);
                    formBuilder.AddAttribute(54, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.IncludeCompleteProjectPDF = value));
                    formBuilder.AddAttribute(55, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.IncludeCompleteProjectPDF));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();

                    formBuilder.AddMarkupContent(56, "<div class=\"row mt-3 ml-1\"><div><h5>Projects Alerts</h5></div></div>");

                    formBuilder.OpenElement(57, "div");
                    // The outer box scrolls sideways at 90% of the viewport width, while the inner
                    // box stays 1240px wide so the rows never wrap.
                    formBuilder.AddAttribute(58, "style", "overflow-x:auto; width:90vw");
                    formBuilder.OpenElement(59, "div");
                    formBuilder.AddAttribute(60, "style", "width:1240px");

                    // Column header row. Its widths of 450, 60, 25 and 60 px line up with the
                    // label, the email switch, the gap and the SMS switch in each row below.
                    formBuilder.AddMarkupContent(61, "<div class=\"row mt-3 ml-1\"><div style=\"width:450px\"></div><div style=\"width:60px\"><div class=\"wizard-title \">Email</div></div><div style=\"width:25px\"></div><div style=\"width:60px\"><div class=\"wizard-title \">SMS</div></div></div>");

                    // Internal contacts
                    formBuilder.AddMarkupContent(62, "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert internal contacts on project completion:</h6></div></div>");
                    formBuilder.OpenElement(63, "div");
                    formBuilder.AddAttribute(64, "class", "row mt-3 ml-1");
                    formBuilder.AddMarkupContent(65, "<div style=\"width:450px\"><div class=\"wizard-title \">Send to Internal Contacts:</div></div>");

                    formBuilder.OpenElement(66, "div");
                    formBuilder.AddAttribute(67, "style", "width:60px");
                    formBuilder.OpenComponent<SfSwitch<bool?>>(68);
                    formBuilder.AddAttribute(69, "Checked", PageData.InformOfficeOfCompleteProject);
                    formBuilder.AddAttribute(70, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.InformOfficeOfCompleteProject = value));
                    formBuilder.AddAttribute(71, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.InformOfficeOfCompleteProject));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.AddMarkupContent(72, "<div style=\"width:25px\"></div>");

                    formBuilder.OpenElement(73, "div");
                    formBuilder.AddAttribute(74, "style", "width:60px");
                    formBuilder.OpenComponent<SfSwitch<bool?>>(75);
                    formBuilder.AddAttribute(76, "Checked", PageData.InformOfficeOfCompleteProjectSMS);
                    formBuilder.AddAttribute(77, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.InformOfficeOfCompleteProjectSMS = value));
                    formBuilder.AddAttribute(78, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.InformOfficeOfCompleteProjectSMS));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(79, "div");
                    formBuilder.AddAttribute(80, "style", "width:250px");
                    formBuilder.OpenComponent<SfButton>(81);
                    // type "button" keeps a click from submitting the form, and preventing the
                    // keypress default keeps Enter on the button from doing so.
                    formBuilder.AddAttribute(82, "type", "button");
                    formBuilder.AddEventPreventDefaultAttribute(83, "onkeypress", true);
                    formBuilder.AddAttribute(84, "Content", "Email Template");
                    // Passes the current template text and subject, plus the exact property names
                    // the dialog's result is written back into.
                    formBuilder.AddAttribute(85, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editEmailTemplateProjects(PageData.InformOfficeOfCompleteProjectTemplate, "InformOfficeOfCompleteProjectTemplate", "InformOfficeOfCompleteProjectTemplateSubject", PageData.InformOfficeOfCompleteProjectTemplateSubject)));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(86, "div");
                    formBuilder.AddAttribute(87, "style", "width:250px");
                    formBuilder.OpenComponent<SfButton>(88);
                    formBuilder.AddAttribute(89, "type", "button");
                    formBuilder.AddEventPreventDefaultAttribute(90, "onkeypress", true);
                    formBuilder.AddAttribute(91, "Content", "sms Template");
                    // Only the template text and one property name go to the SMS editor; there is
                    // no subject.
                    formBuilder.AddAttribute(92, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editSMSTemplateProjects(PageData.InformOfficeOfCompleteProjectTemplateSMS, "InformOfficeOfCompleteProjectTemplateSMS")));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();

                    // Assigned user
                    formBuilder.AddMarkupContent(93, "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert assigned user on project completion:</h6></div></div>");
                    formBuilder.OpenElement(94, "div");
                    formBuilder.AddAttribute(95, "class", "row mt-3 ml-1");
                    formBuilder.AddMarkupContent(96, "<div style=\"width:450px\"><div class=\"wizard-title \">Send to Main User:</div></div>");

                    formBuilder.OpenElement(97, "div");
                    formBuilder.AddAttribute(98, "style", "width:60px");
                    formBuilder.OpenComponent<SfSwitch<bool?>>(99);
                    formBuilder.AddAttribute(100, "Checked", PageData.InformAssignedUserOfCompleteProject);
                    formBuilder.AddAttribute(101, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.InformAssignedUserOfCompleteProject = value));
                    formBuilder.AddAttribute(102, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.InformAssignedUserOfCompleteProject));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.AddMarkupContent(103, "<div style=\"width:25px\"></div>");

                    formBuilder.OpenElement(104, "div");
                    formBuilder.AddAttribute(105, "style", "width:60px");
                    formBuilder.OpenComponent<SfSwitch<bool?>>(106);
                    formBuilder.AddAttribute(107, "Checked", PageData.InformAssignedUserOfCompleteProjectSMS);
                    formBuilder.AddAttribute(108, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.InformAssignedUserOfCompleteProjectSMS = value));
                    formBuilder.AddAttribute(109, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.InformAssignedUserOfCompleteProjectSMS));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(110, "div");
                    formBuilder.AddAttribute(111, "style", "width:250px");
                    formBuilder.OpenComponent<SfButton>(112);
                    formBuilder.AddAttribute(113, "type", "button");
                    formBuilder.AddEventPreventDefaultAttribute(114, "onkeypress", true);
                    formBuilder.AddAttribute(115, "Content", "Email Template");
                    formBuilder.AddAttribute(116, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editEmailTemplateProjects(PageData.InformAssignedUserOfCompleteProjectTemplate, "InformAssignedUserOfCompleteProjectTemplate", "InformAssignedUserOfCompleteProjectTemplateSubject", PageData.InformAssignedUserOfCompleteProjectTemplateSubject)));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(117, "div");
                    formBuilder.AddAttribute(118, "style", "width:250px");
                    formBuilder.OpenComponent<SfButton>(119);
                    formBuilder.AddAttribute(120, "type", "button");
                    formBuilder.AddEventPreventDefaultAttribute(121, "onkeypress", true);
                    formBuilder.AddAttribute(122, "Content", "sms Template");
                    formBuilder.AddAttribute(123, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editSMSTemplateProjects(PageData.InformAssignedUserOfCompleteProjectTemplateSMS, "InformAssignedUserOfCompleteProjectTemplateSMS")));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();

                    // Customer or site
                    formBuilder.AddMarkupContent(124, "<div class=\"row mt-3 ml-1\"><div class=\"wizard-title \"><h6>Alert customer on project completion:</h6></div></div>");
                    formBuilder.OpenElement(125, "div");
                    formBuilder.AddAttribute(126, "class", "row mt-3 ml-1");
                    formBuilder.AddMarkupContent(127, "<div style=\"width:450px\"><div class=\"wizard-title \">Send to Customer or Site:</div></div>");

                    formBuilder.OpenElement(128, "div");
                    formBuilder.AddAttribute(129, "style", "width:60px");
                    formBuilder.OpenComponent<SfSwitch<bool?>>(130);
                    formBuilder.AddAttribute(131, "Checked", PageData.InformCustomerOfCompleteProject);
                    formBuilder.AddAttribute(132, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.InformCustomerOfCompleteProject = value));
                    formBuilder.AddAttribute(133, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.InformCustomerOfCompleteProject));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.AddMarkupContent(134, "<div style=\"width:25px\"></div>");

                    formBuilder.OpenElement(135, "div");
                    formBuilder.AddAttribute(136, "style", "width:60px");
                    formBuilder.OpenComponent<SfSwitch<bool?>>(137);
                    formBuilder.AddAttribute(138, "Checked", PageData.InformCustomerOfCompleteProjectSMS);
                    formBuilder.AddAttribute(139, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.InformCustomerOfCompleteProjectSMS = value));
                    formBuilder.AddAttribute(140, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.InformCustomerOfCompleteProjectSMS));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(141, "div");
                    formBuilder.AddAttribute(142, "style", "width:250px");
                    formBuilder.OpenComponent<SfButton>(143);
                    formBuilder.AddAttribute(144, "type", "button");
                    formBuilder.AddEventPreventDefaultAttribute(145, "onkeypress", true);
                    formBuilder.AddAttribute(146, "Content", "Email Template");
                    formBuilder.AddAttribute(147, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editEmailTemplateProjects(PageData.InformCustomerOfCompleteProjectTemplate, "InformCustomerOfCompleteProjectTemplate", "InformCustomerOfCompleteProjectTemplateSubject", PageData.InformCustomerOfCompleteProjectTemplateSubject)));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(148, "div");
                    formBuilder.AddAttribute(149, "style", "width:250px");
                    formBuilder.OpenComponent<SfButton>(150);
                    formBuilder.AddAttribute(151, "type", "button");
                    formBuilder.AddEventPreventDefaultAttribute(152, "onkeypress", true);
                    formBuilder.AddAttribute(153, "Content", "sms Template");
                    formBuilder.AddAttribute(154, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => editSMSTemplateProjects(PageData.InformCustomerOfCompleteProjectTemplateSMS, "InformCustomerOfCompleteProjectTemplateSMS")));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();

                    // These three closes end the 1240px inner box, the scrolling outer box and the
                    // ml-1 wrapper, in that order.
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();

                    // Save and the validation summary show only when the cascaded editing flag is
                    // false.
                    if (!_isEditing)
                    {
                        formBuilder.OpenComponent<ValidationSummary>(155);
                        formBuilder.CloseComponent();
                        // A plain submit button: the EditForm runs validation and then calls
                        // HandleValidSubmit or HandleInValidSubmit.
                        formBuilder.AddMarkupContent(156, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }));
                builder.AddComponentReferenceCapture(157, value => mainForm = (EditForm)value);
                builder.CloseComponent();

                builder.CloseElement();
            }

            // Page-wide styles. .wizard-title text is white, and .ToastTopE gives the error toast
            // its orange-red background.
            builder.AddMarkupContent(158, "<style>\n        html,\n        body,\n        #container {\n            height: 100%;\n            overflow: hidden;\n            width: 100%;\n        }\n\n\n        tempInvis {\n            visibility: hidden;\n        }\n\n        .DialogClass {\n            max-width: 450px;\n        }\n\n        #defaultDialog table,\n        #defaultDialog th,\n        #defaultDialog td {\n            border: 1px solid #D8D8D8;\n            border-collapse: collapse;\n        }\n\n        #container {\n            height: 365px;\n        }\n\n        #defaultDialog .e-dialog .e-footer-content {\n            padding: 0px 10px 10px;\n        }\n\n        #target {\n            min-height: 450px;\n            height: 100%;\n        }\n\n        .e-dialog .e-dlgcontent {\n            padding: 10px 16px 10px;\n        }\n\n        .e-radio + label .e-label {\n            line-height: 18px;\n        }\n\n        td {\n            padding: 4px;\n        }\n\n        .wizard-title {\n            color: white;\n        }\n\n        .e-edit-06::before {\n            content: '\\e7a3';\n        }\n\n        .ToastTop {\n            background-color: forestgreen !important;\n        }\n\n        .ToastTopE {\n            background-color: orangered !important;\n        }\n\n        .e-plus::before {\n            content: '\\e7f9';\n        }\n    </style>");
        }


        public async ValueTask DisposeAsync()
        {


        }

        /// <summary>
        /// Starts true, so the first render always shows the skeleton.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// IDs are not in list order: USA has 3 and United Kingdom has 4. Matching must use ID, not
        /// position.
        /// </summary>
        List<CountryListItem> rowCountryData = new List<CountryListItem>()
    {
        new CountryListItem(){ID= 1,Text="Australia"},new CountryListItem(){ID= 2,Text="Canada"},
                new CountryListItem(){ID= 4,Text="United Kingdom"},new CountryListItem(){ID= 3,Text="USA"}

    };
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }

        }
        SfDropDownList<long, CountryListItem> countryPicker;




        /// <summary>
        /// Extra input attributes meant to be spread onto a text input: a tooltip class, with
        /// autocorrect, spellcheck and browser autocomplete turned off.
        /// </summary>
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
    {
        {"class", "tooltip_style"},
        {"autocorrect", "off"},
        {"spellcheck", "false" },
        {"autocomplete", "new-password" }
    };
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// Empties every list and collection the component filled, then releases the object
        /// reference. Other holders of these same collection instances will see them empty.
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
        public Companies_Notifications pageDataEntity;
        public ValidationMessage<Companies_Notifications> valMessage;
        SfSpinner SpinnerObj;
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Matches the id of the empty div written just before the spinner.
        /// </summary>
        private string target { get; set; } = "#containerSpin";
        private bool selDD;
        public bool CanRenderDetails;
        private int?[] selectVals;
        #region CountryIndices
        /// <summary>
        /// Set from the "isConfig" local-storage entry on the first render, when that key exists.
        /// </summary>
        public bool isConfig = false;
        /// <summary>
        /// The CountryID of the company's country, fetched on the first render.
        /// </summary>
        public long countryID;
        #endregion
    }
}
