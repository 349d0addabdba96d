/*
 * Blazor admin page that loads the company record and shows a small "Customers Settings" form
 * whose Save button posts the record back to the server. Nothing loads during initialization. On
 * the first render, OnAfterRenderAsync fills the action menu, asks the server for the enterprise
 * flag, reads "isConfig" from local storage, and calls setDataForPage, which loads the nominal and
 * tax code lists and then the company itself. Until that finishes, notloaded keeps a Skeleton on
 * screen in place of the form. Every request first awaits httpService.setToken and uses the same
 * System.Text.Json options. Both disposal paths empty the lists and release the .NET object
 * reference.
 */
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AdminPages
{
    /// <summary>
    /// The route makes the component a standalone page at this path. It also implements both
    /// IDisposable and IAsyncDisposable, and the two teardown methods do the same work.
    /// </summary>
    [Route("/Admin/CompanyCustomerSitesSettings")]
    public class CompanyCustomerSitesSettings : ComponentBase, IAsyncDisposable, IDisposable
	{
		/// <summary>
		/// setToken on this service is awaited before every request the page sends, so the token
		/// step finishes before _httpClient is used.
		/// </summary>
		[Inject] HttpService httpService { get; set; }
        [Inject] private System.Net.Http.HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Text bound to the Content of the green success toast; ToastContentE below feeds the
        /// orange-red error toast.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// Both code lists are replaced with new collection instances by setNominals and
        /// setTaxCodes, not refilled in place, so a holder of the old instance keeps the old items.
        /// </summary>
        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new ObservableCollection<NominalCodes>();
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();
        /// <summary>
        /// Model of the EditForm and the body posted to /SaveCompany. setDataSources and
        /// clearDataSource swap in a new instance, and countryValChange replaces its
        /// CompanyCountry.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public string defVal = "";
        public string nameOfString = "";
        public SfDropDownList<string, DefaultContractsForMethods> defaultContractForDD;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        SfButton editBut;
        [Parameter] public Action<bool> dialogClosed { get; set; }
        AlertDialog AlertDialogs;
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        /// <summary>
        /// Cascaded editing flag, copied into _isEditing on every parameter set; the Close and Save
        /// controls render only while _isEditing is false.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter] public bool isVisExp { get; set; }
        /// <summary>
        /// Created on first render and released by Dispose, DisposeAsync or DisposeOld; each
        /// release path null-checks it first.
        /// </summary>
        DotNetObjectReference<CompanyCustomerSitesSettings> ObjectReference;
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        private bool _isEditing { get; set; } = false;
        /// <summary>
        /// Set from the /GetIsEnterprise response during the first render.
        /// </summary>
        private bool _isEnterprise { get; set; } = false;
        public bool Checked { get; set; } = true;
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Selector that matches the empty containerSpin div emitted just before the spinner in the
        /// render tree.
        /// </summary>
        private string target { get; set; } = "#containerSpin";
        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public ObservableCollection<DefaultContactsPhoneMethods> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<DefaultContactsPhoneMethods>();
        public ObservableCollection<DefaultContactsEmailMethods> _defaultContactEmailMethods { get; set; } = new ObservableCollection<DefaultContactsEmailMethods>();
        [Parameter] public Action<bool> contactCreated { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Inject]
        public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        SfToast ToastObj;
        SfToast ToastObjE;
        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }
        private SfCheckBox<bool> expanderCheckbox;
        private SfDropDownList<long, CountryListItem> countryPicker;
        public Companies pageDataEntity;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;
        public bool isConfig;
        /// <summary>
        /// Only asks for a re-render after a checkbox change; the new value is not stored here.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
		private string textVal { get; set; }
		
		
        EditForm mainForm;
		
		
		/// <summary>
		/// dialogClosed is a parameter with no default. Clicking Close without a parent that
		/// supplies it calls nothing.
		/// </summary>
		public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }
		
		
		/// <summary>
		/// Tells the EditContext that the named PageData property changed, so validators that
		/// listen for field changes run for it. NotifyValidationStateChanged then makes validation
		/// messages and the summary redraw. A null field name does nothing.
		/// </summary>
		public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                // The identifier is built on PageData, so fieldN must be a property name of
                // Companies for validation to find a matching rule.
                FieldIdentifier idf = new FieldIdentifier(PageData, fieldN);

                if (idf.FieldName != null && idf.Model != null)
                {
                    args.NotifyFieldChanged(idf);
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
        /// Bound to the AlertDialog's dialogClosed in the render tree; it only re-renders the page
        /// once the dialog closes.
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
        /// Reloads the nominal code list with GET /GetNominalCodes. Because
        /// ReferenceHandler.Preserve is set, the JSON may carry $id and $ref metadata for shared
        /// objects. With PropertyNameCaseInsensitive false, property names must match the C# names
        /// exactly.
        /// </summary>
        public async Task setNominals()
        {
            await httpService.setToken();
            // A new CancellationToken is the default token, which can never be cancelled, so the
            // request runs until the HttpClient timeout.
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options, ct); ;
            // A null JSON body makes the ObservableCollection constructor throw
            // ArgumentNullException, and a non-success status makes GetFromJsonAsync throw before
            // this line.
            _nominalCodes = new ObservableCollection<NominalCodes>(x);
        }
		
		
        /// <summary>
        /// Same pattern as setNominals, against /GetTaxCodesMini, producing the reduced
        /// MiniTaxCodes list.
        /// </summary>
        public async Task setTaxCodes()
        {
            await httpService.setToken();
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesMini", options, ct); ;
            _taxCodes = new ObservableCollection<MiniTaxCodes>(x);
        }
		
		
		
        /// <summary>
        /// Reacts only when the selection is cleared: a null value sets PageData.DefaultPhone to
        /// -1. Any non-null value leaves PageData unchanged.
        /// </summary>
        public async void conttractformethchange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, string> args)
        {
            if (args.Value == null)
            {
                PageData.DefaultPhone = -1;
            }
        }
		
		
        /// <summary>
        /// Like conttractformethchange, but for an int? dropdown. A null value writes -1 into
        /// PageData.DefaultPhone.
        /// </summary>
        public async void contactemailmethchange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, int?> args)
        {
            if (args.Value == null)
            {
                PageData.DefaultPhone = -1;
            }
        }
        
        /// <summary>
        /// async void, so the reload runs after the dialog-close callback has already returned. A
        /// failing request is rethrown on the renderer's synchronization context instead of
        /// reaching the caller.
        /// </summary>
        public async void nominalsDialogClosed(bool args)
        {
            await setNominals();
        }
		
		
        public async void taxcodesDialogClosed(bool args)
        {
            await setTaxCodes();
        }
		
        [Parameter] public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// This is async void, so the EditForm cannot await it, and an exception thrown after the
        /// first await is not returned to the form's submit handling. The spinner is shown before
        /// the token is set and the post is sent, and it is hidden only at the end. A failing save
        /// request is treated as false, so the error toast shows and the spinner is hidden.
        /// </summary>
        private async void HandleValidSubmit()
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await httpService.setToken();
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // Starts false, so any path that does not read a true body ends at the error toast.
            bool resultx = false;
            try
            {
                // Posts the whole PageData graph with the same reference-preserving options, so
                // the server has to accept $id and $ref metadata.
                var x = await _httpClient.PostAsJsonAsync("/SaveCompany", PageData, options, ct);

                // The response body is read as a JSON bool. A body that is not a bool throws a
                // JsonException, which the catch below turns into false.
                resultx = await x.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                resultx = false;
            }

            if (resultx == false)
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

            // The 500 ms pause keeps the spinner on screen briefly after the toast appears, before
            // it is hidden.
            await Task.Delay(500);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            Console.WriteLine("OnValidSubmit");
        }
		
		
        /// <summary>
        /// Wired to OnInvalidSubmit; it only writes to the console. The validation messages
        /// themselves come from ValidationSummary.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
		
		
        /// <summary>
        /// Sets avoidSaveOnEnter when the key reported is "Enter"; other keys leave it as it is.
        /// Nothing in this class sets it back to false.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if(args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
		
		
        [Parameter] public Companies selContact { get; set; }
        /// <summary>
        /// Left empty: all loading happens in OnAfterRenderAsync on the first render. notloaded
        /// starts true, so the first render shows the Skeleton.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
			
        }
		
		
        /// <summary>
        /// Appends two menu entries and re-renders. It is called once, on first render; calling it
        /// again would add duplicate entries, because the list is never cleared first.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });
            
            StateHasChanged();
        }
		
		
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS, and on other platforms when openInNewTab is true, the URL is opened
        /// through a new ScreenSizeJSInterop, with "_self" passed as the target in both cases.
        /// Otherwise NavigationManager navigates without forcing a full page load.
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
                    NavigationManager.NavigateTo(url, false);
                }
            }
        }
		
		
        public async void tabSelected()
        {
            
        }

        /// <summary>
        /// Builds a fresh Countries object that holds only CountryID and a currency character, then
        /// assigns it to PageData.CompanyCountry. Any other data on the previous country object is
        /// not carried over. For example, picking US gives CountryID = (long)CountriesEnum.US and
        /// "$", picking UK gives "£", and any other country leaves the character unset.
        /// </summary>
        public async void countryValChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, Countries> args)
        {
            Countries count = new Countries();
            // Comparing the long? value with a long is a lifted comparison, so a null value fails
            // every branch instead of throwing.
            if (args.Value == (long)CountriesEnum.UK)
            {
                count.CountryCurrencyCharacter = "£";
            }
            if (args.Value == (long)CountriesEnum.Australia)
            {
                count.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.Canada)
            {
                count.CountryCurrencyCharacter = "$";
            }
            if (args.Value == (long)CountriesEnum.US)
            {
                count.CountryCurrencyCharacter = "$";
            }
            // args.Value.Value throws InvalidOperationException when the selection is cleared,
            // because it reads a null long?.
            count.CountryID = args.Value.Value;

            PageData.CompanyCountry = count;
        }

        public async void tabSelectedReload()
        {

        }
		
		
        /// <summary>
        /// Empties CustomersSuppliers, then loads the two code lists and finally the company, one
        /// request after another. The argument is not read, so PageData comes from /GetAllCompany.
        /// Returns true once all requests finish; a failing request throws out of the method.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)
        {
            CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();
            
            return true;
        }


        /// <summary>
        /// Runs on every parameter update, so a parent that changes the cascaded editing flag
        /// toggles the Close and Save controls on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
        }
        /// <summary>
        /// Replaces PageData with the company returned by GET /GetAllCompany and re-renders.
        /// Because the EditForm Model becomes a new object, EditForm builds a new EditContext,
        /// which discards earlier validation messages and field state.
        /// </summary>
        public async Task<bool> setDataSources()
        {
			await httpService.setToken();
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
			
			
            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, ct);
            
            StateHasChanged();
            return true;
        }
		
        /// <summary>
        /// Loads nominal codes, then tax codes, in sequence. If the first request throws, the
        /// second is not attempted.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setNominals();
            await setTaxCodes();
            return true;
        }
		
		
        /// <summary>
        /// Assigns one new Companies instance to both selContact and PageData, so the two share it
        /// until one of them is replaced.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies();
            PageData = selContact;
        }
		
		
        /// <summary>
        /// Flips isVisEx on each change instead of copying args.Checked. The checkbox value itself
        /// goes to the parent, through expanderChanged, together with a fixed identifier string.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;
            expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            StateHasChanged();
        }
		
		
        private bool avoidSaveOnEnter = false;
        /// <summary>
        /// All first-load work happens here, in this order: action menu, enterprise flag,
        /// local-storage config, then page data. Later renders skip the block.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                
                ObjectReference = DotNetObjectReference.Create(this);
                // Seeds the internal expander flag from the isVisExp parameter once; later changes
                // to the parameter are not copied.
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                await loadActionList();
				
                await httpService.setToken();
                var ct = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var an = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options, ct);
                _isEnterprise = an;
                // Checking for the key first means a missing "isConfig" entry leaves isConfig
                // false instead of reading a default value.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var reda = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = reda;
                }

                await setDataForPage(selContact);


                // Keeps the Skeleton visible for another 1.5 seconds after all data has arrived.
                await Task.Delay(1500);

                notloaded = false;
                // Needed because finishing OnAfterRenderAsync does not trigger another render by
                // itself. Without it, the form would not replace the Skeleton until some other
                // event re-rendered the page.
                StateHasChanged();
            }
        }
		
		
        public ValidationMessage<Companies> valMessage;
        public async void setFocused(bool args)
        {
            
        }
		
		
        /// <summary>
        /// Same request pattern as setNominals, against /GetJobTitles; the result replaces
        /// _jobTitles with a new collection.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, ct); ;
            _jobTitles = new ObservableCollection<Job_Titles>(x);
        }
		
		
        /// <summary>
        /// After the reload, the new collection is handed to jobTitleDD through triggerBinding2,
        /// because _jobTitles now refers to a different instance.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }
		
		
        private DropDownListField<Job_Titles> jobTitleDD;
        /// <summary>
        /// Same request pattern, against /GetRegions; regionsDialogClosed then passes the result to
        /// regionDD.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, ct); ;
            _regions = new ObservableCollection<Regions>(x);

        }
		
		
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }
		
		
        SfDialog DialogObj;
        private DropDownListField<Regions> regionDD;
        /// <summary>
        /// Same request pattern, against /GetDepartments; departmentsDialogClosed then passes the
        /// result to departmentDD.
        /// </summary>
        public async Task setDepartments()
        {
            await httpService.setToken();
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, ct); ;
            _departments = new ObservableCollection<Departments>(x);
        }
		
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }
		
        private DropDownListField<Departments> departmentDD;


        /// <summary>
        /// Loads the default contact phone methods from /GetDefaultContactPhones into a new
        /// collection. The email variant below does the same with /GetDefaultContactEmails.
        /// </summary>
        public async Task setDefaultContactPhoneMethods()
        {
            await httpService.setToken();
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<List<DefaultContactsPhoneMethods>>("/GetDefaultContactPhones", options, ct); ;
            _defaultContactPhoneMethods = new ObservableCollection<DefaultContactsPhoneMethods>(x);
        }
		
		
		
        public async Task setDefaultContactEmailMethods()
        {
            await httpService.setToken();
            var ct = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var x = await _httpClient.GetFromJsonAsync<List<DefaultContactsEmailMethods>>("/GetDefaultContactEmails", options, ct); ;
            _defaultContactEmailMethods = new ObservableCollection<DefaultContactsEmailMethods>(x);
        }
		
		
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        /// <summary>
        /// Releases only the .NET object reference; unlike Dispose and DisposeAsync, it leaves all
        /// the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        /// <summary>
        /// Switches the page body between the Skeleton (true) and the EditForm (false). It is
        /// cleared only at the end of the first-render loading in OnAfterRenderAsync.
        /// </summary>
        public bool notloaded { get; set; } = true;
        private SfSpinner SpinnerObj;
        /// <summary>
        /// Emits, in order, the alert dialog, the success and error toasts, the spinner with a
        /// CubeLoader template, then either the Skeleton or the form, followed by a style block.
        /// The reference captures fill AlertDialogs, ToastObj, ToastObjE, SpinnerObj and mainForm
        /// only after a render, which is why the save path checks some of them for null. Sequence
        /// numbers must stay constant and unique so the renderer can diff frames.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<AlertDialog>(0);
            __builder.AddAttribute(1, "dialogClosed", diagClosedAlert);
            __builder.AddComponentReferenceCapture(2, (__value) => {
                AlertDialogs = (AlertDialog)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\n\n");
            // Success toast: green through the ToastTop class, closes after 1500 ms, shows a
            // progress bar, sits on the right, and fades in and out.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(4);
            __builder.AddAttribute(5, "Title", "Info");
            __builder.AddAttribute(6, "CssClass", "ToastTop");
            __builder.AddAttribute(7, "Timeout", 1500);
            __builder.AddAttribute(8, "ShowCloseButton", true);
            __builder.AddAttribute(9, "ShowProgressBar", true);
            __builder.AddAttribute(10, "Icon", "e-meeting");
            __builder.AddAttribute(11, "Content", ToastContent);
            __builder.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(13, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(14);
                __builder2.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddMarkupContent(16, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(17);
                    __builder3.AddAttribute(18, "Effect", ToastEffect.FadeIn);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(19, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(20);
                    __builder3.AddAttribute(21, "Effect", ToastEffect.FadeOut);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(22, "\n    ");
                }
                )
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(23, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(24);
                __builder2.AddAttribute(25, "X", "Right");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(26, "\n");
            }
            )
            );
            __builder.AddComponentReferenceCapture(27, (__value) => {
                ToastObj = (SfToast)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(28, "\n\n");
            // Error toast with the same settings as the success toast, but styled orange-red
            // through ToastTopE and showing ToastContentE.
            __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(29);
            __builder.AddAttribute(30, "Title", "Info");
            __builder.AddAttribute(31, "CssClass", "ToastTopE");
            __builder.AddAttribute(32, "Timeout", 1500);
            __builder.AddAttribute(33, "ShowCloseButton", true);
            __builder.AddAttribute(34, "ShowProgressBar", true);
            __builder.AddAttribute(35, "Icon", "e-meeting");
            __builder.AddAttribute(36, "Content", ToastContentE);
            __builder.AddAttribute(37, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(38, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(39);
                __builder2.AddAttribute(40, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddMarkupContent(41, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(42);
                    __builder3.AddAttribute(43, "Effect", ToastEffect.FadeIn);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(44, "\n        ");
                    __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(45);
                    __builder3.AddAttribute(46, "Effect", ToastEffect.FadeOut);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(47, "\n    ");
                }
                )
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(48, "\n    ");
                __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(49);
                __builder2.AddAttribute(50, "X", "Right");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(51, "\n");
            }
            )
            );
            __builder.AddComponentReferenceCapture(52, (__value) => {
                ToastObjE = (SfToast)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(53, "\n\n<div id=\"containerSpin\"></div>\n");
            // Spinner shown and hidden around the save request; the CubeLoader template replaces
            // the default spinner graphic.
            __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(54);
            __builder.AddAttribute(55, "Size", "80");
            __builder.AddAttribute(56, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(57);
                __builder2.AddAttribute(58, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<CubeLoader>(59);
                    __builder3.CloseComponent();
                }
                )
                );
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(60, "\n");
            }
            )
            );
            __builder.AddComponentReferenceCapture(61, (__value) => {
                SpinnerObj = (SfSpinner)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(62, "\n\n\n");
            if (notloaded)
            {
                __builder.AddContent(63, "     ");
                __builder.OpenComponent<Skeleton>(64);
                __builder.CloseComponent();
                __builder.AddMarkupContent(65, "\n");
            }
            else
            {
                __builder.OpenElement(66, "div");
                __builder.AddAttribute(67, "id", "targetCompanyCustomerSitesSettings");
                __builder.AddMarkupContent(68, "\n\n\n\n\n\n\n\n    ");
                // The form binds to PageData, so replacing PageData gives the form a new
                // EditContext on the next render.
                __builder.OpenComponent<EditForm>(69);
                __builder.AddAttribute(70, "Model", PageData);
                // The lambda fires the async void save and returns at once, so EditForm treats the
                // submit as finished before the request completes.
                __builder.AddAttribute(71, "OnValidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditContext>(this, () => HandleValidSubmit()));
                __builder.AddAttribute(72, "OnInvalidSubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                // EditForm passes unmatched attributes to its form element, so keypresses anywhere
                // inside the form reach keypressH.
                __builder.AddAttribute(73, "onkeypress", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                __builder.AddAttribute(74, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<EditContext>)((context) => (__builder2) => {
                    __builder2.AddMarkupContent(75, "\n        ");
                    // FluentValidator attaches its validation to the EditForm's EditContext; a
                    // Save click reaches HandleValidSubmit only when that validation passes.
                    __builder2.OpenComponent<FluentValidator>(76);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(77, "\n\n\n\n\n        ");
                    __builder2.AddMarkupContent(78, "<div class=\"container-fluid\">\n\n\n\n\n\n            <div class=\"row mt-3\">\n\n                <div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\">\n\n                    <h5>Customers Settings</h5>\n\n                </div>\n            </div>\n\n\n\n\n\n\n\n            <div class=\"row mt-3\">\n\n\n\n\n            </div>\n\n\n\n\n\n\n\n\n\n        </div>\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n");
                    // When the page is not in editing mode, it shows the Close button, the
                    // validation summary and a submit button. A click on the submit button runs
                    // validation and then either the valid or the invalid handler.
                    if (!_isEditing)
                    {
                        __builder2.AddContent(79, "                ");
                        __builder2.OpenComponent<SfButton>(80);
                        __builder2.AddAttribute(81, "CssClass", "e-warning e-outline mr-2 mt-3");
                        __builder2.AddAttribute(82, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                        __builder2.AddAttribute(83, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.AddContent(84, "Close");
                        }
                        ));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(85, "\n            ");
                        __builder2.OpenComponent<ValidationSummary>(86);
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(87, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>\n");
                    }
                    __builder2.AddContent(88, "    ");
                }
                )
                );
                __builder.AddComponentReferenceCapture(89, (__value) => {
                    mainForm = (EditForm)__value;
                }
                );
                __builder.CloseComponent();
                __builder.AddMarkupContent(90, "\n\n\n\n\n\n");
                __builder.CloseElement();
                __builder.AddMarkupContent(91, "\n");
            }
            // The ToastTop and ToastTopE rules give the two toasts their green and orange-red
            // backgrounds; !important lets them override the toast's default colours.
            __builder.AddMarkupContent(92, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n\n    .wizard-title {\n        color: white;\n    }\n\n    .e-edit-06::before {\n        content: '\\e7a3';\n    }\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    .e-plus::before {\n        content: '\\e7f9';\n    }\n</style>");
        }
        public CompanyCustomerSitesSettings()
        {
        }

        
        /// <summary>
        /// Empties every list the page holds, then releases the object reference. Clear raises a
        /// Reset notification on each ObservableCollection for any remaining subscribers.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            ActionItems.Clear();
            _taxCodes.Clear();
            _nominalCodes.Clear();
            _taxCodes.Clear();
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same teardown as DisposeAsync, for callers that dispose synchronously.
        /// </summary>
        public async void Dispose()
        {
            ActionItems.Clear();
            _taxCodes.Clear();
            _nominalCodes.Clear();
            _taxCodes.Clear();
            _jobTitles.Clear();
            _regions.Clear();
            _departments.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            CustomersSuppliers.Clear();
            HierarchyDefs.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

       

        /// <summary>
        /// Item type for countryPicker; its long ID matches that dropdown's long value type, and
        /// Text holds the label shown for each entry.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }
    }
}
