/*
 * Shows and edits the spare fields of one customer record held in PageData: six text, two date,
 * two date-time, two time, four numeric, four dropdown and four checkbox values. The render tree
 * is built by hand. It holds an error toast, an alert dialog, a dialog for editing dropdown
 * values, an optional tab-visibility checkbox, and an EditForm whose body shows a skeleton until
 * loading finishes and then the field rows. setDataForPage and setDataSources load the dropdown
 * values first and then the customer from the server. A valid submit PUTs PageData to
 * /UpdateCustomer. While the cascaded editing flag is set, admins see rename controls in place of
 * the field editors.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http.Json;
using Syncfusion.Blazor.Calendars;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsAuthCore;


namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;
/// <summary>
/// Makes the component addressable as a page; its Parameter properties can also be set by a parent
/// that renders it.
/// </summary>
[Route("/CRM/CustomerPages/CustomersSpareFieldsPage")]
public class CustomersSpareFieldsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on first render and disposed by Dispose, DisposeAsync and DisposeOld.
    /// </summary>
    private DotNetObjectReference<CustomersSpareFieldsPage> ObjectReference;
    [Inject]
    private HttpService httpService { get; set; }
    /// <summary>
    /// Used for every server call; httpService.setToken is awaited before each request.
    /// </summary>
    [Inject] private HttpClient _httpClient { get; set; }
    /// <summary>
    /// Passed unchanged to every field editor and rename control so they can show renamed labels.
    /// </summary>
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }
    /// <summary>
    /// Copied into isVisEx only on first render, so later changes to this parameter do not move the
    /// checkbox.
    /// </summary>
    [Parameter]
    public bool isVisExp { get; set; }
    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }
    private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;
    private string ToastContent { get; set; } = "Succesfully Saved";

    /// <summary>
    /// Rendered as the Content of the error toast shown when a save fails.
    /// </summary>
    private string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// Filled by the reference capture in BuildRenderTree, so it is only usable after the first
    /// render.
    /// </summary>
    private SfToast ToastObjE;
    private SfDialog DialogObj;
    private EditForm mainForm;
    /// <summary>
    /// Copied into _isEditing in OnParametersSetAsync, and rendering reads only that copy.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }
    private bool _isEditing { get; set; }
    /// <summary>
    /// The EditForm model and the target of every field binding; setDataSources and clearDataSource
    /// replace the whole object rather than mutating it.
    /// </summary>
    public Customers PageData { get; set; } = new Customers();
    public Customers pageDataEntity;
    /// <summary>
    /// Filled once by loadActionList on first render and cleared on disposal.
    /// </summary>
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    public bool Checked { get; set; } = true;
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }
    [Inject]
    public NavigationManager NavigationManager { get; set; }
    [Parameter]
    public string PanelGUID { get; set; }
    [Inject]
    public IJSRuntime JsRuntime { get; set; }
    /// <summary>
    /// Called with the checkbox state and PanelGUID when the tab-visibility checkbox changes and
    /// reports a non-null value.
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }
    [Parameter]
    public Action<bool> tabRefresh { get; set; }
    public ValidationMessage<Customers> valMessage;
    /// <summary>
    /// Set to true by keypressH when Enter is pressed inside the form.
    /// </summary>
    private bool avoidSaveOnEnter = false;
    public bool isLookingUp = false;
    [Parameter]
    public Action<bool> contactCreated { get; set; }
    public string defVal = "";
    public string nameOfString = "";
    SfCheckBox<bool?> expanderCheckbox;
    public bool firstNameField { get; set; }
    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();
    /// <summary>
    /// An empty dictionary leaves the fieldset enabled. When the user lacks EditCustomers, the HTML
    /// disabled attribute on the fieldset disables every input inside it at once.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> DisableFVal = new Dictionary<string, object>();

        if (!permMethods.Permission.EditCustomers)
        {
            DisableFVal.Add("disabled", true);
        }

        return DisableFVal;
    }
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }
    /// <summary>
    /// Invoked without a null check by fieldUpdated and exvisCheckChanged, so the parent has to
    /// supply it whenever those can run.
    /// </summary>
    [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Given to every RenameFieldGen as updatedField; it reports true to the parent whatever
    /// argument it receives.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);
    }

    /// <summary>
    /// Field editors call this on blur with their EditContext and field name. Notifying the context
    /// that the named PageData field changed makes the FluentValidator in the form revalidate it
    /// and refreshes the shown messages. A null field name does nothing, which keeps
    /// FieldIdentifier from being built without a name.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {

            var FieldIdentifier = new FieldIdentifier(PageData, fieldN);
            if (FieldIdentifier.FieldName != null && FieldIdentifier.Model != null)
            {
                args.NotifyFieldChanged(FieldIdentifier);
                args.NotifyValidationStateChanged();
            }

        }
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
    /// Runs as the EditForm OnValidSubmit handler. PageData is PUT as JSON and the response body is
    /// read as a bool. Any exception, whether from the network or from a body that is not a JSON
    /// bool, counts as false. Only false produces the error toast; a server reply of true shows
    /// nothing, and a reply of false or a failed request shows the toast.
    /// </summary>
    private async void HandleValidSubmit()
    {
        await httpService.setToken();
        // A default token that can never be cancelled, so each request runs until it completes or
        // fails.
        CancellationToken cancellationToken = new CancellationToken();
        var optionsy = new JsonSerializerOptions();

        // Names must match the declared property casing exactly, so server and client have to
        // agree on casing.
        optionsy.PropertyNameCaseInsensitive = false;

        // Writes and reads $id/$ref metadata so shared or cyclic references survive the round
        // trip; the server must use the same format.
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;

        // Raised above the serializer default of 64 so deeply nested customer graphs can still be
        // read and written.
        optionsy.MaxDepth = 128;
        bool resultUpload;
        try
        {
            resultUpload = await (await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, cancellationToken)).Content.ReadFromJsonAsync<bool>(optionsy);
        }
        catch
        {
            resultUpload = false;
        }
        if (resultUpload != true)
        {
            await ToastObjE.ShowAsync();
        }
        Console.WriteLine("OnValidSubmit");
    }
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Only logs; the ValidationSummary in the form shows the failed rules to the user.
    /// </summary>
    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }
    /// <summary>
    /// Attached as onkeypress on the EditForm, which passes unmatched attributes on to its form
    /// element.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {

        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }
    [CascadingParameter]
    Task<AuthenticationState> authenticationStateTask { get; set; }
    [Parameter]
    public bool ExpanderChangedd { get; set; }
    /// <summary>
    /// The customer id loaded on first render, but only when ExpanderChangedd is true.
    /// </summary>
    [Parameter]
    public int selContact { get; set; }
    protected async override Task OnInitializedAsync()
    {


    }


    /// <summary>
    /// Adds one item per call and is called only on first render, so the list holds a single entry.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem() { Text = "Copy Company Address" });
    }

    public ScreenSizeJSInterop JSscreen { get; set; }
    /// <summary>
    /// On Android or iOS the link always opens in the current window through JS, whatever
    /// openInNewTab says. Elsewhere a new tab goes through JS, and same-tab navigation uses
    /// NavigationManager without a forced reload or history replacement.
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
                await JSscreen.openLink(url, "_blank");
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
    public async void tabSelectedReload()
    {

    }


    /// <summary>
    /// Skips reloading when the requested id is already loaded. With PageData.CustomerID 42, a call
    /// with 42 makes no requests, while a call with 7 fetches the dropdown values and then customer
    /// 7.
    /// </summary>
    public async Task<bool> setDataForPage(int selectedContacts)
    {
        if (PageData.CustomerID != selectedContacts)
        {
            await setDataSources(selectedContacts);
        }

        return true;
    }


    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }
    /// <summary>
    /// Dropdown values are fetched before the customer, so setDropDowns receives the PageData that
    /// is about to be replaced. Request and deserialization errors are not caught here and reach
    /// the caller.
    /// </summary>
    public async Task<bool> setDataSources(int selectedContactsid)
    {
        await setDropdownSources();
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var optionsy = new JsonSerializerOptions();

        optionsy.PropertyNameCaseInsensitive = false;

        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;

        optionsy.MaxDepth = 128;

        var lookUp = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + selectedContactsid.ToString(), optionsy, cancellationToken);
        // A new Model makes EditForm build a fresh EditContext, so validation state from the
        // previous customer is dropped.
        PageData = lookUp;

        StateHasChanged();
        return true;
    }
    public async Task<bool> setDropdownSources()
    {
        await setDropDowns(PageData);
        return true;
    }
    /// <summary>
    /// Swaps in an empty customer without calling StateHasChanged, so the view changes on the next
    /// render.
    /// </summary>
    public void clearDataSource()
    {
        Customers newcus = new Customers();
        PageData = newcus;
    }
    /// <summary>
    /// Toggles isVisEx rather than copying args.Checked. The parent hears the new state with
    /// PanelGUID only when Checked is non-null, and fieldUpdatedCasc is always told a field
    /// changed.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            expanderChanged((bool)args.Checked, PanelGUID);
        }
        fieldUpdatedCasc(true);
        StateHasChanged();
    }

    public async void setFocused(bool args)
    {

    }
    public bool CanRenderDetails = false;
    private bool selDD = false;
    /// <summary>
    /// On the first render: create the .NET object reference, copy isVisExp, load selContact once
    /// if the parent asked for it, and fill the action list. It then waits 1500 ms before clearing
    /// notloaded, so the skeleton stays visible for at least that long.
    /// </summary>
    protected async override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            if (ExpanderChangedd)
            {
                // Cleared locally so the load happens once; the flag is only read on the first
                // render anyway.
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
    /// Cascaded in, but setDropDowns overwrites it with the server list and disposal sets it to
    /// null. The per-dropdown lists come only from the server copy.
    /// </summary>
    [CascadingParameter(Name = "spareDropDowns")]
    private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }
    /// <summary>
    /// Each spare dropdown keeps two lists. SpareDropdownListItemsN holds the server items whose
    /// ParentID matches it and is handed to the edit dialog. TSpareDropdownListItemsN holds
    /// SpareDropdownValuesT copies bound as the DataSource. The N lists stay null until
    /// setDropDowns gets a response.
    /// </summary>
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
    /// <summary>
    /// Created once, then cleared and refilled in place, so the bound dropdown keeps the same
    /// collection instance.
    /// </summary>
    public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems1 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
    public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems2 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
    public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems3 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }
    public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems4 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();

    /// <summary>
    /// Captured in BuildRenderTree and opened by the editSpareNItem methods.
    /// </summary>
    public SpareDDDialog<SpareDropdownValues> SpareDDDialogs;

    /// <summary>
    /// Passed to the first dropdown as editCalled. The dialog is keyed by the CustomerSpare1 enum
    /// value cast to int, which is the same value used as ParentID when filtering the list it
    /// receives.
    /// </summary>
    public void editSpare1Item(string args)
    {
        SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.CustomerSpare1, SpareDropdownListItems1);
    }
    public void editSpare2Item(string args)
    {
        SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.CustomerSpare2, SpareDropdownListItems2);
    }
    public void editSpare3Item(string args)
    {
        SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.CustomerSpare3, SpareDropdownListItems3);
    }
    public void editSpare4Item(string args)
    {
        SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.CustomerSpare4, SpareDropdownListItems4);
    }

    /// <summary>
    /// Called through the dialog's dialogClosed callback after the values may have changed. It
    /// reloads all values from the server, rebuilds each T list and pushes it into the rendered
    /// dropdown with triggerBinding2. The spareDDN references exist only after the dropdowns have
    /// rendered, which requires notloaded to be false and editing mode to be off.
    /// </summary>
    public async void diagClosed(bool args)
    {
        await setDropDowns(PageData);

        // Here we can setup each spare individually after the diag closed.
        TSpareDropdownListItems1.Clear();
        foreach (var item in SpareDropdownListItems1)
        {
            // Convert.ToInt32 narrows the ID to int and throws if the value cannot be represented
            // as one.
            TSpareDropdownListItems1.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
        }
        spareDD1.triggerBinding2(TSpareDropdownListItems1);

        TSpareDropdownListItems2.Clear();
        foreach (var item in SpareDropdownListItems2)
        {
            TSpareDropdownListItems2.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
        }
        spareDD2.triggerBinding2(TSpareDropdownListItems2);

        TSpareDropdownListItems3.Clear();
        foreach (var item in SpareDropdownListItems3)
        {
            TSpareDropdownListItems3.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
        }
        spareDD3.triggerBinding2(TSpareDropdownListItems3);

        TSpareDropdownListItems4.Clear();
        foreach (var item in SpareDropdownListItems4)
        {
            TSpareDropdownListItems4.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
        }
        spareDD4.triggerBinding2(TSpareDropdownListItems4);
    }

    /// <summary>
    /// Captured by AddSpareDropDown through its captureReference callback; used by diagClosed to
    /// rebind the data.
    /// </summary>
    private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<SpareDropdownValuesT> spareDD1;
    private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<SpareDropdownValuesT> spareDD2;
    private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<SpareDropdownValuesT> spareDD3;
    private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<SpareDropdownValuesT> spareDD4;

    [Inject] public ILocalStorageService localStorage { get; set; }

    /// <summary>
    /// Fetches every spare dropdown value and splits it by ParentID into the four lists. For
    /// example, two items with the CustomerSpare1 ParentID and three with CustomerSpare3 give list
    /// 1 two entries, list 3 three entries, and leave lists 2 and 4 empty. If the server returns
    /// null, every list keeps its previous contents.
    /// </summary>
    public async Task setDropDowns(Customers d)
    {
        await httpService.setToken();
        CancellationToken cancellationToken = new CancellationToken();
        var optionsy = new JsonSerializerOptions();

        optionsy.PropertyNameCaseInsensitive = false;

        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;

        optionsy.MaxDepth = 128;

        // Stored in the cascaded property; a later parent render may set it back to the cascaded
        // value, but the lists below are built from this response.
        _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", optionsy, cancellationToken);

        if (_spareDropDownValues != null)
        {
            SpareDropdownListItems1 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.CustomerSpare1).ToList());
            TSpareDropdownListItems1.Clear();
            foreach (var item in SpareDropdownListItems1)
            {
                TSpareDropdownListItems1.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }

            SpareDropdownListItems2 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.CustomerSpare2).ToList());
            TSpareDropdownListItems2.Clear();
            foreach (var item in SpareDropdownListItems2)
            {
                TSpareDropdownListItems2.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }

            SpareDropdownListItems3 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.CustomerSpare3).ToList());
            TSpareDropdownListItems3.Clear();
            foreach (var item in SpareDropdownListItems3)
            {
                TSpareDropdownListItems3.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }
            SpareDropdownListItems4 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.CustomerSpare4).ToList());
            TSpareDropdownListItems4.Clear();
            foreach (var item in SpareDropdownListItems4)
            {
                TSpareDropdownListItems4.Add(new SpareDropdownValuesT { Name = item.Name, ParentID = item.ParentID, SpareDropdownValueID = Convert.ToInt32(item.SpareDropdownValueID), Value = item.Value });
            }

        }

    }
    /// <summary>
    /// Current state of the tab-visibility checkbox, shown as its Checked value.
    /// </summary>
    public bool isVisEx { get; set; }

    /// <summary>
    /// Releases the .NET object reference without clearing the other collections that Dispose
    /// clears.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Rendering is written out by hand. Each sequence number must stay constant for its call site
    /// so the renderer can diff correctly. The toast, alert dialog and spare dialog come first,
    /// then a div with the optional checkbox and the form, then static markup.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<SfToast>(0);
        builder.AddAttribute(1, "Title", "Info");
        builder.AddAttribute(2, "CssClass", "ToastTopE");
        // The toast hides itself after 1500 ms.
        builder.AddAttribute(3, "Timeout", 1500);
        builder.AddAttribute(4, "ShowCloseButton", true);
        builder.AddAttribute(5, "ShowProgressBar", true);
        builder.AddAttribute(6, "Icon", "e-meeting");
        builder.AddAttribute(7, "Content", ToastContentE);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastContent =>
        {
            toastContent.OpenComponent<ToastAnimationSettings>(0);
            toastContent.AddAttribute(1, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(0);
                animation.AddAttribute(1, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(2);
                animation.AddAttribute(3, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            toastContent.CloseComponent();
            toastContent.OpenComponent<ToastPosition>(2);
            toastContent.AddAttribute(3, "X", "Right");
            toastContent.CloseComponent();
        }));
        // Stores the rendered toast so HandleValidSubmit can show it.
        builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
        builder.CloseComponent();

        builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(10);
        builder.AddAttribute(11, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(12, value => AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)value);
        builder.CloseComponent();

        builder.OpenComponent<SpareDDDialog<SpareDropdownValues>>(13);
        // Closing the spare dialog triggers diagClosed, which reloads and rebinds all four
        // dropdowns.
        builder.AddAttribute(14, "dialogClosed", new Action<bool>(diagClosed));
        builder.AddComponentReferenceCapture(15, value => SpareDDDialogs = (SpareDDDialog<SpareDropdownValues>)value);
        builder.CloseComponent();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "id", "targetSpareFieldsPage");
        // The tab-visibility checkbox exists only in editing mode.
        if (_isEditing)
        {
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row mt-3 ml-2");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-md");
            builder.OpenComponent<SfCheckBox<bool?>>(22);
            builder.AddAttribute(23, "Label", "Tab Visibility");
            builder.AddAttribute(24, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
            // Bound one way; exvisCheckChanged updates isVisEx, and the next render feeds it back
            // in.
            builder.AddAttribute(25, "Checked", isVisEx);
            builder.AddAttribute(26, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
            builder.AddComponentReferenceCapture(27, value => expanderCheckbox = (SfCheckBox<bool?>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.OpenComponent<EditForm>(28);
        builder.AddAttribute(29, "Model", PageData);
        builder.AddAttribute(30, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
        builder.AddAttribute(31, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
        builder.AddAttribute(32, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
        // Ignores the EditContext argument and renders BuildFormContent, which takes its fields
        // from PageData directly.
        builder.AddAttribute(33, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        builder.AddComponentReferenceCapture(34, value => mainForm = (EditForm)value);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(35, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>\n");
        // A global style block, so the html and body rules apply to the whole page while this
        // component is rendered.
        builder.AddMarkupContent(36, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
    }

    /// <summary>
    /// The form body is wrapped in a fieldset that can disable it, with a FluentValidator so
    /// validation runs against PageData. It shows a skeleton while notloaded is true. Otherwise it
    /// renders rows of two fields and, outside editing mode, a Save button with a validation
    /// summary. Each row opens at a base sequence N with its class at N+1, and its two fields sit
    /// in regions at N+2 and N+3.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder form)
    {
        form.OpenElement(0, "fieldset");
        form.AddMultipleAttributes(1, DisableFormFunction());
        form.OpenComponent<FluentValidator>(2);
        form.CloseComponent();
        if (notloaded)
        {
            form.OpenComponent<SkeletonSpare>(3);
            form.CloseComponent();
        }
        else
        {
            form.OpenElement(4, "div");
            form.AddAttribute(5, "class", "container-fluid");

            OpenSpareRow(form, 10);
            AddSpareField<TextboxField, string>(form, 12, "CustomTextValue", "Spare1", PageData.Spare1, value => PageData.Spare1 = value);
            AddSpareField<TextboxField, string>(form, 13, "CustomTextValue", "Spare2", PageData.Spare2, value => PageData.Spare2 = value);
            form.CloseElement();

            OpenSpareRow(form, 20);
            AddSpareField<TextboxField, string>(form, 22, "CustomTextValue", "Spare3", PageData.Spare3, value => PageData.Spare3 = value);
            AddSpareField<TextboxField, string>(form, 23, "CustomTextValue", "Spare4", PageData.Spare4, value => PageData.Spare4 = value);
            form.CloseElement();

            OpenSpareRow(form, 30);
            AddSpareField<TextboxField, string>(form, 32, "CustomTextValue", "Spare5", PageData.Spare5, value => PageData.Spare5 = value);
            AddSpareField<TextboxField, string>(form, 33, "CustomTextValue", "Spare6", PageData.Spare6, value => PageData.Spare6 = value);
            form.CloseElement();

            OpenSpareRow(form, 40);
            AddSpareField<DatePickerField, DateTime?>(form, 42, "CustomDateValue", "SpareDate1", PageData.SpareDate1, value => PageData.SpareDate1 = value);
            AddSpareField<DatePickerField, DateTime?>(form, 43, "CustomDateValue", "SpareDate2", PageData.SpareDate2, value => PageData.SpareDate2 = value);
            form.CloseElement();

            OpenSpareRow(form, 50);
            // A separate default name is passed because the property is spelled SpareDatetime1,
            // with a lowercase t.
            AddSpareField<DateTimePickerField, DateTime?>(form, 52, "CustomDateTimeValue", "SpareDatetime1", PageData.SpareDatetime1, value => PageData.SpareDatetime1 = value, "SpareDateTime1");
            AddSpareField<DateTimePickerField, DateTime?>(form, 53, "CustomDateTimeValue", "SpareDatetime2", PageData.SpareDatetime2, value => PageData.SpareDatetime2 = value, "SpareDateTime2");
            form.CloseElement();

            OpenSpareRow(form, 60);
            AddSpareField<TimePickerField, DateTime?>(form, 62, "CustomTimeValue", "SpareTime1", PageData.SpareTime1, value => PageData.SpareTime1 = value);
            AddSpareField<TimePickerField, DateTime?>(form, 63, "CustomTimeValue", "SpareTime2", PageData.SpareTime2, value => PageData.SpareTime2 = value);
            form.CloseElement();

            OpenSpareRow(form, 70);
            AddSpareField<NumericField, long?>(form, 72, "CustomNumericValue", "SpareNum1", PageData.SpareNum1, value => PageData.SpareNum1 = value);
            AddSpareField<NumericField, long?>(form, 73, "CustomNumericValue", "SpareNum2", PageData.SpareNum2, value => PageData.SpareNum2 = value);
            form.CloseElement();

            OpenSpareRow(form, 80);
            AddSpareField<NumericField, long?>(form, 82, "CustomNumericValue", "SpareNum3", PageData.SpareNum3, value => PageData.SpareNum3 = value);
            AddSpareField<NumericField, long?>(form, 83, "CustomNumericValue", "SpareNum4", PageData.SpareNum4, value => PageData.SpareNum4 = value);
            form.CloseElement();

            OpenSpareRow(form, 90);
            // Dropdowns bind to the T lists and hand their rendered instance back so diagClosed
            // can rebind them.
            AddSpareDropDown(form, 92, "SpareDropDown1", TSpareDropdownListItems1, editSpare1Item, PageData.SpareDropDown1, value => PageData.SpareDropDown1 = value, component => spareDD1 = component);
            AddSpareDropDown(form, 93, "SpareDropDown2", TSpareDropdownListItems2, editSpare2Item, PageData.SpareDropDown2, value => PageData.SpareDropDown2 = value, component => spareDD2 = component);
            form.CloseElement();

            OpenSpareRow(form, 100);
            AddSpareDropDown(form, 102, "SpareDropDown3", TSpareDropdownListItems3, editSpare3Item, PageData.SpareDropDown3, value => PageData.SpareDropDown3 = value, component => spareDD3 = component);
            AddSpareDropDown(form, 103, "SpareDropDown4", TSpareDropdownListItems4, editSpare4Item, PageData.SpareDropDown4, value => PageData.SpareDropDown4 = value, component => spareDD4 = component);
            form.CloseElement();

            OpenSpareRow(form, 110);
            AddSpareField<CheckBoxField, bool?>(form, 112, "CustomCheckBoxValue", "SpareBool1", PageData.SpareBool1, value => PageData.SpareBool1 = value);
            AddSpareField<CheckBoxField, bool?>(form, 113, "CustomCheckBoxValue", "SpareBool2", PageData.SpareBool2, value => PageData.SpareBool2 = value);
            form.CloseElement();

            OpenSpareRow(form, 120);
            AddSpareField<CheckBoxField, bool?>(form, 122, "CustomCheckBoxValue", "SpareBool3", PageData.SpareBool3, value => PageData.SpareBool3 = value);
            AddSpareField<CheckBoxField, bool?>(form, 123, "CustomCheckBoxValue", "SpareBool4", PageData.SpareBool4, value => PageData.SpareBool4 = value);
            form.CloseElement();

            form.CloseElement();

            // The submit button makes EditForm validate and then call HandleValidSubmit or
            // HandleInValidSubmit.
            if (!_isEditing)
            {
                form.OpenElement(130, "div");
                // Mobile platforms get a different container class.
                form.AddAttribute(131, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
                form.AddMarkupContent(132, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
                form.OpenComponent<ValidationSummary>(133);
                form.CloseComponent();
                form.CloseElement();
            }
        }
        form.CloseElement();
    }

    /// <summary>
    /// Leaves the div open for the row's fields, so the caller must close it. It uses sequence and
    /// sequence+1, which is why row bases are spaced by 10.
    /// </summary>
    private void OpenSpareRow(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "row mt-3");
    }

    private void AddSpareField<TComponent, TValue>(RenderTreeBuilder builder, int sequence, string valueParameter, string fieldName, TValue value, Action<TValue> setValue, string defaultName = null) where TComponent : Microsoft.AspNetCore.Components.IComponent
    {
        builder.OpenRegion(sequence);
        if (!_isEditing)
        {
            builder.OpenComponent<TComponent>(0);
            builder.AddAttribute(1, "entityType", PageData.GetType());
            builder.AddAttribute(2, "regionalVocab", regionalVocab);
            builder.AddAttribute(3, "Disabled", permMethods.Permission.EditCustomers);
            builder.AddAttribute(4, "renameFields", renameFields);
            builder.AddAttribute(5, "nameOfString", fieldName);
            builder.AddAttribute(6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(7, "defaultNameOfString", defaultName ?? fieldName);
            builder.AddAttribute(8, valueParameter, value);
            // Creating the callback with this as receiver makes the page re-render after the
            // setter writes PageData.
            builder.AddAttribute(9, valueParameter + "Changed", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            AddRenameField(builder, 10, fieldName);
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Works like AddSpareField, but for a dropdown. The shown text comes from Value and the stored
    /// value is SpareDropdownValueID, so PageData keeps the int ID. The rendered instance is passed
    /// back through captureReference.
    /// </summary>
    private void AddSpareDropDown(RenderTreeBuilder builder, int sequence, string fieldName, ObservableCollection<SpareDropdownValuesT> dataSource, Action<string> editCalled, int? value, Action<int?> setValue, Action<DropDownListField<SpareDropdownValuesT>> captureReference)
    {
        builder.OpenRegion(sequence);
        if (!_isEditing)
        {
            builder.OpenComponent<DropDownListField<SpareDropdownValuesT>>(0);
            builder.AddAttribute(1, "entityType", PageData.GetType());
            builder.AddAttribute(2, "Disabled", permMethods.Permission.EditCustomers);
            builder.AddAttribute(3, "showClear", true);
            builder.AddAttribute(4, "regionalVocab", regionalVocab);
            builder.AddAttribute(5, "renameFields", renameFields);
            builder.AddAttribute(6, "nameOfString", fieldName);
            builder.AddAttribute(7, "DataSource", dataSource);
            builder.AddAttribute(8, "itemText", "Value");
            builder.AddAttribute(9, "itemValue", "SpareDropdownValueID");
            builder.AddAttribute(10, "focussedPassMS", new Action<bool>(setFocused));
            builder.AddAttribute(11, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(12, "editCalled", editCalled);
            builder.AddAttribute(13, "defaultNameOfString", fieldName);
            builder.AddAttribute(14, "CustomDropDownValue", value);
            builder.AddAttribute(15, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddComponentReferenceCapture(16, component => captureReference((DropDownListField<SpareDropdownValuesT>)component));
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            AddRenameField(builder, 20, fieldName);
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Uses sequence through sequence+8; callers place it inside a region, so these numbers only
    /// need to be unique within that region.
    /// </summary>
    private void AddRenameField(RenderTreeBuilder builder, int sequence, string fieldName)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "col-md");
        builder.OpenComponent<RenameFieldGen>(sequence + 2);
        builder.AddAttribute(sequence + 3, "updatedField", new Action<bool>(fieldUpdated));
        builder.AddAttribute(sequence + 4, "entityType", PageData.GetType());
        builder.AddAttribute(sequence + 5, "regionalVocab", regionalVocab);
        builder.AddAttribute(sequence + 6, "renameFields", renameFields);
        builder.AddAttribute(sequence + 7, "defaultValue", fieldName);
        builder.AddAttribute(sequence + 8, "nameOfString", fieldName);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Performs the same clearing as Dispose, so the result does not depend on which of the two the
    /// renderer calls.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        CustomersSuppliers.Clear();
        ActionItems.Clear();
        _spareDropDownValues = null;
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void Dispose()
    {
        CustomersSuppliers.Clear();
        ActionItems.Clear();
        _spareDropDownValues = null;
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// True until the first-render delay ends; while it is true the form shows SkeletonSpare in
    /// place of the fields.
    /// </summary>
    public bool notloaded { get; set; } = true;

}
