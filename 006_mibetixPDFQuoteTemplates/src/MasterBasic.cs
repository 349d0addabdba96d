/*
 * Loads quote line data for a PDF template from the HTTP API and computes line prices, totals and
 * markup percentages. Each category loader posts the parent ID to a categories endpoint, then
 * loads every category's items in turn with a 1-based category counter, flags whether any item has
 * a QuoteItemID or is a quote request, and numbers the categories from zero in ItemIndex. Order
 * and invoice categories are kept in _ordercats and _invoicecats, while change order categories
 * are returned to the caller. calLineT, quanass and discas then recompute Price, totalPrice and
 * totalCost from Quantity, Cost and Discount.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Xml.Serialization;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Data;
using System.Web;

using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace mibetix.PDFQuoteTemplates;

public partial class MasterBasic : PDFBase, IDisposable, IAsyncDisposable
{

    /// <summary>
    /// Returns true whether or not oo is null; when oo is null, _ordercats keeps its previous
    /// value.
    /// </summary>
    public async Task<bool> setOrderCategories(MiniOrder oo)
    {
        if (oo != null)
        {
            // Asks for at most 500 categories of this order with an empty search text.
            searchordcats args = new searchordcats()
            {
                ParentID = oo.OrderID,
                MaxResults = 500,
                SearchText = ""
            };
            await httpService.setToken();
            // Preserve writes and reads $id/$ref metadata in both the request and the response,
            // and case-sensitive matching means JSON property names must match the model exactly.
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var buns = await
            (await _httpClient.PostAsJsonAsync("/SearchOrderPartsCats", args, options)).Content.ReadFromJsonAsync<List<Orders_Items_Cats>>(options);


            int countCats = 0;
            // Categories are loaded one after another, so countCats is 1 for the first category, 2
            // for the second, and so on.
            foreach (var cat in buns.ToList())
            {
                countCats = countCats + 1;
                await setQuoteItems(cat.OrderCatID, cat, oo, countCats);

                // These flags depend on QuoteItemsGridData having been filled by the await just
                // above.
                cat.cathasJobs = cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null);
                cat.cathasQR = cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true);
            }

            // Assigned only after every category's items are loaded, so _ordercats never holds a
            // half-loaded list from this call.
            _ordercats = new List<Orders_Items_Cats>(buns);
            // ItemIndex is zero-based and follows the server's order, so three categories get 0, 1
            // and 2.
            int Sindex = 0;
            foreach (var cn in _ordercats)
            {
                cn.ItemIndex = Sindex;
                Sindex++;
            }
        }


        return true;
    }
    /// <summary>
    /// Same flow as setOrderCategories, but the list is returned instead of stored, and null is
    /// returned for a null change order.
    /// </summary>
    public async Task<List<Change_Orders_Cats>> setChangeOrderCategories(ChangeOrderSimplified oo)
    {
        if (oo != null)
        {
            searchinvcats args = new searchinvcats()
            {
                ParentID = oo.ChangeID,
                MaxResults = 500,
                SearchText = ""
            };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            // The request reuses the invoice category search arguments, with the change order's
            // ChangeID as ParentID.
            var buns = await
            (await _httpClient.PostAsJsonAsync("/SearchChangeOrdersPartsCats", args, options)).Content.ReadFromJsonAsync<List<Change_Orders_Cats>>(options);


            int countCats = 0;
            foreach (var cat in buns.ToList())
            {
                countCats = countCats + 1;
                await setChangeOrderItems(cat.ChangeCatID, cat, oo, countCats);

                cat.cathasJobs = cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null);
                cat.cathasQR = cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true);
            }

            int Sindex = 0;
            foreach (var cn in buns)
            {
                cn.ItemIndex = Sindex;
                Sindex++;
            }

            return buns;
        }

        return null;
    }

    /// <summary>
    /// Loads one change order category's items and any bundle children, derives each priced item's
    /// Discount as a markup percentage over Cost, and marks traceable child items as picked or not
    /// picked. Returns true.
    /// </summary>
    public async Task<bool> setChangeOrderItems(long ChangeCatID, Change_Orders_Cats cats, ChangeOrderSimplified oo, int countCats)
    {
        // Multiplier that turns the markup ratio into a percentage.
        int dqa = 100;
        if (oo != null)
        {
            searchChangeOrdersItems args = new searchChangeOrdersItems()
            {
                ParentID = oo.ChangeID,
                MaxResults = 500,
                SearchText = "",
                ChangeOrderCatID = ChangeCatID,
                countCats = countCats
            };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var jawn = await
                (await _httpClient.PostAsJsonAsync("/SearchChangeOrderPartsAndChargesMini", args, options)).Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options);

            // Replaces the category's previous items with the new list.
            cats.QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(jawn);

            foreach (var bun in cats.QuoteItemsGridData)
            {
                // Bundle parents get their child lines from a second request keyed on BundleGroup
                // and this category's ID.
                if (bun.BundleParent == true)
                {
                    searchChangeOrdersBundleItems args2 = new searchChangeOrdersBundleItems()
                    {
                        ParentID = oo.ChangeID,
                        MaxResults = 500,
                        SearchText = "",
                        bundleGroup = bun.BundleGroup,
                        ChangeOrderCatID = ChangeCatID

                    };
                    await httpService.setToken();
                    JsonSerializerOptions options3 = new JsonSerializerOptions()
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };

                    var jawnwe = await
                        (await _httpClient.PostAsJsonAsync("/SearchChangeOrderPartsAndChargesBundleMini", args2, options3)).Content.ReadFromJsonAsync<List<QuickEstimateItemSelection>>(options3);

                    bun.Child = new ObservableCollection<QuickEstimateItemSelection>(jawnwe);

                }

            }

        }
        // This runs even when oo is null, and then works on whatever items the category already
        // held.
        if (cats.QuoteItemsGridData != null)
            foreach (var qs in cats.QuoteItemsGridData.ToList())
            {
                if (qs.Price != null)
                {
                    qs.OriginalPrice = qs.OriginalPrice;
                    if (qs.Cost != 0)
                    {
                        // Markup relative to cost: Cost 50 and Price 60 give (10 / 50) * 100 = 20,
                        // which discas turns back into a Price of 60.
                        qs.Discount = ((qs.Price - qs.Cost) / qs.Cost) * dqa;
                    }
                    else
                    {
                        // With zero cost the ratio has no divisor, so the price itself times 100
                        // is stored: Price 0.2 gives 20, and discas maps 20 back to 0.2.
                        qs.Discount = (qs.Price - qs.Cost) * dqa;
                    }
                }
            }
        // Only traceable items that are not trace parents are checked, with one GET per item.
        if (cats.QuoteItemsGridData != null)
            foreach (var bun in cats.QuoteItemsGridData.ToList().Where(x => x.TraceGroup != null && x.TraceParent != true))
            {

                await httpService.setToken();
                JsonSerializerOptions options3 = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                var wha = await
                   _httpClient.GetFromJsonAsync<MiniAllStock>("/GetTraceableByIDAddAsync?traceID=" + bun.WhBinTraceableItemId, options3);
                // A null IsPicked counts as not picked.
                if (wha.IsPicked == null || wha.IsPicked == false)
                {
                    bun.isPicked = false;
                }
                else
                {
                    bun.isPicked = true;
                }
            }
        return true;
    }

    /// <summary>
    /// Same flow as setOrderCategories for an invoice, storing the result in _invoicecats; returns
    /// true whether or not oo is null.
    /// </summary>
    public async Task<bool> setInvoiceCategories(MiniInvoice oo)
    {
        if (oo != null)
        {
            searchinvcats args = new searchinvcats()
            {
                ParentID = oo.InvoiceID,
                MaxResults = 500,
                SearchText = ""
            };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var buns = await
            (await _httpClient.PostAsJsonAsync("/SearchInvoicePartsCats", args, options)).Content.ReadFromJsonAsync<List<Invoices_Items_Cats>>(options);


            int countCats = 0;
            foreach (var cat in buns.ToList())
            {
                countCats = countCats + 1;
                await setInvoiceItems(cat.InvoiceCatID, cat, oo, countCats);

                cat.cathasJobs = cat.QuoteItemsGridData.Any(x => x.QuoteItemID != null);
                cat.cathasQR = cat.QuoteItemsGridData.Any(x => x.IsQuoteRequest == true);
            }

            _invoicecats = new List<Invoices_Items_Cats>(buns);
            int Sindex = 0;
            foreach (var cn in _invoicecats)
            {
                cn.ItemIndex = Sindex;
                Sindex++;
            }
        }


        return true;
    }

    /// <summary>
    /// When isex is true, recomputes totals for every line in the category. calcstatus is reset to
    /// false in either case. Returns true.
    /// </summary>
    public async Task<bool> calLineT(Orders_Items_Cats cat, bool isex, Orders oo)
    {

        if (isex == true)
            foreach (var qs in cat.QuoteItemsGridData.ToList())
            {

                // && binds tighter than ||, so a line qualifies when Quantity is positive and
                // Price is nonzero; a null Price or Quantity fails both comparisons.
                if (qs.Quantity > 0 && qs.Price > 0 || qs.Quantity > 0 && qs.Price < 0)
                {
                    await quanass(qs, oo);
                    // When Discount is set, discas overwrites the Price that quanass just used and
                    // recomputes both totals from Cost.
                    if (qs.Discount != null && qs.Discount != 0)
                        await discas(qs, oo);

                }
                else
                {
                    // Only totalPrice is zeroed; totalCost keeps its previous value.
                    qs.totalPrice = 0;
                }
            }
        calcstatus = false;
        return true;
    }

    /// <summary>
    /// MiniOrder overload with the same logic as the Orders version above.
    /// </summary>
    public async Task<bool> calLineT(Orders_Items_Cats cat, bool isex, MiniOrder oo)
    {

        if (isex == true)
            foreach (var qs in cat.QuoteItemsGridData.ToList())
            {

                if (qs.Quantity > 0 && qs.Price > 0 || qs.Quantity > 0 && qs.Price < 0)
                {
                    await quanass(qs, oo);
                    if (qs.Discount != null && qs.Discount != 0)
                        await discas(qs, oo);

                }
                else
                {
                    qs.totalPrice = 0;
                }
            }
        calcstatus = false;

        return true;
    }


    /// <summary>
    /// Line totals are quantity times unit value: Quantity 3 and Price 60 give totalPrice 180.
    /// </summary>
    public async Task<bool> quanass(QuickEstimateItemSelection s, Orders oo)
    {
        s.totalPrice = s.Quantity * s.Price;
        s.totalCost = s.Quantity * s.Cost;
        return true;
    }
    public async Task<bool> quanass(QuickEstimateItemSelection s, MiniOrder oo)
    {
        s.totalPrice = s.Quantity * s.Price;
        s.totalCost = s.Quantity * s.Cost;
        return true;
    }

    /// <summary>
    /// Sets Price to Cost plus Discount percent of Cost, for example Cost 50 and Discount 20 give
    /// 60, and does not touch the totals.
    /// </summary>
    public async void discasmin(QuickEstimateItemSelection s)
    {
        if (s.Discount != null)
            s.Price = s.Cost + (s.Cost * (s.Discount.Value / 100));

    }
    /// <summary>
    /// Rebuilds Price from Cost and the Discount markup percentage, then recomputes both totals. It
    /// does nothing when Discount is null.
    /// </summary>
    public async Task<bool> discas(QuickEstimateItemSelection s, Orders oo)
    {

        if (s.Discount != null)
        {
            // With zero cost, the Discount percentage becomes the price itself: Discount 20 gives
            // Price 0.2.
            if (s.Cost == 0)
            {
                s.Price = 1 * (s.Discount.Value / 100) + 0;
            }
            else
            {
                // For example, Cost 50 and Discount 20 give 50 * 0.2 + 50 = 60, and Quantity 3
                // then gives totalPrice 180 and totalCost 150.
                s.Price = (s.Cost * (s.Discount.Value / 100) + s.Cost);
            }
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;

        }
        return true;
    }


    /// <summary>
    /// MiniOrder overload with the same pricing rules as the Orders version above.
    /// </summary>
    public async Task<bool> discas(QuickEstimateItemSelection s, MiniOrder oo)
    {

        if (s.Discount != null)
        {
            if (s.Cost == 0)
            {
                s.Price = 1 * (s.Discount.Value / 100) + 0;
            }
            else
            {
                s.Price = (s.Cost * (s.Discount.Value / 100) + s.Cost);
            }
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;
        }
        return true;
    }
}
