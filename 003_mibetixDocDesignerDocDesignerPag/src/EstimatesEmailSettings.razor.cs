/*
 * A routable Blazor component that edits the email settings of a quote template and forwards style
 * choices (font, size, colour, logo placement) to its parent through Action parameters. The parent
 * starts it with parentOpen, which passes through setDataForPage and setDataSources to
 * setStatuses: order statuses are fetched over HTTP first, and then PageData is assigned and a
 * render is requested. On its first render the component creates its .NET object reference, hides
 * every template section and calls the parent's pageLoaded callback. Saving posts a new template
 * or puts an existing one depending on PageData.TemplateID. Deleting takes two calls: one raises a
 * flag and a confirm call sends the request. Disposal clears the lists, disposes any JS interop
 * wrappers that were created and disposes the object reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using ChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;
using MiniEntities = mibetix.shared.ModelsEx.MiniEntities;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.SplitButtons;
using Blazored.LocalStorage;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents;
using mibetix.UIComponents.Components.GenericControls;
using mibetix.Global;
using mibetix.DocDesigner;
using mibetix.PDFTemplates;
using ToolbarItemModel = Syncfusion.Blazor.RichTextEditor.ToolbarItemModel;
using ToolbarCommand = Syncfusion.Blazor.RichTextEditor.ToolbarCommand;
using ColorPickerEventArgs = Syncfusion.Blazor.Inputs.ColorPickerEventArgs;
using InputEventArgs = Syncfusion.Blazor.Inputs.InputEventArgs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Buttons;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages;

[Route("/DocDesignerPages/EstimatesConfirmEmailSend")]
public partial class EstimatesEmailSettings : ComponentBase, IAsyncDisposable,IDisposable
{
    /// <summary>
    /// Created once in OnAfterRenderAsync on the first render and null-checked before disposal in
    /// DisposeOld, Dispose and DisposeAsync, so disposal before the first render does nothing.
    /// </summary>
    private DotNetObjectReference<EstimatesEmailSettings> ObjectReference;
    public InputFile inpFile;
    public InputFile inpFileCov;
    public InputFile inpFileBack;
    public InputFile inpFileDesc;
    public InputFile inpFileDesc2;
    public SfDropDownList<int?, greetingPre> greetingPreDD;
    public SfDropDownList<int?, greetingSuf> greetingSufDD;
    private FileLoadingDialog LoadingDialogs;
    private AlertDialog AlertDialogs;
    public SfSwitch<bool?> isReviewed;
    public SfSwitch<bool?> isPencilled;
    private DropDownListField<MiniEntities.TypeOfBillL> invTitleDD;
    private SfDialog DialogObj;
    private EditForm mainForm;
    private SfCheckBox<bool?> expanderCheckbox;
    public PageGen pageDataEntity;
    public ValidationMessage<PageGen> valMessage;
    private SfSpinner SpinnerObj;
    /// <summary>
    /// These fields are static, so every instance of this component in the process shares one value
    /// for each of them.
    /// </summary>
    private static bool invstatus;
    private static bool eststatus;
    private static bool projstatus;
    private static bool assstatus;
    private static bool aistatus;
    private static bool formsstatus;
    private static bool psstatus;
    private static bool tsstatus;
    private static bool repstatus;
    private static bool cpstatus;
    private static bool omstatus;
    private static bool sostatus;
    private static bool contstatus;
    private static int? charRateType;
    private static int? costRateType;
    private bool isOpening;
    public Orders currentOrder;
    public bool isLookingUp;
    public bool CanRenderDetails;
    private bool selDD;
    private int?[] selectVals;
    private int?[] selectFCVals;
    /// <summary>
    /// Set by parentOpen; saveSubmit uses the orderID parameter instead, so these two do not affect
    /// which order or invoice gets updated.
    /// </summary>
    public long? OrderID;
    public long? JobID;

    protected override async Task OnInitializedAsync()
    {

    }

    public async void MoreClick(MenuEventArgs args)
    {

    }
    /// <summary>
    /// Both the Android/iOS branch and the desktop branch with openInNewTab set call openLink with
    /// "_self"; only desktop with openInNewTab false goes through NavigationManager.
    /// OperatingSystem.IsAndroid and IsIOS report the platform the .NET runtime itself runs on.
    /// Each call replaces JSscreen, and DisposeAsync disposes only the instance stored last.
    /// </summary>
    public async Task NavigateToUrlAsync(string url, bool openInNewTab)
    {
        // Check if the device is mobile (Android or iOS)
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            // Call your custom JavaScript function on mobile
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.openLink(url, "_self");
        }
        else
        {
            // For desktop, open the link or navigate in the same tab
            if (openInNewTab)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else
            {
                NavigationManager.NavigateTo(url);  // Navigate in the same tab
            }
        }
    }


    /// <summary>
    /// The status reload and the reassignment of PageData are skipped when PageData already equals
    /// selectedJob under PageGen's != operator. The method returns true on every path that does not
    /// throw.
    /// </summary>
    public async Task<bool> setDataForPage(PageGen selectedJob)
    {

        if (PageData != selectedJob)
        {
            await setDataSources(selectedJob);
        }

        return true;
    }

    /// <summary>
    /// Copies the cascaded isEditing into the private _isEditing each time the parent supplies
    /// parameters, so _isEditing follows the cascade.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }
    private SfToast ToastObjC;
    private SfToast ToastObjE;
    private string ToastContent{get;set;} = "Succesfully Saved";
    private string ToastContentC{get;set;} = "Copied to your clipboard";
    /// <summary>
    /// Statuses are loaded before PageData is assigned, so the render queued by StateHasChanged
    /// sees both. If the status request throws, PageData keeps its old value.
    /// </summary>
    public async Task<bool> setDataSources(PageGen selectedContacts)
    {
        await setDropdownSources();
        PageData = selectedContacts;

        StateHasChanged();

        return true;
    }

    public async Task<bool> setDropdownSources()
    {
        await setStatuses();

        return true;
    }

    /// <summary>
    /// isVisEx is flipped whatever the event holds, while expanderChanged gets the new state and
    /// PanelGUID only when Checked has a value. As async void, its exceptions cannot be awaited by
    /// the caller.
    /// </summary>
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;

        if (args.Checked.HasValue)
        {
            expanderChanged(args.Checked.Value, PanelGUID);
        }

        StateHasChanged();
    }


    /// <summary>
    /// Entry point for the parent: the IDs are stored first, then the page data is loaded as
    /// described in setDataForPage.
    /// </summary>
    public async Task<bool> parentOpen(PageGen page, long? _OrderID, long? _JobID)
    {
        OrderID = _OrderID;
        JobID = _JobID;
        await setDataForPage(page);
        return true;
    }

    /// <summary>
    /// Runs its setup only on the first render: it copies isVisExp into isVisEx, marks details as
    /// renderable, resets ExpanderChangedd, hides all sections via setNone and then calls
    /// pageLoaded(true). pageLoaded is invoked without a null check, so the parent must supply it.
    /// The local reset of ExpanderChangedd lasts only until the parent next sets parameters.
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
                ExpanderChangedd = false;
            }
            await setNone();
            pageLoaded(true);
        }
    }
    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; } = default!;

    [Parameter]
    public bool isVisExp { get; set; }



    public bool isVisEx { get; set; }

    private GenericEditListDialog<StockCategory> stockcategoryDialog;
    /// <summary>
    /// The collection handed to stockcategoryDialog when editCategory opens it.
    /// </summary>
    public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>() { };

    public async void setFocused(bool args)
    {
    }
    public async void setFocusedStockType(bool args)
    {
    }
    public string defVal = "";
    public string nameOfString = "";
    /// <summary>
    /// The string argument is ignored; the dialog always gets 1 and the current _cats collection,
    /// and a render is requested afterwards.
    /// </summary>
    public void editCategory(string args)
    {
        stockcategoryDialog.openDialog(1, _cats);
        StateHasChanged();
    }

    /// <summary>
    /// Disposes the object reference but leaves the field set.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }

    }


    [CascadingParameter(Name = "renameFields")]
    private List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; } = default!;
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; } = default!;

    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }
    [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }
    
    /// <summary>
    /// Like the other Action parameters below, this callback is invoked without a null check
    /// wherever it is used, so the parent must bind every callback this component calls.
    /// </summary>
    [Parameter]
    public Action<PageGen> setEmailsPage { get; set; }
    [Parameter]
    public Action<bool> pageLoaded { get; set; }
    [Parameter]
    public Action<bool> setDesignPage { get; set; }
    [Parameter]
    public Action<bool> setEmailPage { get; set; }
    [Parameter]
    public Action<bool> setContentPage { get; set; }

    [Parameter]
    public Action<bool> additionalDetailsCreated { get; set; }
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }
    [Parameter]
    public Action<bool> saveCloseTemplates { get; set; }
    [Parameter]
    public string PanelGUID { get; set; }
    public bool Checked { get; set; } = true;

    bool _isEditing { get; set; }
    string target { get; set; } = "#containerSpin";

    bool _isEnterprise { get; set; } = false;
    bool _isHierarchy { get; set; } = false;
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
    [Inject] public PermissionsMethodsClient permMethods { get; set; } = default!;
    [Inject] public NavigationManager NavigationManager { get; set; } = default!;
    [Parameter]
    public long? orderID { get; set; } = default;
    [Parameter]
    public long? templateID { get; set; } = default;
    [Parameter]
    public bool? designMode { get; set; } = default;
    /// <summary>
    /// Used for navigation links and PDF generation; clipboard copying goes through the separately
    /// injected JSRuntime below.
    /// </summary>
    [Inject]
    public IJSRuntime JsRuntime { get; set; } = default!;
    [Inject]
    private IJSRuntime JSRuntime { get; set; }
    [Parameter]
    public bool isInvoice { get; set; }
    [Parameter]
    public bool isProp { get; set; }
    string colorValue { get; set; } = "#bdbdbd";
    string fontValue { get; set; } = "Arial";
    [Parameter]
    public Action<int> setFontSize { get; set; }
    [Parameter]
    public Action<string> setFont { get; set; }
    [Parameter]
    public Action<string> setColor { get; set; }
    [Parameter]
    public Action<string> setColorScheme { get; set; }
    [Parameter]
    public Action<bool?> setDefaultLogo { get; set; }
    [Parameter]
    public Action<long> changeLogo { get; set; }
    [Parameter]
    public Action<int?> setLogoSize { get; set; }
    [Parameter]
    public Action<int?> setLogoSizeFooter { get; set; }

    [Parameter]
    public Action<long> changeCover { get; set; }
    [Parameter]
    public Action<long> changeBack { get; set; }
    [Parameter]
    public Action<long> changeDesc { get; set; }
    [Parameter]
    public Action<long> changeDesc2 { get; set; }

    [Parameter]
    public Action<long> setTemplateID { get; set; }

    /// <summary>
    /// One palette, "Custom", with 18 hex colours; its first entry matches the default colorValue
    /// "#bdbdbd".
    /// </summary>
    Dictionary<string, string[]> circlePaletteColors = new Dictionary<string, string[]>()
    {
        {"Custom", new string[] { "#bdbdbd", "#636363", "#000000", "#a6bddb", "#7889a1" , "#48565f","#79BD58", "#0e909a", "#202e5a", "#96bc2d", "#2a651d", "#004254", "#ff8c00", "#82001d", "#6b1438", "#f4749b", "#950069", "#542852"} }
    };

    /// <summary>
    /// Passed as the paper-size argument to both PDF generation calls.
    /// </summary>
    public string paperSize = "letter";
    public Customers_Contracts selectedContract { get; set; } = new Customers_Contracts();

    [Parameter]
    public Action<bool> contactCreated { get; set; }
    public List<MiniUser> UsersL { get; set; } = new List<MiniUser>() { };

    public List<MiniContract> ContractsL { get; set; } = new List<MiniContract>() { };

    [Inject]
    public ILocalStorageService localStorage { get; set; } = default!;

    [Parameter]
    public Action<bool> dialogClosed { get; set; }
    public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();

    public List<FaultCodes> FaultsDefs { get; set; } = new List<FaultCodes>();
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    /// <summary>
    /// Rich-text toolbar layout: built-in commands in groups split by separators, and last a custom
    /// item named "CBData" with the tooltip "Insert Data Merge".
    /// </summary>
    public List<ToolbarItemModel> Toolsb = new List<ToolbarItemModel>(){
                    new ToolbarItemModel() { Command = ToolbarCommand.Bold },
                    new ToolbarItemModel() { Command = ToolbarCommand.Italic },
                    new ToolbarItemModel() { Command = ToolbarCommand.Underline },
                    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                    new ToolbarItemModel() { Command = ToolbarCommand.Alignments },
                    new ToolbarItemModel() { Command = ToolbarCommand.Formats },
                    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                    new ToolbarItemModel() { Command = ToolbarCommand.CreateLink },
                    new ToolbarItemModel() { Command = ToolbarCommand.Image },
                    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                    new ToolbarItemModel() { Command = ToolbarCommand.SourceCode },
                    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                    new ToolbarItemModel() { Command = ToolbarCommand.Undo },
                    new ToolbarItemModel() { Command = ToolbarCommand.Redo },
                    new ToolbarItemModel() { Name = "CBData", TooltipText = "Insert Data Merge" },
                };
    public bool emSelected{get;set;} = true;
    /// <summary>
    /// The template being edited; it is replaced by setDataSources and sent whole to the create and
    /// update endpoints by saveSubmit.
    /// </summary>
    public PageGen PageData { get; set; } = new PageGen();
    public ObservableCollection<MiniOrderStatus> _Statuses { get; set; } = new ObservableCollection<MiniOrderStatus>();

    public ObservableCollection<MiniEntities.TypeOfBillL> _billTypes { get; set; } = new ObservableCollection<MiniEntities.TypeOfBillL>();
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }

    public class HierarchySelectTemp
    {

        public int? HierarchyDefinitionID { get; set; }
        public string? Name { get; set; }
    }
    private string textVal { get; set; }
    private PDFJsInterop JS { get; set; }
    [Inject]
    private HttpService httpService { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }
    [Parameter]
    public Action<long> savedInitial { get; set; }

    /// <summary>
    /// Builds a FieldIdentifier for the named property on PageData and raises a field-changed
    /// notice followed by a validation-state change, so validation messages for that field refresh.
    /// A null field name is skipped because FieldIdentifier rejects it.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            FieldIdentifier f = new FieldIdentifier(PageData,
                fieldN);
            if (f.FieldName != null && f.Model != null)
            {
                args.NotifyFieldChanged(f);
                args.NotifyValidationStateChanged();
            }
        }
    }

    async void onChangeDefault()
    {



    }

    public bool showActivityOptionsLI = false;

    public bool showActivityOptionsB = false;

    public bool showCatOptionsB = false;

    public bool showMoreOptionsB = false;
    public bool showMoreOptionsCov = false;

    public bool showAddressOptionsB = false;


    /// <summary>
    /// Each show* method below only flips its own flag and does not call StateHasChanged itself.
    /// </summary>
    public async void showActivityOptionsLIS()
    {
        showActivityOptionsLI = !showActivityOptionsLI;
    }
    public async void showActivityOptions()
    {
        showActivityOptionsB = !showActivityOptionsB;
    }
    public async void showCatOptions()
    {
        showCatOptionsB = !showCatOptionsB;
    }
    public async void showMoreOptions()
    {
        showMoreOptionsB = !showMoreOptionsB;
    }
    public async void showMoreOptionsCovM()
    {
        showMoreOptionsCov = !showMoreOptionsCov;
    }
    public async void showAddressOptions()
    {
        showAddressOptionsB = !showAddressOptionsB;
    }
    public async void saveTemplate(MouseEventArgs args)
    {
        await saveSubmit();
    }
    /// <summary>
    /// saveSubmit is awaited before the parent is told to close, so both save requests finish
    /// first.
    /// </summary>
    public async void saveCloseTemplate(MouseEventArgs args)
    {
        await saveSubmit();
        saveCloseTemplates(true);
    }
    public bool delTemps=false;
    /// <summary>
    /// Only raises delTemps; nothing is deleted until confirmDeleteTemplate runs.
    /// </summary>
    public async void deleteTemplate(MouseEventArgs args)
    {
        delTemps = true;
    }
    /// <summary>
    /// The delete request is awaited, and then the parent is told to close the templates through
    /// saveCloseTemplates(true).
    /// </summary>
    public async void confirmDeleteTemplate(MouseEventArgs args)
    {
        await delTemp();
        saveCloseTemplates(true);
    }
    /// <summary>
    /// Copies the chosen placeholder text, for example "[Customer Name]", to the clipboard and then
    /// shows the copy toast.
    /// </summary>
    public async void addTemplateItem(ChangeEventArgs<long?, placeSet> args)
    {
        await CopyTextToClipboard(args.ItemData.Text);
        await ToastObjC.ShowAsync();
    }

    /// <summary>
    /// Each read builds a new collection, so edits to a returned collection are not kept; IDs start
    /// at 0. The lists below follow the same pattern.
    /// </summary>
    public ObservableCollection<greetingPre> greetingPreList
    {
        get
        {
            ObservableCollection<greetingPre> taxtypes = new ObservableCollection<greetingPre> { };
            if (this != null)
            {
                taxtypes.Add(new greetingPre() { ID = 0, Text = "none" });
                taxtypes.Add(new greetingPre() { ID = 1, Text = "To" });
                taxtypes.Add(new greetingPre() { ID = 2, Text = "Dear" });
            }
            return taxtypes;
        }
    }
    public ObservableCollection<greetingSuf> greetingSufList
    {
        get
        {
            ObservableCollection<greetingSuf> taxtypes = new ObservableCollection<greetingSuf> { };
            if (this != null)
            {
                taxtypes.Add(new greetingSuf() { ID = 0, Text = "Customer Name" });
                taxtypes.Add(new greetingSuf() { ID = 1, Text = "Customer Contact Full Name" });
                taxtypes.Add(new greetingSuf() { ID = 2, Text = "Customer Contact Name" });
                taxtypes.Add(new greetingSuf() { ID = 3, Text = "Customer Contact First and Last Name" });
            }
            return taxtypes;
        }
    }
    /// <summary>
    /// Bracketed placeholder texts offered for copying by addTemplateItem.
    /// </summary>
    public ObservableCollection<placeSet> placeSetList
    {
        get
        {
            ObservableCollection<placeSet> taxtypes = new ObservableCollection<placeSet> { };
            if (this != null)
            {
                taxtypes.Add(new placeSet() { ID = 0, Text = "[Customer Name]" });
                taxtypes.Add(new placeSet() { ID = 1, Text = "[Contact Salutation]" });
                taxtypes.Add(new placeSet() { ID = 2, Text = "[Contact Name]" });
                taxtypes.Add(new placeSet() { ID = 3, Text = "[Customer Address]" });
            }
            return taxtypes;
        }
    }

    public ObservableCollection<actGroupTypes> actGroupTypesList
    {
        get
        {
            ObservableCollection<actGroupTypes> taxtypes = new ObservableCollection<actGroupTypes> { };
            if (this != null)
            {
                taxtypes.Add(new actGroupTypes() { ID = 0, Text = "Day" });
                taxtypes.Add(new actGroupTypes() { ID = 1, Text = "Week" });
                taxtypes.Add(new actGroupTypes() { ID = 2, Text = "Month" });
                taxtypes.Add(new actGroupTypes() { ID = 3, Text = "Type" });
            }
            return taxtypes;
        }
    }

    public ObservableCollection<templateTypes> TemplateTypesList
    {
        get
        {
            ObservableCollection<templateTypes> taxtypes = new ObservableCollection<templateTypes> { };
            if (this != null)
            {
                taxtypes.Add(new templateTypes() { ID = 0, Text = "Classic" });
                taxtypes.Add(new templateTypes() { ID = 1, Text = "Modern" });
                taxtypes.Add(new templateTypes() { ID = 2, Text = "Minimal" });
                taxtypes.Add(new templateTypes() { ID = 3, Text = "Showcase" });
            }
            return taxtypes;
        }
    }
    
    /// <summary>
    /// IDs match the switch in changeFont: 0 to 4 give Arial, Verdana, Helvetica, Times New Roman
    /// and Courier New, and 5 falls to the default, Roboto.
    /// </summary>
    public ObservableCollection<fonts> FontsList
    {
        get
        {
            ObservableCollection<fonts> taxtypes = new ObservableCollection<fonts> { };
            if (this != null)
            {
                taxtypes.Add(new fonts() { ID = 0, Text = "Arial" });
                taxtypes.Add(new fonts() { ID = 1, Text = "Verdana" });
                taxtypes.Add(new fonts() { ID = 2, Text = "Helvetica" });
                taxtypes.Add(new fonts() { ID = 3, Text = "Times New Roman" });
                taxtypes.Add(new fonts() { ID = 4, Text = "Courier New" });
                taxtypes.Add(new fonts() { ID = 5, Text = "Roboto" });
            }
            return taxtypes;
        }
    }
    /// <summary>
    /// baseSize is the value changeFontSize forwards; for example, choosing "Large" (ID 2) calls
    /// setFontSize(16).
    /// </summary>
    public ObservableCollection<fontSizes> fontSizesList
    {
        get
        {
            ObservableCollection<fontSizes> taxtypes = new ObservableCollection<fontSizes> { };
            if (this != null)
            {
                taxtypes.Add(new fontSizes() { ID = 0, Text = "Small", baseSize = 12 });
                taxtypes.Add(new fontSizes() { ID = 1, Text = "Medium", baseSize = 14 });
                taxtypes.Add(new fontSizes() { ID = 2, Text = "Large", baseSize = 16 });
                taxtypes.Add(new fontSizes() { ID = 3, Text = "X-Large", baseSize = 18 });
             }
            return taxtypes;
        }
    }

    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// Creates a fresh wrapper around JSRuntime, stores it in JSscreen so DisposeAsync can release
    /// it, and returns true once the copy call completes.
    /// </summary>
    private async Task<bool> CopyTextToClipboard(string Text)
    {

        JSscreen = new ScreenSizeJSInterop(JSRuntime);
        await JSscreen.copyToClipboard(Text);
        return true;

    }
    /// <summary>
    /// PUTs only TemplateID as the JSON body to /DeleteTemplateByID, with reference-preserving
    /// options, and reads the reply as a bool. HeaderColorStyle is set on PageData first, but it is
    /// not part of this request.
    /// </summary>
    private async Task<bool> delTemp()
    {
        PageData.HeaderColorStyle = colorValue;
        await httpService.setToken();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        var response = await _httpClient.PutAsJsonAsync("/DeleteTemplateByID",PageData.TemplateID, options);
        bool val = await response.Content.ReadFromJsonAsync<bool>(options);
        return true;
    }
    /// <summary>
    /// A TemplateID of 0 marks a new template. The whole PageData is POSTed to /createTemplate,
    /// which replies with the new ID or null, and null shows the error toast. Then, whatever that
    /// reply was, the order or invoice (chosen by isInvoice) identified by orderID is updated, so
    /// orderID must be non-null here. Example: TemplateID 0, isInvoice false, reply 42 gives
    /// setTemplateID(42), TemplateID = 42, a PUT to /UpdateOrderNoFormsNoCatsTemplate and
    /// savedInitial(42); the next save then takes the update branch.
    /// </summary>
    private async Task<bool> saveSubmit()
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        if (PageData.TemplateID == 0)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var response = await _httpClient.PostAsJsonAsync("/createTemplate", PageData, options);
            long? val = await response.Content.ReadFromJsonAsync<long?>(options);
            if (val == null)
            {
                await ToastObjE.ShowAsync();
            }
            else
            {
                setTemplateID(val.Value);
                PageData.TemplateID = val.Value;
            }
            if (!isInvoice)
            {
                await httpService.setToken();
                var options1 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var response1 = await _httpClient.PutAsJsonAsync("/UpdateOrderNoFormsNoCatsTemplate", orderID.Value, options1);
                var a1 = await response1.Content.ReadFromJsonAsync<bool>(options1);
                if (!a1)
                {
                    await ToastObjE.ShowAsync();
                }
                if (val != null)
                {
                    savedInitial(val.Value);
                }
            }
            else
            {
                await httpService.setToken();
                var options1 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var response1 = await _httpClient.PutAsJsonAsync("/UpdateInvoiceNoFormsNoCatsTemplate", orderID.Value, options1);
                var a1 = await response1.Content.ReadFromJsonAsync<bool>(options1);
                if (!a1)
                {
                    await ToastObjE.ShowAsync();
                }
                if (val != null)
                {
                    savedInitial(val.Value);
                }
            }
        }
        else
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var response = await _httpClient.PutAsJsonAsync("/updateTemplateEmailOnly", PageData, options);
            var a1 = await response.Content.ReadFromJsonAsync<bool>(options);
            if (!a1)
            {
                await ToastObjE.ShowAsync();
            }
        }
        StateHasChanged();
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }

        return true;
    }
    public bool firstNameField { get; set; } = false;



    /// <summary>
    /// Returns attributes meant to be spread onto inputs: empty when the user has EditQuotes
    /// permission, otherwise {"disabled": true}.
    /// </summary>
    Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> htmlAttribute = new Dictionary<string, object>();
        if (!permMethods.Permission.EditQuotes)
        {
            htmlAttribute.Add("disabled", true);
        }
        return htmlAttribute;
    }

    /// <summary>
    /// Each set* method below selects one section in tempVis and re-renders; setNone is the state
    /// the first render starts from.
    /// </summary>
    public async Task setNone()
    {
        tempVis = templateSections.none;
        StateHasChanged();
    }
    public async Task setCover()
    {
        tempVis = templateSections.cover;
        StateHasChanged();
    }
    public async Task setIntroduction()
    {
        tempVis = templateSections.introduction;
        StateHasChanged();
    }
    public async Task setQuoteItems()
    {
        tempVis = templateSections.quoteitems;
        StateHasChanged();
    }
    public async Task setAllowance()
    {
        tempVis = templateSections.allowance;
        StateHasChanged();
    }
    public async Task setSummary()
    {
        tempVis = templateSections.summary;
        StateHasChanged();
    }
    public async Task setTerms()
    {
        tempVis = templateSections.terms;
        StateHasChanged();
    }
    public async Task setBack()
    {
        tempVis = templateSections.back;
        StateHasChanged();
    }
    public templateSections tempVis;
    public async void diagClosedLoad(bool args)
    {
        LoadingDialogs.closeDialog();
    }

    private int fontSizeValue { get; set; }

    public Microsoft.AspNetCore.Components.MarkupString convertedMarkdown { get; set; }
    /// <summary>
    /// Stores the picked colour as hex, forwards it through setColor and then passes an empty
    /// string to setColorScheme.
    /// </summary>
    private async Task onChange(ColorPickerEventArgs args)
    {

        colorValue = args.CurrentValue.Hex;
        setColor(colorValue);
        setColorScheme("");
    }

    public async void emChange(ChangeEventArgs args)
    {
        setEmailPage(true);
    }
    public async void conChange(ChangeEventArgs args)
    {
        setContentPage(true);
    }
    public async void desChange(ChangeEventArgs args)
    {
        setDesignPage(true);
    }
    /// <summary>
    /// The checks run left, centre, right, so a later true flag overwrites an earlier one: with
    /// both centre and right set, LogoSizeFooter becomes 2. With no flag set, the previous value is
    /// sent again. changeLogo gets TemplateID whichever value useDefaultLogo holds.
    /// </summary>
    public async void selChangeFoot(ChangeEventArgs args)
    {
        if (leftSelectedF)
        {
            PageData.LogoSizeFooter = 0;
        }
        if (centerSelectedF)
        {
            PageData.LogoSizeFooter = 1;
        }
        if (rightSelectedF)
        {
            PageData.LogoSizeFooter = 2;
        }
        setLogoSizeFooter(PageData.LogoSizeFooter);

        if (PageData.useDefaultLogo != true)
        {
            changeLogo(PageData.TemplateID);
        }
        else
        {
            changeLogo(PageData.TemplateID);
        }
    }
    public bool desSelected{get;set;}
    public bool conSelected{get;set;} = false;
    public bool leftSelected{get;set;}
    public bool centerSelected{get;set;} = false;
    public bool rightSelected{get;set;} = false;
    public bool leftSelectedF{get;set;}
    public bool centerSelectedF{get;set;} = false;
    public bool rightSelectedF{get;set;} = false;
    public async void diaClose(CloseEventArgs arsg)
    {
        dialogClosed(true);
    }


    /// <summary>
    /// Shows the spinner, starts PDF generation through JS with the current paperSize, then waits a
    /// fixed 5 seconds before hiding the spinner, whether or not the JS work has finished.
    /// </summary>
    public async void runPDF(MouseEventArgs args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        JS = new PDFJsInterop(JsRuntime);
        await JS.generatePDF("quote", 0, 0,paperSize,"quoteDoc");
        await Task.Delay(5000);
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }
    /// <summary>
    /// Same sequence as runPDF, but through generatePDFWeb.
    /// </summary>
    public async void runPDFWeb(MouseEventArgs args)
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        JS = new PDFJsInterop(JsRuntime);
        await JS.generatePDFWeb("quote", 0, 0, paperSize,"quoteDoc");
        await Task.Delay(5000);
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
    }
    /// <summary>
    /// Replaces _Statuses with a new collection instead of filling the old one, so bindings see a
    /// new reference. A null reply makes the ObservableCollection constructor throw
    /// ArgumentNullException.
    /// </summary>
    public async Task setStatuses()
    {
        await httpService.setToken();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
        var statuses = await _httpClient.GetFromJsonAsync<List<MiniOrderStatus>>("/GetOrderStatusMini", options);
        _Statuses = new ObservableCollection<MiniOrderStatus>(statuses);
    }

    /// <summary>
    /// Synchronous cleanup: clears the lists and disposes the object reference; the JS interop
    /// wrappers are released only in DisposeAsync.
    /// </summary>
    public void Dispose()
    {

        UsersL.Clear();
        ActionItems.Clear(); 
        _billTypes.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    private bool avoidSaveOnEnter = false;
    public string CssClass { get; set; }
    /// <summary>
    /// The pattern accepts '#' followed by exactly 3 or 6 hex digits: "#abc" and "#A1b2C3" pass,
    /// "#abcd" and "abc" fail. On failure colorValue stays as it was and only the CSS class changes
    /// to e-error.
    /// </summary>
    public async Task OnInput(InputEventArgs args)
    {
        if (!Regex.IsMatch(args.Value, "^#(?:[0-9a-fA-F]{3}){1,2}$"))
        {
            CssClass = "e-error";
        }
        else
        {
            colorValue = args.Value;
            setColor(colorValue);
            CssClass = "e-success";
        }
        StateHasChanged();
    }
    /// <summary>
    /// Maps the selected ID to a font name; a null value or any ID outside 0 to 4 falls to Roboto.
    /// </summary>
    public async Task changeFont(ChangeEventArgs<int?, fonts> args)
    {
        switch (args.Value)
        {
            case 0:
                setFont("Arial");
                break;
            case 1:
                setFont("Verdana");
                break;
            case 2:
                setFont("Helvetica");
                break;
            case 3:
                setFont("Times New Roman");
                break;
             case 4:
                setFont("Courier New");
                break;
             default:
                setFont("Roboto");
                break;
        }
    }

    public async Task changeFontSize(ChangeEventArgs<int?, fontSizes> args)
    {

        setFontSize(args.ItemData.baseSize);

    }

    /// <summary>
    /// Only the Enter key sets avoidSaveOnEnter; other keys leave it unchanged.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {

        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }



    [Parameter]
    public Activities_Items selContact { get; set; }
    [Parameter]
    public bool ExpanderChangedd { get; set; } = false;
    /// <summary>
    /// Disposes the clipboard/navigation and PDF interop wrappers only if they were created, then
    /// does the same list clearing and reference disposal as Dispose.
    /// </summary>
    public async System.Threading.Tasks.ValueTask DisposeAsync()
    {

        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }
        
        if (JS != null)
        {
            await JS.DisposeAsync();
        }
        UsersL.Clear();
        ActionItems.Clear();
        _billTypes.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    private string ToastContentE{get;set;} = "Error Saving";
}
