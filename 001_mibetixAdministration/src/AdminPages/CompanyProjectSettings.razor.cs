/*
 * Blazor page at /Admin/CompanyProjectSettings that loads one company record from the server,
 * shows it for editing and posts it back when the form submits as valid. On first render it builds
 * the action menu, asks the server whether the account is enterprise, reads an isConfig flag from
 * browser local storage, then loads activity item types and the company through setDataForPage,
 * and after a further pause clears notloaded so the page can show the data. Every server call
 * first runs httpService.setToken and then uses the injected HttpClient with the same JSON
 * options. Job title, region, department and activity type lists are reloaded when their edit
 * dialogs close, and the first three are pushed into their dropdown fields. Dispose and
 * DisposeAsync each clear the held lists and release the JS object reference.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsEx;
using Blazored.LocalStorage;
using System.Net.Http;
using System.Net.Http.Headers;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Microsoft.JSInterop;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Net.Http.Json;
using System.Collections.ObjectModel;
using mibetix.Global;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Navigations;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using Syncfusion.Blazor.Lists;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using System.Linq.Expressions;
using Syncfusion.Blazor.Data;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AdminPages
{
    [Route("/Admin/CompanyProjectSettings")]
    public partial class CompanyProjectSettings : ComponentBase , IDisposable,IAsyncDisposable
    {
        /// <summary>
        /// Created once on the first render; each dispose path releases it, and the null checks
        /// there cover disposal before any render has happened.
        /// </summary>
        DotNetObjectReference<CompanyProjectSettings> ObjectReference;
        public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();
        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();
        string ToastContent { get; set; } = "Succesfully Saved";
        SfToast ToastObj;
        string ToastContentE { get; set; } = "Error Saving";
        SfToast ToastObjE;
        /// <summary>
        /// The IDs do not follow list order (United Kingdom is 4, USA is 3), so match entries by ID
        /// and not by position.
        /// </summary>
        List<CountryListItem> rowCountryData = new List<CountryListItem>() {
                        new CountryListItem { ID = 1, Text = "Australia" },
                        new CountryListItem { ID = 2, Text = "Canada" },
                        new CountryListItem { ID = 4, Text = "United Kingdom" },
                        new CountryListItem { ID = 3, Text = "USA" }
        };
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }

        }
        /// <summary>
        /// Replaced as a whole by setDataSources with the server's company and by clearDataSource
        /// with an empty one, so anything holding the previous instance stops seeing later edits.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        public SfDropDownList<int?, ReduceInvMethods> reduceonDD;
        public SfDropDownList<int?, TaxCodes> TaxCodeDD;
        SfButton editBut;
        CompanyChangeLogo _CompanyChangeLogo;
        AlertDialog AlertDialogs;
        string target { get; set; } = "#containerSpin";
        DropDownListField<Job_Titles> jobTitleDD;
        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        DropDownListField<Regions> regionDD;
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        DropDownListField<Departments> departmentDD;
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        SfDialog DialogObj;
        EditForm mainForm;
        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        SfCheckBox<bool> expanderCheckbox;
        private SfDropDownList<long, CountryListItem> countryPicker;
        /// <summary>
        /// Only forces a re-render so markup that depends on the checkbox state is redrawn.
        /// </summary>
        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        public Companies pageDataEntity;
        public ValidationMessage<Companies> valMessage;
        string textVal { get; set; }

        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; }
        [Parameter]
        public System.Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public System.Action<bool> tabRefresh { get; set; }
        public ObservableCollection<inheritenceData> inhData { get; set; }

        [Parameter]
        public System.Action<bool> dialogClosed { get; set; }
        private bool _isEditing { get; set; }
        private bool _isEnterprise { get; set; }

        SfSpinner SpinnerObj;
        /// <summary>
        /// Set to true by keypressH when Enter is pressed.
        /// </summary>
        bool avoidSaveOnEnter = false;
        public bool isConfig;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public System.Action<bool> contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        private async void onRowUsersChange(int args)
        {
        
        }

        public bool isLookingUp;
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

        public bool firstNameField { get; set; }
        public bool CanRenderDetails;
        bool selDD = false;
        Nullable<int>[] selectVals;
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        public async void diagChangeClosedAlert(bool args)
        {
            StateHasChanged();
        }
       
        public bool isVisEx { get; set; }
        /// <summary>
        /// Replaces _actItemTypes with a new list rather than filling the existing one; the token
        /// is a default CancellationToken, so the request cannot be cancelled from here.
        /// </summary>
        public async Task setActItemTypes()
        {
            await httpService.setToken();
            var cToken = new CancellationToken();
            var serializeOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", serializeOptions, cToken);
        }
        /// <summary>
        /// Being async void, the caller cannot await the reload or see an exception from it.
        /// </summary>
        public async void acttypesDialogClosed(bool args)
        {
            await setActItemTypes();
        }

        public async void taxcodesDialogClosed(bool args)
        {
         
        }
        private async void HandleValidSubmit()
        {
            // The spinner reference may not be set yet if the spinner has not rendered, hence the
            // null check before showing and hiding.
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();
            await httpService.setToken();
            var cToken = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // Sends all of PageData, not just the merge switch, so any other field loaded from the
            // server is written back as it was received.
            // The server answers with a plain JSON boolean; false selects the error toast and true
            // selects the success toast. An error status or a request that fails counts as false.
            bool content;
            try
            {
                var response = await _httpClient.PostAsJsonAsync<Companies>("/SaveCompany", PageData, options, cToken);
                content = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                content = false;
            }

            if (!content)
            {
                await ToastObjE.ShowAsync();
            }
            else
            {
                if (ToastObj != null)
                    await ToastObj.ShowAsync();
            }
            // The 500 ms pause keeps the spinner up after the toast appears, so even a fast save
            // shows it briefly.
            await Task.Delay(500);
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        /// <summary>
        /// Only the Enter key changes state; every other key is ignored.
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
        public Companies selContact { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Appends to ActionItems without clearing it, so a second call would duplicate both
        /// entries; the only call here is on the first render.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem { Text = "Change Logo" });

            this.StateHasChanged();
        }
        /// <summary>
        /// Items are matched by their display text, so renaming an entry in loadActionList must be
        /// mirrored in these comparisons.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Delete All Data")
            {

            }
            else if (args.Item.Text == "Change Logo")
            {

                _CompanyChangeLogo.openDialog();

            }


        }
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS, and elsewhere when openInNewTab is true, the URL goes to
        /// ScreenSizeJSInterop.openLink with the "_self" target; otherwise NavigationManager
        /// navigates inside the app without forcing a reload and adds a history entry instead of
        /// replacing the current one.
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

        /// <summary>
        /// Builds a fresh Countries holding only the ID and currency symbol and swaps it into
        /// PageData.CompanyCountry, so any other fields of the previous country object are dropped.
        /// Example: the UK value gives "£", Australia, Canada and US give "$", and any other value
        /// leaves the symbol unset. args.Value must be non-null because it is cast to long.
        /// </summary>
        public async void countryValChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, Countries> args)
        {
            Countries c = new Countries();
            if (args.Value == (long)CountriesEnum.UK) //UK
            {
                c.CountryCurrencyCharacter = "£";

            }
            if (args.Value == (long)CountriesEnum.Australia) //Australia
            {
                c.CountryCurrencyCharacter = "$";

            }
            if (args.Value == (long)CountriesEnum.Canada) //Canada
            {
                c.CountryCurrencyCharacter = "$";

            }
            if (args.Value == (long)CountriesEnum.US) //USA
            {
                c.CountryCurrencyCharacter = "$";

            }
            c.CountryID = (long)args.Value;

            PageData.CompanyCountry = c;

        }
        public async void tabSelectedReload()
        {
        }

        /// <summary>
        /// Clears CustomersSuppliers, then loads activity item types and then the company record,
        /// in that order; it returns true once both finish, and an exception from either call
        /// propagates to the caller.
        /// </summary>
        public async Task<bool> setDataForPage(Companies selectedContacts)
        {
            CustomersSuppliers.Clear();

            await setDropdownSources();
            await setDataSources();
            return true;
        }
        /// <summary>
        /// Copies the cascaded editing flag into the private field on every parameter update, so
        /// the private copy follows the host.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;

        }

        /// <summary>
        /// Tells the host that the dialog closed. Nothing is called when no dialogClosed callback
        /// was supplied, as on the /Admin/CompanyProjectSettings route.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            dialogClosed?.Invoke(true);
        }


        /// <summary>
        /// Overwrites PageData with the server's company; if the response body is JSON null,
        /// PageData becomes null. StateHasChanged redraws the form with the new model.
        /// </summary>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();
            var cToken = new CancellationToken();
            var serializeOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", serializeOptions, cToken);
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// Only the activity item types are reloaded here; job titles, regions and departments load
        /// when their dialogs close.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
       
            await setActItemTypes();
            return true;
        }

        /// <summary>
        /// selContact and PageData end up pointing at the same new empty Companies, so edits made
        /// through one show through the other.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies();
            PageData = selContact;
        }
        /// <summary>
        /// isVisEx is flipped rather than set from args.Checked, while the host's expanderChanged
        /// receives args.Checked together with a fixed identifier string.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool> args)
        {
            isVisEx = !isVisEx;
            expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            this.StateHasChanged();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                // The isVisExp parameter is copied only here, so later changes to it do not reach
                // isVisEx.
                isVisEx = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                await loadActionList();
                await httpService.setToken();
                var cToken = new CancellationToken();
                var serializeOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                // The enterprise flag is fetched before the company data; a failed request throws
                // out of this method, and setDataForPage then never runs.
                var result = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", serializeOptions, cToken);
                _isEnterprise = result;

                // The key is checked before reading, so a missing key leaves isConfig at its
                // default of false.
                if (await localStorage.ContainKeyAsync("isConfig"))
                {
                    var i = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = i;
                }
                await setDataForPage(selContact);
                // notloaded stays true for a further 1.5 seconds after the data has arrived, and
                // only then is the page redrawn with it.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();


            }
        }

        public async void setFocused(bool args)
        {

        }

        /// <summary>
        /// Builds a new ObservableCollection, so controls bound to the old instance keep showing
        /// the old items until they are handed the new one.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            var cToken = new CancellationToken();
            var serializeOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var resultC = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", serializeOptions, cToken);
            _jobTitles = new ObservableCollection<Job_Titles>(resultC);
        }
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            // Runs after the reload completes so the dropdown is rebound to the new collection,
            // not the one that was just replaced.
            jobTitleDD.triggerBinding2(_jobTitles);
        }

        public async Task setRegions()
        {
            await httpService.setToken();
            var cToken = new CancellationToken();
            var serializeOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var resultC = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", serializeOptions, cToken);
            _regions = new ObservableCollection<Regions>(resultC);
        }
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            // Same order as for job titles: reload first, then hand the new collection to the
            // dropdown.
            regionDD.triggerBinding2(_regions);
        }
        public async Task setDepartments()
        {
            await httpService.setToken();
            var cToken = new CancellationToken();
            var serializeOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var resultC = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", serializeOptions, cToken);
            _departments = new ObservableCollection<Departments>(resultC);
        }

        public async void actitemTypeDialogClosed(bool args)
        {
            await setActItemTypes();

        }
        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            // The department dropdown is rebound only after setDepartments has swapped in the new
            // collection.
            departmentDD.triggerBinding2(_departments);
        }
        /// <summary>
        /// Releases only the JS object reference; the lists are left as they are.
        /// </summary>
        public async void DisposeOld()
        {

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Starts true and is cleared only at the end of the first-render load in
        /// OnAfterRenderAsync.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Repeats the same steps as Dispose, so whichever of the two runs, the lists are emptied
        /// and the object reference released. Clearing the ObservableCollections raises their
        /// change events to any control still bound to them.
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

        /// <summary>
        /// Re-runs validation for one named property of PageData and then tells the form to refresh
        /// its messages; the null check comes first because FieldIdentifier rejects a null field
        /// name.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var value = new FieldIdentifier(PageData, fieldN);
                if ((value.FieldName != null) && (value.Model != null))
                {
                    // Field change must be signalled before the validation state change, so
                    // validators have updated the message store by the time messages are redrawn.
                    args.NotifyFieldChanged(value);
                    args.NotifyValidationStateChanged();
                }
            }
        }

    }


}
