/*
 * Renders the company invoicing settings admin page at /Admin/CompanyInvoicingSettings, building
 * the whole UI in code through RenderTreeBuilder. On first render it loads four boolean status
 * values from the API, an isConfig flag from local storage, the nominal and tax code lists, and
 * the company record, in that order. It then swaps the loading skeleton for an EditForm bound to
 * PageData. Switches and code dropdowns write straight into PageData, and which ones appear
 * depends on the status values, the platform and the company's accounting sync flags. Submitting
 * validates the form, posts all of PageData and shows a success or error toast. The edit buttons
 * render a nominal or tax code dialog on demand, and closing that dialog reloads the matching
 * list.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using System;
using System.Text.Json;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Runtime.InteropServices.JavaScript;
using System.Text.RegularExpressions;
using Syncfusion.Blazor.Popups;
using System.Threading.Channels;
using Syncfusion.Blazor.Lists;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.Extensions.Configuration;
using Accelist.FluentValidation.Blazor;
using mibetix.Global;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AdminPages
{
    [Route("/Admin/CompanyInvoicingSettings")]
    public class CompanyInvoicingSettings : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Every API call in this class awaits setToken on this service before it uses _httpClient,
        /// so the token step always comes before the request.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }

        [Inject] private HttpClient _httpClient { get; set; }

        /// <summary>
        /// The cascaded values renameFields, regionalVocab, ccT and layoutID are received but are
        /// not read by any method in this class.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")] List<RegionalVocab> regionalVocab { get; set; }

        /// <summary>
        /// Read only once, on first render, when it is copied into isVisEx. A later change to this
        /// parameter does not reach isVisEx.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; } = false;

        /// <summary>
        /// The two toast texts are read when BuildRenderTree passes them to AddToast, so a change
        /// to either shows on the next render.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        /// <summary>
        /// Assigned by the component reference captures in AddToast. They stay null until the first
        /// render has run.
        /// </summary>
        private SfToast ToastObj;
        private SfToast ToastObjE;

         /// <summary>
         /// Four fixed choices whose IDs are CountriesEnum values cast to long. Dispose and
         /// DisposeAsync empty this list.
         /// </summary>
         private List<CountryListItem> rowCountryData = new List<CountryListItem>() {
            new CountryListItem(){ ID = (long)CountriesEnum.Australia, Text = "Australia" },
            new CountryListItem(){ ID = (long)CountriesEnum.Canada, Text = "Canada" },
            new CountryListItem(){ ID = (long)CountriesEnum.UK, Text = "United Kingdom" },
            new CountryListItem(){ ID = (long)CountriesEnum.US, Text = "USA" },
        };


        [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")] string layoutID { get; set; }
        /// <summary>
        /// Cascaded edit state. OnParametersSetAsync copies it into _isEditing, which decides
        /// whether the Close and Save buttons are rendered.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")] bool isEditing { get; set; }
        /// <summary>
        /// The company record that the form edits. setDataSources and clearDataSource replace the
        /// whole instance, the switches and dropdowns write into its properties, and
        /// HandleValidSubmit posts it unchanged.
        /// </summary>
        public Companies PageData { get; set; } = new Companies();

        /// <summary>
        /// Filled by loadActionList. MoreClick matches items by their Text, so the labels here and
        /// the strings in MoreClick must stay identical.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Invoked by exvisCheckChanged with no null check, so it must be supplied before that
        /// handler runs.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public Action<bool> contactCreated { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// A local copy of the cascaded isEditing. RenderFormContent reads this copy, not the
        /// parameter.
        /// </summary>
        private bool _isEditing { get; set; }

        [Parameter] public Action<bool> dialogClosed { get; set; }



        public bool firstNameField { get; set; }
        private bool _isEnterprise { get; set; }

        /// <summary>
        /// Set from isVisExp on first render and inverted by exvisCheckChanged.
        /// </summary>
        public bool isVisEx { get; set; }



        /// <summary>
        /// Every edit button rendered by AddEditButton writes to this one field, so after a render
        /// it holds the last button that was captured.
        /// </summary>
        private SfButton editBut;

        /// <summary>
        /// Captured only while rendernom is true. editNominalCode and editNominalCode2 set that
        /// flag and wait for a render before they use the field.
        /// </summary>
        private NominalsDDDialog<NominalCodes> nominalCodesDialog;
        /// <summary>
        /// Captured by the two nominal code dropdowns in RenderAdvancedSettings. They are only
        /// assigned when those dropdowns are rendered.
        /// </summary>
        public SfDropDownList<long?, NominalCodes> FreeTextCarriageDD;
        public SfDropDownList<long?, NominalCodes> CarriageDD;
        private TaxCodesDDDialog<TaxCodes> taxCodesDialog;

        /// <summary>
        /// Captured by the tax code dropdown, which RenderAdvancedSettings always renders once the
        /// advanced section is shown.
        /// </summary>
        public SfDropDownList<int?, MiniTaxCodes> TaxCodeDD;

        private CompanyChangeLogo _CompanyChangeLogo;
        AlertDialog AlertDialogs;

        private DropDownListField<Job_Titles> jobTitleDD;
        private DropDownListField<Regions> regionDD;
        private DropDownListField<Departments> departmentDD;

        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool> expanderCheckbox;
        private SfDropDownList<long, CountryListItem> countryPicker;


        /// <summary>
        /// The data sources for the nominal and tax code dropdowns. setNominals and setTaxCodes
        /// replace the collection instance rather than editing it in place, so a dropdown only sees
        /// the new list once it renders again.
        /// </summary>
        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new ObservableCollection<NominalCodes>();
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();


        public Companies pageDataEntity;

        public ValidationMessage<Companies> valMessage;

        public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();

        public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        public string defVal = "";
        public string nameOfString = "";
        /// <summary>
        /// clearDataSource replaces it and makes PageData point at the same new instance.
        /// OnAfterRenderAsync passes it to setDataForPage.
        /// </summary>
        [Parameter] public Companies selContact { get; set; }

        /// <summary>
        /// Captured from the SfSpinner in BuildRenderTree. Every caller checks it for null first,
        /// because a handler can run before the spinner reference exists.
        /// </summary>
        private SfSpinner SpinnerObj;

        private bool selDD;
        private int?[] selectVals;

        public ScreenSizeJSInterop JSscreen { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }


        public bool Checked { get; set; } = true;


        /// <summary>
        /// Matches the id of the empty containerSpin div that BuildRenderTree writes just before
        /// the spinner.
        /// </summary>
        private string target { get; set; } = "#containerSpin";


        /// <summary>
        /// Appends items instead of replacing them, so each call adds another pair.
        /// OnAfterRenderAsync calls it only on the first render.
        /// </summary>
        private async Task loadActionList()
        {
            ActionItems.Add(new DropDownMenuItem() { Text = "Delete All Data" });
            ActionItems.Add(new DropDownMenuItem() { Text = "Change Logo" });
            StateHasChanged();
        }

        /// <summary>
        /// Compares the clicked item's display text with a fixed label and opens the logo dialog
        /// only for that label.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Change Logo")
            {

                _CompanyChangeLogo.openDialog();
            }
        }

        /// <summary>
        /// Builds a new Countries object instead of editing the existing one. Only CountryID and
        /// CountryCurrencyCharacter are set, so any other fields on the previous
        /// PageData.CompanyCountry are dropped.
        /// </summary>
        public async void countryValChange(ChangeEventArgs<long?, Countries> args)
        {
            Countries curr = new Countries();

            // Each check compares the nullable value with one enum value. For example, choosing UK
            // leaves only the last check true, so the character is "£". A value outside these four
            // leaves the character at its default.
            if (args.Value == (long)CountriesEnum.US) { curr.CountryCurrencyCharacter = "$"; }
            if (args.Value == (long)CountriesEnum.Canada) { curr.CountryCurrencyCharacter = "$"; }
            if (args.Value == (long)CountriesEnum.Australia) { curr.CountryCurrencyCharacter = "$"; }
            if (args.Value == (long)CountriesEnum.UK) { curr.CountryCurrencyCharacter = "£"; }

            // args.Value is a nullable long. A null value makes .Value throw
            // InvalidOperationException, so this line needs a selected country.
            curr.CountryID = args.Value.Value;
            PageData.CompanyCountry = curr;
        }


        /// <summary>
        /// Runs each time the parent passes parameters, so a change in the cascaded edit state
        /// reaches _isEditing before the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;

        }

        /// <summary>
        /// Loads the company record and replaces PageData with it. The EditForm is bound to
        /// PageData, so the form shows the new record on the re-render below. It always returns
        /// true; a failing request throws instead of returning false.
        /// </summary>
        public async Task<bool> setDataSources()
        {
            await httpService.setToken();
            // A default CancellationToken can never be cancelled, so the request runs until the
            // HttpClient finishes or gives up.
            var cancellationToken = new CancellationToken();
            // These options replace the web defaults that GetFromJsonAsync would use without them.
            // JSON property names must therefore match the C# names exactly, case included.
            // Preserve reads $id and $ref metadata back into shared object references, and
            // MaxDepth allows nesting up to 128 levels.
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // GetFromJsonAsync throws HttpRequestException on a non-success status, and that
            // exception escapes to the caller. A JSON null body sets PageData to null.
            PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options, cancellationToken);



            StateHasChanged();
            return true;
        }



        public async void CloseAlert(MouseEventArgs args)
        {
            // This does nothing if the parent did not supply dialogClosed.
            dialogClosed?.Invoke(true);
        }

        /// <summary>
        /// Loads nominal codes first and tax codes second. Each load replaces its collection, and
        /// the dropdowns pick up the new lists on the next render.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            await setNominals();
            await setTaxCodes();

            return true;
        }

        /// <summary>
        /// While true, BuildRenderTree shows the Skeleton instead of the form. OnAfterRenderAsync
        /// clears it once, after all first-render loading is done.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Leaves selContact and PageData pointing at one new, empty Companies instance, so later
        /// edits made through PageData also show through selContact.
        /// </summary>
        public void clearDataSource()
        {
            selContact = new Companies();
            PageData = selContact;
        }

        /// <summary>
        /// keypressH sets this when Enter is pressed inside the form. Nothing in this class sets it
        /// back to false.
        /// </summary>
        private bool avoidSaveOnEnter = false;

        /// <summary>
        /// Wired as a checkbox change handler. It reports the new checked state to the parent
        /// together with a fixed GUID string, then re-renders.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
        {
            // Inverts the flag instead of copying args.Checked, so the flag matches the checkbox
            // only if it started equal to it. It starts from isVisExp on first render.
            isVisEx = !isVisEx;

            expanderChanged(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
            StateHasChanged();
        }

        public bool isLookingUp = false;

        public bool CanRenderDetails;


        /// <summary>
        /// All loading happens here, after the first render, so the page first shows the skeleton
        /// and then fills in. Each step is awaited in turn, so the requests run one after another.
        /// An exception in any step stops the sequence and leaves notloaded true.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                // Created once, on first render. DisposeOld, Dispose and DisposeAsync release it.
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;

                CanRenderDetails = true;
                Console.WriteLine($"initcontdetails");

                // Its StateHasChanged re-renders while notloaded is still true, so only the
                // skeleton and the dialogs change.
                await loadActionList();

                await httpService.setToken();
                var cancellationToken = new CancellationToken();
                JsonSerializerOptions options = new()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The four status requests share one pattern: get the token, then GET a JSON bool.
                // These values decide which switches RenderFormContent and RenderAdvancedSettings
                // show, so they are loaded before notloaded turns false.
                var result = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", options, cancellationToken);
                assstatus = result;


                await httpService.setToken();
                var cancellationToken2 = new CancellationToken();
                options = new()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                result = await _httpClient.GetFromJsonAsync<bool>("/GetContStatus", options, cancellationToken2);
                contstatus = result;


                await httpService.setToken();
                var cancellationToken3 = new CancellationToken();
                options = new()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                result = await _httpClient.GetFromJsonAsync<bool>("/GetJobsStatus", options, cancellationToken3);
                jobstatus = result;

                await httpService.setToken();
                var cancellationToken4 = new CancellationToken();
                options = new()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Stored in _isEnterprise, which no render method in this class reads.
                result = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options, cancellationToken4);
                _isEnterprise = result;


                // The key is checked before it is read, so a missing key leaves isConfig at false
                // rather than reading a default value.
                if (await localStorage.ContainKeyAsync("isConfig") == true)
                {
                    var res = await localStorage.GetItemAsync<bool>("isConfig");
                    isConfig = res;
                }

                // Loads the dropdown lists and the company record. The argument is not read inside
                // setDataForPage.
                await setDataForPage(selContact);

                // Keeps the skeleton up for a further 1.5 seconds after loading before the form is
                // rendered.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();



            }

        }

        private string textVal { get; set; } = "";
        /// <summary>
        /// Tells the EditContext that the named PageData property changed and that validation state
        /// changed, so validators run for that field and validation messages refresh. A null field
        /// name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                // The FieldIdentifier is built on the current PageData instance. It only matches
                // form fields while the EditForm's model is that same instance.
                var accessor = new FieldIdentifier(PageData, fieldN);
                if (accessor.FieldName != null && accessor.Model != null)
                {
                    args.NotifyFieldChanged(accessor);
                    args.NotifyValidationStateChanged();
                }
            }
        }


        private async void onRowUsersChange(int args)
        {

        }

        public bool rendernom = false;
        public bool rendertax = false;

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
        /// Fetches the nominal code list and wraps it in a new ObservableCollection. A null JSON
        /// body makes the ObservableCollection constructor throw ArgumentNullException.
        /// </summary>
        public async Task setNominals()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options, cancellationToken);
            _nominalCodes = new ObservableCollection<NominalCodes>(result);
        }

        /// <summary>
        /// Follows the same pattern as setNominals but reads the shorter tax code records used by
        /// the tax code dropdown.
        /// </summary>
        public async Task setTaxCodes()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.GetFromJsonAsync<List<MiniTaxCodes>>("/GetTaxCodesMini", options, cancellationToken);
            _taxCodes = new ObservableCollection<MiniTaxCodes>(result);
        }

        /// <summary>
        /// Runs when the nominal codes dialog reports that it closed. It reloads the list so the
        /// dropdowns can show codes that were changed in the dialog.
        /// </summary>
        public async void nominalsDialogClosed(bool args)
        {
            await setNominals();
        }

        public async void taxcodesDialogClosed(bool args)
        {
            await setTaxCodes();
        }

        /// <summary>
        /// Attached to the EditForm's OnValidSubmit, so it runs only after the FluentValidator and
        /// any other validators report the model valid.
        /// </summary>
        private async void HandleValidSubmit()
        {
            // The spinner is shown for the whole request, and for at least the 500 ms wait below.
            if (SpinnerObj is not null)
            {
                await SpinnerObj.ShowAsync();
            }

            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // PageData is posted as a whole. The API replies with a JSON bool that reports whether
            // the save succeeded.
            // An error status or false shows the error toast and true shows the success toast. A
            // request that fails, or a success body that is not a JSON bool, shows the error toast.
            bool saved;
            try
            {
                var response = await _httpClient.PostAsJsonAsync<Companies>("/SaveCompany", PageData, options, cancellationToken);
                saved = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
            }
            catch (Exception)
            {
                saved = false;
            }
            if (saved == false)
            {
                await ToastObjE.ShowAsync();
            }
            else
            {
                if (ToastObj is not null)
                {
                    await ToastObj.ShowAsync();
                }
            }

            // Keeps the spinner visible for half a second after the toast appears, even when the
            // save returned quickly.
            await Task.Delay(500);

            if (SpinnerObj is not null)
            {
                await SpinnerObj.HideAsync();
            }

            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Attached to OnInvalidSubmit. It only writes to the console; the validation messages
        /// themselves come from ValidationSummary in RenderFormContent.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Attached to the EditForm's onkeypress in BuildRenderTree. Only the Enter key changes
        /// state.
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
        /// Clears CustomersSuppliers, then loads the dropdown lists before the company record, so
        /// the code lists exist when the record's selected codes are bound.
        /// </summary>
        public async Task setDataForPage(Companies selectedContacts)
        {

            CustomersSuppliers.Clear();
            await setDropdownSources();
            await setDataSources();
        }

        /// <summary>
        /// Picks how to navigate. On Android and iOS, and on other platforms when openInNewTab is
        /// true, the URL is opened through ScreenSizeJSInterop.openLink with a "_self" target.
        /// Otherwise NavigationManager navigates inside the app without forcing a reload.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            // A new ScreenSizeJSInterop is created on every call, and the last one is kept in
            // JSscreen.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink($"{url}", "_self");
            }
            else
            {
                if (openInNewTab == true)
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink($"{url}", "_self");
                }
                else
                {
                    NavigationManager.NavigateTo(url, forceLoad: false);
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
        /// A DotNetObjectReference to this component, created on first render. It is released by
        /// DisposeOld and by both dispose methods.
        /// </summary>
        private DotNetObjectReference<CompanyInvoicingSettings> ObjectReference;

        public void DisposeOld()
        {
            ObjectReference?.Dispose();
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        public async void setFocused(bool args)
        {

        }

        /// <summary>
        /// The API status values loaded on first render. jobstatus, contstatus and assstatus each
        /// decide whether some switches are rendered. isConfig comes from local storage and is not
        /// read in this class.
        /// </summary>
        public bool assstatus = false;
        public bool contstatus = false;
        public bool jobstatus = false;
        public bool isConfig = false;

        /// <summary>
        /// Opens the nominal codes dialog, which only exists in the render tree while rendernom is
        /// true. The flag is set first, a render is queued, and on desktop the method waits a
        /// second so the render can capture nominalCodesDialog before openDialog(1) is called on
        /// it.
        /// </summary>
        public async void editNominalCode(string args)
        {
            // Once set, rendernom is never cleared in this class, so the dialog stays in the tree
            // after its first use.
            rendernom = true;
            await InvokeAsync(StateHasChanged);
            // Both platform checks must be false for the wait to happen. On Android and iOS
            // openDialog runs without this one-second wait.
            if (!OperatingSystem.IsAndroid() == true && !OperatingSystem.IsIOS() == true)
            {
                await Task.Delay(1000);
            }

            nominalCodesDialog.openDialog(1);
            StateHasChanged();
        }

        /// <summary>
        /// Does the same as editNominalCode but shows the spinner for the whole wait. Both nominal
        /// code edit buttons in RenderAdvancedSettings call this version.
        /// </summary>
        public async void editNominalCode2(MouseEventArgs args)
        {
            if (SpinnerObj is not null)
            {
                await SpinnerObj.ShowAsync();
            }
            rendernom = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() == true && !OperatingSystem.IsIOS() == true)
            {
                await Task.Delay(1000);
            }

            nominalCodesDialog.openDialog(1);
            StateHasChanged();

            // Keeps the spinner up for a second after the dialog opens before hiding it.
            await Task.Delay(1000);

            if (SpinnerObj is not null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// Uses the same render-then-wait pattern as editNominalCode, but for the tax codes dialog
        /// gated by rendertax.
        /// </summary>
        public async void editTaxCode(MouseEventArgs args)
        {
            rendertax = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() == true && !OperatingSystem.IsIOS() == true)
            {
                await Task.Delay(1000);
            }
            // Hands the current tax code list to the dialog when it opens.
            taxCodesDialog.openDialog(1, _taxCodes);

            StateHasChanged();
        }

        /// <summary>
        /// setJobTitles, setRegions and setDepartments follow one pattern: fetch a list and replace
        /// the matching collection with a new instance.
        /// </summary>
        public async Task setJobTitles()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options, cancellationToken);
            _jobTitles = new ObservableCollection<Job_Titles>(result);
        }

        /// <summary>
        /// After reloading, it pushes the new collection into the captured job title dropdown
        /// through triggerBinding2. This needs jobTitleDD to have been assigned.
        /// regionsDialogClosed and departmentsDialogClosed do the same for their own dropdowns.
        /// </summary>
        public async void jobtitlesDialogClosed(bool args)
        {
            await setJobTitles();
            jobTitleDD.triggerBinding2(_jobTitles);
        }

        public async Task setRegions()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, cancellationToken);
            _regions = new ObservableCollection<Regions>(result);
        }

        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD.triggerBinding2(_regions);
        }

        public async Task setDepartments()
        {
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            JsonSerializerOptions options = new()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var result = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options, cancellationToken);
            _departments = new ObservableCollection<Departments>(result);
        }

        public async void departmentsDialogClosed(bool args)
        {
            await setDepartments();
            departmentDD.triggerBinding2(_departments);
        }

        /// <summary>
        /// Empties every collection the component owns, including the fixed country list, and
        /// releases the DotNetObjectReference. Dispose below does the same steps in the same order.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            _nominalCodes.Clear();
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

        public void Dispose()
        {
            ActionItems.Clear();
            _nominalCodes.Clear();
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
        /// Builds the page by hand. The two code dialogs are added only when their flags are set.
        /// The alert dialog, both toasts and the spinner are always present. The main area shows
        /// either the skeleton or the form, followed by a style block. The sequence numbers here
        /// must stay unique and in order for Blazor's diff to match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Gated by the flags that editNominalCode and editTaxCode set. Until a flag is set,
            // the matching dialog field stays null.
            if (rendernom)
            {
                builder.OpenComponent<NominalsDDDialog<NominalCodes>>(0);
                builder.AddAttribute(1, "dialogClosed", new Action<bool>(nominalsDialogClosed));
                builder.AddComponentReferenceCapture(2, value => nominalCodesDialog = (NominalsDDDialog<NominalCodes>)value);
                builder.CloseComponent();
            }

            if (rendertax)
            {
                builder.OpenComponent<TaxCodesDDDialog<TaxCodes>>(3);
                builder.AddAttribute(4, "dialogClosed", new Action<bool>(taxcodesDialogClosed));
                builder.AddComponentReferenceCapture(5, value => taxCodesDialog = (TaxCodesDDDialog<TaxCodes>)value);
                builder.CloseComponent();
            }

            // The alert dialog is always rendered. Its close callback only re-renders the page
            // through diagClosedAlert.
            builder.OpenComponent<AlertDialog>(6);
            builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(8, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Each toast is built inside its own region at sequences 9 and 10. The two calls can
            // therefore reuse the same inner numbers without clashing.
            AddToast(builder, 9, "ToastTop", ToastContent, toast => ToastObj = toast);
            AddToast(builder, 10, "ToastTopE", ToastContentE, toast => ToastObjE = toast);

            // An empty target element that sits just before the spinner in the markup.
            builder.AddMarkupContent(11, "<div id=\"containerSpin\"></div>\n");
            // The spinner is rendered before the skeleton/form switch, so SpinnerObj is captured
            // on the first render even while loading is still going on.
            builder.OpenComponent<SfSpinner>(12);
            builder.AddAttribute(13, "Size", "80");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(15);
                spinnerBuilder.AddAttribute(16, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(17);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(18, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // The skeleton stays until OnAfterRenderAsync finishes all first-render loading and
            // its extra wait.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(19);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "id", "targetCompanyPortalSettingsPage");
                builder.OpenComponent<EditForm>(22);
                // The EditForm is bound to whatever instance PageData holds. When setDataSources
                // swaps in a new record, the form receives the new model on the next render.
                builder.AddAttribute(23, "Model", PageData);
                builder.AddAttribute(24, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                builder.AddAttribute(25, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                builder.AddAttribute(26, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                // The form's EditContext argument is ignored. RenderFormContent is converted to
                // the RenderFragment that the form renders.
                builder.AddAttribute(27, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
                builder.AddComponentReferenceCapture(28, value => mainForm = (EditForm)value);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Global styles written with the page. The ToastTop and ToastTopE classes give the
            // success and error toasts their green and orange-red backgrounds, and e-edit-06
            // supplies the icon that AddEditButton uses.
            builder.AddMarkupContent(29, @"<style>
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
        /// Lays out the form body. The validator comes first, then the heading, then the four
        /// job-related switches when jobstatus is true, then a single-item accordion holding the
        /// advanced settings, and last the Close and Save buttons when not editing.
        /// </summary>
        private void RenderFormContent(RenderTreeBuilder builder)
        {
            // Placed inside the EditForm so that it hooks into the form's EditContext, which
            // decides whether a submit goes to HandleValidSubmit or HandleInValidSubmit.
            builder.OpenComponent<FluentValidator>(0);
            builder.CloseComponent();

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container-fluid");
            builder.AddMarkupContent(3, "<div class=\"row mt-3\">\n    <div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\">\n        <h5>Invoicing Settings</h5>\n    </div>\n</div>\n");

            if (jobstatus)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "row mt-3");
                // Each call adds a label column and a switch bound two-way to one nullable bool
                // property of PageData. The 2 gives the label two medium-width grid columns.
                AddSwitchSetting(builder, 6, 2, "Include Job completion date as Invoice line:", PageData.Order_IncJobDate, value => PageData.Order_IncJobDate = value, () => PageData.Order_IncJobDate);
                AddSwitchSetting(builder, 7, 2, "Include Job ID as Invoice line:", PageData.Order_IncJobID, value => PageData.Order_IncJobID = value, () => PageData.Order_IncJobID);
                builder.CloseElement();

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "row mt-3");
                AddSwitchSetting(builder, 10, 2, "Include 'work to be done' text as Invoice line:", PageData.Order_IncWorkToBeDone, value => PageData.Order_IncWorkToBeDone = value, () => PageData.Order_IncWorkToBeDone);
                AddSwitchSetting(builder, 11, 2, "Include 'work done' text as Invoice line:", PageData.Order_IncWorkDone, value => PageData.Order_IncWorkDone = value, () => PageData.Order_IncWorkDone);
                builder.CloseElement();
            }

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row mt-3");
            builder.OpenComponent<SfAccordion>(14);
            // Single mode keeps at most one item open. LoadOnDemand defers rendering the item's
            // content, so RenderAdvancedSettings runs only once the item is expanded.
            builder.AddAttribute(15, "ExpandMode", Syncfusion.Blazor.Navigations.ExpandMode.Single);
            builder.AddAttribute(16, "LoadOnDemand", true);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(accordionBuilder =>
            {
                accordionBuilder.OpenComponent<AccordionEvents>(18);
                accordionBuilder.CloseComponent();

                accordionBuilder.OpenComponent<AccordionAnimationSettings>(19);
                accordionBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<AccordionAnimationCollapse>(21);
                    animationBuilder.AddAttribute(22, "Effect", Syncfusion.Blazor.AnimationEffect.None);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<AccordionAnimationExpand>(23);
                    animationBuilder.AddAttribute(24, "Effect", Syncfusion.Blazor.AnimationEffect.SlideRightOut);
                    animationBuilder.CloseComponent();
                }));
                accordionBuilder.CloseComponent();

                accordionBuilder.OpenComponent<AccordionItems>(25);
                accordionBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(itemsBuilder =>
                {
                    // The only accordion item. It starts collapsed, so the advanced switches and
                    // code dropdowns are not shown until the user opens it.
                    itemsBuilder.OpenComponent<AccordionItem>(27);
                    itemsBuilder.AddAttribute(28, "Expanded", false);
                    itemsBuilder.AddAttribute(29, "HeaderTemplate", (RenderFragment)(headerBuilder => headerBuilder.AddContent(30, "Advanced Settings")));
                    itemsBuilder.AddAttribute(31, "ContentTemplate", (RenderFragment)RenderAdvancedSettings);
                    itemsBuilder.CloseComponent();
                }));
                accordionBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            // Both buttons are left out while editing, so there is no way to close or save from
            // this form in that state.
            if (!_isEditing)
            {
                builder.OpenComponent<SfButton>(32);
                builder.AddAttribute(33, "CssClass", "e-warning e-outline mr-2 mt-3");
                builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                builder.AddAttribute(35, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(36, "Close")));
                builder.CloseComponent();
                builder.OpenComponent<ValidationSummary>(37);
                builder.CloseComponent();
                // A plain submit button inside the EditForm. Clicking it runs validation and then
                // one of the two submit handlers.
                builder.AddMarkupContent(38, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>\n");
            }
        }

        /// <summary>
        /// Renders the advanced section. Each row is its own div, and single switches inside a row
        /// are added only when their status flag is true. With jobstatus, contstatus and assstatus
        /// all false, only the consolidation, parts/labour, charge and timesheet switches plus the
        /// tax code dropdown remain.
        /// </summary>
        private void RenderAdvancedSettings(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-3");
            // The number passed after the sequence is the medium column width of the label.
            // Passing 1 instead of 2, as for the labour switch, narrows the label to col-md-1.
            AddSwitchSetting(builder, 2, 2, "Consolidate Quantities (combine lines that are of the same item):", PageData.Order_ConsolQuantities, value => PageData.Order_ConsolQuantities = value, () => PageData.Order_ConsolQuantities);
            if (jobstatus)
            {
                AddSwitchSetting(builder, 3, 2, "Group lines for each job and show split total:", PageData.Order_ConsolTotalPriceForJob, value => PageData.Order_ConsolTotalPriceForJob = value, () => PageData.Order_ConsolTotalPriceForJob);
            }
            builder.CloseElement();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row mt-3");
            AddSwitchSetting(builder, 6, 2, "Show parts lines on invoice:", PageData.Order_ConsolTotalPriceSeperatePartsLabour, value => PageData.Order_ConsolTotalPriceSeperatePartsLabour = value, () => PageData.Order_ConsolTotalPriceSeperatePartsLabour);
            AddSwitchSetting(builder, 7, 1, "Show Labour lines on invoice:", PageData.Order_ConsolTotalPriceSeperateLabour, value => PageData.Order_ConsolTotalPriceSeperateLabour = value, () => PageData.Order_ConsolTotalPriceSeperateLabour);
            builder.CloseElement();

            if (jobstatus)
            {
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "row mt-3");
                AddSwitchSetting(builder, 10, 2, "Include main assigned user name as Invoice line:", PageData.Order_IncJobUser, value => PageData.Order_IncJobUser = value, () => PageData.Order_IncJobUser);
                AddSwitchSetting(builder, 11, 2, "Include further work text as Invoice line:", PageData.Order_IncFurtherWork, value => PageData.Order_IncFurtherWork = value, () => PageData.Order_IncFurtherWork);
                builder.CloseElement();
            }

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row mt-3");
            // The contract pricing switch is left out when contstatus is false, but the parts
            // selling price switch in the same row is always shown.
            if (contstatus)
            {
                AddSwitchSetting(builder, 14, 1, "Apply contract pricing to invoice lines:", PageData.Order_CheckForContracts, value => PageData.Order_CheckForContracts = value, () => PageData.Order_CheckForContracts);
            }
            AddSwitchSetting(builder, 15, 2, "Show parts selling price on invoice:", PageData.Order_ChargeParts, value => PageData.Order_ChargeParts = value, () => PageData.Order_ChargeParts);
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "row mt-3");
            AddSwitchSetting(builder, 18, 1, "Show labour selling price on invoice:", PageData.Order_ChargeLabour, value => PageData.Order_ChargeLabour = value, () => PageData.Order_ChargeLabour);
            if (assstatus)
            {
                AddSwitchSetting(builder, 19, 2, "Include main asset details as Invoice line:", PageData.Order_IncJobAssetDetails, value => PageData.Order_IncJobAssetDetails = value, () => PageData.Order_IncJobAssetDetails);
            }
            builder.CloseElement();

            if (jobstatus)
            {
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "row mt-3");
                AddSwitchSetting(builder, 22, 2, "Show expense selling price on invoice:", PageData.Order_ChargeExpenses, value => PageData.Order_ChargeExpenses = value, () => PageData.Order_ChargeExpenses);
                AddSwitchSetting(builder, 23, 2, "Clone jobs spare text fields to invoice spare text fields:", PageData.CopySpareTextF, value => PageData.CopySpareTextF = value, () => PageData.CopySpareTextF);
                builder.CloseElement();
            }

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "row mt-3");
            if (contstatus)
            {
                AddSwitchSetting(builder, 26, 2, "Include contract details as Invoice line:", PageData.Order_ShowContractDesc, value => PageData.Order_ShowContractDesc = value, () => PageData.Order_ShowContractDesc);
            }
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "row mt-3");
            AddSwitchSetting(builder, 29, 2, "Include timesheet notes as invoice line items:", PageData.EnableTimeSheetNotes, value => PageData.EnableTimeSheetNotes = value, () => PageData.EnableTimeSheetNotes);
            builder.CloseElement();

            // The nominal code dropdowns appear only on platforms other than Android and iOS, and
            // only when at least one of the three accounting sync flags is exactly true. A null
            // flag counts as off.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()
                && (PageData.QBOnlineSyncEnabled == true || PageData.QBDesktopSyncEnabled == true || PageData.XeroSyncEnabled == true))
            {
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "row mt-3");

                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
                // Binds the free text nominal code to the shared nominal list, using NominalCodeID
                // as the value and Name as the shown text. The captured reference goes to
                // FreeTextCarriageDD.
                AddCodeDropDown(builder, 34, "NOMINALDD", "Search Nominal Codes", "Free text item nominal code", _nominalCodes, PageData.Order_TextItemNominalCode, value => PageData.Order_TextItemNominalCode = value, () => PageData.Order_TextItemNominalCode, "NominalCodeID", "Name", dropDown => FreeTextCarriageDD = dropDown);
                // Both nominal edit buttons call editNominalCode2, so each opens the same dialog,
                // which edits the whole nominal list.
                AddEditButton(builder, 35, editNominalCode2);
                builder.CloseElement();

                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
                AddCodeDropDown(builder, 38, "NOMINALDD2", "Search Nominal Codes", "Carriage item nominal code", _nominalCodes, PageData.Order_CarriageNominalCode, value => PageData.Order_CarriageNominalCode = value, () => PageData.Order_CarriageNominalCode, "NominalCodeID", "Name", dropDown => CarriageDD = dropDown);
                AddEditButton(builder, 39, editNominalCode2);
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "row mt-3");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "col-xs-4 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
            // The tax code dropdown is always rendered in this section. Its items show
            // FormatTaxCodeValueOneLine as their text, and the selected TaxCodeID is stored in
            // PageData.TaxCodeId.
            AddCodeDropDown(builder, 44, "TAXDDDD", "Search Tax Codes", "Charge rate items tax code", _taxCodes, PageData.TaxCodeId, value => PageData.TaxCodeId = value, () => PageData.TaxCodeId, "TaxCodeID", "FormatTaxCodeValueOneLine", dropDown => TaxCodeDD = dropDown);
            AddEditButton(builder, 45, editTaxCode);
            builder.CloseElement();
            // Two empty one-column cells that fill out the row next to the tax code column.
            builder.AddMarkupContent(46, "<div class=\"col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2\">\n</div>\n<div class=\"col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2\">\n</div>\n");
            builder.CloseElement();
        }

        /// <summary>
        /// Adds one SfToast that hides itself after 1500 ms, with a close button, a progress bar,
        /// fade animations and right-side placement. The callback receives the component reference
        /// so each caller can store its own toast.
        /// </summary>
        private void AddToast(RenderTreeBuilder builder, int sequence, string cssClass, string content, Action<SfToast> captureReference)
        {
            // The region gives each toast its own sequence space. Two calls can therefore use the
            // same inner numbers 0 to 17 without colliding.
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
                    animationBuilder.AddAttribute(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                    animationBuilder.AddAttribute(14, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(15);
                toastBuilder.AddAttribute(16, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // The cast is needed because reference capture passes the component as object.
            builder.AddComponentReferenceCapture(17, value => captureReference((SfToast)value));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds a label column and an SfSwitch inside its own region. The Checked, CheckedChanged
        /// and CheckedExpression triple works like a two-way binding: the value is shown, the
        /// setter lambda writes changes back, and the expression names the property for validation.
        /// </summary>
        private void AddSwitchSetting(RenderTreeBuilder builder, int sequence, int mediumColumns, string label, bool? value, Action<bool?> valueChanged, Expression<Func<bool?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            // The label is placed directly into raw markup. mediumColumns sets only the md width;
            // the other breakpoints stay at 2. For example, 1 produces col-md-1.
            builder.AddMarkupContent(0, $"<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-{mediumColumns} pl-0 mb-2\">\n    <div class=\"wizard-title \">{label}</div>\n</div>\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
            builder.OpenComponent<SfSwitch<bool?>>(3);
            builder.AddAttribute(4, "Checked", value);
            // Creating the callback with this as the receiver makes Blazor re-render this
            // component after the setter runs, so the switch shows the stored value.
            builder.AddAttribute(5, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, valueChanged));
            builder.AddAttribute(6, "CheckedExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// A generic helper for the code pickers. TValue is the bound value type and TItem the list
        /// item type. valueField and textField name the item properties used for the value and the
        /// text. The bound value is supplied through the same value, setter and expression triple
        /// as AddSwitchSetting.
        /// </summary>
        private void AddCodeDropDown<TValue, TItem>(RenderTreeBuilder builder, int sequence, string id, string filterBarPlaceholder, string placeholder, IEnumerable<TItem> dataSource, TValue value, Action<TValue> valueChanged, Expression<Func<TValue>> valueExpression, string valueField, string textField, Action<SfDropDownList<TValue, TItem>> captureReference)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDownList<TValue, TItem>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            // Leaves 50 px of the column free. The edit button that AddEditButton adds sits there,
            // in the same column div.
            builder.AddAttribute(2, "Width", "calc(100% - 50px)");
            builder.AddAttribute(3, "ID", id);
            builder.AddAttribute(4, "AllowFiltering", false);
            builder.AddAttribute(5, "FilterBarPlaceholder", filterBarPlaceholder);
            builder.AddAttribute(6, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            builder.AddAttribute(7, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(8, "Placeholder", placeholder);
            // Receives the collection instance as it is at render time. After setNominals or
            // setTaxCodes replace the collection, the dropdown only sees the new list on a later
            // render.
            builder.AddAttribute(9, "DataSource", dataSource);
            builder.AddAttribute(10, "Value", value);
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<TValue>(this, valueChanged));
            builder.AddAttribute(12, "ValueExpression", valueExpression);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(dropDownBuilder =>
            {
                dropDownBuilder.OpenComponent<DropDownListEvents<TValue, TItem>>(14);
                dropDownBuilder.CloseComponent();
                // Maps item properties to the value and the displayed text. These strings must
                // name real properties of TItem, such as NominalCodeID and Name.
                dropDownBuilder.OpenComponent<DropDownListFieldSettings>(15);
                dropDownBuilder.AddAttribute(16, "Value", valueField);
                dropDownBuilder.AddAttribute(17, "Text", textField);
                dropDownBuilder.CloseComponent();
            }));
            // Casts the captured component to the concrete dropdown type before handing it to the
            // caller's setter.
            builder.AddComponentReferenceCapture(18, reference => captureReference((SfDropDownList<TValue, TItem>)reference));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds an icon-only button inside its own region. type="button" stops the click from
        /// submitting the surrounding EditForm.
        /// </summary>
        private void AddEditButton(RenderTreeBuilder builder, int sequence, Action<MouseEventArgs> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddAttribute(1, "Content", "");
            builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddAttribute(3, "IconPosition", Syncfusion.Blazor.Buttons.IconPosition.Left);
            builder.AddAttribute(4, "type", "button");
            builder.AddAttribute(5, "IconCss", "e-icons e-edit-06");
            // Every call overwrites editBut. When all three code pickers render, editBut ends up
            // holding the tax code button, because that one is added last.
            builder.AddComponentReferenceCapture(6, reference => editBut = (SfButton)reference);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// A value and text pair for the country picker. ID holds a CountriesEnum value cast to
        /// long.
        /// </summary>
        public class CountryListItem
        {
            public long ID { get; set; }
            public string Text { get; set; }
        }
    }
}
