/*
 * A Blazor dialog component that shows the current company logo and lets a user pick an image,
 * resize it and upload it as the new logo. openDialog first fetches the logo through LoadImage,
 * which turns the returned base64 bytes into a data URL in LogoImage. SingleUpload and
 * SingleUploadMobile store the chosen file and enable the upload action. UploadFile then checks
 * the size, resizes the image through ResizeHelper, posts it as multipart form data with progress
 * shown in pointerValue, and reloads the logo. The CancellationTokenSource in source is shared
 * between the upload methods and diagClosedLoad, which cancels the latest upload.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using RestSharp.Extensions;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using System.Collections.Concurrent;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using static mibetix.shared.ModelsEx.HttpService;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using System.Text.Json;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/Admin/AdminPages")]
    public partial class CompanyChangeLogo : IDisposable, IAsyncDisposable
    {
         /// <summary>
         /// Created once on the first render and released by Dispose, DisposeAsync or DisposeOld.
         /// </summary>
         DotNetObjectReference<CompanyChangeLogo>? ObjectReference;

         public DialogButton OkBtn = new DialogButton { Content = "Close", IsPrimary = true };
         public DialogButton CancelBtn = new DialogButton { Content = "No" };
         /// <summary>
         /// Both default to "center"; OnChangeHandler overwrites them from the split string form of
         /// a change value.
         /// </summary>
         public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// Holds a complete data URL for the logo; it stays empty until LoadImage receives non-null
        /// byteData, and keeps its previous value when a later load returns nothing.
        /// </summary>
        public string LogoImage = "";
        public bool Checked { get; set; } = true;

        private List<imageFile> filesBase64 = new List<imageFile>();

        private SfDialog DialogObj;
        /// <summary>
        /// Upload progress as a whole percentage from 0 to 100, written by the progress callback in
        /// UploadFile.
        /// </summary>
        double pointerValue = 1;
        private AlertDialog alertDialogs;

        [Inject] HttpService httpService { set; get; }
        [Inject] HttpClient _httpClient { get; set; } = default!;
        /// <summary>
        /// ClearFiles assigns a fresh value here before clearing the selected file.
        /// </summary>
        Guid inputFileId = Guid.NewGuid();

        /// <summary>
        /// Starts true and becomes false only when a selection event reports at least one file.
        /// </summary>
        bool isdisab = true;
        /// <summary>
        /// Replaced by each upload in UploadFile and OnChange, so diagClosedLoad cancels only the
        /// most recent request.
        /// </summary>
        CancellationTokenSource? source;
        public InputFile inpFile;
        public string fileName = "";
        
        private FileLoadingDialog LoadingDialogs;

        /// <summary>
        /// Invoked with true by OnOKClick after the dialog has been hidden.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; } = default!;
        private SfSpinner spinnerObj;
        public IBrowserFile? selectedFiletoUpload;


        /// <summary>
        /// The logo is loaded before the dialog is shown, so the first render already has the
        /// image. LoadImage catches its own exceptions, so the dialog opens even when the load
        /// fails.
        /// </summary>
        public async void openDialog()
        {
            await LoadImage();
            await DialogObj.ShowAsync();
        }
        /// <summary>
        /// Returns false if any step throws and true otherwise, including when the response or its
        /// byteData is null, in which case LogoImage is left unchanged.
        /// </summary>
        public async Task<bool> LoadImage()
        {
            try
            {
                await httpService.setToken();
                // A default CancellationToken never signals cancellation, so this request cannot
                // be aborted.
                var content = new CancellationToken();




                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The response body is deserialized as publicCompanyLogoImageFiles using the same
                // options; ReferenceHandler.Preserve lets the reader resolve $id and $ref
                // metadata.
                var responsekink = await (await _httpClient.PostAsJsonAsync("/GetCompanyLogo", options, content)).Content.ReadFromJsonAsync<publicCompanyLogoImageFiles>(options);
                if (responsekink != null)
                {
                    if (responsekink.byteData != null)
                    {

                        var imagebytes = Convert.FromBase64String(responsekink.byteData);
                        // Only a format string of exactly "PNG" gets the image/png prefix; every
                        // other result, including an unrecognised format, is labelled image/jpg.
                        if (imagebytes.GetImageFormat().ToString() == "PNG")
                        {
                            LogoImage = "data:image/png;base64," + Convert.ToBase64String(imagebytes);
                        }
                        else
                        {
                            LogoImage = "data:image/jpg;base64," + Convert.ToBase64String(imagebytes);
                        }
                    }
                }
                // Requests a re-render so the markup picks up the new LogoImage.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        public async void diagClosedAlert(bool args)
        {
        }
        void ProgressingHandler(ProgressEventArgs args)
        {
        }
        /// <summary>
        /// For each file, the content is copied into a local file named after the upload, resized
        /// with the width argument 450, sent as a JSON byte array by PUT to /SetCompanyLogo, and
        /// followed by a logo reload.
        /// </summary>
        async void OnChangeold(UploadChangeEventArgs args)
        {


            foreach (var file in args.Files)
            {
                var filename = file.FileInfo.Name ?? "";
                var filestream = new FileStream(filename, FileMode.Create, FileAccess.Write);
             
                await file.File.OpenReadStream(long.MaxValue).CopyToAsync(filestream);
              



                if (file != null)
                {
                  

                    var bytes = filestream.ReadAsBytes();

                    filestream.Close();



                    var test = await ResizeHelper.ResizeImagePDF(bytes, 450, Path.GetExtension(file.FileInfo.Name));

                    var fileToSave = test.Item1.ToArray();
                    test.Item1.Close();
                   


                    await httpService.setToken();
                    var contenty = new CancellationToken();




                    var optionsy = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var newaccount = await (await _httpClient.PutAsJsonAsync<byte[]>("/SetCompanyLogo", fileToSave, optionsy, CancellationToken.None)).Content.ReadFromJsonAsync<bool>(optionsy);


                    await LoadImage();

                }
                else
                {
                    alertDialogs.openDialog("Invalid File", "File is invalid please try again.");
                }

            }

        }

        /// <summary>
        /// Closes the loading dialog and cancels the current upload; UploadFile catches the
        /// resulting cancellation and then reloads the logo.
        /// </summary>
        public async void diagClosedLoad(bool args)
        {
            LoadingDialogs.closeDialog();
            if(source != null)
            {
                source.Cancel();
            }
        }

        public async void UploadFile(MouseEventArgs args)
        {

            if (selectedFiletoUpload != null)
            {
                // 5242880 is 5 × 1024 × 1024 bytes, and the comparison is strict, so a file of
                // exactly 5 MiB is rejected.
                if (selectedFiletoUpload.Size < 5242880)
                {

                    LoadingDialogs.openDialog(selectedFiletoUpload.Name, 1, 1);




                    // Waits one second after opening the loading dialog before the file is read.
                    await Task.Delay(1000);


                }
                else
                {
                    alertDialogs.openDialog("File too large", "File must be less the 5MB in size.");
                    return;
                }
            }
            else
            {
                alertDialogs.openDialog("No File", "No file attached");
                return;
            }





            using (var MS = new MemoryStream())
            {
                // The read limit of 1024 × 1024 × 30 bytes is far above the 5 MiB check, so that
                // earlier check is what limits the size.
                await selectedFiletoUpload.OpenReadStream(1024 * 1024 * 30).CopyToAsync(MS);
                // Rewinds the buffer so ResizeHelper reads the image from its first byte.
                MS.Seek(0, SeekOrigin.Begin);

                var resized = await ResizeHelper.ResizeImagePDF(MS, 450, Path.GetExtension(selectedFiletoUpload.Name));
                MS.Seek(0, SeekOrigin.Begin);

                // The resized stream is rewound so the request body starts at the beginning of the
                // image.
                resized.Item1.Seek(0, SeekOrigin.Begin);

                var isMobile = OperatingSystem.IsIOS() || OperatingSystem.IsAndroid();

                using (var formData = new MultipartFormDataContent())
                {
                    // The buffer size passed to ProgressableStreamContent is 40096, or 400096 on
                    // iOS and Android.
                    int bufferSize = 40096;
                    if (isMobile) {
                        bufferSize = 400096;
                    }


                    var fileContent = new ProgressableStreamContent(new StreamContent(resized.Item1), bufferSize,
                        async (sent, total) => {
                      
                            // For example, with sent 20048 and total 80192 the percentage is
                            // 2004800 / 80192 = 25.
                            double percentage = Convert.ToDouble(sent * 100 / total);

                            
                            
                            // At 100 percent, closeLoad is scheduled on the renderer, and it waits
                            // a further second before closing the loading dialog.
                            if(percentage == 100)
                            {
                                await InvokeAsync(() => closeLoad());
                            }
                            
                            
                        
                            pointerValue = Math.Round(percentage, 0);
                            await Task.Delay(100);
                             // The callback may run outside the renderer's synchronization
                             // context, so the re-render is requested through InvokeAsync after a
                             // 100 ms pause.
                             await InvokeAsync(() => StateHasChanged());
                        });
                    // The image travels in the form field "logo" under the file's original name.
                    formData.Add(fileContent, "logo", selectedFiletoUpload.Name);

                    await httpService.setToken();




                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    source = new CancellationTokenSource();
                    try
                    {
                        // Any failure, including cancellation from diagClosedLoad, is caught, so
                        // the loading dialog is still closed and the logo reloaded.
                        var savedFile = await (await _httpClient.PostAsync("/SetCompanyLogoStr", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);
                    }
                    catch (Exception)
                    {
                    }

                    if (LoadingDialogs != null)
                    {
                     await LoadingDialogs.closeDialog();
                    }
                    await LoadImage();
                }
            }
        }
        /// <summary>
        /// Waits one second before closing, so the loading dialog stays visible briefly after the
        /// progress reaches 100 percent.
        /// </summary>
        protected async void closeLoad()
        {

            await Task.Delay(1000);
            await LoadingDialogs.closeDialog();

        }

        /// <summary>
        /// Follows the same resize-and-post path as UploadFile for each file, but without a size
        /// check, progress reporting or exception handling, so failures reach the caller.
        /// </summary>
        public async Task OnChange(UploadChangeEventArgs args)
        {
          
            
            var uploadedFiles = args.Files;



            foreach (var file in uploadedFiles)
            {


                using (var MS = new MemoryStream())
                {
                    await file.File.OpenReadStream(1024 * 1024 * 30).CopyToAsync(MS);
                    MS.Seek(0, SeekOrigin.Begin);

                    var resized = await ResizeHelper.ResizeImagePDF(MS, 450, Path.GetExtension(file.FileInfo.Name));
                    MS.Seek(0, SeekOrigin.Begin);

                    resized.Item1.Seek(0, SeekOrigin.Begin);

                    var isMobile = OperatingSystem.IsIOS() || OperatingSystem.IsAndroid();

                    using (var formData = new MultipartFormDataContent())
                    {
                        var fileContent = new StreamContent(resized.Item1);

                      

                        formData.Add(fileContent, "logo", file.File.Name);

                        await httpService.setToken();




                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        source = new CancellationTokenSource();
                        var savedFile = await (await _httpClient.PostAsync("/SetCompanyLogoStr", formData, source.Token)).Content.ReadFromJsonAsync<bool>(options);


                        await LoadImage();


                    }
                }
            }



        }
        /// <summary>
        /// Stores the picked file and its name, then waits 500 ms before enabling the upload action
        /// when FileCount is above zero.
        /// </summary>
        private async Task SingleUpload(InputFileChangeEventArgs e)
        {
            selectedFiletoUpload = e.File;
            fileName = e.File.Name;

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
        private async Task SingleUploadMobile(InputFileChangeEventArgs e)
        { 

            selectedFiletoUpload = e.File;

            fileName = e.File.Name;

            var typee = System.IO.Path.GetExtension(fileName);
            // The extension comparison is case-sensitive, so "logo.PNG" is rejected while
            // "logo.png" passes.
            if (typee == ".png" || typee == ".jpg" || typee == ".jpeg")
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
                // Rejected files are removed through ClearClick, with the upload action left
                // disabled.
                await ClearClick();
            }
        }
        /// <summary>
        /// Resets the selection and name only; isdisab keeps whatever value it had.
        /// </summary>
        public async Task ClearClick()
        {
            selectedFiletoUpload = null;
            fileName = "";

            StateHasChanged();
        }

        public async void ClearFiles(MouseEventArgs args)
        {
            
            inputFileId = Guid.NewGuid();
            await ClearClick();

        }
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // The value's string form is split on spaces: the first part goes to Xvalue and a
            // second part, if present, to Yvalue. A bool value gives "True" or "False", which has
            // no space, so only Xvalue changes.
            var parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            if (parts.Length > 1)
            {
                Yvalue = parts[1];
            }
            StateHasChanged();
        }
        /// <summary>
        /// Scales the image to a quarter of each dimension, for example 1600×1200 to 400×300, crops
        /// to that same full area, and re-encodes it as JPEG at quality 60. Returns null if loading
        /// or encoding throws. The returned stream's position is left at its end after writing.
        /// </summary>
        public static MemoryStream ResizeImage(Stream imgArray, int width = 0)
        {


            try
            {






                MemoryStream memoryStreamSave = new MemoryStream();

                using (var image = SixLabors.ImageSharp.Image.Load(imgArray, out var format))
                {
                    var opts = new ResizeOptions();
                    double getMaxWidth = image.Width;
                    double getMaxHeight = image.Height;
                    image.Mutate(x => x
                     .Resize(Convert.ToInt32(getMaxWidth / 4), Convert.ToInt32(getMaxHeight / 4))
                     .Crop(new SixLabors.ImageSharp.Rectangle(0, 0, Convert.ToInt32(getMaxWidth / 4), Convert.ToInt32(getMaxHeight / 4))));

                    image.SaveAsJpeg(memoryStreamSave, new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder()
                    {
                        Quality = 60
                    });

                }
                return memoryStreamSave;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps the original dimensions and re-encodes as JPEG at quality 90. It has no try block,
        /// so an unreadable image throws to the caller.
        /// </summary>
        public static MemoryStream ResizeImage(byte[] imgArray, int width = 0)
        {

            MemoryStream memoryStreamSave = new MemoryStream();


            using (var image = SixLabors.ImageSharp.Image.Load(imgArray, out var format))
            {
                var opts = new ResizeOptions();

                var getMaxWidth = image.Width;
                var getMaxHeight = image.Height;
                image.Mutate(x => x
                 .Resize(Convert.ToInt32(getMaxWidth), Convert.ToInt32(getMaxHeight))
                 .Crop(new SixLabors.ImageSharp.Rectangle(0, 0, Convert.ToInt32(getMaxWidth), Convert.ToInt32(getMaxHeight))));

                image.SaveAsJpeg(memoryStreamSave, new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder()
                {
                    Quality = 90
                });

            }
            return memoryStreamSave;
        }





        private async void OnOKClick()
        {
            await this.DialogObj.HideAsync();
            dialogClosed(true);
        }

        /// <summary>
        /// Starts hiding the dialog without awaiting it and, unlike OnOKClick, does not call
        /// dialogClosed.
        /// </summary>
        private void OnCancelClick()
        {
            this.DialogObj.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {



        }
        /// <summary>
        /// The reference is created only on the first render, so later renders reuse the same one.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }


        }
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


         /// <summary>
         /// Releases the same reference as Dispose, so either disposal path frees it.
         /// </summary>
         public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

         public void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
