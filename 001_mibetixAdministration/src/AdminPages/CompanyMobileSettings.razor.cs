/*
 * Renders a company settings page, served at /Admin/CompanyMobileSettings, whose form edits two
 * nullable flags on a Companies record: AllowZeroStockOnDevice and ShowOUJobsOnMobile. The render
 * tree is built by hand in BuildRenderTree, and it shows a Skeleton instead of the form until
 * notloaded turns false. Loading happens once, in OnAfterRenderAsync on the first render. That
 * step builds the action menu, reads the enterprise flag and the isConfig local-storage entry, and
 * then calls setDataForPage, which fetches activity item types and replaces PageData with the
 * company from /GetAllCompany. A valid submit posts PageData to /SaveCompany and reports the
 * outcome through one of two toasts while the spinner is shown. Every request awaits
 * httpService.setToken() first and uses the same case-sensitive, reference-preserving JSON
 * options.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.ObjectModel;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsAuthCore;
using Blazored.LocalStorage;
using System.Net.Http.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components.Forms;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using Syncfusion.Blazor.SplitButtons;
using System.Threading;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Rendering;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Administration.AdminPages;

/// <summary>
/// Reachable by this route and also renderable as a child component; the [Parameter] callbacks are
/// supplied only when a parent renders it.
/// </summary>
[Route("/Admin/CompanyMobileSettings")]
public class CompanyMobileSettings : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on the first render and disposed by Dispose, DisposeAsync and DisposeOld; it is null
    /// until then, which is why each disposal checks it.
    /// </summary>
    private DotNetObjectReference<CompanyMobileSettings> ObjectReference;


    /// <summary>
    /// Assigned by the reference capture at sequence 2 of BuildRenderTree, so it is null during the
    /// very first render pass.
    /// </summary>
    private AlertDialog AlertDialogs { get; set; }
    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    /// <summary>
    /// setActItemTypes replaces this list with a new instance each time rather than adding to it.
    /// </summary>
    public List<Activities_Items_Types> _actItemTypes { get; set; } = new List<Activities_Items_Types>();

    public SfDropDownList<int, ReduceInvMethods> reduceonDD;

    public SfDropDownList<int?, TaxCodes> TaxCodeDD;

    private SfButton editBut;

    /// <summary>
    /// ToastObj shows success and ToastObjE shows failure after a save; both are set through the
    /// capture callbacks passed to AddToast.
    /// </summary>
    private SfToast ToastObj;

    private SfToast ToastObjE;

    /// <summary>
    /// Passed as the toast Content each time the render tree is built.
    /// </summary>
    string ToastContent { get; set; } = "Succesfully Saved";

    string ToastContentE { get; set; } = "Error Saving";

    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }

    CompanyChangeLogo _CompanyChangeLogo;

    private DropDownListField<Job_Titles> jobTitleDD;

    private DropDownListField<Regions> regionDD;

    private DropDownListField<Departments> departmentDD;

    /// <summary>
    /// Called by exvisCheckChanged with the checkbox state and a fixed GUID string; it is invoked
    /// without a null check, so a parent must supply it before that handler runs.
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    [Parameter]
    public bool isVisExp { get; set; }

    /// <summary>
    /// Four fixed country entries; DisposeAsync and Dispose clear this list along with the other
    /// collections.
    /// </summary>
    private List<CountryListItem> rowCountryData = new List<CountryListItem> { new CountryListItem { ID = 1, Text = "Australia" },
        new CountryListItem { ID = 2, Text = "Canada" }, new CountryListItem { ID = 4, Text = "United Kingdom" }, new CountryListItem { ID = 3, Text = "USA" } };

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }

    /// <summary>
    /// Cascaded editing flag; OnParametersSetAsync copies it into the private _isEditing that
    /// BuildRenderTree reads.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    public ObservableCollection<inheritenceData> inhData { get; set; }

    private bool _isEditing { get; set; }

    private bool _isEnterprise { get; set; }

    [Inject] public PermissionsMethodsClient permMethods { get; set; }

    /// <summary>
    /// Bound as the EditForm model. It starts as an empty Companies and is replaced by
    /// setDataSources; the form is only rendered after that replacement, because notloaded is still
    /// true while the replacement happens.
    /// </summary>
    public Companies PageData { get; set; } = new Companies();

    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// Filled by loadActionList; MoreClick matches clicks against these Text values, so the strings
    /// must stay identical in both places.
    /// </summary>
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject] public IJSRuntime JsRuntime { get; set; }

    EditForm mainForm;

    SfCheckBox<bool> expanderCheckbox;

    private SfDropDownList<long, CountryListItem> countryPicker;

    [Parameter]
    public Action<bool> contactCreated { get; set; }
    [Inject] public ILocalStorageService localStorage { get; set; }

    SfDialog DialogObj;

    public Companies pageDataEntity;

    public ValidationMessage<Companies> valMessage;

    /// <summary>
    /// Only requests a re-render; it changes no state of its own.
    /// </summary>
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    string textVal { get; set; }

    /// <summary>
    /// Tells the given EditContext that a property of PageData changed and then asks for validation
    /// to be recomputed, so that field's messages refresh. fieldN must name a property on PageData,
    /// and a null name is skipped before FieldIdentifier is built, since that constructor rejects
    /// null.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var field = new FieldIdentifier(PageData, fieldN);
            if (field.FieldName != null && field.Model != null)
            {
                // Field change comes first so any validator attached to the EditContext re-checks
                // the field before the validation-state notification refreshes message displays.
                args.NotifyFieldChanged(in field);

                args.NotifyValidationStateChanged();
            }
        }
    }

    private async void onRowUsersChange(int args)
    { }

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
    /// Callback handed to the AlertDialog at render time; it only re-renders.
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
    /// Fetches the activity item type list. The default CancellationToken never signals, so only
    /// the HttpClient's own timeout can end a stalled request.
    /// </summary>
    public async Task setActItemTypes()
    {
        await httpService.setToken();

        var cancellationToken = new CancellationToken();

        // PropertyNameCaseInsensitive false means JSON names must match the C# property names
        // exactly, Preserve reads and writes $id/$ref metadata so shared or cyclic objects
        // survive, and MaxDepth 128 doubles the default nesting limit of 64. Every request method
        // here builds this same options object.
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        // Throws if the status is not a success or the body does not deserialize;
        // acttypesDialogClosed and actitemTypeDialogClosed await it without catching.
        _actItemTypes = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActItemTypes", options: options, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Reloads the activity item types when the related dialog closes; actitemTypeDialogClosed
    /// performs the same reload.
    /// </summary>
    public async void acttypesDialogClosed(bool args)
    {
        await setActItemTypes();

    }

    public async void taxcodesDialogClosed(bool args)
    {


    }

    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    /// <summary>
    /// Wired to EditForm.OnValidSubmit, so it runs only after validation passes. Its order is: show
    /// spinner, post, toast, a 500 ms pause, then hide spinner.
    /// </summary>
    private async void HandleValidSubmit()
    {
        // SpinnerObj comes from a render-time capture, so both the show and the hide step skip a
        // null reference.
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        // Process the valid form
        await httpService.setToken();

        var cancellationToken = new CancellationToken();

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        // The body is serialised with Preserve, so shared or cyclic references in Companies go out
        // as $id/$ref metadata. The server must read the same format.
        // The response body is expected to be a JSON boolean. A failed status, a failed request or
        // false shows the error toast and true shows the success toast.
        bool edvalret;
        try
        {
            var ED = await _httpClient.PostAsJsonAsync("/SaveCompany", PageData, options: options, cancellationToken: cancellationToken);
            // The && short-circuits, so with a non-success status the body is never read. A
            // success status whose body is not a JSON boolean throws inside the try and also ends
            // as false.
            edvalret = ED.IsSuccessStatusCode && await ED.Content.ReadFromJsonAsync<bool>(options: options);
        }
        catch (Exception)
        {
            edvalret = false;
        }

        if (edvalret == false)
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

        // Keeps the spinner visible for half a second after the toast is shown, before hiding it.
        await Task.Delay(500);

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }

        Console.WriteLine("OnValidSubmit");
    }

    private async void HandleInValidSubmit()
    {
        // Process the invalid form

        Console.WriteLine("OnInvalidValidSubmit");

    }

    /// <summary>
    /// Hooked to the form's onkeypress. Pressing Enter sets avoidSaveOnEnter to true, and other
    /// keys leave it unchanged.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    private SfSpinner SpinnerObj;

    public async void tabSelected()
    {


    }

    [Parameter]
    public bool ExpanderChangedd { get; set; }

    [Parameter]
    public Companies selContact { get; set; }

    /// <summary>
    /// Selector of the empty containerSpin div that BuildRenderTree emits just before the spinner.
    /// </summary>
    private string target { get; set; } = "#containerSpin";

    /// <summary>
    /// These three collections are replaced, not mutated, by setJobTitles, setRegions and
    /// setDepartments.
    /// </summary>
    public ObservableCollection<Job_Titles> _jobTitles { get; set; } = new ObservableCollection<Job_Titles>();

    public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();

    public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();

    public ObservableCollection<string> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<string>();

    public ObservableCollection<string> _defaultContactEmailMethods { get; set; } = new ObservableCollection<string>();

    protected override async Task OnInitializedAsync()
    {

    }

    /// <summary>
    /// Appends the two menu entries without clearing first and re-renders; it is called once, from
    /// the first render.
    /// </summary>
    private async Task loadActionList()
    {

        ActionItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Delete All Data" });

        ActionItems.Add(new Syncfusion.Blazor.SplitButtons.DropDownMenuItem() { Text = "Change Logo" });

        StateHasChanged();
    }

    /// <summary>
    /// Disposes the interop reference but leaves the field pointing at the disposed object.
    /// </summary>
    public void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void CloseAlert(MouseEventArgs args)
    {

        // dialogClosed is set by the parent; on the route there is none, and nothing is called.
        dialogClosed?.Invoke(true);

    }

    /// <summary>
    /// Dispatches on the clicked item's Text, so these literals must match the ones added in
    /// loadActionList.
    /// </summary>
    public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
    {

        if (args.Item.Text == "Delete All Data")
        {

        }

        if (args.Item.Text == "Change Logo")
        {
            _CompanyChangeLogo.openDialog();
        }

    }

    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// Chooses how to open url. On Android or iOS, and on other platforms when openInNewTab is
    /// true, a new ScreenSizeJSInterop is created and stored in JSscreen, and its openLink is
    /// called with "_self". Otherwise NavigationManager performs in-app navigation without forcing
    /// a full page load and without replacing the current history entry.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)

    {
        if (OperatingSystem.IsAndroid() == true || OperatingSystem.IsIOS() == true)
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

    /// <summary>
    /// Builds a fresh Countries with the selected ID and a currency character and assigns it to
    /// PageData.CompanyCountry, replacing the previous object. For example, CountriesEnum.UK gives
    /// "£"; Australia, Canada and US give "$"; any other value leaves CountryCurrencyCharacter at
    /// its default.
    /// </summary>
    public void countryValChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<long?, Countries> args)
    {
        Countries ctr = new Countries();

        if (args.Value == (long)CountriesEnum.UK)
        {
            ctr.CountryCurrencyCharacter = "£";
        }

        if (args.Value == (long)CountriesEnum.Australia)
        {
            ctr.CountryCurrencyCharacter = "$";
        }

        if (args.Value == (long)CountriesEnum.Canada)
        {
            ctr.CountryCurrencyCharacter = "$";
        }

        if (args.Value == (long)CountriesEnum.US)
        {
            ctr.CountryCurrencyCharacter = "$";
        }

        // args.Value.Value throws InvalidOperationException when the selection is cleared to null.
        ctr.CountryID = args.Value.Value;

        PageData.CompanyCountry = ctr;

    }

    /// <summary>
    /// Row shape for rowCountryData: a numeric ID and its display text.
    /// </summary>
    public class CountryListItem
    {
        public long ID { get; set; }
        public string Text { get; set; }
    }

    public async void tabSelectedReload()
    {
    }

    /// <summary>
    /// Loads the dropdown sources before the company record, after emptying CustomersSuppliers. It
    /// returns true whenever it completes; HTTP failures surface as exceptions from the awaited
    /// calls.
    /// </summary>
    public async Task<bool> setDataForPage(Companies selectedContacts)
    {

        CustomersSuppliers.Clear();

        await setDropdownSources();

        await setDataSources();

        return true;
    }

    /// <summary>
    /// Runs on every parameter update, so a change of the cascaded isEditing reaches _isEditing
    /// before the next render.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    public async Task<bool> setDataSources()
    {
        await httpService.setToken();

        var cancellationToken = new CancellationToken();

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        // Replaces PageData with a new instance rather than updating it. EditForm creates a new
        // EditContext when its Model reference changes, so validation state tied to the old object
        // is not carried over.
        PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", options: options, cancellationToken: cancellationToken);

        StateHasChanged();

        return true;
    }

    public async Task<bool> setDropdownSources()
    {
    
        await setActItemTypes();


        return true;

    }

    /// <summary>
    /// Points selContact and PageData at the same new empty Companies, so edits through either
    /// reference show up in the other.
    /// </summary>
    public void clearDataSource()
    {
        selContact = new Companies();

        PageData = selContact;
    }

    public bool Checked { get; set; } = true;

    public bool isVisEx { get; set; } = false;

    /// <summary>
    /// Flips isVisEx without reading args.Checked, then passes args.Checked together with a fixed
    /// GUID string to expanderChanged.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args)
    {
        isVisEx = !isVisEx;

        expanderChanged.Invoke(args.Checked, "91243403-7133-47B2-BD22-E5F94DFCEA2C");
        StateHasChanged();
    }

    public bool isLookingUp = false;

    public bool CanRenderDetails;

    private bool avoidSaveOnEnter;

    private bool selDD = false;

    private int?[] selectVals;

    /// <summary>
    /// All loading happens on the first render. Blazored local storage goes through JS interop,
    /// which is available once the component has rendered. Later renders skip this block entirely.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

            // isVisExp is copied only here, so later changes to that parameter do not update
            // isVisEx.
            isVisEx = isVisExp;

            CanRenderDetails = true;

            Console.WriteLine("initcontdetails");

            await loadActionList();

            await httpService.setToken();

            var cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var isentr = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options: options, cancellationToken: cancellationToken);

            _isEnterprise = isentr;
                
            // When the key is absent, isConfig keeps its default of false.
            if (await localStorage.ContainKeyAsync("isConfig") == true)
            {

                var getData = await localStorage.GetItemAsync<bool>("isConfig");
                isConfig = getData;
            }

            await setDataForPage(selContact);

            // The skeleton stays up for another 1.5 seconds after the data arrives; then notloaded
            // turns false and the re-render swaps in the form.
            await Task.Delay(1500);

            notloaded = false;


            StateHasChanged();
        }
    }
    public bool isConfig = false;

    public async void setFocused(bool args)
    {

    }

    /// <summary>
    /// Replaces _jobTitles with a new collection built from the response. Holders of the old
    /// collection do not see the new items, which is why jobtitlesDialogClosed passes the new one
    /// to the dropdown.
    /// </summary>
    public async Task setJobTitles()
    {
        await httpService.setToken();

        var cancellationToken = new CancellationToken();

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var jt = await _httpClient.GetFromJsonAsync<List<Job_Titles>>("/GetJobTitles", options: options, cancellationToken: cancellationToken);

        _jobTitles = new ObservableCollection<Job_Titles>(jt);

    }

    /// <summary>
    /// Refetches, then hands the new collection to jobTitleDD; regionsDialogClosed and
    /// departmentsDialogClosed follow the same pattern.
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

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var jt = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options: options, cancellationToken: cancellationToken);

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

        var cancellationToken = new CancellationToken();

        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        var jt = await _httpClient.GetFromJsonAsync<List<Departments>>("/GetDepartments", options: options, cancellationToken: cancellationToken);

        _departments = new ObservableCollection<Departments>(jt);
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

    /// <summary>
    /// Sequence numbers are fixed literals per source position so the diff can match frames between
    /// renders. The two branches of the notloaded test use different numbers (13 versus 14 and up),
    /// so switching between them is treated as a replacement.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AlertDialog>(0);
        builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        // AddToast wraps each toast in its own region, so its inner sequence numbers 0 to 17 do
        // not clash with the outer 3 and 4 used here.
        AddToast(builder, 3, "ToastTop", ToastContent, toast => ToastObj = toast);

        AddToast(builder, 4, "ToastTopE", ToastContentE, toast => ToastObjE = toast);

        builder.AddMarkupContent(5, "<div id=\"containerSpin\"></div>");

        // Spinner with a custom CubeLoader template; only HandleValidSubmit shows and hides it.
        builder.OpenComponent<SfSpinner>(6);
        builder.AddAttribute(7, "Size", "80");
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(spinnerBuilder =>
        {
            spinnerBuilder.OpenComponent<SpinnerTemplates>(9);
            spinnerBuilder.AddAttribute(10, "Template", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<CubeLoader>(11);
                templateBuilder.CloseComponent();
            }));
            spinnerBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(12, value => SpinnerObj = (SfSpinner)value);
        builder.CloseComponent();

        // notloaded stays true until the first-render load finishes, so the Skeleton is shown in
        // place of the form.
        if (notloaded)
        {
            builder.OpenComponent<Skeleton>(13);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "id", "targetCompanyMobileSettingsPage");

            builder.OpenComponent<EditForm>(16);
            builder.AddAttribute(17, "Model", PageData);
            // The submit callbacks are typed for EditContext, while the handlers take no
            // arguments; EventCallback.Factory accepts a parameterless delegate for that.
            builder.AddAttribute(18, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddAttribute(19, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            builder.AddAttribute(20, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            // ChildContent receives the EditContext as context; the builder code below does not
            // read it.
            builder.AddAttribute(21, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<FluentValidator>(22);
                formBuilder.CloseComponent();

                formBuilder.OpenElement(23, "div");
                formBuilder.AddAttribute(24, "class", "container-fluid");

                formBuilder.AddMarkupContent(25, "<div class=\"row mt-3\"><div class=\"col-xs-3 col-sm-3 col-lg-3 col-md-3 pl-0 mb-2\"><h5>Offine Mobile Settings</h5></div></div>");

                formBuilder.OpenElement(26, "div");
                formBuilder.AddAttribute(27, "class", "row mt-3");

                formBuilder.AddMarkupContent(28, "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\"><div class=\"wizard-title \">Set all part quanities to zero quanity on mobile:</div></div>");

                formBuilder.OpenElement(29, "div");
                formBuilder.AddAttribute(30, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
                // Switch over the nullable AllowZeroStockOnDevice: Checked and CheckedChanged form
                // the two-way binding, and CheckedExpression identifies the field for validation.
                formBuilder.OpenComponent<SfSwitch<bool?>>(31);
                formBuilder.AddAttribute(32, "Checked", PageData.AllowZeroStockOnDevice);
                formBuilder.AddAttribute(33, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.AllowZeroStockOnDevice = value));
                formBuilder.AddAttribute(34, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.AllowZeroStockOnDevice));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(35, "<div class=\"col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2\"><div class=\"wizard-title \">Show jobs where device user isn't just the team leader:</div></div>");

                formBuilder.OpenElement(36, "div");
                formBuilder.AddAttribute(37, "class", "col-xs-1 col-sm-1 col-lg-1 col-md-1 pl-0 mb-2");
                // Same binding pattern, applied to ShowOUJobsOnMobile.
                formBuilder.OpenComponent<SfSwitch<bool?>>(38);
                formBuilder.AddAttribute(39, "Checked", PageData.ShowOUJobsOnMobile);
                formBuilder.AddAttribute(40, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => PageData.ShowOUJobsOnMobile = value));
                formBuilder.AddAttribute(41, "CheckedExpression", (Expression<Func<bool?>>)(() => PageData.ShowOUJobsOnMobile));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.CloseElement();

                formBuilder.CloseElement();

                // Close, the validation summary and Save are rendered only while the cascaded
                // editing flag is false.
                if (!_isEditing)
                {
                    formBuilder.OpenComponent<SfButton>(42);
                    formBuilder.AddAttribute(43, "CssClass", "e-warning e-outline mr-2 mt-3");
                    formBuilder.AddAttribute(44, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    formBuilder.AddAttribute(45, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(46, "Close")));
                    formBuilder.CloseComponent();

                    formBuilder.OpenComponent<ValidationSummary>(47);
                    formBuilder.CloseComponent();

                    // Plain submit button; clicking it makes the EditForm validate and then call
                    // HandleValidSubmit or HandleInValidSubmit.
                    formBuilder.AddMarkupContent(48, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                }
            }));
            builder.AddComponentReferenceCapture(49, value => mainForm = (EditForm)value);
            builder.CloseComponent();

            builder.CloseElement();
        }

        // Page styles. .ToastTop and .ToastTopE match the CssClass values given to the two toasts,
        // making the success toast green and the error toast orange-red.
        builder.AddMarkupContent(50, @"<style>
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
    /// Adds one SfToast with shared settings: a 1500 ms timeout, close button, progress bar, fade
    /// in and out, and right-side position. OpenRegion gives the helper its own sequence-number
    /// space, so it can be called repeatedly with the same inner numbers. capture receives the
    /// created SfToast so the caller can store it in a field.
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
        builder.AddComponentReferenceCapture(17, value => capture((SfToast)value));
        builder.CloseComponent();

        builder.CloseRegion();
    }

    /// <summary>
    /// Empties every collection the component holds and disposes the interop reference; Dispose
    /// runs the same steps.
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
    /// Same steps as DisposeAsync; clearing a collection that is already empty changes nothing.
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

    public string defVal = "";

    public string nameOfString = "";

    /// <summary>
    /// Starts true and is set false once, at the end of the first-render load.
    /// </summary>
    public bool notloaded { get; set; } = true;

    public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();

    public bool firstNameField { get; set; }
}
