/*
 * Shows and saves the company's job settings as one form bound to the company record. On the first
 * render it creates a .NET object reference, fills the action menu, asks the server for the
 * enterprise flag, reads an optional "isConfig" flag from local storage, then loads the activity
 * item types and the company record, waits, and swaps the loading skeleton for the form. Rendering
 * is written out in C#: BuildRenderTree and its helpers bind switches, text boxes and drop-downs
 * straight to PageData properties, so each edit changes that object in place. A valid submit posts
 * the whole PageData object and reports the result through two toasts and a spinner whose
 * references are captured during rendering. Dialog-closed callbacks fetch lookup lists again and
 * hand them to the matching drop-downs, and disposal clears the lists and the object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsAuthCore;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsCore;
using System.Net.Http.Json;
using Syncfusion.Blazor.Buttons;
using System.Text.Json;
using Syncfusion.Blazor.Inputs;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Popups;
using System.Runtime.InteropServices.JavaScript;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Navigations;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsEx;

using Blazored.LocalStorage;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Syncfusion.Blazor.Lists;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AdminPages
{



    /// <summary>
    /// The class derives from ComponentBase and overrides BuildRenderTree, so every element it
    /// shows comes from the methods below. The Route attribute lets the router create it at this
    /// path, and then only the parameters a parent or cascade supplies are set.
    /// </summary>
    [Route("/Admin/CompanyJobsSettings")]
    public class CompanyJobsSettings : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld. Each
        /// of them checks for null because the reference does not exist until OnAfterRenderAsync
        /// has run once.
        /// </summary>
        private DotNetObjectReference<CompanyJobsSettings> ObjectReference;



        /// <summary>
        /// Data source of the default job type drop-down and the list passed to the activity type
        /// dialog. setActItemTypes replaces the whole collection instead of changing it, so the
        /// drop-down gets the new instance on the next render.
        /// </summary>
        public ObservableCollection<Activities_Items_Types> _actItemTypes { get; set; } = new ObservableCollection<Activities_Items_Types>();

        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();


        public SfDropDownList<int?, JobOrderMethods> JobsOrderDD;

        private SfButton editBut;

        /// <summary>
        /// Content of the success toast built by AddToast. ToastContentE supplies the error toast
        /// in the same way.
        /// </summary>
        string ToastContent { get; set; } = "Succesfully Saved";
        string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Assigned through reference capture only while renderactt is true, because
        /// BuildRenderTree emits the dialog only in that case.
        /// </summary>
        private ActTypeDDDialog<Activities_Items_Types> actTypeDDDialog;

        /// <summary>
        /// Captured only while PageData.EnableSalesPerson is true and the Additional Settings
        /// accordion content has been built.
        /// </summary>
        public SfDropDownList<byte?, AssignSalesMethods> asssaleDD;

        public SfDropDownList<int?, AssetFilterMethods> AssetFilterDD;

        /// <summary>
        /// Captured from the default job type drop-down in BuildFormContent. It stays null until
        /// notloaded turns false and the form is rendered.
        /// </summary>
        public SfDropDownList<int?, Activities_Items_Types> JobTypesDefaultDD;

        public SfDropDownList<int?, TaxCodes> TaxCodeDD;

        private DropDownListField<Job_Titles> jobTitleDD;

        private DropDownListField<Regions> regionDD;

        private DropDownListField<Departments> departmentDD;

        private SfDropDownList<long, CountryListItem> countryPicker;

        public Companies pageDataEntity;

        public ValidationMessage<Companies> valMessage;

        public bool isLookingUp;

        public bool CanRenderDetails;

        private bool selDD;

        private int?[] selectVals;

        /// <summary>
        /// Set by editActType so that BuildRenderTree adds the activity type dialog. Nothing in
        /// this class sets it back, so the dialog stays in the tree once it has been opened.
        /// </summary>
        public bool renderactt;


        [Inject]
        HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }





        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }



        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        /// <summary>
        /// Cascaded under the name "_isEditing" and copied into the private _isEditing in
        /// OnParametersSetAsync. When it is true, the Close button, the validation summary and the
        /// Save button are left out of the form.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }




        /// <summary>
        /// Invoked by exvisCheckChanged with the checkbox state and a fixed identifier string.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }









        /// <summary>
        /// The copy of the cascaded editing flag that BuildFormContent reads. It is refreshed every
        /// time parameters are set, so it follows the cascade.
        /// </summary>
        private bool _isEditing { get; set; }
        /// <summary>
        /// Filled from /GetIsEnterprise during the first render.
        /// </summary>
        private bool _isEnterprise { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }






        /// <summary>
        /// Captured by AddToast. HandleValidSubmit shows this toast when the server answers true
        /// and ToastObjE when it does not.
        /// </summary>
        private SfToast ToastObj;
        private SfToast ToastObjE;


        [Parameter]
        public Action<bool> contactCreated { get; set; }




        private CompanyChangeLogo _CompanyChangeLogo;


        [Inject] public ILocalStorageService localStorage { get; set; }



        /// <summary>
        /// Captured from the AlertDialog that every render emits. Its close callback,
        /// diagClosedAlert, only requests a re-render.
        /// </summary>
        private AlertDialog AlertDialogs;

        public bool firstNameField { get; set; } = false;

        public bool isVisEx { get; set; }

        public bool Checked { get; set; } = true;


        private void OnChangeHandler(ChangeArgs<bool> arg)
        {


            StateHasChanged();
        }

        string textVal { get; set; }

        /// <summary>
        /// Tells the given EditContext that one named property of PageData changed, then signals
        /// that the validation state changed. Validators subscribed to the context can then
        /// re-check that field, and the message display can redraw. For example, fieldN
        /// "PrefixJobId" builds FieldIdentifier(PageData, "PrefixJobId") and notifies on it.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {

            // A null field name returns without touching the context.
            if (fieldN != null)
            {
                FieldIdentifier dobField = new FieldIdentifier(PageData, fieldN);
                if (dobField.FieldName != null && dobField.Model != null)
                {
                    args.NotifyFieldChanged(dobField);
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
        /// Refreshes the auth token on the shared HttpService, then fetches the list. The result
        /// becomes a new collection, so a null response body makes the ObservableCollection
        /// constructor throw ArgumentNullException.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();

            // A token built with new CancellationToken() can never be cancelled, so the request
            // runs until the HttpClient finishes or times out.
            CancellationToken token = new CancellationToken();
            // Passing explicit options replaces the web defaults, so JSON names must match
            // property casing exactly. ReferenceHandler.Preserve reads $id/$ref metadata back into
            // shared instances, and MaxDepth 128 allows deeper nesting than the default of 64.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var x = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options, token);
            _actItemTypes = new ObservableCollection<Activities_Items_Types>(x);
        }


        /// <summary>
        /// Reloads the activity item types but does not request a render. The new list shows only
        /// when something else re-renders the component.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();

        }

        public async void taxcodesDialogClosed(bool args)
        {
        }




        /// <summary>
        /// Disposes the .NET object reference but leaves the field set, so a later Dispose or
        /// DisposeAsync reaches the same instance again.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }







        /// <summary>
        /// Captured from the SfSpinner on every render. The submit flow checks it for null before
        /// showing or hiding it.
        /// </summary>
        private SfSpinner SpinnerObj;





        /// <summary>
        /// Shows the spinner, posts the whole company record, then shows a success or error toast
        /// based on the boolean in the response body. The flow is async void because it is wired
        /// through EventCallback. A non-boolean body or a network failure is treated as a failed
        /// save, so the error toast is shown and the spinner is hidden.
        /// </summary>
        private async void HandleValidSubmit()
        {
            // The spinner is shown before the token refresh, so the wait indicator covers the
            // whole save, including authentication.
            if (SpinnerObj != null) { await SpinnerObj.ShowAsync(); }
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            bool result;
            try
            {
                // PageData is serialized with the same preserve options, so the request body
                // carries $id metadata for repeated objects.
                var response = await _httpClient.PostAsJsonAsync("/SaveCompany", PageData, options, token);

                // The status code is not inspected. Only the body is read as a bool, so an error
                // status whose body reads as true still counts as success.
                result = await response.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                result = false;
            }
            if (!result)
            { await ToastObjE.ShowAsync(); }
            else
            {
                if (ToastObj != null) { await ToastObj.ShowAsync(); }
            }
            // The half-second wait keeps the spinner visible for a moment after the toast appears,
            // even when the server answers at once.
            await Task.Delay(500);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            Console.WriteLine(@"OnValidSubmit");
        }

        /// <summary>
        /// Only logs. Field messages come from the FluentValidator and the ValidationSummary inside
        /// the form.
        /// </summary>
        private async void HandleInValidSubmit()
        {

            Console.WriteLine(@"OnInvalidValidSubmit");
        }

        private bool avoidSaveOnEnter { get; set; }
        /// <summary>
        /// Wired to the EditForm's onkeypress. It records that Enter was pressed by setting
        /// avoidSaveOnEnter, and any other key leaves the flag as it is.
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


        /// <summary>
        /// Replaced by clearDataSource, which also points PageData at the same new instance.
        /// </summary>
        [Parameter]
        public Companies selContact { get; set; }


























        protected override async Task OnInitializedAsync()
        {


         


        }

        /// <summary>
        /// Appends the two menu entries on each call. It is called once, on the first render, so
        /// calling it again would add duplicates.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });
            StateHasChanged();
        }



        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Matches on the item's display text. Only "Change Logo" leads to an action, which opens
        /// the logo dialog.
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
        /// On Android or iOS, and elsewhere when openInNewTab is true, the link is opened through
        /// ScreenSizeJSInterop.openLink with the "_self" target. Otherwise NavigationManager
        /// navigates inside the app without forcing a full page load.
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




        /// <summary>
        /// Calls the parent's dialogClosed when one is supplied; on the route there is none.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }


        public async void tabSelected()
        {

        }


        public Syncfusion.Blazor.Buttons.SfCheckBox<bool> expanderCheckbox;

        private SfDialog DialogObj;












        private EditForm mainForm;


        /// <summary>
        /// Fixed country choices for the country picker. They are ordered by name, so the IDs
        /// appear as 1, 2, 4, 3 rather than in numeric order.
        /// </summary>
        private List<CountryListItem> rowCountryData = new()
{
    new CountryListItem { ID = 1, Text = "Australia" },
    new CountryListItem { ID = 2, Text = "Canada" },
    new CountryListItem { ID = 4, Text = "United Kingdom" },
    new CountryListItem { ID = 3, Text = "USA" },
};




        /// <summary>
        /// Builds a new Countries object instead of editing the current one, sets the currency
        /// symbol from the chosen enum value and the ID from the value, then assigns it to
        /// PageData.CompanyCountry. For example, the UK value gives "£", and the Australia, Canada
        /// and US values give "$".
        /// </summary>
        public async void countryValChange(ChangeEventArgs<long?, Countries> args)

        {
            Countries con = new Countries();
            // A value matching none of the four checks leaves CountryCurrencyCharacter unset. A
            // null value makes the long cast below throw InvalidOperationException.
            if (args.Value == (long)CountriesEnum.UK)
            {
                con.CountryCurrencyCharacter = "£";
            }
            if (args.Value == (long)CountriesEnum.Australia)
            {
                con.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.Canada)
            {
                con.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.US)
            {
                con.CountryCurrencyCharacter = "$";
            }
            con.CountryID = (long)args.Value;
            PageData.CompanyCountry = con;



        }





        public async void tabSelectedReload()
        {

        }










        public bool isConfig;



        /// <summary>
        /// Clears CustomersSuppliers, loads the drop-down sources, and only then loads the company
        /// record. The list the form binds to is therefore in place before the record arrives.
        /// Exceptions from either load propagate to the caller.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)

        {

            CustomersSuppliers.Clear();

            await setDropdownSources();
            await setDataSources();

            return true;
        }

        public mibetix.shared.ModelsAuthCore.Companies PageData { get; set; } = new Companies();

        /// <summary>
        /// Copies the cascaded editing flag on every parameter update, so the Save and Close
        /// controls appear or disappear as the cascade changes.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;




        }








        /// <summary>
        /// Replaces PageData with the server's company record. EditForm receives PageData as its
        /// Model, so the next render gives the form a new model instance. During the first load,
        /// notloaded is still true, so this StateHasChanged renders the skeleton again rather than
        /// the form.
        /// </summary>
        public async Task<bool> setDataSources()
        {


            await httpService.setToken();


            CancellationToken token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, token);

            StateHasChanged();
            return true;
        }

        private string target { get; set; } = "#containerSpin";



        public async Task<bool> setDropdownSources()
        {

            await setActItemTypes();
            return true;
        }







        /// <summary>
        /// selContact and PageData become the same new empty Companies instance, so edits made
        /// through the form also show on selContact.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies();

            PageData = selContact;
        }




        /// <summary>
        /// Flips isVisEx instead of copying args.Checked, so the two stay in step only while each
        /// change event reverses the checkbox.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;

            expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            StateHasChanged();
        }

        public bool notloaded { get; set; } = true;







        /// <summary>
        /// All loading happens after the first render, so the page first paints the skeleton and
        /// the spinner, and their references exist before any network call.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                // Copies the isVisExp parameter once. Later parameter changes do not update
                // isVisEx here.
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                // Fills the action menu and re-renders before the slower network calls start.
                await loadActionList();



                await httpService.setToken();


                CancellationToken token = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var isEnter = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options, token);

                _isEnterprise = isEnter;





                // Checks that the key exists before reading it, so a missing "isConfig" entry
                // leaves isConfig at false instead of reading a default from storage.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var isCon = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = isCon;
                }
                await setDataForPage(selContact);
                // The 1.5-second pause keeps the skeleton on screen after the data has arrived and
                // before the form appears.
                await Task.Delay(1500);
                // Turning notloaded off makes BuildRenderTree emit the EditForm instead of the
                // Skeleton. If any awaited call above throws, these lines are not reached and the
                // skeleton stays.
                notloaded = false;
                StateHasChanged();
            }
        }



        public async void setFocused(bool args)
        {
        }






        /// <summary>
        /// Sets renderactt and renders through InvokeAsync so that the dialog component is created
        /// and its reference captured. After a one-second wait it calls openDialog with 1 and the
        /// current type list, which relies on that render having finished within the wait.
        /// </summary>
        public async void editActType(MouseEventArgs args)
        {
            renderactt = true;
            await InvokeAsync(StateHasChanged);

            await Task.Delay(1000);
            actTypeDDDialog.openDialog(1, _actItemTypes);
            StateHasChanged();
        }

        /// <summary>
        /// Same token-then-fetch pattern as setActItemTypes, replacing _jobTitles with a new
        /// collection.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var x = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, token);
            _jobTitles = new ObservableCollection<Job_Titles>(x);
        }

        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();

        /// <summary>
        /// Fetches the job titles again and passes the new collection to the job title drop-down
        /// through triggerBinding2.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }




        public async Task setRegions()
        {
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var x = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, token);
            _regions = new ObservableCollection<Regions>(x);
        }

        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();

        /// <summary>
        /// Fetches the regions again and passes them to the region drop-down through
        /// triggerBinding2.
        /// </summary>
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }


        public async Task setDepartments()
        {
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var x = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, token);
            _departments = new ObservableCollection<Departments>(x);
        }

        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();

        /// <summary>
        /// Unlike acttypesDialogClosed, this handler also re-renders, through InvokeAsync, so the
        /// default job type drop-down picks up the reloaded list. BuildRenderTree wires it to the
        /// dialog as its dialogClosed action.
        /// </summary>
        public async void actitemTypeDialogClosed(bool args)
        {
            await setActItemTypes();
            await InvokeAsync(StateHasChanged);

        }



        /// <summary>
        /// Fetches the departments again and passes them to the department drop-down through
        /// triggerBinding2.
        /// </summary>
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }




        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        public string defVal = "";
        public string nameOfString = "";




        /// <summary>
        /// Emits, in order: the optional activity type dialog, the alert dialog, two toasts, a
        /// spinner anchor and spinner, then either the skeleton or the form, and finally a style
        /// block. Each call site keeps a fixed sequence number, and the skeleton and form branches
        /// use different numbers, so switching notloaded replaces one subtree with the other.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (renderactt)
            {
                builder.OpenComponent<ActTypeDDDialog<Activities_Items_Types>>(0);
                builder.AddAttribute(1, "dialogClosed", new Action<bool>(actitemTypeDialogClosed));
                builder.AddComponentReferenceCapture(2, value => actTypeDDDialog = (ActTypeDDDialog<Activities_Items_Types>)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(3);
            builder.AddAttribute(4, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(5, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Each toast sits in its own region inside AddToast, so both calls can reuse the
            // helper's inner sequence numbers from 0.
            AddToast(builder, 6, "ToastTop", ToastContent, toast => ToastObj = toast);
            AddToast(builder, 7, "ToastTopE", ToastContentE, toast => ToastObjE = toast);

            builder.AddMarkupContent(8, "<div id=\"containerSpin\"></div>\n");
            builder.OpenComponent<SfSpinner>(9);
            builder.AddAttribute(10, "Size", "80");
            // The spinner's visual comes from a SpinnerTemplates child holding a CubeLoader,
            // rather than the default spinner graphic.
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(12);
                spinnerBuilder.AddAttribute(13, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(14);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(15, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(16);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "id", "targetCompanyJobsSettingsPage");
                builder.OpenComponent<EditForm>(19);
                // Binding the form to the current PageData instance means any replacement of
                // PageData changes the form's model on the next render.
                builder.AddAttribute(20, "Model", PageData);
                builder.AddAttribute(21, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddAttribute(22, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                builder.AddAttribute(23, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                // The form content ignores the supplied EditContext and is rebuilt by
                // BuildFormContent on every render, so the bound values always read from the
                // current PageData.
                builder.AddAttribute(24, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => BuildFormContent(formBuilder)));
                builder.AddComponentReferenceCapture(25, value => mainForm = (EditForm)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // The style block is emitted on every render. The .ToastTop and .ToastTopE classes
            // match the CssClass values passed to AddToast and give the success and error toasts
            // their colours.
            builder.AddMarkupContent(26, @"<style>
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
        /// Runs inside the EditForm's child content, so sequence numbers start again at 0 here. The
        /// FluentValidator is emitted first so it attaches to the form's cascaded EditContext
        /// before the inputs.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid");
            builder.AddMarkupContent(3, "<div class=\"row mt-3\">\n<div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\">\n<h5>Jobs Settings</h5>\n</div>\n</div>\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row mt-3");
            // Each AddSwitchColumns call emits a label column and a switch column into the current
            // row, and its region keeps the helper's inner sequence numbers apart from the
            // caller's.
            AddSwitchColumns(builder, 6, "Auto invoice on job completion:", PageData.AutoInvoice, value => PageData.AutoInvoice = value, () => PageData.AutoInvoice);
            builder.CloseElement();

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-3");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-xs-6 col-sm-6 col-lg-6 col-md-6 pl-0 mb-2");
            builder.OpenComponent<SfDropDownList<int?, Activities_Items_Types>>(11);
            builder.AddAttribute(12, "EnableVirtualization", false);
            builder.AddAttribute(13, "Width", "calc(100% - 50px)");
            builder.AddAttribute(14, "ID", "jobsetddact");
            builder.AddAttribute(15, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(16, "Placeholder", "Default Job Type");
            builder.AddAttribute(17, "DataSource", _actItemTypes);
            // The Value, ValueChanged and ValueExpression trio is what @bind-Value expands to.
            // ValueExpression lets the EditContext identify PageData.DefaultJobTypeID for
            // validation.
            builder.AddAttribute(18, "Value", PageData.DefaultJobTypeID);
            builder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.DefaultJobTypeID = value));
            builder.AddAttribute(20, "ValueExpression", (Expression<Func<int?>>)(() => PageData.DefaultJobTypeID));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(dropDownBuilder =>
            {
                dropDownBuilder.OpenComponent<DropDownListEvents<int?, Activities_Items_Types>>(22);
                dropDownBuilder.CloseComponent();
                dropDownBuilder.OpenComponent<DropDownListFieldSettings>(23);
                // The drop-down stores ActivityItemTypeID as its value and shows Name as its text,
                // so DefaultJobTypeID holds a type ID.
                dropDownBuilder.AddAttribute(24, "Value", "ActivityItemTypeID");
                dropDownBuilder.AddAttribute(25, "Text", "Name");
                dropDownBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(26, value => JobTypesDefaultDD = (SfDropDownList<int?, Activities_Items_Types>)value);
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(27);
            builder.AddAttribute(28, "Content", "");
            builder.AddAttribute(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, editActType));
            builder.AddAttribute(30, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
            // The type "button" keeps this edit button from submitting the surrounding form when
            // clicked.
            builder.AddAttribute(31, "type", "button");
            builder.AddAttribute(32, "IconCss", "e-icons e-edit-06");
            builder.AddComponentReferenceCapture(33, value => editBut = (SfButton)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "row mt-3");
            AddSwitchColumns(builder, 36, "Display fault code description in 'work to be done' field:", PageData.Job_CopyFaultDetails, value => PageData.Job_CopyFaultDetails = value, () => PageData.Job_CopyFaultDetails);
            AddSwitchColumns(builder, 37, "Display job / estimate type description in 'work to be done' field:", PageData.Job_CopyJobTypeDetails, value => PageData.Job_CopyJobTypeDetails = value, () => PageData.Job_CopyJobTypeDetails);
            builder.CloseElement();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row mt-3");
            // Only one accordion item can be open at a time. Because LoadOnDemand is true, the
            // Additional Settings content is not built until the item is expanded.
            builder.OpenComponent<SfAccordion>(40);
            builder.AddAttribute(41, "ExpandMode", Syncfusion.Blazor.Navigations.ExpandMode.Single);
            builder.AddAttribute(42, "LoadOnDemand", true);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(accordionBuilder =>
            {
                accordionBuilder.OpenComponent<AccordionEvents>(44);
                accordionBuilder.CloseComponent();
                accordionBuilder.OpenComponent<AccordionAnimationSettings>(45);
                accordionBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<AccordionAnimationCollapse>(47);
                    animationBuilder.AddAttribute(48, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<AccordionAnimationExpand>(49);
                    animationBuilder.AddAttribute(50, "Effect", Syncfusion.Blazor.AnimationEffect.SlideRightOut);
                    animationBuilder.CloseComponent();
                }));
                accordionBuilder.CloseComponent();
                accordionBuilder.OpenComponent<AccordionItems>(51);
                accordionBuilder.AddAttribute(52, "ChildContent", (RenderFragment)(itemsBuilder =>
                {
                    itemsBuilder.OpenComponent<AccordionItem>(53);
                    itemsBuilder.AddAttribute(54, "Expanded", false);
                    itemsBuilder.AddAttribute(55, "HeaderTemplate", (RenderFragment)(headerBuilder => headerBuilder.AddContent(56, "Additional Settings")));
                    itemsBuilder.AddAttribute(57, "ContentTemplate", (RenderFragment)(contentBuilder => BuildAdditionalSettings(contentBuilder)));
                    itemsBuilder.CloseComponent();
                }));
                accordionBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // The Close button, the validation summary and Save are emitted only when the page is
            // not in editing mode.
            if (!_isEditing)
            {
                builder.OpenComponent<SfButton>(58);
                builder.AddAttribute(59, "CssClass", "e-warning e-outline mr-2 mt-3");
                builder.AddAttribute(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                builder.AddAttribute(61, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(62, "Close")));
                builder.CloseComponent();
                builder.OpenComponent<ValidationSummary>(63);
                builder.CloseComponent();
                // A plain submit button. Clicking it makes the EditForm validate and then call
                // HandleValidSubmit or HandleInValidSubmit.
                builder.AddMarkupContent(64, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>\n");
            }
        }

        /// <summary>
        /// Content of the collapsed accordion item. It binds six more company settings directly to
        /// PageData and adds the sales person source drop-down only when the auto-assign switch is
        /// on.
        /// </summary>
        private void BuildAdditionalSettings(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-3");
            AddSwitchColumns(builder, 2, "Show all sites for a customer and not just its related sites:", PageData.AllowSearchAllCustomerSites, value => PageData.AllowSearchAllCustomerSites = value, () => PageData.AllowSearchAllCustomerSites);
            AddSwitchColumns(builder, 3, "Show all customers for a site and not just the related parent customers for a site:", PageData.AllowSearchAllSiteCustomers, value => PageData.AllowSearchAllSiteCustomers = value, () => PageData.AllowSearchAllSiteCustomers);
            builder.CloseElement();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row mt-3");
            AddSwitchColumns(builder, 6, "Use fixed pricing overrides:", PageData.EnableFPriceForCustomer, value => PageData.EnableFPriceForCustomer = value, () => PageData.EnableFPriceForCustomer);
            builder.CloseElement();

            AddTextBoxRow(builder, 7, "Job reference prefix with:", PageData.PrefixJobId, value => PageData.PrefixJobId = value, () => PageData.PrefixJobId);
            AddTextBoxRow(builder, 8, "Job reference sufix with:", PageData.SuffixJobId, value => PageData.SuffixJobId = value, () => PageData.SuffixJobId);

            // A row of two empty one-column cells that only adds vertical spacing between the text
            // boxes and the switches below.
            builder.AddMarkupContent(9, "<div class=\"row mt-3\">\n<div class=\"col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2\">\n</div>\n<div class=\"col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2\">\n</div>\n</div>\n");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "row mt-3");
            AddSwitchColumns(builder, 12, "Auto assign job sales person:", PageData.EnableSalesPerson, value => PageData.EnableSalesPerson = value, () => PageData.EnableSalesPerson);
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row mt-3");
            AddSwitchColumns(builder, 15, "Require tax code to be set for a customer to be allowed on job:", PageData.Job_TaxCodeRequired, value => PageData.Job_TaxCodeRequired = value, () => PageData.Job_TaxCodeRequired);
            builder.CloseElement();

            // EnableSalesPerson is a nullable bool, so both null and false hide the drop-down.
            // Turning the switch on updates PageData, and the switch's EventCallback re-render
            // then makes the drop-down appear.
            if (PageData.EnableSalesPerson == true)
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "row mt-3");
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "col-xs-6 col-sm-6 col-lg-6 col-md-6 pl-0 mb-2");
                builder.OpenComponent<SfDropDownList<byte?, AssignSalesMethods>>(20);
                builder.AddAttribute(21, "EnableVirtualization", false);
                builder.AddAttribute(22, "Width", "calc(100% - 50px)");
                builder.AddAttribute(23, "ID", "jobsetdmethdact");
                builder.AddAttribute(24, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(25, "Placeholder", "Assign sales person from");
                // The choices come from the company record itself. Each item is bound by its ID as
                // the value and its Text as the label.
                builder.AddAttribute(26, "DataSource", PageData.SalesFrom);
                builder.AddAttribute(27, "Value", PageData.SalesPersonFrom);
                builder.AddAttribute(28, "ValueChanged", EventCallback.Factory.Create<byte?>(this, value => PageData.SalesPersonFrom = value));
                builder.AddAttribute(29, "ValueExpression", (Expression<Func<byte?>>)(() => PageData.SalesPersonFrom));
                builder.AddAttribute(30, "ChildContent", (RenderFragment)(dropDownBuilder =>
                {
                    dropDownBuilder.OpenComponent<DropDownListEvents<byte?, AssignSalesMethods>>(31);
                    dropDownBuilder.CloseComponent();
                    dropDownBuilder.OpenComponent<DropDownListFieldSettings>(32);
                    dropDownBuilder.AddAttribute(33, "Value", "ID");
                    dropDownBuilder.AddAttribute(34, "Text", "Text");
                    dropDownBuilder.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(35, value => asssaleDD = (SfDropDownList<byte?, AssignSalesMethods>)value);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Wraps its output in a region keyed by sequence, so one parent can call it several times,
        /// for example with 36 and then 37. The EventCallback is created with this component as
        /// receiver, so each toggle runs valueChanged, such as value =&gt; PageData.AutoInvoice =
        /// value, and then re-renders. The label is written into the markup as it stands.
        /// </summary>
        private void AddSwitchColumns(RenderTreeBuilder builder, int sequence, string label, bool? value, Action<bool?> valueChanged, Expression<Func<bool?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.AddMarkupContent(0, "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\">\n<div class=\"wizard-title \">" + label + "</div>\n</div>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
            builder.OpenComponent<SfSwitch<bool?>>(3);
            builder.AddAttribute(4, "Checked", value);
            builder.AddAttribute(5, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, valueChanged));
            builder.AddAttribute(6, "CheckedExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a whole row with one text box inside its own region. Passing ValueExpression lets
        /// the EditContext track the bound string property for validation.
        /// </summary>
        private void AddTextBoxRow(RenderTreeBuilder builder, int sequence, string placeholder, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
            builder.OpenComponent<SfTextBox>(4);
            builder.AddAttribute(5, "Placeholder", placeholder);
            builder.AddAttribute(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(7, "Value", value);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddAttribute(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a toast that closes after 1500 ms with a progress bar and a close button, fades
        /// in and out, and sits at the right. The capture delegate stores the created SfToast in
        /// whichever field the caller chose.
        /// </summary>
        private void AddToast(RenderTreeBuilder builder, int sequence, string cssClass, string content, Action<SfToast> capture)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "CssClass", cssClass);
            builder.AddAttribute(3, "Timeout", 1500);
            builder.AddAttribute(4, "ShowCloseButton", true);
            builder.AddAttribute(5, "ShowProgressBar", true);
            builder.AddAttribute(6, "Icon", "e-meeting");
            builder.AddAttribute(7, "Content", content);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddAttribute(12, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                    animationBuilder.AddAttribute(14, "Effect", Syncfusion.Blazor.Notifications.ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(15);
                toastBuilder.AddAttribute(16, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(17, value => capture((SfToast)value));
            builder.CloseComponent();
            builder.CloseRegion();
        }





        /// <summary>
        /// Clears every list this component fills and disposes the .NET object reference when it
        /// exists. It does the same work as Dispose, and clearing collections that are already
        /// empty has no effect.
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
        /// Same clearing and disposal as DisposeAsync, written out separately for the synchronous
        /// interface.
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



        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();


        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();






        /// <summary>
        /// Item shape for the country picker. The long ID matches the picker's
        /// SfDropDownList&lt;long, CountryListItem&gt; value type.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }
    }
}
