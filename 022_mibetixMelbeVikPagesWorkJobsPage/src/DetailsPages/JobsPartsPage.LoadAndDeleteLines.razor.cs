/*
 * Removes quote part lines from the grid collection and loads those lines from the server.
 * delItems removes a line from the ObservableCollection that the grid is bound to. For a bundle or
 * a trace parent it first removes the member lines that share the group, and it copies each
 * removed line into deletedData. It then recalculates the totals. setQuoteItems replaces the
 * collection with the server's lines and fills _stocks with one entry per stock. It then works out
 * each line's discount, totals and received quantity, fetches picked, installed-asset and image
 * data for each line, and reloads the traceable stock list for each trace parent. The constructor
 * creates _stocks and deletedData, and both methods rely on those lists already existing.
 */
using Blazored.LocalStorage;

using MatBlazor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http.Features;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;


using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

using Tewr.Blazor.FileReader;

using mibetix.Administration;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;

using static System.Net.Mime.MediaTypeNames;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages




{
    public partial class JobsPartsPage : IDisposable, IAsyncDisposable

    {
        /// <summary>
        /// Removes selectedConts, and any grouped member lines, from QuoteItemsGridData, and
        /// records each removed line in deletedData. It then releases the edit lock if needed,
        /// recalculates the totals, hides the spinner and returns true.
        /// </summary>
        public async Task<Boolean> delItems(QuickStockSelection selectedConts, ObservableCollection<QuickStockSelection> QuoteItemsGridData)
        {
            await SpinnerObj.ShowAsync(); // shows the spinner
            

            // Nothing in this method sets done to false, so the totals step below is the path
            // taken.
            Boolean done = true;

            // A stocked line that is not a trace parent is handled here, either as a whole bundle
            // or as a single line. All other lines fall through to the trace-group check or the
            // plain removal at the end.
            if (selectedConts.StockID != null && (selectedConts.TraceParent != true))
            {
                // A bundle is recognised either by the numeric stock type 3 or by the text type
                // "Bundle", so either field alone is enough.
                if (selectedConts.stockType == 3 || selectedConts.stockTypeT == "Bundle")
                {
                    await SpinnerObj.ShowAsync(); // shows the spinner

                    // The loop walks a ToList copy, so removing from QuoteItemsGridData inside the
                    // loop does not break the enumeration.
                    foreach (var quickstock in QuoteItemsGridData.ToList())
                    {
                        // Only members of the same bundle group are removed here. Lines flagged as
                        // BundleParent are skipped, and the selected parent itself is removed
                        // after the loop.
                        if (quickstock.BundleGroup == selectedConts.BundleGroup && quickstock.BundleParent != true)
                        {
                            var quoteID = selectedConts.TQuoteItemsEditId;
                            // The line is looked up and recorded before RemoveAt, because the
                            // lookup searches the live collection. FirstOrDefault adds null if no
                            // line has that edit id.
                            deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(his => his.TQuoteItemsEditId == quickstock.TQuoteItemsEditId));

                            // FindIndex compares with ==, so it finds this exact line. If the line
                            // is not in the collection it returns -1, and RemoveAt then throws
                            // ArgumentOutOfRangeException.
                            QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(
                                        p => p == quickstock));
                        }
                    }

                    var quoteIDs = selectedConts.TQuoteItemsEditId;
                    // The parent is recorded and removed only after all of its members are gone.
                    // This keeps the group's members from outliving it in the grid.
                    deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(a => a.TQuoteItemsEditId == selectedConts.TQuoteItemsEditId));

                    QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(
                      p => p == selectedConts));

                    await SpinnerObj.HideAsync();

                }
                else
                {
                    // An ordinary stocked line: only the selected line is recorded and removed.
                    var quoteIDb = selectedConts.TQuoteItemsEditId;
                    deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(a => a.TQuoteItemsEditId == selectedConts.TQuoteItemsEditId));

                    QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(
                        p => p == selectedConts));

                }
            }else if(selectedConts.TraceGroup != null)
            {
                // A trace parent reaches this branch whether or not it has a StockID, because the
                // first branch excludes trace parents.
                if(selectedConts.TraceParent == true)
                {

                    // Every server call in this file first calls setToken on httpService before it
                    // uses _httpClient.
                    await httpService.setToken();

                    CancellationToken cancellationToken;
                    cancellationToken = default(CancellationToken);

                    // Preserve makes the deserializer understand the $id and $ref metadata that
                    // System.Text.Json writes for shared or cyclic references. Property names must
                    // match case exactly, and nesting may go up to 128 levels deep.
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };

                    // The traceable bin item id is sent as a query string value formatted with
                    // ToString.
                    var url = $"/GetTraceableByIDDeleteAddAsync?traceID={selectedConts.WhBinTraceableItemId.ToString()}";

                    Warehouse_Bin_TraceableItems? traceableBinItem = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems?>(url, options, cancellationToken);

                    if (selectedConts.TraceParent == true)
                    {
                        await SpinnerObj.ShowAsync(); // shows the spinner

                        // As with bundles, every non-parent line in the same trace group is
                        // removed from a snapshot copy before the parent itself.
                        foreach (var quickstock in QuoteItemsGridData.ToList())
                        {
                            if (quickstock.TraceGroup == selectedConts.TraceGroup && quickstock.TraceParent != true)
                            {
                                var quoteID = selectedConts.TQuoteItemsEditId;
                                deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(his => his.TQuoteItemsEditId == quickstock.TQuoteItemsEditId));

                                QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(
                                            p => p == quickstock));
                            }
                        }

                        var quoteIDs = selectedConts.TQuoteItemsEditId;
                        deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(a => a.TQuoteItemsEditId == selectedConts.TQuoteItemsEditId));

                        QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(
                          p => p == selectedConts));

                        await SpinnerObj.HideAsync();

                    }
                    else
                    {
                        var quoteIDb = selectedConts.TQuoteItemsEditId;
                        deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(a => a.TQuoteItemsEditId == selectedConts.TQuoteItemsEditId));

                        QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(
                            p => p == selectedConts));

                        await loadTraceStocksList(traceableBinItem.WhBinItem.Stock.StockID);
                    }

                   
                }
                else
                {
                    // This is a trace member without a StockID. Only the line itself is removed,
                    // and no other member of its group is touched.
                    var quoteIDb = selectedConts.TQuoteItemsEditId;
                    deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(a => a.TQuoteItemsEditId == selectedConts.TQuoteItemsEditId));

                    QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(
                        p => p == selectedConts));

                    await httpService.setToken();

                    CancellationToken cancellationToken;
                    cancellationToken = default(CancellationToken);

                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };

                    var url = $"/GetTraceableByIDDeleteAddAsync?traceID={selectedConts.WhBinTraceableItemId.ToString()}";

                    // The traceable bin item is fetched so that its stock can be reached through
                    // WhBinItem.Stock.StockID.
                    Warehouse_Bin_TraceableItems? traceableBinItem = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems?>(url, options, cancellationToken);

                    // The traceable stock list for that stock is reloaded after the line has left
                    // the grid.
                    await loadTraceStocksList(traceableBinItem.WhBinItem.Stock.StockID);
                }

                

            }
            else
            {
                // This is the fallback for lines with neither a stock nor a trace group, and for
                // trace parents that have no trace group. Only the selected line is removed.
                var quoteID = selectedConts.TQuoteItemsEditId;
                deletedData.Add(QuoteItemsGridData.ToList().FirstOrDefault(a => a.TQuoteItemsEditId == selectedConts.TQuoteItemsEditId));

                QuoteItemsGridData.RemoveAt(QuoteItemsGridData.ToList().FindIndex(
                    p => p == selectedConts));

                if (selectedConts.TraceGroup != null)
                {

                    await httpService.setToken();

                    CancellationToken cancellationToken;
                    cancellationToken = default(CancellationToken);

                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };

                    var url = $"/GetTraceableByIDDeleteAddAsync?traceID={selectedConts.WhBinTraceableItemId.ToString()}";

                    Warehouse_Bin_TraceableItems? traceableBinItem = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems?>(url, options, cancellationToken);

                    await loadTraceStocksList(traceableBinItem.WhBinItem.Stock.StockID);

                }
            }

            if (done == false)
            {
                AlertDialogs.openDialog("Error", "You can't delete a part which is utilized.");
            }

                             if (done == true)
            {
                // If the deleted line was the one being edited, the page-wide edit lock is released so
                // that another line can be added or edited.
                if (selectedConts.isEdit && isEditingItem)
                {
                    isEditingItem = false;
                    selectedConts.isEdit = false;
                    selectedConts.editState = "Edit";
                }
                // Totals are recalculated after the collection has changed, so the figures shown
                // reflect the lines that remain.
                await calctotals();
            }

            // This hide also covers the spinner shown at entry. The bundle and trace-parent paths
            // also hide it earlier.
            await SpinnerObj.HideAsync();

            // The result is true on every path that completes; exceptions from the removals or
            // server calls propagate instead.
            return true;
        }

        
        /// <summary>
        /// Only asks for confirmation. The line is passed to the confirm dialog, and nothing is
        /// removed from the grid here.
        /// </summary>
        public async void deleteItem(QuickStockSelection selectedConts)
        {

            ConfirmDialogsItm.openDialog("Warning!", "Are you sure you want to delete this item?", selectedConts);

            StateHasChanged();
        }

        /// <summary>
        /// Only an itemID of 0 acts. The quote line is kept in currentquoteitemcreate and the
        /// create-stock dialog is opened; any other id is ignored.
        /// </summary>
        private async void createCalledMan(ReturnNewItem args, QuickStockSelection quoteitem)
        {
            if (args.itemID == 0)
            {
                currentquoteitemcreate = quoteitem;

                openCreateStockMan();
            }
        }


        /// <summary>
        /// Sets the render flag and waits for a render before openDialog, so that the create dialog
        /// is on the page by the time it is opened.
        /// </summary>
        public async void openCreateStockMan()
        {
            canRenderCreate = true;

            await InvokeAsync(StateHasChanged);

            // The 1000 ms pause runs only outside Android and iOS. On those platforms openDialog
            // follows straight after the render.
            if (!(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())) // to not break the front end
            {
                await Task.Delay(1000);
            }

            // The dialog is opened with a null item and true.
            invCreateDialog.openDialog(null, true);

            StateHasChanged();
        }

        /// <summary>
        /// Rebuilds QuoteItemsGridData and its derived values with a series of server calls,
        /// awaited one at a time per line. It re-renders at the end and returns true.
        /// </summary>
        public async Task<Boolean> setQuoteItems()
        {
            // lah is the multiplier that turns the discount fraction into a percentage.
            int lah = 100;

            if (curS != null)
            {
                // At most 500 lines are requested for the current quote, with an empty search
                // text.
                searchJobQuotePartsData args = new searchJobQuotePartsData { ParentID = curS.QuoteID, MaxResults = 500, SearchText = "" };

                await httpService.setToken();

                CancellationToken cancellationToken;
                cancellationToken = default(CancellationToken);

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                var response = await _httpClient.PostAsJsonAsync("/SearchJobQuotePartsAndChargesMini", args, options, cancellationToken);
                List<QuickStockSelection> itemList = await response.Content.ReadFromJsonAsync<List<QuickStockSelection>>(options, CancellationToken.None);

                // The grid gets a new collection instance rather than having the old one refilled.
                QuoteItemsGridData = new ObservableCollection<QuickStockSelection>(itemList);
            }



            // Lines are grouped by StockID and the first line of each group is taken, so each
            // stock yields one MiniStock.
            foreach (var s in (QuoteItemsGridData.ToList().Where(x => x.StockID != null)
                    .GroupBy(p => p.StockID)
                    .Select(grp => grp.FirstOrDefault())))
            {
                if (s != null)
                {
                    var tempItem = new MiniStock();
                    tempItem.StockID = (long)s.StockID;
                    tempItem.Name = s.StockName;
                    tempItem.Description = s.StockDescription;
                    tempItem.StockType = s.stockTypeT;

                    // Entries are appended to _stocks; existing entries are not removed first.
                    _stocks.Add(tempItem);
                }
            }


            if(QuoteItemsGridData != null)
            {
                foreach (var itemS in QuoteItemsGridData.ToList())
                {
                    if (itemS.Price != null)
                    {
                        itemS.OriginalPrice = itemS.OriginalPrice;

                        // The discount is the percentage below the original price. For example, an
                        // original price of 50 and a price of 40 give ((50 - 40) / 50) * 100 = 20.
                        // An original price of 0 gives a discount of 0 instead of dividing by
                        // zero.
                        if (itemS.OriginalPrice != 0)
                        {
                            itemS.Discount = (((itemS.OriginalPrice - itemS.Price) / itemS.OriginalPrice) * lah);
                        }
                        else
                        {
                            itemS.Discount = 0;
                        }

            

                        var taxtotal = await taxtotalsingle(itemS);

                        // The total price includes the line's tax and the total cost does not. For
                        // example, quantity 3 at price 10 with tax 4.5 gives 3 * 10 + 4.5 = 34.5.
                        itemS.totalPrice = itemS.Quantity * itemS.Price + taxtotal.Item1;
                        itemS.totalCost = itemS.Quantity * itemS.Cost;

                        // do for amount left to receive

                        // build poitemslist before

                        await httpService.setToken();

                        CancellationToken cancellationToken;
                        cancellationToken = default(CancellationToken);

                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };


                        // The server returns the ids of the purchase order items linked to this
                        // quote item.
                        var response1 = await _httpClient.PostAsJsonAsync("/GetPOItemsForQIAmount", itemS.QuoteItemID, options, cancellationToken);
                        List<long>? poItems = await response1.Content.ReadFromJsonAsync<List<long>?>(options, CancellationToken.None);


                        if (poItems != null)
                        {
                            if (poItems.Any())
                            {
                                // The try covers only the goods-received lookup and sum. Any
                                // exception there leaves the amount at 0, while a failure in the
                                // call above propagates.
                                try
                                {
                                    Decimal totalAmountLeftToReceive = 0;

                                    // then get grn lines for po items

                                    await httpService.setToken();

                                    cancellationToken = default(CancellationToken);

                                    var options1 = new JsonSerializerOptions
                                    {
                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                        MaxDepth = 128,
                                    };

                                    // Goods-received lines are fetched for all the linked purchase
                                    // order items in one call.
                                    var grnresponse = await _httpClient.PostAsJsonAsync("/GetGRNItemsForQIAmountReceived", poItems, options1, cancellationToken);
                                    List<PurchaseOrders_GRNItems>? grnItems = await grnresponse.Content.ReadFromJsonAsync<List<PurchaseOrders_GRNItems>?>(options1, CancellationToken.None);

                                    if (grnItems != null)
                                    {
                                        if (grnItems.Any())
                                        {
                                            foreach(var gi in grnItems)
                                            {
                                                // Return notes subtract from the sum and all other
                                                // notes add to it. For example, receipts of 10 and 4
                                                // and a return of 3 give 10 + 4 - 3 = 11.
                                                if(gi.GRN.IsReturnNote == true)
                                                {
                                                    totalAmountLeftToReceive -= gi.QuantityReceived;
                                                }
                                                else
                                                {
                                                    totalAmountLeftToReceive += gi.QuantityReceived;
                                                }
                                            }
                                        }
                                    }

                                    // The value stored is the net received quantity across all the
                                    // linked orders.
                                    itemS.TotalAmountLeftRec = totalAmountLeftToReceive; // get amount left
                                }
                                catch
                                {
                                    itemS.TotalAmountLeftRec = 0; // get amount left
                                }
                            }
                            else
                            {
                                // With no linked purchase order items, whether the list is empty
                                // or null, the amount is set to 0.
                                itemS.TotalAmountLeftRec = 0; // get amount left
                            }
                        }
                        else
                        {
                            itemS.TotalAmountLeftRec = 0; // get amount left
                        }

                    }
                }
            }


            // load all trace items

            if (QuoteItemsGridData != null)
            {
                // Trace members, meaning lines with a trace group that are not the parent, get
                // their image, picked state and installed asset loaded here.
                foreach (var itemS in QuoteItemsGridData.ToList().Where(x => x.TraceGroup != null && x.TraceParent != true))
                {
                    if (itemS.StockID != null)
                    {
                        // pics

                        await httpService.setToken();

                        CancellationToken cancellationToken;
                        cancellationToken = default(CancellationToken);

                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };

                        // The image request names both the stock and the traceable bin item, so
                        // each traced unit can have its own image.
                        var img = new traceStockImgData { stockID = itemS.StockID, WhBinTraceableItemId = itemS.WhBinTraceableItemId };

                        var response = await _httpClient.PostAsJsonAsync("/getTraceStockImage", img, options, cancellationToken);
                        var result = await response.Content.ReadFromJsonAsync<Documents>(options, CancellationToken.None);

                        if (result != null)
                        {
                            await downloadTraceImage(itemS, result);
                        }
                           
                    }

                    // check is available
                    await httpService.setToken();

                    CancellationToken cancellationToken1;
                    cancellationToken1 = default(CancellationToken);

                    var options1 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };

                    // Picked state and originating asset are read from the traceable item. This
                    // request runs even when the line has no StockID.
                    MiniAllStock? stocki = await _httpClient.GetFromJsonAsync<MiniAllStock?>($"/GetTraceableByIDAddAsync?traceID={itemS.WhBinTraceableItemId.ToString()}", options1, cancellationToken1);

                    // A null IsPicked counts as not picked, so isPicked is true only when the
                    // server says true.
                    if (stocki.IsPicked == null || stocki.IsPicked == false)
                    {
                        itemS.isPicked = false;
                    }
                    else
                    {
                        itemS.isPicked = true;
                    }


                    // check if asset is installed on asset from stock - just nil clicking
                    if (stocki.OriginatingAssetID != null)
                    {
                        await httpService.setToken();

                        CancellationToken cancellationToken2;
                        cancellationToken2 = default(CancellationToken);

                        var options2 = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };

                        // The originating asset and this page's activity item are sent together to
                        // find an asset install on this job.
                        var asdata = new getAsssetsForJobData { assID = (Guid)stocki.OriginatingAssetID, jobID = PageData.ActivityItemID };

                        var AssetInstallID = await _httpClient.PostAsJsonAsync("/GetAssetsForJobfromAsset", asdata, options2, cancellationToken2);
                        var res = await AssetInstallID.Content.ReadFromJsonAsync<long?>(options2, CancellationToken.None);

                        // InstallPartAssetID is set only when the server returns a value;
                        // otherwise it keeps whatever it held before.
                        if (res != null)
                        {
                            itemS.InstallPartAssetID = (long)res;
                        }
                    }


                }
            }


            if (QuoteItemsGridData != null)
            {
                // Each trace parent with a stock reloads the traceable stock list for that stock.
                // Two parents with the same stock reload it twice.
                foreach (var itemS in QuoteItemsGridData.ToList().Where(x => x.TraceGroup != null && x.TraceParent == true))
                {
                    if (itemS.StockID != null)
                    {
                        var stockid = itemS.StockID;

                        await loadTraceStocksList((long)stockid);
                    }
                }
            }

            if (QuoteItemsGridData != null)
            {
                // Lines outside any trace group use the stock-level image instead of a per-unit
                // image.
                foreach (var itemS in QuoteItemsGridData.ToList().Where(x => x.TraceGroup == null))
                {
                    if (itemS.StockID != null)
                    {
                        // pics
                        await httpService.setToken();

                        CancellationToken cancellationToken;
                        cancellationToken = default(CancellationToken);

                        var options = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };

                        var img = await _httpClient.GetFromJsonAsync<Documents>("/getStockImage?stockID=" + itemS.StockID.ToString(), options, cancellationToken);

                        // If the server returns no document, no download is attempted.
                        if (img != null)
                        {
                            
                            await downloadImage(itemS, img);
                        }
                    }
                }
            }
                
            // One render at the end shows all the values loaded above.
            StateHasChanged();

            return true;


        }


        

        /// <summary>
        /// Both lists are created here, so delItems and setQuoteItems can add to them without first
        /// checking for null.
        /// </summary>
        public JobsPartsPage()
        {

            _stocks = new List<MiniStock>();
            _stocks.Clear();

            deletedData = new List<QuickStockSelection>();
            deletedData.Clear();
        }

    }


}
