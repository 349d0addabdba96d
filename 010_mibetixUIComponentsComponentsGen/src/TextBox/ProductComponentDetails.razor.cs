/*
 * Shows the details of a stock item in a Syncfusion dialog, reached through openDialog with a
 * browse row. A row without a store link loads the stored Stock record, collects a link for each
 * of its image documents into PageData.imageURLs and looks up its unit name. A row with a store
 * link posts that link, minus the store's site prefix, to a third-party details endpoint and keeps
 * the first result in theItem. Either way the dialog opens at the end. Re-rendering is gated by a
 * flag set whenever parameters arrive, and pickItem hands the current row back to the parent
 * through pickItemRet.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Collections.Generic;  // For working with lists.
using System.Text.Json;            // For JSON serialization and deserialization.
using System.Text.Json.Serialization;
using System.Linq;                 // For useful extensions like First(), FirstOrDefault().
using System.Net.Http.Json;        // For HttpClient.GetFromJsonAsync(), ContentJson extensions.
using System.Net.Http;
using System.Threading.Tasks;
using Syncfusion.Blazor.Spinner;
using System.Threading;
using Syncfusion.Blazor.Popups;
using System.Linq;
using System.Text.Json;
using Syncfusion.Blazor.Data;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsCore;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/ProductComponentDetails")]
    public partial class ProductComponentDetails : IDisposable, IAsyncDisposable
    {
        [Inject] HttpService httpService { get; set; }

        /// <summary>
        /// Released by each of the three dispose methods when it has been set.
        /// </summary>
        private DotNetObjectReference<ProductComponentDetails> ObjectReference;
        [Parameter] public bool Disabled { get; set; } = true;

        [Parameter] public long? OrderID { get; set; } = null;
        [Parameter] public long? JobID { get; set; } = null;
        [Parameter] public long? InvoiceID { get; set; } = null;
        public MiniBrowseStock dataPass { get; set; } = null;
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        public Stock PageData { get; set; } = null;
        public MiniDetailsStock theItem { get; set; } = null;
        public MiniBrowseStock dataPassPrev { get; set; } = null;
        private int? CustomCustDropValuePrev { get; set; } = null;

        bool shouldRender;

        private SfDialog DialogObj;
        protected override void OnParametersSet()
        {
            // Compares by reference, so a parameter pass that keeps the same MiniBrowseStock
            // object, even after its fields change, leaves rendering switched off until another
            // object arrives.
            shouldRender = !ReferenceEquals(dataPass, dataPassPrev);
            dataPassPrev = dataPass;

        }
        /// <summary>
        /// Blazor does not consult this on the first render, so the first paint always happens
        /// whatever the flag holds.
        /// </summary>
        protected override bool ShouldRender() => shouldRender;
        public string DocumentPath { get; set; }

        public bool CanRender { get; set; } = false;

        /// <summary>
        /// Called by pickItem with the row currently held in dataPass.
        /// </summary>
        [Parameter]
        public Action<MiniBrowseStock> pickItemRet { get; set; } = null;
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton()
        {
            Content = "Save",
            IsPrimary = true,
        };

        public string warningText;
        public double? latip { get; set; } = null;
        public double? longip { get; set; } = null;
        private Excubo.Blazor.Canvas.Canvas signature_canvas;
        private SfSpinner SpinnerObj;

        public double mapscale = 0;
        public double mapscaleSave = 0;
        public bool Checked { get; set; } = true;
        public bool addDis;

        int ddParentID { get; set; } = 0;

        public async Task<bool> saveAndClose()
        {
            return true;
        }

        public async Task<bool> loadData(string data)
        {
            return true;
        }

        public async void pickItem()
        {
            // addDis is set before the callback runs, so it is already true when the parent
            // handles the picked item.
            addDis = true;
            pickItemRet.Invoke(dataPass);
        }
        private AlertDialog AlertDialogs;
        /// <summary>
        /// Replaces dataPass with the new row before loading, so pickItem afterwards returns this
        /// row, not the one passed in as a parameter.
        /// </summary>
        public async void openDialog(MiniBrowseStock args)
        {

            dataPass = args;

            // A null or empty store link selects the internal stock path; any other value goes to
            // the third-party path.
            if (dataPass.storeItemLink == "" || dataPass.storeItemLink == null)
            {
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                // With ReferenceHandler.Preserve the reader accepts $id and $ref metadata in the
                // response, and property names must match in case.
                JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

                PageData = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + dataPass.StockID.ToString(), jsonSerializerOptions, cancellationToken);

                // A fresh list is set before thumbImage runs, because downloadImage appends to it;
                // without this, images from an earlier opening would remain or there would be no
                // list to add to.
                PageData.imageURLs = new List<String>();


                await thumbImage(dataPass);

                // The unit name is only fetched when the stock record names a dimension measure;
                // otherwise UnitNameTemp stays as the server sent it.
                if (PageData.DimensionMeasure != null)
                {

                    await httpService.setToken();
                    CancellationToken cancellationToken4 = new CancellationToken();
                    JsonSerializerOptions jsonSerializerOptions4 = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

                    UnitOfMeasure unitOfMeasure = await _httpClient.GetFromJsonAsync<UnitOfMeasure>("/GetUnitsofMeasureByID?Mid=" + PageData.DimensionMeasure.Value.ToString(), jsonSerializerOptions4, cancellationToken4);


                    PageData.UnitNameTemp = unitOfMeasure.Name;
                }

            }
            else
            {
                // Stays empty unless the store value matches one of the two cases, in which case
                // the matching site prefix is removed and only the path after it is sent.
                string sendy = "";
                switch (dataPass.store)
                {
                    case "bunnings":
                        sendy = dataPass.storeItemLink.Replace("https://www.bunnings.com.au/", "");
                        break;
                    case "mitre10":
                        sendy = dataPass.storeItemLink.Replace("https://www.mitre10.com.au/", "");
                        break;
                    default:
                        break;
                }






                getThirdItemSearch sendys = new getThirdItemSearch()
                {
                    productURL = sendy,
                    store = dataPass.store

                };
                await httpService.setToken();


                CancellationToken cancellationToken3 = new CancellationToken();
                JsonSerializerOptions jsonSerializerOptions3 = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };


                var HttpResponse = await _httpClient.PostAsJsonAsync(requestUri: "/GetThirdPartyDetails", sendys, jsonSerializerOptions3, cancellationToken3);
                List<MiniDetailsStock> results = await HttpResponse.Content.ReadFromJsonAsync<List<MiniDetailsStock>>(jsonSerializerOptions3);


                // Only the first returned item is used; an empty list leaves theItem null, and
                // neither the name copy nor the error dialog runs.
                if (results != null)
                {
                    theItem = results.FirstOrDefault();

                    // A null or empty errorMess counts as success, and the item then takes its
                    // display name from the browse row.
                    if (theItem != null && (theItem.errorMess == null || theItem.errorMess == ""))
                    {


                        theItem.StockName = dataPass.Name;


                    }
                    else if (theItem != null)
                    {
                        AlertDialogs.openDialog("Error Opening", theItem.errorMess);
                    }



                }
            }





            // Reached on both paths, after all loading has finished, so the dialog opens with the
            // data in place.
            await DialogObj.ShowAsync(true);

        }

        /// <summary>
        /// Returns false only when the server sends no document list; an empty list still returns
        /// true and adds no links.
        /// </summary>
        public async Task<bool> thumbImage(MiniBrowseStock args)
        {


            await httpService.setToken();

            CancellationToken cancellationToken2 = new CancellationToken();
            JsonSerializerOptions jsonSerializerOptions2 = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            List<Documents> Docs = await _httpClient.GetFromJsonAsync<List<Documents>>(
                "/getStockImages?stockID=" + args.StockID.ToString(),
                jsonSerializerOptions2,
                cancellationToken2);



            if (Docs != null)
            {



                // Each download is awaited before the next starts, so imageURLs keeps the same
                // order as Docs.
                foreach (var doc in Docs)
                {

                    await downloadImage(args, doc);
                }

                return true;


            }
            else
            { return false; }


        }

        private async Task<bool> downloadImage(MiniBrowseStock min, Documents args)
        {


            await httpService.setToken();

            CancellationToken cancellationToken3 = new CancellationToken();
            JsonSerializerOptions jsonSerializerOptions3 = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };


            // The storage name joins the document ID and its file type, so ID 42 with ".jpg" asks
            // for "42.jpg"; isThumb false asks for the full image rather than a thumbnail.
            var docdatapass = new docsDataRetTestLinkData()
            {
                fileName = args.DocumentID.ToString() + args.FileType,
                isThumb = false
            };

            var HttpResponse = await _httpClient.PostAsJsonAsync(requestUri: "/getDocumentFromStorageAPITestLink", docdatapass, jsonSerializerOptions3, cancellationToken3);
            docsDataRetTestLink results = await HttpResponse.Content.ReadFromJsonAsync<docsDataRetTestLink>(jsonSerializerOptions3);







            // Appends to the list set up in openDialog, so PageData must be loaded before this
            // runs.
            PageData.imageURLs.Add(results.link);



            return true;

        }

        protected override async Task OnInitializedAsync()
        {

        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {
                // After the first render the component waits one second and asks for a re-render,
                // which still goes through ShouldRender and so only repaints when the flag is
                // true.
                await Task.Delay(1000);
                StateHasChanged();
            }
        }

        public async void DisposeOld()
        {

            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }

        }
        /// <summary>
        /// Releases the same reference as Dispose, so whichever disposal path the framework takes
        /// has the same effect.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }
        }

        public async void Dispose()
        {

            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }
        }
    }
}
