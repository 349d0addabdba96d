/*
 * Lists one order's plan documents in a dialog, each with the thumbnail of its first page, and
 * uploads more. openDialog stores the order id and the caller's context in fields and loads the
 * plans before showing the dialog. Upload adds documents and then reloads. Close passes the stored
 * context and the upload flag to dialogClosed, so openDialog must have run first.
 */
namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Syncfusion.Blazor.Popups;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.ModelsEx;

    /// <summary>
    /// The plans of an estimate (its picture documents, as the take-off reads them) with an upload of more.
    /// dialogClosed gets (fromStart, the line, whether anything was uploaded, measure only).
    /// </summary>
    public partial class PlansDialog<T> : ComponentBase
    {
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [Parameter] public Action<bool, long?, bool, bool> dialogClosed { get; set; }

        private SfDialog DialogObj;
        private List<(string Name, string Thumb)> Plans = new();
        private long orderID;
        private bool fromStart;
        private long? quoteItemID;
        private bool uploadedAnything;
        private bool uploading;

        /// <summary>
        /// Clears uploadedAnything so that uploads from an earlier opening are not reported again.
        /// The plans load before ShowAsync, so the dialog opens already filled.
        /// </summary>
        public async void openDialog(long _orderID, bool _fromStart, long? _quoteItemID, bool isOrder, bool isInvoice, bool isJob)
        {
            orderID = _orderID;
            fromStart = _fromStart;
            quoteItemID = _quoteItemID;
            uploadedAnything = false;
            await setPlans();
            await DialogObj.ShowAsync();
        }

        public async void triggerRefresh()
        {
            await setPlans();
        }

        private async Task setPlans()
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            await httpService.setToken();
            // Asks for at most 1000 documents of the order, so any beyond that are not listed.
            var args = new getOrdersPlanDocumentsModel { ParentID = orderID, MaxResults = 1000, isImage = false };
            var docs = await (await _httpClient.PostAsJsonAsync("/SearchOrderPlanDocuments", args, options)).Content.ReadFromJsonAsync<List<Documents>>(options);
            var plans = new List<(string, string)>();
            foreach (var doc in docs)
            {
                // Sends one request per document, awaited in turn, so n documents cost n+1 round
                // trips. The thumbnail with the lowest pageN is used, and a document with no
                // thumbnails gets a null Thumb.
                var thumbs = await _httpClient.GetFromJsonAsync<List<thumbFiles>>("/getPlansThumbsForDocument?docID=" + doc.DocumentID, options);
                plans.Add((doc.Name, thumbs?.OrderBy(x => x.pageN).FirstOrDefault()?.byteData));
            }
            Plans = plans;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>Each picked picture becomes a document of the estimate (as the Documents tab makes one), then its bytes are sent.</summary>
        private async Task Upload(InputFileChangeEventArgs e)
        {
            uploading = true;
            // Takes up to ten picked files, and picking more makes GetMultipleFiles throw. Each
            // file is read whole into memory, and OpenReadStream throws for a file over 50 MiB.
            foreach (var file in e.GetMultipleFiles(10))
            {
                using var ms = new MemoryStream();
                await file.OpenReadStream(50 * 1024 * 1024).CopyToAsync(ms);
                string ext = Path.GetExtension(file.Name);
                var doca = new addDocAzureRetData { fileSize = ms.Length, baseEntity = nameof(Orders), name = file.Name, description = file.Name, ext = ext, isPlan = true, entityID = orderID.ToString() };
                await httpService.setToken();
                var created = await (await _httpClient.PostAsJsonAsync("/CreateAndAddDocumentAzure", doca)).Content.ReadFromJsonAsync<addDocAzureRetRetData>();
                // A data value of -1 means no document was made, so that file is not uploaded and
                // cannot set the flag.
                if (created.data == -1) { continue; }
                // CopyToAsync leaves the position at the end of the stream; without this rewind
                // the upload would send no bytes.
                ms.Seek(0, SeekOrigin.Begin);
                using var formData = new MultipartFormDataContent();
                // The sent file is named with the new document id plus the original extension; for
                // example, id 42 and "plan.png" give "42.png".
                formData.Add(new StreamContent(ms), file.Name, created.data + ext);
                if (await (await _httpClient.PostAsync("/UploadFilesToStorageAPIImage", formData)).Content.ReadFromJsonAsync<bool>())
                {
                    uploadedAnything = true;
                }
            }
            uploading = false;
            await setPlans();
        }

        private async Task Close(bool measureOnly)
        {
            await DialogObj.HideAsync();
            dialogClosed?.Invoke(fromStart, quoteItemID, uploadedAnything, measureOnly);
        }
    }
}
