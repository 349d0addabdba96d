/*
 * Shows a modal dialog, built in code rather than markup, in which a user can attach AI-processed
 * images, upload a specification document and enter known area measurements before continuing. A
 * parent calls openDialog with a list of sizesReq objects. openDialog loads the company country to
 * pick the unit label, then shows the SfDialog whose reference is captured during rendering. The
 * rendered inputs bind straight into those sizesReq objects. Child dialogs and the upload routine
 * fill fields such as _lookupImageText and fileNameToProcess. Continue and Cancel both invoke the
 * dialogClosed callback and then hide the dialog, so the parent gets back the edited list, the
 * uploaded document's server name and the image lookup text, or null and empty values on cancel.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using static mibetix.shared.ModelsCore.AIDataObjects;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using System.IO;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.AspNetCore.Http;
using System.Threading;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/AIsizes")]
    public class AIsizes : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Default stacking value. The guide notifications receive zindex + 1 as a string, which is
        /// "100001" with the default. The SfDialog itself is given a fixed 100000.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 100000;
        /// <summary>
        /// Created on first render in OnAfterRenderAsync and released by Dispose, DisposeAsync or
        /// DisposeOld. Each of these checks for null first, so disposal before the first render
        /// does nothing with it.
        /// </summary>
        DotNetObjectReference<AIsizes> ObjectReference;
        /// <summary>
        /// Parent callback with five arguments. closeDialog passes a null list, true, false and two
        /// empty strings. CloseAlert passes the edited area list, false, requireTakeOffs,
        /// fileNameToProcess and _lookupImageText. In both cases it runs before the dialog is
        /// hidden.
        /// </summary>
        [Parameter]
        public Action<List<sizesReq>,bool,bool,string,string > dialogClosed { get; set; }

        private SfAccordion assetslinkedExpander;

        /// <summary>
        /// Returned as the third callback argument on Continue. Within this component it is only
        /// read, at that call.
        /// </summary>
        public bool requireTakeOffs = true;

        /// <summary>
        /// Bound two-way to the yes/no switch. When it is true and requireQS is not true,
        /// BuildAccordionContent appends the measurement inputs.
        /// </summary>
        public bool addMeasurements;
        /// <summary>
        /// Gates the document upload section in the image branch. UploadFile sets it to false after
        /// an upload, which removes that section on the next render.
        /// </summary>
        public bool useDoc;

        private AIImageDescriptionUpload aIImageDescriptionUpload;
        private SfDialog DialogObjLoad;
        private SfGrid<SpareDropdownValues> spareDataGrid;


        /// <summary>
        /// Injected guide helper. Its guides and guidesLocal lists are cleared and reloaded on the
        /// first render.
        /// </summary>
        [Inject]
        private GuideMethodsMeasurements gm { get; set; }


        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        /// <summary>
        /// References to the guide notifications rendered with ids 1, 2 and 3. Each stays null
        /// until its branch of the render tree has appeared, which is why both dispose methods
        /// check each one.
        /// </summary>
        GuideNotificationMeasurements guideNot1 { get; set; }
        GuideNotificationMeasurements guideNot2 { get; set; }
        GuideNotificationMeasurements guideNot3 { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Disables both footer buttons once Continue is pressed, so further clicks do not run
        /// CloseAlert again while the dialog hides. openDialog sets it back to false.
        /// </summary>
        public bool disbut = false;

        /// <summary>
        /// These collections are only cleared during disposal. entityData and GridData may be null
        /// and are checked first; toolBarForSpare is created with the field, so it can be cleared
        /// without a check.
        /// </summary>
        public List<SpareDropdownValues> entityData { get; set; }

        public ObservableCollection<SpareDropdownValues> GridData { get; set; }

        public List<string> toolBarForSpare = new();

        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new SfButton
            { Content = "Save", IsPrimary = true };
        public Syncfusion.Blazor.Buttons.SfButton CancelBtn = new SfButton
            { Content = "Cancel" };

        public string Xvalue = "center";
        public string Yvalue = "center";
        public  bool Checked { get; set; } = true;
        public bool CanRender { get; set; }

        private int ddParentID { get; set; }
        /// <summary>
        /// Set by openDialog. An empty title falls back to "Alert" and an empty content text stays
        /// empty.
        /// </summary>
        public string titleHeader = "Alert";
        public string contentText = "";

        /// <summary>
        /// Nullable switch between the two accordion layouts. false shows the measurements
        /// question; true or null shows the image and document section. openDialog sets it to true
        /// on every open.
        /// </summary>
        public bool? requireQS { get; set; } = false;
        /// <summary>
        /// The list handed in by openDialog. BuildMeasurements binds inputs into its items and
        /// CloseAlert returns the same list, so the parent sees edits through the shared objects.
        /// </summary>
        private List<sizesReq> areaSizes { get; set; }
        /// <summary>
        /// Keeps its previous value when openDialog receives no order id.
        /// </summary>
        public long OrderID { get; set; }

        public SfSpinner SpinnerObjaiim;

        /// <summary>
        /// Resets the button state, stores the caller's list and awaits the country request before
        /// showing the dialog. As a result, the dialog appears only after the unit label has been
        /// settled.
        /// </summary>
        public async void openDialog(string _titleHeader, string _contentText, List<sizesReq> _areaSizes= null, bool? _requireQS=false,long? _OrderID=null)
        {
            disbut = false;
            // Set to true regardless of the _requireQS argument, so the image and document branch
            // renders after each open.
            requireQS = true;
            areaSizes = _areaSizes;
            
            if (_OrderID !=null) { OrderID = (long)_OrderID; }
            if (_titleHeader != "")
            {
                titleHeader = _titleHeader;
            }
            else
            {
                titleHeader = "Alert";
            }

            if (_contentText != "")
            {
                contentText = _contentText;
            }
            else
            {
                contentText = "";
            }

            // Awaited before every HTTP call in this component, so it completes before the request
            // is sent.
            await httpService.setToken();
            // ReferenceHandler.Preserve makes the deserializer read $id and $ref metadata in the
            // JSON, and MaxDepth 128 allows nesting up to 128 levels. The same options are
            // repeated for each request in this component.
            Countries result = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // When CountryID is 3, the unit label becomes "linear feet". Otherwise it keeps its
            // current value: "lm", unless an earlier open on the same instance already changed it.
            if (result.CountryID == 3)
            {
                measuretext = "linear feet";
            }
            // The reference is captured during rendering of BuildRenderTree. If openDialog runs
            // before that render, the show step is skipped.
            if (DialogObjLoad != null)
            {
                await DialogObjLoad.ShowAsync();
            }
        }

        /// <summary>
        /// Unit suffix appended to every measurement label; for example, an area named "Wall" is
        /// labelled "Wall in lm".
        /// </summary>
        public string measuretext = "lm";

        /// <summary>
        /// Empty handler wired to the accordion's onclick. Because the callback is created with
        /// this component as receiver, a click still triggers a re-render of this component.
        /// </summary>
        private async Task measureexpanderclick()
        {
           
        }
        /// <summary>
        /// When true, BuildRenderTree renders AIImageDescriptionUpload ahead of the dialog.
        /// </summary>
        public bool aiimagevis = false;
        /// <summary>
        /// Shows the spinner and turns on the image child. On desktop it then waits one second
        /// before hiding the spinner; on Android and iOS the spinner is hidden straight after the
        /// render request.
        /// </summary>
        public async void openImage(MouseEventArgs args)
        {
            if(SpinnerObjaiim != null)
            {
                await SpinnerObjaiim.ShowAsync();
            }
            aiimagevis = true;
            // Requests a render so the image child is added to the tree before the delay starts.
            await InvokeAsync(StateHasChanged);
            if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            if (SpinnerObjaiim != null)
            {
                await SpinnerObjaiim.HideAsync();
            }
            StateHasChanged();
        }
        /// <summary>
        /// _lookupImageText holds the URL returned by the image child and is passed back on
        /// Continue. imagButtonText holds the child's summary and drives the labels. When it is
        /// empty, the dialog shows "Skip" and "Upload Images". When it is not, it shows "Continue",
        /// the summary sentence and a clear button.
        /// </summary>
        public string _lookupImageText = "";
        public string imagButtonText = "";

        /// <summary>
        /// Resets both image fields. The footer button goes back to "Skip", the clear button and
        /// summary disappear, and Continue then passes an empty lookup text.
        /// </summary>
        public async void clearImage(MouseEventArgs args)
        {
            _lookupImageText = "";
            imagButtonText = "";
            StateHasChanged();
        }
        /// <summary>
        /// Callback from AIImageDescriptionUpload. An empty URL leaves any earlier image result in
        /// place; a non-empty URL replaces both the lookup text and the summary.
        /// </summary>
        public async void diagaIImageDescriptionUploadClosedAlert(string URL, string summary,string lookupText)
        {
            if (URL != "")
            {
                _lookupImageText = URL;
                imagButtonText = summary;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Holds the interop object made by the latest scrollOpen call, so DisposeAsync can release
        /// it. Each call replaces it with a new instance.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }
        public async void scrollOpen(string args)
        {
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            await JSscreen.scrollTop(args);
        }

        /// <summary>
        /// Cancel path: reports a null list with the second flag true, then hides the dialog. The
        /// callback runs before the hide is awaited.
        /// </summary>
        public async void closeDialog()
        {
            dialogClosed(null,true,false, "","");
            await DialogObjLoad.HideAsync();
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            this.Xvalue = arg.Value.ToString().Split(' ')[0];
            this.Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();

        }

        /// <summary>
        /// Continue path: disables the buttons and requests a render first. It then reports the
        /// list, requireTakeOffs, the uploaded file's server name and the image lookup text with
        /// the second flag false, and only then hides the dialog.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {
            disbut = true;
            StateHasChanged();

            dialogClosed(areaSizes,false, requireTakeOffs,fileNameToProcess, _lookupImageText);
                await DialogObjLoad.HideAsync();
            
        }
        /// <summary>
        /// Key of the InputFile. Assigning a new Guid makes Blazor discard the old input and create
        /// a fresh one, which drops the browser's current file selection.
        /// </summary>
        private Guid inputFileId = Guid.NewGuid();
        public InputFile inpFile;
        /// <summary>
        /// Re-keys the file input and then clears the stored selection, so the input returns empty
        /// and the Clear button disappears.
        /// </summary>
        public async void ClearFiles(MouseEventArgs args)
        {
            inputFileId = Guid.NewGuid();
            await ClearClick();
        }
        /// <summary>
        /// Disables the Upload and Clear buttons. It becomes false only when SingleUpload sees at
        /// least one file, and UploadFile sets it back to true after an upload.
        /// </summary>
        private bool isdisab = true;
        /// <summary>
        /// Forgets the selected files and the file name. It requests renders around the
        /// bClearInputFile toggle, then waits 200 ms and requests one more through InvokeAsync so
        /// the input area reflects the cleared state.
        /// </summary>
        public async Task ClearClick()
        {
            selectedFilestoUpload = null;
            fileName = "";
            bClearInputFile = true;
            StateHasChanged();
            bClearInputFile = false;
            StateHasChanged();
            await Task.Delay(200);
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Waits for readFileFullInputFile to process the current selection. It then disables
        /// Upload, hides the document section by clearing useDoc and re-keys the InputFile so no
        /// earlier selection remains.
        /// </summary>
        public async void UploadFile(MouseEventArgs args)
        {
           
            await readFileFullInputFile(selectedFilestoUpload);
            isdisab = true;

            useDoc = false;
            inputFileId = Guid.NewGuid();
            StateHasChanged();
        }
        /// <summary>
        /// Set by SingleUpload and read by UploadFile. BuildDocumentUpload shows the Clear button
        /// only while this holds at least one file.
        /// </summary>
        public IReadOnlyList<IBrowserFile> selectedFilestoUpload;
        /// <summary>
        /// Only reset by ClearClick. The name the server receives is stored in fileNameToProcess
        /// instead.
        /// </summary>
        public string fileName = "";
        public bool bClearInputFile = false;
        /// <summary>
        /// Handles InputFile changes. GetMultipleFiles(10) accepts up to ten files and throws if
        /// the browser supplies more. The Upload button is enabled only when the event reports at
        /// least one file.
        /// </summary>
        private async Task SingleUpload(InputFileChangeEventArgs e)
        {
            selectedFilestoUpload = e.GetMultipleFiles(10);
            if (e.FileCount > 0)
            {
                isdisab = false;
            }
            else
            {
                isdisab = true;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Progress dialog shown per file during upload. Its reference, like AlertDialogs, is
        /// captured inside the dialog content, so both are null until that content has rendered.
        /// </summary>
        FileLoadingDialog LoadingDialogs;
        /// <summary>
        /// Upload percentage passed to FileLoadingDialog on each render. It starts at 1, is set to
        /// 0 when an upload begins, and is then updated as a whole number by the progress callback.
        /// </summary>
        private double pointerValue = 1;

        /// <summary>
        /// Replaced for each file upload so diagClosedLoad can cancel the request currently in
        /// flight. It is null until the first upload starts.
        /// </summary>
        CancellationTokenSource source = null;
        /// <summary>
        /// Runs when the loading dialog reports that it closed. If an upload has started, the
        /// stored token source is cancelled, which makes the pending PostAsync end with
        /// OperationCanceledException.
        /// </summary>
        public async void diagClosedLoad(bool args)
        {
            LoadingDialogs.closeDialog();
            if (source != null)
            {
                source.Cancel();
            }
           
        }

        public AlertDialog AlertDialogs;

        /// <summary>
        /// Server-side name of the last file whose upload returned true. It persists across
        /// uploads, is passed back on Continue, and is null if no upload has succeeded.
        /// </summary>
        public string fileNameToProcess;

        /// <summary>
        /// Uploads each file in turn. Files smaller than 31457280 bytes (30 × 1024 × 1024) are read
        /// whole into memory and posted as multipart content with a progress callback. Larger files
        /// raise an alert and are skipped while the loop continues. Returns true whenever it
        /// finishes, so the outcome is visible only through fileNameToProcess.
        /// </summary>
        public async Task<bool> readFileFullInputFile(IReadOnlyList<IBrowserFile> fileBs)
        {
            pointerValue = 0;
            int countF = 0;

            foreach (IBrowserFile fileB in fileBs)
            {
                // The comparison is strict: a file of exactly 31457280 bytes goes to the alert
                // branch.
                if (fileB.Size < 31457280)
                {
                    countF++;
                    StateHasChanged();
                    // Shows the file name with the total count and the position; for example, the
                    // second of three accepted files is opened with 3 and 2.
                    LoadingDialogs.openDialog(fileB.Name, fileBs.Count(), countF);

                    await Task.Delay(1000);
                    
                    // The whole file is buffered in memory before sending. The limit given to
                    // OpenReadStream equals the size check above, so a file that passed the check
                    // stays within it.
                    MemoryStream MS = new MemoryStream();
                    await fileB.OpenReadStream(31457280).CopyToAsync(MS);
                    
                    MS.Seek(0, SeekOrigin.Begin);

                    // Extension including the dot, such as ".pdf". It is reused in the server-side
                    // file name.
                    string ext = Path.GetExtension(fileB.Name).ToString();
                    await httpService.setToken();
                    await _httpClient.GetFromJsonAsync<Int64>("/getContainerSize", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // Rewinds the buffer before wrapping it. StreamContent reads from the current
                    // position, so a stream left at its end would send no bytes.
                    MS.Seek(0, SeekOrigin.Begin);
                    using (var formData = new MultipartFormDataContent())
                    {

                       
                        // Chunk size handed to ProgressableStreamContent: 40096 by default and
                        // 400096 on Android or iOS.
                        int chunkSize = 40096;
                        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
                        {
                            chunkSize = 400096;
                        }

                        // This local hides the fileName field inside the block. It is the current
                        // tick count plus the extension; for example, ticks 123456789 and ".pdf"
                        // give "123456789.pdf".
                        var fileName = DateTime.Now.Ticks.ToString() + ext;
                        var progressableStreamContent = new ProgressableStreamContent(new StreamContent(MS)
                            , chunkSize
                            , async (sent, total) =>
                            {
                                // Percentage of bytes sent; for example, 1,000,000 of 4,000,000
                                // gives 25. Math.Round stores it as a whole number, and the next
                                // render passes it to FileLoadingDialog.
                                var progress = 1.0f * sent * 100 / (double)total;
                                pointerValue = Math.Round(progress, 0);
                                await Task.Delay(100);
                                // The callback is driven by the upload rather than by a UI event,
                                // so the render request goes through InvokeAsync onto the
                                // component's dispatcher.
                                await InvokeAsync(StateHasChanged);
                                Console.WriteLine("Uploading {0}/{1}", sent, total);

                            });

                        // The browser's file name becomes the multipart field name, and the
                        // tick-based name becomes the file name sent to the server.
                        formData.Add(progressableStreamContent, fileB.Name, fileName);

                        await httpService.setToken();

                        var serializeOptions = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,

                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,

                            // How deep to go into the object
                            MaxDepth = 128
                        };
                        // A fresh token source per file; diagClosedLoad cancels whichever one is
                        // stored here at that moment.
                        source = new CancellationTokenSource();
                        CancellationToken cs = source.Token;
                        HttpResponseMessage response = null;
                        try
                        {
                            // Cancellation is caught and leaves response null, so this file counts
                            // as not uploaded and the loop moves on to the next file.
                            response = await _httpClient.PostAsync("/UploadFilesToStorageAPIEstimateDocTemp", formData, cs);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        // A success requires three things: a response, a success status code and a
                        // body that deserializes to true. Only then is the tick-based name
                        // recorded, replacing any earlier one.
                        if (response != null && response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(serializeOptions))
                        {
                            fileNameToProcess = fileName;
                        }
                        // Releases this file's buffer before the next iteration.
                        MS.Close();
                    }

                    // Awaited after every file that was attempted, whether the upload succeeded,
                    // failed or was cancelled.
                    await LoadingDialogs.closeDialog();



                }
                else
                {
                    // Oversized files get this alert without a loading dialog, and countF is not
                    // increased for them.
                    AlertDialogs.openDialog("File too large", "File must be less the 30MB in size.");
                }
            }

            return true;
        }

        public async void diagClosedAlert(bool args)
        {
        }


        /// <summary>
        /// Nothing is loaded here; data loading waits for the first render in OnAfterRenderAsync.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {


        }

        /// <summary>
        /// Releases only the .NET object reference, leaving the guide notifications and collections
        /// as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Runs its work on the first render only. It loads company details, then reloads the
        /// helper's guide list for that company's catalog under the "GuideLogMeasurements" key.
        /// After that it creates ObjectReference and sets CanRender. Later renders pass through
        /// without any work.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
            
                await httpService.setToken();
                compDetailsData compresult = await _httpClient.GetFromJsonAsync<compDetailsData>("/GetAllCompanyDetails", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // Both lists are emptied before the reload so earlier guides are not kept.
                // guidesLocal is then replaced by the returned list.
                gm.guidesLocal.Clear();
                gm.guides.Clear();
                gm.guidesLocal = await gm.getAllGuidePopups(compresult.CompanyCatalog.ToString(), "GuideLogMeasurements");


                ObjectReference = DotNetObjectReference.Create(this);

                CanRender = true;
            }
        }

        public async Task blankev()
        {
           
        }

        /// <summary>
        /// Renders the optional image child, then the modal SfDialog, then the style block. The
        /// dialog is 98% high and is 99vw wide on Android and iOS but 800px wide elsewhere.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (aiimagevis)
            {
                builder.OpenComponent<AIImageDescriptionUpload>(0);
                // The child's three-string callback is routed to
                // diagaIImageDescriptionUploadClosedAlert, which stores the URL and summary.
                builder.AddAttribute(1, "dialogClosed", new Action<string, string, string>(diagaIImageDescriptionUploadClosedAlert));
                builder.AddComponentReferenceCapture(2, value => aIImageDescriptionUpload = (AIImageDescriptionUpload)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<SfDialog>(3);
            builder.AddAttribute(4, "ZIndex", 100000d);
            // Visible stays false in the parameters. Showing and hiding go through ShowAsync and
            // HideAsync on the captured DialogObjLoad reference.
            builder.AddAttribute(5, "Visible", false);
            builder.AddAttribute(6, "Height", "98%");
            builder.AddAttribute(7, "Width", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "99vw" : "800px");
            builder.AddAttribute(8, "ShowCloseIcon", false);
            builder.AddAttribute(9, "IsModal", true);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.AddComponentReferenceCapture(11, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();

            // Emitted after the dialog on every render. Its rules apply to the whole page while
            // this component is rendered.
            builder.AddMarkupContent(12, DialogStyle);
        }

        /// <summary>
        /// Fills the dialog with the alert, the cube spinner, the loading dialog, the Images
        /// section and the footer buttons, and positions the dialog at top centre. The three helper
        /// dialogs live inside this content, so their references exist only after it has rendered.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<SfSpinner>(3);
            builder.AddAttribute(4, "Size", "80");
            // The spinner sits at 100010, above the dialog's 100000.
            builder.AddAttribute(5, "ZIndex", "100010");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddAttribute(1, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(7, value => SpinnerObjaiim = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenComponent<FileLoadingDialog>(8);
            // Upload progress reaches the loading dialog through this parameter. The loading
            // dialog sees a new value only when this component re-renders.
            builder.AddAttribute(9, "pointerValue", pointerValue);
            builder.AddAttribute(10, "dialogClosed", new Action<bool>(diagClosedLoad));
            builder.AddComponentReferenceCapture(11, value => LoadingDialogs = (FileLoadingDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<DialogTemplates>(12);
            builder.AddAttribute(13, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Images</div>")));
            builder.AddAttribute(14, "Content", (RenderFragment)BuildImagesContent);
            builder.CloseComponent();

            builder.OpenComponent<DialogButtons>(15);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(buttons =>
            {
                buttons.OpenComponent<DialogButton>(0);
                buttons.AddAttribute(1, "Content", "Cancel");
                buttons.AddAttribute(2, "Disabled", disbut);
                buttons.AddAttribute(3, "CssClass", "e-warning e-outline ml-2 mt-2");
                buttons.AddAttribute(4, "IsPrimary", false);
                // Cancel runs closeDialog and Continue runs CloseAlert. Both buttons are disabled
                // while disbut is true.
                buttons.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, closeDialog));
                buttons.CloseComponent();

                buttons.OpenComponent<DialogButton>(6);
                // "Skip" until the image child has returned a summary, "Continue" afterwards. Both
                // labels run the same CloseAlert.
                buttons.AddAttribute(7, "Content", imagButtonText == "" ? "Skip" : "Continue");
                // This id is the target that guide notification 3 points at.
                buttons.AddAttribute(8, "id", "contbut");
                buttons.AddAttribute(9, "Disabled", disbut);
                buttons.AddAttribute(10, "CssClass", "e-success ml-3 mt-2");
                buttons.AddAttribute(11, "IsPrimary", true);
                buttons.AddAttribute(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                buttons.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DialogPositionData>(17);
            builder.AddAttribute(18, "X", "center");
            builder.AddAttribute(19, "Y", "top");
            builder.CloseComponent();
        }

        /// <summary>
        /// One collapsed accordion item whose header and content follow requireQS, followed by
        /// guide notification 3, which is anchored to the Continue button.
        /// </summary>
        private void BuildImagesContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfAccordion>(0);
            builder.AddAttribute(1, "LoadOnDemand", false);
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, measureexpanderclick));
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(accordion =>
            {
                accordion.OpenComponent<AccordionItems>(0);
                accordion.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
                {
                    items.OpenComponent<AccordionItem>(0);
                    items.AddAttribute(1, "Expanded", false);
                    items.AddAttribute(2, "HeaderTemplate", (RenderFragment)(header =>
                    {
                        if (requireQS == false)
                        {
                            header.AddMarkupContent(0, "<div style=\"color: white\">Measurements</div>");
                        }
                        else
                        {
                            header.AddMarkupContent(1, "<div style=\"color: white\">AI Image Vision - Optional</div>");
                        }
                    }));
                    items.AddAttribute(3, "ContentTemplate", (RenderFragment)BuildAccordionContent);
                    items.CloseComponent();
                }));
                accordion.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(4, value => assetslinkedExpander = (SfAccordion)value);
            builder.CloseComponent();

            builder.OpenComponent<GuideNotificationMeasurements>(5);
            builder.AddAttribute(6, "targetID", "#contbut");
            builder.AddAttribute(7, "id", "3");
            builder.AddAttribute(8, "zind", (zindex + 1).ToString());
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(guide => { }));
            builder.AddComponentReferenceCapture(10, value => guideNot3 = (GuideNotificationMeasurements)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Chooses between two layouts using requireQS. When requireQS is false, a yes/no switch
        /// bound to addMeasurements appears inside guide notification 1. Otherwise the image
        /// section renders: explanatory text or the returned summary, the Upload Images button, a
        /// clear button once images exist, and the document upload when useDoc is true. Measurement
        /// inputs follow when requireQS is not true and addMeasurements is set, so a null requireQS
        /// can show both the image section and the measurements.
        /// </summary>
        private void BuildAccordionContent(RenderTreeBuilder builder)
        {
            if (requireQS == false)
            {
                builder.AddMarkupContent(0, "<div class=\"row ml-1\" style=\"width:100%\"><span style=\"color:white\">Do you want the AI to calculate quantities?</span></div>");
                builder.OpenComponent<GuideNotificationMeasurements>(1);
                builder.AddAttribute(2, "position", Syncfusion.Blazor.Popups.Position.BottomCenter);
                builder.AddAttribute(3, "targetID", "#startmeasure");
                builder.AddAttribute(4, "id", "1");
                builder.AddAttribute(5, "zind", (zindex + 1).ToString());
                builder.AddAttribute(6, "ChildContent", (RenderFragment)(guide =>
                {
                    guide.OpenElement(0, "div");
                    guide.AddAttribute(1, "class", "row ml-1 mt-1 mb-2");
                    guide.AddAttribute(2, "style", "width:100%");
                    guide.AddMarkupContent(3, "<span class=\"mt-1 mr-2\">no</span>");
                    guide.OpenComponent<SfSwitch<bool>>(4);
                    guide.AddAttribute(5, "CssClass", "mt-2 mb-2");
                    guide.AddAttribute(6, "id", "startmeasure");
                    guide.AddAttribute(7, "OnLabel", "On");
                    guide.AddAttribute(8, "OffLabel", "Off");
                    guide.AddAttribute(9, "Checked", addMeasurements);
                    // Writes the new value into addMeasurements. The resulting render adds or
                    // removes the measurement inputs.
                    guide.AddAttribute(10, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => addMeasurements = value));
                    guide.AddAttribute(11, "CheckedExpression", (Expression<Func<bool>>)(() => addMeasurements));
                    guide.CloseComponent();
                    guide.AddMarkupContent(12, "<span class=\"mt-1 ml-2\">yes</span>");
                    guide.CloseElement();
                }));
                builder.AddComponentReferenceCapture(7, value => guideNot1 = (GuideNotificationMeasurements)value);
                builder.CloseComponent();
            }
            else
            {
                // Exactly one of the two text blocks below is emitted, depending on whether a
                // summary has come back.
                if (imagButtonText == "")
                {
                    builder.AddMarkupContent(8, "<div class=\"row ml-1 mb-2\" style=\"width:100%\"><span style=\"color:white\">(Optional) Upload images below to help ObnoRa AI determine style, materials and tasks.</span></div>");
                    builder.AddMarkupContent(9, "<div class=\"row ml-1\" style=\"width:100%\"><span style=\"color:white\">Click continue below to skip this step.</span></div>");
                }
                if (imagButtonText != "")
                {
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "row ml-1 mt-2");
                    builder.AddAttribute(12, "style", "width:100%");
                    builder.OpenElement(13, "span");
                    builder.AddAttribute(14, "style", "color:white; font-size:larger");
                    builder.AddContent(15, "The AI has processed your images of ");
                    // AddContent inserts the summary as a text node, so any markup in it is
                    // displayed rather than interpreted.
                    builder.AddContent(16, imagButtonText);
                    builder.AddContent(17, "; click 'Continue' to proceed.");
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "row ml-1 mt-3");
                builder.AddAttribute(20, "style", "width:100%");

                builder.OpenComponent<SfButton>(21);
                builder.AddAttribute(22, "CssClass", "e-success e-outline");
                builder.AddAttribute(23, "style", "width:100%;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;");
                builder.AddEventPreventDefaultAttribute(24, "onkeypress", true);
                builder.AddAttribute(25, "type", "button");
                // Opens the image child through openImage. Once a summary exists, the same button
                // reads "AI Images - Ready to go".
                builder.AddAttribute(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, openImage));
                builder.AddAttribute(27, "ChildContent", (RenderFragment)(button =>
                {
                    button.AddMarkupContent(0, "<i class=\"fa-duotone fa-folder-arrow-up fa-xl mr-1\"></i>");
                    button.AddContent(1, imagButtonText != "" ? "AI Images - Ready to go" : "Upload Images");
                }));
                builder.CloseComponent();

                if (imagButtonText != "")
                {
                    builder.OpenComponent<SfButton>(28);
                    builder.AddAttribute(29, "CssClass", "e-warning e-outline");
                    builder.AddAttribute(30, "style", "width:100%;height:38px;margin-top:5px; margin-bottom:5px;padding: 2px !important;");
                    builder.AddEventPreventDefaultAttribute(31, "onkeypress", true);
                    builder.AddAttribute(32, "type", "button");
                    builder.AddAttribute(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, clearImage));
                    builder.AddAttribute(34, "ChildContent", (RenderFragment)(button =>
                        button.AddMarkupContent(0, "<i class=\"fa-duotone fa-trash fa-xl mr-1\"></i>Clear Image Data")));
                    builder.CloseComponent();
                }

                builder.CloseElement();

                // Shown only while useDoc is true; UploadFile clears that flag after an upload.
                if (useDoc)
                {
                    builder.AddContent(35, BuildDocumentUpload);
                }
            }

            if (requireQS != true && addMeasurements)
            {
                builder.AddContent(36, BuildMeasurements);
            }
        }

        /// <summary>
        /// Document section: a file input keyed by inputFileId, an Upload button enabled through
        /// isdisab, and a Clear button that exists only while files are selected.
        /// </summary>
        private void BuildDocumentUpload(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"row ml-1 mt-2\" style=\"width:100%\"><span style=\"color:white\">Do you have a document containing specifications to add?</span></div>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row ml-1 mt-1 mb-2");
            builder.AddAttribute(3, "style", "width:100%");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row ml-2 mt-2 mb-2");
            // While bClearInputFile is true, the InputFile is left out of the tree. It is added
            // back on the next render without the flag.
            if (!bClearInputFile)
            {
                builder.OpenComponent<InputFile>(6);
                builder.AddAttribute(7, "class", "input-group-text");
                // Mobile browsers are offered MIME types that include JPEG and PNG images. Other
                // browsers are limited by extension to .pdf, .doc and .docx.
                builder.AddAttribute(8, "accept", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()
                    ? "image/jpeg, image/png, application/pdf, application/msword"
                    : ".pdf,.doc,.docx");
                builder.AddAttribute(9, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, SingleUpload));
                builder.SetKey(inputFileId);
                builder.AddComponentReferenceCapture(10, value => inpFile = (InputFile)value);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "row ml-2");

            builder.OpenElement(14, "div");
            builder.OpenComponent<SfButton>(15);
            // Sends the current selection through UploadFile into readFileFullInputFile.
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadFile));
            builder.AddAttribute(17, "Disabled", isdisab);
            builder.AddAttribute(18, "CssClass", "e-info mb-2");
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(button => button.AddContent(0, "Upload")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "ml-2");
            if (selectedFilestoUpload != null && selectedFilestoUpload.Count() > 0)
            {
                builder.OpenComponent<SfButton>(22);
                builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFiles));
                builder.AddAttribute(24, "Disabled", isdisab);
                builder.AddAttribute(25, "CssClass", "e-warning e-outline");
                builder.AddAttribute(26, "ChildContent", (RenderFragment)(button => button.AddContent(0, "Clear")));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders guide notification 2, then one row per item of areaSizes. Each row has the main
        /// measurement box, plus a height box when hasheightdepth is 1 or a depth box when it is 2;
        /// any other value gives only the main box. The setter lambdas capture each item, so typing
        /// writes straight into the objects CloseAlert returns.
        /// </summary>
        private void BuildMeasurements(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"row ml-2 mt-1 pr-2 mb-1\" style=\"width:100%\">Enter known measurements, leave empty if measuring later.</div>");
            builder.OpenComponent<GuideNotificationMeasurements>(1);
            builder.AddAttribute(2, "id", "2");
            builder.AddAttribute(3, "zind", (zindex + 1).ToString());
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(guide => { }));
            builder.AddComponentReferenceCapture(5, value => guideNot2 = (GuideNotificationMeasurements)value);
            builder.CloseComponent();

            // Sequence numbers repeat on each pass. Blazor accepts this for loop bodies because
            // each pass emits the same structure.
            foreach (sizesReq areaS in areaSizes)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "row ml-2");
                builder.AddAttribute(8, "style", "width:100%");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col");
                // Label example: areaName "Floor" with measuretext "linear feet" gives "Floor in
                // linear feet".
                builder.AddContent(11, SizeBox(areaS.areaName + " in " + measuretext, areaS.measurement, value => areaS.measurement = value, () => areaS.measurement));
                builder.CloseElement();

                if (areaS.hasheightdepth == 1)
                {
                    builder.OpenElement(12, "div");
                    builder.AddAttribute(13, "class", "col-4");
                    builder.AddContent(14, SizeBox("Height in " + measuretext, areaS.height, value => areaS.height = value, () => areaS.height));
                    builder.CloseElement();
                }

                if (areaS.hasheightdepth == 2)
                {
                    builder.OpenElement(15, "div");
                    builder.AddAttribute(16, "class", "col-4");
                    builder.AddContent(17, SizeBox("Depth in " + measuretext, areaS.depth, value => areaS.depth = value, () => areaS.depth));
                    builder.CloseElement();
                }

                builder.CloseElement();
            }
        }

        /// <summary>
        /// Builds a nullable decimal numeric box with two-way binding: the current value, a
        /// ValueChanged callback that runs the supplied setter, and the ValueExpression. The
        /// minimum is set to 0 and the label always floats.
        /// </summary>
        private RenderFragment SizeBox(string label, decimal? value, Action<decimal?> valueChanged, Expression<Func<decimal?>> valueExpression) => builder =>
        {
            bool mobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();
            builder.OpenComponent<SfNumericTextBox<decimal?>>(0);
            builder.AddAttribute(1, "CssClass", "mt-4");
            // On Android and iOS the input gets inputmode numeric and the spin buttons are hidden.
            if (mobile)
            {
                builder.AddAttribute(2, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
            }
            builder.AddAttribute(3, "Placeholder", label);
            builder.AddAttribute(4, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            builder.AddAttribute(5, "ShowSpinButton", !mobile);
            builder.AddAttribute(6, "Min", (decimal?)0);
            builder.AddAttribute(7, "Value", value);
            // Created with this component as receiver, so each change re-renders this component
            // after the setter has run.
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, valueChanged));
            builder.AddAttribute(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// CSS emitted alongside the dialog. Selectors such as html, body and td apply to the whole
        /// page, not only to this dialog.
        /// </summary>
        private const string DialogStyle = @"<style>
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
</style>";

        /// <summary>
        /// Clears the collections and disposes the interop object from scrollOpen, each guide
        /// notification that was rendered, and the .NET object reference. Each of these members is
        /// checked for null first because they are set only by rendering or by user actions.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (this.GridData != null)
            {
                GridData.Clear();
            }

            if (this.entityData != null)
            {
                entityData.Clear();
            }

            toolBarForSpare.Clear();

            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }

            if (guideNot1 != null)
            {
                await guideNot1.DisposeAsync();
            }
            if (guideNot2 != null)
            {
                await guideNot2.DisposeAsync();
            }
            if (guideNot3 != null)
            {
                await guideNot3.DisposeAsync();
            }


            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Synchronous counterpart with the same clearing and guide disposal through their Dispose
        /// methods. It does not dispose JSscreen.
        /// </summary>
        public async void Dispose()
        {
            if (this.GridData != null)
            {
                GridData.Clear();
            }

            if (this.entityData != null)
            {
                entityData.Clear();
            }

            toolBarForSpare.Clear();

            if (guideNot1 != null)
            {
                guideNot1.Dispose();
            }
            if (guideNot2 != null)
            {
                guideNot2.Dispose();
            }
            if (guideNot3 != null)
            {
                guideNot3.Dispose();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
