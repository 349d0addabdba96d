/*
 * Holds the state and event handlers behind an estimate and quote design page, and forwards each
 * setting change to the template component that draws the document. A change such as a colour,
 * logo, alignment or section switch arrives at a handler. The handler sends it to masterBQ or
 * masterEQ when isInvoice is set, and otherwise to masterB or masterE when isProp is true, or to
 * the Q variants when it is false. Most handlers then reapply the colour schemes on the same
 * component inside a try that ignores failures. The section switches first call
 * estimatesContentCover. checkPreviewShowItems is the one place here that saves PageData to the
 * server, and it refreshes the quote items only after that save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using System.Net.Http;
using System.Net.Http.Json;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Spinner;
using mibetix.PDFTemplates;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using System.Net.Mime;
using Syncfusion.Blazor.RichTextEditor;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.Helpers;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using System.Security.Cryptography;
using System.Text.Json.Serialization;
using System.Web;
using mibetix.Administration.AdminPages;
using mibetix.Global;
using mibetix.PDFQuoteTemplates;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    [Route("/DocDesignerPages/EstimatesConfirmEmailSend")]
    public partial class EstimatesDesignPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        public templateEnum tempVis;

        /// <summary>
        /// A DotNetObjectReference is what lets JavaScript call [JSInvokable] methods on this
        /// instance; it must be disposed to release the instance from JS interop tracking.
        /// </summary>
        DotNetObjectReference<EstimatesDesignPage> ObjectReference;

        public InputFile inpFile;

        public InputFile inpFileCov;

        public InputFile inpFileBack;

        public InputFile inpFileDesc;

        public InputFile inpFileDesc2;

        /// <summary>
        /// Cascading parameters are matched to an ancestor CascadingValue by this Name string, so a
        /// renamed provider leaves the property null.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public Action<bool> dialogDisposed { get; set; }
        [Parameter]
       public bool isVisExp { get; set; }

        [Parameter]
        public Action<bool> costEst { get; set; }
        [Parameter]
        public Action<PageGen> emailCli { get; set; }

        [Parameter]
        public Action<PageGen> designCli { get; set; }

        /// <summary>
        /// A new collection is built on every read, so bindings that read it twice get two separate
        /// but equal lists; IDs run 0 to 3 in display order, and ID is what the int? value type of
        /// a dropdown like tempaltetypeDD can hold.
        /// </summary>
        public ObservableCollection<templateTypes> TemplateTypesList
        {
            get
            {
                var Types = new ObservableCollection<templateTypes>();
                if (this != null)
                {
                    Types.Add(new templateTypes { ID = 0, Text = "Classic" });
                    Types.Add(new templateTypes { ID = 1, Text = "Modern" });
                    Types.Add(new templateTypes { ID = 2, Text = "Minimal" });
                    Types.Add(new templateTypes { ID = 3, Text = "Showcase" });
                }
                return Types;
            }
        }



        /// <summary>
        /// These dropdowns use int? as their value type, matching the ID of the list items, so an
        /// empty selection is null rather than 0.
        /// </summary>
        public SfDropDownList<int?, templateTypes> tempaltetypeDD;

        public SfDropDownList<int?, fonts> fontDD;

        public SfDropDownList<int?, fontSizes> fontSizeDD;

        /// <summary>
        /// Six font choices are rebuilt on each read, with IDs 0 to 5 in the order they are added;
        /// an ID is only meaningful against this exact order.
        /// </summary>
        public ObservableCollection<fonts> FontsList
        {
            get
            {
                var Types = new ObservableCollection<fonts>();
                if (this != null)
                {
                    Types.Add(new fonts { ID = 0, Text = "Arial" });
                    Types.Add(new fonts { ID = 1, Text = "Verdana" });
                    Types.Add(new fonts { ID = 2, Text = "Helvetica" });
                    Types.Add(new fonts { ID = 3, Text = "Times New Roman" });
                    Types.Add(new fonts { ID = 4, Text = "Courier New" });
                    Types.Add(new fonts { ID = 5, Text = "Roboto" });
                }
                return Types;
            }
        }

        /// <summary>
        /// Each entry carries a baseSize in steps of 2 from 12 to 18; for example, ID 2 gives the
        /// entry "Large" with baseSize 16, and ID 3 gives 18.
        /// </summary>
        public ObservableCollection<fontSizes> fontSizesList
        {
            get
            {
                var Types = new ObservableCollection<fontSizes>();
                if (this != null)
                {
                    Types.Add(new fontSizes { ID = 0, Text = "Small", baseSize = 12 });
                    Types.Add(new fontSizes { ID = 1, Text = "Medium", baseSize = 14 });
                    Types.Add(new fontSizes { ID = 2, Text = "Large", baseSize = 16 });
                    Types.Add(new fontSizes { ID = 3, Text = "X-Large", baseSize = 18 });
                }
                return Types;
            }
        }

        PDFJsInterop JS { get; set; }
        PDFJsInteropMaui JSm { get; set; }

        FileLoadingDialog LoadingDialogs;

        GenericEditListDialog<StockCategory> stockcategoryDialog;

        AlertDialog AlertDialogs;

        public SfSwitch<bool?> isReviewed;

        public SfSwitch<bool?> isPencilled;

        SfToast ToastObjE;

        DropDownListField<TypeOfBillL> invTitleDD;

        SfDialog DialogObj;

        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        /// <summary>
        /// layoutID and isEditing come from ancestors by name; isEditing is a separate member from
        /// the private _isEditing property declared further down.
        /// </summary>
        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }

        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; }

        EditForm mainForm;

        /// <summary>
        /// These flags are static, so one value is shared by every instance of this component in
        /// the process rather than held per page.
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
        /// <summary>
        /// Nullable and static like the flags above, so an unset value reads as null and the value
        /// is shared across instances.
        /// </summary>
        private static int? charRateType;
        private static int? costRateType;

        /// <summary>
        /// The plain trio and the F-suffixed trio below are two independent groups of left, center
        /// and right flags exposed as public properties.
        /// </summary>
        public bool leftSelected { get; set; }
        public bool centerSelected { get; set; }
        public bool rightSelected { get; set; }

        public bool leftSelectedF { get; set; }
        public bool centerSelectedF { get; set; }
        public bool rightSelectedF { get; set; }

        SfCheckBox<bool?> expanderCheckbox;

        public PageGen pageDataEntity;

        public ValidationMessage<PageGen> valMessage;
        /// <summary>
        /// Its setToken is awaited just before the PUT request in checkPreviewShowItems.
        /// </summary>
        [Inject]
        HttpService httpService { get; set; }
        /// <summary>
        /// Sends the PUT to the relative path "/updateTemplate", so the path resolves against this
        /// client's base address.
        /// </summary>
        [Inject]
        HttpClient _httpClient { get; set; }

        /// <summary>
        /// Shown and hidden around the save in checkPreviewShowItems, with a null check each time
        /// because the reference exists only once it has been rendered.
        /// </summary>
        SfSpinner SpinnerObj;

        public SfSpinner SpinnerObj2;

        /// <summary>
        /// Four template components come from two namespaces and share method names; most handlers
        /// use masterB or masterE only when isInvoice is false and isProp is true, and use masterBQ
        /// or masterEQ in the other cases.
        /// </summary>
        public mibetix.PDFTemplates.MasterBasic masterB;

        public mibetix.PDFTemplates.MasterEmail masterE;

        public mibetix.PDFQuoteTemplates.MasterBasic masterBQ;

        public mibetix.PDFQuoteTemplates.MasterEmail masterEQ;

        GuideNotificationQuotesPreview guideNot1;
        GuideNotificationQuotesPreview guideNot2;
        GuideNotificationQuotesPreview guideNot3;
        GuideNotificationQuotesPreview guideNot4;

        private CancellationTokenSource source;

        PDFPrintAlert pDFPrintAlert;

        [Parameter]
        public Action<bool> checkDefaults { get; set; }

        [Parameter]
        public Action<bool> previewGenerated { get; set; }

        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// Injected shared service; nothing in the handlers shown reads it.
        /// </summary>
        [Inject]
        GlobalVariable glob { get; set; }

        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        bool _isEditing { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }

        /// <summary>
        /// DisableFormFunction reads its Permission.EditQuotes flag each time it runs.
        /// </summary>
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        bool _isEnterprise { get; set; }

        bool _isHierarchy { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// The four strings are passed to the parent in the order the parent supplies them when it
        /// invokes the delegate.
        /// </summary>
        [Parameter]
        public Action<string, string, string, string> emailGenerated { get; set; }

        [Parameter]
        public Action<string, string> masterGenerated { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Parameter]
        public Action<bool> dialogClosedReopen { get; set; }
        public bool firstNameField { get; set; }

        [Inject]
        private GuideMethodsQuotePreview gm { get; set; }

        public bool isVisEx { get; set; }

        Dictionary<string, object> DisableFormFunction()
        {
            var Attribute = new Dictionary<string, object>();
            if (!permMethods.Permission.EditQuotes)
            {
                Attribute.Add("disabled", true);
            }
            return Attribute;
        }

        /// <summary>
        /// The switch argument is ignored; the only effect is to request a re-render so markup
        /// bound to the switch picks up its new value.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        string textVal { get; set; }

        /// <summary>
        /// Points a FieldIdentifier at the named property of PageData, tells the EditContext that
        /// field changed, then asks it to refresh validation messages; a null fieldN does nothing,
        /// so no field is marked modified.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var fieldResult = new FieldIdentifier(PageData, fieldN);
                if (fieldResult.FieldName != null && fieldResult.Model != null)
                {
                    args.NotifyFieldChanged(fieldResult);
                    args.NotifyValidationStateChanged();
                }
            }
        }

        /// <summary>
        /// Invoices ignore the default-logo choice; for other documents exactly one of the two
        /// isProp branches runs, sending the value to masterB for true and masterBQ for false.
        /// </summary>
        private async void onChangeDefault(bool? args)
        {
            if (!isInvoice)
            {
                if (isProp)
                {
                    await masterB.setDefaultLogo(args);
                }


                if (!isProp)
                {
                    await masterBQ.setDefaultLogo(args);
                }
            }
        }

        /// <summary>
        /// The long argument is passed through unchanged to changeLogo on the chosen template, with
        /// the same invoice skip and isProp routing as onChangeDefault.
        /// </summary>
        private async void onChangeLogo(long args)
        {
            if (!isInvoice)
            {
                if (isProp)
                {
                    await masterB.changeLogo(args);
                }
                if (!isProp)
                {
                    await masterBQ.changeLogo(args);
                }
            }
        }

        /// <summary>
        /// Same routing as onChangeDefault: no effect for invoices, masterB when isProp is true,
        /// masterBQ when it is false.
        /// </summary>
        private async void setLogosi(int? args)
        {
            if (!isInvoice)
            {
                if (isProp)
                {
                    await masterB.setLogoSize(args);
                }
                if (!isProp)
                {
                    await masterBQ.setLogoSize(args);

                }
            }
        }

        /// <summary>
        /// Only reaches masterB; when isProp is false or isInvoice is true the footer logo size is
        /// not sent anywhere.
        /// </summary>
        private async void setLogosiF(int? args)
        {
            if (!isInvoice)
            {
                if (isProp)
                {
                    await masterB.setLogoSizeFooter(args);
                }
            }
        }

        /// <summary>
        /// Routes the same way as setLogosi and calls setLogoSize on the chosen template, so both
        /// handlers change the same size.
        /// </summary>
        private async void setLogosiCF(int? args)
        {
            if (!isInvoice)
            {
                if (isProp)
                {
                    await masterB.setLogoSize(args);
                }
                if (!isProp)
                {
                    await masterBQ.setLogoSize(args);
                }
            }
        }

        /// <summary>
        /// Unlike the logo handlers, invoices are handled here too and go to masterBQ; after the
        /// alignment is applied the colour schemes are reapplied on the same template.
        /// </summary>
        private async void setTitleAl(int? args)
        {
            if (isInvoice)
            {
                await masterBQ.setTitleAlign(args);
            }

            else
            {
                if (isProp)
                {
                    await masterB.setTitleAlign(args);

                }
                if (!isProp)
                {
                    await masterBQ.setTitleAlign(args);

                }
            }

            // Runs after the alignment await finishes, so styling is applied to the new layout;
            // any exception is swallowed, which leaves the alignment in place even if restyling
            // fails.
            try
            {
                if (isInvoice)
                {
                    await masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        await masterB.setColorSchemes();

                    }
                    if (!isProp)
                    {
                        await masterBQ.setColorSchemes();

                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Hides DialogObj; the method is async void, so the caller does not wait for the dialog to
        /// finish hiding.
        /// </summary>
        public async void CloseTemplate()
        {
            await DialogObj.HideAsync();
        }

        private int fontSizeValue { get; set; }

        /// <summary>
        /// colorValue is stored before the await so any later read of the field already sees the
        /// new colour while the template is still updating.
        /// </summary>
        private async void onChangeColor(string args)
        {
            colorValue = args;


            if (isInvoice)
            {
                await masterBQ.setColor(colorValue);
            }

            else
            {
                if (isProp)
                {
                    await masterB.setColor(colorValue);
                }
                if (!isProp)
                {
                    await masterBQ.setColor(colorValue);
                }
            }
        }

        /// <summary>
        /// args is never read because setColorSchemes takes no argument; the non-invoice paths
        /// check the template reference for null and the invoice path does not, and any exception
        /// is swallowed.
        /// </summary>
        private async void onChangeColorScheme(string args)
        {
            try
            {
                if (isInvoice)
                {
                    await masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        if(masterB != null)
                        {
                            await masterB.setColorSchemes();
                        }
                        

                    }
                    if (!isProp)
                    {
                        if(masterBQ != null)
                        {
                            await masterBQ.setColorSchemes();
                        }
                        

                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Tells the parent the dialog closed by invoking dialogClosed with true; the parent must
        /// have set dialogClosed.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
        }

        /// <summary>
        /// estimatesContentCover.setNone is awaited first; the setColorSchemes calls after it are
        /// not awaited, so the method can return while the restyle is still running.
        /// </summary>
        public async void setNone(bool args)
        {
            await estimatesContentCover.setNone();

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same shape as setNone: the cover step finishes, then the colour schemes are started on
        /// the template chosen by isInvoice and isProp.
        /// </summary>
        public async void setCover(bool args)
        {
            await estimatesContentCover.setCover();

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Passes the PageGen to refreshCover on the chosen template and waits for it, so the
        /// colour schemes are reapplied to the refreshed cover.
        /// </summary>
        public async void refreshCover(PageGen args)
        {
            if (isInvoice)
            {
                await masterBQ.refreshCover(args);
            }


            else
            {
                if (isProp)
                {
                    await masterB.refreshCover(args);
                }
                if (!isProp)
                {
                    await masterBQ.refreshCover(args);
                }
            }

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The only refresh here that targets the email templates: masterEQ for invoices, otherwise
        /// masterE or masterEQ depending on isProp, then their colour schemes.
        /// </summary>
        public async void refreshEmailPage(PageGen args)
        {
            if (isInvoice)
            {
                await masterEQ.refreshEmailPage(args);
            }


            else
            {
                if (isProp)
                {
                    await masterE.refreshEmailPage(args);
                }
                if (!isProp)
                {
                    await masterEQ.refreshEmailPage(args);
                }
            }
            try
            {
                if (isInvoice)
                {
                    masterEQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterE.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterEQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Refreshes the introduction section on the chosen template, then starts its colour
        /// schemes without awaiting them.
        /// </summary>
        public async void refreshIntroduction(PageGen args)
        {
            if (isInvoice)
            {
                await masterBQ.refreshIntroduction(args);
            }

            else
            {
                if (isProp)
                {
                    await masterB.refreshIntroduction(args);
                }
                if (!isProp)
                {
                    await masterBQ.refreshIntroduction(args);
                }
            }
            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Flips ShowItems on args before saving, sends PageData with PUT /updateTemplate, and puts
        /// the old value back if the save fails; the flipped value reaches the server only if args
        /// is PageData or is reachable from it.
        /// </summary>
        public async void checkPreviewShowItems(PageGen args)
        {
            var prevShowItems = args.ShowItems;
            // Only an exact true becomes false; false, and null if ShowItems is a bool?, both
            // become true.
            if (args.ShowItems == true)
            {
                args.ShowItems = false;
            }

            else
            {
                args.ShowItems = true;
            }

            if (SpinnerObj != null)
            {

                await SpinnerObj.ShowAsync();
            }

            await httpService.setToken();
            //update entity
            CancellationToken cancellationToken = default;
            // ReferenceHandler.Preserve writes $id and $ref metadata so object graphs with cycles
            // or shared references can be serialized, and MaxDepth 128 doubles the default depth
            // of 64; the same options are used to read the reply.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Defaults to false so that any path that does not reach the success check counts as a
            // failed save.
            bool saved = false;
            try
            {
                var response = await _httpClient.PutAsJsonAsync(
           "/updateTemplate", PageData, options, cancellationToken);
                // The save succeeded only when the status is a success and the reply is true.
                if (response.IsSuccessStatusCode)
                {
                    saved = await response.Content.ReadFromJsonAsync<bool>(options);
                }
            }
            catch (Exception)
            {
                // Network, serialization and reply-parsing errors all end up here and are treated
                // the same as a server reply of false.
                saved = false;
            }

            // Rollback: restoring the value captured before the flip keeps the switch matching
            // what the server holds.
            if (!saved)
            {
                args.ShowItems = prevShowItems;
            }

            // Re-renders before the spinner is hidden, so the switch already shows either the
            // saved value or the restored one.
            StateHasChanged();

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            // Quote items are refreshed only after a confirmed save; refreshQuoteItems is async
            // void, so this method does not wait for it.
            if (saved)
            {
                refreshQuoteItems(args);
            }

        }

        /// <summary>
        /// Redraws the quote items section on the chosen template, which checkPreviewShowItems
        /// relies on after a successful save.
        /// </summary>
        public async void refreshQuoteItems(PageGen args)
        {
            if (isInvoice)
            {
                await masterBQ.refreshQuoteItems(args);
            }

            else
            {
                if (isProp)
                {
                    await masterB.refreshQuoteItems(args);
                }
                if (!isProp)
                {
                    await masterBQ.refreshQuoteItems(args);
                }
            }
            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Refreshes the summary section with the same invoice and isProp routing, then starts the
        /// colour schemes.
        /// </summary>
        public async void refreshSummary(PageGen args)
        {
            if (isInvoice)
            {
                await masterBQ.refreshSummary(args);
            }

            else
            {
                if (isProp)
                {
                    await masterB.refreshSummary(args);
                }
                if (!isProp)
                {
                    await masterBQ.refreshSummary(args);
                }
            }
            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Refreshes the terms section; any failure in the restyling step is swallowed.
        /// </summary>
        public async void refreshTerms(PageGen args)
        {
            if (isInvoice)
            {
                await masterBQ.refreshTerms(args);
            }

            else
            {
                if (isProp)
                {
                    await masterB.refreshTerms(args);
                }
                if (!isProp)
                {
                    await masterBQ.refreshTerms(args);
                }
            }
            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Refreshes the back page on the chosen template, then starts the colour schemes on that
        /// same template.
        /// </summary>
        public async void refreshBack(PageGen args)
        {
            if (isInvoice)
            {
                await masterBQ.refreshBack(args);
            }

            else
            {
                if (isProp)
                {
                    await masterB.refreshBack(args);
                }
                if (!isProp)
                {
                    await masterBQ.refreshBack(args);

                }
            }
            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// estimatesContentCover must be rendered before this runs, because its setIntroduction is
        /// called with no null check.
        /// </summary>
        public async void setIntroduction(bool args)
        {
            await estimatesContentCover.setIntroduction();

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same two steps as the other section switches: update the content cover, then restyle the
        /// active template.
        /// </summary>
        public async void setQuoteItems(bool args)
        {
            await estimatesContentCover.setQuoteItems();

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The bool argument is not read; the switch event only triggers the allowance step on the
        /// content cover.
        /// </summary>
        public async void setAllowance(bool args)
        {
            await estimatesContentCover.setAllowance();

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Awaits the summary step on the content cover before the colour schemes are started.
        /// </summary>
        public async void setSummary(bool args)
        {
            await estimatesContentCover.setSummary();

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Awaits the terms step on the content cover, then starts the colour schemes without
        /// awaiting them.
        /// </summary>
        public async void setTerms(bool args)
        {
            await estimatesContentCover.setTerms();

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Last of the section switches; it has the same content-cover-then-restyle order as
        /// setNone.
        /// </summary>
        public async void setBack(bool args)
        {
            await estimatesContentCover.setBack();

            try
            {
                if (isInvoice)
                {
                    masterBQ.setColorSchemes();

                }
                else
                {
                    if (isProp)
                    {
                        masterB.setColorSchemes();
                    }
                    if (!isProp)
                    {
                        masterBQ.setColorSchemes();
                    }
                }
            }
            catch (Exception)
            {

            }

        }


        /// <summary>
        /// A MarkupString is rendered as raw HTML without encoding when placed in markup.
        /// </summary>
        public MarkupString convertedMarkdown { get; set; }

        /// <summary>
        /// An async void wrapper so a button handler can start runPDF, with the second argument
        /// always false.
        /// </summary>
        public async void runPDFBut(bool forWebP)
        {
            await runPDF(forWebP, false);
        }

        public ScreenSizeJSInterop JSscreen { get; set; }

        bool isOpening = false;

        private EstimatesDesignPane estimatesDesignPane;

        private EstimatesContentCover estimatesContentCover;

        private EstimatesEmailSettings estimatesEmailSettings;

        /// <summary>
        /// Creates a new ScreenSizeJSInterop on each call and hands the bytes to script as a Base64
        /// string; for example, 300 bytes become 400 characters. The bool that saveAsFile returns
        /// is passed straight back to the caller.
        /// </summary>
        public async Task<bool> SaveAs(string filename, byte[] data)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);

            var res = await JSscreen.saveAsFile(filename, Convert.ToBase64String(data));

            return res;
        }

        public Orders currentOrder;

        /// <summary>
        /// The IDs and mode flags are nullable, so an unset value reads as null and is distinct
        /// from 0 or false.
        /// </summary>
        public long? orderID;
        public long? jobID;
        public long? templateID;
        public bool? designMode;
        public bool? contentMode;
        public bool? emailMode;

        public bool forWeb = false;

        public bool invisible = false;

        public bool generateEmail = false;

        public bool previewOnly = false;

        public string emailAddress;

        public string masterHTML;

        public string versionNo;

        /// <summary>
        /// When true, the handlers shown use the quote templates whatever isProp holds, and the
        /// logo handlers do nothing.
        /// </summary>
        public bool isInvoice;

        public bool masterBeforeEmail;

        public bool loadQuote;

        public bool renderButtons;

        bool avoidSaveOnEnter = false;

        public bool isLookingUp = false;

        public bool CanRenderDetails = true;

        bool selDD;
        /// <summary>
        /// Arrays of nullable ints, so individual slots can hold null alongside selected values.
        /// </summary>
        int?[] selectVals;
        int?[] selectFCVals;

        WrapperSubscriptionDialog wrapSub;
        public bool canshowSub;
    }
}
