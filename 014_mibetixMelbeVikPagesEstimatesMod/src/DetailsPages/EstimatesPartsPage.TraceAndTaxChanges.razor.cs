/*
 * Handles the pick events of the estimate parts grid: choosing a traceable item, a stock part or
 * an external store item for a row, and changing a row's tax code. Each request first calls
 * httpService.setToken, then fetches records through _httpClient with System.Text.Json options
 * that keep $id/$ref reference metadata, and copies the fetched values onto the
 * QuickEstimateItemSelection row. A bundle parent gets child rows added through
 * createQuoteItemBundle or createQuoteItemBundleFT. A traceable item goes through
 * createTraceableItem and processTraceablePartChange. Bundle and traceable picks end by
 * recalculating the page totals with _calcTotals, and SpinnerObj is shown while a pick is being
 * processed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage
    {
        /// <summary>
        /// Adds the traceable item with trace ID args under row s and fills it in. The first lookup
        /// gives the item's WhBinTraceableItemId and StockID. The new row is created in
        /// s.TraceGroup, so s.TraceGroup must have a value. It is placed using the index of the row
        /// whose OrderItemID is quoteItemID. If no row matches, FirstOrDefault gives null and
        /// IndexOf gives -1. The stock record and the warehouse-bin trace record are then fetched
        /// and passed with the new row to processTraceablePartChange. The method always returns
        /// true.
        /// </summary>
        private async Task<bool> createTraceItemD(QuickEstimateItemSelection s, long args, long quoteItemID, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {
            await httpService.setToken();
            var ctoken = new CancellationToken();
            // Case-sensitive property names, and ReferenceHandler.Preserve so that $id/$ref
            // metadata in the server JSON is resolved back into shared object references. MaxDepth
            // 128 allows deeply nested graphs.
            var optionscust = new System.Text.Json.JsonSerializerOptions();
            optionscust.PropertyNameCaseInsensitive = false;
            optionscust.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            optionscust.MaxDepth = 128;
            var stocki = await _httpClient.GetFromJsonAsync<MiniAllStock>("/GetTraceableByIDAddAsync?traceID=" + args, optionscust, ctoken);
            var orderitemindex = QuoteItemsGridData.IndexOf(QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == quoteItemID));

            // Creates the child row before the stock and trace records below are fetched. Those
            // records are only applied to the row if this call returned one.
            var s2 = await createTraceableItem(stocki.WhBinTraceableItemId, s.TraceGroup.Value, orderitemindex, QuoteItemsGridData, ordercats);

            await httpService.setToken();
            var ctokenx = new CancellationToken();
            var optionscustx = new System.Text.Json.JsonSerializerOptions();
            optionscustx.PropertyNameCaseInsensitive = false;
            optionscustx.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            optionscustx.MaxDepth = 128;
            var stockix = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAddPartAsync?stockID=" + stocki.StockID, optionscustx, ctokenx);

            await httpService.setToken();
            var ctoken1x = new CancellationToken();
            var optionscust1x = new System.Text.Json.JsonSerializerOptions();
            optionscust1x.PropertyNameCaseInsensitive = false;
            optionscust1x.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
            optionscust1x.MaxDepth = 128;
            // Looks up the trace record by the warehouse-bin traceable item ID from the first
            // response, not by the args trace ID.
            var wtraceablex = await _httpClient.GetFromJsonAsync<Warehouse_Bin_TraceableItems>("/GetTraceableByIDAsync?traceID=" + stocki.WhBinTraceableItemId, optionscust1x, ctoken1x);
            if (s2 != null)
            {
                // Copies the fetched stock and trace data onto the new row. Skipped when
                // createTraceableItem returned null, but StateHasChanged still re-renders.
                await processTraceablePartChange(s2, wtraceablex, stockix, QuoteItemsGridData);
            }
            StateHasChanged();

            return true;
        }
        /// <summary>
        /// Event handler for the trace selector of a grid row. An args value of 0 means no
        /// selection and does nothing. Otherwise SpinnerObj wraps the whole createTraceItemD call.
        /// </summary>
        private async void onRowFilterTraceChange(QuickEstimateItemSelection s, long args, long quoteItemID, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats)
        {

            if (args != 0)
            {

                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                await createTraceItemD(s, args, quoteItemID, QuoteItemsGridData, ordercats);
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
        }

        /// <summary>
        /// Sets the tax fields of row ts from tax code s. For a non-null s it fetches the TaxCodes
        /// record and copies its display text, ID and value. For null it clears them to "", null
        /// and 0. It always returns true. onRowFilterInvChange relies on TaxCodeValue being filled
        /// before it runs its cost arithmetic.
        /// </summary>
        public async Task<bool> taxChanged(int? s, QuickEstimateItemSelection ts)
        {
            if (s != null)
            {
                await httpService.setToken();
                var ctoken = new CancellationToken();
                var optionscust = new System.Text.Json.JsonSerializerOptions();
                optionscust.PropertyNameCaseInsensitive = false;
                optionscust.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                optionscust.MaxDepth = 128;
                var tax = await _httpClient.GetFromJsonAsync<TaxCodes>("/GetTaxCodeByID?args=" + s.Value, optionscust, ctoken);
                ts.FormatTaxCodeValueOneLine = tax.FormatTaxCodeValueOneLine;
                ts.TaxCodeID = tax.TaxCodeID;
                ts.TaxCodeValue = tax.value;
            }
            else
            {
                ts.FormatTaxCodeValueOneLine = "";
                ts.TaxCodeID = null;
                ts.TaxCodeValue = 0;
            }

            return true;
        }
        /// <summary>
        /// Handles a part pick for a grid row. A null args does nothing. A ministock with a
        /// non-empty store and storeSKU is treated as an external store item: its data is copied
        /// in, and the cost is adjusted by country. The row then either opens the coverage dialog
        /// or gets a unit and markup suggested by the server. Any other pick is loaded from stock
        /// by ID args, and bundle and traceable types get extra handling.
        /// </summary>
        private async void onRowFilterInvChange(QuickEstimateItemSelection s, long? args, long quoteItemID, ObservableCollection<QuickEstimateItemSelection> QuoteItemsGridData, Orders_Items_Cats ordercats, MiniBrowseStock? ministock)
        {
            // Percentage base for the tax arithmetic below.
            var MiscRate = 100;

            if (args != null)
            {

                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                // All four checks must pass for the external-store branch. An empty store or SKU
                // falls through to the stock lookup by args.
                if (ministock != null && ministock.store != null && ministock.store != "" && ministock.storeSKU != null && ministock.storeSKU != "")
                {
                    // StockID is cleared because the row no longer refers to a stock record.
                    s.StockID = null;
                    s.StockName = ministock.Name;
                    // Parsed with NumberStyles.Currency in the current culture, so a currency
                    // symbol and group separators are accepted. Text that does not parse throws
                    // FormatException.
                    s.Cost = decimal.Parse(ministock.CostPrice, System.Globalization.NumberStyles.Currency);
                    s.tempImage = ministock.imageURL;
                    // The serial number encodes the source as "~" + store + "|" + storeSKU. For
                    // example, store "A" and SKU "B" give "~A|B".
                    s.SerialNumber = s.SerialNumber = "~" + ministock.store + "|" + ministock.storeSKU;
                    s.stockDescription = ministock.storeItemLink;
                    s.Description = ministock.Name;
                    // Only countryID 1 and 4 adjust the cost. For any other country the parsed
                    // cost stays as it is.
                    if (countryID == 1)
                    {
                        s.TaxCodeID = 1;
                        if (s.TaxCodeID != null)
                        {
                            // Loads tax code 1 onto the row so that TaxCodeValue is set for the
                            // arithmetic that follows.
                            await taxChanged(s.TaxCodeID, s);
                        }
                        // Removes the tax contained in a tax-inclusive cost. With Cost 115 and
                        // TaxCodeValue 15: mod1 = 11500, mod2 = 115, mod3 = 100, mod4 = 0.15,
                        // newpricebase = 15, and Cost becomes 100.
                        var mod1 = (s.Cost * MiscRate);
                        var mod2 = (MiscRate + s.TaxCodeValue);
                        var mod3 = (mod1 / mod2);
                        var mod4 = (s.TaxCodeValue / MiscRate);
                        var newpricebase = mod3 * mod4;
                        s.Cost = s.Cost - Convert.ToDecimal(newpricebase);

                    }
                    if (countryID == 4)
                    {
                        s.TaxCodeID = 1;
                        if (s.TaxCodeID != null)
                        {
                            await taxChanged(s.TaxCodeID, s);
                        }
                        // Subtracts TaxCodeValue percent of the cost itself. With Cost 110 and
                        // TaxCodeValue 10: newtotalprice = 1100, and Cost becomes 110 - 11 = 99.
                        var newtotalprice = s.Cost * s.TaxCodeValue;
                        s.Cost = s.Cost - Convert.ToDecimal(newtotalprice / MiscRate);
                    }
                    // For these listed unit-of-measure IDs the row goes to the coverage dialog
                    // instead of the server suggestions. A null unit goes to the suggestions.
                    if (s.UnitofMeasureID != null && (s.UnitofMeasureID == 1 || s.UnitofMeasureID == 2 || s.UnitofMeasureID == 3 || s.UnitofMeasureID == 10 || s.UnitofMeasureID == 11 || s.UnitofMeasureID == 12))
                    {

                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.ShowAsync();
                        }
                        // Setting aicovsvisible, re-rendering and waiting one second lets the page
                        // render before openDialog is called on aICoverage.
                        aicovsvisible = true;
                        StateHasChanged();
                        await Task.Delay(1000);

                        // Passes the row's coverage, the name of its unit (null if _Measures has
                        // no match) and the row itself, so the dialog can write back to s.
                        aICoverage.openDialog("", "", s.coverage, _Measures.FirstOrDefault(x => x.MeasureID == s.UnitofMeasureID)?.Name, s.UnitofMeasureID, s.Description, s, false);
                    }
                    else
                    {

                        await httpService.setToken();
                        var ctoken = new CancellationToken();
                        var options = new System.Text.Json.JsonSerializerOptions();
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options.MaxDepth = 128;
                        // Sends the StockName as a JSON string and reads back an integer, which
                        // becomes the row's UnitofMeasureID.
                        var response = await this._httpClient.PostAsJsonAsync<string>("/GetAISuggestedUnits", s.StockName, options, ctoken);
                        var results = await response.Content.ReadFromJsonAsync<int>(options);
                        s.UnitofMeasureID = results;


                        await httpService.setToken();
                        var ctoken2 = new CancellationToken();
                        var options2 = new System.Text.Json.JsonSerializerOptions();
                        options2.PropertyNameCaseInsensitive = false;
                        options2.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options2.MaxDepth = 128;
                        // The markup is requested for the same StockName and read as a
                        // whole-number percentage.
                        var response2 = await this._httpClient.PostAsJsonAsync<string>("/GetAISuggestedMarkup", s.StockName, options2, ctoken2);
                        var results2 = await response2.Content.ReadFromJsonAsync<int>(options2);
                        // A markup of zero or less leaves Discount untouched and sets Price to Cost.
                        if (results2 > 0)
                        {
                            if (s.Cost != null)
                            {
                                // The markup is added on top of cost. With results2 25 and Cost
                                // 80: margin = 0.25, Price = 20 + 80 = 100, and Discount is set to
                                // 25.
                                decimal margin = ((decimal)results2 / 100);
                                s.Price = (s.Cost * margin) + s.Cost;
                                s.Discount = results2;
                            }
                        }
                        else
                        {
                            s.Price = s.Cost;
                        }
                    }
                    StateHasChanged();
                    // Both the dialog path and the suggestion path hide SpinnerObj here.
                    // SpinnerObj2, shown for the dialog, is not hidden in this method.
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                }
                else
                {
                    await httpService.setToken();
                    var ctoken = new CancellationToken();


                    var optionscust = new System.Text.Json.JsonSerializerOptions();
                    optionscust.PropertyNameCaseInsensitive = false;
                    optionscust.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                    optionscust.MaxDepth = 128;
                    // Stock branch: args is the StockID. The returned StockType decides the bundle
                    // and traceable handling below.
                    var stocki = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAddPartAsync?stockID=" + args.Value, optionscust, ctoken);

                    s.coverage = stocki.coverage;
                    s.StockName = stocki.StockName;
                    s.Description = stocki.StockDescription;
                    s.stockType = stocki.StockType;
                    s.stockTypeT = stocki.StockTypeT;

                    // A new GUID is made on every pick. It is only stored when the part is a
                    // bundle (StockType 3), where it links the parent row to its child rows.
                    Guid newTemp = Guid.NewGuid();
                    if (stocki.StockType == 3)
                    {
                        // Marks this row as the bundle parent and leaves edit mode for the row and
                        // the page.
                        s.BundleGroup = newTemp;
                        s.BundleParent = true;
                        s.isEdit = false;
                        s.editState = "Edit";
                        isEditingItem = false;
                    }

                    // A new trace group per pick. It is stored only for StockType 4, making this
                    // row the parent of its trace group.
                    Guid newTempTrace = Guid.NewGuid();

                    if (stocki.StockType == 4) //traceable need to reset it by type so no issues are had with report for duplicated seriels
                    {
                        s.TraceGroup = newTempTrace;
                        s.TraceParent = true;
                        s.isEdit = false;
                        s.editState = "Edit";
                        isEditingItem = false;
                    }

                    //now get the data passed in for the select
                    await processPartChange(s, stocki, QuoteItemsGridData);

                    // Set after processPartChange, so the stock's DimensionMeasure is the row's
                    // unit at this point.
                    s.UnitofMeasureID = (int?)stocki.DimensionMeasure;

                    // Name, type and unit of the measure are only filled when the stock has a
                    // DimensionMeasure. Otherwise they keep their previous values.
                    if (stocki.DimensionMeasure != null)
                    {
                        await httpService.setToken();
                        var ctoken1 = new CancellationToken();


                        var optionscust1 = new System.Text.Json.JsonSerializerOptions();
                        optionscust1.PropertyNameCaseInsensitive = false;
                        optionscust1.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        optionscust1.MaxDepth = 128;
                        var measurei = await _httpClient.GetFromJsonAsync<UnitOfMeasure>("/GetUnitsofMeasureByID?Mid=" + stocki.DimensionMeasure.Value, optionscust1, ctoken1);
                        s.MeasureName = measurei.Name;
                        s.UnitofMeasureType = measurei.measureType;
                        s.UnitofMeasureUnit = measurei.measureUnit;
                    }



                    if (stocki.StockType == 3) //bundles add in parts needed
                    {

                        await httpService.setToken();
                        var ctoken1 = new CancellationToken();


                        var options = new System.Text.Json.JsonSerializerOptions();
                        options.PropertyNameCaseInsensitive = false;
                        options.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                        options.MaxDepth = 128;
                        // Fetches the bundle's parts by the stock's BundleID. The cast requires
                        // BundleID to have a value when StockType is 3.
                        var response = await this._httpClient.PostAsJsonAsync<Guid>("/SearchStockBundlesForPartAdd", (Guid)stocki.BundleID, options, ctoken1);
                        var results = await response.Content.ReadFromJsonAsync<List<Stock_Bundle>>(options);

                        // Index of the parent row, found by quoteItemID. It is passed to each
                        // child created below, or -1 if no row matches.
                        var orderitemindextest = QuoteItemsGridData.IndexOf(QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == quoteItemID));


                        // Parts with a StockID become stock-linked child rows. Parts without one
                        // become free-text rows built from the bundle line's own description,
                        // unit, price and cost.
                        foreach (var quickstock in results.ToList())
                        {
                            QuickEstimateItemSelection s2;
                            if (quickstock.StockID != null)
                            {
                                // Creates the child in bundle group newTemp with the bundle line's
                                // quantity, passing s as the parent.
                                s2 = await createQuoteItemBundle((long)quickstock.StockID, newTemp, orderitemindextest, QuoteItemsGridData, ordercats, quickstock.Quantity, s);

                                await httpService.setToken();
                                var ctoken3 = new CancellationToken();
                                var optionscust3 = new System.Text.Json.JsonSerializerOptions();
                                optionscust3.PropertyNameCaseInsensitive = false;
                                optionscust3.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                                optionscust3.MaxDepth = 128;
                                var mastock = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAddPartAsync?stockID=" + quickstock.StockID.Value, optionscust3, ctoken3);

                                s2.StockName = mastock.StockName;
                                s2.stockTypeT = mastock.StockTypeT;
                                // processPartChange runs before the bundle's cost, price and unit
                                // are written. The bundle line's values therefore win over those
                                // set from the stock record.
                                await processPartChange(s2, mastock, QuoteItemsGridData);

                                s2.Cost = quickstock.Cost;
                                s2.Price = quickstock.Price;
                                s2.UnitofMeasureID = quickstock.UnitOfMeasureID;

                                // The measure details are only fetched when the bundle line has a
                                // unit. Without one, the child's measure fields stay as
                                // createQuoteItemBundle left them.
                                if (quickstock.UnitOfMeasureID != null)
                                {
                                    await httpService.setToken();
                                    var ctokenx = new CancellationToken();


                                    var optionscustx = new System.Text.Json.JsonSerializerOptions();
                                    optionscustx.PropertyNameCaseInsensitive = false;
                                    optionscustx.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                                    optionscustx.MaxDepth = 128;
                                    var measurex = await _httpClient.GetFromJsonAsync<UnitOfMeasure>("/GetUnitsofMeasureByID?Mid=" + quickstock.UnitOfMeasureID.Value, optionscustx, ctokenx);
                                    s2.MeasureName = measurex.Name;
                                    s2.UnitofMeasureType = measurex.measureType;
                                    s2.UnitofMeasureUnit = measurex.measureUnit;
                                }


                            }
                            else
                            {
                                s2 = await createQuoteItemBundleFT(newTemp, orderitemindextest, QuoteItemsGridData, ordercats, quickstock.Quantity, quickstock.Description, quickstock.UnitOfMeasureID, quickstock.Price, quickstock.Cost, s);
                                // The same measure lookup as for stock-linked children, but for
                                // free-text bundle lines.
                                if (quickstock.UnitOfMeasureID != null)
                                {
                                    await httpService.setToken();
                                    var ctoken2 = new CancellationToken();


                                    var optionscust2 = new System.Text.Json.JsonSerializerOptions();
                                    optionscust2.PropertyNameCaseInsensitive = false;
                                    optionscust2.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                                    optionscust2.MaxDepth = 128;
                                    var measure = await _httpClient.GetFromJsonAsync<UnitOfMeasure>("/GetUnitsofMeasureByID?Mid=" + quickstock.UnitOfMeasureID.Value, optionscust2, ctoken2);
                                    s2.MeasureName = measure.Name;
                                    s2.UnitofMeasureType = measure.measureType;
                                    s2.UnitofMeasureUnit = measure.measureUnit;
                                }
                            }

                        }
                    }
                    // Totals are recalculated from PageData and _ordercats only for bundle and
                    // traceable picks. For other stock types they are not recalculated here.
                    if (stocki.StockType == 3)
                    {
                        var newcalc3 = await _calcTotals.calctotals(PageData, _ordercats, false);
                        fixedTypeText = newcalc3.fixedTypeText;
                        SellingTotal = newcalc3.SellingTotal;
                        Profit = newcalc3.Profit;
                        CostTotal = newcalc3.CostTotal;
                        TaxTotal = newcalc3.TaxTotal;
                        VarianceTotal = newcalc3.VarianceTotal;
                    }


                    if (stocki.StockType == 4)
                    {
                        var newcalc4 = await _calcTotals.calctotals(PageData, _ordercats, false);
                        fixedTypeText = newcalc4.fixedTypeText;
                        SellingTotal = newcalc4.SellingTotal;
                        Profit = newcalc4.Profit;
                        CostTotal = newcalc4.CostTotal;
                        TaxTotal = newcalc4.TaxTotal;
                        VarianceTotal = newcalc4.VarianceTotal;
                    }

                    // Marks the row being created for re-render. This needs a row with
                    // currentquoteitemcreate's OrderItemID in ordercats.QuoteItemsGridData,
                    // because the FirstOrDefault result is used directly.
                    if (ordercats != null && ordercats.QuoteItemsGridData != null && currentquoteitemcreate != null)
                    {
                        ordercats.QuoteItemsGridData.FirstOrDefault(x => x.OrderItemID == currentquoteitemcreate.OrderItemID).overrideRender = true;
                    }
                    StateHasChanged();
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                }
            }
        }
    }
}
