/*
 * Backs a Blazor component that edits a document template's sections, fonts, colours and logos.
 * Section buttons store one of the shared templateSections markers in tempVis. Most edits are
 * handed to the parent through Action parameters such as setSummaryPage, setColor or changeLogo.
 * The AI text buttons post the order to server endpoints, strip escaped newlines and the paragraph
 * wrapper from the raw reply, and store the text on PageData. saveSubmit creates the template when
 * PageData.TemplateID is 0, keeps the new ID and then calls an order or invoice endpoint depending
 * on isInvoice; later saves update the template in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using ChangeEventArgs = Microsoft.AspNetCore.Components.ChangeEventArgs;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;

using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor;
using System.ComponentModel.DataAnnotations;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using SixLabors.ImageSharp;


using Syncfusion.Blazor.DropDowns;

using Syncfusion.Blazor.Inputs;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using Blazored.LocalStorage;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Spinner;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    [Route("/DocDesignerPages/EstimatesConfirmEmailSend")]
    public partial class EstimatesContentCover : ComponentBase, IDisposable, IAsyncDisposable
    {
        [CascadingParameter(Name = "renameFields")]
        private List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Inject]
        private HttpService httpService { get; set; }

        private PDFJsInterop JS { get; set; } = default!;

        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        /// <summary>
        /// Section currently selected for editing. It holds one of the templateSections singletons
        /// and stays null until a setter such as setCover runs.
        /// </summary>
        public templateSections tempVis;

        private DotNetObjectReference<EstimatesContentCover> ObjectReference;

        /// <summary>
        /// Acts as a set of named markers. Each static property creates its instance on first read
        /// through ??= and returns that same object afterwards, so sections are told apart by
        /// reference. For example, templateSections.cover == templateSections.cover is true while
        /// cover == back is false, and an object made with the public constructor equals none of
        /// them.
        /// </summary>
        public class templateSections
        {
            public templateSections()
            {
            }

            private static templateSections? _none = null;
            private static templateSections? _cover = null;
            private static templateSections? _introduction = null;
            private static templateSections? _quoteitems = null;
            private static templateSections? _summary = null;
            private static templateSections? _terms = null;
            private static templateSections? _back = null;
            private static templateSections? _allowance = null;
            public static templateSections none { get { return _none ??= new templateSections(); } }
            public static templateSections cover { get { return _cover ??= new templateSections(); } }
            public static templateSections introduction { get { return _introduction ??= new templateSections(); } }
            public static templateSections quoteitems { get { return _quoteitems ??= new templateSections(); } }
            public static templateSections allowance { get { return _allowance ??= new templateSections(); } }
            public static templateSections summary { get { return _summary ??= new templateSections(); } }
            public static templateSections terms { get { return _terms ??= new templateSections(); } }
            public static templateSections back { get { return _back ??= new templateSections(); } }
        }

        /// <summary>
        /// Toggle-button selection flags. leftSelectedF, centerSelectedF and rightSelectedF feed
        /// selChangeFoot, which turns them into the footer logo position.
        /// </summary>
        public bool desSelected { get; set; } = false;
        public bool emSelected { get; set; } = false;
        public bool leftSelected { get; set; } = false;
        public bool centerSelected { get; set; } = false;
        public bool rightSelected { get; set; } = false;
        public bool leftSelectedF { get; set; } = false;
        public bool centerSelectedF { get; set; } = false;
        public bool rightSelectedF { get; set; } = false;


        [Parameter]
        public bool isInvoice { get; set; } = false;
        [Parameter]
        public bool isProp { get; set; } = false;

        /// <summary>
        /// Raised after the first save creates a template, with the new template ID. saveSubmit
        /// calls it through Invoke with no null check, so a parent that can reach that path must
        /// supply it.
        /// </summary>
        [Parameter]
        public Action<long> savedInitial { get; set; }

        /// <summary>
        /// Callbacks that hand edited state to the parent. The ones called below (setEmailPage,
        /// setSummaryPage, setTermsPage, setDesignPage, setContentPage and saveCloseTemplates) are
        /// invoked without null checks, so calling one the parent left unset throws
        /// NullReferenceException.
        /// </summary>
        [Parameter]
        public Action<bool> setEmailPage { get; set; }
        [Parameter]
        public Action<PageGen> setCoverPage { get; set; }
        [Parameter]
        public Action<PageGen> setIntroductionPage { get; set; }
        [Parameter]
        public Action<PageGen> setQuoteItemsPage { get; set; }
        [Parameter]
        public Action<PageGen> setSummaryPage { get; set; }
        [Parameter]
        public Action<PageGen> setTermsPage { get; set; }
        [Parameter]
        public Action<PageGen> setBackPage { get; set; }
        [Parameter]
        public Action<bool> pageLoaded { get; set; }
        [Parameter]
        public Action<bool> setDesignPage { get; set; }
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

        private bool _isEditing { get; set; } = false;

        [Parameter]
        public string PanelGUID { get; set; }

        bool _isEnterprise { get; set; }
        bool _isHierarchy { get; set; }
        /// <summary>
        /// Builds an HTML attribute set. It holds disabled = true only when permMethods reports no
        /// EditQuotes permission, and it is empty otherwise, so it adds nothing for users who may
        /// edit quotes.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            var htmlAttr = new Dictionary<string, object>();
            if (!permMethods.Permission.EditQuotes)
            {
                htmlAttr.Add("disabled", true);
            }
            return htmlAttr;
        }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Parameter]
        public long? orderID { get; set; } = null;
        [Parameter]
        public long? templateID { get; set; } = null;
        [Parameter]
        public bool? designMode { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        public SfDropDownList<long?, placeSet>? placeDD;

        /// <summary>
        /// Placeholder tokens for placeDD. The getter builds a new collection with new items on
        /// every read, so changes made to a returned collection are lost on the next read. Choosing
        /// a token copies its Text through addTemplateItem.
        /// </summary>
        public ObservableCollection<placeSet> placeSetList
        {
            get
            {
                var ret = new ObservableCollection<placeSet>();
                if (this != null)
                {

                    ret.Add(new placeSet() { ID = 0, Text = "[Customer Name]" });
                    ret.Add(new placeSet() { ID = 1, Text = "[Contact Salutation]" });
                    ret.Add(new placeSet() { ID = 2, Text = "[Contact Name]" });
                    ret.Add(new placeSet() { ID = 3, Text = "[Customer Address]" });

                }
                return ret;
            }
        }


        public SfDropDownList<long?, actGroupTypes>? actGrouptypeDD;

        /// <summary>
        /// Grouping choices keyed 0 to 3 (Day, Week, Month, Type), rebuilt on every read like
        /// placeSetList.
        /// </summary>
        public ObservableCollection<actGroupTypes> actGroupTypesList
        {
            get
            {
                var ret = new ObservableCollection<actGroupTypes>();
                if (this != null)
                {

                    ret.Add(new actGroupTypes() { ID = 0, Text = "Day" });
                    ret.Add(new actGroupTypes() { ID = 1, Text = "Week" });
                    ret.Add(new actGroupTypes() { ID = 2, Text = "Month" });
                    ret.Add(new actGroupTypes() { ID = 3, Text = "Type" });

                }
                return ret;
            }
        }

        /// <summary>
        /// Template style choices keyed 0 to 3, rebuilt on every read.
        /// </summary>
        public ObservableCollection<templateTypes> TemplateTypesList
        {
            get
            {
                var ret = new ObservableCollection<templateTypes>();
                if (this != null)
                {
                    ret.Add(new templateTypes() { ID = 0, Text = "Classic" });
                    ret.Add(new templateTypes() { ID = 1, Text = "Modern" });
                    ret.Add(new templateTypes() { ID = 2, Text = "Minimal" });
                    ret.Add(new templateTypes() { ID = 3, Text = "Showcase" });
                }
                return ret;
            }
        }

        /// <summary>
        /// Font choices keyed 0 to 5, rebuilt on every read.
        /// </summary>
        public ObservableCollection<fonts> FontsList
        {
            get
            {
                var ret = new ObservableCollection<fonts>();
                if (this != null)
                {
                    ret.Add(new fonts() { ID = 0, Text = "Arial" });
                    ret.Add(new fonts() { ID = 1, Text = "Verdana" });
                    ret.Add(new fonts() { ID = 2, Text = "Helvetica" });
                    ret.Add(new fonts() { ID = 3, Text = "Times New Roman" });
                    ret.Add(new fonts() { ID = 4, Text = "Courier New" });
                    ret.Add(new fonts() { ID = 5, Text = "Roboto" });
                }
                return ret;
            }
        }

        public SfDropDownList<int?, fonts>? fontDD;
        public SfDropDownList<int?, fontSizes>? fontSizeDD;

        /// <summary>
        /// Each size choice pairs an ID with a baseSize. ID 0 (Small) is 12, and each step adds 2
        /// up to ID 3 (X-Large) at 18, so baseSize = 12 + 2 × ID; for example, ID 2 (Large) gives
        /// 16.
        /// </summary>
        public ObservableCollection<fontSizes> fontSizesList
        {
            get
            {
                var ret = new ObservableCollection<fontSizes>();
                if (this != null)
                {
                    ret.Add(new fontSizes() { ID = 0, Text = "Small", baseSize = 12 });
                    ret.Add(new fontSizes() { ID = 1, Text = "Medium", baseSize = 14 });
                    ret.Add(new fontSizes() { ID = 2, Text = "Large", baseSize = 16 });
                    ret.Add(new fontSizes() { ID = 3, Text = "X-Large", baseSize = 18 });
                }
                return ret;
            }
        }

        [Inject]
        HttpClient _httpClient { get; set; }

        /// <summary>
        /// The design callbacks used below are setColor, setColorScheme, setLogoSizeFooter,
        /// changeLogo and setTemplateID. Each is called directly, so a missing one throws when its
        /// handler runs.
        /// </summary>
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
        public Action<int?> setLogoSizeContactFooter { get; set; }
        [Parameter]
        public Action<long> changeCover { get; set; }
        [Parameter]
        public Action<long> changeBack { get; set; }
        [Parameter]
        public Action<long> changeDesc { get; set; }
        [Parameter]
        public Action<long> changeDesc2 { get; set; }
        [Parameter]
        public Action<long, string, long> changeSignature { get; set; }
        [Parameter]
        public Action<long, string, long> changeSignature2 { get; set; }
        [Parameter]
        public Action<long> setTemplateID { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        FileLoadingDialog LoadingDialogs { get; set; } = new FileLoadingDialog();


        [Inject]
        public ILocalStorageService localStorage { get; set; }
        public InputFile inpFile;
        public InputFile inpFileCov;
        public InputFile inpFileBack;
        public InputFile inpFileDesc;
        public InputFile inpFileDesc2;

        GenericEditListDialog<StockCategory> stockcategoryDialog;
        AlertDialog AlertDialogs { get; set; } = new AlertDialog();

        /// <summary>
        /// ToastObj reports a successful save, ToastObjE a failed one and ToastObjC a clipboard
        /// copy, as chosen in the handlers below.
        /// </summary>
        SfToast ToastObj;
        SfToast ToastObjE;
        SfToast ToastObjC;

        public SfSwitch<bool?> isReviewed;
        public SfSwitch<bool?> isPencilled;

        public bool showActivityOptionsLI = false;
        public bool showActivityOptionsB = false;
        public bool showCatOptionsB = false;
        public bool showMoreOptionsB = false;
        public bool showMoreOptionsCov = false;
        public bool showAddressOptionsB = false;
        /// <summary>
        /// Set by deleteTemplate. The delete request itself is sent only by confirmDeleteTemplate.
        /// </summary>
        public bool delTemps = false;
        /// <summary>
        /// desDis, sumDis, letDis and termDis are true while the matching AI request is running.
        /// Each is set and rendered before its request and cleared once the reply is stored.
        /// </summary>
        public bool desDis = false;
        public bool sumDis = false;
        public bool letDis = false;
        public bool termDis = false;
        private bool isOpening;
        public Orders currentOrder = new Orders();
        private bool avoidSaveOnEnter;
        public bool isLookingUp = false;
        public bool CanRenderDetails = false;
        private bool selDD = false;

        /// <summary>
        /// The AI text requests read this with .Value, which throws InvalidOperationException when
        /// it is null. saveSubmit reads the orderID parameter instead, so each must be set for the
        /// path that uses it.
        /// </summary>
        public long? OrderID;
        public long? JobID = null;

        private int?[] selectVals = new int?[] { };
        private int?[] selectFCVals = new int?[] { };


        private SfSpinner SpinnerObj;

        private DropDownListField<TypeOfBillL> invTitleDD;
        SfDialog DialogObj = new SfDialog();

        EditForm mainForm;

        SfCheckBox<bool?> expanderCheckbox;

        public compDetailsData company = new compDetailsData();


        public PageGen pageDataEntity = new PageGen();
        public ValidationMessage<PageGen> valMessage;

        /// <summary>
        /// These flags and the two rate types below are static, so one value is shared by every
        /// instance of this component rather than held per page.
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

        private static int? charRateType = null;
        private static int? costRateType = null;

        public bool isVisEx { get; set; } = false;

        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        public bool firstNameField { get; set; }

        /// <summary>
        /// Re-renders after a switch change; the argument is not read.
        /// </summary>
        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private string textVal { get; set; }

        /// <summary>
        /// Marks one PageData property as edited. The FieldIdentifier pairs PageData with the name
        /// in fieldN; the EditContext then raises its field-changed event for it, followed by its
        /// validation-state-changed event. A null fieldN does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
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

        private async void onChangeDefault()
        {

        }

        /// <summary>
        /// Each toggle below flips one visibility flag. None of them awaits anything, so the flag
        /// has changed by the time the handler returns, and none calls StateHasChanged itself.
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

        /// <summary>
        /// Awaits saveSubmit, which creates or updates the template depending on
        /// PageData.TemplateID.
        /// </summary>
        public async void saveTemplate(MouseEventArgs args)
        {
            await saveSubmit();
        }

        /// <summary>
        /// The parent is told to close only after saveSubmit finishes, including its toasts.
        /// saveSubmit returns true on every path and its result is not checked here, so the close
        /// follows any save outcome that does not throw.
        /// </summary>
        public async void saveCloseTemplate(MouseEventArgs args)
        {
            await saveSubmit();
            saveCloseTemplates.Invoke(true);
        }

        /// <summary>
        /// Only raises delTemps; nothing is sent to the server until confirmDeleteTemplate runs.
        /// </summary>
        public async void deleteTemplate(MouseEventArgs args)
        {
            delTemps = true;
        }

        /// <summary>
        /// Waits for the delete request to finish before invoking saveCloseTemplates(true), the
        /// same close signal used after saving.
        /// </summary>
        public async void confirmDeleteTemplate(MouseEventArgs args)
        {
            await delTemp();
            saveCloseTemplates.Invoke(true);
        }

        public async void emChange(ChangeEventArgs args)
        {
            setEmailPage.Invoke(true);
        }

        /// <summary>
        /// Copies the chosen placeholder to the clipboard through JS interop, for example [Contact
        /// Name] for ID 2, and then shows the ToastObjC toast.
        /// </summary>
        public async void addTemplateItem(ChangeEventArgs<long?, placeSet> args)
        {
            await CopyTextToClipboard(args.ItemData.Text);
            await this.ToastObjC.ShowAsync();
        }

        public ScreenSizeJSInterop? JSscreen { get; set; }

        /// <summary>
        /// Creates a fresh ScreenSizeJSInterop on the injected JSRuntime on every call, replacing
        /// JSscreen. It returns true once the copy call completes; an exception from the JS call
        /// propagates to the caller.
        /// </summary>
        private async Task<bool> CopyTextToClipboard(string Text)
        {

            this.JSscreen = new ScreenSizeJSInterop(this.JSRuntime);
            await this.JSscreen.copyToClipboard(Text);
            return true;
        }

        /// <summary>
        /// Writes colorValue into PageData.HeaderColorStyle, PUTs PageData.TemplateID to
        /// /DeleteTemplateByID and reads the reply body as a bool. ReferenceHandler.Preserve makes
        /// the serializer write and read $id and $ref metadata. PropertyNameCaseInsensitive = false
        /// requires property names to match case exactly when reading.
        /// </summary>
        private async Task<bool> delTemp()
        {
            PageData.HeaderColorStyle = colorValue;
            CancellationToken CT = default;

            // Awaited before each request in this component, so it completes before the HttpClient
            // call starts.
            await httpService.setToken();
            var jsonOptions = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PutAsJsonAsync("/DeleteTemplateByID", PageData.TemplateID, jsonOptions, CT);
            var content = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);
            return true;
        }

        /// <summary>
        /// Fills PageData.DescriptionSummary with AI text for the whole order (full = true,
        /// isLetter = false). The spinner shows and desDis is rendered before the request. Once the
        /// raw reply is stripped and stored, setSummaryPage passes PageData to the parent and the
        /// spinner hides. OrderID must have a value.
        /// </summary>
        public async void getDescription(MouseEventArgs args)
        {
            await SpinnerObj.ShowAsync();
            desDis = true;
            StateHasChanged();
            await httpService.setToken();

            CancellationToken CT6 = default;
            var jsonOptions = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            getDescriptionDataAI gda = new getDescriptionDataAI() { full = true, orderID = this.OrderID.Value, isLetter = false };
            var response = await _httpClient.PostAsJsonAsync("/GetAISuggestedQuoteDesc", gda, jsonOptions, CT6);
            var content = await response.Content.ReadAsStringAsync(CT6);
            // The body is read as raw JSON text, so newlines arrive as a backslash followed by n,
            // and the whole string is wrapped in quotes and a p element; all of these are removed
            // rather than replaced. For example, the body "<p>Dear client,\nThanks</p>" with its
            // quotes becomes Dear client,Thanks. Other JSON escapes, such as an escaped quote,
            // stay in the text.
            PageData.DescriptionSummary = content.Replace("\\n\\n", "").Replace("\\n", "").Replace("\"<p>", "").Replace("</p>\"", "");
            desDis = false;
            this.setSummaryPage(PageData);
            StateHasChanged();
            await SpinnerObj.HideAsync();
        }


        /// <summary>
        /// Sends the same request with full = false and stores the stripped result in
        /// PageData.summaryTitle. Unlike getDescription, it neither shows nor hides the spinner.
        /// </summary>
        public async void getSummary(MouseEventArgs args)
        {
            sumDis = true;
            StateHasChanged();
            await httpService.setToken();

            CancellationToken CT6 = default;
            var jsonOptions = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            getDescriptionDataAI gda = new getDescriptionDataAI() { full = false, orderID = this.OrderID.Value, isLetter = false };
            var response = await _httpClient.PostAsJsonAsync("/GetAISuggestedQuoteDesc", gda, jsonOptions, CT6);
            var content = await response.Content.ReadAsStringAsync(CT6);
            sumDis = false;
            PageData.summaryTitle = content.Replace("\\n\\n", "").Replace("\\n", "").Replace("\"<p>", "").Replace("</p>\"", "");
            this.setSummaryPage(PageData);
            StateHasChanged();
        }

        /// <summary>
        /// Asks for letter text (full = true, isLetter = true) and stores it in
        /// PageData.DescriptionLetter. It then passes PageData through setTermsPage rather than
        /// setSummaryPage.
        /// </summary>
        public async void getLetter(MouseEventArgs args)
        {
            await SpinnerObj.ShowAsync();
            letDis = true;
            StateHasChanged();
            await httpService.setToken();

            CancellationToken CT6 = default;
            var jsonOptions = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            getDescriptionDataAI gda = new getDescriptionDataAI() { full = true, orderID = this.OrderID.Value, isLetter = true };
            var response = await _httpClient.PostAsJsonAsync("/GetAISuggestedQuoteDesc", gda, jsonOptions, CT6);
            var content = await response.Content.ReadAsStringAsync(CT6);
            letDis = false;
            PageData.DescriptionLetter = content.Replace("\\n\\n", "").Replace("\\n", "").Replace("\"<p>", "").Replace("</p>\"", "");
            this.setTermsPage.Invoke(PageData);
            StateHasChanged();
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Posts the bare OrderID value, not a getDescriptionDataAI object, to the terms endpoint.
        /// The stripped reply goes into PageData.DescriptionTerms before PageData is passed to
        /// setTermsPage.
        /// </summary>
        public async void getTerms(MouseEventArgs args)
        {
            await SpinnerObj.ShowAsync();
            termDis = true;
            StateHasChanged();
            await httpService.setToken();

            CancellationToken CT6 = default;
            var jsonOptions = new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            var response = await _httpClient.PostAsJsonAsync("/GetAISuggestedQuoteTerms", this.OrderID.Value, jsonOptions, CT6);
            var content = await response.Content.ReadAsStringAsync(CT6);
            termDis = false;
            PageData.DescriptionTerms = content.Replace("\\n\\n", "").Replace("\\n", "").Replace("\"<p>", "").Replace("</p>\"", "");
            this.setTermsPage.Invoke(PageData);
            StateHasChanged();
            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Creates the template when PageData.TemplateID is 0 and updates it otherwise. The create
        /// path stores the returned ID in PageData.TemplateID, so a second save takes the update
        /// path instead of creating another template. SpinnerObj is null-checked here, unlike in
        /// the AI handlers, so saving proceeds even before the spinner reference is assigned.
        /// </summary>
        private async Task<bool> saveSubmit()
        {
            if (this.SpinnerObj != null)
            {
                await this.SpinnerObj.ShowAsync();
            }

            if (PageData.TemplateID == 0)
            {
                await httpService.setToken();

                CancellationToken CT = default;
                var jsonOptions = new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var response = await _httpClient.PostAsJsonAsync("/createTemplate", PageData, jsonOptions, CT);
                // A null body means no template came back: the error toast shows and TemplateID
                // stays 0. Otherwise setTemplateID informs the parent and PageData keeps the ID.
                // For example, a reply of 57 sets PageData.TemplateID to 57 and later leads to
                // savedInitial(57).
                long? id = await response.Content.ReadFromJsonAsync<long?>(jsonOptions);
                if (id == null)
                {
                    await ToastObjE.ShowAsync();

                }
                else
                {
                    this.setTemplateID(id == null ? 0L : id.Value);
                    PageData.TemplateID = id.Value;
                    await ToastObj.ShowAsync();
                }

                // Runs whether or not creation returned an ID. With isInvoice false, the orderID
                // parameter is PUT to the order endpoint; otherwise it goes to the invoice
                // endpoint, and orderID.Value throws if it is null. The bool reply picks the
                // success or error toast, so one save can show two toasts. savedInitial fires only
                // when an ID came back.
                if (!isInvoice)
                {
                    await httpService.setToken();

                    CancellationToken CT2 = default;
                    var jsonOptions2 = new System.Text.Json.JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var response1 = await _httpClient.PutAsJsonAsync("/UpdateOrderNoFormsNoCatsTemplate", this.orderID.Value, jsonOptions2, CT2);
                    bool content1 = await response1.Content.ReadFromJsonAsync<bool>(jsonOptions2);
                    if (!content1)
                    {
                        await ToastObjE.ShowAsync();
                    }
                    else
                    {
                        await ToastObj.ShowAsync();
                    }
                    if (id != null)
                    {
                        this.savedInitial.Invoke(id.Value);
                    }
                }
                else
                {
                    await httpService.setToken();

                    CancellationToken CT2 = default;
                    var jsonOptions2 = new System.Text.Json.JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var response1 = await _httpClient.PutAsJsonAsync("/UpdateInvoiceNoFormsNoCatsTemplate", this.orderID.Value, jsonOptions2, CT2);
                    bool content1 = await response1.Content.ReadFromJsonAsync<bool>(jsonOptions2);
                    if (!content1)
                    {
                        await ToastObjE.ShowAsync();
                    }
                    else
                    {
                        await ToastObj.ShowAsync();
                    }
                    if (id != null)
                    {
                        this.savedInitial.Invoke(id.Value);
                    }
                }


            }
            else
            {
                await httpService.setToken();

                CancellationToken CT = default;
                var jsonOptions = new System.Text.Json.JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // For an existing template, PUTs the whole PageData to /updateTemplate and picks
                // the toast from the bool reply. No order or invoice endpoint is called on this
                // path.
                var response = await _httpClient.PutAsJsonAsync("/updateTemplate", PageData, jsonOptions, CT);
                var content = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);
                if (!content)
                {
                    await ToastObjE.ShowAsync();
                }
                else
                {
                    await ToastObj.ShowAsync();
                }
            }

            StateHasChanged();

            if (this.SpinnerObj != null)
            {
                await this.SpinnerObj.HideAsync();
            }

            return true;
        }

        /// <summary>
        /// Each section setter stores its shared marker in tempVis and re-renders. None awaits
        /// anything, so each completes synchronously.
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

        /// <summary>
        /// Closes the loading dialog; the bool argument is not read.
        /// </summary>
        public async void diagClosedLoad(bool args)
        {
            this.LoadingDialogs.closeDialog();
        }


        private int fontSizeValue { get; set; }

        /// <summary>
        /// Keeps the picked colour as hex in colorValue and passes it to the parent through
        /// setColor, then calls setColorScheme with an empty string. delTemp later copies
        /// colorValue into PageData.HeaderColorStyle.
        /// </summary>
        private async Task onChange(ColorPickerEventArgs args)
        {
            colorValue = args.CurrentValue.Hex;
            this.setColor(colorValue);
            this.setColorScheme("");
        }

        public async void conChange(ChangeEventArgs args)
        {
            setContentPage.Invoke(true);
        }

        public async void desChange(ChangeEventArgs args)
        {
            setDesignPage.Invoke(true);
        }

        /// <summary>
        /// Turns the three footer position flags into PageData.LogoSizeFooter: left gives 0, centre
        /// 1 and right 2. The checks run in that order, so when more than one flag is true the
        /// later one wins; for example, left and right both set give 2. With no flag set, the
        /// previous value is kept. The value then goes to setLogoSizeFooter, and changeLogo is
        /// called with PageData.TemplateID.
        /// </summary>
        public async void selChangeFoot(ChangeEventArgs args)
        {
            if (this.leftSelectedF)
            {
                PageData.LogoSizeFooter = 0;
            }
            if (this.centerSelectedF)
            {
                PageData.LogoSizeFooter = 1;
            }
            if (this.rightSelectedF)
            {
                PageData.LogoSizeFooter = 2;
            }

            this.setLogoSizeFooter(PageData.LogoSizeFooter);
            if (PageData.useDefaultLogo != true)
            {
                this.changeLogo(PageData.TemplateID);
            }
            else
            {
                this.changeLogo(PageData.TemplateID);
            }
        }
    }
}
