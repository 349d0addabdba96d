/*
 * Admin page at /Admin/CompanyStorageSettings that shows the company's total used storage as a
 * read-only number inside a form that posts the company record back to the server. Nothing loads
 * during initialisation. The first OnAfterRenderAsync builds the action menu, fetches the
 * enterprise flag and container size, reads isConfig from local storage and loads the company
 * data, then clears notloaded so BuildRenderTree swaps the skeleton for the form. A valid submit
 * runs HandleValidSubmit, which shows the spinner, posts PageData and shows a success or error
 * toast. The markup is built by hand, and the toasts, spinner and form are captured as component
 * references.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Formats.Asn1;
using System.IO;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Mail;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;
using Recurly;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Action = System.Action;
using Syncfusion.Blazor.Inputs;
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
using static Microsoft.AspNetCore.Components.Web.RenderMode;
using static Syncfusion.Blazor.Inputs.FloatLabelType;
using static System.Net.Mime.MediaTypeNames;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AdminPages
{
    [Route("/Admin/CompanyStorageSettings")]

    public partial class CompanyStorageSettings : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Created on the first render only, so it is null until then; DisposeOld, Dispose and
        /// DisposeAsync each release it.
        /// </summary>
        private DotNetObjectReference<CompanyStorageSettings>? ObjectReference;
        public SfDropDownList<int?, deflocMethods> deflocDD;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();
        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();
        /// <summary>
        /// Fixed list whose IDs do not follow display order (United Kingdom is 4, USA is 3); both
        /// disposal methods clear it.
        /// </summary>
        List<CountryListItem> rowCountryData = new List<CountryListItem>
      {
        new CountryListItem(){ ID=1 , Text="Australia"},
        new CountryListItem(){ ID=2 , Text="Canada"},
        new CountryListItem(){ ID=4 , Text="United Kingdom"},
        new CountryListItem(){ ID=3 , Text="USA"}

      };
        /// <summary>
        /// Passed as the body text of the success toast built with the ToastTop class.
        /// </summary>
        string ToastContent { get; set; } = "Succesfully Saved";
        string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Model of the EditForm. setDataSources replaces it with the server's company object and
        /// clearDataSource with an empty one, so anything holding the old instance no longer sees
        /// form edits.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool Checked { get; set; } = true;
        /// <summary>
        /// Selector that matches the containerSpin div emitted just before the spinner in
        /// BuildRenderTree.
        /// </summary>
        string target { get; set; } = "#containerSpin";
        SfButton editBut;
        private CompanyChangeLogo _CompanyChangeLogo;

        private AlertDialog AlertDialogs;
        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;
        private SfToast ToastObj;
        private SfToast ToastObjE;
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool> expanderCheckbox;
        private SfDropDownList<long, CountryListItem> countryPicker;
        public Companies pageDataEntity;
        public ValidationMessage<Companies> valMessage;
        /// <summary>
        /// Set to true by keypressH when Enter is pressed inside the form.
        /// </summary>
        private bool avoidSaveOnEnter;
        public bool isLookingUp;
        private bool selDD;
        private int?[] selectVals;
        public bool isConfig;
        /// <summary>
        /// Holds the server's container size divided by 1000 three times and truncated, and is
        /// shown under the "Total used storage (GB)" label.
        /// </summary>
        public long contaitnersizeMB;
        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();

        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        public  string defVal = "";
        public string nameOfString = "";
        [Parameter] public bool isVisExp { get; set; } = false;

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// Copied into _isEditing whenever parameters are set; the render hides the Close and Save
        /// buttons while it is true.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        public ObservableCollection<inheritenceData> inhData { get; set; }

        /// <summary>
        /// setToken is awaited on this service before every request the page makes through
        /// _httpClient.
        /// </summary>
        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; } = null;
        [Inject]
        private HttpClient _httpClient { get; set; }
        private bool _isEditing { get; set; } = false;
        /// <summary>
        /// Filled from /GetIsEnterprise during the first render.
        /// </summary>
        private bool _isEnterprise { get; set; } = false;
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; } = false;
        void OnChangeHandler(ChangeArgs<bool> arg)
        {

            StateHasChanged();
        }

        string textVal { get; set; }
        /// <summary>
        /// Stays true until the first-render loading and its 1500 ms pause finish; while true the
        /// page renders only a Skeleton instead of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;



        /// <summary>
        /// Builds a FieldIdentifier for the named property on PageData and tells the edit context
        /// that the field changed and validation state moved, so validators re-run for that field
        /// and messages refresh. A null field name does nothing, because FieldIdentifier rejects a
        /// null name.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier test = new FieldIdentifier(this.PageData, fieldN);
                if (test.FieldName != null && test.Model != null)
                {
                    args.NotifyFieldChanged(test);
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
        /// Wired as the AlertDialog's dialogClosed callback in BuildRenderTree; it only re-renders,
        /// and the flag is not read.
        /// </summary>
        public async void diagClosedAlert(bool args)

        {
            StateHasChanged();

        }

        public async void diagChangeClosedAlert(bool args)

        {
            StateHasChanged();

        }
        /// <summary>
        /// Replaces _actItemTypes with the list from /GetActItemTypes. The options match property
        /// names case-sensitively and read $id/$ref reference metadata. The token built from false
        /// can never be cancelled, and a failed request throws to the caller.
        /// </summary>
        public async Task setActItemTypes()
        {
            await this.httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken(default(bool));
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options, cancellationToken);
        }

        /// <summary>
        /// Reloads the activity item types after a dialog reports closing; the flag is ignored.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();
        }
        public async void taxcodesDialogClosed(bool args)
        {
        }
        /// <summary>
        /// Tells the parent through dialogClosed that the page should close; if no callback is set,
        /// nothing happens.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            this.dialogClosed?.Invoke(true);

        }
        /// <summary>
        /// Runs only as the EditForm's OnValidSubmit, so the FluentValidator has already accepted
        /// PageData before anything is posted.
        /// </summary>
        private async void HandleValidSubmit()
        {
            {
                // The spinner reference is captured during rendering, so the check covers a call
                // made before that capture.
                if (SpinnerObj != null)
                {
                    await this.SpinnerObj.ShowAsync();
                }

                await this.httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken(default(bool));

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                // The server replies with a bare JSON boolean. An error status, false, a non-boolean
                // body or a request that fails shows the error toast.
                bool result;
                try
                {
                    var response = await _httpClient.PostAsJsonAsync("/SaveCompany", this.PageData, options, cancellationToken);
                    // The && short-circuits, so the body is read only for a success status; a body
                    // that is not a JSON boolean throws and lands in the catch below.
                    result = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
                }
                catch (Exception)
                {
                    result = false;
                }
                if (!result)
                {
                    await ToastObjE.ShowAsync();
                }
                else
                {
                    if (ToastObj != null)
                    {
                        await this.ToastObj.ShowAsync();
                    }

                }
                // Keeps the spinner up for half a second after the toast appears, then hides it.
                await Task.Delay(500);
                if (SpinnerObj != null)
                {
                    await this.SpinnerObj.HideAsync();
                }
                Console.WriteLine("OnValidSubmit");
            }
        }

        private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Wired to the form's onkeypress; only the Enter key changes state.
        /// </summary>
        public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }


        [Parameter]
        public bool ExpanderChangedd { get; set; }

        [Parameter]
        public Companies selContact { get; set; }

        public bool CanRenderDetails = false;
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        protected override async Task OnInitializedAsync()
        {


        }


        /// <summary>
        /// Adds the two menu entries to ActionItems; it runs once, on the first render, and a
        /// second call would add duplicates.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Change Logo" });
            StateHasChanged();
        }
        /// <summary>
        /// Matches menu items by their display text, so renaming an entry in loadActionList needs
        /// the same change here. Only "Change Logo" is matched; any other text falls through with
        /// no action.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {

            if (args.Item.Text == "Change Logo")
            {
                _CompanyChangeLogo.openDialog();
            }

        }


        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS, or when openInNewTab is set, the link opens through a new
        /// ScreenSizeJSInterop with target "_self", and that instance is kept in JSscreen.
        /// Otherwise the app's own router navigates.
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
        /// <summary>
        /// Builds a fresh Countries object instead of editing the existing one, so only CountryID
        /// and the currency character carry over. UK gives "£"; Australia, Canada and US give "$";
        /// any other value leaves the character at its default. A cleared (null) selection throws
        /// at args.Value.Value.
        /// </summary>
        public async void countryValChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, Countries> args)
        {
            Countries co = new Countries();
            if (args.Value == (long)CountriesEnum.UK)
            {
                co.CountryCurrencyCharacter = "£";
            }
            if (args.Value == (long)CountriesEnum.Australia)
            {
                co.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.Canada)
            {
                co.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.US)
            {
                co.CountryCurrencyCharacter = "$";
            }
            // CountryID is taken from the selection whether or not a currency character was
            // matched above.
            co.CountryID = args.Value.Value;
            this.PageData.CompanyCountry = co;

        }



        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Clears CustomersSuppliers, loads the dropdown sources and then the company data, in that
        /// order. It returns true only after both finish; a failed request throws instead of
        /// returning.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)
        {

            this.CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();


            return true;
        }



        /// <summary>
        /// Runs on every parameter update, so _isEditing always follows the latest cascaded editing
        /// state before the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = this.isEditing;
        }



        /// <summary>
        /// Replaces PageData with the /GetAllCompany result. Because EditForm builds a new
        /// EditContext when its Model instance changes, the re-render starts with fresh validation
        /// state.
        /// </summary>
        public async Task<bool> setDataSources()
        {

            await this.httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken(default(bool));
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cancellationToken);
            this.StateHasChanged();
            return true;
        }
        public async Task<bool> setDropdownSources()
        {
            await setActItemTypes();
            return true;
        }
        /// <summary>
        /// Leaves selContact and PageData pointing at the same new empty instance, so edits to one
        /// show in the other.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies();
            PageData = selContact;

        }
        /// <summary>
        /// isVisEx is flipped rather than set from args.Checked, so it tracks the checkbox only if
        /// both started in step; it starts from isVisExp on the first render. The parent gets the
        /// checked state and this page's fixed identifier string.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {


            this.isVisEx = !this.isVisEx;
            this.expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            StateHasChanged();

        }
        public long countryID;




        SfSpinner SpinnerObj;

        /// <summary>
        /// All loading happens on the first render only, so the first paint always shows the
        /// skeleton. The order is: reference and flags, action menu, enterprise flag, container
        /// size, isConfig, then page data.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {



            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                this.isVisEx = isVisExp;




                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");



                await loadActionList();
                await this.httpService.setToken();

                CancellationToken cancellationToken = new CancellationToken(default(bool));
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options, cancellationToken);
                _isEnterprise = isEnterprise;


                // The token is set again before the second request, as it is before every request
                // on this page.
                await this.httpService.setToken();

               cancellationToken = new CancellationToken(default(bool));
                var optionsx = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var contianerSize = await _httpClient.GetFromJsonAsync<long>("/getContainerSize", optionsx, cancellationToken);


                // Dividing by 1000 three times turns bytes into decimal gigabytes; the cast then
                // truncates, so 2,500,000,000 becomes 2.5 and is shown as 2.
                contaitnersizeMB = (long)(contianerSize / 1000d / 1000d / 1000d);

                // Checking for the key first leaves isConfig false when nothing is stored, instead
                // of taking whatever a read of a missing key returns.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    bool localStore = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = localStore;

                }
                await this.setDataForPage(this.selContact);

                // Holds the skeleton for 1.5 seconds after the data arrives, before the form first
                // renders.
                await Task.Delay(1500);
                this.notloaded = false;
                StateHasChanged();

            }



        }



        public async void setFocused(bool args)
        {


        }

        /// <summary>
        /// Replaces _jobTitles with a new collection instance rather than refilling the old one;
        /// jobtitlesDialogClosed then passes that new instance to the job-title dropdown through
        /// triggerBinding2.
        /// </summary>
        public async Task setJobTitles()
        {

            await this.httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken(default(bool));
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            List<Job_Titles> _jobTitles2 = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, cancellationToken);
            _jobTitles = new ObservableCollection<Job_Titles>(_jobTitles2);
        }

        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            this.jobTitleDD.triggerBinding2(_jobTitles);
        }



        /// <summary>
        /// Same pattern as setJobTitles, for /GetRegions; regionsDialogClosed hands the new
        /// collection to the region dropdown.
        /// </summary>
        public async Task setRegions()
        {

            await this.httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken(default(bool));
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            List<Regions> _regions2 = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, cancellationToken);
            _regions = new ObservableCollection<Regions>(_regions2);
        }

        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            this.regionDD.triggerBinding2(_regions);
        }

        /// <summary>
        /// Same pattern for /GetDepartments; departmentsDialogClosed passes the new instance to the
        /// department dropdown.
        /// </summary>
        public async Task setDepartments()
        {

            await this.httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken(default(bool));
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            List<Departments> _departments2 = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, cancellationToken);
            _departments = new ObservableCollection<Departments>(_departments2);
        }

        public async void actitemTypeDialogClosed(bool args)
        {
            await setActItemTypes();
        }
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            this.departmentDD.triggerBinding2(_departments);
        }



        /// <summary>
        /// Releases the interop reference but leaves the field set, so a later Dispose or
        /// DisposeAsync disposes it again.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Hand-written render tree. Sequence numbers must stay fixed per source position and
        /// unique within each builder, because diffing matches frames by them. The two toasts take
        /// 10–27 and 30–47, which do not overlap each other or the spinner's 50–57.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The success and error toasts differ only in CSS class, content and captured field;
            // the style block gives each class its colour.
            BuildToast(builder, 10, "ToastTop", ToastContent, value => ToastObj = (SfToast)value);
            BuildToast(builder, 30, "ToastTopE", ToastContentE, value => ToastObjE = (SfToast)value);

            builder.AddMarkupContent(50, "<div id=\"containerSpin\"></div>");
            builder.OpenComponent<SfSpinner>(51);
            builder.AddAttribute(52, "Size", "80");
            builder.AddAttribute(53, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(54);
                spinner.AddAttribute(55, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(56);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(57, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // notloaded chooses between the Skeleton placeholder and the form.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(60);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(61, "div");
                builder.AddAttribute(62, "id", "targetCompanyStorageSettingsPage");
                builder.OpenComponent<EditForm>(63);
                builder.AddAttribute(64, "Model", PageData);
                builder.AddAttribute(65, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                builder.AddAttribute(66, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                builder.AddAttribute(67, "onkeypress", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, new Action<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(keypressH)));
                // Numbers from 70 up belong to the form's own child builder, so they do not clash
                // with 69, which is used on the outer builder.
                builder.AddAttribute(68, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    // Validates PageData for the form's EditContext; its result decides whether
                    // OnValidSubmit or OnInvalidSubmit runs.
                    form.OpenComponent<FluentValidator>(70);
                    form.CloseComponent();

                    form.OpenElement(71, "div");
                    form.AddAttribute(72, "class", "container-fluid");
                    form.AddMarkupContent(73, "<div class=\"row mt-3\"><div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\"><h5>Storage Settings</h5></div></div>");
                    form.OpenElement(74, "div");
                    form.AddAttribute(75, "class", "row mt-3");
                    form.OpenElement(76, "div");
                    form.AddAttribute(77, "class", "col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2");

                    // Read-only display; ValueChanged still writes back to contaitnersizeMB, and
                    // ValueExpression lets the input identify its field for validation.
                    form.OpenComponent<SfNumericTextBox<long>>(78);
                    form.AddAttribute(79, "Placeholder", "Total used storage (GB)");
                    form.AddAttribute(80, "Readonly", true);
                    form.AddAttribute(81, "FloatLabelType", FloatLabelType.Auto);
                    form.AddAttribute(82, "Value", contaitnersizeMB);
                    form.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<long>(this, new Action<long>(value => contaitnersizeMB = value)));
                    form.AddAttribute(84, "ValueExpression", (Expression<Func<long>>)(() => contaitnersizeMB));
                    form.CloseComponent();

                    form.CloseElement();
                    form.CloseElement();
                    form.CloseElement();

                    // The Close button, validation summary and Save button are emitted only when
                    // the page is not in editing mode.
                    if (!_isEditing)
                    {
                        form.OpenComponent<SfButton>(90);
                        form.AddAttribute(91, "CssClass", "e-warning e-outline mr-2 mt-3");
                        form.AddAttribute(92, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(CloseAlert)));
                        form.AddAttribute(93, "ChildContent", (RenderFragment)(button => button.AddContent(94, "Close")));
                        form.CloseComponent();
                        form.OpenComponent<ValidationSummary>(95);
                        form.CloseComponent();
                        // A plain submit button, so clicking it sends the EditForm through
                        // validation and then to HandleValidSubmit or HandleInValidSubmit.
                        form.AddMarkupContent(96, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }));
                // The reference capture uses 69 and comes after every attribute, as the builder
                // requires.
                builder.AddComponentReferenceCapture(69, value => mainForm = (EditForm)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.AddMarkupContent(100, @"<style>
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
    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }
    .e-edit-06::before {
        content: '\e7a3';
    }


    .e-plus::before {
        content: '\e7f9';
    }
</style>");
        }

        /// <summary>
        /// Builds one toast with a 1500 ms timeout, fade-in/out animation and right-side position.
        /// It uses sequence through sequence + 17, so callers must space base numbers at least 18
        /// apart. The capture callback receives the created SfToast.
        /// </summary>
        private void BuildToast(RenderTreeBuilder builder, int sequence, string cssClass, string content, Action<object> capture)
        {
            builder.OpenComponent<SfToast>(sequence);
            builder.AddAttribute(sequence + 1, "Title", "Info");
            builder.AddAttribute(sequence + 2, "CssClass", cssClass);
            builder.AddAttribute(sequence + 3, "Timeout", 1500);
            builder.AddAttribute(sequence + 4, "ShowCloseButton", true);
            builder.AddAttribute(sequence + 5, "ShowProgressBar", true);
            builder.AddAttribute(sequence + 6, "Icon", "e-meeting");
            builder.AddAttribute(sequence + 7, "Content", content);
            builder.AddAttribute(sequence + 8, "ChildContent", (RenderFragment)(toast =>
            {
                toast.OpenComponent<ToastAnimationSettings>(sequence + 9);
                toast.AddAttribute(sequence + 10, "ChildContent", (RenderFragment)(animation =>
                {
                    animation.OpenComponent<ToastShowAnimationSettings>(sequence + 11);
                    animation.AddAttribute(sequence + 12, "Effect", ToastEffect.FadeIn);
                    animation.CloseComponent();
                    animation.OpenComponent<ToastHideAnimationSettings>(sequence + 13);
                    animation.AddAttribute(sequence + 14, "Effect", ToastEffect.FadeOut);
                    animation.CloseComponent();
                }));
                toast.CloseComponent();
                toast.OpenComponent<ToastPosition>(sequence + 15);
                toast.AddAttribute(sequence + 16, "X", "Right");
                toast.CloseComponent();
            }));
            // The reference capture comes last, after all attributes, which the builder requires.
            builder.AddComponentReferenceCapture(sequence + 17, capture);
            builder.CloseComponent();
        }

        /// <summary>
        /// When a component implements both dispose interfaces, the Blazor renderer calls only this
        /// asynchronous one. It clears every list and collection the page owns and releases the
        /// interop reference.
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
                this.ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Same clean-up as DisposeAsync, for callers that use the synchronous interface.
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
                this.ObjectReference?.Dispose();
            }
        }

    }
}
