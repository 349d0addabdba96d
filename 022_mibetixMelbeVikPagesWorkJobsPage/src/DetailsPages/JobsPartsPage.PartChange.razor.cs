/*
 * Fills in a job part row (a QuickStockSelection) after its part is changed. It takes the tax
 * code, unit, cost and price from either a traceable bin item or a plain stock record, then asks
 * the server for a customer-specific price. It then applies the discount and works out the total
 * price and cost. The plain-stock path also resolves a warehouse bin, and both paths refresh the
 * row images in QuoteItemsGridData. Every server call first refreshes the token through
 * httpService, and the results depend on shared page state: countryID, PageData.Activity, aistatus
 * and the grid data. unitChanged separately looks up a unit's display name.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.XlsIO;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.Objects;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public partial class JobsPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Copies the fields of a traceable bin item onto the row, with parentStock supplying the
        /// barcode, default price and markup. Price is settled in a fixed order: item or default
        /// price, then markup, then the customer price unless overridden, then the discount.
        /// Returns true when it runs to the end.
        /// </summary>
        public async Task<bool> processTraceablePartChange(QuickStockSelection s, Warehouse_Bin_TraceableItems tracei, Stock parentStock)
        {
            // Divisor that turns the JobMarkup percentages below into fractions.
            int hundredpercent = 100;

            // The tax code is copied only for these two country IDs and only when the stock has
            // one; otherwise the row keeps whatever TaxCodeID it already held.
            if (countryID == 4 || countryID == 1)
            {
                if (tracei.WhBinItem.Stock.TaxCodesID != null)
                {
                    s.TaxCodeID = tracei.WhBinItem.Stock.TaxCodesID;
                }
            }

            s.UnitofMeasureID = (int?)tracei.WhBinItem.Stock.DimensionMeasure;
            s.Cost = tracei.Cost;
            s.TraceBinID = tracei.WhBinItemId;
            // An empty or null item barcode falls back to the parent stock's barcode.
            s.Barcode = string.IsNullOrEmpty(tracei.Barcode)? parentStock.Barcode:tracei.Barcode;
            s.SerialNumber = tracei.SerialNumber;
            s.WhBinTraceableItemId = tracei.WhBinTraceableItemId;
            // A null IsPicked counts as not picked, so isPicked is always set to true or false.
            if (tracei.IsPicked == null || tracei.IsPicked == false)
            {
                s.isPicked = false;
            }
            else
            {
                s.isPicked = true;
            }

            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            // PUT with the parent stock ID as the body; the reply is read as
            // sellingPriceReturnData and is used below only when there is no traceable item.
            var defres = await _httpClient.PutAsJsonAsync<long>("/GetDefaultStockPriceValue", parentStock.StockID, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            var defres2 =
                    await defres.Content.ReadFromJsonAsync<sellingPriceReturnData>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve
                        ,
                        MaxDepth = 128
                    });
            // With a traceable item its own Price wins; otherwise the server default applies, and
            // a null default becomes 0.
            s.Price = tracei == null ? defres2.price == null ? 0.0m : (decimal)defres2.price : (decimal)tracei.Price;
            // The default price row is the first one that GetIsDefaultStockPrice accepts for the
            // parent stock; with none, no markup is applied.
            var selectedDefaultPrice = parentStock.Stock_Prices.FirstOrDefault(x => x.GetIsDefaultStockPrice(parentStock));
            // A price band markup takes precedence over the price row's own markup. Example: Cost
            // 40 and JobMarkup 25 give 40 + (40 * 25) / 100 = 50. The ?? 0 turns a null result
            // from a null Cost into 0.
            if (selectedDefaultPrice != null && selectedDefaultPrice.PriceBandIDRefNavigation != null && selectedDefaultPrice.PriceBandIDRefNavigation.UseMarkup == true && selectedDefaultPrice.PriceBandIDRefNavigation.JobMarkup != null)
            {
                s.Price = (s.Cost + ((s.Cost * selectedDefaultPrice.PriceBandIDRefNavigation.JobMarkup) / hundredpercent)) ?? 0;
            }
            else if (selectedDefaultPrice != null && selectedDefaultPrice != null && selectedDefaultPrice.UseMarkup == true && selectedDefaultPrice.JobMarkup != null)
            {
                s.Price = (s.Cost + ((s.Cost * selectedDefaultPrice.JobMarkup) / hundredpercent)) ?? 0;

            }

            // Records the price before the customer lookup; it is set again after the discount.
            s.OriginalPrice = s.Price;
            // A price the user has overridden is not replaced by the server's customer price.
            if (!s.OverriddenPrice)
            {

                // When the activity charges the customer, CustomerCref is sent; otherwise
                // ClientCref goes to the same endpoint. The whole row is sent as qs. A null reply
                // leaves the price as it is.
                if (PageData.Activity.ChargeCustomer == true)
                {

                    await httpService.setToken();
                    getItemCostforCust itemCostRequest = new getItemCostforCust
                    {
                        customerID = PageData.Activity.CustomerCref,
                        s = parentStock.StockID,
                        qs = s,
                        qeis = null,
                        oi = null
                    };
                    var cancellationToken2 = new CancellationToken();
                    var priceres = await _httpClient.PostAsJsonAsync<getItemCostforCust>("/GetItemCostForCustomer", itemCostRequest, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve
                        ,

                        MaxDepth = 128
                    }, cancellationToken2);
                    var priceres2 =
                        await priceres.Content.ReadFromJsonAsync<decimal?>(new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve
                            ,

                            MaxDepth = 128
                        });
                    if (priceres2 != null)
                    {
                        s.Price = (decimal)priceres2;
                    }

                }
                else
                {

                    await httpService.setToken();
                    getItemCostforCust itemCostRequest = new getItemCostforCust
                    {
                        customerID = PageData.Activity.ClientCref,
                        s = parentStock.StockID,
                        qs = s,
                        qeis = null,
                        oi = null
                    };
                    var cancellationToken2 = new CancellationToken();
                    var priceres = await _httpClient.PostAsJsonAsync<getItemCostforCust>("/GetItemCostForCustomer", itemCostRequest, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve
                        ,

                        MaxDepth = 128
                    }, cancellationToken2);
                    var priceres2 =
                        await priceres.Content.ReadFromJsonAsync<decimal?>(new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve
                            ,

                            MaxDepth = 128
                        });
                    if (priceres2 != null)
                    {
                        s.Price = (decimal)priceres2;
                    }

                }

            }
            // The discount is applied only when it is present and positive; null or zero leaves
            // the price unchanged.
            if (s.Discount != null && s.Discount > 0)
            {
                s.Price = s.Price - ((s.Price * (s.Discount.Value / 100)));
            }
            // OriginalPrice now holds the price after the customer price and discount.
            s.OriginalPrice = s.Price;
            // The first item of the tuple from taxtotalsingle is added to the line total. Example:
            // Quantity 2, Price 50 and tax 15 give 2 * 50 + 15 = 115.
            var tax = await taxtotalsingle(s);
            s.totalPrice = (s.Quantity * s.Price) + tax.Item1;

            // Total cost is quantity times cost, with no tax.
            s.totalCost = s.Quantity * s.Cost;
            // Every grid row that shares this traceable item ID gets the item's first document
            // downloaded as its image; without documents, their images are cleared.
            if (tracei.Documents != null && tracei.Documents.Count > 0)
            {
                foreach (var quick in QuoteItemsGridData.Where(x => x.WhBinTraceableItemId == tracei.WhBinTraceableItemId))
                {
                    await downloadImage(quick, tracei.Documents.FirstOrDefault());
                }
            }
            else
            {
                foreach (var quick in QuoteItemsGridData.Where(x => x.WhBinTraceableItemId == tracei.WhBinTraceableItemId))
                {
                    quick.tempImage = null;
                }
            }
            return true;

        }

        /// <summary>
        /// Fills the row from a plain stock record. Company settings from /GetAllCompany decide the
        /// tax code and whether average cost is used. The price is then built like the traceable
        /// path, and a warehouse bin is resolved before the images are refreshed. Returns true when
        /// it runs to the end.
        /// </summary>
        public async Task<bool> processPartChange(QuickStockSelection s, Stock stocki)
        {
           
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var cpp = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve
                ,

                MaxDepth = 128
            },
              cancellationToken);
            // The stock's own tax code is used unless the country ID is 3 with EnableTexasTax off.
            // It is also used there when the stock has a nonzero tax code whose value is not
            // positive. Otherwise the customer's tax code applies.
            if (countryID != 3 || cpp.EnableTexasTax == true || (stocki.TaxCodes != null && stocki.TaxCodes.TaxCodeID != 0 && !(stocki.TaxCodes.value > 0)))
            {
                s.TaxCodeID = stocki.TaxCodesID;
            }
            else
            {
                s.TaxCodeID = PageData.Activity.CustomerCrefNavigation.TaxCodeID;
            }
            // Under country 3 with the flag off, stock of type 1 gets no tax code at all.
            if (countryID == 3 && cpp.EnableTexasTax != true && stocki.StockType == 1)
            {
                s.TaxCodeID = null;
            }
            if (stocki != null)
            {
                s.StockID = stocki.StockID;
                // The same rules are applied again using the company's CountryID rather than the
                // page's countryID, and the result replaces the one set above.
                if (cpp.CountryID != 3 || cpp.EnableTexasTax == true || (stocki.TaxCodes != null && stocki.TaxCodes.TaxCodeID != 0 && !(stocki.TaxCodes.value > 0)))
                {
                    s.TaxCodeID = stocki.TaxCodesID;
                }
                else
                {
                    s.TaxCodeID = PageData.Activity.CustomerCrefNavigation.TaxCodeID;
                }
                if (cpp.CountryID == 3 && cpp.EnableTexasTax != true && stocki.StockType == 1)
                {
                    s.TaxCodeID = null;
                }
                // UseAvCost picks AverageCost; otherwise Cost2 is the row cost.
                if (cpp.UseAvCost == true)
                {
                    s.Cost = stocki.AverageCost;
                }
                else
                {
                    s.Cost = stocki.Cost2;
                }
            }
            else
            {
                s.Cost = s.Cost;
                if (cpp.CountryID == 3 && cpp.EnableTexasTax != true && (s.TaxCodeID == null || s.TaxCodeID == 0 || s.TaxCodeValue > 0))
                {
                    s.TaxCodeID = PageData.Activity.CustomerCrefNavigation.TaxCodeID;

                }
                else if (s.TaxCodeID != null)
                {
                    s.TaxCodeID = s.TaxCodeID;
                }
                else
                {
                    s.TaxCodeID = null;

                }

                s.Price = s.Price / ((100 + (s.TaxCodeID == null ? 100 : s.TaxCodeValue == null ? 100 : s.TaxCodeValue.Value)) / 100);
            }
            s.UnitofMeasureID = (int?)stocki.DimensionMeasure;
            if (stocki.Stock_Prices != null && stocki.Stock_Prices.Any())
            {
                // The price row is the one whose ID matches DefaultStockPriceID; with no default
                // ID or no match, the price becomes 0. If the stock has no price rows, the price
                // is left untouched.
                var defprice = stocki.Stock_Prices.FirstOrDefault(sp => stocki.DefaultStockPriceID.HasValue && sp.StockPriceID == stocki.DefaultStockPriceID.Value);
                s.Price = defprice == null ? 0m : defprice.Price;

            }

            // Same customer or client price lookup as the traceable path, skipped when the price
            // is overridden.
            if (s.OverriddenPrice == false)
            {
                if (PageData.Activity.ChargeCustomer == true)
                {
                    var itemCostRequest = new getItemCostforCust
                    {
                        customerID = PageData.Activity.CustomerCref,
                        s = stocki.StockID,
                        qs = s,
                        qeis = null,
                        oi = null
                    };
                    await httpService.setToken();
                    var cancellationToken2 = new CancellationToken();
                    var priceres = await _httpClient.PostAsJsonAsync<getItemCostforCust>("/GetItemCostForCustomer", itemCostRequest, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve
                        ,

                        MaxDepth = 128
                    }, cancellationToken2);
                    var priceres2 =
                        await priceres.Content.ReadFromJsonAsync<decimal?>(new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve
                            ,

                            MaxDepth = 128
                        });
                    if (priceres2 != null)
                    {
                        s.Price = (decimal)priceres2;
                    }

                }
                else
                {
                    var getPCCostv = new getItemCostforCust
                    {
                        customerID = PageData.Activity.ClientCref,
                        s = stocki.StockID,
                        qs = s,
                        qeis = null,
                        oi = null
                    };
                    await httpService.setToken();
                    var cancellationToken2 = new CancellationToken();
                    var priceres = await _httpClient.PostAsJsonAsync<getItemCostforCust>("/GetItemCostForCustomer", getPCCostv, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve
                        ,

                        MaxDepth = 128
                    }, cancellationToken2);
                    var priceres2 =
                        await priceres.Content.ReadFromJsonAsync<decimal?>(new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve
                            ,

                            MaxDepth = 128
                        });
                    if (priceres2 != null)
                    {
                        s.Price = (decimal)priceres2;
                    }


                }
            }

            // Positive discounts only; null or zero leaves the price.
            if (s.Discount != null && s.Discount > 0)
            {
                s.Price = s.Price - ((s.Price * (s.Discount.Value / 100)));
            }

            // OriginalPrice holds the final discounted price, and the totals follow the same
            // formula as the traceable path.
            s.OriginalPrice = s.Price;
            var tax = await taxtotalsingle(s);
            s.totalPrice = (s.Quantity * s.Price) + tax.Item1;

            s.totalCost = s.Quantity * s.Cost;
            await httpService.setToken();
            var cancellationToken3 = new CancellationToken();
            // Fetches the warehouse bin items this stock may come from; a null or empty list
            // leaves the row with no bin.
            var whl = await _httpClient.GetFromJsonAsync<List<Warehouse_BinItems>>("/GetAllowedWarehousesForStockItem?stockID=" + stocki.StockID, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve
                ,

                MaxDepth = 128
            }, cancellationToken3);
            if (whl != null && whl.Count() > 0)
            {
                // With aistatus set, the parts section is made renderable and redrawn before the
                // first allowed warehouse is handed to the child details page. The one-second
                // pause happens only on platforms other than Android and iOS.
                if (aistatus)
                {
                    canRenderParts = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    await jobPartsDetailsPage.setDefaultWarehouse(whl.FirstOrDefault());

                }
                else
                {
                    // Otherwise the first allowed entry supplies the warehouse and bin IDs used to
                    // look up one specific bin item.
                    var warehouseid1 = whl.FirstOrDefault().WarehouseID;
                    var warehouseid2 = whl.FirstOrDefault().BinID;

                    //get warehouse bin
                    if (s.StockID != null)
                    {
                        var whb =
                        new whBinAllocatedModel
                        {
                            stockID = s.StockID.Value,
                            binid = warehouseid2,
                            whid = warehouseid1
                        };
                        await httpService.setToken();
                        var cts = new CancellationToken();
                        var warehousebinitems = await _httpClient.PostAsJsonAsync<whBinAllocatedModel>("/GetAllowedWarehousesForStockItemWHandBin", whb, new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve
                            ,

                            MaxDepth = 128
                        }, cts);



                        var cur =
                        await warehousebinitems.Content.ReadFromJsonAsync<Warehouse_BinItems>(new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve
                            ,

                            MaxDepth = 128
                        });
                        // The bin item returned for that stock, warehouse and bin becomes the
                        // row's BinItemID.
                        s.BinItemID = cur.WarehouseBinItemID;

                    }
                    else
                    {
                        s.BinItemID = null;
                    }
                }

            }
            else
            {
                s.BinItemID = null;
            }

            // Grid rows with this StockID get the stock's first document as their image, or have
            // it cleared when the stock has no documents.
            if (stocki.Documents != null && stocki.Documents.Count > 0)
            {
                foreach (var quick in QuoteItemsGridData.Where(x => x.StockID == stocki.StockID))
                {
                    await downloadImage(quick, stocki.Documents.FirstOrDefault());
                }
            }
            else
            {
                foreach (var quick in QuoteItemsGridData.Where(x => x.StockID == stocki.StockID))
                {
                    quick.tempImage = null;
                }
            }

            return true;
        }

        //function to handle units change
        public async void unitChanged(int? s, QuickStockSelection ts)
        {

            // Fetches the unit by ID and copies its Name onto the row. A null ID leaves
            // MeasureName unchanged. The method is async void, so callers cannot await it or catch
            // its exceptions.
            if (s != null)
            {
                await httpService.setToken();
                var cancellationToken17 = new CancellationToken();
                var unitname = await _httpClient.GetFromJsonAsync<UnitOfMeasure>("/GetUnitsofMeasureByID?Mid=" + s.Value.ToString(), new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve
                    ,

                    MaxDepth = 128
                }, cancellationToken17);
                ts.MeasureName = unitname.Name;
            }
        }



    }
}
