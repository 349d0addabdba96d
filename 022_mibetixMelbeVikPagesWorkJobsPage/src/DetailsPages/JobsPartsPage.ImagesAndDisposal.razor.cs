/*
 * Loads thumbnails from the storage API into the page and empties the page's lists on teardown.
 * Both download methods fetch the thumbnail stored under a document's ID, turn the body into a
 * base64 JPEG data URL, and re-render the page. The trace method stores that URL on the document,
 * and the other stores it on the stock selection. The disposal methods clear the same collections,
 * and the async one first disposes JSscreen when it is set.
 */
using MatBlazor;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Navigations;
using HttpClient = System.Net.Http.HttpClient;
using Syncfusion.XlsIO;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Dynamic;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using System.Net;
using System.Linq.Expressions;
using mibetix.Global;
using Color = System.Drawing.Color;
using System.Net.Http.Json;
using System.Transactions;
using Syncfusion.Blazor.Calendars;
using Microsoft.AspNetCore.Http.Extensions;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public partial class JobsPartsPage : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this page in the process rather than
        /// held per page.
        /// </summary>
        private static bool aistatus = false;
        private static bool assstatus = false;
        /// <summary>
        /// Held per instance of the page; clearing it on dispose
        /// empties it for this instance only.
        /// </summary>
        private List<MiniAllStock> _stocksTrace = new List<MiniAllStock>();

        /// <summary>
        /// Awaits httpService.setToken() before sending, so the GET goes out only after that call
        /// completes.
        /// </summary>
        private async Task downloadTraceImage(QuickStockSelection bun, Documents args)
        {
            await httpService.setToken();

            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };

            // The file name is built from the document ID with a fixed .jpg suffix and
            // isThumb=true, so ID 42 requests fileName=42.jpg&isThumb=true.
            var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + ".jpg&isThumb=true");



            using (var ms = new MemoryStream())
            {

                // The whole response body is buffered in memory before encoding, so the full
                // thumbnail is held twice at once: once in the stream and once in the byte array.
                await result.Content.CopyToAsync(ms);

                var contentDisposition = result.Content.Headers.Where(x => x.Key == "Content-Disposition");
                if (contentDisposition != null && result.StatusCode != HttpStatusCode.NoContent)
                {
                    var output = result.Content.Headers.ContentDisposition?.FileName;
                }
                if (result != null && ms != null)
                {
                    var bytes = ms.ToArray();
                    if (bytes != null)
                    {
                        // The data URL goes on the document passed as args, so each trace document
                        // keeps its own thumbnail.
                        args.tempImage = "data:image/jpg;base64," + Convert.ToBase64String(bytes);
                    }
                    // Re-renders the component so markup bound to tempImage picks up the new data
                    // URL.
                    this.StateHasChanged();
                }


            }
        }
        /// <summary>
        /// Fetches the same thumbnail URL as downloadTraceImage, but writes the result to the stock
        /// selection bun instead of the document.
        /// </summary>
        private async Task downloadImage(QuickStockSelection bun, Documents args)
        {
            await httpService.setToken();

            JsonSerializerOptions _options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128

            };

            var result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + ".jpg&isThumb=true");



            using (var ms = new MemoryStream())
            {

                await result.Content.CopyToAsync(ms);

                var contentDisposition = result.Content.Headers.Where(x => x.Key == "Content-Disposition");
                if (contentDisposition != null && result.StatusCode != HttpStatusCode.NoContent)
                {
                    var output = result.Content.Headers.ContentDisposition?.FileName;
                }
                if (result != null && ms != null)
                {
                    var bytes = ms.ToArray();
                    if (bytes != null)
                    {
                        bun.tempImage = "data:image/jpg;base64," + Convert.ToBase64String(bytes);
                    }
                    else
                    {
                        bun.tempImage = null;
                    }
                    this.StateHasChanged();
                }


            }
        }



        /// <summary>
        /// Disposes ObjectReference only when it is set; nothing here is awaited.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        /// <summary>
        /// Disposes JSscreen first when it is set, then empties the page's collections.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }


            // Every collection here except QuoteItemsGridData is cleared without a null check, so
            // each must hold a list by the time of disposal.
            _stocks.Clear();
            QuoteItemsGridData?.Clear();
            // This clears the trace list held by this instance of the page.
            _stocksTrace.Clear();
            _taxCodes.Clear();
            _Measures.Clear();
            MoreItems.Clear();
            ActionItems.Clear();
        }

        /// <summary>
        /// Clears the same collections as DisposeAsync but leaves JSscreen alone.
        /// </summary>
        public async void Dispose()
        {

            _stocks.Clear();
            QuoteItemsGridData?.Clear();
            _stocksTrace.Clear();

            _taxCodes.Clear();
            _Measures.Clear();
            MoreItems.Clear();
            ActionItems.Clear();
        }
    }
}
