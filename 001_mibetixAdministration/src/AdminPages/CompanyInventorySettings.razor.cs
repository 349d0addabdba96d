/*
 * Renders and saves a company's inventory settings. On first render it builds the action menu and
 * reads the enterprise flag and a local-storage config flag. It then loads activity item types and
 * the company record, and swaps a loading skeleton for an edit form. The form binds directly to
 * PageData, the one Companies object fetched from /GetAllCompany, so edits change that object in
 * place. HandleValidSubmit posts the whole object to /SaveCompany and reports the result through
 * one of two toasts while a spinner covers the wait. Each server call first awaits
 * httpService.setToken() and then uses the injected HttpClient with the same JSON options.
 */
using Blazored.LocalStorage;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using RenameField = mibetix.shared.ModelsCore.RenameField;



namespace mibetix.Administration.AdminPages
{
    /// <summary>
    /// The component can also be rendered inside a parent. The [Parameter] callbacks and selContact
    /// are only set when a parent supplies them, and they stay null when the page is reached
    /// through this route.
    /// </summary>
    [Route("/Admin/CompanyInventorySettings")]
    public class CompanyInventorySettings : ComponentBase, IAsyncDisposable, IDisposable
    {

        /// <summary>
        /// setActItemTypes replaces this list with a new instance each time it runs rather than
        /// updating it in place, so anything holding the old reference keeps the old items.
        /// </summary>
        public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();
        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();

        /// <summary>
        /// The success toast (ToastObj) shows this text after a save that reads back true.
        /// ToastContentE feeds the error toast (ToastObjE) for the false case.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Created on the first render and disposed by DisposeOld, DisposeAsync or Dispose. It is
        /// null until the first render completes.
        /// </summary>
        private DotNetObjectReference<CompanyInventorySettings> ObjectReference;
        /// <summary>
        /// This field has no initializer and stays null unless something assigns it, which is why
        /// both dispose methods check it before clearing it.
        /// </summary>
        public ObservableCollection<inheritenceData> inhData { get; set; }
        /// <summary>
        /// Copied from the cascading isEditing value on every parameter update. While it is true,
        /// the render tree leaves out the Close button, the validation summary and the Save button.
        /// </summary>
        private bool _isEditing { get; set; } = false;
        /// <summary>
        /// Set once on first render from the boolean that /GetIsEnterprise returns.
        /// </summary>
        private bool _isEnterprise { get; set; } = false;

        [Inject]
        HttpService httpService { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        private SfToast ToastObj;
        private SfToast ToastObjE;

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Filled from the cascading value with the same Name. It is null when no ancestor supplies
        /// that value, and the same holds for regionalVocab.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Captured by the render tree only when the form is shown, so it stays null while the
        /// skeleton is displayed.
        /// </summary>
        public SfDropDownList<int, ReduceInvMethods> reduceonDD;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        private SfButton editBut;
        private SfCheckBox<bool> expanderCheckbox;
        private SfDropDownList<long, CountryListItem> countryPicker;


        /// <summary>
        /// The entries are listed by display text, not by ID: the United Kingdom entry has ID 4 and
        /// USA has ID 3.
        /// </summary>
        private List<CountryListItem> rowCountryData = new List<CountryListItem>() {
      new CountryListItem(){ ID = 1, Text = "Australia"},
      new CountryListItem(){ ID = 2, Text = "Canada" },
      new CountryListItem(){ ID = 4, Text = "United Kingdom"},
      new CountryListItem(){ ID = 3, Text = "USA"}
    };

        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }



        CompanyChangeLogo _CompanyChangeLogo;


        AlertDialog AlertDialogs;


        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;

        private DropDownListField<Departments> departmentDD;


        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }




