/*
 * Shows a dialog where a user types a description of works and an optional style, asks the OpenAI
 * image generation service for a picture of the finished result, and lets the user choose one to
 * hand back to the owner through the dialogClosed callback. openDialog sets the header, content
 * and description and then shows the dialog. generateImages calls GetDalleImages for a URL and a
 * name, downloads the image bytes and adds the result to retData. pickImage returns the chosen
 * image and hides the dialog. The dispose methods clear the shared lists and release the .NET
 * object reference created on first render.
 */
using System;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using System.Text.Json.Serialization;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Web;
using System.Text.Json;
using Syncfusion.Blazor.RichTextEditor;
using static mibetix.shared.ModelsCore.AIDataObjectsDali;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Notifications;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/AIDalle")]
    public partial class AIDalle : Microsoft.AspNetCore.Components.ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created in OnAfterRenderAsync on the first render and released by both dispose methods.
        /// </summary>
        private DotNetObjectReference<AIDalle>? ObjectReference;
        SfDialog DialogObjLoad;
        public List<string> toolBarForSpare = new List<string>();
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        SfGrid<SpareDropdownValues> spareDataGrid;
        public List<SpareDropdownValues> entityData { get; set; }
        public bool hasLookup = false;
        public bool hasStyle = false;
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        SfSpinner? SpinnerObj;

        /// <summary>
        /// Receives the image bytes, the image name and the description text. CloseAlert passes
        /// null and two empty strings, so a handler should test the bytes for null before using
        /// them.
        /// </summary>
        [Parameter] public Action<byte[], string, string> dialogClosed { get; set; }
        private AlertDialog alertDialogs;

        // Dialog Header Name
        public string titleHeader = "Alert";
        // Dialog Content Text
        public string contentText = "";

        public async void openDialog(string _titleHeader, string _contentText, string _lookupText)
        {
            // An empty header falls back to "Alert", so the dialog never shows a blank title.
            if (_titleHeader != "") { titleHeader = _titleHeader; } else { titleHeader = "Alert"; }
            if (_contentText != "") { contentText = _contentText; } else { contentText = ""; }
            // The description is copied in while the current one is empty, so text already typed
            // survives a second call to openDialog.
            if (lookupText == "") { lookupText = _lookupText; }
            await DialogObjLoad.ShowAsync();

        }


        public async void closeDialog() { await DialogObjLoad.HideAsync(); }

        /// <summary>
        /// The value's text is split on spaces: the first token becomes Xvalue and a second token,
        /// if there is one, becomes Yvalue. A single token leaves Yvalue at its previous value.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<Boolean> arg)
        {
            string[] parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            if (parts.Length > 1) { Yvalue = parts[1]; }
            this.StateHasChanged();
        }

        public async void CloseAlert(MouseEventArgs args)
        {
            // Reports a cancel to the owner before the dialog is hidden.
            dialogClosed(null,"","");
            await DialogObjLoad.HideAsync();
        }
        /// <summary>
        /// Generated images, newest first, each holding the image URL, its name and the downloaded
        /// bytes.
        /// </summary>
        List<dalleImageSendData> retData = new List<dalleImageSendData>();
        public string lookupText = "";
        public string styleText = "";
        private async void afterLookup()
        {
            // Sets hasLookup after a non-empty description. Clearing the text later does not reset
            // the flag.
            if (lookupText != "")
            {
                this.hasLookup = true;
                StateHasChanged();
            }
        }
        private async void afterStyle()
        {
            if (styleText != "")
            {
                this.hasStyle = true;
                StateHasChanged();
            }
        }
        private async void generateImages() 
        {
            try
            {
                // Checks the description before the spinner appears, so a missing description
                // never leaves the spinner running.
                if (lookupText == "") 
                {
                    alertDialogs.openDialog("Missing Description", "Description of works must be completed.");
                    return;
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                var im1 = await GetDalleImages();
                if (im1 != null)
                {
                    dalleImageSendData imd = new dalleImageSendData();
                    imd.url = im1.Item1;
                    // The image is downloaded right away and its bytes are kept with the entry, so
                    // picking it later needs no further request.
                    byte[] bytesIm = await ImageUrlToBase(im1.Item1);
                    imd.name = im1.Item2;
                    imd.bytes = bytesIm;

                    // Inserting at index zero keeps the latest result at the top of the list.
                    retData.Insert(0, imd);
                }
                else {
                    alertDialogs.openDialog("AI Not Working Right Now", "We're unable to generate images please come back later.");
                    this.StateHasChanged();
                    return; 
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
                
            }
            catch (Exception ex) {
                // Any failure in the request or the download ends here. The spinner is hidden and
                // an alert is shown.
                alertDialogs.openDialog("AI Not Working Right Now", "We're unable to generate images please come back later.");
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            this.StateHasChanged();
        }

        private async void closeImages()
        {
            
        }
        public async void diagClosedAlert(bool args) {
            this.StateHasChanged();
        }

        private async void pickImage(byte[] bytes, string name, dalleImageSendData args) {
            // Removes the chosen entry so it no longer appears in the list after the dialog
            // closes.
            retData.Remove(args);
            #pragma warning disable CS8604 // Possible null reference argument.
            // Passes the current description as the third argument, so the owner can store it
            // alongside the image.
            dialogClosed(bytes, name, lookupText);
            #pragma warning restore CS8604 // Possible null reference argument.
            this.StateHasChanged();

            await DialogObjLoad.HideAsync();

        }

        /// <summary>
        /// Fetches the whole response body at the URL as a byte array. The code applies no
        /// encoding, and a failed request throws to the caller.
        /// </summary>
        public static async Task<byte[]> ImageUrlToBase(string imageUrl)
        {
            using(HttpClient httClient = new HttpClient())
            {
                return await httClient.GetByteArrayAsync(imageUrl);
            }
        }

        public async Task<Tuple<string, string>> GetDalleImages()
        {
            int currentUnit = 0;
            try
            {
                // Asks for one image of 1024x1024 pixels from the dall-e-3 model.
                GPT4RequestDali i = new GPT4RequestDali();
                i.model = "dall-e-3";
                i.n = 1;
                i.size = "1024x1024";
                // With no style given, the prompt says "modern". Either prompt asks the service to
                // put a name for the image in square brackets, which the parsing below looks for.
                if (styleText == "") { i.prompt = "Act as if you are a home remodeler, show a completed image for - " + lookupText + ". In a modern style. display result as photo realistic image. Show only photographic imagery. Always return a name for the image surrounded by []"; }
                else { i.prompt = "Act as if you are a home remodeler, show a completed image for - " + lookupText + ". In a " + styleText + " style. display result as photo realistic image. Show only photographic imagery. Always return a name for the image surrounded by []"; }
                string jsonRequestToGTP4 = System.Text.Json.JsonSerializer.Serialize(i);

                // Sets a five-minute timeout because image generation can take a long time. A
                // timeout raises an exception, which the catch block below handles.
                var httpClient = new HttpClient()
                {
                    Timeout = new TimeSpan(0, 5, 0),
                    DefaultRequestHeaders =
                    {
                        Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", "YOUR_OPENAI_API_KEY"),
                    }
                };
                
                var content = new StringContent(jsonRequestToGTP4, System.Text.Encoding.UTF8, "application/json");

                var result = await httpClient.PostAsync("https://api.openai.com/v1/images/generations", content);
                string res = await result.Content.ReadAsStringAsync();
                var aresult = JsonSerializer.Deserialize<RootObjectGPT4Dali>(res);
                Console.WriteLine("desc");
                // A response without a data array, such as an error body, skips the parsing and
                // falls through to the empty result.
                if (aresult != null && aresult.data != null)
                {
                    List<DataGTP4> retObj = aresult.data;
                    JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.WriteAsString,
                        ReadCommentHandling = JsonCommentHandling.Skip,
                        AllowTrailingCommas = true,
                    };
                    // Only the first image is used, which matches the request for one image.
                    string imageUrl = retObj.FirstOrDefault().url;
                    string imageDescription = retObj.FirstOrDefault().revised_prompt;
                    string retName = "";

                    // Takes the text between the first "[" and the last "]" of revised_prompt. For
                    // example, "A bright kitchen [\"Sunlit Kitchen\"]" gives start just after the
                    // "[", and after the quotes are trimmed the name is Sunlit Kitchen.
                    if(imageDescription.Split('[').Count() > 1 && imageDescription.Split('[')[1] != null)
                    {
                        int start = imageDescription.IndexOf("[") + "[".Length;
                        int end = imageDescription.LastIndexOf("]");
                        retName = imageDescription.Substring(start, end - start).TrimStart('\n').TrimStart('\r').TrimStart('\"').TrimEnd('\"');
                    }
                    currentUnit += 1;
                    // When the description has no bracketed name, the default name "AI Image" is
                    // used.
                    if(retName == "") { retName = "AI Image"; }
                    return new Tuple<string, string>(imageUrl, retName);
                }
                else
                {
                    currentUnit += 1;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Returns two empty strings for an exception or a response without data, rather than
            // null.
            return new Tuple<string, string>("","");
        }

        protected override async Task OnInitializedAsync()
        {

        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs only on the first render, so one reference exists for the component's
                // lifetime.
                ObjectReference = DotNetObjectReference.Create(this);
                this.CanRender = true;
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
        /// Does the same cleanup as Dispose. Clearing the lists and disposing the reference do no
        /// harm if run a second time, so either disposal path can run first.
        /// </summary>
        public  async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Synchronous counterpart of DisposeAsync. Collections that were never assigned are
        /// skipped by the null checks.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
    }
}
