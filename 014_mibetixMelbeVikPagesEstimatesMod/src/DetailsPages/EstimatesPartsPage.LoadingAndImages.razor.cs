/*
 * Loads an order's part categories and their estimate items from HTTP endpoints, and opens dialogs
 * for creating stock, confirming deletions and showing images. setOrderCategories drives the load:
 * it fetches the categories, then calls setQuoteItems once per category, and that method fills
 * each category's grid and nested bundle children. setQuoteItems also derives a markup percentage
 * for every priced item and refreshes the picked state of traceable items. Results go into shared
 * component state such as _ordercats, selectedCat and requestsC. The image helpers fetch stored
 * JPEGs by document ID and either turn them into base64 data URIs on the item or pass the raw
 * bytes to a viewer dialog.
 */
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Popups;
using mibetix.EmailTemplatesMethods;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.Global;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Net.Http;
using mibetix.Administration;
using Syncfusion.Blazor.RichTextEditor;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Only opens the confirmation dialog, passing the grid, item, category ID and catdel flag
    /// along with it; this method deletes nothing itself.
    /// </summary>
    public async void deleteItem(QuickEstimateItemSelection selectedConts, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, long catid, bool catdel = false)
    {
        ConfirmDialogsItm.openDialog("Warning!", "Clicking 'OK' will delete all costings and takeoffs for this item.", QuoteItemsGridData, selectedConts, catid, catdel, false);
    }

    /// <summary>
    /// Acts only when args is 0. The item is stored in currentquoteitemcreate before the lookup
    /// because the lambda reads that field. A category containing an item with the same OrderCatID
    /// must exist in _ordercats, since its Name is read without a null check.
    /// </summary>
    private async void createCalledMan(string name, int args, QuickEstimateItemSelection quoteitem, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
    {
        if (args == 0)
        {
            currentquoteitemcreate = quoteitem;
            var ordercat = _ordercats.FirstOrDefault(x => x.QuoteItemsGridData.Any(y => y.OrderCatID == currentquoteitemcreate.OrderCatID));

            openCreateStockMan(ordercat.Name, name);

        }
    }

    /// <summary>
    /// Follows the same matching rule as createCalledMan, but pre-fills the stock form from the
    /// estimate item's description, unit of measure, cost, price and discount.
    /// </summary>
    private async void createCalledManAdd(string name, int args, QuickEstimateItemSelection quoteitem, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
    {
        if (args == 0)
        {
            currentquoteitemcreate = quoteitem;
            var ordercat = _ordercats.FirstOrDefault(x => x.QuoteItemsGridData.Any(y => y.OrderCatID == currentquoteitemcreate.OrderCatID));

            openCreateStockManAdd(ordercat.Name, quoteitem.Description, quoteitem.UnitofMeasureID, quoteitem.Cost, quoteitem.Price, quoteitem.Discount);

        }
    }

    /// <summary>
    /// The OrderCatID parameter receives a category name from createCalledMan. Either spinner may
    /// be absent, so each is shown and hidden only when it is non-null.
    /// </summary>
    public async void openCreateStockMan(string OrderCatID, string name)
    {
        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.ShowAsync();
        }

        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        // canRenderCreate is set, and the view re-rendered through InvokeAsync, before
        // invCreateDialog.openDialog runs, so markup that depends on the flag is updated first.
        // The 2000 ms wait applies everywhere except Android and iOS.
        canRenderCreate = true;
        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(2000);
        }

        invCreateDialog.openDialog(OrderCatID, true, 2, name);

        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.HideAsync();
        }

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }

        StateHasChanged();

    }

    /// <summary>
    /// Same sequence as openCreateStockMan, except that units, cost and price are also passed to
    /// the create dialog.
    /// </summary>
    public async void openCreateStockManAdd(string OrderCatID, string name, int? units, decimal? cost, decimal? price, decimal? margin)
    {

        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.ShowAsync();
        }

        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }

        canRenderCreate = true;
        await InvokeAsync(StateHasChanged);
        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(2000);
        }

        invCreateDialog.openDialog(OrderCatID, true, 2, name, units, cost, price);

        if (SpinnerObj2 != null)
        {
            await SpinnerObj2.HideAsync();
        }

        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }

        StateHasChanged();

    }

    /// <summary>
    /// All loading happens only when selectedCont is set. With at most 500 categories, each one
    /// triggers a sequential items request, plus one request per bundle parent and per traceable
    /// child. The method always returns true.
    /// </summary>
    public async Task<bool> setOrderCategories()
    {
        int ItemIndex = 0;
        if (selectedCont != null)
        {
            var args = new searchordcats()
            {
                ParentID = curS.OrderID,
                MaxResults = 500,
                SearchText = ""
            };

            await httpService.setToken();
            // ReferenceHandler.Preserve means the JSON carries $id/$ref metadata, and the
            // case-sensitive setting requires property names to match exactly. The same options
            // serialize the request and read the response.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<Orders_Items_Cats> buns = await (await _httpClient.PostAsJsonAsync<searchordcats>(
                "/SearchOrderPartsCats", args, options)).Content.ReadFromJsonAsync<List<Orders_Items_Cats>>(options);

            // Each category is filled before its flags are set. cathasJobs is true when any item
            // has a QuoteItemID, and cathasQR is true when any item is a quote request.
            foreach (var cat in buns.ToList())
            {
                await setQuoteItems(cat.OrderCatID, cat);
                cat.cathasJobs = cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null) == true ? true : false;
                cat.cathasQR = cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true) == true ? true : false;
            }

            // Categories are numbered in response order, so three categories receive ItemIndex 0,
            // 1 and 2.
            _ordercats = new List<Orders_Items_Cats>(buns);
            foreach (var s in _ordercats)
            {
                s.ItemIndex = ItemIndex;
                ItemIndex++;
            }

            // Variance is recalculated only for jobs, after every category's items are loaded.
            if (jobstatus == true)
            {
                await calcVariance();
            }

        }

        // On Android and iOS the first category is preselected. When selectedCont is null, this
        // uses whatever _ordercats already held.
        if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
        {
            if (_ordercats.Count() > 0)
            {
                selectedCat = _ordercats.FirstOrDefault().OrderCatID;
            }
        }

        await httpService.setToken();

        var requestOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // The job request count is fetched for the current order even when selectedCont is null.
        int count = await _httpClient.GetFromJsonAsync<int>("/GetJobRequests?orderID=" + curS.OrderID.ToString(), requestOptions);
        requestsC = count;

        if (useAI)
        {
            // Each count falls back to 0 when the list is shorter than the index, covering lists
            // of 0, 1 or 2 categories.
            var gateCount0 = _ordercats.Count() > 0 && _ordercats[0] != null ? _ordercats[0].QuoteItemsGridData.Count() : 0;
            var gateCount1 = _ordercats.Count() > 1 && _ordercats[1] != null ? _ordercats[1].QuoteItemsGridData.Count() : 0;
            var gateCount2 = _ordercats.Count() > 2 && _ordercats[2] != null ? _ordercats[2].QuoteItemsGridData.Count() : 0;
        }

        StateHasChanged();
        return true;
    }

    /// <summary>
    /// markupint scales a ratio to a percentage. The category's grid is replaced with a new
    /// ObservableCollection, so earlier items and their Child lists are discarded.
    /// </summary>
    public async Task<bool> setQuoteItems(long OrderCatID, Orders_Items_Cats cats)
    {
        int markupint = 100;
        if (selectedCont != null)
        {
            var args = new searchOrderItems()
            {
                ParentID = curS.OrderID,
                MaxResults = 500,
                SearchText = "",
                OrderCatID = OrderCatID,
                countCats = null
            };

            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<QuickEstimateItemSelection> buns = await (await _httpClient.PostAsJsonAsync<searchOrderItems>(
                "/SearchOrderPartsAndChargesMini", args, options)).Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);

            cats.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(buns);
            foreach (var bun in cats.QuoteItemsGridData)
            {
                // Bundle parents get their children from a separate endpoint, filtered by the same
                // category and by the parent's BundleGroup.
                if (bun.BundleParent == true)
                {
                    var args2 = new searchOrderBundleItems()
                    {
                        ParentID = curS.OrderID,
                        MaxResults = 500,
                        SearchText = "",
                        OrderCatID = OrderCatID,
                        bundleGroup = bun.BundleGroup
                    };

                    await httpService.setToken();
                    var bundleOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    List<QuickEstimateItemSelection> buns2 = await (await _httpClient.PostAsJsonAsync<searchOrderBundleItems>(
                        "/SearchOrderPartsAndChargesBundleMini", args2, bundleOptions)).Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(bundleOptions);

                    bun.Child = new ObservableCollection<QuickEstimateItemSelection>(buns2);
                }
            }
        }
        if (cats.QuoteItemsGridData != null)
        {
            foreach (var bun3 in cats.QuoteItemsGridData.ToList())
            {
                // Discount holds markup on cost as a percentage. For example, Price 150 and Cost
                // 100 give (50 / 100) * 100 = 50. A zero cost divides by 1 to avoid division by
                // zero, so Price 20 and Cost 0 give 2000. A null Cost fails the == 0 test, and the
                // lifted decimal arithmetic then yields a null Discount.
                if (bun3.Price != null)
                {
                    bun3.OriginalPrice = bun3.OriginalPrice;
                    if (bun3.Cost == 0)
                    {
                        bun3.Discount = ((bun3.Price - bun3.Cost) / 1) * markupint;
                    }
                    else
                    {
                        bun3.Discount = ((bun3.Price - bun3.Cost) / bun3.Cost) * markupint;
                    }

                }
            }
        }
        if (cats.QuoteItemsGridData != null)
        {
            // Only traceable items that are not trace parents are checked, each with its own
            // request by WhBinTraceableItemId. A null IsPicked counts as not picked.
            foreach (var bun2 in cats.QuoteItemsGridData.ToList().Where(x => x.TraceGroup != null && x.TraceParent != true))
            {
                await httpService.setToken();
                var traceOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                MiniAllStock traceItem = await _httpClient.GetFromJsonAsync<MiniAllStock>("/GetTraceableByIDAddAsync?traceID=" + bun2.WhBinTraceableItemId.ToString(), traceOptions);
                if (traceItem.IsPicked == null || traceItem.IsPicked == false)
                {
                    bun2.isPicked = false;
                }
                else
                {
                    bun2.isPicked = true;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Only sets AllowDrag to true and never clears it.
    /// </summary>
    private void Change()
    {
        AllowDrag = true;
    }

    /// <summary>
    /// Disposes ObjectReference when present, but leaves the field assigned.
    /// </summary>
    public void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Requests the thumbnail (isThumb=true) named by DocumentID plus ".jpg" and buffers the whole
    /// body in memory. The bytes become a base64 JPEG data URI on the item, followed by a
    /// re-render. An empty body produces a data URI with an empty payload.
    /// </summary>
    private async Task downloadTraceImage(QuickEstimateItemSelection bun, Documents args)
    {


        var result = new HttpResponseMessage();

        using (var ms = new MemoryStream())
        {
            await httpService.setToken();
            result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + ".jpg" + "&isThumb=true");

            await result.Content.CopyToAsync(ms);
            bool hasContentDisposition = result.Content.Headers.Any(x => x.Key == "Content-Disposition");
            if (hasContentDisposition == true)
            {
                if (result.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    var responseFileName = result.Content.Headers.ContentDisposition.FileName;
                }
            }

            if (result != null && ms != null)
            {
                var contents = ms.ToArray();

                if (contents != null)
                {
                    bun.tempImage = $"data:image/jpg;base64,{Convert.ToBase64String(contents)}";
                }
                else
                {
                    bun.tempImage = null;
                }

                StateHasChanged();
            }
        }
    }


    /// <summary>
    /// Requests the full-size image (isThumb=false) and hands the raw bytes to
    /// imageLarger.openDialog. The item's tempImage is left unchanged.
    /// </summary>
    private async Task downloadImageLarge(QuickEstimateItemSelection bun, Documents args)
    {
        var result = new HttpResponseMessage();

        using (var ms = new MemoryStream())
        {
            await httpService.setToken();
            result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + ".jpg" + "&isThumb=false");

            await result.Content.CopyToAsync(ms);
            bool hasContentDisposition = result.Content.Headers.Any(x => x.Key == "Content-Disposition");
            if (hasContentDisposition == true)
            {
                if (result.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    var responseFileName = result.Content.Headers.ContentDisposition.FileName;
                }
            }

            if (result != null && ms != null)
            {
                var contents = ms.ToArray();

                if (contents != null)
                {
                    imageLarger.openDialog(contents);
                }
            }
        }
    }
  

    /// <summary>
    /// Fetches the thumbnail like downloadTraceImage, but does not call StateHasChanged. The new
    /// tempImage only appears on a render that the caller triggers.
    /// </summary>
    private async Task downloadImage(QuickEstimateItemSelection bun, Documents args)
    {


        var result = new HttpResponseMessage();

        using (var ms = new MemoryStream())
        {
            await httpService.setToken();

            result = await _httpClient.GetAsync("/getDocumentFromStorageAPI?fileName=" + args.DocumentID.ToString() + ".jpg" + "&isThumb=true");

            await result.Content.CopyToAsync(ms);
            bool hasContentDisposition = result.Content.Headers.Any(x => x.Key == "Content-Disposition");
            if (hasContentDisposition == true)
            {
                if (result.StatusCode != System.Net.HttpStatusCode.NoContent)
                {
                    var responseFileName = result.Content.Headers.ContentDisposition.FileName;
                }
            }

            if (result != null && ms != null)
            {
                var contents = ms.ToArray();

                if (contents != null)
                {
                    bun.tempImage = $"data:image/jpg;base64,{Convert.ToBase64String(contents)}";
                }
                else
                {
                    bun.tempImage = null;
                }
            }
        }

    }

}