        private string textVal { get; set; }
        /// <summary>
        /// Does nothing when fieldN is null. Otherwise it builds a FieldIdentifier on PageData for
        /// that property name and marks the field as changed on the given EditContext. It then
        /// raises the validation-state event so ValidationMessage and ValidationSummary components
        /// refresh. The name must match a property of Companies for validators to attach messages
        /// to it.
        /// </summary>
        public void setMessageStore(EditContext args, String? fieldN)
        {
            if (fieldN != null)
            {
                var field = new FieldIdentifier(PageData, fieldName: fieldN);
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

        SfDialog DialogObj;
        EditForm mainForm;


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
        /// Wired as the AlertDialog's dialogClosed callback in the render tree. Its only effect is
        /// to request a re-render.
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
        /// Refreshes _actItemTypes from /GetActItemTypes. Both the activity-type dialog handlers
        /// and setDropdownSources call it.
        /// </summary>
        public async Task setActItemTypes()
        {
            // A default CancellationToken can never be cancelled, so the request runs until it
            // completes or the HttpClient's own timeout ends it.
            System.Threading.CancellationToken cc = new System.Threading.CancellationToken();


            await httpService.setToken();
            // With case-sensitive names, JSON property names must match the model's property
            // casing exactly. Preserve reads and writes $id/$ref metadata, so the server's
            // payloads must use that reference format.
            var jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };



            // A non-success status throws HttpRequestException out of this method before the
            // assignment runs, so the previous list stays in place.
            _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", jsonSerializerOptions, cc);

        }


        /// <summary>
        /// Reloads activity item types when the related dialog closes. Because the handler is async
        /// void, the dialog's caller does not wait for the reload to finish.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {

            await setActItemTypes();
        }

        public async void taxcodesDialogClosed(bool args)
        {

        }


        /// <summary>
        /// Runs only after the EditForm's validators pass. It shows the spinner, saves, shows one
        /// toast, then hides the spinner after a short pause. Because it is async void and wrapped
        /// in an EventCallback, the automatic re-render happens when it first yields, not when the
        /// save finishes.
        /// </summary>
        async void HandleValidSubmit()
        {
            // SpinnerObj is captured by the render tree, so it is only null if the spinner has not
            // been rendered yet.
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await httpService.setToken();
            System.Threading.CancellationToken cc = new System.Threading.CancellationToken();
            var jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };



            // The whole Companies object is sent, not only the inventory fields, so any field
            // loaded by setDataSources is written back as it stands.
            // On a success status the body is read as a plain bool, and an error status counts as
            // false; false selects the error toast and true the success toast. A request that
            // fails, or a success body that is not a JSON boolean, also counts as false.
            bool result;
            try
            {
                var resultsg = await _httpClient.PostAsJsonAsync<Companies>("/SaveCompany", PageData, jsonSerializerOptions, cc);
                result = resultsg.IsSuccessStatusCode && await resultsg.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
            }
            catch (Exception)
            {
                result = false;
            }

            if (result == false)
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





