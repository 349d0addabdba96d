/*
 * Saves the estimate's parts tab to the server, one HTTP call at a time, and then writes the
 * recalculated order totals back onto the order. Totals are computed first, then categories are
 * added and updated, queued item and category deletions are sent, and each category's items are
 * renumbered, inserted or updated before their index positions are pushed. The method shares page
 * state with the rest of the partial class: the issaving flag, the deletion queues, the category
 * lists, PageData and the total strings. Every request is preceded by httpService.setToken() and
 * serialises with the same reference-preserving JSON options.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Accelist.FluentValidation.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    // Route built once, in EstimatesPartsPage.razor.cs.
    public partial class EstimatesPartsPage
    {
        /// <summary>
        /// Returns false at once when a save is already running; otherwise it runs the whole
        /// sequence and returns true, including when the catch block handled an exception. A
        /// non-null orderCat limits category and item work to that single category, while totals
        /// are still computed over every category.
        /// </summary>
        public async Task<bool> savePartsOrig(bool? isFromQR = false, Orders_Items_Cats? orderCat = null, bool showSaveNoti = true)
        {
#pragma warning disable CS0168 // Variable is declared but never used
            // The issaving flag stops overlapping saves, for example a second click arriving while
            // awaits are pending; the finally block always clears it, even after an exception.
            if (issaving) return false;
            issaving = true;
            try
            {
                // Both save spinners are optional component references; each is shown here and
                // hidden on the success path and again in the catch block.
                if (SpinnerObjSaveacc != null)
                    await SpinnerObjSaveacc.ShowAsync();

                if (SpinnerObjSave != null)
                    await SpinnerObjSave.ShowAsync();

                // Totals come from every category in _ordercats, not only the ones processed
                // below, so the order's stored totals always describe the whole estimate.
                var q = await _calcTotals.calctotals(PageData, _ordercats, false);

                // These page fields hold formatted text; the currency strings parsed near the end
                // of the method are read back from these values.
                fixedTypeText = q.fixedTypeText;
                SellingTotal = q.SellingTotal;
                Profit = q.Profit;
                CostTotal = q.CostTotal;
                TaxTotal = q.TaxTotal;
                VarianceTotal = q.VarianceTotal;

                
                //Save in singluar DB
                ObservableCollection<Orders_Items_Cats> _processordercats = new();
                // With no category given, a new collection is built over all categories, so the
                // loops below read a separate list rather than _ordercats itself.
                if (orderCat == null) {
                    _processordercats = new ObservableCollection<Orders_Items_Cats>(_ordercats);
                } else
                {
                    // A single category passed in becomes the only one processed, so items and
                    // indexes in other categories are neither saved nor renumbered on this call.
                    _processordercats.Add(orderCat);
                }

                // The token is set before each request in this method rather than once, so every
                // call carries the current token even when the save takes several seconds.
                await httpService.setToken();
                var AllCompanies = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions
                {
                   
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                
                 //only save the new cats ones.
                foreach (var cat in _processordercats.Where(x => x.isNew == true).ToList())
                {
                    // New categories are posted before any item work, so the server-assigned
                    // OrderCatID is known by the time their items are added further down.
                    await httpService.setToken();

                    // ReferenceHandler.Preserve writes and reads $id and $ref metadata, so object
                    // graphs with shared or cyclic references can be serialised; names are matched
                    // case-sensitively and nesting may reach 128 levels. Responses are read with
                    // the same options so that metadata is understood.
                    var options = new JsonSerializerOptions
                    {
                       
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var res = await _httpClient.PostAsJsonAsync("/AddOrderCat", cat, options);

                    var ordercatres = await res.Content.ReadFromJsonAsync<Orders_Items_Cats>(options);

                    // The server's ID replaces the local one and is copied onto every grid item in
                    // the category, so items saved later in this method point at the stored
                    // category.
                    cat.OrderCatID = ordercatres.OrderCatID;
                    foreach (var chid in cat.QuoteItemsGridData)
                    {
                        chid.OrderCatID = cat.OrderCatID;
                    }

                    // Clearing isNew stops the next save from posting the same category again.
                    cat.isNew = false;
           
                }

                //only save if updated
                foreach (var cat in _processordercats.Where(x => x.isUpdated == true).ToList())
                {
                    // Only categories flagged as updated are sent, each as a whole object through
                    // a PUT.
                    await httpService.setToken();

                    var options = new JsonSerializerOptions
                    {
                        
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    var res = await _httpClient.PutAsJsonAsync("/UpdateOrderCat", cat, options);

                   var ordercatres = await res.Content.ReadFromJsonAsync<Orders_Items_Cats>(options);
                    // The flag is cleared after the response is read, so a category whose call
                    // throws stays flagged for the next save.
                    cat.isUpdated = false;

                }


                //See if there is items to be deleted
                foreach (var quoteitemd in deletedBunData.ToList())
                {
                    // Entries with OrderItemID 0 were never stored on the server, so there is
                    // nothing to delete and they are simply dropped when the list is cleared.
                    if (quoteitemd != null && quoteitemd.OrderItemID != 0)
                    {

                        await httpService.setToken();

                        var options = new JsonSerializerOptions
                        {
                            
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The stored item is fetched first and its own OrderItemID is sent in the
                        // delete request together with the whole order.
                        var orditem = await _httpClient.GetFromJsonAsync<Orders_Items>("/GetOrderItemsByIDSaveAsync?orderItemID=" + quoteitemd.OrderItemID, options);

                        delOrderItem dli = new delOrderItem
                        {
                            order = PageData,
                            orderitid = orditem.OrderItemID
                        };

                        await httpService.setToken();

                        // The delete request carries PageData as well, and the boolean reply is
                        // read but not checked.
                        var resp = await _httpClient.PostAsJsonAsync("/DeleteOrderItems", dli, options);
                        await resp.Content.ReadFromJsonAsync<bool>(options);

                        // After a deletion the order's selling total is brought into line with
                        // AllItemsSellingTotal, so the value later sent with updateOrderBasic
                        // matches the remaining items.
                        if (PageData != null && PageData.Totalsellingoforders != PageData.AllItemsSellingTotal)
                        {
                            PageData.Totalsellingoforders = PageData.AllItemsSellingTotal;
                        }

                    }
                }
                // The queue is cleared only after the loop; if a call throws, control jumps to the
                // catch and the entries stay queued for the next save.
                deletedBunData.Clear();

                // The second deletion queue is handled exactly like the first: skip unsaved
                // entries, fetch the stored item, post the delete, then resync the selling total.
                foreach (var quoteitemd in deletedData.ToList())
                {
                    if (quoteitemd != null && quoteitemd.OrderItemID != 0)
                    {
                        await httpService.setToken();

                        var options = new JsonSerializerOptions
                        {
                   
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        var orditem = await _httpClient.GetFromJsonAsync<Orders_Items>("/GetOrderItemsByIDSaveAsync?orderItemID=" + quoteitemd.OrderItemID, options);
                        delOrderItem dli = new delOrderItem
                        {
                            order = PageData,
                            orderitid = orditem.OrderItemID
                        };

                        await httpService.setToken();

                        var resp = await _httpClient.PostAsJsonAsync("/DeleteOrderItems", dli, options);
                        await resp.Content.ReadFromJsonAsync<bool>(options);

                        if (PageData != null && PageData.Totalsellingoforders != PageData.AllItemsSellingTotal)
                        {
                            PageData.Totalsellingoforders = PageData.AllItemsSellingTotal;
                        }

                    }
                }
                // Cleared after all its deletions succeed, for the same reason as the first queue.
                deletedData.Clear();

                //See if there is cats to be deleted
                foreach (var cat in _delordercats)
                {
                    // Items are detached from the category locally, by nulling their OrderCatID
                    // and emptying the collection, before the category delete is posted.
                    foreach (var chid in cat.Orders_Items)
                    {
                        chid.OrderCatID = null;
                    }
                    cat.Orders_Items.Clear();
                    //First disassociate the items with the order cats

                    await httpService.setToken();
                    
                    var options = new JsonSerializerOptions
                    {
                   
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

   

                    // Only the category's ID is posted as the request body, not the category
                    // object.
                    var resp = await _httpClient.PostAsJsonAsync("/DeleteOrderCatById", cat.OrderCatID, options);
                    await resp.Content.ReadFromJsonAsync<bool>(options);
                }
                // Once every queued category delete has gone through, the list is emptied so they
                // are not sent again.
                _delordercats.Clear();

                //Also need to update the order cat index
                // I AM MAKING ASSUMPTION THAT THE GRID CAT CART INDEX is actually in correct order,
                foreach (var cat in _processordercats.ToList())
                {
                    // Positions run continuously through parents and their children within one
                    // category. For example, item A with children a1 and a2 followed by item B
                    // gives A=0, a1=1, a2=2, B=3.
                    int cnt = 0;
                    foreach (var quoteitemd1 in cat.QuoteItemsGridData)
                    {
                        // Numbering depends on the current order of QuoteItemsGridData, so
                        // whatever order the grid holds becomes the stored order.
                        quoteitemd1.indexPosition = cnt;
                        cnt = cnt + 1;

                        //do children
                        if (quoteitemd1.Child != null)
                        {
                            foreach (var chid in quoteitemd1.Child)
                            {
                                chid.indexPosition = cnt;
                                cnt = cnt + 1;
                            }


                        }
                    }


                    //Also need to set the price to 0 for items that are messed up

                    foreach (var quoteitemd in cat.QuoteItemsGridData.Where(x => x.StockID == null && x.TraceGroup == null).ToList())
                    {
                        if (quoteitemd.Price == null)
                        {
                            quoteitemd.Price = 0;
                        }
                        if (quoteitemd.Cost == null)
                        {
                            quoteitemd.Cost = 0;
                        }
                        if (quoteitemd.Child != null)
                        {
                            foreach (var chid in quoteitemd.Child)
                            {
                                if (chid.Price == null)
                                {
                                    chid.Price = 0;
                                }
                                if (chid.Cost == null)
                                {
                                    chid.Cost = 0;
                                }
                            }
                        }
                    }

                    // Each item falls into one of three cases. OrderItemID 0 means it is not
                    // stored yet and gets inserted; isEdited means the stored copy is compared and
                    // updated; otherwise only its children and index are handled.
                    foreach (var quoteitemd in cat.QuoteItemsGridData.ToList())
                    {
                        // Both branches below post the same request whether or not StockID is set;
                        // the returned OrderItemID is written back so the index lists built later
                        // carry real IDs instead of 0.
                        if (quoteitemd.OrderItemID == 0)
                        {
                            if (quoteitemd.StockID != null)
                            {
                                // The request wraps the grid item together with the order's ID.
                                var ordi = new addorderitemToentPreCalc
                                {
                                    qes = quoteitemd,
                                    ordid = PageData.OrderID
                                };

                                await httpService.setToken();

                                var options454 = new JsonSerializerOptions
                                {

                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };

                                var res = await _httpClient.PostAsJsonAsync("/AddOrderItemToEntityPreCalc", ordi, options454);

                                var job = await res.Content.ReadFromJsonAsync<Orders_Items>(options454);
                                // Writing the ID back also means the next save treats this line as
                                // stored and does not insert it again.
                                quoteitemd.OrderItemID = job.OrderItemID;
                            }
                            else
                            {
                                var ordi = new addorderitemToentPreCalc
                                {
                                    qes = quoteitemd,
                                    ordid = PageData.OrderID
                                };

                                await httpService.setToken();

                                var options454 = new JsonSerializerOptions
                                {

                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                };

                                var res = await _httpClient.PostAsJsonAsync("/AddOrderItemToEntityPreCalc", ordi, options454);

                                var job = await res.Content.ReadFromJsonAsync<Orders_Items>(options454);
                                quoteitemd.OrderItemID = job.OrderItemID;
                            }
                        }
                        else if (quoteitemd.isEdited)
                        {
                            #region Doing editing stuff

                            await httpService.setToken();

                            var options13 = new JsonSerializerOptions
                            {

                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };

                            // A null result skips the comparison, but isEdited is still cleared
                            // below.
                            var quoteitemF = await _httpClient.GetFromJsonAsync<Orders_Items>("/GetOrderItemsByIDSaveAsync?orderItemID=" + quoteitemd.OrderItemID, options13);

                            if (quoteitemF != null)
                            {
                                // scan becomes true as soon as any field differs, and only then is
                                // the PUT issued.
                                bool scan = false;

                                if (quoteitemF.Quantity != quoteitemd.Quantity) { quoteitemF.Quantity = quoteitemd.Quantity; scan = true; }
                                if (quoteitemF.Description != quoteitemd.Description) { quoteitemF.Description = quoteitemd.Description; scan = true; }
                                if (quoteitemF.SupplierID != quoteitemd.SupplierID) { quoteitemF.SupplierID = quoteitemd.SupplierID; scan = true; }
                                if (quoteitemF.TraceableItemId != quoteitemd.WhBinTraceableItemId) { quoteitemF.TraceableItemId = quoteitemd.WhBinTraceableItemId; scan = true; }
                                // Which grid field feeds BinID depends on the stored copy:
                                // TraceBinID when it has a TraceGroup, BinItemID otherwise (see
                                // the matching check a few lines down).
                                if (quoteitemF.TraceGroup != null && quoteitemF.BinID != quoteitemd.TraceBinID) { quoteitemF.BinID = quoteitemd.TraceBinID; scan = true; }
                                if (quoteitemF.Barcode != quoteitemd.Barcode) { quoteitemF.Barcode = quoteitemd.Barcode; scan = true; }
                                if (quoteitemF.BunItemDiscount != quoteitemd.Discount) { quoteitemF.BunItemDiscount = quoteitemd.Discount; scan = true; }
                                if (quoteitemF.SerialNumber != quoteitemd.SerialNumber) { quoteitemF.SerialNumber = quoteitemd.SerialNumber; scan = true; }
                                if (quoteitemF.UnitOfMeasureID != quoteitemd.UnitofMeasureID) { quoteitemF.UnitOfMeasureID = quoteitemd.UnitofMeasureID; scan = true; }
                                if (quoteitemF.WastagePercentage != quoteitemd.WastagePercentage) { quoteitemF.WastagePercentage = quoteitemd.WastagePercentage; scan = true; }
                                if (quoteitemF.TraceableItemId != quoteitemd.WhBinTraceableItemId) { quoteitemF.TraceableItemId = quoteitemd.WhBinTraceableItemId; scan = true; }
                                if (quoteitemF.BundleParent != quoteitemd.BundleParent) { quoteitemF.BundleParent = quoteitemd.BundleParent; scan = true; }
                                if (quoteitemF.BundleGroup != quoteitemd.BundleGroup) { quoteitemF.BundleGroup = quoteitemd.BundleGroup; scan = true; }
                                if (quoteitemF.ProvisionalSum != quoteitemd.ProvisionalSum) { quoteitemF.ProvisionalSum = quoteitemd.ProvisionalSum; scan = true; }

                                if (quoteitemF.StockID != quoteitemd.StockID) { quoteitemF.StockID = quoteitemd.StockID; scan = true; }
                                if (quoteitemF.TraceGroup == null && quoteitemF.BinID != quoteitemd.BinItemID) { quoteitemF.BinID = quoteitemd.BinItemID; scan = true; }
                                if (quoteitemF.TaxCodesID != quoteitemd.TaxCodeID) { quoteitemF.TaxCodesID = quoteitemd.TaxCodeID; scan = true; }
                                if (quoteitemF.IsTask != quoteitemd.IsTask) { quoteitemF.IsTask = quoteitemd.IsTask; scan = true; }
                                if (quoteitemF.AppearOnForm != quoteitemd.AppearOnForm) { quoteitemF.AppearOnForm = quoteitemd.AppearOnForm; scan = true; }
                                if (quoteitemF.PrimeCost != quoteitemd.PrimeCost) { quoteitemF.PrimeCost = quoteitemd.PrimeCost; scan = true; }
                                if (quoteitemF.ProvisionalSum != quoteitemd.ProvisionalSum) { quoteitemF.ProvisionalSum = quoteitemd.ProvisionalSum; scan = true; }
                                if (quoteitemF.coverage != quoteitemd.coverage) { quoteitemF.coverage = quoteitemd.coverage; scan = true; }
                                if (quoteitemF.perItemCost != quoteitemd.peritemCost) { quoteitemF.perItemCost = quoteitemd.peritemCost; scan = true; }
                                // A null grid price leaves the stored ItemPrice untouched, while
                                // the cost comparison below copies Cost even when it is null.
                                if (quoteitemd.Price != null)
                                {
                                    if (quoteitemF.ItemPrice != quoteitemd.Price.Value) { quoteitemF.ItemPrice = quoteitemd.Price.Value; scan = true; }
                                }
                                if (quoteitemF.ItemCost != quoteitemd.Cost) { quoteitemF.ItemCost = quoteitemd.Cost; scan = true; }


                                if (scan == true)
                                {
                                    await httpService.setToken();

                                    var options123 = new JsonSerializerOptions
                                    {

                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    };

                                    // The whole stored item, with the changed fields merged in, is
                                    // sent back through a PUT; its boolean reply is read but not
                                    // used.
                                    var res = await _httpClient.PutAsJsonAsync("/updateOrderItem", quoteitemF, options123);
                                    await res.Content.ReadFromJsonAsync<bool>(options123);
                                }
                            }

                            // Cleared whether or not an update was needed, so an unchanged line is
                            // not fetched again on the next save.
                            quoteitemd.isEdited = false;
                            #endregion
                        }

                        // Children are handled after their parent, using the same
                        // insert-or-compare logic as parent lines.
                        if (quoteitemd.Child != null)
                        {
                            foreach (var chid in quoteitemd.Child)
                            {
                                // A child with OrderItemID 0 is inserted the same way as a new
                                // parent line, and the server's ID is stored on the child.
                                if (chid.OrderItemID == 0)
                                {
                                    if (chid.StockID != null)
                                    {
                                        var ordi = new addorderitemToentPreCalc
                                        {
                                            qes = chid,
                                            ordid = PageData.OrderID
                                        };

                                        await httpService.setToken();

                                        var options345 = new JsonSerializerOptions
                                        {

                                            PropertyNameCaseInsensitive = false,
                                            ReferenceHandler = ReferenceHandler.Preserve,
                                            MaxDepth = 128
                                        };

                                        var res = await _httpClient.PostAsJsonAsync("/AddOrderItemToEntityPreCalc", ordi, options345);

                                        var job = await res.Content.ReadFromJsonAsync<Orders_Items>(options345);
                                        chid.OrderItemID = job.OrderItemID;
                                    }
                                    else
                                    {
                                        var ordi = new addorderitemToentPreCalc
                                        {
                                            qes = chid,
                                            ordid = PageData.OrderID
                                        };

                                        await httpService.setToken();

                                        var options34 = new JsonSerializerOptions
                                        {

                                            PropertyNameCaseInsensitive = false,
                                            ReferenceHandler = ReferenceHandler.Preserve,
                                            MaxDepth = 128
                                        };

                                        var res = await _httpClient.PostAsJsonAsync("/AddOrderItemToEntityPreCalc", ordi, options34);

                                        var job = await res.Content.ReadFromJsonAsync<Orders_Items>(options34);
                                        chid.OrderItemID = job.OrderItemID;
                                    }
                                }
                                else if (chid.isEdited)
                                {
                                    #region Doing editing stuff

                                    await httpService.setToken();

                                    var options14 = new JsonSerializerOptions
                                    {

                                        PropertyNameCaseInsensitive = false,
                                        ReferenceHandler = ReferenceHandler.Preserve,
                                        MaxDepth = 128
                                    };

                                    var quoteitemF = await _httpClient.GetFromJsonAsync<Orders_Items>("/GetOrderItemsByIDSaveAsync?orderItemID=" + chid.OrderItemID, options14);

                                    if (quoteitemF != null)
                                    {
                                        bool scan = false;

                                        if (quoteitemF.Quantity != chid.Quantity) { quoteitemF.Quantity = chid.Quantity; scan = true; }
                                        if (quoteitemF.Description != chid.Description) { quoteitemF.Description = chid.Description; scan = true; }
                                        if (quoteitemF.SupplierID != chid.SupplierID) { quoteitemF.SupplierID = chid.SupplierID; scan = true; }
                                        if (quoteitemF.TraceableItemId != chid.WhBinTraceableItemId) { quoteitemF.TraceableItemId = chid.WhBinTraceableItemId; scan = true; }
                                        // For a child the bin choice is written out as an explicit
                                        // if/else: TraceBinID for a stored copy with a TraceGroup,
                                        // BinItemID otherwise.
                                        if (quoteitemF.TraceGroup != null)
                                        {
                                            if (quoteitemF.BinID != chid.TraceBinID) { quoteitemF.BinID = chid.TraceBinID; scan = true; }
                                        }
                                        else
                                        {
                                            if (quoteitemF.BinID != chid.BinItemID) { quoteitemF.BinID = chid.BinItemID; scan = true; }
                                        }
                                        if (quoteitemF.Barcode != chid.Barcode) { quoteitemF.Barcode = chid.Barcode; scan = true; }
                                        if (quoteitemF.SerialNumber != chid.SerialNumber) { quoteitemF.SerialNumber = chid.SerialNumber; scan = true; }
                                        if (quoteitemF.UnitOfMeasureID != chid.UnitofMeasureID) { quoteitemF.UnitOfMeasureID = chid.UnitofMeasureID; scan = true; }
                                        if (quoteitemF.WastagePercentage != chid.WastagePercentage) { quoteitemF.WastagePercentage = chid.WastagePercentage; scan = true; }
                                        if (quoteitemF.TraceableItemId != chid.WhBinTraceableItemId) { quoteitemF.TraceableItemId = chid.WhBinTraceableItemId; scan = true; }


                                        if (quoteitemF.ProvisionalSum != quoteitemd.ProvisionalSum) { quoteitemF.ProvisionalSum = quoteitemd.ProvisionalSum; scan = true; }

                                        if (quoteitemF.coverage != quoteitemd.coverage) { quoteitemF.coverage = quoteitemd.coverage; scan = true; }
                                        if (quoteitemF.perItemCost != chid.peritemCost) { quoteitemF.perItemCost = chid.peritemCost; scan = true; }


                                        if (quoteitemF.StockID != chid.StockID) { quoteitemF.StockID = chid.StockID; scan = true; }
                                        if (quoteitemF.TaxCodesID != chid.TaxCodeID) { quoteitemF.TaxCodesID = chid.TaxCodeID; scan = true; }
                                        if (quoteitemF.IsTask != chid.IsTask) { quoteitemF.IsTask = chid.IsTask; scan = true; }
                                        if (quoteitemF.AppearOnForm != chid.AppearOnForm) { quoteitemF.AppearOnForm = chid.AppearOnForm; scan = true; }
                                        if (quoteitemF.PrimeCost != chid.PrimeCost) { quoteitemF.PrimeCost = chid.PrimeCost; scan = true; }
                                        if (quoteitemF.ProvisionalSum != chid.ProvisionalSum) { quoteitemF.ProvisionalSum = chid.ProvisionalSum; scan = true; }
                                        if (quoteitemF.coverage != chid.coverage) { quoteitemF.coverage = chid.coverage; scan = true; }
                                        if (quoteitemF.perItemCost != chid.peritemCost) { quoteitemF.perItemCost = chid.peritemCost; scan = true; }
                                        // Unlike parent lines, a child's cost is copied only when
                                        // it is non-null, so a null child cost never clears the
                                        // stored ItemCost.
                                        if (chid.Price != null)
                                        {
                                            if (quoteitemF.ItemPrice != chid.Price.Value) { quoteitemF.ItemPrice = chid.Price.Value; scan = true; }
                                        }
                                        if (chid.Cost != null)
                                        {
                                            if (quoteitemF.ItemCost != chid.Cost.Value) { quoteitemF.ItemCost = (chid.Cost.Value); scan = true; }
                                        }


                                        // A child's update is sent only when at least one compared
                                        // field differed.
                                        if (scan == true)
                                        {
                                            await httpService.setToken();

                                            var options45 = new JsonSerializerOptions
                                            {

                                                PropertyNameCaseInsensitive = false,
                                                ReferenceHandler = ReferenceHandler.Preserve,
                                                MaxDepth = 128
                                            };

                                            var res = await _httpClient.PutAsJsonAsync("/updateOrderItem", quoteitemF, options45);
                                            await res.Content.ReadFromJsonAsync<bool>(options45);
                                        }
                                    }
                                    quoteitemd.isEdited = false;
                                    #endregion
                                }
                            }

                            //pages on the children that need to stay fixed
                            List<descUpdateOrderItemIndex> descl2 = new List<descUpdateOrderItemIndex>();
                            // Child positions are sent in a separate request per parent, built
                            // after the inserts above so each entry carries its stored
                            // OrderItemID.
                            foreach (var chid in quoteitemd.Child.ToList())
                            {
                                descUpdateOrderItemIndex h = new() { OrderItemID = chid.OrderItemID, indexPosition = chid.indexPosition };
                                descl2.Add(h);
                            }
                            await httpService.setToken();

                            var options24 = new JsonSerializerOptions
                            {

                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };

                            // This request goes out for every parent that has a Child collection,
                            // even when none of the children changed.
                            var res24 = await _httpClient.PutAsJsonAsync("/updateOrderItemIndexesSimple", descl2, options24);
                            await res24.Content.ReadFromJsonAsync<bool>(options24);
                        }
                    }

                    // The category-level index list covers only top-level grid lines; children
                    // were sent in their parent's request above.
                    List<descUpdateOrderItemIndex> descl = new List<descUpdateOrderItemIndex>();
                    foreach (var chid in cat.QuoteItemsGridData.ToList())
                    {
                        descUpdateOrderItemIndex h = new() { OrderItemID = chid.OrderItemID, indexPosition = chid.indexPosition };
                        descl.Add(h);
                    }
                    await httpService.setToken();

                    var options = new JsonSerializerOptions
                    {
                       
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };

                    // One index update is sent per processed category, after every line in it has
                    // been inserted or updated.
                    var resIdx = await _httpClient.PutAsJsonAsync("/updateOrderItemIndexesSimple", descl, options);
                    await resIdx.Content.ReadFromJsonAsync<bool>(options);

                }

                // Each total string is turned into a decimal by removing the $ and £ symbols and
                // the AUD, GBP, USD and CAD codes, then turning accounting brackets into a minus
                // sign. For example "$(12.50)" becomes "-12.50" and is stored as -12.50.
                if (TaxTotal != "" && TaxTotal != null)
                {
                    String amountText = TaxTotal.Replace("$", "").Replace("£", "").Replace("AUD", "").Replace("GBP", "").Replace("USD", "").Replace("CAD", "");
                    amountText = amountText.Replace("(", "-"); amountText = amountText.Replace(")", "");
                    // Convert.ToDecimal parses with the current culture, so any text other than
                    // the removed symbols, or a different decimal separator, makes it throw and
                    // the catch block takes over.
                    PageData.VAT = Convert.ToDecimal(amountText);
                }
                // The selling total is stored as the order's Gross amount.
                if (SellingTotal != "" && SellingTotal != null)
                {
                    String amountText = SellingTotal.Replace("$", "").Replace("£", "").Replace("AUD", "").Replace("GBP", "").Replace("USD", "").Replace("CAD", "");
                    amountText = amountText.Replace("(", "-"); amountText = amountText.Replace(")", "");
                    PageData.Gross = Convert.ToDecimal(amountText);
                }
                // The cost total is stored as the order's Net amount; empty or null strings leave
                // the current value in place for all three totals.
                if (CostTotal != "" && CostTotal != null)
                {
                    String amountText = CostTotal.Replace("$", "").Replace("£", "").Replace("AUD", "").Replace("GBP", "").Replace("USD", "").Replace("CAD", "");
                    amountText = amountText.Replace("(", "-"); amountText = amountText.Replace(")", "");
                    PageData.Net = Convert.ToDecimal(amountText);
                }

                await httpService.setToken();

                var options7 = new JsonSerializerOptions
                {
                       
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // The order is written last, after items and indexes are saved, so it carries the
                // VAT, Gross, Net and selling total worked out in this method.
                var res7 = await _httpClient.PutAsJsonAsync("/updateOrderBasic", PageData, options7);
                await res7.Content.ReadFromJsonAsync<bool>(options7);

                // Spinners are hidden here on success; the catch block hides them on failure.
                if (SpinnerObjSaveacc != null)
                    await SpinnerObjSaveacc.HideAsync();

                if (SpinnerObjSave != null)
                    await SpinnerObjSave.HideAsync();
            }
            catch (Exception ex)
            {
                // Any exception from a request, a null response or a failed parse lands here; work
                // already sent to the server stays stored and the remaining steps are skipped.
                if (SpinnerObjSaveacc != null)
                    await SpinnerObjSaveacc.HideAsync();

                if (SpinnerObjSave != null)
                    await SpinnerObjSave.HideAsync();

                // The error toast is the only sign of failure shown to the user; the method still
                // returns true afterwards.
                await ToastObjE.ShowAsync();
            }

#pragma warning restore CS0168 // Variable is declared but never used
            finally
            {
                // hasAdded is reset together with issaving after every run, whether it succeeded
                // or failed.
                hasAdded = false;
                issaving = false;
            }
            return true;
        }
    }
}
