/*
 * Shows a modal dialog for editing a profile's weekly working hours: one start and one end time
 * for each day from Monday to Sunday, all held on a single ProfileData. A parent calls openDialog
 * with the record. setDataForPage installs it as PageData, and then the hidden SfDialog is shown.
 * BuildRenderTree draws an error toast, an alert dialog, a spinner and the dialog. The dialog
 * holds an EditForm with a FluentValidator and fourteen time pickers added through
 * AddWorkingHoursField. The form appears 1.5 seconds after the first render; until then a Skeleton
 * is shown. A valid submit PUTs the record to /UpdateUser, raises additionalDetailsCreated and
 * hides the dialog, and closing the dialog raises dialogClosed.
 */
namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using RenameField = mibetix.shared.ModelsCore.RenameField;


/// <summary>
/// The route lets the component be reached directly at this path, as well as being hosted by a
/// parent that supplies its parameters.
/// </summary>
[Route("/Work/UsersPages/UsersWorkingHoursPage")]
public class UsersWorkingHoursPage : ComponentBase, IAsyncDisposable, IDisposable
{
    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    /// <summary>
    /// Created on the first render and released by DisposeOld, DisposeAsync and Dispose, each of
    /// which checks for null first.
    /// </summary>
    private DotNetObjectReference<UsersWorkingHoursPage> ObjectReference;
    /// <summary>
    /// Passed unchanged to every TimePickerField, along with regionalVocab, so the pickers can
    /// resolve their labels.
    /// </summary>
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }

    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }

    /// <summary>
    /// Read once on the first render to seed isVisEx; later changes to this parameter are not
    /// copied.
    /// </summary>
    [Parameter]
    public bool isVisExp { get; set; }

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }

    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }

    /// <summary>
    /// The component references below are filled by AddComponentReferenceCapture during rendering,
    /// so they stay null until the first render has run; openDialog and HandleValidSubmit depend on
    /// them being set.
    /// </summary>
    AlertDialog AlertDialogs;

    SfToast ToastObjE;

    SfDialog DialogObj;

    EditForm mainForm;

    /// <summary>
    /// Set to true by keypressH when Enter is pressed anywhere inside the form.
    /// </summary>
    bool avoidSaveOnEnter;


    /// <summary>
    /// Cascaded by an ancestor and copied into _isEditing in OnParametersSetAsync; all rendering
    /// decisions read the copy.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }

    /// <summary>
    /// Invoked with true after every submit, whether the save succeeded or failed, so the parent
    /// must supply it or the submit throws.
    /// </summary>
    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; }

    /// <summary>
    /// Raised by exvisCheckChanged with the checkbox value and PanelGUID, so the parent can tell
    /// which panel changed.
    /// </summary>
    [Parameter]
    public Action<bool,string> expanderChanged { get; set; }

    SfCheckBox<bool?> expanderCheckbox;

    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    private bool _isEditing { get; set; }

    [Parameter]
    public string PanelGUID { get; set; }

    private bool _isEnterprise { get; set; }

    private bool _isHierarchy { get; set; }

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

    /// <summary>
    /// Raised through diaClose whenever the dialog reports Closed; it must be set before the dialog
    /// can close.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// Bound as the EditForm model; every time picker reads and writes one of its Shift1 properties
    /// through lambdas.
    /// </summary>
    public ProfileData PageData { get; set; } = new ProfileData();

    public ProfileData pageDataEntity;

    public ValidationMessage<ProfileData> valMessage;

    public bool firstNameField { get; set; }

    public bool isVisEx { get; set; }

    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    private string textVal { get; set; }
    public List<DropDownMenuItem> ActionItems = new();

    public bool Checked { get; set; } = true;

    /// <summary>
    /// Wired to each picker as blurredPassMS. It builds a FieldIdentifier on PageData for the named
    /// property (for example "Shift1MonStart") and tells the EditContext that the field changed and
    /// that the validation state changed, so the validator re-checks it and the messages refresh. A
    /// null field name is ignored.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var fld2 = new FieldIdentifier(PageData, fieldN);
            if (fld2.FieldName != null && fld2.Model != null)
            {
                args.NotifyFieldChanged(fld2);
                args.NotifyValidationStateChanged();
            }
        }
    }
    /// <summary>
    /// Wired to the dialog's Closed event in BuildRenderTree and forwards it to the parent.
    /// </summary>
    public async void diaClose(CloseEventArgs arsg)
    {
        dialogClosed.Invoke(true);
    }


    private string ToastContent { get; set; } = "Succesfully Saved";

    /// <summary>
    /// Used as the body text of the error toast captured as ToastObjE.
    /// </summary>
    private string ToastContentE { get; set; } = "Error Saving";

    /// <summary>
    /// Matches the id of the empty div that BuildRenderTree emits just before the spinner.
    /// </summary>
    private string target { get; set; } = "#containerSpin";

    SfSpinner SpinnerObj;

    NominalsDDDialog<NominalCodes> nominalCodesDialog;

    private async void onRowUsersChange(int args)
    {

    }

    public async void setFocusedJobTitles(bool args)
    {

    }
    public async void setFocusedRegions(bool args)
    {

    }
    public async void setFocusedStockTax(bool args)
    {

    }
    public async void setFocusedStockCat(bool args)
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
    /// Passed to AlertDialog as its dialogClosed callback; it only re-renders this component.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {

        StateHasChanged();
    }

    public string defVal = "";

    public string nameOfString = "";

    public bool isLookingUp;

    /// <summary>
    /// The record is installed before ShowAsync so that the dialog opens on the new data. Because
    /// the method is async void, the caller cannot await it or catch its exceptions.
    /// </summary>
    public async void openDialog(ProfileData ro)
    {
        await setDataForPage(ro);
        await DialogObj.ShowAsync();
    }

    /// <summary>
    /// Sends the whole PageData and expects a bool back. A false reply or an error status shows the error toast.
    /// The dialog is hidden and additionalDetailsCreated is raised on both outcomes, so the caller
    /// is notified even after a failed save.
    /// </summary>
    private async void HandleValidSubmit()
    {

        // Awaited first, so the token step finishes before the PUT is sent.
        await httpService.setToken();

        // A default CancellationToken can never be cancelled, so neither the request nor the read
        // can be aborted.
        var tokenValue1 = new CancellationToken();

        // Preserve writes and reads $id/$ref metadata, so the server must accept that shape. The
        // same options are used for both the request and the reply.
        var optionsy = new JsonSerializerOptions
        {
            // Default value.
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth=128

        };

        // PUTs the whole profile, not only the working-hour fields.
        var res = await _httpClient.PutAsJsonAsync<ProfileData>("/UpdateUser", this.PageData,optionsy,tokenValue1);

        // The && short-circuits: on a 500 the body is never read and the result is false; on a 200
        // with body true the result is true.
        var response2 = res.IsSuccessStatusCode && await res.Content.ReadFromJsonAsync<bool>(optionsy, tokenValue1);
        

        if (!response2)
        {
            await ToastObjE.ShowAsync();
        }


        // The parent is notified before the dialog is hidden, and this happens on both outcomes.
        additionalDetailsCreated.Invoke(true);
        await DialogObj.HideAsync();


        Console.WriteLine("OnValidSubmit");
    }

    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    /// <summary>
    /// Receives every key press that bubbles up to the form element, because EditForm passes the
    /// unmatched onkeypress attribute to its form.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {


        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }


    }

    [CascadingParameter]
    private Task<Microsoft.AspNetCore.Components.Authorization.AuthenticationState> authenticationStateTask { get; set; }

    [Parameter]
    public bool ExpanderChangedd { get; set; }
    [Parameter]
    public int selContact { get; set; } = 0;


    protected override async Task OnInitializedAsync()
    {
    }

    private async Task loadActionList()
    {
        StateHasChanged();
    }

    /// <summary>
    /// While true, the dialog content renders a Skeleton instead of the form; OnAfterRenderAsync
    /// clears it after its delay.
    /// </summary>
    public bool notloaded { get; set; } = true;

    public async void MoreClick(MenuEventArgs args)
    {

    }

    public async void tabSelected()
    {
    }



    public async void tabSelectedReload()
    {

    }

    /// <summary>
    /// When the same record is passed again, it is not reinstalled. The method returns true in
    /// every case.
    /// </summary>
    public async Task<bool> setDataForPage(ProfileData selectedCustomer)
    {
        if (PageData != selectedCustomer)
        {
            await setDataSources(selectedCustomer);
        }
        return true;
    }

    /// <summary>
    /// Refreshes the local copy on every parameter update, so a change to the cascaded isEditing
    /// takes effect on the next render.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    /// <summary>
    /// Dropdown sources are awaited before PageData is replaced, then a re-render is requested.
    /// Because EditForm builds a new EditContext when its Model changes, validation state from the
    /// previous record is not carried over.
    /// </summary>
    public async Task<bool> setDataSources(ProfileData selectedContacts)
    {

        await setDropdownSources();
        PageData = selectedContacts;


        StateHasChanged();
        return true;
    }

    public async Task<bool> setDropdownSources()
    {



        return true;
    }

    bool selDD;

    int?[] selectVals;

    /// <summary>
    /// isVisEx is flipped on every call, whatever the value. The parent is told only when Checked
    /// has a value; an indeterminate (null) check toggles locally without notifying it.
    /// </summary>
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;

        if (args.Checked.HasValue)
        {
            expanderChanged.Invoke(args.Checked.Value, PanelGUID);
        }


        StateHasChanged();
    }

    /// <summary>
    /// Set to true on the first render.
    /// </summary>
    public bool CanRenderDetails = false;
    /// <summary>
    /// Runs its work only on the first render, so the 1.5 second delay happens once per component
    /// instance.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender == true)
        {
            ObjectReference = DotNetObjectReference.Create(this);


            isVisEx = isVisExp;

            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");

            if (ExpanderChangedd)
            {
                // Clears the parameter locally; a later parent render can set it again.
                ExpanderChangedd = false;
            }

            await loadActionList();

            // The form stays hidden behind the Skeleton for these 1500 ms after the first render,
            // then the StateHasChanged below swaps it in.
            await Task.Delay(1500);

            notloaded = false;

            StateHasChanged();
        }
    }

    public async void setFocused(bool args)
    {

    }

    /// <summary>
    /// Releases the object reference; it can be called alongside the disposal methods because each
    /// one checks for null.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can match frames between renders. Each
    /// nested RenderFragment and each region has its own numbering, which is why the form content
    /// restarts at 0.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The error toast is red through the ToastTopE rule in PageStyles, slides in from the
        // right and closes after 1500 ms.
        builder.OpenComponent<SfToast>(0);
        builder.AddAttribute(1, "Title", "Info");
        builder.AddAttribute(2, "CssClass", "ToastTopE");
        builder.AddAttribute(3, "Timeout", 1500);
        builder.AddAttribute(4, "ShowCloseButton", true);
        builder.AddAttribute(5, "ShowProgressBar", true);
        builder.AddAttribute(6, "Icon", "e-meeting");
        builder.AddAttribute(7, "Content", ToastContentE);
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
        // Captured so HandleValidSubmit can call ShowAsync on the toast.
        builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        builder.OpenComponent<AlertDialog>(18);
        builder.AddAttribute(19, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(20, value => AlertDialogs = (AlertDialog)value);
        builder.CloseComponent();

        builder.AddMarkupContent(21, "<div id=\"containerSpin\"></div>");

        builder.OpenComponent<SfSpinner>(22);
        builder.AddAttribute(23, "Size", "80");
        builder.AddAttribute(24, "ChildContent", (RenderFragment)(spinnerBuilder =>
        {
            spinnerBuilder.OpenComponent<SpinnerTemplates>(25);
            spinnerBuilder.AddAttribute(26, "Template", (RenderFragment)(templateBuilder =>
            {
                templateBuilder.OpenComponent<CubeLoader>(27);
                templateBuilder.CloseComponent();
            }));
            spinnerBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(28, value => SpinnerObj = (SfSpinner)value);
        builder.CloseComponent();

        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "id", "targetUsersWorkingHoursPage");
        builder.OpenComponent<SfDialog>(31);
        // Starts hidden; openDialog shows it and HandleValidSubmit hides it.
        builder.AddAttribute(32, "ZIndex", 999d);
        builder.AddAttribute(33, "Width", "800px");
        builder.AddAttribute(34, "Height", "100%");
        builder.AddAttribute(35, "Visible", false);
        builder.AddAttribute(36, "IsModal", true);
        builder.AddAttribute(37, "AllowDragging", false);
        builder.AddAttribute(38, "ShowCloseIcon", true);
        builder.AddAttribute(39, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogEvents>(40);
            // The dialog's Closed event reaches the parent through diaClose.
            dialogBuilder.AddAttribute(41, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogTemplates>(42);
            dialogBuilder.AddAttribute(43, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.AddMarkupContent(44, "<div style=\"text-align: left;font-weight:350;\">Start and End of Working Day</div>");
            }));
            dialogBuilder.AddAttribute(45, "Content", (RenderFragment)(contentBuilder =>
            {
                // Returning early leaves the content with only the Skeleton, so no EditForm exists
                // until notloaded is cleared.
                if (notloaded)
                {
                    contentBuilder.OpenComponent<Skeleton>(46);
                    contentBuilder.CloseComponent();
                    return;
                }

                contentBuilder.OpenComponent<EditForm>(47);
                contentBuilder.AddAttribute(48, "Model", PageData);
                // Fires only after the FluentValidator reports the model valid; otherwise
                // HandleInValidSubmit runs.
                contentBuilder.AddAttribute(49, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
                contentBuilder.AddAttribute(50, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
                // Not a declared EditForm parameter, so it lands on the rendered form element.
                contentBuilder.AddAttribute(51, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
                // The EditContext argument is not used; field updates reach the context through
                // setMessageStore instead.
                contentBuilder.AddAttribute(52, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    // Validates PageData against the rules registered for its type each time the
                    // form is submitted or a field is notified.
                    formBuilder.OpenComponent<FluentValidator>(0);
                    formBuilder.CloseComponent();

                    formBuilder.OpenElement(1, "div");
                    formBuilder.AddAttribute(2, "class", "container-fluid");

                    formBuilder.OpenElement(3, "div");
                    formBuilder.AddAttribute(4, "class", "row mt-3");
                    // Each row holds one day's start and end picker; the sequence passed in
                    // becomes a region, so the fourteen calls do not clash.
                    AddWorkingHoursField(formBuilder, 5, nameof(PageData.Shift1MonStart), "Monday Start", () => PageData.Shift1MonStart, value => PageData.Shift1MonStart = value);
                    AddWorkingHoursField(formBuilder, 6, nameof(PageData.Shift1MonEnd), "End", () => PageData.Shift1MonEnd, value => PageData.Shift1MonEnd = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(7, "div");
                    formBuilder.AddAttribute(8, "class", "row mt-3");
                    AddWorkingHoursField(formBuilder, 9, nameof(PageData.Shift1TueStart), "Tuesday Start", () => PageData.Shift1TueStart, value => PageData.Shift1TueStart = value);
                    AddWorkingHoursField(formBuilder, 10, nameof(PageData.Shift1TueEnd), "End", () => PageData.Shift1TueEnd, value => PageData.Shift1TueEnd = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(11, "div");
                    formBuilder.AddAttribute(12, "class", "row mt-3");
                    AddWorkingHoursField(formBuilder, 13, nameof(PageData.Shift1WedStart), "Wednesday Start", () => PageData.Shift1WedStart, value => PageData.Shift1WedStart = value);
                    AddWorkingHoursField(formBuilder, 14, nameof(PageData.Shift1WedEnd), "End", () => PageData.Shift1WedEnd, value => PageData.Shift1WedEnd = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(15, "div");
                    formBuilder.AddAttribute(16, "class", "row mt-3");
                    AddWorkingHoursField(formBuilder, 17, nameof(PageData.Shift1ThuStart), "Thursday Start", () => PageData.Shift1ThuStart, value => PageData.Shift1ThuStart = value);
                    AddWorkingHoursField(formBuilder, 18, nameof(PageData.Shift1ThuEnd), "End", () => PageData.Shift1ThuEnd, value => PageData.Shift1ThuEnd = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(19, "div");
                    formBuilder.AddAttribute(20, "class", "row mt-3");
                    AddWorkingHoursField(formBuilder, 21, nameof(PageData.Shift1FriStart), "Friday Start", () => PageData.Shift1FriStart, value => PageData.Shift1FriStart = value);
                    AddWorkingHoursField(formBuilder, 22, nameof(PageData.Shift1FriEnd), "End", () => PageData.Shift1FriEnd, value => PageData.Shift1FriEnd = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(23, "div");
                    formBuilder.AddAttribute(24, "class", "row mt-3");
                    AddWorkingHoursField(formBuilder, 25, nameof(PageData.Shift1SatStart), "Saturday Start", () => PageData.Shift1SatStart, value => PageData.Shift1SatStart = value);
                    AddWorkingHoursField(formBuilder, 26, nameof(PageData.Shift1SatEnd), "End", () => PageData.Shift1SatEnd, value => PageData.Shift1SatEnd = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(27, "div");
                    formBuilder.AddAttribute(28, "class", "row mt-3");
                    AddWorkingHoursField(formBuilder, 29, nameof(PageData.Shift1SunStart), "Sunday Start", () => PageData.Shift1SunStart, value => PageData.Shift1SunStart = value);
                    AddWorkingHoursField(formBuilder, 30, nameof(PageData.Shift1SunEnd), "End", () => PageData.Shift1SunEnd, value => PageData.Shift1SunEnd = value);
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();

                    // The summary and the Save button appear only when not editing. A submit
                    // button also lets the browser submit the form when Enter is pressed in an
                    // input.
                    if (!_isEditing)
                    {
                        formBuilder.OpenComponent<ValidationSummary>(31);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(32, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }));
                contentBuilder.AddComponentReferenceCapture(53, value => mainForm = (EditForm)value);
                contentBuilder.CloseComponent();
            }));
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogPositionData>(54);
            dialogBuilder.AddAttribute(55, "X", "center");
            dialogBuilder.AddAttribute(56, "Y", "center");
            dialogBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(57, value => DialogObj = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(58, PageStyles);
    }

    /// <summary>
    /// OpenRegion gives the inner attributes their own sequence space, starting at 0. The getter is
    /// read once per render. The setter is wrapped in an EventCallback, so each change writes to
    /// PageData and then re-renders this component. When _isEditing is true, nothing is rendered
    /// for the slot and permMethods.isAdmin() is called.
    /// </summary>
    private void AddWorkingHoursField(RenderTreeBuilder builder, int sequence, string fieldName, string label, Func<DateTime?> getValue, Action<DateTime?> setValue)
    {
        builder.OpenRegion(sequence);
        if (!_isEditing)
        {
            builder.OpenComponent<TimePickerField>(0);
            builder.AddAttribute(1, "entityType", PageData.GetType());
            builder.AddAttribute(2, "regionalVocab", regionalVocab);
            builder.AddAttribute(3, "renameFields", renameFields);
            builder.AddAttribute(4, "nameOfString", fieldName);
            builder.AddAttribute(5, "defaultNameOfString", label);
            builder.AddAttribute(6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(7, "CustomTimeValue", getValue());
            builder.AddAttribute(8, "CustomTimeValueChanged", EventCallback.Factory.Create<DateTime?>(this, setValue));
            builder.CloseComponent();
        }
        else
        {
            permMethods.isAdmin();
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Emitted as raw markup at the end of the render tree, so these rules are global while the
    /// component is shown. For example, html and body get overflow hidden for the whole page.
    /// </summary>
    private const string PageStyles = """
        <style>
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

            .DialogClassWHAd {
                max-width: 600px;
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


            .ToastTop {
                background-color: forestgreen !important;
            }

            .ToastTopE {
                background-color: orangered !important;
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
        </style>
        """;

    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Cleared by both DisposeAsync and Dispose.
    /// </summary>
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    /// <summary>
    /// Clears both lists and releases the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        HierarchyDefs.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }

    /// <summary>
    /// Repeats DisposeAsync's cleanup, so calling either disposal method releases the same
    /// resources.
    /// </summary>
    public async void Dispose()
    {
        HierarchyDefs.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

}
