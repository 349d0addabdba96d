/*
 * Renders an editable sales panel for a single customer record of the Sites kind, building its UI
 * by hand with RenderTreeBuilder. Data arrives when the host calls setDataForPage with a customer
 * ID: that call loads the stage list and then the full customer into PageData, which the EditForm
 * binds as its model. A valid submit sends all of PageData back with a PUT and shows the orangered
 * toast if the call fails or replies false. When the cascading edit flag is set, each field
 * becomes a rename control for admins and a tab-visibility checkbox appears. A skeleton is shown
 * until 1.5 seconds after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;
[Route("/CRM/SitePages/SitesSalesPage")]
public class SitesSalesPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Passed unchanged to every field editor and rename control, together with regionalVocab, so
    /// those components can work out each field's caption.
    /// </summary>
    [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")] private List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; }
    [Parameter] public bool isVisExp { get; set; } = false;
    [CascadingParameter(Name = "configItems")] private shared.ModelsEx.controlsConfigTemp? ccT { get; set; }
    [CascadingParameter(Name = "layoutID")] private string layoutID { get; set; }
    /// <summary>
    /// Cascaded edit-mode flag; rendering reads the copy in _isEditing, which OnParametersSetAsync
    /// refreshes from this value.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")] private bool isEditing { get; set; }
    /// <summary>
    /// Called from exvisCheckChanged with the checkbox state and PanelGUID, so the host can tell
    /// which panel's visibility changed.
    /// </summary>
    [Parameter] public Action<bool, string> expanderChanged { get; set; }
    [Parameter] public Action<bool> tabRefresh { get; set; }
    private bool _isEditing { get; set; }
    /// <summary>
    /// Supplies the EditSites permission, used by DisableFormFunction and AddFieldParameters, and
    /// isAdmin, which gates AddRenameField.
    /// </summary>
    [Inject] public shared.ModelsEx.PermissionsMethodsClient permMethods { get; set; }
    [Inject] public NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// setStage replaces this collection rather than adding to it, and the Stage dropdown is bound
    /// to whichever instance exists at render time.
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<mibetix.shared.ModelsCore.Stage> _stages { get; set; } = new System.Collections.ObjectModel.ObservableCollection<mibetix.shared.ModelsCore.Stage>();
    [Inject] public IJSRuntime JsRuntime { get; set; }
    [Parameter] public Action<bool> contactCreated { get; set; }
    [Inject]
    public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
    public bool firstNameField { get; set; }
    /// <summary>
    /// Starts as an empty Customers so the form can read properties such as CurrentCustomerTypeInt
    /// before any data loads; setDataSources and clearDataSource swap in a new instance.
    /// </summary>
    public mibetix.shared.ModelsCore.Customers PageData { get; set; } = new mibetix.shared.ModelsCore.Customers();
    public mibetix.shared.ModelsCore.Customers pageDataEntity;
    /// <summary>
    /// Created on the first render and disposed by DisposeOld, Dispose and DisposeAsync.
    /// </summary>
    Microsoft.JSInterop.DotNetObjectReference<SitesSalesPage>? ObjectReference;

    private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog? AlertDialogs;
    public bool isVisEx { get; set; } = false;
    private SfDialog DialogObj;
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    [Parameter]
    public string? PanelGUID { get; set; }

    public bool Checked { get; set; } = true;
    /// <summary>
    /// Only asks for a re-render; the argument is not read.
    /// </summary>
    void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }


    [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }

    /// <summary>
    /// Given to each rename control as updatedField; the argument is ignored and true is always
    /// forwarded, so the host must set fieldUpdatedCasc before any rename happens.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }

    Syncfusion.Blazor.Buttons.SfCheckBox<bool?> expanderCheckbox;

    /// <summary>
    /// The returned attributes are spread onto the form's fieldset. When the user lacks EditSites,
    /// disabled=true is added, and in HTML that disables every control inside the fieldset.
    /// Otherwise the dictionary is empty and no attribute is written.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, object> DisableFormFunction()
    {
        var testDictionary = new Dictionary<string, object>();
        if (!permMethods.Permission.EditSites)
            testDictionary.Add("disabled", true);

        return testDictionary;
    }


    /// <summary>
    /// Given to every field editor as blurredPassMS. When a field loses focus, the EditContext is
    /// told that the named PageData property changed, and then validation state is refreshed so the
    /// messages update. A null name does nothing.
    /// </summary>
    public void setMessageStore(Microsoft.AspNetCore.Components.Forms.EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var fieldIdentifier = new FieldIdentifier(PageData, fieldN);
            if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
            {
                args.NotifyFieldChanged(fieldIdentifier);
                args.NotifyValidationStateChanged();
            }
        }
    }


    Microsoft.AspNetCore.Components.Forms.EditForm? mainForm;
    public Microsoft.AspNetCore.Components.Forms.ValidationMessage<mibetix.shared.ModelsCore.Customers> valMessage;


    /// <summary>
    /// These focus handlers are handed to the dropdowns as focussedPassMS (JobTitles to Contract
    /// Period, Stage to Stage); calling them has no effect.
    /// </summary>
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

    public async void setFocusedStage(bool args)
    {
    }


    /// <summary>
    /// Runs through the EditForm's OnValidSubmit, so it only fires when the form considers PageData
    /// valid.
    /// </summary>
    private async void HandleValidSubmit()
    {
        // Process the valid form
        await httpService.setToken();
        // A default CancellationToken can never be cancelled, so the request is limited only by
        // the HttpClient's own timeout.
        System.Threading.CancellationToken cancellationTokeny = new System.Threading.CancellationToken();


        // Preserve writes $id/$ref metadata, and MaxDepth is raised to 128 from the default of 64.
        // Every request in this class uses the same settings, so the server side has to read and
        // write the same reference format.
        System.Text.Json.JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;

        // The whole PageData graph is sent, not just the fields shown on this panel.
        var responseContent = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, cancellationTokeny);
        // An error status or a false reply body shows the error toast.
        if (!responseContent.IsSuccessStatusCode || !await responseContent.Content.ReadFromJsonAsync<bool>(optionsy))
            await ToastObjE.ShowAsync();
        // Logged whatever the outcome, including after the error toast.
        Console.WriteLine("OnValidSubmit");

    }

    [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
    /// <summary>
    /// Captured from the render tree, so it is null until the first render has completed.
    /// </summary>
    private Syncfusion.Blazor.Notifications.SfToast ToastObjE;
    [Inject]
    private System.Net.Http.HttpClient _httpClient { get; set; }
    private bool avoidSaveOnEnter = false;


    /// <summary>
    /// Wired as the AlertDialog's dialogClosed callback; it only re-renders.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }


    private async void HandleInValidSubmit()
    {
        // Process the invalid form
        Console.WriteLine("OnInvalidValidSubmit");
    }


    private string ToastContent { get; set; } = "Succesfully Saved";
    /// <summary>
    /// Used as the fixed Content of the single toast, so every ShowAsync call shows this text.
    /// </summary>
    private string ToastContentE { get; set; } = "Error Saving";

    /// <summary>
    /// Attached to the form element through EditForm's extra attributes. An Enter keypress sets
    /// avoidSaveOnEnter, and the code shown never sets it back to false.
    /// </summary>
    public async void keypressH(Microsoft.AspNetCore.Components.Web.KeyboardEventArgs args)
    {
        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }

    }


    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }


    [Parameter] public bool ExpanderChangedd { get; set; }
    [Parameter] public int selContact { get; set; }
    /// <summary>
    /// Nothing loads here; data arrives through setDataForPage, either from the host or from
    /// OnAfterRenderAsync.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
    }


    /// <summary>
    /// Each call appends one more item. Because OnAfterRenderAsync calls it once, the list holds a
    /// single entry until disposal clears it.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem()
        {
            Text = "Copy Company Address",
        });
    }


    public async void tabSelected()
    {

    }


    /// <summary>
    /// Fetches the full stage list and puts it into a new _stages collection for the Stage
    /// dropdown.
    /// </summary>
    public async Task setStage()
    {
        await httpService.setToken();
        System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();
        System.Text.Json.JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;

        // GetFromJsonAsync throws on a non-success status, so a failed fetch stops setDataSources
        // before the customer is requested.
        var customerValue = await _httpClient.GetFromJsonAsync<System.Collections.Generic.List<Stage>>("/GetStages", optionsy, cancellationToken);
        _stages = new System.Collections.ObjectModel.ObservableCollection<Stage>(customerValue);


    }

    /// <summary>
    /// The IDs are what PageData.ContractPeriodIndex stores through the dropdown; for example,
    /// choosing Monthly saves 1 and Hourly saves 4.
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<contractLength> contPeriod = new System.Collections.ObjectModel.ObservableCollection<contractLength>()
    {
        new contractLength(){ Name = "Annually", ID = 0 },
        new contractLength() { Name = "Monthly", ID = 1 },
         new contractLength() { Name = "Weekly", ID = 2 },
          new contractLength() { Name = "Daily", ID = 3 },
           new contractLength() { Name = "Hourly", ID = 4 },
    };


    private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsCore.Stage> StageDD;
    public async void tabSelectedReload()
    {
    }


    private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<contractLength> contractPeriodDD;
    /// <summary>
    /// Reloads only when the ID differs from the loaded customer's. Calling with 42 twice fetches
    /// once, and the second call just returns true.
    /// </summary>
    public async Task<bool> setDataForPage(int selectedContacts)
    {
        if (PageData.CustomerID != selectedContacts)
            await setDataSources(selectedContacts);

        return true;
    }

    /// <summary>
    /// Copied on every parameter update, so the panel follows the host when it switches edit mode
    /// on or off.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }


    private bool selDD = false;
    /// <summary>
    /// Stages are loaded before the customer, so the Stage dropdown has its items when the new
    /// model renders. Replacing PageData gives EditForm a new Model, and it then creates a fresh
    /// EditContext, which drops any earlier validation messages.
    /// </summary>
    public async Task<bool> setDataSources(int selectedContactsid)
    {

        await setDropdownSources();
        await httpService.setToken();
        System.Threading.CancellationToken cancellationToken = new System.Threading.CancellationToken();
        System.Text.Json.JsonSerializerOptions optionsy = new System.Text.Json.JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;
        var customerValue = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.Customers>("/GetAllCustomerData?c=" + selectedContactsid, optionsy, cancellationToken);
        PageData = customerValue;
        StateHasChanged();
        return true;
    }


    public async Task<bool> setDropdownSources()
    {
        await setStage();

        return true;
    }

    /// <summary>
    /// Swaps in a blank Customers without calling StateHasChanged, so the change shows only on the
    /// next render. The blank object's CustomerID also decides whether a later setDataForPage call
    /// fetches again.
    /// </summary>
    public void clearDataSource()
    {
        mibetix.shared.ModelsCore.Customers PageDataC = new mibetix.shared.ModelsCore.Customers();
        PageData = PageDataC;

    }


    /// <summary>
    /// isVisEx is toggled rather than read from args, so it stays in step with the checkbox only if
    /// every change raises this event. The host is told the checked state together with PanelGUID
    /// only when a value is present, but fieldUpdatedCasc is always called, so both callbacks must
    /// be set.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;

        if (args.Checked.HasValue)
        {
            expanderChanged.Invoke((bool)args.Checked, PanelGUID);
        }
        fieldUpdatedCasc.Invoke(true);
        StateHasChanged();
    }
    public bool CanRenderDetails = false;


    public bool isLookingUp = false;

    public string defVal = "";
    public string nameOfString = "";

    public List<mibetix.shared.ModelsEx.MiniCustomer> CustomersSuppliers { get; set; } = new List<shared.ModelsEx.MiniCustomer>();

    /// <summary>
    /// While true, the fieldset shows a Skeleton in place of the fields.
    /// </summary>
    public bool notloaded { get; set; } = true;
    /// <summary>
    /// On the first render: the visibility state is copied from isVisExp, the selected contact is
    /// loaded once if the host asked for it, the action list is filled, and then the form is
    /// revealed after a 1.5 s pause. Because the load is awaited before the pause, the skeleton
    /// stays up for the load time plus 1.5 s.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            if (ExpanderChangedd)
            {
                // Reset so this request to load is only acted on once.
                ExpanderChangedd = false;
                await setDataForPage(selContact);
            }
            await loadActionList();

            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Releases only the DotNetObjectReference and leaves the collections as they are.
    /// </summary>
    public async void DisposeOld()
    {

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }
    /// <summary>
    /// Clears every list and disposes the reference, then returns a completed ValueTask. This also
    /// empties the fixed contPeriod list, so the instance cannot show contract periods again after
    /// disposal.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        CustomersSuppliers.Clear();
        contPeriod.Clear();
        _stages.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

        return default;
    }
    /// <summary>
    /// Does the same cleanup as DisposeAsync, for callers that dispose synchronously.
    /// </summary>
    public async void Dispose()
    {
        CustomersSuppliers.Clear();
        contPeriod.Clear();
        _stages.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Sequence numbers are fixed per position so Blazor's diffing can match frames between
    /// renders. The order is: the error toast, the alert dialog, then a container holding the
    /// optional visibility checkbox and the form, followed by a decorative strip and the style
    /// block.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A toast that closes after 1500 ms and uses the orangered ToastTopE style defined in
        // PageStyles; HandleValidSubmit shows it through the reference captured below.
        builder.OpenComponent<SfToast>(0);
        builder.AddComponentParameter(1, "Title", "Info");
        builder.AddComponentParameter(2, "CssClass", "ToastTopE");
        builder.AddComponentParameter(3, "Timeout", 1500);
        builder.AddComponentParameter(4, "ShowCloseButton", true);
        builder.AddComponentParameter(5, "ShowProgressBar", true);
        builder.AddComponentParameter(6, "Icon", "e-meeting");
        builder.AddComponentParameter(7, "Content", ToastContentE);
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toastContent =>
        {
            toastContent.OpenComponent<ToastAnimationSettings>(0);
            toastContent.AddComponentParameter(1, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(0);
                animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(2);
                animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            toastContent.CloseComponent();
            toastContent.OpenComponent<ToastPosition>(2);
            toastContent.AddComponentParameter(3, "X", "Right");
            toastContent.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(9, component => ToastObjE = (SfToast)component);
        builder.CloseComponent();

        builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(10);
        builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(12, component => AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)component);
        builder.CloseComponent();

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "id", "targetSiteSalesPage");
        // The Tab Visibility checkbox exists only in edit mode, bound to isVisEx and reporting
        // changes to exvisCheckChanged.
        if (_isEditing)
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row mt-3 ml-2");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "col-md");
            builder.OpenComponent<SfCheckBox<bool?>>(19);
            builder.AddComponentParameter(20, "Label", "Tab Visibility");
            builder.AddComponentParameter(21, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
            builder.AddComponentParameter(22, "Checked", (bool?)isVisEx);
            builder.AddComponentParameter(23, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, new Action<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(exvisCheckChanged)));
            builder.AddComponentReferenceCapture(24, component => expanderCheckbox = (SfCheckBox<bool?>)component);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.AddMarkupContent(25, "<div class=\"row mt-3 ml-1\"></div>");

        // EditForm receives Model rather than an EditContext, so it builds its own context and
        // passes it to BuildFormContent.
        builder.OpenComponent<EditForm>(26);
        builder.AddComponentParameter(27, "Model", PageData);
        builder.AddComponentParameter(28, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
        builder.AddComponentParameter(29, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
        // onkeypress is not an EditForm parameter; EditForm collects unmatched attributes like
        // this and puts them on its form element.
        builder.AddComponentParameter(30, "onkeypress", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, new Action<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(keypressH)));
        builder.AddComponentParameter(31, "ChildContent", (RenderFragment<EditContext>)BuildFormContent);
        builder.AddComponentReferenceCapture(32, component => mainForm = (EditForm)component);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(33, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
        // The styles are written as raw markup on every render and are not scoped, so they apply
        // to the whole page.
        builder.AddMarkupContent(34, PageStyles);
    }

    /// <summary>
    /// Inside the fieldset, the fields that appear depend on CurrentCustomerTypeInt. Type 2 hides
    /// Probability, Closing Date and Stage, and Credit Limit appears only for type 1. So type 1
    /// shows eight fields, type 2 shows four, and any other type shows seven. The Save button and
    /// ValidationSummary are added only outside edit mode.
    /// </summary>
    private RenderFragment BuildFormContent(EditContext context) => formBuilder =>
    {
        formBuilder.OpenElement(0, "fieldset");
        formBuilder.AddMultipleAttributes(1, DisableFormFunction());
        if (notloaded)
        {
            formBuilder.OpenComponent<Skeleton>(2);
            formBuilder.CloseComponent();
        }
        else
        {
            formBuilder.OpenElement(3, "div");
            formBuilder.AddAttribute(4, "class", "container-fluid");

            formBuilder.OpenElement(5, "div");
            formBuilder.AddAttribute(6, "class", "row mt-3");
            if (PageData.CurrentCustomerTypeInt != 2)
                AddNumericField(formBuilder, 7, "Probability", "Probability", PageData.Probability, value => PageData.Probability = value);
            AddNumericField(formBuilder, 8, "ExpectedRevenue", "Expected Revenue", PageData.ExpectedRevenue, value => PageData.ExpectedRevenue = value);
            formBuilder.CloseElement();

            formBuilder.OpenElement(9, "div");
            formBuilder.AddAttribute(10, "class", "row mt-3");
            if (PageData.CurrentCustomerTypeInt != 2)
            {
                AddField(formBuilder, 11, "ClosingDate", "Closing Date", editor =>
                {
                    editor.OpenComponent<DateTimePickerField>(0);
                    AddFieldParameters(editor, "ClosingDate", "Closing Date");
                    editor.AddComponentParameter(9, "CustomDateTimeValue", PageData.ClosingDate);
                    // EventCallbacks created with this as receiver re-render this component after
                    // writing the new value into PageData.
                    editor.AddComponentParameter(10, "CustomDateTimeValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => PageData.ClosingDate = value));
                    editor.CloseComponent();
                });
            }
            if (PageData.CurrentCustomerTypeInt == 1)
                AddNumericField(formBuilder, 12, "CreditLimit", "Credit Limit", PageData.CreditLimit, value => PageData.CreditLimit = value);
            formBuilder.CloseElement();

            formBuilder.OpenElement(13, "div");
            formBuilder.AddAttribute(14, "class", "row mt-3");
            AddNumericField(formBuilder, 15, "ExpectedContractRev", "Expected Contract Revenue", PageData.ExpectedContractRev, value => PageData.ExpectedContractRev = value);
            AddField(formBuilder, 16, "ContractPeriodIndex", "Contract Revenue Period", editor =>
            {
                editor.OpenComponent<DropDownListField<contractLength>>(0);
                AddFieldParameters(editor, "ContractPeriodIndex", "Contract Revenue Period");
                editor.AddComponentParameter(9, "DataSource", contPeriod);
                editor.AddComponentParameter(10, "itemText", "Name");
                editor.AddComponentParameter(11, "itemValue", "ID");
                // The contract period dropdown uses the JobTitles focus handler.
                editor.AddComponentParameter(12, "focussedPassMS", new Action<bool>(setFocusedJobTitles));
                editor.AddComponentParameter(13, "canEdit", false);
                editor.AddComponentParameter(14, "CustomDropDownValue", PageData.ContractPeriodIndex);
                // The selected ID, 0 to 4 from contPeriod, is written into ContractPeriodIndex.
                editor.AddComponentParameter(15, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.ContractPeriodIndex = value));
                editor.AddComponentReferenceCapture(16, component => contractPeriodDD = (DropDownListField<contractLength>)component);
                editor.CloseComponent();
            });
            formBuilder.CloseElement();

            formBuilder.OpenElement(17, "div");
            formBuilder.AddAttribute(18, "class", "row mt-3");
            AddNumericField(formBuilder, 19, "CurrentBalance", "Current Balance", PageData.CurrentBalance, value => PageData.CurrentBalance = value);
            if (PageData.CurrentCustomerTypeInt != 2)
            {
                AddField(formBuilder, 20, "StageID", "Stage", editor =>
                {
                    editor.OpenComponent<DropDownListField<Stage>>(0);
                    AddFieldParameters(editor, "StageID", "Stage");
                    editor.AddComponentParameter(9, "showClear", true);
                    editor.AddComponentParameter(10, "isAllowFiltering", false);
                    editor.AddComponentParameter(11, "filterBarPlaceholderOver", "Stage");
                    editor.AddComponentParameter(12, "canEdit", false);
                    editor.AddComponentParameter(13, "DataSource", _stages);
                    editor.AddComponentParameter(14, "itemText", "Name");
                    editor.AddComponentParameter(15, "itemValue", "StageID");
                    editor.AddComponentParameter(16, "focussedPassMS", new Action<bool>(setFocusedStage));
                    editor.AddComponentParameter(17, "CustomDropDownValue", PageData.StageID);
                    // Clearing the dropdown (showClear) passes null here, so StageID can become
                    // null.
                    editor.AddComponentParameter(18, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.StageID = value));
                    editor.AddComponentReferenceCapture(19, component => StageDD = (DropDownListField<Stage>)component);
                    editor.CloseComponent();
                });
            }
            formBuilder.CloseElement();

            formBuilder.CloseElement();
        }
        if (!_isEditing)
        {
            formBuilder.OpenElement(21, "div");
            // The class changes only when the .NET process itself is running on Android or iOS.
            formBuilder.AddAttribute(22, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
            formBuilder.AddMarkupContent(23, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
            formBuilder.OpenComponent<ValidationSummary>(24);
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
        }
        formBuilder.CloseElement();
    };

    /// <summary>
    /// The value is captured when the form renders, and valueChanged writes the edit back into
    /// PageData. It is the shared path for all five numeric fields.
    /// </summary>
    private void AddNumericField(RenderTreeBuilder builder, int sequence, string fieldName, string caption, decimal? value, Action<decimal?> valueChanged)
    {
        AddField(builder, sequence, fieldName, caption, editor =>
        {
            editor.OpenComponent<NumericFieldDecimal>(0);
            AddFieldParameters(editor, fieldName, caption);
            editor.AddComponentParameter(9, "CustomNumericValue", value);
            editor.AddComponentParameter(10, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, valueChanged));
            editor.CloseComponent();
        });
    }

    /// <summary>
    /// The region restarts sequence numbering at 0, so every editor lambda can reuse the same
    /// numbers without clashing with the calling builder. Outside edit mode the real editor is
    /// drawn; in edit mode it is replaced by the rename control.
    /// </summary>
    private void AddField(RenderTreeBuilder builder, int sequence, string fieldName, string caption, Action<RenderTreeBuilder> addEditor)
    {
        builder.OpenRegion(sequence);
        if (!_isEditing)
            addEditor(builder);
        else
            AddRenameField(builder, fieldName, caption);
        builder.CloseRegion();
    }

    /// <summary>
    /// Uses sequences 1 to 8; callers continue from 9 for their own parameters, so the numbers must
    /// stay in step.
    /// </summary>
    private void AddFieldParameters(RenderTreeBuilder builder, string fieldName, string caption)
    {
        builder.AddComponentParameter(1, "entityType", PageData.GetType());
        builder.AddComponentParameter(2, "entityTypeOverride", "Sites");
        // The raw EditSites value is passed as Disabled, separately from the fieldset attribute
        // built by DisableFormFunction.
        builder.AddComponentParameter(3, "Disabled", permMethods.Permission.EditSites);
        builder.AddComponentParameter(4, "regionalVocab", regionalVocab);
        builder.AddComponentParameter(5, "renameFields", renameFields);
        builder.AddComponentParameter(6, "nameOfString", fieldName);
        builder.AddComponentParameter(7, "defaultNameOfString", caption);
        builder.AddComponentParameter(8, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
    }

    /// <summary>
    /// For non-admins nothing is rendered, so in edit mode their rows are empty.
    /// </summary>
    private void AddRenameField(RenderTreeBuilder builder, string fieldName, string caption)
    {
        if (!permMethods.isAdmin())
            return;

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "col-md");
        builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(32);
        builder.AddComponentParameter(33, "updatedField", new Action<bool>(fieldUpdated));
        builder.AddComponentParameter(34, "entityType", PageData.GetType());
        builder.AddComponentParameter(35, "regionalVocab", regionalVocab);
        builder.AddComponentParameter(36, "renameFields", renameFields);
        builder.AddComponentParameter(37, "defaultValue", caption);
        builder.AddComponentParameter(38, "nameOfString", fieldName);
        builder.AddComponentParameter(39, "overrideName", "Sites");
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Global rules emitted with the panel: html and body get overflow hidden and full height, and
    /// .ToastTopE gives the error toast its orangered background.
    /// </summary>
    private const string PageStyles = @"<style>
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


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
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
</style>";
}
