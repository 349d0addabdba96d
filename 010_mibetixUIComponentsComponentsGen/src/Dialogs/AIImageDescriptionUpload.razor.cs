/*
 * Builds, in code, a modal dialog that collects a short list of images and uploads them in one
 * multipart POST, receiving a description and a summary in return. The images can come from the
 * device camera on Android or iOS, from a file picker, or from the hosted AIDalle dialog. Every
 * source ends in AddMaterial, which puts the bytes into the shared images list. OnOKClick then
 * sends that list and passes the result to the dialogClosed callback. The dialog, the alert boxes
 * and the spinners are captured during rendering, so openDialog and the handlers only work after
 * the component has rendered once.
 */
using System.Net.Http.Json;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Processing;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared;
using mibetix.shared.Helpers;
using static mibetix.shared.ModelsCore.AIDataObjects;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Image = SixLabors.ImageSharp.Image;
using JpegEncoder = SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs;

/// <summary>
/// Makes the component reachable as a routable page at this path, as well as usable as a child
/// component.
/// </summary>
[Route("/GenericDialogs/AIImageDescriptionUpload")]
public class AIImageDescriptionUpload : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Gets or sets the DotNetObjectReference instance.
    /// </summary>
    private DotNetObjectReference<AIImageDescriptionUpload>? ObjectReference;

    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it stays null until the first render.
    /// openDialog, OnOKClick and OnCancelClick call it without a null check.
    /// </summary>
    SfDialog DialogObj;
    /// <summary>
    /// Captured in BuildDialogBody. suggestionns opens it, and its result returns through
    /// diagClosedLoadD.
    /// </summary>
    AIDalle aiDalle;
    /// <summary>
    /// Holds the same instance as AlertDialogs; both are assigned together in BuildDialogContent's
    /// reference capture, so either name reaches the same alert box.
    /// </summary>
    AlertDialog alertDialogs;
    /// <summary>
    /// Replaced with a fresh source before each upload POST, so diagClosedLoad cancels only the
    /// request that is currently running.
    /// </summary>
    CancellationTokenSource source;
    
    public InputFile inpFile;
    /// <summary>
    /// Camera spinner, used by PhotoFile. spinnerObjImg covers Add Image and spinnerObjAI covers
    /// Continue. All three are captured at render, which is why every use is null-checked.
    /// </summary>
    private SfSpinner spinnerObj;
    private SfSpinner spinnerObjAI;
    private SfSpinner spinnerObjImg;
    private AlertDialog AlertDialogs;
    /// <summary>
    /// Set by the picker handlers and cleared by ClearClick. While it is null, UploadFile shows "No
    /// File", and the Clear button is not rendered.
    /// </summary>
    public IBrowserFile selectedFiletoUpload;

    public DialogButton OkBtn = new DialogButton { Content = "Close", IsPrimary = true };
    public DialogButton CancelBtn = new DialogButton { Content = "No" };
    [Inject]
    private HttpService httpService { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }
    [Inject]
    private IServiceProvider ServiceProvider { get; set; }
    
    /// <summary>
    /// Defaults to true and is not read by the rendering in this component.
    /// </summary>
    public bool Checked { get; set; } = true;
    /// <summary>
    /// Xvalue and Yvalue start at "center" and are only assigned in OnChangeHandler.
    /// </summary>
    public string Xvalue = "center";
    public string Yvalue = "center";
    List<imageFile> filesBase64 = new List<imageFile>();
    /// <summary>
    /// Upload progress as a whole percentage, from 0 to 100, written by the progress callback in
    /// OnOKClick.
    /// </summary>
    double pointerValue = 1;
    /// <summary>
    /// Used as the render key of the InputFile. Giving it a new value makes Blazor discard the old
    /// input element and create a new one, which drops the browser's current file selection.
    /// </summary>
    private Guid inputFileId = Guid.NewGuid();

    /// <summary>
    /// The images chosen so far, newest first, because AddMaterial inserts at index 0. The picker
    /// and camera paths stop at 2 on mobile and 4 elsewhere; AddMaterial itself refuses a new item
    /// at 10.
    /// </summary>
    private List<coreImagesAI> images { get; set; } = new List<coreImagesAI>();

    public string LogoImage = "";
    /// <summary>
    /// Passed to AIDalle and back, and returned unchanged as the third argument of dialogClosed.
    /// </summary>
    public string lookupText = "";
    /// <summary>
    /// Called by OnOKClick with the description, the summary and lookupText after a successful
    /// upload. It is invoked without a null check, so the parent must supply it.
    /// </summary>
    [Parameter]
    public Action<string, string, string> dialogClosed { get; set; }

    /// <summary>
    /// async void, so callers cannot await it and its exceptions are not returned to them. It sets
    /// the auth token, asks the server whether the user is subscribed (which hides the trial
    /// banner), and only then shows the dialog.
    /// </summary>
    public async void openDialog(string _lookupText)
    {
        lookupText = _lookupText;
        await httpService.setToken();
        // A default token never signals, so this request cannot be cancelled.
        CancellationToken ct = new();
        // Case-sensitive property names, reference-preserving metadata and a depth limit of 128.
        // The same settings are rebuilt for each call in this component.
        var options2 = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        var issub = await _httpClient.GetFromJsonAsync<bool>("/GetisSub", options2,ct);
        isSub = issub;
        // Relies on DialogObj having been captured during an earlier render.
        await DialogObj.ShowAsync();

    }

    /// <summary>
    /// Nullable. OnOKClick skips the run counter when it is not available.
    /// </summary>
    [Inject] public ILocalStorageService? localStorage { get; set; }

    /// <summary>
    /// While false, BuildDialogContent adds the trial-limit banner. openDialog sets it from the
    /// server reply.
    /// </summary>
    public bool isSub { get; set; } = false;

    /// <summary>
    /// Callback from the AlertDialog. It only rerenders, so the dialog reflects any state changed
    /// while the alert was open.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }
    
    /// <summary>
    /// Opens the AIDalle dialog with the current lookupText. Any image it produces comes back later
    /// through diagClosedLoadD, not through this method.
    /// </summary>
    private async void suggestionns()
    {
        aiDalle.openDialog("", "", lookupText);
        
        StateHasChanged();
    }

    private void ProgressingHandler(Microsoft.AspNetCore.Components.Web.ProgressEventArgs args)
    {
    }
    
    /// <summary>
    /// Cancels the token of the most recent upload POST, if one has been started. Cancelling makes
    /// the awaiting POST throw, and OnOKClick's catch handles that.
    /// </summary>
    public async void diagClosedLoad(bool args)
    {
        if (source != null)
        {
            source.Cancel();
        }
    }
    /// <summary>
    /// Result callback from AIDalle. It stores the lookup text it returns, and adds the image only
    /// when the file name is not empty and the bytes are not null.
    /// </summary>
    public async void diagClosedLoadD(byte[] bytes, string filename, string _lookupText)
    {
        lookupText = _lookupText;
        if (filename != "" && bytes != null)
        {
            await AddMaterial(filename, bytes);
        }
    }

    /// <summary>
    /// Camera capture path for Android and iOS; other platforms only run the limit checks and
    /// spinner handling. On iOS and Android, a non-empty file name adds the bytes to the list.
    /// </summary>
    public async void PhotoFile(Boolean isvid)
    {
       
        // Any exception in the capture paths is swallowed by the catch below. The user then sees
        // only the spinner disappear.
        try
        {
            // Cap check before any capture. For example, with two images already chosen on
            // Android, the alert is shown and the method returns before the spinner appears.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                if (images.Count() == 2)
                {
                    alertDialogs.openDialog("Limit Reached", "Max number of images is 2");
                    return;
                }
            }
            else
            {
                if (images.Count() == 4)
                {
                    alertDialogs.openDialog("Limit Reached", "Max number of images is 4");
                    return;
                }
            }


            // Shown before the platform branches. On desktop neither branch runs, so the spinner
            // is hidden again straight away at the end.
            if (spinnerObj != null)
            {
                await spinnerObj.ShowAsync();
            }

            if (OperatingSystem.IsIOS())
            {
                // The camera service is resolved from a new DI scope, which is disposed when the
                // capture finishes. The service writes the captured media into ms and returns a
                // file name; an empty or null name means nothing is added.
                using (var scope = ServiceProvider.CreateScope())
                {
                    string filename = "";
                    using (var ms = new MemoryStream())
                    {
                        if (isvid)
                        {
                            // isvid selects video capture instead of a still photo. The result is
                            // still added to images like any other item.
                            filename = await scope.ServiceProvider.GetService<ICameraServiceInterface>()
                                .startCameraVideo(ms);
                        }
                        else
                        {
                            filename = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCamera(ms);
                        }

                        if (filename != "" && filename != null)
                        {
                            await AddMaterial(filename, ms.ToArray());
                        }

                        ms.Close();
                    }
                }
            }


            if (OperatingSystem.IsAndroid())
            {
                // The Android path shows the spinner a second time (harmless if it is already
                // visible) and hides it itself once the bytes are added.
                using (var scope = ServiceProvider.CreateScope())
                {
                    string filename = "";

                    if (spinnerObj != null)
                    {
                        await spinnerObj.ShowAsync();
                    }

                    using (var ms = new MemoryStream())
                    {
                        if (isvid)
                        {
                            filename = await scope.ServiceProvider.GetService<ICameraServiceInterface>()
                                .startCameraVideo(ms);
                        }
                        else
                        {
                            filename = await scope.ServiceProvider.GetService<ICameraServiceInterface>().startCamera(ms);
                        }


                        if (ms != null)
                        {
                            // Waits one second after capture before the stream's bytes are read.
                            await Task.Delay(1000);
                        }
                        else
                        {
                            alertDialogs.openDialog("No File", "No file attached");
                            return;
                        }


                        if (filename != "" && filename != null)
                        {
                            ms.Seek(0, SeekOrigin.Begin);
                            var value = ms.ToArray();
                            await AddMaterial(filename, value);
                        }

                        if (spinnerObj != null)
                        {
                            await spinnerObj.HideAsync();
                        }

                        ms.Close();
                    }
                }
            }
        }
        catch (Exception ed)
        {
            if (spinnerObj != null)
            {
                await spinnerObj.HideAsync();
            }
        }

        if (spinnerObj != null)
        {
            await spinnerObj.HideAsync();
        }

        // Rerenders so the new entry appears in the Chosen Images list.
        StateHasChanged();
    }

    /// <summary>
    /// List.Remove takes out the first entry equal to args, then the list is rendered again without
    /// it.
    /// </summary>
    private async void removeItem(coreImagesAI args)
    {
        images.Remove(args);
        StateHasChanged();
    }

    /// <summary>
    /// Takes the display name and the raw bytes of one image. An empty name shows "No Material"; a
    /// list already holding 10 entries shows a notice and the image is dropped. New entries get use
    /// set to true.
    /// </summary>
    public async Task AddMaterial(string newSpecMat, byte[] streamContent)
    {
        if (newSpecMat.Length > 0)
        {
            if (images.Count == 10)
            {
                AlertDialogs.openDialog("Max 10 Items", "The AI will add the rest, don't worry you can also edit them later.");
            }
            else
            {
                var saveModel = new coreImagesAI();
                saveModel.name = newSpecMat;
                saveModel.streamContent = streamContent;
                saveModel.use = true;
                // Inserting at 0 keeps the newest first. For example, [A] plus B gives [B, A]. Add
                // covers the empty list, where both calls give the same result.
                if (images.Count() > 0)
                {
                    images.Insert(0, saveModel);
                }
                else
                {
                    images.Add(saveModel);
                }

                StateHasChanged();
            }
        }
        else
        {
            AlertDialogs.openDialog("No Material", "Please enter the material first.");
        }
    }

    /// <summary>
    /// Add Image handler. It shows the upload spinner, checks the platform cap, the selection and
    /// the size, then copies the chosen file into memory and hands it to AddMaterial. Each early
    /// return hides the spinner first.
    /// </summary>
    public async Task UploadFile(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        if (spinnerObjImg != null)
        {
            await spinnerObjImg.ShowAsync();
        }
        try
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                if (images.Count() == 2)
                {
                    alertDialogs.openDialog("Limit Reached", "Max number of images is 2");
                    if (spinnerObjImg != null)
                    {
                        await spinnerObjImg.HideAsync();
                    }

                    return;
                }
            }
            else
            {
                if (images.Count() == 4)
                {
                    alertDialogs.openDialog("Limit Reached", "Max number of images is 4");
                    if (spinnerObjImg != null)
                    {
                        await spinnerObjImg.HideAsync();
                    }

                    return;
                }
            }

            if (selectedFiletoUpload != null)
            {
                // 10485760 is 10 × 1024 × 1024 bytes. A file of exactly that size is already
                // rejected, because the test uses >=.
                if (selectedFiletoUpload.Size >= 10485760)
                {
                    alertDialogs.openDialog("File too large", "File must be less the 10MB in size.");
                    if (spinnerObjImg != null)
                    {
                        await spinnerObjImg.HideAsync();
                    }

                    return;
                }
            }
            else
            {
                alertDialogs.openDialog("No File", "No file attached");
                if (spinnerObjImg != null)
                {
                    await spinnerObjImg.HideAsync();
                }

                return;
            }

            using (MemoryStream MS = new MemoryStream())
            {
                currentFN = selectedFiletoUpload.Name;
                // The read limit of 1024 × 1024 × 30 bytes is higher than the 10 MB check above,
                // so that check is the one that decides. OpenReadStream throws if the file is
                // larger than the limit.
                await selectedFiletoUpload.OpenReadStream(maxAllowedSize: (1024 * 1024 * 30))
                    .CopyToAsync(MS);
                var value = MS.ToArray();
                await AddMaterial(currentFN, value);
            }
        }
        catch (Exception ex)
        {
            if (spinnerObjImg != null)
            {
                await spinnerObjImg.HideAsync();
            }
        }

        if (spinnerObjImg != null)
        {
            await spinnerObjImg.HideAsync();
        }
    }

    protected async void closeLoad()
    {
    }

    /// <summary>
    /// For each uploaded file, the bytes are read into memory and passed to
    /// ResizeHelper.ResizeImagePDF with 450 and the file's extension. Item1 of the result is posted
    /// under the field name "aiiamge", and the raw response text is stored in URL.
    /// </summary>
    public async Task OnChange(UploadChangeEventArgs args)
    {
        List<UploadFiles> stream = args.Files;
        foreach (UploadFiles file in stream)
        {
            using (MemoryStream MS = new MemoryStream())
            {
                await file.File.OpenReadStream(maxAllowedSize: (1024 * 1024 * 30)).CopyToAsync(MS);

                // CopyToAsync leaves the position at the end of the stream, so it is rewound
                // before the resize helper reads it.
                MS.Seek(0, SeekOrigin.Begin);
                var q = await ResizeHelper.ResizeImagePDF(MS, 450, Path.GetExtension(file.FileInfo.Name));

                MS.Seek(0, SeekOrigin.Begin);
                // StreamContent sends from the current position, so the result stream is rewound
                // to send all of its bytes.
                q.Item1.Seek(0, SeekOrigin.Begin);

                using (MultipartFormDataContent formData = new MultipartFormDataContent())
                {
                    StreamContent fileContent = new StreamContent(q.Item1);
                    formData.Add(fileContent, name: "aiiamge", fileName: selectedFiletoUpload.Name);

                    currentFN = selectedFiletoUpload.Name;

                    await httpService.setToken();
                    // A new token source for each request, so diagClosedLoad can cancel this POST.
                    source = new();
                    URL = await (await _httpClient.PostAsync("/UploadFilesToStorageAPIAIImage", formData, source.Token))
                        .Content.ReadAsStringAsync(source.Token);
                }
            }
        }
    }

    /// <summary>
    /// Desktop picker handler. After a 500 ms delay it keeps the picked file and enables Add Image
    /// when at least one file was chosen; otherwise it leaves Add Image disabled.
    /// </summary>
    async Task SingleUpload(InputFileChangeEventArgs e)
    {
        await Task.Delay(500);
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

        StateHasChanged();
    }

    /// <summary>
    /// Mobile picker handler. The extension test ignores case and covers .png, .jpg, .jpeg and
    /// .webp. Any other file is cleared and the Add Image button stays disabled.
    /// </summary>
    async Task SingleUploadMobile(InputFileChangeEventArgs e)
    {
        // e.File is the first chosen file. It is stored before the type check, so a rejected file
        // is briefly selected until ClearClick removes it.
        selectedFiletoUpload = e.File;
        fileName = e.File.Name;

        // GetExtension keeps the dot and ToLowerInvariant folds case. For example, "IMG_01.JPG"
        // gives ".jpg", which passes the test.
        var extension = Path.GetExtension(fileName).ToLowerInvariant();

        if(extension == ".png" || extension ==".jpg" || extension ==".jpeg" || extension == ".webp")
        {
            await Task.Delay(500);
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
        else
        {
            alertDialogs.openDialog("File type now allowed", "Only PDF's and image files are allowed.");
            isdisab = true;
            // Clears the stored selection, so the Clear button is not rendered. The input element
            // itself keeps its file, because inputFileId is not changed here.
            await ClearClick();
        }


    }

    /// <summary>
    /// Forgets the chosen file in component state only. The browser's input keeps its selection;
    /// ClearFiles adds a new key to reset that too.
    /// </summary>
    public async Task ClearClick()
    {
        selectedFiletoUpload = null;
        fileName = "";
        StateHasChanged();
    }


    /// <summary>
    /// A new key makes the next render replace the InputFile element, which resets what the browser
    /// shows as selected. ClearClick then resets the component state.
    /// </summary>
    public async void ClearFiles(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        inputFileId = Guid.NewGuid();

        await ClearClick();
    }


    void OnChangeHandler(ChangeArgs<Boolean> arg)
    {
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[1];
        StateHasChanged();
    }

    /// <summary>
    /// Scales the image to a quarter of its width and height and encodes it as JPEG at quality 60.
    /// For example, 2000 × 1000 becomes 500 × 250. The crop has the same size as the new image, and
    /// the width argument is not read. Any load or encode error returns null.
    /// </summary>
    public static MemoryStream ResizeImage(Stream imgArray, int width = 0)
    {
        try
        {
            System.IO.MemoryStream output = new System.IO.MemoryStream();
            IImageFormat format;
            using var image = Image.Load(imgArray, out format);
            var maxWidth = image.Width;
            var maxHeight = image.Height;

            // Convert.ToInt32 rounds halves to even. For example, a width of 1002 gives 250.5,
            // which becomes 250.
            image.Mutate(x => x.Resize(Convert.ToInt32(maxWidth / 4.0), Convert.ToInt32(maxHeight / 4.0)).Crop(
                new Rectangle(0, 0, Convert.ToInt32(maxWidth / 4.0), Convert.ToInt32(maxHeight / 4.0))));
            var encoderSettings = new JpegEncoder { Quality = 60 };
            image.SaveAsJpeg(output, encoderSettings);
            // The returned stream's position is at its end after saving, so a caller must rewind
            // it before reading.
            return output;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Keeps the original dimensions and only re-encodes as JPEG at quality 90. Unlike the stream
    /// overload, load and encode errors reach the caller, and the stream is returned with its
    /// position at the end.
    /// </summary>
    public static MemoryStream ResizeImage(byte[] imgArray, int width = 0)
    {
        System.IO.MemoryStream output = new System.IO.MemoryStream();
        IImageFormat format;
        using (var image = Image.Load(imgArray, out format))
        {
            var maxWidth = image.Width;
            var maxHeight = image.Height;

            image.Mutate(x => x.Resize(Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight)).Crop(new Rectangle(0,
                0,
                Convert.ToInt32(maxWidth), Convert.ToInt32(maxHeight))));
            var encoderSettings = new JpegEncoder { Quality = 90 };
            image.SaveAsJpeg(output, encoderSettings);
            return output;
        }
    }

    /// <summary>
    /// True keeps both Add Image and Clear disabled. It starts true, and only the picker handlers
    /// set it to false after accepting a file.
    /// </summary>
    private bool isdisab = true;
    /// <summary>
    /// Name of the file most recently read by UploadFile or posted by OnChange.
    /// </summary>
    public string currentFN = "";
    public string fileName = "";
    /// <summary>
    /// Despite the name, after OnOKClick it holds the description text returned by the server;
    /// OnChange stores the raw response body here.
    /// </summary>
    public string URL = "";
    public string summary = "";

    /// <summary>
    /// Continue handler, only rendered while images is not empty. It re-encodes the images off
    /// mobile, posts all of them with progress reporting, reads the description, posts each image
    /// name to the storage delete endpoint, and then either reports failure or returns the result
    /// and closes.
    /// </summary>
    private async Task OnOKClick()
    {
        if (spinnerObjAI != null)
        {
            await spinnerObjAI.ShowAsync();
        }

        await Task.Delay(1000);
        try
        {
            using (MultipartFormDataContent formData = new MultipartFormDataContent())
            {
                bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

                // This value goes to ProgressableStreamContent as its second argument, and mobile
                // passes the larger one.
                int chunks = 40096;
                if (isMobile)
                {
                    chunks = 400096;
                }

                // The per-image streams must stay open until PostAsync has finished reading them,
                // so they are collected here and closed after the POST.
                List<MemoryStream> memlist = new List<MemoryStream>();
                foreach (var ids in images)
                {
                    var img = ids;

                    
                      // Off mobile, each image is re-encoded by ResizeHelper according to its
                      // detected format: PNG, JPEG, and anything else through the WebP path, all
                      // with 1000. The result replaces streamContent in the list entry itself.
                      if (!isMobile)
                      {
                          if (detectImageType
                              .GetImageFormat(img.streamContent).ToString() == "PNG")
                          {
                              var imge = await ResizeHelper.ResizeImagePDFPng(img.streamContent, 1000, "", false);
                              imge.Item1.Seek(0, SeekOrigin.Begin);

                              img.streamContent = imge.Item1.ToArray();
                              imge.Item1.Close();
                          }
                          else if (detectImageType
                                       .GetImageFormat(img.streamContent).ToString() ==
                                   "JPEG")
                          {
                              var imge = await ResizeHelper.ResizeImagePDFJpg(img.streamContent, 1000, "", false);
                              imge.Item1.Seek(0, SeekOrigin.Begin);

                              img.streamContent = imge.Item1.ToArray();
                              imge.Item1.Close();
                          }
                          else
                          {
                              var imge = await ResizeHelper.ResizeImagePDFWebp(img.streamContent, 1000, "", false);
                              imge.Item1.Seek(0, SeekOrigin.Begin);

                              img.streamContent = imge.Item1.ToArray();
                              imge.Item1.Close();
                          }
                      }
                      
                    


                    // A fresh stream is rewound to the start so the content sends every byte of
                    // the image.
                    var ps = new MemoryStream();
                    ps.Write(img.streamContent, 0, img.streamContent.Length);
                    ps.Seek(0, SeekOrigin.Begin);

                    memlist.Add(ps);

                    // The callback may run outside the renderer's context, so closeLoad and
                    // StateHasChanged go through InvokeAsync. At 100 percent closeLoad runs, and
                    // pointerValue receives the rounded percentage.
                    var fs = new ProgressableStreamContent(new StreamContent(ps), chunks,
                        async (sent, total) =>
                        {
                            double percentage = Convert.ToDouble((sent * 100) / total);
                            if (percentage == 100)
                            {
                                await InvokeAsync(closeLoad);
                            }

                            pointerValue = Math.Round(percentage);
                            await InvokeAsync(StateHasChanged);
                        });
                    // All images share the field name "aiiamge", and each is told apart by its own
                    // file name.
                    formData.Add(content: fs, name: "aiiamge", fileName: img.name);
                }

                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                source = new();
                // The status code is not checked. The body is parsed as imageDescToPop whatever
                // the status, and a parse failure or a null body ends in the catch.
                var response = await _httpClient.PostAsync("/UploadFilesToStorageAPIAIImage", formData, source.Token);
                foreach (var hrs in memlist)
                {
                    hrs.Close();
                }

                var imgpop = await response.Content.ReadFromJsonAsync<imageDescToPop>(options);

                // Strips surrounding double quotes. For example, "\"a red car\"" becomes a red
                // car. A null desc throws and is reported by the catch as "Failed".
                URL = imgpop.desc.TrimEnd('"').TrimStart('"');
                summary = imgpop.summary?.TrimEnd('"').TrimStart('"') ?? "";
                // Posts each image name to the delete endpoint one after another. The boolean
                // reply is not used, and this runs before the "fail" check, so it happens on both
                // outcomes.
                foreach (var img in images)
                {
                    await httpService.setToken();
                    CancellationToken ct = new();
                    var options2 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var imggs = await (await _httpClient.PostAsJsonAsync<String>("/deleteAIImageDocumentFromStorage",
                            img.name, options2,
                            ct)).Content
                        .ReadFromJsonAsync<bool>(options);
                }

                // The test ignores case, so "FAIL" also matches. On failure the server's summary
                // is shown when there is one, the images are cleared, and the dialog stays open
                // without calling dialogClosed.
                if (URL.ToLower() == "fail")
                {
                    if (imgpop.summary != null && imgpop.summary != "")
                    {
                        alertDialogs.openDialog("Unable to Process", imgpop.summary);
                    }
                    else
                    {
                        alertDialogs.openDialog("Unable to Process",
                            "Unable to process your request, the image/s provided may not viable.");
                    }

                    images.Clear();
                    StateHasChanged();
                    if (spinnerObjAI != null)
                    {
                        await spinnerObjAI.HideAsync();
                    }

                    return;
                }

                // The list is cleared before the callback, so the next opening starts empty.
                images.Clear();
                dialogClosed(URL, summary, lookupText);
                
                if (spinnerObjAI != null)
                {
                    await spinnerObjAI.HideAsync();
                    
                }

                // Counts successful runs in local storage. A missing key counts as 0, so the first
                // run stores 1, and a stored 2 becomes 3.
                if (localStorage != null)
                {
                    int? id = await localStorage.GetItemAsync<int?>("hasRunImages");
                    id = id ?? 0;
                    id = id + 1;
                    await localStorage!.SetItemAsync("hasRunImages", id);
                }

                await DialogObj.HideAsync();
            }
        }
        catch (Exception ex)
        {
            AlertDialogs.openDialog("Failed", "Unknown AI error processing request");
            if (spinnerObjAI != null)
            {
                await spinnerObjAI.HideAsync();
            }
        }
    }


    /// <summary>
    /// Clears the list and starts hiding the dialog without awaiting it. An upload that is already
    /// running is not cancelled here.
    /// </summary>
    private void OnCancelClick()
    {
        images.Clear();
        DialogObj.HideAsync();
    }

    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Creates the .NET object reference once, on the first render only. The three dispose methods
    /// release it.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            //See https://docs.microsoft.com/en-us/aspnet/core/blazor/call-javascript-from-dotnet?view=aspnetcore-3.1#instance-method-call-without-json-serialization-net-to-javascript
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }

    /// <summary>
    /// Dispose the reference.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Dispose the reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    public async void Dispose()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// One static fragment shared by all three spinners. It renders SpinnerTemplates with a
    /// CubeLoader template.
    /// </summary>
    private static readonly RenderFragment SpinnerContent = spinner =>
    {
        spinner.OpenComponent<SpinnerTemplates>(0);
        spinner.AddAttribute(1, "Template", (RenderFragment)(template =>
        {
            template.OpenComponent<CubeLoader>(2);
            template.CloseComponent();
        }));
        spinner.CloseComponent();
    };

    /// <summary>
    /// The dialog starts hidden and modal, above other layers at z-index 100001, and is shown
    /// through openDialog. The sequence numbers are fixed constants that Blazor's diffing uses to
    /// match output from one render to the next, so they must stay unique and unchanged for each
    /// position in the code.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "targetChangeLogoAIIamge");
        builder.OpenComponent<SfDialog>(2);
        builder.AddAttribute(3, "ZIndex", 100001d);
        builder.AddAttribute(4, "Width", "450px");
        builder.AddAttribute(5, "Height", "98vh");
        builder.AddAttribute(6, "Visible", false);
        builder.AddAttribute(7, "IsModal", true);
        builder.AddAttribute(8, "ShowCloseIcon", false);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)BuildDialogBody);
        builder.AddComponentReferenceCapture(10, value => DialogObj = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();
        // The style block is emitted outside the dialog, so its rules, such as hidden overflow on
        // html and body, apply to the whole page while this component is on it.
        builder.AddMarkupContent(11, DialogStyles);
    }

    /// <summary>
    /// Hosts AIDalle inside the dialog and wires its result callback to diagClosedLoadD. Then it
    /// adds the header, the content, the buttons and a top-centre position.
    /// </summary>
    private void BuildDialogBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AIDalle>(20);
        builder.AddAttribute(21, "dialogClosed", new Action<byte[], string, string>(diagClosedLoadD));
        builder.AddComponentReferenceCapture(22, value => aiDalle = (AIDalle)value);
        builder.CloseComponent();

        builder.OpenComponent<DialogTemplates>(23);
        builder.AddAttribute(24, "Header", (RenderFragment)(header =>
            header.AddMarkupContent(25, "<div style=\"text-align: left;\">AI Image Recognition</div>")));
        builder.AddAttribute(26, "Content", (RenderFragment)BuildDialogContent);
        builder.CloseComponent();

        builder.OpenComponent<DialogButtons>(27);
        builder.AddAttribute(28, "ChildContent", (RenderFragment)BuildDialogButtons);
        builder.CloseComponent();

        builder.OpenComponent<DialogPositionData>(29);
        builder.AddAttribute(30, "X", "center");
        builder.AddAttribute(31, "Y", "top");
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the alert, three overlay spinners, the trial banner when not subscribed, the
    /// platform limit text, the suggestion button, the camera button on mobile, the picker, the Add
    /// Image and Clear buttons, and the list of chosen images with delete buttons.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AlertDialog>(40);
        builder.AddAttribute(41, "dialogClosed", new Action<bool>(diagClosedAlert));
        // One capture fills both alert fields, so code using either name reaches this instance.
        builder.AddComponentReferenceCapture(42, value =>
        {
            AlertDialogs = (AlertDialog)value;
            alertDialogs = AlertDialogs;
        });
        builder.CloseComponent();

        builder.OpenComponent<SfSpinner>(43);
        builder.AddAttribute(44, "ZIndex", "100003");
        builder.AddAttribute(45, "CssClass", "e-spin-overlay overlaybgbi");
        builder.AddAttribute(46, "ChildContent", SpinnerContent);
        builder.AddComponentReferenceCapture(47, value => spinnerObj = (SfSpinner)value);
        builder.CloseComponent();

        builder.OpenComponent<SfSpinner>(48);
        builder.AddAttribute(49, "Label", "Uploading Image");
        builder.AddAttribute(50, "ZIndex", "100003");
        builder.AddAttribute(51, "CssClass", "e-spin-overlay overlaybgbi");
        builder.AddAttribute(52, "ChildContent", SpinnerContent);
        builder.AddComponentReferenceCapture(53, value => spinnerObjImg = (SfSpinner)value);
        builder.CloseComponent();

        builder.OpenComponent<SfSpinner>(54);
        builder.AddAttribute(55, "ZIndex", "100003");
        builder.AddAttribute(56, "Label", "AI - Processing Images");
        builder.AddAttribute(57, "CssClass", "e-spin-overlay overlaybgbii");
        builder.AddAttribute(58, "ChildContent", SpinnerContent);
        builder.AddComponentReferenceCapture(59, value => spinnerObjAI = (SfSpinner)value);
        builder.CloseComponent();

        if (!isSub)
        {
            builder.AddMarkupContent(60,
                "<div class=\"row ml-2 mt-1 mb-3\"><span style=\"color:white\"><i class=\"fa fa-crown mr-2\" aria-hidden=\"true\"></i> Trial limited to 2 image generations.</span></div>");
        }

        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "row ml-2 mt-2 mb-3");
        // The text matches the cap checks in PhotoFile and UploadFile: 2 on iOS and Android, 4
        // elsewhere.
        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
        {
            builder.AddMarkupContent(63,
                "<span style=\"color:white;font-weight: 500;\">Maximum of 2 images, web application allows 4.</span>");
        }
        else
        {
            builder.AddMarkupContent(64, "<span style=\"color:white;font-weight: 500;\">Maximum of 4 images.</span>");
        }
        builder.CloseElement();

        builder.OpenElement(65, "div");
        builder.AddAttribute(66, "class", "row ml-2 mt-2 mb-3 mr-1");
        builder.OpenComponent<SfButton>(67);
        builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => suggestionns()));
        builder.AddAttribute(69, "CssClass", "e-success mr-2 extrw");
        builder.AddAttribute(70, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(71, "<i class=\"fa-duotone fa-sparkles mr-3\"></i>Suggest Images (BETA)")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(72,
            "<div class=\"row ml-2 mt-2 mb-3\"><span style=\"color:white;font-weight: 500; font-size:medium\">or</span></div>");

        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
        {
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "row ml-2 mt-2 mb-3");
            builder.OpenComponent<SfButton>(75);
            builder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PhotoFile(false)));
            builder.AddAttribute(77, "CssClass", "e-info e-large mr-2");
            builder.AddAttribute(78, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(79, "<i class=\"far fa-camera fa-2x\" style=\"margin-top: 8px;\"></i>")));
            builder.CloseComponent();
            builder.CloseElement();
        }

        // Mobile accepts MIME types and desktop accepts file extensions. Each variant has its own
        // change handler, and both share the inputFileId key so ClearFiles can reset either one.
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "row ml-1 mt-2 mb-3 mr-2");
            builder.OpenComponent<InputFile>(82);
            builder.AddAttribute(83, "class", "input-group-text ml-1");
            builder.AddAttribute(84, "id", "logoupload");
            builder.AddAttribute(85, "accept", "image/jpeg, image/png, image/webp");
            builder.AddAttribute(86, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, SingleUploadMobile));
            builder.SetKey(inputFileId);
            builder.AddComponentReferenceCapture(87, value => inpFile = (InputFile)value);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "row ml-1 mt-2 mb-3 mr-2");
            builder.OpenComponent<InputFile>(90);
            builder.AddAttribute(91, "id", "logoupload");
            builder.AddAttribute(92, "class", "input-group-text ml-1");
            builder.AddAttribute(93, "accept", ".png,.jpg,.jpeg,.webp");
            builder.AddAttribute(94, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, SingleUpload));
            builder.SetKey(inputFileId);
            builder.AddComponentReferenceCapture(95, value => inpFile = (InputFile)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "class", "row ml-2 mt-2 mb-3");
        builder.OpenElement(102, "div");
        builder.OpenComponent<SfButton>(103);
        builder.AddAttribute(104, "id", "uploadfileButLogo");
        builder.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadFile));
        // isdisab is read at render time, so every handler that changes it calls StateHasChanged.
        builder.AddAttribute(106, "Disabled", isdisab);
        builder.AddAttribute(107, "CssClass", "e-success");
        builder.AddAttribute(108, "ChildContent", (RenderFragment)(content => content.AddContent(109, "Add Image")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(110, "div");
        builder.AddAttribute(111, "class", "ml-2");
        // The Clear button exists only while a file is held in selectedFiletoUpload.
        if (selectedFiletoUpload != null)
        {
            builder.OpenComponent<SfButton>(112);
            builder.AddAttribute(113, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFiles));
            builder.AddAttribute(114, "Disabled", isdisab);
            builder.AddAttribute(115, "CssClass", "e-warning e-outline");
            builder.AddAttribute(116, "ChildContent", (RenderFragment)(content => content.AddContent(117, "Clear")));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();

        if (images != null && images.Count() > 0)
        {
            builder.AddMarkupContent(120,
                "<div class=\"row ml-3 mt-1 mb-2\"><span style=\"color:white\">Chosen Images</span></div>");

            // Each row's delete button captures its own image, so removeItem removes exactly the
            // entry shown in that row.
            foreach (var image in images)
            {
                builder.OpenElement(121, "div");
                builder.AddAttribute(122, "class", "row ml-2 mt-1 pr-2 mb-1 rowCSSsX");
                builder.AddAttribute(123, "style", "width:100%");

                builder.OpenElement(124, "div");
                builder.AddAttribute(125, "class", "col mt-1 pl-2 pt-1");
                builder.AddAttribute(126, "style",
                    "color:white;justify-content: left;text-align: left;overflow: hidden;text-overflow: ellipsis; white-space: nowrap;");
                builder.OpenElement(127, "span");
                builder.AddContent(128, image.name);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(129, "div");
                builder.AddAttribute(130, "class", true);
                builder.AddAttribute(131, "style", "text-align: right;padding-right:2px;");
                builder.OpenComponent<SfButton>(132);
                builder.AddAttribute(133, "class", "e-danger");
                builder.AddAttribute(134, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => removeItem(image)));
                builder.AddAttribute(135, "ChildContent", (RenderFragment)(content =>
                    content.AddMarkupContent(136, "<i class=\"fa fa-trash\" aria-hidden=\"true\"></i>")));
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }
        }
    }

    /// <summary>
    /// Cancel is always shown. Continue appears only when images is not empty, so OnOKClick is not
    /// reachable from this UI with an empty list.
    /// </summary>
    private void BuildDialogButtons(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogButton>(140);
        builder.AddAttribute(141, "Content", "Cancel");
        builder.AddAttribute(142, "CssClass", "e-warning e-outline ml-2 mt-2");
        builder.AddAttribute(143, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
        builder.CloseComponent();

        if (images != null && images.Count() > 0)
        {
            builder.OpenComponent<DialogButton>(144);
            builder.AddAttribute(145, "Content", "Continue");
            builder.AddAttribute(146, "IsPrimary", true);
            builder.AddAttribute(147, "CssClass", "e-success ml-3 mt-2");
            builder.AddAttribute(148, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Page-level CSS added by BuildRenderTree. overlaybgbi and overlaybgbii give the spinner
    /// overlays a fixed black background, and extrw makes the suggestion button nearly full width.
    /// </summary>
    private const string DialogStyles = @"<style>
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

    .extrw{
        width:99%;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }


    .overlaybgbi {
        background-color: black !important;
        height: 110%;
        position: fixed;
    }

    .overlaybgbii {
        background-color: black !important;
        height: 110%;
        position: fixed;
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
    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
    }
    td {
        padding: 4px;
    }
</style>";
}
