/*
 * Code-behind for the estimate parts page that merges a bundle's child lines under their parent
 * row, reprices a line when a traceable bin item is chosen for it, shows the tax breakdown, and
 * sets the AI flags. mergeBundle and processTraceablePartChange both change grid rows in place and
 * call the server through _httpClient, with httpService.setToken awaited before each request.
 * mergeBundle ends by handing the changed category to savePartsOrig. processTraceablePartChange
 * builds a line's price in layers: the base price, then markup, then the customer price, then the
 * discount, and finally adds tax from _calcTotals.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.Tax;
using static mibetix.shared.Helpers.ZippingService;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage
    {
        /// <summary>
        /// Being async void, callers cannot await the merge or catch its exceptions.
        /// </summary>
        public async void mergeBundle(List<QuickEstimateItemSelection> args, long orderCatID, int? index, List<QuickEstimateItemSelection> passedDeletedData, QuickEstimateItemSelection currentItem)
        {
            if (deletedData != null)
            {
                deletedData.Clear();
            }

            // Check for null args and return if it is null
            if (args == null) return;

            
            var cat = _ordercats.FirstOrDefault(x => x.OrderCatID == orderCatID);
            // IndexOf returns -1 when currentItem is not in this category's grid, which shifts
            // every child position computed below down by one.
            var currentItemIndex = cat.QuoteItemsGridData.IndexOf(currentItem);
            foreach (var deli in passedDeletedData.ToList())
            {
                // FirstOrDefault adds null to deletedBunData when no child of currentItem has the
                // deleted item's edit id.
                deletedBunData.Add(currentItem.Child.ToList().Where(x => x.TQuoteItemsEditId == deli.TQuoteItemsEditId).FirstOrDefault());
            }



            // deletedData was emptied above with no await in between, so this uses the fallback
            // value: the grid row whose edit id matches currentItem's.
            var cbun = deletedData.FirstOrDefault(cat.QuoteItemsGridData.ToList().FirstOrDefault(x => x.TQuoteItemsEditId == currentItem.TQuoteItemsEditId));

            // The found row becomes the bundle parent, takes its values from currentItem and stays
            // visible, while its children below are hidden.
            cbun.BundleParent = true;
            cbun.StockID = currentItem.StockID;
            cbun.BundleGroup = currentItem.BundleGroup;
            cbun.isEdited = true;
            cbun.TaxCodeID = currentItem.TaxCodeID;
            cbun.TQuoteItemsEditId = currentItem.TQuoteItemsEditId;
            cbun.Quantity = currentItem.Quantity;
            cbun.OrderCatID = cat.OrderCatID != 0 ? cat.OrderCatID : 0;
            cbun.indexPosition = currentItemIndex;
            cbun.tempCatID = cat.tempIDCat;
            cbun.UnitofMeasureID = currentItem.UnitofMeasureID;
            cbun.UnitofMeasureType = currentItem.UnitofMeasureType;
            cbun.UnitofMeasureUnit = currentItem.UnitofMeasureUnit;
            cbun.Price = currentItem.Price;
            cbun.Description = currentItem.Description;
            cbun.Cost = currentItem.Cost;
            cbun.isVis = true;
            cbun.totalPrice = currentItem.totalPrice;
            cbun.Discount = currentItem.Discount;

            Random random = new Random();

            if (currentItem.StockID != null)
            {
                await httpService.setToken();
                var tst3 = new CancellationToken();

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // With case-sensitive names and Preserve reference handling, the stock JSON may
                // carry $id/$ref metadata, up to 128 levels deep.
                var sss = await _httpClient.GetFromJsonAsync<MiniStock>(
                "/GetStockByIDMiniAddPartAsync?stockID=" + currentItem.StockID.Value, options, tst3);

                cbun.StockName = sss.Name;
                cbun.stockTypeT = sss.StockTypeT;
            }

            if (cbun.Child == null) { cbun.Child = new ObservableCollection<QuickEstimateItemSelection>(); }
            // Only children not yet saved (OrderItemID 0) that have a position are appended, each
            // placed after the parent: with the parent at index 3 and child position 0, the child
            // gets 4.
            foreach (var s in args.Where(x => x.OrderItemID == 0))
            {
                if (s.indexPosition != null)
                {
                    new Random();
                    cbun.Child.Insert(cbun.Child.Count, new QuickEstimateItemSelection()
                    {
                        StockID = s.StockID,
                        BundleGroup = s.BundleGroup,
                        isEdit = false,
                        editState = "Done",
                        TQuoteItemsEditId = s.TQuoteItemsEditId,
                        Quantity = s.Quantity,
                        OrderCatID = cat.OrderCatID != 0 ? cat.OrderCatID : 0,
                        indexPosition = currentItemIndex + 1 + s.indexPosition,
                        tempCatID = cat.tempIDCat,
                        UnitofMeasureID = s.UnitofMeasureID,
                        UnitofMeasureType = s.UnitofMeasureType,
                        UnitofMeasureUnit = s.UnitofMeasureUnit,
                        Price = s.Price,
                        Description = s.Description,
                        Cost = s.Cost,
                        isVis = false
                    });
                }
            }

            // Child is replaced by a collection of the args items themselves, so the copies
            // appended in the loop above are not kept in it.
            cbun.Child = new ObservableCollection<QuickEstimateItemSelection>(args);
            // Children that are already saved keep their own objects, but their positions are
            // shifted past the parent in the same way and they are flagged as edited so the save
            // picks them up.
            foreach (var xdss in cbun.Child.Where(x => x.OrderItemID != 0))
            {
                if (xdss.indexPosition != null)
                {
                    new Random();
                    xdss.indexPosition = currentItemIndex + 1 + xdss.indexPosition;
                    xdss.isEdited = true;
                }
            }
            await savePartsOrig(false, cat, true);
        }

        public async void setFocusedStockTax(bool args)
        {
        }

        public void editTaxCodes(string args)
        {
        }

        public async Task setTaxCodes()
        {
        }

        /// <summary>
        /// Copies stock, bin, serial and barcode details from the chosen traceable item onto line
        /// s, reprices it, computes its totals and refreshes the images of matching grid rows. In
        /// the shown code it returns true.
        /// </summary>
        public async Task<bool> processTraceablePartChange(QuickEstimateItemSelection s, Warehouse_Bin_TraceableItems tracei, Stock parentStock, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
        {
            int decNum = 100;
            // The stock tax code is copied only when countryID is 4 or 1 and the stock has one,
            // otherwise s keeps its current tax code.
            if ((countryID == 4 || countryID == 1) && tracei.WhBinItem.Stock.TaxCodesID != null)
            {
                s.TaxCodeID = tracei.WhBinItem.Stock.TaxCodesID;
            }
            if (tracei.WhBinItem.Stock.DimensionMeasure != null)
            {
                s.UnitofMeasureID = (int?)tracei.WhBinItem.Stock.DimensionMeasure;
            }
            s.Cost = tracei.Cost;
            s.StockID = tracei.WhBinItem.Stock.StockID;
            s.TraceBinID = tracei.WhBinItemId;
            // Falls back to the parent stock's barcode when the traceable item has none.
            s.Barcode = string.IsNullOrEmpty(tracei.Barcode) ? parentStock.Barcode : tracei.Barcode;
            s.SerialNumber = tracei.SerialNumber;
            s.WhBinTraceableItemId = tracei.WhBinTraceableItemId;
            if (tracei.IsPicked == null || tracei.IsPicked == false)
            {
                s.isPicked = false;
            }
            else
            {
                s.isPicked = true;
            }

            await httpService.setToken();
            var priceOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var defaultPrice = await _httpClient.PutAsJsonAsync("/GetDefaultStockPriceValue", parentStock.StockID, priceOptions);
            var dPrice = await defaultPrice.Content.ReadFromJsonAsync<sellingPriceReturnData>(priceOptions);

            // The base price is the traceable item's price, else the server's default selling
            // price for the parent stock, else 0.
            s.Price = tracei.Price == null ? dPrice.price == null ? (decimal)0.0 : (decimal)dPrice.price : (decimal)tracei.Price;

            // The parent stock's default price entry decides the markup; the markup of its price
            // band takes precedence over the entry's own markup.
            var t = parentStock.Stock_Prices.FirstOrDefault(x => x.GetIsDefaultStockPrice(parentStock));

            if (t != null && t.PriceBandIDRefNavigation != null && t.PriceBandIDRefNavigation.UseMarkup == true && t.PriceBandIDRefNavigation.JobMarkup != null)
            {
                // For example, cost 50 with JobMarkup 20 gives 50 + 50 * 20 / 100 = 60, and a null
                // cost gives 0.
                s.Price = (s.Cost + (s.Cost * t.PriceBandIDRefNavigation.JobMarkup / decNum)) ?? 0;
            }
            else if (t != null && t.UseMarkup == true && t.JobMarkup != null)
            {
                s.Price = (s.Cost + s.Cost * t.JobMarkup / decNum) ?? 0;
            }

            s.OriginalPrice = s.Price;

            // Unless the price was overridden by hand, a customer-specific price from the server
            // replaces the marked-up one, provided the server returns a non-null value.
            if (s.OverriddenPrice == false)
            {
                var getItemCostforCust = new getItemCostforCust { customerID = PageData.CustomerID, s = parentStock.StockID, qs = null, qeis = s, oi = null };

                await httpService.setToken();
                var tst3 = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var itemCostResponse = await _httpClient.PostAsJsonAsync("/GetItemCostForCustomer", getItemCostforCust, options, tst3);
                var itemCost = await itemCostResponse.Content.ReadFromJsonAsync<decimal?>(options);

                if (itemCost != null)
                {
                    s.Price = (decimal)itemCost;
                }
            }

            // A positive discount sets the price from cost rather than from the price found so
            // far: cost 50 with discount 10 gives 55.
            if (s.Discount != null && s.Discount > 0)
            {
                s.Price = s.Cost + (s.Cost * (s.Discount / 100));
            }

            // OriginalPrice is set again so that it holds the price after the customer and
            // discount steps.
            s.OriginalPrice = s.Price;

            var calcvals = await _calcTotals.taxtotalsingle(s, PageData,
                                    company.TaxCodeId, _allTaxCodes.ToList(), company);

            // Item1 of the tax result is added to the line total: quantity 2, price 60 and tax 24
            // give 144.
            s.totalPrice = (s.Quantity * s.Price) + calcvals.Item1;
            s.totalCost = s.Quantity * s.Cost;

            if (tracei.Documents != null && tracei.Documents.Count > 0)
            {
                // Every grid row that shares this traceable item receives its first document as an
                // image, or, when the item has no documents, its temporary image is cleared.
                foreach (var item in QuoteItemsGridData.Where(x => x.WhBinTraceableItemId == tracei.WhBinTraceableItemId))
                {
                    await downloadImage(item, tracei.Documents.FirstOrDefault());
                }
            }
            else
            {
                foreach (var item in QuoteItemsGridData.Where(x => x.WhBinTraceableItemId == tracei.WhBinTraceableItemId))
                {
                    item.tempImage = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the spinner and sets taxebrisible, then re-renders so both take effect before the
        /// slow breakdown call.
        /// </summary>
        public async void seeTaxMath(MouseEventArgs args)
        {
            if (SpinnerObj2 != null)
                await SpinnerObj2.ShowAsync();
            taxebrisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                // The one-second pause runs only on platforms other than Android and iOS.
                await Task.Delay(1000);
            }

            var values = await _calcTotals.taxtotalbreakdown(PageData);


            if (values.area != null)
            {
                // The area payload is compressed, so it is unzipped to JSON before it is
                // deserialized into ZipTaxResult.
                var resonse = Unzip(values.area);
                var response = System.Text.Json.JsonSerializer.Deserialize<ZipTaxResult>(resonse);
                if (taxBreakdown != null)
                {
                    taxBreakdown.openDialog(response);
                }
            } else
            {
                // A null area is treated as the company location address being unset, so no
                // breakdown is shown.
                AlertDialogs.openDialog("Address not set", "Your location address is not set and therefore the system cannot calculate taxes.");
            }

            if (SpinnerObj2 != null)
                await SpinnerObj2.HideAsync();
        }

        /// <summary>
        /// Only sets the two flags; there is no await in the method, so it completes synchronously.
        /// </summary>
        public async void showAI(bool multi)
        {
            useAI = true;
            multipleTrades = multi;
        }
    }
}