            // Keeps the spinner up for half a second after the toast is triggered. For example, a
            // 200 ms save keeps the spinner visible for roughly 700 ms in total.
            await Task.Delay(500);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            Console.WriteLine("OnValidSubmit");
        }

        async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        private bool avoidSaveOnEnter = false;
        /// <summary>
        /// Wired to the form element's keypress event. Only the key name "Enter" sets
        /// avoidSaveOnEnter to true, and other keys leave the flag as it was.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        /// <summary>
        /// Read only once, on first render, to seed isVisEx. Later changes from the parent are not
        /// copied across.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; } = false;
        [Parameter]
        public bool ExpanderChangedd { get; set; }


        /// <summary>
        /// exvisCheckChanged invokes this without a null check, so a parent must supply it before
        /// that handler can run.
        /// </summary>
        [Parameter]
        public Action<bool, String> expanderChanged { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        protected override async Task OnInitializedAsync()
        {


        }

        /// <summary>
        /// Appends the two menu entries that MoreClick matches by text. It runs once, from the
        /// first render; a second call would add duplicate entries.
        /// </summary>
        private async Task loadActionList()
        {


            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Delete All Data"
            });

            ActionItems.Add(new DropDownMenuItem()
            {
                Text = "Change Logo"
            });


            StateHasChanged();

        }
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();



        /// <summary>
        /// Matches the chosen item by its display text. Only "Change Logo" leads to an action,
        /// which opens the logo dialog; any other text, including "Delete All Data", returns
        /// without doing anything.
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
        /// On Android or iOS, or whenever openInNewTab is true, it creates a new
        /// ScreenSizeJSInterop, keeps it in JSscreen and calls openLink with "_self". In every
        /// other case it navigates within the app without forcing a full page reload.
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

        /// <summary>
        /// Builds a fresh Countries object and assigns it to PageData.CompanyCountry, replacing the
        /// previous object rather than editing it. The UK gets "£" as its currency character, and
        /// Australia, Canada and the US get "$". Any other value leaves CountryCurrencyCharacter at
        /// whatever Countries sets by default. For example, choosing Canada produces an object with
        /// "$" and Canada's enum value as its CountryID.
        /// </summary>
        public async void countryValChange(ChangeEventArgs<Int64?, Countries> args)
        {
            Countries cont = new Countries();

            if (args.Value == (long)CountriesEnum.UK)
            {
                cont.CountryCurrencyCharacter = "£";




            }
            if (args.Value == (long)CountriesEnum.Australia)
            {

                cont.CountryCurrencyCharacter = "$";

            }
            if (args.Value == (long)CountriesEnum.Canada)
            {
                cont.CountryCurrencyCharacter = "$";



            }
            if (args.Value == (long)CountriesEnum.US)
            {
                cont.CountryCurrencyCharacter = "$";

            }
            // args.Value must be non-null at this point, because reading .Value on an empty
            // Nullable<long> throws InvalidOperationException.
            cont.CountryID = args.Value.Value;
            PageData.CompanyCountry = cont;

        }
        public async void tabSelectedReload()
        {

        }


        /// <summary>
        /// Calls the parent's dialogClosed callback when one is supplied; a routed page has none.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }









        public bool isLookingUp;
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }




        /// <summary>
        /// Loads in a fixed order: it clears CustomersSuppliers, loads the dropdown lists, then
        /// loads the company record into PageData. It returns true when both loads finish; a failed
        /// request throws instead of returning false.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)
        {

            CustomersSuppliers.Clear();

            await setDropdownSources();


            await setDataSources();







            return true;
        }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; } = false;
        /// <summary>
        /// Runs on every parameter update, including cascading ones, so edit mode follows the
        /// ancestor's _isEditing value after each parent render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {


            _isEditing = isEditing;

        }
        [Parameter] public Companies selContact { get; set; }

        /// <summary>
        /// Fetches the single company record and re-renders. A non-success status throws
        /// HttpRequestException, and in that case PageData keeps its previous object.
        /// </summary>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cc = new System.Threading.CancellationToken();
            var jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            // Replaces PageData wholesale, so the next render binds the form to the new object and
            // any unsaved edits on the old one are dropped.
            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", jsonSerializerOptions, cc);





            // Asks for a re-render so the form and its dropdown data source bind to the newly
            // loaded object.
            StateHasChanged();




            return true;
        }


        /// <summary>
        /// Currently loads only the activity item types and always returns true once they are in.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setActItemTypes();

            return true;
        }

        /// <summary>
        /// Points selContact and PageData at one new Companies instance, so a change made through
        /// either reference is seen through the other.
        /// </summary>
        public void clearDataSource()
        {

            selContact = new Companies();
            PageData = selContact;
        }

        /// <summary>
        /// The form's Model and the source of every bound control. Because controls write into it
        /// directly, its current state is exactly what HandleValidSubmit posts.
        /// </summary>
        public mibetix.shared.ModelsAuthCore.Companies PageData { get; set; } = new mibetix.shared.ModelsAuthCore.Companies();
        public mibetix.shared.ModelsAuthCore.Companies pageDataEntity;
        [Inject]
        HttpClient _httpClient { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        public bool firstNameField { get; set; } = false;
        private SfSpinner SpinnerObj;
        public bool Checked { get; set; } = true;



        /// <summary>
        /// Flips isVisEx instead of copying args.Checked, so it matches the checkbox only if both
        /// started equal; the first render seeds it from isVisExp. It then reports the checked
        /// state together with a fixed identifier string to the parent's expanderChanged callback.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;

            expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            StateHasChanged();
        }


        public bool isVisEx { get; set; }

        public bool CanRenderDetails;

        bool selDD = false;
        public ValidationMessage<Companies> valMessage;

        Int32?[] selectVals;

        public bool isConfig;
        /// <summary>
        /// All work is done on the first render only. While notloaded is true the skeleton stays on
        /// screen. If any awaited call here throws, the remaining steps are skipped, notloaded
        /// stays true and the form never appears.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Keeps a .NET reference to this component, which the dispose methods release.
                ObjectReference = DotNetObjectReference.Create(this);



                isVisEx = isVisExp;




                CanRenderDetails = true;



                Console.WriteLine("initcontdetails");

                await loadActionList();

                await httpService.setToken();
                System.Threading.CancellationToken cc = new System.Threading.CancellationToken();
                var jsonSerializerOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // A non-success status throws here, before the local-storage read and the company
                // load run.
                var isEnterpriseT = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", jsonSerializerOptions, cc);

                _isEnterprise = isEnterpriseT;



                // isConfig is read only when the key exists in local storage; otherwise it keeps
                // its default of false.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var configuring = await localStorage.GetItemAsync<Boolean>("isConfig");

                    isConfig = configuring;

                }








                // The company data is loaded after the enterprise and config flags, so both flags
                // are already set when the form first appears.
                await setDataForPage(selContact);

                // Holds the skeleton for another 1.5 seconds after the data has arrived, before
                // the form is shown.
                await Task.Delay(1500);

                notloaded = false;



                // Code in OnAfterRenderAsync does not re-render on its own, so this explicit call
                // is what swaps the skeleton for the form.
                StateHasChanged();
            }


        }


        public async void setFocused(bool args)
        {

        }


        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();


        /// <summary>
        /// Reloads job titles into a new ObservableCollection. If the response body is JSON null,
        /// the collection constructor throws ArgumentNullException. The region and department
        /// loaders follow the same pattern.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cc = new System.Threading.CancellationToken();
            var jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };



            var jobTitles = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", jsonSerializerOptions, cc);
            _jobTitles = new ObservableCollection<Job_Titles>(jobTitles);
        }


        /// <summary>
        /// Because setJobTitles creates a new collection object rather than updating the old one,
        /// the fresh instance is handed to the dropdown explicitly after the reload.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }


        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public async Task setRegions()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cc = new System.Threading.CancellationToken();
            var jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };



            var regions = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", jsonSerializerOptions, cc);
            _regions = new ObservableCollection<Regions>(regions);
        }
        /// <summary>
        /// Reloads regions and then passes the new collection to regionDD, for the same reason as
        /// the job titles handler.
        /// </summary>
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }




        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public async Task setDepartments()
        {
            await httpService.setToken();
            System.Threading.CancellationToken cc = new System.Threading.CancellationToken();
            var jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };



            var departments = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", jsonSerializerOptions, cc);
            _departments = new ObservableCollection<Departments>(departments);
        }


        public async void actitemTypeDialogClosed(bool args)
        {

            await setActItemTypes();
        }

        /// <summary>
        /// Reloads departments and then passes the new collection to departmentDD, because the
        /// previous collection object is not updated in place.
        /// </summary>
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }





        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();



        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();
        public string defVal = "";
        public string nameOfString = "";


        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();



        /// <summary>
        /// Starts true so the first renders show the skeleton. Only the end of the first-render
        /// load sets it to false.
        /// </summary>
        public bool notloaded { get; set; } = true;



        /// <summary>
        /// Matches the id of the empty div rendered just before the spinner.
        /// </summary>
        private string target { get; set; } = "#containerSpin";

        /// <summary>
        /// The alert dialog, both toasts and the spinner are rendered on every pass, so their
        /// captured references exist before any save. Only the form depends on notloaded. The
        /// sequence numbers are fixed constants so Blazor's diffing can match each element between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Captured into AlertDialogs, and its close event is routed to diagClosedAlert.
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // The success and error toasts differ only in CssClass, Content and the field that
            // captures them. Each closes itself after 1500 ms and fades in and out at the
            // right-hand side.
            builder.OpenComponent<SfToast>(4);
            builder.AddAttribute(5, "Title", "Info");
            builder.AddAttribute(6, "CssClass", "ToastTop");
            builder.AddAttribute(7, "Timeout", 1500);
            builder.AddAttribute(8, "ShowCloseButton", (object)true);
            builder.AddAttribute(9, "ShowProgressBar", (object)true);
            builder.AddAttribute(10, "Icon", "e-meeting");
            builder.AddAttribute(11, "Content", ToastContent);
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(14);
                toastBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(17);
                    animationBuilder.AddAttribute(18, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(20);
                    animationBuilder.AddAttribute(21, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(24);
                toastBuilder.AddAttribute(25, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // HandleValidSubmit shows the toast through this captured reference.
            builder.AddComponentReferenceCapture(27, value => ToastObj = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<SfToast>(29);
            builder.AddAttribute(30, "Title", "Info");
            builder.AddAttribute(31, "CssClass", "ToastTopE");
            builder.AddAttribute(32, "Timeout", 1500);
            builder.AddAttribute(33, "ShowCloseButton", (object)true);
            builder.AddAttribute(34, "ShowProgressBar", (object)true);
            builder.AddAttribute(35, "Icon", "e-meeting");
            builder.AddAttribute(36, "Content", ToastContentE);
            builder.AddAttribute(37, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(39);
                toastBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(42);
                    animationBuilder.AddAttribute(43, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(45);
                    animationBuilder.AddAttribute(46, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(49);
                toastBuilder.AddAttribute(50, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(52, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // The empty div whose id matches the target field.
            builder.AddMarkupContent(53, "<div id=\"containerSpin\"></div>\n");
            builder.OpenComponent<SfSpinner>(54);
            builder.AddAttribute(55, "Size", "80");
            builder.AddAttribute(56, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(57);
                spinnerBuilder.AddAttribute(58, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(59);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(61, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // The Skeleton and the form are mutually exclusive, and notloaded decides which one
            // renders.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(64);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(66, "div");
                builder.AddAttribute(67, "id", "targetCompanyInventorySettingsPage");
                builder.OpenComponent<EditForm>(69);
                builder.AddAttribute(70, "Model", PageData);
                // Submitting runs the form's validators. A valid model calls HandleValidSubmit and
                // an invalid one calls HandleInValidSubmit.
                builder.AddAttribute(71, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                builder.AddAttribute(72, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                // EditForm passes attributes it does not recognise on to its form element, so
                // keypresses anywhere in the form reach keypressH.
                builder.AddAttribute(73, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
                builder.AddAttribute(74, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    // Supplies the validation that decides between the valid and invalid submit
                    // paths above.
                    formBuilder.OpenComponent<FluentValidator>(76);
                    formBuilder.CloseComponent();

                    formBuilder.OpenElement(78, "div");
                    formBuilder.AddAttribute(79, "class", "container-fluid");
                    formBuilder.AddMarkupContent(81, "<div class=\"row mt-3\">\n\n                <div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\">\n\n                    <h5>Item Settings</h5>\n\n                </div>\n            </div>\n\n            ");

                    formBuilder.OpenElement(82, "div");
                    formBuilder.AddAttribute(83, "class", "row mt-3");
                    formBuilder.OpenElement(85, "div");
                    formBuilder.AddAttribute(86, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
                    formBuilder.OpenComponent<SfDropDownList<int, ReduceInvMethods>>(88);
                    formBuilder.AddAttribute(89, "EnableVirtualization", (object)false);
                    formBuilder.AddAttribute(90, "Width", "calc(100% - 50px)");
                    formBuilder.AddAttribute(91, "ID", "redinvmeds");
                    formBuilder.AddAttribute(92, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                    formBuilder.AddAttribute(93, "Placeholder", "Reduce inventory counts on complete");
                    // The options come from the loaded company's own ReduceType list, and the
                    // selection is written straight back into PageData.ReduceStockIndex.
                    formBuilder.AddAttribute(94, "DataSource", PageData.ReduceType);
                    formBuilder.AddAttribute(95, "Value", PageData.ReduceStockIndex);
                    formBuilder.AddAttribute(96, "ValueChanged", EventCallback.Factory.Create<int>(this, new Action<int>(value => PageData.ReduceStockIndex = value)));
                    formBuilder.AddAttribute(97, "ValueExpression", (Expression<Func<int>>)(() => PageData.ReduceStockIndex));
                    formBuilder.AddAttribute(98, "ChildContent", (RenderFragment)(dropDownBuilder =>
                    {
                        dropDownBuilder.OpenComponent<DropDownListEvents<int, ReduceInvMethods>>(100);
                        dropDownBuilder.CloseComponent();
                        // Each ReduceInvMethods item maps its ID property to the stored int value
                        // and its Text property to the displayed label.
                        dropDownBuilder.OpenComponent<DropDownListFieldSettings>(102);
                        dropDownBuilder.AddAttribute(103, "Value", "ID");
                        dropDownBuilder.AddAttribute(104, "Text", "Text");
                        dropDownBuilder.CloseComponent();
                    }));
                    formBuilder.AddComponentReferenceCapture(106, value => reduceonDD = (SfDropDownList<int, ReduceInvMethods>)value);
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                    formBuilder.CloseElement();

                    // The comparison is exact and case-sensitive, so the average-cost switch
                    // appears only when Industry is exactly "Trade"; a null Industry hides it.
                    if (PageData.Industry == "Trade")
                    {
                        formBuilder.OpenElement(111, "div");
                        formBuilder.AddAttribute(112, "class", "row mt-3");
                        formBuilder.AddMarkupContent(114, "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\">\n                    <div class=\"wizard-title \">Average Cost (item cost based on average of purchase cost):</div>\n\n                </div>\n\n                ");
                        formBuilder.OpenElement(115, "div");
                        formBuilder.AddAttribute(116, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
                        // The switch is bound to a nullable bool, so UseAvCost can stay null until
                        // the user toggles it.
                        formBuilder.OpenComponent<SfSwitch<bool?>>(118);
                        formBuilder.AddAttribute(119, "Checked", PageData.UseAvCost);
                        formBuilder.AddAttribute(120, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, new Action<bool?>(value => PageData.UseAvCost = value)));
                        formBuilder.AddAttribute(121, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.UseAvCost));
                        formBuilder.CloseComponent();
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                    }

                    formBuilder.CloseElement();

                    // In edit mode none of the Close button, validation summary or Save button is
                    // rendered, so this form cannot be submitted from here.
                    if (!_isEditing)
                    {
                        formBuilder.OpenComponent<SfButton>(128);
                        formBuilder.AddAttribute(129, "CssClass", "e-warning e-outline mr-2 mt-3");
                        formBuilder.AddAttribute(130, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(CloseAlert)));
                        formBuilder.AddAttribute(131, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.AddContent(132, "Close");
                        }));
                        formBuilder.CloseComponent();
                        formBuilder.OpenComponent<ValidationSummary>(134);
                        formBuilder.CloseComponent();
                        // A plain submit button, so clicking it triggers the EditForm's validation
                        // and submit handlers.
                        formBuilder.AddMarkupContent(135, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>\n");
                    }
                }));
                builder.AddComponentReferenceCapture(137, value => mainForm = (EditForm)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // ToastTop and ToastTopE give the success toast its green background and the error
            // toast its red one. wizard-title styles the average-cost label.
            builder.AddMarkupContent(140, @"<style>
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
        /// Releases only the .NET object reference and leaves the collections untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Empties the lookup and data collections, checking inhData for null because it has no
        /// initializer, then releases the .NET object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _actItemTypes.Clear();
            _taxCodes.Clear();
            if (inhData != null)
            {
                inhData.Clear();
            }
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
        /// Runs the same steps as DisposeAsync, so the component ends in the same state whichever
        /// disposal path is called.
        /// </summary>
        public async void Dispose()
        {
            ActionItems.Clear();
            _actItemTypes.Clear();
            _taxCodes.Clear();
            if (inhData != null)
            {
                inhData.Clear();
            }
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
