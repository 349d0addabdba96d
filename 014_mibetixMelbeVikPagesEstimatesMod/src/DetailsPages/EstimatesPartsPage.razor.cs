/*
 * Holds the state and a few handlers for a routed Blazor page that edits the parts of an estimate
 * order, which is kept in PageData. Saving refreshes PageData's latitude and longitude from
 * GetCustGeocode and PUTs the whole order to /UpdateOrderNoFormsNoCats, showing an error toast
 * when the server answers false. checkDefaults compares the order's proposal and quote template
 * references with the server's template lists, and clears and saves any reference that no longer
 * matches. masterGenerateds stores a generated PDF and opens the template designer on the proposal
 * or quote template chosen by stringChecked; closing the designer clears and rebuilds the template
 * lists. Each HTTP call here is preceded by httpService.setToken.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using MatBlazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Administration.AdminPages;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using mibetix.Global;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.BingGeocode;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.Admin.Emailers;
using mibetix.MelbeVik.Pages.Billing.InvoicesPages;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using mibetix.MelbeVik.Pages.Inventory;
using mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    [Route("/Work/EstimatesPages/EstimatesPartsPage")]
    public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Lets JavaScript call methods on this component instance through JS interop.
        /// </summary>
        private DotNetObjectReference<EstimatesPartsPage> ObjectReference;

        #region Services

        /// <summary>
        /// setToken is awaited before every request made through _httpClient in this file, so each
        /// call goes out after the token has been set.
        /// </summary>
        [Inject] HttpService httpService { get; set; }
        /// <summary>
        /// Carries every server call shown here: GET /GetTemplates and /GetQuoteTemplates in
        /// checkDefaults, and PUT /UpdateOrderNoFormsNoCats in saveSubmit.
        /// </summary>
        [Inject] HttpClient _httpClient { get; set; }

        [Inject] CalcTotals _calcTotals { get; set; }
        PDFJsInterop JSp { get; set; }

        ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// Cascading parameters are matched by Name against a CascadingValue supplied by an
        /// ancestor; if no ancestor supplies that name, the property keeps its default of null.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        public ProfileData profileData { get; set; }

        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<UnitOfMeasure> invUnits;

        [Parameter]
        public bool isVisExp { get; set; }

        [Parameter]
        public int countests { get; set; }

        private mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<MiniTaxCodes> TaxCodeDD;

        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }

        /// <summary>
        /// The cascaded "_isEditing" value binds to isEditing, which is a different member from the
        /// private _isEditing property declared further down; setting one does not change the
        /// other.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]

        bool isEditing { get; set; }

        public int windowHeight;

        public int windowWidth;

        public ObservableCollection<MiniUOM> _Measures { get; set; }

        private mibetix.UIComponents.Components.GenericControls.Dialogs.InvoiceStagesEstimateDDDialog<InvoiceEstimateStages> invoiceStagesEstimateDDDialog;

        /// <summary>
        /// Callbacks supplied by the parent component; a parent that does not set one leaves it
        /// null.
        /// </summary>
        [Parameter]
        public Action<bool, int> continueToChangeTab { get; set; }

        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        [Parameter]
        public Action<bool,string> expanderChanged { get; set; }

        [Parameter]
        public Action<int?,long?,int?,string> tackOffButon { get; set; }

        [Parameter]
        public Action<bool> maxiClick { get; set; }

        [Parameter]
        public Action<bool> closiClick { get; set; }

        [Parameter]
        public Action<int,long,string,int,int,float?,int?> ScaleButton { get; set; }

        [Inject] private IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        /// <summary>
        /// TemplateItems, QLData and QLQuoteData are all emptied together when the template
        /// designer closes, just before countTemplateItemsList runs again.
        /// </summary>
        public List<DropDownMenuItem> MoreItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> InvoicingItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> TemplateItems = new List<DropDownMenuItem>();
        public bool hasJobs { get; set; }

        private mibetix.UIComponents.Components.GenericControls.Dialogs.ViewImageDialog imageLarger;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.PlansDialog<long> plansLarger;

        private mibetix.MelbeVik.Pages.Inventory.InventoryPages.InventoryCreate invCreateDialog;

        private mibetix.MelbeVik.Pages.Work.JobsPages.JobsCreate jobsCreate;

        private mibetix.MelbeVik.Pages.Work.JobsPages.JobsDetails jobsDetails;

        private mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages.EstimatesQuoteRequest quoteRequestPage;

        public compDetailsData company;

        public List<string> toolBarForSpare;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.AICalcDialog aICalcDialog;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.AIMaterialsCost aIMaterialsCost;

        private SfDropDownList<long?, Orders_Items_Cats> catDROPD;

        private bool _isEditing { get; set; }

        [Parameter] public string PanelGUID { get; set; }

        private mibetix.MelbeVik.Pages.Inventory.InventoryPages.InventoryDetails InvDetailsDialog;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.AIComplete aiComplete;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialogEA alertDialogsEA;

        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        public decimal? quantity;

        private SfAccordion catsAccordion;

        private EstimatesDesignPage estimatesDesignPage;

        private SfCheckBox<bool?> expanderCheckbox; 

        #endregion

        #region Variable Declarations

        #region Inject Permissions

        /// <summary>
        /// DisableFormFunction reads Permission.EditQuotes from this service to decide whether
        /// inputs are disabled.
        /// </summary>
        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        #endregion

        #region DataSources

        public List<Companies_LayoutInfo> currentStockCompanyLayoutInfo { get; set; }


        public List<Companies_LayoutInfo> currentInvoiceCompanyLayoutInfo { get; set; }


        #endregion


        #region Navigation

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        #endregion

        #region Content Containers

        public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();
        /// <summary>
        /// QLData and QLQuoteData are cleared alongside TemplateItems when the designer dialog
        /// closes, so the rebuild starts from empty lists.
        /// </summary>
        public List<QLListData> QLData = new List<QLListData>();
        public List<QLListData> QLQuoteData = new List<QLListData>();

        #endregion

        #region Privelige Gates

        public bool canRenderDetails;

        public bool canRenderCreate;

        public bool canRenderInstall;

        public bool canRenderParts;
    
        public bool canRenderBundle;

        public bool canRenderQuoteReq;

        public bool canRenderTakeOff;

        public bool canRenderUnits;

        #endregion

        #region Current States

        public int requestsC { get; set; }

        public long? selectedCat { get; set; }

        public bool catInfovios { get; set; }

        #endregion

        #region Parameters

        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public IConfiguration configuration { get; set; }

        [Inject] public sendMethod sendMeth { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        public string StateValue { get; set; }

        public Query StateQuery { get; set; }

        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();

        #endregion

        #region Modals

        public bool firstNameField { get; set; }

        /// <summary>
        /// The order being edited. saveSubmit overwrites its Latitude and Longitude and sends it
        /// whole. checkDefaults may null its TemplateIDRef or TemplateQuoteIDRef. masterGenerateds
        /// reads those references, plus OrderID, to open the designer.
        /// </summary>
        public Orders PageData { get; set; }

        private mibetix.Administration.AdminPages.WrapperSubscriptionDialog wrapSub;

        public bool canshowSub;

        private string ToastContent { get; set; }

        private string ToastContentE { get; set; }

        public bool canshowGuide;

        public bool butflash;

        public bool tkoflash;

        public bool canshowGuideTO;

        public bool canshowGuideTOBut;

        public bool PreventClose;

        #endregion

        #region Code Designer

        /// <summary>
        /// Attribute dictionaries keyed by "cssClass"; the two differ only in the primary class
        /// name they carry.
        /// </summary>
        private Dictionary<string, object> primButtonCost = new Dictionary<string, object>() { { "cssClass", "e-primary1 e-flat" } };
        private Dictionary<string, object> primButton = new Dictionary<string, object>() { { "cssClass", "e-primary e-flat" } };

        #endregion

        #region Names

        public bool Checked { get; set; }

        #endregion

        #region Toast Render Checks

        private string target { get; set; }
        private string target2 { get; set; }

        #endregion

        #region Designer Pages

        EstimatesPartsDetailsPage estimatePartsDetailsPage;
        EstimatesBundleDetailsPage estimatesBundleDetailsPage;

        private mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages.EstimatesRequestRec estimatesRequestRec;

        private mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages.EstimatesQuoteRequest estimatesQuoteRequest;

        public Orders pageDataEntity;

        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>();

        #endregion

        #region Validations


        public ValidationMessage<Orders> valMessage;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.UnitsDDDialog<UnitOfMeasure> unitsDDDialog;

        #endregion

        #region Themes

        public MatTheme theme = new MatTheme();

        public MatTheme theme2 = new MatTheme();

        #endregion
        
        #region Notifications & MD

        /// <summary>
        /// Shown by saveSubmit when the update endpoint answers false.
        /// </summary>
        private SfToast ToastObjE;


        public bool isEditingItem;
        public int? SelectingIndex;

        #endregion

        #region Tool Bar Variables

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        private Dictionary<long, SfTooltip> requestButtons;

        #endregion

        #region Guide Notifications (Client Side)

        private mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationBasicMaterialsList guideNot2;
        private mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationBasicMaterialsList guideNot3;
        private mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationBasicMaterialsList guideNot4;
        private mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationBasicMaterialsList guideNot5;
        private mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationBasicMaterialsList guideNot6;
        private mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationBasicMaterialsList guideNot7;
        private mibetix.UIComponents.Components.GenericControls.TextBox.GuideNotificationBasicMaterialsList guideNot8;

        #endregion

        #region Main List Error Control

        public SfTab PartTradetab;

        #endregion

        #region Grid Inputs

        private mibetix.UIComponents.Components.GenericControls.TextBox.PartEdit partEdit;
        private mibetix.UIComponents.Components.GenericControls.TextBox.StockDropDownListField stockDropDownListField { get; set; }


        private mibetix.UIComponents.Components.GenericControls.TextBox.StockAssetTraceDropDownListField stockAssetTraceDropDownListField { get; set; }

        #endregion

        #region Spinners

        /// <summary>
        /// saveSubmit and the designer-close handler null-check SpinnerObj before showing or hiding
        /// it.
        /// </summary>
        private SfSpinner SpinnerObj;
        private SfSpinner SpinnerObjai;
        private SfSpinner SpinnerObjquote;
        private SfSpinner SpinnerObj2;

        private SfSpinner SpinnerObjSave;


        private SfSpinner SpinnerObjSaveacc;

        public bool templatedesvisible;

        public bool takeoffunitvisible;

        private SfSpinner SpinnerObjCalc;

        #endregion

        #region Alerts

        public mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmDialog ConfirmDialogs;

        public mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmDialog ConfirmDialogsCost;

        public mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmAndSaveDialog ConfirmSaveDialogs;

        public mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmDialog ConfirmEditDialogs;

        public mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmItmDelDialog ConfirmDialogsItm;

        public string defVal;

        public string nameOfString;

        /// <summary>
        /// A NumberFormatInfo built with the parameterless constructor starts with
        /// culture-independent defaults and is writable, so its separators can be changed without
        /// touching the thread culture.
        /// </summary>
        NumberFormatInfo nfi2 = new NumberFormatInfo();

        private mibetix.UIComponents.Components.GenericControls.Dialogs.PDFPrintAlert pDFPrintAlert;

        /// <summary>
        /// Receives the args string from masterGenerateds whenever that string is neither "failed"
        /// nor "invisible".
        /// </summary>
        public string PDFattachmentdata;

        public bool ConfirmInvoicevisible;

        #endregion

        #region EmailBit

        public PageGen prePageGen;
      
        public bool isDisQB = false;
        public bool needsQuoteReload;

        public EstimatesConfirmEmailSend estimatesConfirmEmailSend;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.PDFEmailAlert pdfEmailAlert;

        public string emailToSend;


        private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogsNoTemplate;

        #endregion

        #region PreConditions

        public int QLDataCount;
        public int QLQuoteDataCount;

        #endregion

        #region Proposal Review Page (Bundle/Panels)

        EstimatesProposalReview estimatesProposalReview;

        #endregion

        #region Render Checks

        public bool renderpropret;
        public bool confirmsave;

        public bool aicalscostvisible;

        public bool aicalsvisible;

        public bool aicovsvisible;

        public bool invoicedetailsvisible;

        private mibetix.MelbeVik.Pages.Billing.InvoicesPages.InvoicesDetails InvoicesDetailsDialog;

        public bool alertsvisible;

        public bool EstimatesConfirmEmailSvisible;

        private bool reqButEn;

        #endregion

        #region Details

        public bool isVisEx { get; set; }

        #endregion

        private long GroupParentID;
        private decimal _levelToCheck;

        [Inject] private GuideMethodsMatList gm { get; set; }
        [Inject] private GuideMethodsMatEdit gm2 { get; set; }

        [Inject]
        private IServiceProvider ServiceProvider { get; set; }

        [Parameter]
        public double zindex { get; set; }

        #endregion
        [Inject]
        public GeoCodeMethods gmm { get; set; }

        [Inject]
        private GlobalVariable glob { get; set; }

        public bool hasQR { get; set; }
        public int? selUnit { get; set; }

        // Define a method to return a dictionary if
        private Dictionary<string, object> DisableFormFunction()
        {
            // A new dictionary is built on every call. With EditQuotes permission it stays empty,
            // so nothing is added to the element. Without that permission it holds disabled =
            // true, which turns off any input the dictionary is splatted onto.
            Dictionary<string, object> data = new Dictionary<string, object>();

            if (!permMethods.Permission.EditQuotes)
            {
                data.Add("disabled", true);
            }

            return data;
        }

        /// <summary>
        /// Ignores the changed value and only re-renders, so bound markup picks up whatever the
        /// checkbox binding already wrote.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            this.StateHasChanged();

        }


        public async void triggerResfreshScale()
        {
            // Forwards the refresh request to the plans dialog component held in plansLarger.
            plansLarger.triggerRefresh();

        }

        public bool useAI;

        public async void checkDefaults(bool args)   // --- Checks if the default has been deleted then update accordingly.
        {
            await httpService.setToken();
            // Reads the proposal template list and looks for a TemplateID equal to TemplateIDRef.
            // Example: TemplateIDRef 12 against templates 5 and 9 finds no match, so the reference
            // is nulled and the order is saved. When TemplateIDRef is already null, the branch
            // still runs and saves unless some template has a null TemplateID.
            if (!(await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetTemplates", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 })).Any(x => x.TemplateID == PageData.TemplateIDRef))
            {
                PageData.TemplateIDRef = null;
                await saveSubmit();
            }


            await httpService.setToken();
            // Same test for the quote reference against /GetQuoteTemplates. Each check saves on
            // its own, so when both templates are gone the order is PUT twice, the second time
            // with both references cleared.
            if (!(await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 })).Any(x => x.TemplateID == PageData.TemplateQuoteIDRef))
            {
                PageData.TemplateQuoteIDRef = null;
                await saveSubmit();
            }
        }


        #region SubmitFuncs
        public async Task<bool> saveSubmit()
        {
            if (SpinnerObj != null) { await SpinnerObj.ShowAsync(); }

            // GetCustGeocode returns a (latitude, longitude) pair. Item1 goes to Latitude and
            // Item2 to Longitude, replacing the stored position on every save.
            Tuple<float?, float?> currentCustgeo = await GetCustGeocode();

            PageData.Latitude = currentCustgeo.Item1;

            PageData.Longitude = currentCustgeo.Item2;

            await httpService.setToken();

            // ReferenceHandler.Preserve writes and reads $id/$ref metadata, so shared or cyclic
            // object graphs in the order round-trip instead of being duplicated. Case-sensitive
            // names require exact property-name matches, and MaxDepth caps nesting at 128 levels.
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

            // The endpoint answers with a bool body; only false triggers the error toast, and any
            // other answer continues silently.
            if (await (await _httpClient.PutAsJsonAsync<Orders>("/UpdateOrderNoFormsNoCats", PageData, options)).Content.ReadFromJsonAsync<bool>(options) == false)
            {
                await ToastObjE.ShowAsync();

            }

            if (SpinnerObj != null) { await SpinnerObj.HideAsync(); }


            // The result is true whether or not the server accepted the update; a rejected save
            // shows only through ToastObjE.
            return true;
        }

        #endregion

        public bool multipleTrades;

        public bool PDFEmailAlertvisible;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.TaxBreakdown taxBreakdown;


        private mibetix.UIComponents.Components.GenericControls.Dialogs.TakeoffUnitMissing takeoffUnitMissing;

        #region FloatingBars

        private SfFab fabBut;
        private SfFab fabButC;
        public bool fabVis;

        #endregion

        public bool renderinvstage;
        private bool haseditclicked;

        private long warehouseIDFrom;
        private long warehouseIDTo;
        private long fromBinID;
        private long toBinID;
        private int? stockAction;

        public IEditorSettings BundleEditParams;
        private bool isNew;
        private bool avoidSaveOnEnter;
        public bool canRenderQR;
        public SfDropDownButton QLDDBut;
        public SfDropDownButton QLDDButProp;
        public SfDropDownButton QLDDQuoteBut;
        public bool popCont;
        /// <summary>
        /// Holds the template kind masterGenerateds acts on; only "proposal" and "quote" lead to
        /// opening the designer.
        /// </summary>
        private string stringChecked;
        public mibetix.UIComponents.Components.GenericControls.TextBox.ToolDocs docL;
        public mibetix.UIComponents.Components.GenericControls.TextBox.ToolDocs docLP;
        public bool taxebrisible;
        public string LogoImage;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;
        private Orders curS;

        #region TemplateDesigner
        /// <summary>
        /// Ignores its flag and only re-renders once the designer dialog reports it was created.
        /// </summary>
        public async void TempalateDesignPageDialogCreatedAlert(bool args)
        {

            StateHasChanged();

        }

        public async void TemplateDesignPageDialogClosedAlert(bool args)
        {
            // Shows the spinner, hides the designer, empties the three template lists, and awaits
            // countTemplateItemsList so the lists are rebuilt from empty before the final render.
            if (SpinnerObj != null) { await SpinnerObj.ShowAsync(); }
            templatedesvisible = false;
            TemplateItems.Clear();
            QLData.Clear();
            QLQuoteData.Clear();
            await countTemplateItemsList();
            templatedesvisible = false;
            StateHasChanged();

        }
        #endregion

        /// <summary>
        /// args is either the generated PDF data or one of the sentinels "failed" or "invisible".
        /// "failed" takes the error branch. "invisible" matches neither branch and only re-renders
        /// at the end. Any other value is kept as PDFattachmentdata and opens the designer.
        /// </summary>
        public async void masterGenerateds(string args,string htmlStringOptional)
        {

            if (args != "failed" && args != "invisible")
            {

                PDFattachmentdata = args;

                popCont = false;

                // templatedesvisible becomes true before any template reference is checked, so it
                // is already true when a "Nothing selected" alert is shown instead.
                templatedesvisible = true;

                await InvokeAsync(this.StateHasChanged);

                // The two-second wait applies only off Android and iOS, giving the desktop dialog
                // time to render first. The designer that hands back e-mail HTML is already drawn, and
                // must be reopened with it before its e-mail template loads, so that wait is skipped then.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && htmlStringOptional == null)
                {
                    await Task.Delay(2000);

                }
                // stringChecked picks the template kind: "proposal" uses TemplateIDRef and "quote"
                // uses TemplateQuoteIDRef, the same pairing checkDefaults validates. Any other
                // value opens nothing.
                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef != null)
                    {
                        if (htmlStringOptional != null)
                        {
                            // The proposal and quote calls differ only in the template reference
                            // and the fifteenth argument, which is true for proposal and false for
                            // quote. Within each kind, the HTML variant sets the twelfth argument
                            // to true and passes htmlStringOptional as the thirteenth.
                            estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null, true, htmlStringOptional, null, true, false);

                        }
                        else
                        {

                            estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null,false,null, null, true, false);
                        }

                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");

                    }
                }

                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef != null)
                    {
                        if (htmlStringOptional != null)
                        {
                            estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null,true,htmlStringOptional, null, false, false);
                        }
                        else
                        {
                            estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, true,false,null,false,null, null, false, false);
                        }

                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");


                    }

                }


            }

            else if (args != "invisible")
            {
                // Failure path: shows an alert, hides the spinner, and closes the e-mail alert
                // dialog if one is present.
                AlertDialogs.openDialog("Email Failed", "Please try again, if the issue persists please contact us.");
                await SpinnerObj.HideAsync();

                if (pdfEmailAlert != null) { pdfEmailAlert.closeDialog(); }

                await InvokeAsync(this.StateHasChanged);
            }

            StateHasChanged();

        }

        #region Search

        public string? fixedTypeText;

        public string? showTotalText;

        public string BuilderName;

        public string BuilderContact;

        public string BuilderEmail ;

        public string BuilderPhone;

        #endregion

        /// <summary>
        /// Cancelling a CancellationTokenSource signals every operation that was handed its token.
        /// </summary>
        private CancellationTokenSource source;

        public long countryID;

        private ObservableCollection<MiniTaxCodesCalc> _allTaxCodes = new();

        public int[] curex;

        #region Expander Methods

        private bool isOpening ;

        public bool preventAcclose = false;


        private Orders_Items_Cats isExTempPrev;

        private Orders_Items_Cats isExTemp;

        /// <summary>
        /// The int key identifies an accordion entry, and a key written twice keeps only the latest
        /// expansion state.
        /// </summary>
        public Dictionary<int, bool> accis = new Dictionary<int, bool>(); // Dictionary to store expansion state

        private bool isRunningExp;
        public bool alreadyexp;

        private bool calcstatus;

        public bool wasAccCalled = false;

        public int? lastindex;

        public bool preventAccloseName;

        public bool preventAccloseMarkup;

        #endregion

        #region DeleteCat

        public mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmCatDialog ConfirmDialogsCatDel;

        public mibetix.UIComponents.Components.GenericControls.Dialogs.ConfirmCatDialog ConfirmDialogsCatClone;
        #endregion

        #region Content Virtualizing

        public bool canRenderJobCreate;

        private Virtualize<QuickEstimateItemSelection> virtList;

        #endregion

        public bool jobdetailsvisible;

        private mibetix.UIComponents.Components.GenericControls.Dialogs.AICoverage aICoverage;

        private bool editingLBIInternal;

        public bool isMainPlan;

        public bool cancelAILoad;

        private Syncfusion.Blazor.ProgressBar.SfProgressBar progBar;

        public string aiLab;

        public bool costdis;
        public int costint;

        public bool markdis;

        public int markint;

        public List<Orders_Items_Cats> _tempordCats;

        #region Plans

        public bool canRenderPlans;

        #endregion

        #region SmatQuote
        public bool canRenderCloneCat;

        private bool callfrmouse = false;
        private bool callfrmouseMArk = false;

        public bool reOrd;
        private bool isAdding = false;
        bool hasAdded = false;

        #endregion

        public bool canRenderImage;

        public bool canRenderdelcat;

        public bool canRendercConfirmCat;

        public bool canRenderAIComplete;

        QuickEstimateItemSelection currentquoteitemcreate;

        #region Reorderable
        public bool AllowDrag;

        private bool issaving;
        #endregion
    }
}
