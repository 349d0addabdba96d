/*
 * Lets a user design the look of an estimate, invoice or proposal template and save or delete it
 * over HTTP. It offers fixed option lists for template type, font and font size, and keeps five
 * separate image slots: logo, cover, back and two description images. Changes reach the parent
 * only through the Action parameters; for example changeLogo and changeCover are called with
 * PageData.TemplateID after the matching image is reloaded. saveSubmit is the central step: it
 * creates the template when PageData.TemplateID is 0 and links the new ID to the order or invoice,
 * and otherwise sends an update. UploadFile and UploadFileCov save before reading a file so that
 * the template already has an ID, and each trackProgress variant reloads its image once progress
 * reaches 100.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Formats.Png;
using System.Net.Http.Json;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Inputs;
using System.ComponentModel.DataAnnotations;
using mibetix.Administration.AdminPages;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Buttons;
using System.Text.Json;
using mibetix.shared.ModelsEx.MiniEntities;
using Syncfusion.Blazor.Spinner;
using Blazored.LocalStorage;
using Syncfusion.Blazor.RichTextEditor;
using System.Collections.ObjectModel;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    [Route("/DocDesignerPages/EstimatesConfirmEmailSend")]
    public partial class EstimatesDesignPane : IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        private PDFJsInterop JS { get; set; }
        /// <summary>
        /// Set by the click handlers such as templateClick and fontClick to the design section the
        /// user chose last.
        /// </summary>
        public templateEnum tempVis;

        /// <summary>
        /// Called by saveSubmit with the new template ID, only on the create path and only when the
        /// server returned a non-null ID.
        /// </summary>
        [Parameter]
        public Action<long> savedInitial { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Parameter]
        public long? orderID { get; set; }
        [Parameter]
        public long? templateID { get; set; }
        [Parameter]
        public bool? designMode { get; set; } = false;
        DotNetObjectReference<EstimatesDesignPane> ObjectReference;
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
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
        public Action<int?> setTitleAlign { get; set; }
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

        /// <summary>
        /// Receives the ID returned by /createTemplate, just before the same value is written into
        /// PageData.TemplateID.
        /// </summary>
        [Parameter]
        public Action<long> setTemplateID { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }
        /// <summary>
        /// Builds the extra HTML attributes for form inputs. Without the EditQuotes permission the
        /// dictionary holds disabled=true; with it, the dictionary is empty and adds no attribute.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> htmlAttributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditQuotes)
            {
                htmlAttributes.Add("disabled", true);
            }
            return htmlAttributes;
        }
        public SfDropDownList<int?, templateTypes> tempaltetypeDD;
        /// <summary>
        /// Each read builds a new collection with four fixed entries, IDs 0 to 3, so changes made
        /// to a returned collection are lost on the next read.
        /// </summary>
        public ObservableCollection<templateTypes> TemplateTypesList
        {
            get
            {
                var d = this;
                ObservableCollection<templateTypes> typesF = new ObservableCollection<templateTypes>();
                if (d != null)
                {
                    typesF.Add(new templateTypes() { ID = 0, Text = "Classic" });
                    typesF.Add(new templateTypes() { ID = 1, Text = "Modern" });
                    typesF.Add(new templateTypes() { ID = 2, Text = "Minimal" });
                    typesF.Add(new templateTypes() { ID = 3, Text = "Showcase" });
                }

                return typesF;
            }
        }
        public SfDropDownList<int?, fonts> fontDD;
        /// <summary>
        /// Six fixed fonts with IDs 0 to 5, rebuilt on every read like TemplateTypesList.
        /// </summary>
        public ObservableCollection<fonts> FontsList
        {
            get
            {
                var d = this;
                ObservableCollection<fonts> typesF = new ObservableCollection<fonts>();
                if (d != null)
                {
                    typesF.Add(new fonts() { ID = 0, Text = "Arial" });
                    typesF.Add(new fonts() { ID = 1, Text = "Verdana" });
                    typesF.Add(new fonts() { ID = 2, Text = "Helvetica" });
                    typesF.Add(new fonts() { ID = 3, Text = "Times New Roman" });
                    typesF.Add(new fonts() { ID = 4, Text = "Courier New" });
                    typesF.Add(new fonts() { ID = 5, Text = "Roboto" });
                }

                return typesF;
            }
        }
        public SfDropDownList<int?, fontSizes> fontSizeDD;
        /// <summary>
        /// Each entry pairs an ID with a baseSize that rises in steps of 2. For example, ID 0
        /// "Small" maps to 12 and ID 3 "X-Large" maps to 18.
        /// </summary>
        public ObservableCollection<fontSizes> fontSizesList
        {
            get
            {
                var d = this;
                ObservableCollection<fontSizes> typesF = new ObservableCollection<fontSizes>();
                if (d != null)
                {
                    typesF.Add(new fontSizes() { ID = 0, Text = "Small", baseSize = 12 });
                    typesF.Add(new fontSizes() { ID = 1, Text = "Medium", baseSize = 14 });
                    typesF.Add(new fontSizes() { ID = 2, Text = "Large", baseSize = 16 });
                    typesF.Add(new fontSizes() { ID = 3, Text = "X-Large", baseSize = 18 });
                }

                return typesF;
            }
        }
        /// <summary>
        /// One input per image slot. Each slot has its own selectedFiletoUpload field, fileName
        /// field, isdisab flag, inputFileId, upload handler and trackProgress callback, all named
        /// with the same suffix.
        /// </summary>
        public InputFile inpFile;
        public InputFile inpFileCov;
        public InputFile inpFileBack;
        public InputFile inpFileDesc;
        public InputFile inpFileDesc2;
        FileLoadingDialog LoadingDialogs;
        WrapperSubscriptionDialog? wrapSub;

        public bool canshowSub = false;
        /// <summary>
        /// Ignores its argument, hides the subscription wrapper and re-renders.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }

        public compDetailsData? company;
        GenericEditListDialog<StockCategory> stockcategoryDialog;
        AlertDialog AlertDialogs;

        [Parameter]
        public bool isVisExp { get; set; }
        //======================================== component config
        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; } = new controlsConfigTemp();
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter]
        public bool isInvoice { get; set; } = false;
        [Parameter]
        public bool isProp { get; set; } = false;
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
        private bool _isEditing { get; set; }
        [Parameter]
        public string PanelGUID { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }
        public bool conSelected { get; set; } = false;
        public bool emSelected { get; set; } = false;
        public bool leftSelected { get; set; } = false;
        public bool centerSelected { get; set; } = false;
        public bool rightSelected { get; set; } = false;
        public bool leftSelectedF { get; set; } = false;
        public bool centerSelectedF { get; set; } = false;
        public bool rightSelectedF { get; set; } = false;
        public bool leftSelectedT { get; set; } = false;
        public bool centerSelectedT { get; set; } = false;
        public bool rightSelectedT { get; set; } = false;
        public Syncfusion.Blazor.Buttons.SfSwitch<bool?> isReviewed;
        public Syncfusion.Blazor.Buttons.SfSwitch<bool?> isPencilled;
        string textVal { get; set; }
        SfToast ToastObjE;
        DropDownListField<TypeOfBillL> invTitleDD;
        SfDialog DialogObj;
        /// <summary>
        /// Exists only to force a re-render when a switch changes.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Builds a FieldIdentifier for the PageData member named fieldN and tells the EditContext
        /// that this field changed, so its validation messages refresh. A null fieldN does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var ed = new FieldIdentifier(PageData, fieldN);
                if (ed.FieldName != null && ed.Model != null)
                {
                    args.NotifyFieldChanged(ed);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        /// <summary>
        /// The event arguments are ignored. The parent is always told to show the email page.
        /// </summary>
        public async void emChange(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            setEmailPage(true);
        }
        /// <summary>
        /// Passes the new useDefaultLogo value to the parent first, then reloads the logo. A value
        /// other than true, including null, takes the LoadDefaultImage branch; true takes
        /// LoadImage. Both branches end by calling changeLogo with the template ID.
        /// </summary>
        private async void onChangeDefault()
        {
            setDefaultLogo(PageData.useDefaultLogo);
            if (PageData.useDefaultLogo != true)
            {
                await LoadDefaultImage();
                changeLogo(PageData.TemplateID);
            }
            else
            {
                await LoadImage();
                changeLogo(PageData.TemplateID);
            }
        }
        EditForm mainForm;
        SfCheckBox<bool?> expanderCheckbox;
        [Parameter]
        public PageGen pageDataEntity { get; set; } = new PageGen();
        public ValidationMessage<PageGen> valMessage;
        private SfSpinner SpinnerObj;
        /// <summary>
        /// The first half of a two-step delete. deleteTemplate sets it, and the request is sent
        /// only by confirmDeleteTemplate.
        /// </summary>
        public bool delTemps = false;
        public IBrowserFile selectedFiletoUpload;
        public IBrowserFile selectedFiletoUploadCov;
        public IBrowserFile selectedFiletoUploadBack;
        public IBrowserFile selectedFiletoUploadDesc;
        public IBrowserFile selectedFiletoUploadDesc2;
        CancellationTokenSource source = new CancellationTokenSource();
        private bool isOpening = false;
        public Orders currentOrder = new();
        bool avoidSaveOnEnter = false;
        public bool isLookingUp = false;
        public bool CanRenderDetails = false;
        bool selDD = false;

        /// <summary>
        /// Progress callback for the logo upload, declared async void so nothing awaits it. Every
        /// call waits 100 ms, stores the percentage in pointerValue and re-renders through
        /// InvokeAsync so the render runs on the renderer's context. Only a call with exactly 100
        /// also waits 1.5 s, reloads the logo with the same useDefaultLogo branch as
        /// onChangeDefault, notifies the parent, sets isdisab and closes the loading dialog. For
        /// example, a call with 40 only moves the pointer to 40.
        /// </summary>
        public async void trackProgress(int percentageLoaded)
        {
            await Task.Delay(100);
            pointerValue = percentageLoaded;
            if (percentageLoaded == 100)
            {
                await Task.Delay(1500);
                if (PageData.useDefaultLogo != true)
                {
                    await LoadDefaultImage();
                    changeLogo(PageData.TemplateID);
                }
                else
                {
                    await LoadImage();
                    changeLogo(PageData.TemplateID);
                }
                isdisab = true;
                await InvokeAsync(() => closeLoad());
            }
            await InvokeAsync(() => StateHasChanged());
        }
        /// <summary>
        /// Same sequence as trackProgress for the cover slot: at 100 it reloads with
        /// LoadImageCover, calls changeCover and sets isdisabCov.
        /// </summary>
        public async void trackProgressCov(int percentageLoaded)
        {
            await Task.Delay(100);
            pointerValue = percentageLoaded;
            if (percentageLoaded == 100)
            {
                await Task.Delay(1500);
                await LoadImageCover();
                changeCover(PageData.TemplateID);
                isdisabCov = true;
                await InvokeAsync(() => closeLoad());
            }
            await InvokeAsync(() => StateHasChanged());
        }
        /// <summary>
        /// Same sequence for the back image slot, using LoadImageBack, changeBack and isdisabBack.
        /// </summary>
        public async void trackProgressBack(int percentageLoaded)
        {
            await Task.Delay(100);
            pointerValue = percentageLoaded;
            if (percentageLoaded == 100)
            {
                await Task.Delay(1500);
                await LoadImageBack();
                changeBack(PageData.TemplateID);
                isdisabBack = true;
                await InvokeAsync(() => closeLoad());
            }
            await InvokeAsync(() => StateHasChanged());
        }
        /// <summary>
        /// Same sequence for the first description image, using LoadImageDesc, changeDesc and
        /// isdisabDesc.
        /// </summary>
        public async void trackProgressDesc(int percentageLoaded)
        {
            await Task.Delay(100);
            pointerValue = percentageLoaded;
            if (percentageLoaded == 100)
            {
                await Task.Delay(1500);
                await LoadImageDesc();
                changeDesc(PageData.TemplateID);
                isdisabDesc = true;
                await InvokeAsync(() => closeLoad());
            }
            await InvokeAsync(() => StateHasChanged());
        }
        /// <summary>
        /// Same sequence for the second description image, using LoadImageDesc2, changeDesc2 and
        /// isdisabDesc2.
        /// </summary>
        public async void trackProgressDesc2(int percentageLoaded)
        {
            await Task.Delay(100);
            pointerValue = percentageLoaded;
            if (percentageLoaded == 100)
            {
                await Task.Delay(1500);
                await LoadImageDesc2();
                changeDesc2(PageData.TemplateID);
                isdisabDesc2 = true;
                await InvokeAsync(() => closeLoad());
            }
            await InvokeAsync(() => StateHasChanged());
        }
        /// <summary>
        /// Task-returning entry point, so a caller can await the save and receive the template ID
        /// that saveSubmit returns.
        /// </summary>
        public async Task<long> saveInitialCreate()
        {
            return await saveSubmit();
        }

        /// <summary>
        /// Click handler; the ID returned by saveSubmit is discarded.
        /// </summary>
        public async void saveTemplate(MouseEventArgs args)
        {
            await saveSubmit();
            
        }
        /// <summary>
        /// saveCloseTemplates(true) is raised only after the awaited save has finished.
        /// </summary>
        public async void saveCloseTemplate(MouseEventArgs args)
        {
            await saveSubmit();
            saveCloseTemplates(true);
        }
        /// <summary>
        /// Sends no request. It only raises the delTemps flag for the confirmation step.
        /// </summary>
        public async void deleteTemplate(MouseEventArgs args)
        {
            delTemps = true;
        }

        /// <summary>
        /// The parent is told to close only after the delete request has completed.
        /// </summary>
        public async void confirmDeleteTemplate(MouseEventArgs args)
        {
           
            await delTemp();
            saveCloseTemplates(true);
        }
        /// <summary>
        /// Copies colorValue into HeaderColorStyle, refreshes the token and PUTs the template ID as
        /// the JSON body of /DeleteTemplateByID.
        /// </summary>
        private async Task<bool> delTemp()
        {
            PageData.HeaderColorStyle = colorValue;
            await httpService.setToken();
            CancellationToken cancellationToken = default;
            // ReferenceHandler.Preserve makes System.Text.Json write and expect $id/$ref metadata,
            // so both request and response use that format. Every request in this class builds the
            // same options.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var json = await _httpClient.PutAsJsonAsync("/DeleteTemplateByID", PageData.TemplateID, options, cancellationToken);
            var res = await json.Content.ReadFromJsonAsync<bool>(options);
            return true;
        }
        /// <summary>
        /// Shows the spinner, then takes one of two paths. A template ID of 0 marks an unsaved
        /// template: it is POSTed to /createTemplate and then linked to the order or invoice. Any
        /// other ID is PUT to /updateTemplate. Either path re-renders, hides the spinner and
        /// returns the ID. For example, if the server answers a create with 57, PageData.TemplateID
        /// becomes 57, savedInitial(57) runs and 57 is returned; the next call then takes the
        /// update path and returns 57 again.
        /// </summary>
        private async Task<long> saveSubmit()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            // Remains 0 when the create call returns null, so callers receive 0 in that case.
            long? tempID = 0;
            if (PageData.TemplateID == 0)
            {
                // The current color choice is copied into PageData before it is serialized, on
                // both paths.
                PageData.HeaderColorStyle = colorValue;
                await httpService.setToken();
                CancellationToken cancellationToken = default;
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var json = await _httpClient.PostAsJsonAsync("/createTemplate", PageData, options, cancellationToken);
                var res = await json.Content.ReadFromJsonAsync<long?>(options);
                
                if (res != null)
                {
                    tempID = res.Value;
                   
                }
                // A null ID means the create failed. The error toast is shown and PageData keeps
                // TemplateID 0.
                if (res == null)
                {
                    await ToastObjE.ShowAsync();
                }
                else
                {
                    setTemplateID(res.Value);
                    PageData.TemplateID = res.Value;
                }
                // The link request is sent after the create whether or not the create returned an
                // ID; only savedInitial depends on a non-null result.
                if (!isInvoice)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken2 = default;
                    JsonSerializerOptions options2 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // orderID.Value throws InvalidOperationException when orderID is null, so the
                    // parent must supply orderID before a first save.
                    json = await _httpClient.PutAsJsonAsync("/UpdateOrderNoFormsNoCatsTemplate", orderID.Value, options2, cancellationToken2);
                    var updated = await json.Content.ReadFromJsonAsync<bool>(options2);
                   
                    if (updated == false)
                    {
                        await ToastObjE.ShowAsync();
                    }
                    if (res != null)
                    {
                        savedInitial(res.Value);
                    }
                }
                else
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken2 = default;
                    JsonSerializerOptions options2 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // Invoice path: the same ID-based link call, sent to the invoice endpoint
                    // instead of the order endpoint.
                    json = await _httpClient.PutAsJsonAsync("/UpdateInvoiceNoFormsNoCatsTemplate", orderID.Value, options2, cancellationToken2);
                    var updated = await json.Content.ReadFromJsonAsync<bool>(options2);

                    if (updated == false)
                    {
                        await ToastObjE.ShowAsync();
                    }
                    if (res != null)
                    {
                        savedInitial(res.Value);
                    }
                }
            }
            else
            {
                // Existing template: the ID to return is already known, so only the update result
                // decides whether the toast is shown.
                tempID = PageData.TemplateID;
                PageData.HeaderColorStyle = colorValue;
                await httpService.setToken();
                CancellationToken cancellationToken = default;
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var json = await _httpClient.PutAsJsonAsync("/updateTemplate", PageData, options, cancellationToken);
                var result = await json.Content.ReadFromJsonAsync<bool>(options);

                if (result == false)
                {
                    await ToastObjE.ShowAsync();
                }
            }
            
            StateHasChanged();
            
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            // Cannot be null here, because tempID starts at 0 and is only ever set from non-null
            // values.
            return tempID.Value;
        }
        /// <summary>
        /// Only records the chosen logo file and its name. Nothing is read or sent until UploadFile
        /// runs.
        /// </summary>
        async Task SingleUpload(InputFileChangeEventArgs e)
        {

            // The upload button is enabled only while a file is selected. e.File is read only
            // after FileCount is checked.
            if (e.FileCount > 0)
            {
                selectedFiletoUpload = e.File;
                fileName = e.File.Name;
                isdisab = false;
            }
            else
            {
                isdisab = true;
            }

        }
        /// <summary>
        /// Records the chosen cover file and enables the cover upload button.
        /// </summary>
        async Task SingleUploadCov(InputFileChangeEventArgs e)
        {

            if (e.FileCount > 0)
            {
                selectedFiletoUploadCov = e.File;
                fileNameCov = e.File.Name;
                isdisabCov = false;
            }
            else
            {
                isdisabCov = true;
            }

        }
        /// <summary>
        /// Records the chosen back image and enables its upload button.
        /// </summary>
        async Task SingleUploadBack(InputFileChangeEventArgs e)
        {

            if (e.FileCount > 0)
            {
                selectedFiletoUploadBack = e.File;
                fileNameBack = e.File.Name;
                isdisabBack = false;
            }
            else
            {
                isdisabBack = true;
            }

        }
        /// <summary>
        /// Records the chosen first description image and enables its upload button.
        /// </summary>
        async Task SingleUploadDesc(InputFileChangeEventArgs e)
        {

            if (e.FileCount > 0)
            {
                selectedFiletoUploadDesc = e.File;
                fileNameDesc = e.File.Name;
                isdisabDesc = false;
            }
            else
            {
                isdisabDesc = true;
            }

        }
        /// <summary>
        /// Records the chosen second description image and enables its upload button.
        /// </summary>
        async Task SingleUploadDesc2(InputFileChangeEventArgs e)
        {

            if (e.FileCount > 0)
            {
                selectedFiletoUploadDesc2 = e.File;
                fileNameDesc2 = e.File.Name;
                isdisabDesc2 = false;
            }
            else
            {
                isdisabDesc2 = true;
            }

        }
        /// <summary>
        /// Replaces inputFileId with a new GUID, then clears the stored logo file and its name.
        /// isdisab is left as it was.
        /// </summary>
        public async void ClearFiles(MouseEventArgs args)
        {
            inputFileId = System.Guid.NewGuid();
            await ClearClick();
        }
        /// <summary>
        /// Clears the stored logo file and its name, then re-renders.
        /// </summary>
        public async Task ClearClick()
        {
            selectedFiletoUpload = null;
            fileName = "";
            StateHasChanged();
        }
        /// <summary>
        /// Cover counterpart of ClearFiles, using inputFileId2.
        /// </summary>
        public async void ClearFilesCov(MouseEventArgs args)
        {
            inputFileId2 = System.Guid.NewGuid();
            await ClearClickCov();
        }
        public async Task ClearClickCov()
        {
            selectedFiletoUploadCov = null;
            fileNameCov = "";
            StateHasChanged();
        }
        /// <summary>
        /// Back image counterpart of ClearFiles, using inputFileId3.
        /// </summary>
        public async void ClearFilesBack(MouseEventArgs args)
        {
            inputFileId3 = System.Guid.NewGuid();
            await ClearClickBack();
        }
        public async Task ClearClickBack()
        {
            selectedFiletoUploadBack = null;
            fileNameBack = "";
            StateHasChanged();
        }
        /// <summary>
        /// First description image counterpart of ClearFiles, using inputFileId4.
        /// </summary>
        public async void ClearFilesDesc(MouseEventArgs args)
        {
            inputFileId4 = System.Guid.NewGuid();
            await ClearClickDesc();
        }
        public async Task ClearClickDesc()
        {
            selectedFiletoUploadDesc = null;
            fileNameDesc = "";
            StateHasChanged();
        }

        /// <summary>
        /// Second description image counterpart of ClearFiles, using inputFileId5.
        /// </summary>
        public async void ClearFilesDesc2(MouseEventArgs args)
        {
            inputFileId5 = System.Guid.NewGuid();
            await ClearClickDesc2();
        }
        public async Task ClearClickDesc2()
        {
            selectedFiletoUploadDesc2 = null;
            fileNameDesc2 = "";
            StateHasChanged();
        }
        /// <summary>
        /// Asks the server to delete the image named "descriptionImage" for this template. It then
        /// blanks DescImage, waits 100 ms, reloads the slot and notifies the parent. These local
        /// steps run whatever the server answers.
        /// </summary>
        public async void removeFilesDesc(MouseEventArgs args)
        {
            var argim = new DeleteTemplateImagesData() { name = "descriptionImage", templateID = PageData.TemplateID };
            await httpService.setToken();
            CancellationToken cancellationToken = default;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var json = await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", argim, options, cancellationToken);
            var res = await json.Content.ReadFromJsonAsync<bool>(options);
            DescImage = "";
            await Task.Delay(100);
            await LoadImageDesc();
            changeDesc(PageData.TemplateID);
            StateHasChanged();
        }
        /// <summary>
        /// Same steps as removeFilesDesc for "descriptionImage2" and DescImage2.
        /// </summary>
        public async void removeFilesDesc2(MouseEventArgs args)
        {
            var argim = new DeleteTemplateImagesData() { name = "descriptionImage2", templateID = PageData.TemplateID };
            await httpService.setToken();
            CancellationToken cancellationToken = default;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var json = await _httpClient.PostAsJsonAsync("/DeleteTemplateImages", argim, options, cancellationToken);
            var res = await json.Content.ReadFromJsonAsync<bool>(options);
            DescImage2 = "";
            await Task.Delay(100);
            await LoadImageDesc2();
            changeDesc2(PageData.TemplateID);
            StateHasChanged();
        }
        /// <summary>
        /// The click handlers below only switch tempVis to one design section.
        /// </summary>
        public async void templateClick(MouseEventArgs args)
        {
            tempVis = templateEnum.template;
        }
        public async void logoClick(MouseEventArgs args)
        {
            tempVis = templateEnum.logo;
        }
        public async void coverClick(MouseEventArgs args)
        {
            tempVis = templateEnum.cover;
        }
        public async void backClick(MouseEventArgs args)
        {
            tempVis = templateEnum.back;
        }
        public async void imagesClick(MouseEventArgs args)
        {
            tempVis = templateEnum.images;
        }
        public async void colorsClick(MouseEventArgs args)
        {
            tempVis = templateEnum.colors;
        }
        public async void fontClick(MouseEventArgs args)
        {
            tempVis = templateEnum.fonts;
        }
        /// <summary>
        /// Saves first, so a new template gets an ID before the logo is attached. The file is read
        /// only when one is selected and it passes the size check.
        /// </summary>
        public async void UploadFile(MouseEventArgs args)
        {
            await saveSubmit();
            if (selectedFiletoUpload != null)
            {
                // The comparison is strict. A 2,000,000-byte file is read, but a file of exactly
                // 3457280 bytes is rejected with the dialog.
                if (selectedFiletoUpload.Size < 3457280)
                {
                    await readFileFullInputFile(selectedFiletoUpload);
                }
                else
                {
                    AlertDialogs.openDialog("File too large", "File must be less the 3MB in size.");
                }
            }

            else
            {
                AlertDialogs.openDialog("No File", "No file attached");
            }

            // inputFileId is replaced whether the upload ran, was rejected or had no file.
            inputFileId = System.Guid.NewGuid();
            StateHasChanged();
        }
        public async void UploadFileCov(MouseEventArgs args)
        {
            // This save runs first so that a new template has a TemplateID before the cover image
            // is attached to it. As in UploadFile, selectedFiletoUploadCov is checked for null
            // before its Size is read.
            await saveSubmit();
            if (selectedFiletoUploadCov == null)
            {
                AlertDialogs.openDialog("No File", "No file attached");
            }
            else if (selectedFiletoUploadCov.Size < 31457280)
            {
                await readFileFullInputFileCov(selectedFiletoUploadCov);
            }
            else
            {
                AlertDialogs.openDialog("File too large", "File must be less the 30MB in size.");
            }

            // As in UploadFile, the cover input's ID is renewed on every outcome.
            inputFileId2 = System.Guid.NewGuid();
            StateHasChanged();
        }

        int?[] selectVals;
        int?[] selectFCVals;
        /// <summary>
        /// Keeps its empty initializer when no ancestor cascades a value named "renameFields";
        /// regionalVocab below behaves the same way.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; } = new List<mibetix.shared.ModelsCore.RenameField>();
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; } = new List<RegionalVocab>();
    }
}
