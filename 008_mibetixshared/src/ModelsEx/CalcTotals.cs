/*
 * Computes cost, selling, tax, variance and profit figures for an order's item categories, mixing
 * local arithmetic with calls to server endpoints. Before each direct request,
 * httpService.setToken() is awaited, and JSON goes through options that require exact property
 * names and preserve references. calctotals and calctotalsMini walk the categories in turn: they
 * ask the server for each category's tax and fixed-price flag, fetch the order's fixed price when
 * flagged, write formatted strings back into each category, and store the summary in minCalc.
 * calctotalsdel adjusts totals the caller already holds when one item is removed, working out that
 * item's tax locally through taxtotalsingle and caluclateJustPartsTaxOrd, which read company
 * settings from AppContext3 or AppContext2 session storage. categoryTotals refreshes only each
 * category's shown amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using System.Text.Json.Serialization;

namespace mibetix.shared.ModelsEx
{
    /// <summary>
    /// Apart from the injected services, the only state is minCalc, which calctotals and
    /// calctotalsMini overwrite on every run. The Orders_Items_Cats objects passed in are changed
    /// in place: their totalTax, totalAmount and totalCost strings are rewritten.
    /// </summary>
    public class CalcTotals
    {
        /// <summary>
        /// Used to set the token before each request sent through httpClient below.
        /// </summary>
        HttpService httpService;
        HttpClient httpClient;

        /// <summary>
        /// Keeps the HTTP helper and client for the server-backed methods. No other setup is done,
        /// so the instance is ready to use once constructed.
        /// </summary>
        public CalcTotals(IServiceProvider SP, HttpService _httpService, HttpClient _httpClient)
        {
            httpService = _httpService;
            httpClient = _httpClient;
        }

        /// <summary>
        /// Returns the item's Cost as it stands, null included. Nothing inside awaits, so the task
        /// completes synchronously.
        /// </summary>
        public async Task<decimal?> costforcalctotal(QuickEstimateItemSelection q)
        {           
            decimal? cost = q.Cost;

            return cost;
        }


        /// <summary>
        /// Gives the line cost as quantity times unit cost. For example, Quantity 3 and Cost 2.50
        /// give 7.50, and a null Cost gives 0. calctotals and calctotalsMini call it for every item
        /// that is not a stockType 4 stock item.
        /// </summary>
        public async Task<decimal> costtotal(QuickEstimateItemSelection q)
        {
            // Items with no StockID and a positive cost take this short path. A zero or negative
            // cost falls through to the check below, so Cost -2 with Quantity 3 still returns -6.
            if (q.StockID == null && q.Cost > 0)
            {
                return (q.Quantity * (decimal)q.Cost);
            }
            if (await costforcalctotal(q) != null)
            {
                return (q.Quantity * (decimal)(await costforcalctotal(q)));
            }
            else
            {
                return 0;
            }
           
        }


        /// <summary>
        /// Asks /calculateJobFixedPrice for the fixed price of one job, with the id sent as a query
        /// string. A JSON null in the reply comes back as null.
        /// </summary>
        public async Task<float?> fixedJobtotal(long ActivityItemID)
        {
            await httpService.setToken();

            // A default CancellationToken is never signalled, so the request can only end by
            // completing, by failing, or by the HttpClient's own timeout.
            var cancellationToken = new CancellationToken();

            // With case-sensitive names, a reply property must match the target member's name
            // exactly or it is left at its default. Preserve makes the serializer write and
            // resolve $id/$ref metadata, and MaxDepth 128 limits how deeply the reply may nest.
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128 // Set the maximum depth based on your requirements
            };

            float? Result = await httpClient.GetFromJsonAsync<float?>(
                    "/calculateJobFixedPrice?jobid=" + ActivityItemID.ToString()
                    , options, cancellationToken);

            return Result;
        }


        /// <summary>
        /// Asks /calculateEstimateFixedPrice for the fixed price of a whole order. calctotals,
        /// calctotalsMini and categoryTotals call it for every category flagged as fixed, so an
        /// order with several fixed categories makes several identical requests.
        /// </summary>
        public async Task<float?> fixedOrdertotal(long OrderID)
        {
            await httpService.setToken();

            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128 // Set the maximum depth based on your requirements
            };

            float? Result = await httpClient.GetFromJsonAsync<float?>(
                    "/calculateEstimateFixedPrice?orderid=" + OrderID.ToString()
                    , options, cancellationToken);

            return Result;
        }


        /// <summary>
        /// Gets one category's tax from the server. Each item is reduced to price, quantity, tax
        /// code id, tax code value and task flag, and the list is posted with the order id to
        /// /calculateJustPartsTotalTaxOrder. Callers read Item1 as the category tax, Item2 as
        /// whether the category is fixed-price, and Item3 as the fixed-price type.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotal(List<QuickEstimateItemSelection> q, Orders oo)
        {

            List<calcJustPartsSendData> tempJp = new List<calcJustPartsSendData>();

            foreach (QuickEstimateItemSelection sel in q)
            {
                calcJustPartsSendData tpItem = new calcJustPartsSendData();
                // Price and TaxCodeID are copied as they stand, nulls included, so the server sees
                // exactly what the grid holds.
                tpItem.Price = sel.Price != null ? sel.Price : null;
                tpItem.Quantity = sel.Quantity;
                tpItem.TaxCodeID = sel.TaxCodeID != null ? sel.TaxCodeID : null;
                tpItem.TaxCodeValue = sel.TaxCodeValue;
                tpItem.isTask = sel.IsTask;
                tempJp.Add(tpItem);
            }

            calcJustPartsData aaa = new calcJustPartsData();
            // The server receives the order id next to the item list, so it can apply order-level
            // rules that the items alone do not carry.
            aaa.orderid = (long)oo.OrderID;
            aaa.q = tempJp;

            await httpService.setToken();

            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128 // Set the maximum depth based on your requirements
            };


            var response = await httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxOrder", aaa, options, cancellationToken);
            // The reply is read with the same options, so any reference metadata the server sends
            // is resolved the same way as on the request.
            var responseData = await response.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options, cancellationToken);

            // Item1 is the reply's fl converted to decimal in both branches, and Item3 passes intt
            // through. Only Item2 depends on bo.
            if (responseData.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(responseData.fl), true, responseData.intt);
            }
            return new Tuple<decimal, bool, int?>(Convert.ToDecimal(responseData.fl), false, responseData.intt);
        }

        /// <summary>
        /// Same request and reply handling as taxtotal, but for a MiniOrder; its OrderID is
        /// assigned to orderid without a cast.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalMini(List<QuickEstimateItemSelection> q, MiniOrder oo)
        {

            List<calcJustPartsSendData> tempJp = new List<calcJustPartsSendData>();

            foreach (QuickEstimateItemSelection sel in q)
            {
                calcJustPartsSendData tpItem = new calcJustPartsSendData();
                tpItem.Price = sel.Price != null ? sel.Price : null;
                tpItem.Quantity = sel.Quantity;
                tpItem.TaxCodeID = sel.TaxCodeID != null ? sel.TaxCodeID : null;
                tpItem.TaxCodeValue = sel.TaxCodeValue;
                tpItem.isTask = sel.IsTask;
                tempJp.Add(tpItem);
            }

            calcJustPartsData aaa = new calcJustPartsData();
            aaa.orderid = oo.OrderID;
            aaa.q = tempJp;

            await httpService.setToken();

            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128 // Set the maximum depth based on your requirements
            };


            var response = await httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxOrder", aaa, options, cancellationToken);
            var responseData = await response.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options, cancellationToken);

            if (responseData.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(responseData.fl), true, responseData.intt);
            }
            return new Tuple<decimal, bool, int?>(Convert.ToDecimal(responseData.fl), false, responseData.intt);
        }




        /// <summary>
        /// Posts only the order id to /calculategetHowTaxIsCalcOrder and returns the server's
        /// calcHowTaxCalc description unchanged. Nothing is computed locally.
        /// </summary>
        public async Task<calcHowTaxCalc> taxtotalbreakdown(Orders oo)
        {


            List<calcJustPartsSendData> tempJp = new List<calcJustPartsSendData>();

            calcJustPartsDataHowTp aaa = new calcJustPartsDataHowTp();
            aaa.orderid = oo.OrderID;

            await httpService.setToken();

            var cancellationToken = new CancellationToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128 // Set the maximum depth based on your requirements
            };


            var response = await httpClient.PostAsJsonAsync("/calculategetHowTaxIsCalcOrder", aaa, options, cancellationToken);
            var responseData = await response.Content.ReadFromJsonAsync<calcHowTaxCalc>(options, cancellationToken);

            return responseData;
        }

        /// <summary>
        /// Holds the summary from the latest calctotals or calctotalsMini call. calctotalsdel and
        /// categoryTotals leave it untouched.
        /// </summary>
        public miniCalcRetData minCalc { get; set; }


        /// <summary>
        /// Rebuilds every figure from the category list. For each category it adds the variance,
        /// fetches the tax and fixed flag from the server, then either uses the order's fixed price
        /// or sums item prices plus tax with discounts applied. Last, it sums the category's cost.
        /// includeTaxOnTotals only changes the amount shown on each category; the selling total
        /// always includes tax.
        /// </summary>
        public async Task<miniCalcRetData> calctotals(Orders oo, List<Orders_Items_Cats> _ordercats, bool includeTaxOnTotals = false)
        {
            // The running totals are floats, so they are rounded in float before the "C2"
            // formatting in the current culture turns them into strings.
            float tempCosttotal = 0;
            float tempSellingtotal = 0;
            float tempTaxtotal = 0;
            float tempVarianceTotal = 0;
            String fixedTypeText = "";
            bool fixedOrderAdded = false;
            // ToList copies only the list, not the categories, so the writes below still land on
            // the caller's objects.
            List<Orders_Items_Cats> cats = _ordercats.ToList();
            foreach (Orders_Items_Cats cat in cats)
            {
                decimal tempcosttax = 0;
                

                // Only a non-null, non-zero catVarTotal is added to the variance; a zero would not
                // change the sum anyway.
                if (cat.catVarTotal != null && cat.catVarTotal != 0)
                {
                    tempVarianceTotal = tempVarianceTotal + (float)(decimal)cat.catVarTotal;
                }

                tempcosttax = 0;
                bool isFixed = false;
                int? fixedType = null;
                // One POST per category, awaited in sequence, so n categories cost at least n
                // round trips before the fixed-price requests.
                Tuple<decimal, bool, int?> fixedTotals = await taxtotal(cat.QuoteItemsGridData.ToList(), oo);
                if (fixedTotals.Item2)
                {
                    isFixed = true;
                    fixedType = fixedTotals.Item3;
                }
                tempcosttax = fixedTotals.Item1;

                // A fixed-price category adds no tax to the running total and shows zero tax,
                // because the fixed price stands in for its whole amount.
                if (isFixed)
                {
                    tempTaxtotal += (float)(decimal)0;
                    cat.totalTax = Convert.ToDecimal(0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    // A null type gives the generic text, and types 0, 1 and 2 each pick a
                    // specific text. Any other type keeps the text already set. Since every
                    // non-fixed category clears the text, the returned text comes from the last
                    // category, unless that category has an unknown type.
                    if (fixedType == null)
                    {
                        fixedTypeText = "Fixed price";
                    }
                    else
                    {
                        if (fixedType == 0)
                        {
                            fixedTypeText = "Fixed price applied based on customer - job type";
                        }
                        else if (fixedType == 1)
                        {
                            fixedTypeText = "Fixed price applied based on job type";
                        }
                        else if (fixedType == 2)
                        {
                            fixedTypeText = "Fixed price applied based on job";
                        }
                    }                    
                }
                else
                {
                    fixedTypeText = "";
                    // The category discount is added as a signed percentage. Tax 10 with Discount
                    // 10 becomes 10 * 10 / 100 + 10 = 11, and with Discount -10 it becomes 9.
                    float? tempTaxTotalSummary = (float)tempcosttax;
                    if (cat.Discount != null && cat.Discount != 0)
                    {
                        tempTaxTotalSummary = (float)tempTaxTotalSummary * (float)cat.Discount / 100 + tempTaxTotalSummary;

                    }
                    float? tempTaxTotalSummaryFinalt = (float)tempTaxTotalSummary;
                    // The order discount is applied after the category discount for the running
                    // total. With no order discount, the running total takes the category-discounted
                    // tax, as the category's shown totalTax does.
                    if (oo.Discount != null && oo.Discount != 0)
                    {
                        // Continuing the example, category tax 9 with an order Discount of -5
                        // becomes 9 * -5 / 100 + 9 = 8.55. That goes into the running tax total,
                        // while the category shows 9.00.
                        tempTaxTotalSummaryFinalt = (float)tempTaxTotalSummary.Value * oo.Discount.Value / 100 + (float)tempTaxTotalSummary;

                    }
                    else
                    {
                        tempTaxTotalSummaryFinalt = (float)tempTaxTotalSummary;
                    }

                    cat.totalTax = Convert.ToDecimal(tempTaxTotalSummary).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    tempTaxtotal += (float)tempTaxTotalSummaryFinalt;
                }




                if (isFixed)
                {
                    // The fixed price is fetched for the whole order, so only the first fixed
                    // category adds it to the selling total; each one shows it as its amount. A
                    // null reply leaves totalAmount unchanged and adds nothing.
                    float? ActivityItemTotalfixed = await fixedOrdertotal(oo.OrderID);
                    if (ActivityItemTotalfixed != null)
                    {

                        if (!fixedOrderAdded)
                            tempSellingtotal += (float)ActivityItemTotalfixed;
                        fixedOrderAdded = true;
                        // Every fixed category shows the same whole-order price, even though the
                        // selling total counts it only once.
                        cat.totalAmount = Math.Round((double)ActivityItemTotalfixed, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                       

                    }
                }
                else
                {
                    // A category with no items shows a zero amount and adds nothing to the selling
                    // total.
                    if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                    {
                        tempSellingtotal += 0;
                        cat.totalAmount = Math.Round(0.0, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                        
                    }
                    else
                    {
                        float? summaryDiscountTotal = 0;
                        float? CalculateGridItemsTotal = 0;
                        if (cat.Discount != null && cat.Discount != 0)
                        {
                            // Enumerable.Sum over nullable decimals skips nulls, so items with no
                            // Price add nothing. For items 2 x 5 and 1 x 10 with tax 2, the total
                            // is 22; a category Discount of -10 then gives 22 * -10 / 100 + 22 =
                            // 19.8.
                            CalculateGridItemsTotal = (float?)(cat.QuoteItemsGridData.Sum(q => q.Quantity * q.Price) + tempcosttax);
                            float CalculateGridItemsTemp2 = 0;
                            CalculateGridItemsTemp2 = (float)CalculateGridItemsTotal;                            
                            CalculateGridItemsTemp2 = (CalculateGridItemsTemp2) * (float)cat.Discount / 100 + CalculateGridItemsTemp2;
                            CalculateGridItemsTotal = CalculateGridItemsTemp2;

                        }
                        else
                        {
                            CalculateGridItemsTotal = (float?)(cat.QuoteItemsGridData.Sum(q => q.Quantity * q.Price) + tempcosttax);
                        }
                        float? CalculateGridItemsTotalForSumary = (float)CalculateGridItemsTotal;
                        // The order discount is applied on top of the category-discounted total,
                        // but only for the selling total. For example, 19.8 with an order Discount
                        // of -5 adds 18.81 to the selling total, while the category still shows
                        // 19.80.
                        if (oo.Discount != null && oo.Discount != 0)
                        {
                           float CalculateGridItemsTotalForSumary2 = 0;
                            CalculateGridItemsTotalForSumary2 = (float)CalculateGridItemsTotalForSumary;
                            CalculateGridItemsTotalForSumary2 = CalculateGridItemsTotalForSumary2 * oo.Discount.Value / 100 + CalculateGridItemsTotalForSumary2;
                            summaryDiscountTotal = CalculateGridItemsTotalForSumary2;
                        }
                        else
                        {
                            summaryDiscountTotal = CalculateGridItemsTotalForSumary;
                        }

                        if (CalculateGridItemsTotal != null)
                        {
                            tempSellingtotal += (float)summaryDiscountTotal;
                            // When tax is included, the category shows its discounted total with
                            // tax. Otherwise it subtracts the tax, scaled by the same category
                            // discount. In the example, 19.8 - (2 * -10 / 100 + 2) = 18.00, which
                            // is 20 less 10 percent.
                            if (includeTaxOnTotals)
                            {
                                cat.totalAmount = Math.Round((double)CalculateGridItemsTotal, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                            }
                            else
                            {
                                cat.totalAmount = Math.Round((double)(CalculateGridItemsTotal - (cat.Discount != null && cat.Discount != 0 ? (float)tempcosttax * (float)cat.Discount / 100 + (float)tempcosttax : (float)tempcosttax)), 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                            }
                        }
                    }

                }

                // For an empty list the loop below runs no times, and the assignment after it then
                // replaces this "0" with a currency-formatted zero.
                if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                {
                    cat.totalCost = "0".ToString();
                    tempCosttotal += 0;
                }

                float net = 0;
                foreach (QuickEstimateItemSelection q in cat.QuoteItemsGridData.ToList())
                {
                    // A stockType 4 stock item adds its Cost once, whatever the quantity, while
                    // any other item adds quantity times cost through costtotal. With Cost 12 and
                    // Quantity 3, the first adds 12 and the second adds 36.
                    if (q.StockID != null && q.stockType == 4)
                    {
                        if (q.Cost != null)
                        {
                            if (q.Cost != null && q.Cost != 0)
                            {


                                net = net + (float)(decimal)q.Cost;
                            }
                        }

                    }
                    else
                    {
                        // A zero line cost is skipped; adding it would leave net unchanged.
                        if (await costtotal(q) != 0)
                        {
                            net = net + (float)await costtotal(q);
                        }
                    }


                }
                // The category shows its cost rounded to two places, but the unrounded net goes
                // into the running cost total.
                cat.totalCost = Math.Round((double)net, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                tempCosttotal += (float)net;



                fixedType = null;

            }//end foreach

            

            // SellingTotalNoTax is selling minus tax, and Profit is selling minus cost, with the
            // selling figure still including tax. Selling 110, tax 10 and cost 60 give 100 without
            // tax and a profit of 50. Each figure is given both as a formatted string and as a
            // float.
            minCalc = new miniCalcRetData()
            {
                CostTotal = ((float)tempCosttotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                SellingTotal = ((float)tempSellingtotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                TaxTotal = ((float)tempTaxtotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                VarianceTotal = ((float)tempVarianceTotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                SellingTotalNoTax = ((float)tempSellingtotal - (float)tempTaxtotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                Profit = ((float)tempSellingtotal - (float)tempCosttotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                CostTotalf = (float)tempCosttotal,
                SellingTotalf = (float)tempSellingtotal,
                TaxTotalf = (float)tempTaxtotal,
                VarianceTotalf = (float)tempVarianceTotal,
                SellingTotalNoTaxf = (float)tempSellingtotal - (float)tempTaxtotal,
                Profitf = (float)tempSellingtotal - (float)tempCosttotal,
                fixedTypeText = fixedTypeText
            };

            // The same object is stored in minCalc and returned, so later changes through either
            // reference are visible through the other.
            return minCalc;
        }


        /// <summary>
        /// Runs the same category walk as calctotals, but for a MiniOrder and through taxtotalMini.
        /// The two bodies match step for step, so a change to the arithmetic in one must be made in
        /// the other for both to give the same totals.
        /// </summary>
        public async Task<miniCalcRetData> calctotalsMini(MiniOrder oo, List<Orders_Items_Cats> _ordercats, bool includeTaxOnTotals = false)
        {
            float tempCosttotal = 0;
            float tempSellingtotal = 0;
            float tempTaxtotal = 0;
            float tempVarianceTotal = 0;
            String fixedTypeText = "";
            bool fixedOrderAdded = false;
            List<Orders_Items_Cats> cats = _ordercats.ToList();
            foreach (Orders_Items_Cats cat in cats)
            {
                decimal tempcosttax = 0;


                if (cat.catVarTotal != null && cat.catVarTotal != 0)
                {
                    tempVarianceTotal = tempVarianceTotal + (float)(decimal)cat.catVarTotal;
                }

                tempcosttax = 0;
                bool isFixed = false;
                int? fixedType = null;
                // One server call per category, as in calctotals; the MiniOrder's id goes out as
                // the order id.
                Tuple<decimal, bool, int?> fixedTotals = await taxtotalMini(cat.QuoteItemsGridData.ToList(), oo);
                if (fixedTotals.Item2)
                {
                    isFixed = true;
                    fixedType = fixedTotals.Item3;
                }
                tempcosttax = fixedTotals.Item1;

                if (isFixed)
                {
                    tempTaxtotal += (float)(decimal)0;
                    cat.totalTax = Convert.ToDecimal(0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    if (fixedType == null)
                    {
                        fixedTypeText = "Fixed price";
                    }
                    else
                    {
                        if (fixedType == 0)
                        {
                            fixedTypeText = "Fixed price applied based on customer - job type";
                        }
                        else if (fixedType == 1)
                        {
                            fixedTypeText = "Fixed price applied based on job type";
                        }
                        else if (fixedType == 2)
                        {
                            fixedTypeText = "Fixed price applied based on job";
                        }
                    }

                }
                else
                {
                    // Clearing the text here means a later fixed category, not an earlier one,
                    // decides the text that is returned.
                    fixedTypeText = "";
                    float? tempTaxTotalSummary = (float)tempcosttax;
                    if (cat.Discount != null && cat.Discount != 0)
                    {
                        tempTaxTotalSummary = (float)tempTaxTotalSummary * (float)cat.Discount / 100 + tempTaxTotalSummary;

                    }
                    float? tempTaxTotalSummaryFinalt = (float)tempTaxTotalSummary;
                    // The order discount is applied only to the running tax total, on top of the
                    // category-discounted tax. The category's totalTax shows the value before it.
                    if (oo.Discount != null && oo.Discount != 0)
                    {
                        tempTaxTotalSummaryFinalt = (float)tempTaxTotalSummary.Value * oo.Discount.Value / 100 + (float)tempTaxTotalSummary;

                    }
                    else
                    {
                        tempTaxTotalSummaryFinalt = (float)tempTaxTotalSummary;
                    }

                    cat.totalTax = Convert.ToDecimal(tempTaxTotalSummary).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    tempTaxtotal += (float)tempTaxTotalSummaryFinalt;
                }




                if (isFixed)
                {
                    // Every fixed category makes the same whole-order request, but fixedOrderAdded
                    // lets only the first non-null reply add to the selling total.
                    float? ActivityItemTotalfixed = await fixedOrdertotal(oo.OrderID);
                    if (ActivityItemTotalfixed != null)
                    {
                        if (!fixedOrderAdded)
                            tempSellingtotal += (float)ActivityItemTotalfixed;
                        fixedOrderAdded = true;
                        cat.totalAmount = Math.Round((double)ActivityItemTotalfixed, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    }
                }
                else
                {
                    if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                    {
                        tempSellingtotal += 0;
                        cat.totalAmount = Math.Round(0.0, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        float? summaryDiscountTotal = 0;
                        float? CalculateGridItemsTotal = 0;
                        if (cat.Discount != null && cat.Discount != 0)
                        {
                            // Sum skips lines whose Price is null. The category discount then
                            // scales the tax-inclusive total, as in calctotals.
                            CalculateGridItemsTotal = (float?)(cat.QuoteItemsGridData.Sum(q => q.Quantity * q.Price) + tempcosttax);
                            float CalculateGridItemsTemp2 = 0;
                            CalculateGridItemsTemp2 = (float)CalculateGridItemsTotal;
                            CalculateGridItemsTemp2 = (CalculateGridItemsTemp2) * (float)cat.Discount / 100 + CalculateGridItemsTemp2;
                            CalculateGridItemsTotal = CalculateGridItemsTemp2;

                        }
                        else
                        {
                            CalculateGridItemsTotal = (float?)(cat.QuoteItemsGridData.Sum(q => q.Quantity * q.Price) + tempcosttax);
                        }
                        float? CalculateGridItemsTotalForSumary = (float)CalculateGridItemsTotal;
                        if (oo.Discount != null && oo.Discount != 0)
                        {
                            float CalculateGridItemsTotalForSumary2 = 0;
                            CalculateGridItemsTotalForSumary2 = (float)CalculateGridItemsTotalForSumary;
                            CalculateGridItemsTotalForSumary2 = CalculateGridItemsTotalForSumary2 * oo.Discount.Value / 100 + CalculateGridItemsTotalForSumary2;
                            summaryDiscountTotal = CalculateGridItemsTotalForSumary2;
                        }
                        else
                        {
                            summaryDiscountTotal = CalculateGridItemsTotalForSumary;
                        }

                        if (CalculateGridItemsTotal != null)
                        {
                            tempSellingtotal += (float)summaryDiscountTotal;
                            // The shown amount leaves out the order discount, which only affects
                            // the selling total.
                            if (includeTaxOnTotals)
                            {
                                cat.totalAmount = Math.Round((double)CalculateGridItemsTotal, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                            }
                            else
                            {
                                cat.totalAmount = Math.Round((double)(CalculateGridItemsTotal - (cat.Discount != null && cat.Discount != 0 ? (float)tempcosttax * (float)cat.Discount / 100 + (float)tempcosttax : (float)tempcosttax)), 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                            }
                        }
                    }

                }

                if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                {
                    cat.totalCost = "0".ToString();
                    tempCosttotal += 0;
                }

                float net = 0;
                foreach (QuickEstimateItemSelection q in cat.QuoteItemsGridData.ToList())
                {
                    // stockType 4 stock items count their Cost once; all other items count
                    // quantity times cost.
                    if (q.StockID != null && q.stockType == 4)
                    {
                        if (q.Cost != null)
                        {
                            if (q.Cost != null && q.Cost != 0)
                            {


                                net = net + (float)(decimal)q.Cost;
                            }
                        }

                    }
                    else
                    {
                        if (await costtotal(q) != 0)
                        {
                            net = net + (float)await costtotal(q);
                        }
                    }


                }
                cat.totalCost = Math.Round((double)net, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                tempCosttotal += (float)net;



                fixedType = null;

            }//end foreach



            // Built as in calctotals; Profit uses the tax-inclusive selling total.
            minCalc = new miniCalcRetData()
            {
                CostTotal = ((float)tempCosttotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                SellingTotal = ((float)tempSellingtotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                TaxTotal = ((float)tempTaxtotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                VarianceTotal = ((float)tempVarianceTotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                SellingTotalNoTax = ((float)tempSellingtotal - (float)tempTaxtotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                Profit = ((float)tempSellingtotal - (float)tempCosttotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                CostTotalf = (float)tempCosttotal,
                SellingTotalf = (float)tempSellingtotal,
                TaxTotalf = (float)tempTaxtotal,
                VarianceTotalf = (float)tempVarianceTotal,
                SellingTotalNoTaxf = (float)tempSellingtotal - (float)tempTaxtotal,
                Profitf = (float)tempSellingtotal - (float)tempCosttotal,
                fixedTypeText = fixedTypeText
            };

            return minCalc;
        }



        /// <summary>
        /// Works out one item's tax locally, without a server call, for use when an item is
        /// removed. If the company has fixed pricing for customers enabled, the result is (0, true,
        /// null). Otherwise caluclateJustPartsTaxOrd computes it with no rate override and job-type
        /// tax turned off, so GB and AU lines use their own TaxCodeValue. Item3 is null in every
        /// outcome.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingle(QuickEstimateItemSelection q, Orders oo, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, compDetailsData comp)
        {
            List<calcJustPartsSendData> tempJp = new List<calcJustPartsSendData>();

            // The item is wrapped in a one-element list so the same list-based tax routine can
            // serve both single items and categories.
            calcJustPartsSendData tpItem = new calcJustPartsSendData();
            tpItem.Price = q.Price != null ? q.Price : null;
            tpItem.Quantity = q.Quantity;
            tpItem.TaxCodeID = q.TaxCodeID != null ? q.TaxCodeID : null;
            tpItem.TaxCodeValue = q.TaxCodeValue;
            tpItem.isTask = q.IsTask;
            tempJp.Add(tpItem);

            calcJustPartsData aaa = new calcJustPartsData();
            aaa.orderid = oo.OrderID;
            aaa.q = tempJp;

            calcJustPartsRetuData? response = null;
            try
            {
                int? FPtype = null;

                decimal? cpValue = null;

                bool jobTypeTaxSet = false;
                bool? compEnFixPrice = null;
                // The 500-byte arrays are replaced by the out arguments; only the stored bytes
                // matter, and they are decoded as UTF-8.
                byte[] g = new byte[500];

                // Blazor hosts keep these settings in AppContext3.Current; other hosts read them
                // from AppContext2's session, using the same keys.
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("CompanyCatalog", out g);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyCatalog", out g);
                }
                string companycat = Convert.ToString(System.Text.Encoding.UTF8.GetString(g));

                byte[] FP = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("EnableFPriceForCustomer", out FP);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("EnableFPriceForCustomer", out FP);
                }

                // Convert.ToBoolean accepts "True" or "False" in any letter case; any other text
                // throws FormatException, which the catch turns into zero tax.
                compEnFixPrice = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(FP));

                // The cast assumes the parse above produced a value.
                if (!(bool)compEnFixPrice)
                {
                    Tuple<float, bool> temptr = await caluclateJustPartsTaxOrd(tempJp, oo.OrderID, oo.OrderID, cpValue, compEnFixPrice, jobTypeTaxSet, companycat, CompanyTaxCodeId, tcList, oo, comp);
                    response = new calcJustPartsRetuData() { bo = false, fl = temptr.Item1, intt = FPtype };
                }
                else
                {                   
                    response = new calcJustPartsRetuData() { bo = true, fl = 0, intt = FPtype };
                }

            }
            catch (Exception ex)
            {
                // Any failure in reading settings or computing tax yields zero tax, marked
                // non-fixed, with no type, so removal goes ahead without a tax adjustment.
                response = new calcJustPartsRetuData() { bo = false, fl = 0, intt = null };
            }

            if (response.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(response.fl), true, response.intt);
            }
            return new Tuple<decimal, bool, int?>(Convert.ToDecimal(response.fl), false, response.intt);
        }

        /// <summary>
        /// Computes tax on a list of lines by the company's country rules. compEnFixPrice must not
        /// be null, because the bool cast throws otherwise. When it is false, the result is (tax,
        /// true); when it is true, the result is (0, false) and nothing is computed. The taxValue
        /// argument is a percentage that the branches below may replace.
        /// </summary>
        public async Task<Tuple<float, bool>> caluclateJustPartsTaxOrd(List<calcJustPartsSendData> q, long quoteid, long jobid, decimal? taxValue, bool? compEnFixPrice, bool jobTypeTAXSet, string companycat, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, Orders oo, compDetailsData comp)
        {


            // Rates are percentages, so every product is divided by 100. Price 50, quantity 2 and
            // rate 20 give 100 * 20 / 100 = 20.
            int tp = 100;
            if (!(bool)compEnFixPrice)
            {

                float totalResult = 0;

                byte[] h = new byte[500];

                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("CompanyCountry", out h);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyCountry", out h);
                }

                // The stored CompanyCountry text is parsed by CountryXMLHelper. CountryID 1 maps
                // to AU, 2 to CA, 3 to US and 4 to GB; any other id stays US.
                long companyCountryID = (await CountryXMLHelper.deserializeCountriesAsync(System.Text.Encoding.UTF8.GetString(h))).CountryID;
                string thecountry = "US";
                if (companyCountryID == 4)
                {
                    thecountry = "GB";
                }
                if (companyCountryID == 1)
                {
                    thecountry = "AU";
                }
                if (companyCountryID == 2)
                {
                    thecountry = "CA";
                }
                if (companyCountryID == 3)
                {
                    thecountry = "US";
                }


                // GB and AU tax each line separately, and only lines with a TaxCodeID count. A
                // line with no Price is taxed on a price of zero.
                if (thecountry == "GB" || thecountry == "AU")
                {
                    decimal tempPrice;
                    decimal tempQuantity;
                    decimal? tempTaxCodeValue;
                    decimal tempTotalPrice;

                    tempPrice = 0;
                    tempQuantity = 0;
                    tempTotalPrice = 0;
                    tempTaxCodeValue = (decimal)(decimal?)tempTotalPrice;

                    foreach (calcJustPartsSendData ji in q.Where(x => x.TaxCodeID != null))
                    {
                        if (ji.Price != null)
                        {
                            tempPrice = (decimal)ji.Price;
                        }
                        else
                        {
                            tempPrice = 0;
                        }

                        tempQuantity = ji.Quantity;
                        tempTaxCodeValue = ji.TaxCodeValue;

                        // With job-type tax set, every line uses the company tax code's rate from
                        // tcList, or the passed taxValue if that rate is null. Without it, every
                        // line uses its own TaxCodeValue.
                        if (jobTypeTAXSet)
                        {
                            if (CompanyTaxCodeId != null)
                            {
                                decimal? tempDB = tcList.Where(x => x.TaxCodeID == (int)CompanyTaxCodeId).FirstOrDefault().value;
                                if (tempDB != null)
                                {
                                    taxValue = (decimal)tempDB;
                                }
                            }
                            // If the rate is null, the product is null, and Convert.ToSingle of a
                            // null object gives 0, so that line adds no tax.
                            totalResult = totalResult + Convert.ToSingle((tempPrice * tempQuantity) * taxValue / tp);
                        }
                        else
                        {
                            // Per-line rates let lines with different codes mix. Price 10,
                            // quantity 3 and TaxCodeValue 20 add 6.
                            totalResult = totalResult + Convert.ToSingle((tempPrice * tempQuantity) * tempTaxCodeValue / tp);
                        }
                    }
                }

                if (thecountry == "CA")
                {
                    decimal temppPrice;
                    temppPrice = 0;

                    // Under CA rules each taxed line's price times quantity is summed, and one
                    // rate applies to the sum. Prices 10 and 20 with quantities 1 and 2 give 10 +
                    // 40 = 50 before the rate.
                    temppPrice = q.Where(x => x.TaxCodeID != null && x.Price != null).Sum(x => (decimal)x.Price * x.Quantity);

                    // One rate applies to the whole sum: the company tax code's value if tcList
                    // holds that code with a non-null value, otherwise taxValue as passed.
                    if (CompanyTaxCodeId != null)
                    {
                        MiniTaxCodesCalc jobtypeTax = tcList.Where(x => x.TaxCodeID == (int)CompanyTaxCodeId).FirstOrDefault();
                        if (jobtypeTax != null)
                        {
                            decimal? tempDB = jobtypeTax.value;
                            if (tempDB != null)
                            {
                                taxValue = (decimal)tempDB;
                            }
                        }

                    }


                    // Assigned, not added, because CA computes the tax in one step. A sum of 50 at
                    // rate 13 gives 6.5, and a null rate gives 0.
                    totalResult = Convert.ToSingle(temppPrice * taxValue / tp);
                }

                // US tax depends on whether the company and the order are in the same state. Both
                // sides use pipe-separated tax info whose first field is a rate given as a
                // fraction. The field is multiplied by 100 before the usual division, so 0.07
                // becomes 7.
                if (thecountry == "US")
                {

                    decimal tempPrice;
                    decimal tempQuantity;
                    tempPrice = 0;
                    tempQuantity = 0;
                    taxInfoOrds isp = new taxInfoOrds();
                    // The order's tax info is read from CarriageConsignmentNumber, in the form
                    // rate|flag|state.
                    isp.taxInfo = oo.CarriageConsignmentNumber;
                    isp.state = oo.State;
                    List<String> items = new List<string>();
                    String taxIsExem = "";
                    decimal tempTaxInfoOrd = 0;
                    // Empty or null order tax info leaves the rate at 0 and the flag empty.
                    // Otherwise the text must hold at least three pipe-separated fields with a
                    // decimal first field, or indexing or parsing throws, which taxtotalsingle's
                    // catch turns into zero tax.
                    if (isp.taxInfo != "" && isp.taxInfo != null)
                    {
                        items = isp.taxInfo.Split('|').ToList();
                        if (items[0] != null)
                        {
                            tempTaxInfoOrd = Convert.ToDecimal(items[0]);
                        }
                        if (items[1] != null)
                        {
                            taxIsExem = items[1];
                        }
                        if (items[2] != null)
                        {
                            String state = items[2];
                        }

                    }

                    decimal tempTaxCodeValue = 0;

                    decimal? tempTaxCodeValueforQuote = tempTaxCodeValue;


                    // The company side uses itemUnspecified as its tax info and State for the
                    // comparison.
                    taxInfoComps companyItemType = new taxInfoComps();
                    companyItemType.taxInfo = comp.itemUnspecified;
                    companyItemType.state = comp.State;
                    // Ordinal string equality, so state codes must match in letter case to count
                    // as the same state.
                    if (companyItemType.state != isp.state)
                    {

                        if (tempTaxCodeValueforQuote != null)
                        {
                            // In a different state, the order's rate applies. Order info of 0.08|N
                            // with a non-task line of 100 x 1 gives taxValue 8 and a tax of 8.
                            taxValue = tempTaxInfoOrd * 100;


                            // An order flag of "N" leaves task lines untaxed. Any other flag,
                            // including the empty flag when the order has no tax info, taxes every
                            // priced line.
                            if (taxIsExem == "N")
                            {
                                foreach (calcJustPartsSendData ji in q.Where(x => x.Price != null && x.isTask != true))
                                {
                                    if (ji.Price != null)
                                    {
                                        tempPrice = (decimal)ji.Price;
                                    }
                                    else
                                    {
                                        tempPrice = 0;
                                    }

                                    tempQuantity = ji.Quantity;
                                    totalResult = totalResult + Convert.ToSingle((tempPrice * tempQuantity) * taxValue / tp);

                                }
                            }
                            else
                            {
                                foreach (calcJustPartsSendData ji in q.Where(x => x.Price != null))
                                {
                                    if (ji.Price != null)
                                    {
                                        tempPrice = (decimal)ji.Price;
                                    }
                                    else
                                    {
                                        tempPrice = 0;
                                    }

                                    tempQuantity = ji.Quantity;
                                    totalResult = totalResult + Convert.ToSingle((tempPrice * tempQuantity) * taxValue / tp);
                                }
                            }

                        }

                    }
                    else
                    {

                        List<String> items2 = new List<string>();
                        String taxIsExem2 = "";
                        decimal tempTaxInfoOrd2 = 0;
                        // In the same state, the company's info decides: its first field is a
                        // rate, and its third field is a flag read as "O" or "D".
                        if (companyItemType.taxInfo != "")
                        {
                            items2 = companyItemType.taxInfo.Split('|').ToList();
                            if (items2[0] != null)
                            {
                                tempTaxInfoOrd2 = Convert.ToDecimal(items2[0]);
                            }
                            if (items2[2] != null)
                            {
                                taxIsExem2 = items2[2];
                            }

                        }


                        // "O" uses the company's own rate. The order's flag still decides whether
                        // task lines are taxed.
                        if (taxIsExem2 == "O")
                        {
                            taxValue = tempTaxInfoOrd2 * 100;
                            if (taxIsExem == "N")
                            {
                                foreach (calcJustPartsSendData ji in q.Where(x => x.Price != null && x.isTask != true))
                                {
                                    if (ji.Price != null)
                                    {
                                        tempPrice = (decimal)ji.Price;
                                    }
                                    else
                                    {
                                        tempPrice = 0;
                                    }

                                    tempQuantity = ji.Quantity;
                                    totalResult = totalResult + Convert.ToSingle((tempPrice * tempQuantity) * taxValue / tp);
                                }
                            }
                            else
                            {
                                foreach (calcJustPartsSendData ji in q.Where(x => x.Price != null))
                                {
                                    if (ji.Price != null)
                                    {
                                        tempPrice = (decimal)ji.Price;
                                    }
                                    else
                                    {
                                        tempPrice = 0;
                                    }

                                    tempQuantity = ji.Quantity;
                                    totalResult = totalResult + Convert.ToSingle((tempPrice * tempQuantity) * taxValue / tp);
                                }
                            }

                        }

                        // "D" uses the order's rate instead, with the same task-line rule. Any
                        // other company flag adds no tax at all.
                        if (taxIsExem2 == "D")
                        {
                            taxValue = tempTaxInfoOrd * 100;
                            if (taxIsExem == "N")
                            {
                                foreach (calcJustPartsSendData ji in q.Where(x => x.Price != null && x.isTask != true))
                                {
                                    if (ji.Price != null)
                                    {
                                        tempPrice = (decimal)ji.Price;
                                    }
                                    else
                                    {
                                        tempPrice = 0;
                                    }

                                    tempQuantity = ji.Quantity;
                                    totalResult = totalResult + Convert.ToSingle((tempPrice * tempQuantity) * taxValue / tp);
                                }
                            }
                            else
                            {
                                foreach (calcJustPartsSendData ji in q.Where(x => x.Price != null))
                                {
                                    if (ji.Price != null)
                                    {
                                        tempPrice = (decimal)ji.Price;
                                    }
                                    else
                                    {
                                        tempPrice = 0;
                                    }

                                    tempQuantity = ji.Quantity;
                                    totalResult = totalResult + Convert.ToSingle((tempPrice * tempQuantity) * taxValue / tp);
                                }
                            }
                        }
                    }
                }

                totalResult = totalResult * 1;
                // True here tells the caller that fixed pricing was off and a tax was computed.
                return new Tuple<float, bool>(Convert.ToSingle(totalResult), true);
            }
            else
            {
                // With fixed pricing enabled, no tax is computed and the flag is false.
                return new Tuple<float, bool>(0, false);
            }
        }



        // delete single selection
        public async Task<miniCalcRetData> calctotalsdel(long catID, QuickEstimateItemSelection seltodel, Orders oo, List<Orders_Items_Cats> _ordercats, string _CostTotal, string _SellingTotal, string _TaxTotal, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, compDetailsData comp)
        {
            // Adjusts the totals the caller already holds instead of scanning the categories
            // again. Each total string has $ and £ replaced by spaces and is then parsed with
            // Convert.ToDecimal in the current culture, so the strings must carry no other
            // currency symbol. The removed item's price, tax and discount shares are then
            // subtracted.
            decimal tempCosttotal = 0;
            decimal tempSellingtotal = 0;
            decimal tempVarianceTotal = 0;

            string CostTotal = _CostTotal;
            string SellingTotal = _SellingTotal;
            string TaxTotal = _TaxTotal;

            // The category is the first one whose OrderCatID matches catID. Its totalAmount is
            // changed in place.
            Orders_Items_Cats cat = _ordercats.Where(x => x.OrderCatID == catID).FirstOrDefault();


            if (cat.catVarTotal != null && cat.catVarTotal != 0)
            {
                tempVarianceTotal = tempVarianceTotal + (decimal)cat.catVarTotal;
            }

            // The token is set before /getFixed is asked whether fixed pricing applies. When the
            // answer is true, the totals passed in come back unchanged, and Profit comes back as
            // zero because the working sums stay 0.
            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128 // Set the maximum depth based on your requirements
            };


            // lets first check if its fixed price
            bool cehckfixed = await httpClient.GetFromJsonAsync<bool>(
                   "/getFixed", options, cancellationToken);

            if (!cehckfixed)
            {
              // The removed item's tax comes from the local calculation rather than the server, so
              // it follows the country rules in caluclateJustPartsTaxOrd.
              Tuple<decimal, bool, int?> ttt =  await taxtotalsingle(seltodel, oo, CompanyTaxCodeId, tcList, comp);
                // This is the tax-inclusive value of the removed line; a null Price converts to 0.
                // For price 10, quantity 2 and tax 2, sumprice is 22, and an order Discount of 10
                // makes percentTemp 2.2.
                decimal sumprice = Convert.ToDecimal(seltodel.Price * seltodel.Quantity) + ttt.Item1;

                float percentTemp = 0;
                float percentTemp2 = 0;
                if (oo.Discount != null)
                {
                    float percentTemp1 = (float)oo.Discount / 100;
                    percentTemp = (float)sumprice * percentTemp1;
                }


                decimal sumpriceCat = Convert.ToDecimal(seltodel.Price * seltodel.Quantity) + ttt.Item1;


                // The category discount share is worked out the same way: 22 with a category
                // Discount of 10 gives percentTemp2 = 2.2.
                if (cat.Discount != null)
                {
                    float percentTemp1 = (float)cat.Discount / 100;
                    percentTemp2 = (float)sumpriceCat * percentTemp1;
                }

                // TOTAL FROM ALL EXISTING ITEMS FOR THE SELLING PRICE

                if (cat.totalAmount == null)
                {
                    cat.totalAmount = Math.Round(0.0, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }

                // The category amount falls by the line total, its tax and its category discount
                // share, matching how calctotals adds the discount as a percentage. For example,
                // 100 - (20 + 2) - 2.2 = 75.80.
                float tscat1 = (float)Convert.ToDecimal(cat.totalAmount.Replace('$',' ').Replace('£', ' '));
                if ((float?)seltodel.Price != null)
                {
                    float tscat2 = ((float)seltodel.Price * (float)seltodel.Quantity);
                    float tscat3 = (float)ttt.Item1;
                    cat.totalAmount = (tscat1 - (tscat2 + tscat3) - percentTemp2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    float tscat2 = 0;
                    float tscat3 = 0;
                    cat.totalAmount = (tscat1 - (tscat2 + tscat3) - percentTemp2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }

                // The cost total falls by the item's Cost alone for stockType 4 items and by
                // quantity times cost for other items, as calctotals adds them.
                float totalsumcost = (float)Convert.ToDecimal(CostTotal.Replace('$', ' ').Replace('£', ' '));

                if (seltodel.Cost != null)
                {
                    float totalsumcostitemcost = (seltodel.StockID != null && seltodel.stockType == 4) ? (float)seltodel.Cost : (float)seltodel.Quantity * (float)seltodel.Cost;
                    CostTotal = (totalsumcost - totalsumcostitemcost).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    tempCosttotal = (decimal)(totalsumcost - totalsumcostitemcost);
                }
                else
                {
                    float totalsumcostitemcost = 0;
                    CostTotal = (totalsumcost - totalsumcostitemcost).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    tempCosttotal = (decimal)(totalsumcost - totalsumcostitemcost);
                }


                // The selling total falls by the line, its tax, and both discount shares. For
                // example, 300 - 22 - 2.2 - 2.2 = 273.60.
                float totalsumSell = (float)Convert.ToDecimal(SellingTotal.Replace('$', ' ').Replace('£', ' '));

                if (seltodel.Price != null)
                {
                    float totalsumsell2 = ((float)seltodel.Price * (float)seltodel.Quantity);
                    float totalsumsell3 = (float)ttt.Item1;
                    SellingTotal = (totalsumSell - (totalsumsell2 + totalsumsell3) - percentTemp - percentTemp2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    tempSellingtotal = (decimal)(totalsumSell - (totalsumsell2 + totalsumsell3) - percentTemp - percentTemp2);
                }
                else
                {
                    float totalsumsell2 = 0;
                    float totalsumsell3 = 0;
                    SellingTotal = (totalsumSell - (totalsumsell2 + totalsumsell3) - percentTemp - percentTemp2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    tempSellingtotal = (decimal)(totalsumSell - (totalsumsell2 + totalsumsell3) - percentTemp - percentTemp2);
                }




                // calculate the discount on the order

                float summaryDiscountTotal = 0;
                // The discount shares of the removed item's tax are taken from its tax alone. Tax
                // 2 with order and category Discounts of 10 gives 0.2 each.
                float CatDiscountTotal = 0;
                if (oo.Discount != null)
                {
                    float temp3 = (float)oo.Discount / 100; ;
                    summaryDiscountTotal = (float)ttt.Item1 * temp3;
                }

                // calculate the descount  over this cat only
                if (cat.Discount != null)
                {
                    float temp3 = (float)cat.Discount / 100; ;
                    CatDiscountTotal = (float)ttt.Item1 * temp3;
                }

                // update the tax for each cat 
                float totaltaxvalue = (float)Convert.ToDecimal(TaxTotal.Replace('$', ' ').Replace('£', ' '));


                // The tax total falls by the item's tax plus both shares. In the example, 2 + 0.2
                // + 0.2 = 2.4, so a total of 30 becomes 27.60 after rounding to two places.
                float tscat3gf = ((float)ttt.Item1 + summaryDiscountTotal + CatDiscountTotal);
                decimal gg = (Math.Round(Convert.ToDecimal((totaltaxvalue - tscat3gf)), 2));
                TaxTotal = gg.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);





            }


            // Only four fields are set; the variance, no-tax and float fields keep their defaults.
            // Profit uses the adjusted selling and cost sums.
            return new miniCalcRetData()
            {
                CostTotal = CostTotal,
                SellingTotal = SellingTotal,
                TaxTotal = TaxTotal,
                Profit = (tempSellingtotal - tempCosttotal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
            };


        }



        // get totals only

        public async Task<miniCalcRetData> categoryTotals(Orders oo, System.Collections.ObjectModel.ObservableCollection<Orders_Items_Cats> _ordercats)
        {
            // Refreshes each category's shown amount without building order totals. The returned
            // CostTotal and SellingTotal stay empty, while TaxTotal and fixedTypeText hold the
            // last category's values, not sums. Discounts are not applied here.
            String CostTotal = "";
            String SellingTotal = "";
            String TaxTotal = "";
            String fixedTypeText = "";
            List<Orders_Items_Cats> cats = _ordercats.ToList();
            foreach (Orders_Items_Cats cat in cats)
            {
                decimal tempcosttax = 0;
                bool isFixed = false;
                int? fixedType = null;
                // The same per-category server call as calctotals, so fixed-price detection
                // matches between the two.
                Tuple<decimal, bool, int?> fixedTotals = await taxtotal(cat.QuoteItemsGridData.ToList(), oo);
                if (fixedTotals.Item2)
                {
                    isFixed = true;
                    fixedType = fixedTotals.Item3;
                }
                tempcosttax = fixedTotals.Item1;
                if (isFixed)
                {
                    TaxTotal = Convert.ToDecimal(0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    if (fixedType == null)
                    {
                        fixedTypeText = "Fixed price";
                    }
                    else
                    {
                        if (fixedType == 0)
                        {
                            fixedTypeText = "Fixed price applied based on customer - job type";
                        }
                        else if (fixedType == 1)
                        {
                            fixedTypeText = "Fixed price applied based on job type";
                        }
                        else if (fixedType == 2)
                        {
                            fixedTypeText = "Fixed price applied based on job";
                        }
                    }
                }
                else
                {
                    fixedTypeText = "";
                    TaxTotal = Convert.ToDecimal(tempcosttax).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }

                if (isFixed)
                {
                    // Each fixed category shows the whole-order fixed price; a null reply leaves
                    // its amount as it was.
                    float? ActivityItemTotalfixed = await fixedOrdertotal(oo.OrderID);
                    if (ActivityItemTotalfixed != null)
                    {
                        cat.totalAmount = Math.Round((double)ActivityItemTotalfixed, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    }
                }
                else
                {
                    if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                    {
                        cat.totalAmount = Math.Round(0.0, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        // The amount is the item total plus tax, without discounts. For items 2 x
                        // 5 and 1 x 10 with tax 2, it shows 22.00.
                        decimal? calc2 = cat.QuoteItemsGridData.Sum(q => q.Quantity * q.Price) + tempcosttax;
                        if (calc2 != null)
                        {
                            cat.totalAmount = Math.Round((decimal)calc2, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                        }
                    }

                }
                fixedType = null;
            }
            return new miniCalcRetData()
            {
                CostTotal = CostTotal,
                SellingTotal = SellingTotal,
                TaxTotal = TaxTotal,
                fixedTypeText = fixedTypeText
            };
        }


    }//close


}//close namespace
