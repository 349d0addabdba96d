/*
 * Updates estimate line items on the parts page when a stock item is picked or the unit, quantity
 * or markup changes, and also handles the floating-button, scale and low-stock dialogs.
 * processPartChange is the main path. It fills a QuickEstimateItemSelection from the chosen Stock
 * and from company settings fetched over HTTP, then resolves its tax code, cost and price. It then
 * computes totals through _calcTotals.taxtotalsingle, assigns a warehouse bin and refreshes item
 * images in the grid. quanass and discas recompute the same totals after later edits, so Price,
 * Cost, Quantity and the tax code must already be set on the line. Every HTTP call here is
 * preceded by httpService.setToken.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Syncfusion.Blazor;
using System.Net.Http.Json;
using System.Security.Claims;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.Administration;
using mibetix.DocDesigner;
using mibetix.TakeOffs;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using EmailTemplatesMethods = mibetix.EmailTemplatesMethods;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Authorization;
using System.Linq.Expressions;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;

public partial class EstimatesPartsPage : ComponentBase,IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Rebuilds line s from stock item stocki and returns true. The order of steps matters: the tax
    /// code and cost are settled first, then the price from price levels and the customer price.
    /// Totals are computed only after that, and the markup percentage is derived last from the
    /// final price and cost.
    /// </summary>
    public async Task<bool> processPartChange(QuickEstimateItemSelection s,Stock stocki,ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData)
    {
        // Serves only as the multiplier in the markup fallback used when cost is zero or null.
        int _discount = 100;
        s.Discount = 0;
        // Countries 4 and 1 take the stock item's tax code here; country 3 is decided later from
        // the company settings.
        if(countryID == 4 ||countryID == 1 )
        {
            s.TaxCodeID = stocki.TaxCodesID;
        }

        s.UnitofMeasureID = (int?)stocki.DimensionMeasure;
        await httpService.setToken();
        // Supplies CountryID, EnableTexasTax and UseAvCost, which drive the tax and cost branches
        // below.
        partChangeData pcd = await _httpClient.GetFromJsonAsync<partChangeData>("/GetAllCompanyPart",
            new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        if (stocki != null)
        {
            s.StockID = stocki.StockID;
            // Applies when the company is in country 3 and Texas tax is not switched on. An item
            // with no tax code, a code ID of 0 or a positive rate then takes the customer's tax
            // code, and keeps its previous code if there is no customer.
            if (pcd.CountryID == 3 && (pcd.EnableTexasTax == null || pcd.EnableTexasTax != true) && (stocki.TaxCodes == null || stocki.TaxCodes.TaxCodeID == 0 || stocki.TaxCodes.value > 0))
            {
                if (PageData.Customer != null)
                {
                    s.TaxCodeID = PageData.Customer.TaxCodeID;
                }
            }
            else
            {
                s.TaxCodeID = stocki.TaxCodesID;
            }
            // In the same setup, stock type 1 ends up with no tax code at all, overriding the
            // choice just made.
            if (pcd.CountryID == 3 && (pcd.EnableTexasTax == null || pcd.EnableTexasTax != true) && stocki.StockType == 1)
            {
                s.TaxCodeID = null;
            }
            // Only an explicit true selects average cost; null or false uses Cost2.
            if (pcd.UseAvCost == true)
            {
                s.Cost = stocki.Cost2Average;
            }
            else
            {
                s.Cost = stocki.Cost2;
            }
            
        }
        else
        {
            s.Cost = s.Cost;

            // Same country-3 rule as above, applied to the line's existing tax code because no
            // stock item was given.
            if (pcd.CountryID == 3 && (pcd.EnableTexasTax == null || pcd.EnableTexasTax != true) && (s.TaxCodeID == null || s.TaxCodeID == 0 || s.TaxCodeValue > 0))
            {
                if (PageData.Customer != null)
                {
                    s.TaxCodeID = PageData.Customer.TaxCodeID;
                }
            }
            else if (s.TaxCodeID != null)
            {
                s.TaxCodeID = s.TaxCodeID;
            }
            else
            {
                s.TaxCodeID = null;
            }
            if (s.PriceIncludesTax)
            {
                // Strips tax from a tax-inclusive price by dividing it by (100 + rate) / 100. A
                // rate of 100 is used when the line has no tax code or its rate is null.
                s.Price = s.Price / ((100 + (s.TaxCodeID != null ? (s.TaxCodeValue ?? 100) : 100)) / 100);
            }
        }
        if (stocki.Stock_Prices != null && stocki.Stock_Prices.Any())
        {

            // Picks the stock's default price level. If DefaultStockPriceID is unset or matches no
            // entry, the price becomes zero.
            var priceLevel = stocki.Stock_Prices.FirstOrDefault(sp => stocki.DefaultStockPriceID.HasValue && sp.StockPriceID == stocki.DefaultStockPriceID.Value);

            s.Price = priceLevel?.SellingPrice ?? decimal.Zero;
        }
        // Unless the user overrode the price, a customer-specific price from the server replaces
        // the price-level price; a null response keeps the price-level price.
        if (!s.OverriddenPrice)
        {
            getItemCostforCust itemCostRequest = new getItemCostforCust
            {
                customerID=PageData.CustomerID,
                s = stocki.StockID,
                qs = null,
                qeis = s,
                oi=null
            };
            await httpService.setToken();
            decimal? customerPrice = await (await _httpClient.PostAsJsonAsync<getItemCostforCust>("/GetItemCostForCustomer", itemCostRequest, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            })).Content.ReadFromJsonAsync<decimal?>(new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            if (customerPrice.HasValue)
            {
                s.Price = customerPrice.Value;
            }
        }
        if (s.Discount != null && s.Discount > 0)
        {
            s.Price = s.Cost * ((decimal)s.Discount / 100) + s.Cost;
        }
        // Records the resolved pre-tax unit price before totals and markup are derived from it.
        s.OriginalPrice = s.Price;
        // Totals are price times quantity plus the tax from taxtotalsingle; cost totals carry no
        // tax. taxtotalsingle reads the line's own rate, so the tax code set above is looked up
        // first.
        if (s.TaxCodeID != null)
        {
            await taxChanged(s.TaxCodeID, s);
        }
        Tuple<decimal, bool, int?> taxtotal = await _calcTotals.taxtotalsingle(s, PageData, company.TaxCodeId, _allTaxCodes.ToList(), company);
        s.totalPrice = s.Quantity * s.Price + taxtotal.Item1;
        s.totalCost = s.Quantity * s.Cost;
        await httpService.setToken();
        // Lists the warehouses allowed for this stock item. An empty or null list leaves the line
        // with no bin item.
        List<Warehouse_BinItems> whl = await _httpClient
            .GetFromJsonAsync<List<Warehouse_BinItems>>("/GetAllowedWarehousesForStockItem?stockID=" + stocki.StockID,
                new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

        if (whl != null && whl.Count > 0)
        {
            // With aistatus set, the parts detail component is switched on and re-rendered, then
            // given the first allowed warehouse. The one-second wait is skipped on Android and
            // iOS.
            if (aistatus)
            {
                canRenderParts = true;
                await InvokeAsync(StateHasChanged);
                if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                await estimatePartsDetailsPage.setDefaultWarehouse(whl.FirstOrDefault());
            }
            else
            {
                // Otherwise the first allowed warehouse and bin are sent to the server with the
                // stock ID, and the returned bin item's ID is stored on the line.
                long WarehouseIDwold = whl.FirstOrDefault().WarehouseID;
                long BinIDwold = whl.FirstOrDefault().BinID;
                if (s.StockID != null)
                {
                    whBinAllocatedModel whb = new whBinAllocatedModel
                    {
                        stockID = s.StockID.Value,
                        binid = BinIDwold,
                        whid = WarehouseIDwold
                    };
                    await httpService.setToken();
                    Warehouse_BinItems cur = await (await _httpClient.PostAsJsonAsync<whBinAllocatedModel>("/GetAllowedWarehousesForStockItemWHandBin", whb, new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    }))
                    .Content.ReadFromJsonAsync<Warehouse_BinItems>(new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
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
        // Stores markup over cost as a percentage: price 150 and cost 100 give (150 − 100) / 100 ×
        // 100 = 50.
        if (s.Cost != null && s.Cost != 0)
        {
            s.Discount = Math.Round(((decimal)s.Price - (decimal)s.Cost) / (decimal)s.Cost, 28) * 100;
        }
        else
        {
            // With zero cost the markup is the price difference times 100, so a price of 5 gives
            // 500. A null cost gives a null result.
            s.Discount = (s.Price - s.Cost) * _discount;
        }

        // Every grid row for this stock item gets the first attached document as its image;
        // without documents their temporary images are cleared.
        if(stocki.Documents != null && stocki.Documents.Count>0)
        {
            foreach(var job in QuoteItemsGridData.Where(x => x.StockID == stocki.StockID))
            {
                await downloadImage(job, stocki.Documents.FirstOrDefault());
            }
            
        }else
        {
            foreach (var add in QuoteItemsGridData.Where(x => x.StockID == stocki.StockID)){
                add.tempImage = null;
            }
        }
        return true;
    }



    /// <summary>
    /// Copies the name, type and unit of the chosen unit of measure onto the line, or blanks them
    /// when the selection is cleared. It then closes the floating panel and re-renders.
    /// </summary>
    public async void unitChanged(int? s, QuickEstimateItemSelection ts)
    {
        if (s != null)
        {
            await httpService.setToken();
            UnitOfMeasure uom = await _httpClient
                .GetFromJsonAsync<UnitOfMeasure>("/GetUnitsofMeasureByID?Mid=" + s.Value.ToString(),
                    new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
            ts.MeasureName = uom.Name;
            ts.UnitofMeasureType = uom.measureType;
            ts.UnitofMeasureUnit = uom.measureUnit;
        }
        else
        {
            ts.MeasureName = "";
            ts.UnitofMeasureType = null;
            ts.UnitofMeasureUnit = null;
        }       
        closiClick(true);
        fabVis = false;
        StateHasChanged();
    }


    /// <summary>
    /// Recomputes line totals after a quantity change, using the same formula as processPartChange:
    /// price times quantity plus the line's tax, while cost carries no tax.
    /// </summary>
    public async Task<bool> quanass(QuickEstimateItemSelection s)
    {
        Tuple<decimal, bool, int?> taxtotal = await _calcTotals.taxtotalsingle(s, PageData, company.TaxCodeId, _allTaxCodes.ToList(),company);
        s.totalPrice = s.Quantity * s.Price + taxtotal.Item1;
        s.totalCost = s.Quantity * s.Cost;
        return true;
    }

    /// <summary>
    /// Sets price from the markup percentage over cost, with no total recalculation, then
    /// re-renders: cost 80 at 25 gives 80 × 0.25 + 80 = 100.
    /// </summary>
    public async void discasmin(QuickEstimateItemSelection s)
    {
        if (s.Discount != null)
        {
            if (s.Price == null)
            {
                s.Price = 0;
            }
            s.Price = (s.Cost * ((decimal)s.Discount / 100)) + s.Cost;
        }
        StateHasChanged();
    }
    /// <summary>
    /// Sets price from the markup percentage and recomputes totals; a null Discount leaves the line
    /// untouched. A cost of 0 prices the line as if cost were 1 with nothing added back, so a
    /// markup of 25 gives a price of 0.25.
    /// </summary>
    public async Task<bool> discas(QuickEstimateItemSelection s)
    {
        if (s.Discount != null)
        {
            if (s.Cost == 0)
            {
                s.Price = 1 * ((decimal)s.Discount / 100) + 0;
            }
            else
            {
                s.Price = (s.Cost * ((decimal)s.Discount / 100)) + s.Cost;
            }

            Tuple<decimal, bool, int?> taxtotal = await _calcTotals.taxtotalsingle(s, PageData, company.TaxCodeId, _allTaxCodes.ToList(),company);

            s.totalPrice = s.Quantity * s.Price + taxtotal.Item1;
            s.totalCost = s.Quantity * s.Cost;
        }
        return true;
    }
    private async void custvalchange(Guid? args)
    {
    }
    public async Task<bool> ValidateAndGetItem(Stock stock,QuickEstimateItemSelection quoteitem)
    {
        return true;
    }
    /// <summary>
    /// Warns when taking selectedItemsQuantity from _levelToCheck would leave stock at or below its
    /// minimum or reorder level. It returns errors unchanged either way.
    /// </summary>
    private string LowStockValidation(Stock stock, decimal selectedItemsQuantity, string errors)
    {
        Warehouse_BinItems whBinItem = null;
        if(stock != null)
        {
            // Prefers the bin item in bin 1 and falls back to the first bin item.
            if (stock.Warehouse_BinItems.Any())
            {
                whBinItem = stock.Warehouse_BinItems.FirstOrDefault(x => x.BinID == 1);
                if (whBinItem == null)
                {
                    if (stock.Warehouse_BinItems.Any())
                    {
                        whBinItem = stock.Warehouse_BinItems.FirstOrDefault();
                    }
                }
            }

            // For example, a level of 12 with 5 selected leaves 7. Both checks are skipped when
            // the result is zero or below, or when MinLevel is not positive.
            decimal originalLevel = _levelToCheck - selectedItemsQuantity;
            if (whBinItem != null)
            {
                if (whBinItem.MinLevel > 0 && originalLevel>0)
                {
                    if (originalLevel <= whBinItem.MinLevel)
                    {
                        alertsvisible = true;
                        StateHasChanged();
                        AlertDialogs.openDialog("Warning: Inventory below minimum", $"Inventory is below its minimum level of {Math.Round((decimal)whBinItem.MinLevel)}, the new inventory level will be {Math.Round(originalLevel)}");
                        // Returning here means a minimum-level warning suppresses the reorder
                        // warning. With a MinLevel of 8, the remaining 7 shows only the minimum
                        // warning.
                        return errors;
                    }
                }
            }
            if (whBinItem != null)
            {
                if (whBinItem.MinLevel > 0 && originalLevel>0)
                {
                    // Reached only when the minimum check did not fire: with MinLevel 5 and
                    // ReorderLevel 10, the remaining 7 shows the reorder warning.
                    if (originalLevel <= whBinItem.ReorderLevel)
                    {
                        alertsvisible = true;
                        StateHasChanged();
                        AlertDialogs.openDialog("Warning: Inventory below reorder level", $"Inventory is below its Reorder Level of {Math.Round((decimal)whBinItem.ReorderLevel)}, the new inventory level will be {Math.Round(originalLevel)}");
                    }
                }
            }
        }
        
        return errors;
    }
    public async void VChangeTo(long args)
    {
        // Stores the target warehouse selection and re-renders so the choice shows.
        warehouseIDTo = args;
        StateHasChanged();
    }

    public async void clickFab(MouseEventArgs args)
    {
        // Expands the floating panel.
        maxiClick(true);
    }
    public async void clickFabC(MouseEventArgs args)
    {
        // Closes the floating panel and hides the floating button; clickFabCB does the same for
        // callbacks that pass a bool.
        closiClick(true);
        fabVis = false;
        StateHasChanged();
    }
    public async void clickFabCB(bool args)
    {
        closiClick(true);
        fabVis = false;
        StateHasChanged();
    }
    public async void scalePageClicked(
        int PageN, long DocID, string byteData, int _imageWidth, int _imageHeight, float? currentScale = null,
        int? unitID = null)
    {
        // Forwards all scale arguments unchanged to ScaleButton.
        ScaleButton(PageN, DocID,byteData,_imageWidth,_imageHeight,currentScale,unitID);
    }
}
