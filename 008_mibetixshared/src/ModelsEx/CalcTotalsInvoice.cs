/*
 * Computes money totals for invoice categories and their line items: per-category tax, selling
 * amount and cost, then invoice-wide cost, selling, tax, variance, profit and untaxed selling
 * figures, both as currency strings and as floats. The full totals get each category's tax from a
 * server endpoint through taxtotal, and httpService.setToken is awaited before every post.
 * taxtotalsingle and caluclateJustPartsTaxInv work out one line's tax locally instead, using
 * values held in the app context or session and rules chosen by the company's country.
 * calctotalsdel reuses taxtotalsingle to take one removed line out of totals that are already
 * formatted, rather than recomputing every category. Both calctotals and calctotalsdel write their
 * per-category strings straight back onto the category objects passed in.
 */
using System.Data;
using System.Globalization;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Xml.Serialization;
using System.Text;
using System.Text.Json;
using mibetix.shared.Helpers;
using System.Net.Http.Json;

namespace mibetix.shared.ModelsEx
{
    /// <summary>
    /// The instance keeps no figures between calls; each method works from its arguments, the two
    /// injected services and app-context values.
    /// </summary>
    public class CalcTotalsInvoice
    {
        /// <summary>
        /// Awaited through setToken before each server post, so the following HttpClient request is
        /// sent only after that call completes.
        /// </summary>
        HttpService httpService;
        /// <summary>
        /// Posts go to relative paths, so this client needs a BaseAddress for the requests to
        /// resolve.
        /// </summary>
        HttpClient httpClient;
        /// <summary>
        /// The services are stored as given without null checks, so a null service shows up later
        /// as an exception on first use.
        /// </summary>
        public CalcTotalsInvoice(IServiceProvider SP, HttpService _httpService, HttpClient _httpClient)
        {
            httpService = _httpService;
            httpClient = _httpClient;
        }
        /// <summary>
        /// Sends only the invoice id, wrapped in calcJustPartsDataHowTp, to the breakdown endpoint
        /// and deserializes the reply as calcHowTaxCalc with the same serializer options.
        /// </summary>
        public async Task<calcHowTaxCalc> taxtotalbreakdown(mibetix.shared.ModelsCore.Sales_Invoices oo)
        {
            List<calcJustPartsSendData> data = new List<calcJustPartsSendData>();
            calcJustPartsDataHowTp args = new calcJustPartsDataHowTp();
            args.orderid = oo.InvoiceID;
            await httpService.setToken();
            // With Preserve reference handling, System.Text.Json writes and expects $id and $ref
            // metadata, so the server's JSON must use matching settings. Property names are
            // matched case-sensitively.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            return await (await httpClient.PostAsJsonAsync<calcJustPartsDataHowTp>("/calculategetHowTaxIsCalcInvoice", args, options)).Content.ReadFromJsonAsync<calcHowTaxCalc>(options: options);

        }
        /// <summary>
        /// Both branches return q.Cost unchanged, so null, zero and negative costs all pass through
        /// as they are. costtotal treats a null result here as having no cost.
        /// </summary>
        public async Task<decimal?> costforcalctotal(mibetix.shared.ModelsCore.QuickEstimateItemSelection q)
        {
            if (q.StockID == null && (q.Cost == null || q.Cost <= 0))
            {
                return q.Cost;
            }
            else
            {
                return q.Cost;
            }
        }

        /// <summary>
        /// Cost of one line as Quantity times Cost, with 0 when Cost is null.
        /// </summary>
        public async Task<decimal> costtotal(mibetix.shared.ModelsCore.QuickEstimateItemSelection q)
        {
            // An unstocked line with a positive Cost gives Quantity times Cost, for example 3 ×
            // 2.50 = 7.50.
            if (q.StockID == null && (q.Cost != null && q.Cost > 0))
            {
                return q.Quantity * (decimal)q.Cost;
            }
            else
            {
                // Every other line, including stocked lines and those with zero or negative Cost,
                // still gives Quantity times Cost whenever Cost is non-null. Only a null Cost
                // leads to 0.
                if ((await costforcalctotal(q)) != null)
                {
                    return q.Quantity * (decimal)(await costforcalctotal(q));
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Gets the server-computed tax for one category's lines on a full invoice. Item1 is the
        /// reply's float fl converted to decimal, Item2 mirrors bo and Item3 passes intt through.
        /// The two branches build the same tuple except for that flag.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotal(List<mibetix.shared.ModelsCore.QuickEstimateItemSelection> q, mibetix.shared.ModelsCore.Sales_Invoices oo)
        {
            calcJustPartsInvoiceData args = new calcJustPartsInvoiceData();
            args.invoiceid = oo.InvoiceID;
            args.q = q;
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Sends the invoice id together with the whole line list. The reply is read as
            // calcJustPartsRetuData with the same reference-preserving options.
            calcJustPartsRetuData resi = await (await httpClient.PostAsJsonAsync<calcJustPartsInvoiceData>("/calculateJustPartsTotalTaxInvoice", args, options)).Content.ReadFromJsonAsync<calcJustPartsRetuData>(options: options);
            if (resi.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(resi.fl), true, resi.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(resi.fl), false, resi.intt);
            }
        }
        /// <summary>
        /// Uses the same request and mapping as the Sales_Invoices overload, but takes the invoice
        /// id from a MiniInvoice.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotal(List<mibetix.shared.ModelsCore.QuickEstimateItemSelection> q, MiniInvoice oo)
        {
            calcJustPartsInvoiceData args = new calcJustPartsInvoiceData();
            args.invoiceid = oo.InvoiceID;
            args.q = q;
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            calcJustPartsRetuData resi = await (await httpClient.PostAsJsonAsync<calcJustPartsInvoiceData>("/calculateJustPartsTotalTaxInvoice", args, options)).Content.ReadFromJsonAsync<calcJustPartsRetuData>(options: options);
            if (resi.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(resi.fl), true, resi.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(resi.fl), false, resi.intt);
            }
        }
        public async Task<miniCalcRetData> calctotals(mibetix.shared.ModelsCore.Sales_Invoices oo, List<Invoices_Items_Cats> _ordercats, bool includeTaxOnTotals = false)
        {
            float tempCosttotal = 0;
            float tempSellingtotal = 0;
            float tempTaxtotal = 0;
            float tempVarianceTotal = 0;
            // Loops over a copy of the list, so the category objects are changed in place while
            // the list itself is not enumerated across the awaits.
            foreach (var cat in _ordercats.ToList())
            {
                // Only non-null, non-zero catVarTotal values are added, and they feed
                // VarianceTotal alone.
                if (cat.catVarTotal != null)
                {
                    if (cat.catVarTotal != 0)
                    {
                        tempVarianceTotal = (float)((float)tempVarianceTotal + (float)cat.catVarTotal);
                    }
                }
                decimal newtax = 0;
                // Makes one server round trip per category. QuoteItemsGridData must be non-null
                // here because ToList is called on it before the empty-list check further down.
                Tuple<decimal, bool, int?> tuple22 = await taxtotal(cat.QuoteItemsGridData.ToList(), oo);
                if (tuple22.Item2)
                {
                    int? FPType21 = tuple22.Item3;
                }

                newtax = tuple22.Item1;

                // A non-zero category Discount scales the tax as tax × Discount / 100 + tax.
                // Discount 20 turns a tax of 10 into 12, and a negative Discount lowers it. A null
                // or zero Discount leaves the tax unchanged.
                float? Temp_CatTTot_DiscApp22 = (float)newtax;
                if (cat.Discount != null)
                {
                    if (cat.Discount != 0)
                    {
                        Temp_CatTTot_DiscApp22 = Temp_CatTTot_DiscApp22 * cat.Discount / 100 + Temp_CatTTot_DiscApp22;
                    }
                    else
                    {
                        Temp_CatTTot_DiscApp22 = (float)newtax;
                    }
                }
                else
                {
                    Temp_CatTTot_DiscApp22 = (float)newtax;
                }

                // The order Discount scales the category-adjusted figure the same way, so the two
                // compound: 12 with an order Discount of 10 becomes 13.2. Only this order-adjusted
                // value goes into the invoice tax total.
                float? Temp_OrderTTot_DiscApp25 = (float)Temp_CatTTot_DiscApp22;


                if (oo.Discount != null)
                {
                    if (oo.Discount != 0)
                    {
                        Temp_OrderTTot_DiscApp25 = Temp_OrderTTot_DiscApp25 * oo.Discount / 100 + Temp_OrderTTot_DiscApp25;
                    }
                    else
                    {
                        // When the order discount is zero this keeps the category-adjusted tax,
                        // as the non-zero branch also builds on the category figure.
                        Temp_OrderTTot_DiscApp25 = Temp_CatTTot_DiscApp22;
                    }
                }
                else
                {
                    Temp_OrderTTot_DiscApp25 = Temp_CatTTot_DiscApp22;
                }

                // The tax shown for the category leaves out the order Discount. It is formatted
                // with the current culture's currency symbol, which calctotalsdel later strips
                // only when that symbol is $ or £.
                cat.totalTax = Convert.ToDecimal(Temp_CatTTot_DiscApp22).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

                tempTaxtotal += Temp_OrderTTot_DiscApp25.Value;



                // With no lines, the category shows a zero amount and adds nothing to the selling
                // total.
                if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                {
                    tempSellingtotal += 0;
                    cat.totalAmount = Math.Round(0.00, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    // The category's selling amount is the sum of Quantity × Price plus the server
                    // tax, scaled by the category Discount: (100 + 10) × 1.2 = 132. Lines with a
                    // null Price add nothing, because Enumerable.Sum skips null values.
                    float? temp1212 = 0;
                    float? temp123 = 0;
                    float? temp1231 = 0;
                    if (cat.Discount != null)
                    {
                        if (cat.Discount != 0)
                        {
                            temp1212 = (float)(cat.QuoteItemsGridData.Sum((QuickEstimateItemSelection q) => q.Quantity * q.Price) + newtax);
                            temp1212 = temp1212 * (float)cat.Discount / 100 + (float)temp1212;
                            temp123 = (float)temp1212;
                        }
                        else
                        {
                            temp123 = (float)(cat.QuoteItemsGridData.Sum((QuickEstimateItemSelection q) => q.Quantity * q.Price) + newtax);
                        }
                    }
                    else
                    {
                        temp123 = (float)(cat.QuoteItemsGridData.Sum((QuickEstimateItemSelection q) => q.Quantity * q.Price) + newtax);
                    }

                    // The order Discount is applied on top only for the invoice-wide selling
                    // total. The category's shown amount stays at the category-adjusted value.
                    if (oo.Discount != null)
                    {
                        if (oo.Discount != 0)
                        {
                            temp1231 = (float)temp123;
                            temp1231 = temp1231 * (float)oo.Discount / 100 + (float)temp1231;
                        }
                        else
                        {
                            temp1231 = temp123;
                        }
                    }
                    else
                    {
                        temp1231 = temp123;
                    }

                    if (temp123 != null)
                    {
                        tempSellingtotal += temp1231.Value;

                        // includeTaxOnTotals decides whether the shown category amount includes
                        // the category-adjusted tax (132) or leaves it out (120).
                        if (includeTaxOnTotals)
                        {
                            cat.totalAmount = (Math.Round((double)temp123.Value, 2)).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                        }
                        else
                        {
                            // Subtracting the category-adjusted tax leaves only the adjusted
                            // price in the shown amount: 132 - 12 = 120.
                            cat.totalAmount = (Math.Round((double)(temp123.Value - Temp_CatTTot_DiscApp22.Value), 2)).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                        }
                    }
                }

                // Only an empty list reaches this branch, because a null list has already been
                // used by ToList above.
                if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                {
                    cat.totalCost = "0";
                    tempCosttotal += 0;
                }

                float net = 0;

                // Works out the cost per line. Stock lines of type 4 add their unit Cost once and
                // ignore Quantity. All other lines add Quantity × Cost through costtotal, and a
                // null Cost adds nothing: 2 × 30 = 60 in the example.
                foreach (var q in cat.QuoteItemsGridData.ToList())
                {
                    if (q.StockID != null && q.stockType == 4)
                    {
                        if (q.Cost != null)
                        {
                            if (q.Cost != 0)
                            {
                                net = net + (float)q.Cost;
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

                // The category cost is rounded for display only; the unrounded net goes into the
                // invoice cost total.
                cat.totalCost = (Math.Round(net, 2)).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                tempCosttotal += net;
            }

            miniCalcRetData returnData = new miniCalcRetData();
            // Every string total uses two-decimal currency format in the current culture.
            returnData.CostTotal = tempCosttotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            returnData.SellingTotal = tempSellingtotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            returnData.TaxTotal = tempTaxtotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            returnData.VarianceTotal = tempVarianceTotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            // Untaxed selling subtracts the order-adjusted tax total from the selling total: 132 −
            // 12 = 120 in the example.
            float? number12 = tempSellingtotal - tempTaxtotal;
            returnData.SellingTotalNoTax = number12.Value.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            // Profit is the selling total, tax included, minus cost: 132 − 60 = 72.
            float number = tempSellingtotal - tempCosttotal;
            returnData.Profit = number.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            // The float fields hold the same unrounded values that the strings were formatted
            // from.
            returnData.CostTotalf = tempCosttotal;
            returnData.SellingTotalf = tempSellingtotal;
            returnData.TaxTotalf = tempTaxtotal;
            returnData.VarianceTotalf = tempVarianceTotal;
            returnData.SellingTotalNoTaxf = (tempSellingtotal - tempTaxtotal);
            returnData.Profitf = (tempSellingtotal - tempCosttotal);

            return returnData;
        }
        /// <summary>
        /// Runs the same algorithm for a MiniInvoice, taking tax from the MiniInvoice overload of
        /// taxtotal. A change to either overload has to be repeated in the other to keep their
        /// results equal.
        /// </summary>
        public async Task<miniCalcRetData> calctotals(MiniInvoice oo, List<Invoices_Items_Cats> _ordercats, bool includeTaxOnTotals = false)
        {
            float tempCosttotal = 0;
            float tempSellingtotal = 0;
            float tempTaxtotal = 0;
            float tempVarianceTotal = 0;
            foreach (var cat in _ordercats.ToList())
            {
                if (cat.catVarTotal != null)
                {
                    if (cat.catVarTotal != 0)
                    {
                        tempVarianceTotal = (float)((float)tempVarianceTotal + (float)cat.catVarTotal);
                    }
                }
                decimal newtax = 0;
                // As in the other overload, QuoteItemsGridData must be non-null here, and each
                // category costs one server call.
                Tuple<decimal, bool, int?> tuple22 = await taxtotal(cat.QuoteItemsGridData.ToList(), oo);
                if (tuple22.Item2)
                {
                    int? FPType21 = tuple22.Item3;
                }

                newtax = tuple22.Item1;

                float? Temp_CatTTot_DiscApp22 = (float)newtax;
                if (cat.Discount != null)
                {
                    if (cat.Discount != 0)
                    {
                        Temp_CatTTot_DiscApp22 = Temp_CatTTot_DiscApp22 * cat.Discount / 100 + Temp_CatTTot_DiscApp22;
                    }
                    else
                    {
                        Temp_CatTTot_DiscApp22 = (float)newtax;
                    }
                }
                else
                {
                    Temp_CatTTot_DiscApp22 = (float)newtax;
                }

                float? Temp_OrderTTot_DiscApp25 = (float)Temp_CatTTot_DiscApp22;


                if (oo.Discount != null)
                {
                    if (oo.Discount != 0)
                    {
                        // Compounds the order Discount onto the category-adjusted tax, as in the
                        // other overload.
                        Temp_OrderTTot_DiscApp25 = Temp_OrderTTot_DiscApp25 * oo.Discount / 100 + Temp_OrderTTot_DiscApp25;
                    }
                    else
                    {
                        Temp_OrderTTot_DiscApp25 = Temp_CatTTot_DiscApp22;
                    }
                }
                else
                {
                    Temp_OrderTTot_DiscApp25 = Temp_CatTTot_DiscApp22;
                }

                cat.totalTax = Convert.ToDecimal(Temp_CatTTot_DiscApp22).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

                tempTaxtotal += Temp_OrderTTot_DiscApp25.Value;



                if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                {
                    tempSellingtotal += 0;
                    cat.totalAmount = Math.Round(0.00, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    float? temp1212 = 0;
                    float? temp123 = 0;
                    float? temp1231 = 0;
                    if (cat.Discount != null)
                    {
                        if (cat.Discount != 0)
                        {
                            temp1212 = (float)(cat.QuoteItemsGridData.Sum((QuickEstimateItemSelection q) => q.Quantity * q.Price) + newtax);
                            temp1212 = temp1212 * (float)cat.Discount / 100 + (float)temp1212;
                            temp123 = (float)temp1212;
                        }
                        else
                        {
                            temp123 = (float)(cat.QuoteItemsGridData.Sum((QuickEstimateItemSelection q) => q.Quantity * q.Price) + newtax);
                        }
                    }
                    else
                    {
                        temp123 = (float)(cat.QuoteItemsGridData.Sum((QuickEstimateItemSelection q) => q.Quantity * q.Price) + newtax);
                    }

                    if (oo.Discount != null)
                    {
                        if (oo.Discount != 0)
                        {
                            temp1231 = (float)temp123;
                            temp1231 = temp1231 * (float)oo.Discount / 100 + (float)temp1231;
                        }
                        else
                        {
                            temp1231 = temp123;
                        }
                    }
                    else
                    {
                        temp1231 = temp123;
                    }

                    if (temp123 != null)
                    {
                        tempSellingtotal += temp1231.Value;

                        if (includeTaxOnTotals)
                        {
                            cat.totalAmount = (Math.Round((double)temp123.Value, 2)).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                        }
                        else
                        {
                            // Subtracts the category-adjusted tax so that only the adjusted price
                            // amount is shown.
                            cat.totalAmount = (Math.Round((double)(temp123.Value - Temp_CatTTot_DiscApp22.Value), 2)).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                        }
                    }
                }

                if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                {
                    cat.totalCost = "0";
                    tempCosttotal += 0;
                }

                float net = 0;

                // Cost uses the same rules: unit Cost for stock type 4, and Quantity × Cost for
                // every other line.
                foreach (var q in cat.QuoteItemsGridData.ToList())
                {
                    if (q.StockID != null && q.stockType == 4)
                    {
                        if (q.Cost != null)
                        {
                            if (q.Cost != 0)
                            {
                                net = net + (float)q.Cost;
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

                cat.totalCost = (Math.Round(net, 2)).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                tempCosttotal += net;
            }

            miniCalcRetData returnData = new miniCalcRetData();
            returnData.CostTotal = tempCosttotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            returnData.SellingTotal = tempSellingtotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            returnData.TaxTotal = tempTaxtotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            returnData.VarianceTotal = tempVarianceTotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            float? number12 = tempSellingtotal - tempTaxtotal;
            returnData.SellingTotalNoTax = number12.Value.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            float number = tempSellingtotal - tempCosttotal;
            returnData.Profit = number.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            returnData.CostTotalf = tempCosttotal;
            returnData.SellingTotalf = tempSellingtotal;
            returnData.TaxTotalf = tempTaxtotal;
            returnData.VarianceTotalf = tempVarianceTotal;
            returnData.SellingTotalNoTaxf = (tempSellingtotal - tempTaxtotal);
            returnData.Profitf = (tempSellingtotal - tempCosttotal);

            return returnData;
        }

        /// <summary>
        /// Works out the tax for a single line locally rather than through the server. Item1 is the
        /// tax amount, Item2 is true only when the EnableFPriceForCustomer flag is set, and Item3
        /// is null on every path.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingle(mibetix.shared.ModelsCore.QuickEstimateItemSelection q, mibetix.shared.ModelsCore.Sales_Invoices oo, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, compDetailsData comp)
        {
            // Copies only price, quantity, tax code id and value, and the task flag, because cost
            // and stock fields play no part in tax.
            List<calcJustPartsSendData> d = new List<calcJustPartsSendData>();
            calcJustPartsSendData dw = new calcJustPartsSendData()
            {
                Price = q.Price,
                Quantity = q.Quantity,
                TaxCodeID = q.TaxCodeID,
                TaxCodeValue = q.TaxCodeValue,
                isTask = q.IsTask
            };

            d.Add(dw);

            calcJustPartsData args = new calcJustPartsData();
            args.orderid = oo.InvoiceID;
            args.q = d;
            calcJustPartsRetuData? resi = null;

            try
            {
                int? FPtype = null;
                decimal? gh = null;
                bool sss = false;
                bool? _enFP = null;
                byte[] o11 = new byte[500];
                // Values come from AppContext3 under Blazor and from the session otherwise. They
                // are stored as UTF-8 bytes and decoded to text.
                if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("CompanyCatalog", out o11); }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyCatalog", out o11);
                }
                string comCat = Convert.ToString(System.Text.Encoding.UTF8.GetString(o11));
                byte[] valVFP = new byte[500];
                if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("EnableFPriceForCustomer", out valVFP); }
                else
                {
                    AppContext2.Current.Session.TryGetValue("EnableFPriceForCustomer", out valVFP);
                }
                // Convert.ToBoolean accepts only true or false text, in any case. Any other text
                // throws and ends in the catch below.
                _enFP = Convert.ToBoolean(Encoding.UTF8.GetString(valVFP));
                // When the flag is false, tax is computed with no preset rate and jobTypeTAXSet
                // false, so GB and AU lines use their own TaxCodeValue.
                if (!_enFP.Value)
                {
                    Tuple<float, bool> tuple1 = await caluclateJustPartsTaxInv(d, oo.InvoiceID, oo.InvoiceID, gh, _enFP, sss, comCat, CompanyTaxCodeId, tcList, oo, comp);
                    float now = tuple1.Item1;
                    resi = new calcJustPartsRetuData() { bo = false, fl = now, intt = FPtype };
                }
                else
                {
                    // When the flag is true, no tax is computed: the result is zero with Item2
                    // true.
                    resi = new calcJustPartsRetuData() { bo = true, fl = 0, intt = FPtype };
                }
            }
            catch (Exception)
            {
                // Any exception while reading context values, parsing the flag or computing tax
                // yields zero tax with Item2 false and a null Item3.
                resi = new calcJustPartsRetuData() { bo = false, fl = 0, intt = null };
            }
            if (resi.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(resi.fl), true, resi.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(resi.fl), false, resi.intt);
            }
        }

        /// <summary>
        /// Computes the tax for a list of lines by the company's country. Each line's amount is
        /// Price × Quantity × rate / 100. Returns the tax as a float together with a flag.
        /// </summary>
        public async Task<Tuple<float, bool>> caluclateJustPartsTaxInv(List<calcJustPartsSendData> q, long quoteid, long jobid, decimal?
            taxValue, bool? compEnFixPrice, bool jobTypeTAXSet, string companycat, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, mibetix.shared.ModelsCore.Sales_Invoices oo, compDetailsData comp)
        {
            // Rates are held as percentages, hence the division by 100.
            int taxDiv = 100;
            float totalResult = 0f;
            byte[] o1 = new byte[500];
            if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("CompanyCountry", out o1); }
            else
            {
                AppContext2.Current.Session.TryGetValue("CompanyCountry", out o1);
            }
            // The country is XML-deserialized from the CompanyCountry context value. Its CountryID
            // picks the rule set, and any id other than the four mapped ones keeps the default US
            // rules.
            Countries country = await CountryXMLHelper.deserializeCountriesAsync(System.Text.Encoding.UTF8.GetString(o1));
            long countryIDnn = country.CountryID;
            string codes = "US";
            if (countryIDnn == 4)
            {
                codes = "GB";
            }
            if (countryIDnn == 1)
            {
                codes = "AU";
            }
            if (countryIDnn == 2)
            {
                codes = "CA";
            }
            if (countryIDnn == 3)
            {
                codes = "US";
            }
            // For GB and AU, only lines with a TaxCodeID are taxed, and a null Price counts as 0.
            // A line of 10 × 3 at rate 20 adds 30 × 20 / 100 = 6.
            if (codes == "GB" || codes == "AU")
            {
                decimal qq = 0;
                decimal na = 0;
                decimal? taxRateValFinal = 0;
                foreach (calcJustPartsSendData qt in q.Where((calcJustPartsSendData x) => x.TaxCodeID != null).ToList())
                {
                    if (qt.Price != null)
                    {
                        qq = (decimal)qt.Price;
                    }
                    else
                    {
                        qq = 0;
                    }
                    na = qt.Quantity;
                    taxRateValFinal = qt.TaxCodeValue;
                    // With jobTypeTAXSet, every line uses one rate: the taxValue argument,
                    // replaced by the company tax code's value from tcList when CompanyTaxCodeId
                    // is set and that value is non-null. The FirstOrDefault result is
                    // dereferenced, so tcList must contain that id.
                    if (jobTypeTAXSet)
                    {
                        if (CompanyTaxCodeId != null)
                        {
                            decimal? taxRate = tcList.Where((MiniTaxCodesCalc x) => x.TaxCodeID == CompanyTaxCodeId).FirstOrDefault().value;
                            if (taxRate != null)
                            {
                                taxValue = taxRate.Value;
                            }
                        }
                        float tempTax = totalResult;

                        decimal? i = qq * na;
                        decimal? i2 = i * taxValue;
                        decimal? i3 = taxDiv;
                        decimal? i4 = i2 / i3;
                        // Convert.ToSingle returns 0 for a null boxed value, so a missing rate
                        // adds nothing. Each line is converted to float before it is added, so the
                        // sum carries float rounding.
                        totalResult = tempTax + Convert.ToSingle(i4);
                    }
                    else
                    {

                        float tempTax2 = totalResult;

                        // Without jobTypeTAXSet, each line's own TaxCodeValue is its rate.
                        decimal? x = qq * na;
                        decimal? x2 = x * taxRateValFinal;
                        decimal? x3 = taxDiv;
                        decimal? x4 = x2 / x3;
                        totalResult = tempTax2 + Convert.ToSingle(x4);
                    }



                }
            }
            if (codes == "CA")
            {
                decimal totH = 0;
                // Canada sums each taxed line's price times quantity and applies one rate to the
                // sum. With lines 10 x 2 and 5 x 3 this is 20 + 15 = 35.
                totH = q.Where((calcJustPartsSendData x) => x.TaxCodeID != null && x.Price != null).Sum((calcJustPartsSendData x) => (decimal)x.Price * x.Quantity);
                // Canada takes its rate from taxValue, or from the company code's value when
                // found. At rate 13 the sum of 35 above gives 4.55. The result is assigned, not
                // added, since this is the only country branch that runs.
                if (CompanyTaxCodeId != null)
                {
                    decimal? taxRate2 = tcList.Where((MiniTaxCodesCalc x) => x.TaxCodeID == CompanyTaxCodeId).FirstOrDefault().value;
                    if (taxRate2 != null)
                    {
                        taxValue = taxRate2.Value;
                    }
                }
                decimal? i5 = totH;
                decimal? i6 = i5 * taxValue;
                decimal? i7 = taxDiv;
                decimal? i8 = i6 / i7;
                totalResult = Convert.ToSingle(i8);
            }
            // For the US, the invoice's rate and type come from CarriageConsignmentNumber as
            // pipe-separated text: field 0 is a decimal rate and field 1 a type code. A non-empty
            // value must hold at least three fields, or the list indexer throws.
            if (codes == "US")
            {
                decimal qq2 = 0;
                decimal na2 = 0;
                taxInfoOrds crrData = new taxInfoOrds();
                crrData.taxInfo = oo.CarriageConsignmentNumber;
                crrData.state = oo.State;
                List<string> items4 = new List<string>();
                string COMPTaxType = "";
                decimal tempTaxInfoRate3 = 0;
                if (crrData.taxInfo != "" && crrData.taxInfo != null)
                {
                    items4 = crrData.taxInfo.Split('|').ToList();

                    if (items4[0] != null)
                    {
                        // Convert.ToDecimal parses with the current culture. The rate is a
                        // fraction and is multiplied by 100 further down, so 0.0725 becomes 7.25.
                        tempTaxInfoRate3 = Convert.ToDecimal(items4[0]);
                    }

                    if (items4[1] != null)
                    {
                        COMPTaxType = items4[1];
                    }

                    if (items4[2] != null)
                    {
                        string? value2 = items4[2];
                    }
                }
                decimal? taxRateValFinal2 = 0;
                decimal? oleaccessVal = 0;
                byte[] o10 = new byte[500];
                if (AppContext3.isBlazor) { AppContext3.Current.TryGetValue("CompanyCatalog", out o10); }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyCatalog", out o10);
                }
                string comCat2 = Convert.ToString(System.Text.Encoding.UTF8.GetString(o10));
                taxInfoComps compData = new taxInfoComps();
                // The company's tax text is comp.itemUnspecified, with the rate at field 0 and the
                // type at field 2. It must be non-null, because only the empty string is tested
                // before Split.
                compData.taxInfo = comp.itemUnspecified;
                compData.state = comp.State;
                // When the company's state differs from the invoice's, the invoice rate applies.
                // oleaccessVal is 0 and never null, so the inner block always runs.
                if (compData.state != crrData.state)
                {
                    if (oleaccessVal != null)
                    {
                        taxValue = tempTaxInfoRate3 * 100;
                        // Type N leaves out lines whose isTask is true, and any other type taxes
                        // every priced line. Unlike the other countries, US lines are not filtered
                        // on TaxCodeID. A line of 40 × 2 at 0.0725 adds 80 × 7.25 / 100 = 5.8.
                        if (COMPTaxType == "N")
                        {
                            foreach (calcJustPartsSendData qt2 in q.Where((calcJustPartsSendData x) => x.Price != null && x.isTask != true).ToList())
                            {
                                if (qt2.Price != null)
                                {
                                    qq2 = (decimal)qt2.Price;
                                }
                                else
                                {
                                    qq2 = 0;
                                }
                                na2 = qt2.Quantity;
                                float temp11 = totalResult;

                                decimal? i9 = qq2 * na2;
                                decimal? i10 = i9 * taxValue;
                                decimal? i11 = taxDiv;
                                decimal? i12 = i10 / i11;
                                totalResult = temp11 + Convert.ToSingle(i12);
                            }
                        }
                        else
                        {
                            // Every line with a Price is taxed, task lines included, at the
                            // invoice rate.
                            foreach (calcJustPartsSendData qt3 in q.Where((calcJustPartsSendData x) => x.Price != null).ToList())
                            {
                                if (qt3.Price != null)
                                {
                                    qq2 = (decimal)qt3.Price;
                                }
                                else
                                {
                                    qq2 = 0;
                                }
                                na2 = qt3.Quantity;
                                float temp11 = totalResult;

                                decimal? i13 = qq2 * na2;
                                decimal? i14 = i13 * taxValue;
                                decimal? i15 = taxDiv;
                                decimal? i16 = i14 / i15;
                                totalResult = temp11 + Convert.ToSingle(i16);
                            }
                        }
                    }
                }
                else
                {
                    // In the same state, company type O applies the company's own rate and D
                    // applies the invoice's rate. Any other code leaves the tax at 0. The
                    // invoice's type N still leaves out task lines in both cases.
                    List<string> items5 = new List<string>();
                    string COMPTaxType2 = "";
                    decimal tempTaxInfoRate4 = 0;
                    if (compData.taxInfo != "")
                    {
                        items5 = compData.taxInfo.Split('|').ToList();

                        if (items5[0] != null)
                        {
                            tempTaxInfoRate4 = Convert.ToDecimal(items5[0]);
                        }

                        if (items5[1] != null)
                        {
                            string? value1 = items5[1];
                        }

                        if (items5[2] != null)
                        {
                            COMPTaxType2 = items5[2];
                        }
                    }
                    if (COMPTaxType2 == "O")
                    {
                        // Uses the company rate from its own tax text, scaled from a fraction to a
                        // percentage.
                        taxValue = tempTaxInfoRate4 * 100;
                        if (COMPTaxType == "N")
                        {
                            foreach (calcJustPartsSendData qt4 in q.Where((calcJustPartsSendData x) => x.Price != null && x.isTask != true).ToList())
                            {
                                if (qt4.Price != null)
                                {
                                    qq2 = (decimal)qt4.Price;
                                }
                                else
                                {
                                    qq2 = 0;
                                }
                                na2 = qt4.Quantity;
                                float temp12 = totalResult;

                                decimal? i17 = qq2 * na2;
                                decimal? i18 = i17 * taxValue;
                                decimal? i19 = taxDiv;
                                decimal? i20 = i18 / i19;
                                totalResult = temp12 + Convert.ToSingle(i20);
                            }
                        }
                        else
                        {
                            foreach (calcJustPartsSendData qt5 in q.Where((calcJustPartsSendData x) => x.Price != null).ToList())
                            {
                                if (qt5.Price != null)
                                {
                                    qq2 = (decimal)qt5.Price;
                                }
                                else
                                {
                                    qq2 = 0;
                                }
                                na2 = qt5.Quantity;
                                float temp12 = totalResult;

                                decimal? i21 = qq2 * na2;
                                decimal? i22 = i21 * taxValue;
                                decimal? i23 = taxDiv;
                                decimal? i24 = i22 / i23;
                                totalResult = temp12 + Convert.ToSingle(i24);
                            }
                        }
                    }
                    if (COMPTaxType2 == "D")
                    {
                        // Uses the invoice's rate even though the states match.
                        taxValue = tempTaxInfoRate3 * 100;
                        if (COMPTaxType == "N")
                        {
                            foreach (calcJustPartsSendData qt6 in q.Where((calcJustPartsSendData x) => x.Price != null && x.isTask != true).ToList())
                            {
                                if (qt6.Price != null)
                                {
                                    qq2 = (decimal)qt6.Price;
                                }
                                else
                                {
                                    qq2 = 0;
                                }
                                na2 = qt6.Quantity;
                                float temp13 = totalResult;

                                decimal? i25 = qq2 * na2;
                                decimal? i26 = i25 * taxValue;
                                decimal? i27 = taxDiv;
                                decimal? i28 = i26 / i27;
                                totalResult = temp13 + Convert.ToSingle(i28);
                            }
                        }
                        else
                        {
                            foreach (calcJustPartsSendData qt7 in q.Where((calcJustPartsSendData x) => x.Price != null).ToList())
                            {
                                if (qt7.Price != null)
                                {
                                    qq2 = (decimal)qt7.Price;
                                }
                                else
                                {
                                    qq2 = 0;
                                }
                                na2 = qt7.Quantity;
                                float temp13 = totalResult;

                                decimal? i29 = qq2 * na2;
                                decimal? i30 = i29 * taxValue;
                                decimal? i31 = taxDiv;
                                decimal? i32 = i30 / i31;
                                totalResult = temp13 + Convert.ToSingle(i32);
                            }
                        }
                    }
                }
            }
            totalResult = totalResult;
            // The flag is true on every path, so callers see a failure only as an exception.
            return new Tuple<float, bool>(Convert.ToSingle(totalResult), true);
        }


        /// <summary>
        /// Updates already-formatted totals after one line is removed from category catID, without
        /// recomputing the other lines. It parses the passed strings, subtracts the line's price,
        /// tax and discount shares, and writes the category's totalAmount back. Running example: a
        /// line of 10 × 2 with tax 2, order Discount 10 and category Discount 20.
        /// </summary>
        public async Task<miniCalcRetData> calctotalsdel(long catID, mibetix.shared.ModelsCore.QuickEstimateItemSelection seltodel, mibetix.shared.ModelsCore.Sales_Invoices oo, List<Invoices_Items_Cats> _ordercats, string _CostTotal, string _SellingTotal, string _TaxTotal, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, compDetailsData comp)
        {
            decimal TempCTot = 0;
            decimal TempSTot = 0;
            decimal TempVTot = 0;


            string CostTotal = _CostTotal;
            string SellingTotal = _SellingTotal;
            string TaxTotal = _TaxTotal;
            // The category must be in _ordercats; a missing id leaves cat null and the next line
            // throws.
            var cat = _ordercats.FirstOrDefault(x => x.InvoiceCatID == catID);
            if (cat.catVarTotal != null)
            {
                if (cat.catVarTotal != 0)
                {
                    TempVTot = TempVTot + (decimal)cat.catVarTotal;
                }
            }
            // The line's tax is computed locally through taxtotalsingle, not through the server
            // endpoint that calctotals uses.
            var newTax = await taxtotalsingle(seltodel, oo, CompanyTaxCodeId, tcList, comp);
            decimal newtax = newTax.Item1;
            // A null Price makes the product null, and Convert.ToDecimal turns that into 0.
            decimal catTaxAmount = Convert.ToDecimal(seltodel.Price * seltodel.Quantity) + newtax;
            float catDiscAmount = 0;
            float odrDiscAmount = 0;
            // catDiscAmount is taken from the order Discount and odrDiscAmount from the category
            // Discount. Both are shares of price × quantity + tax: 22 × 0.1 = 2.2 and 22 × 0.2 =
            // 4.4.
            if (oo.Discount != null)
            {
                float odrDisc = (float)oo.Discount / 100;
                catDiscAmount = (float)catTaxAmount * odrDisc;
            }
            decimal taxTotAmt = Convert.ToDecimal(seltodel.Price * seltodel.Quantity) + newtax;
            if (cat.Discount != null)
            {
                float catDisc = (float)cat.Discount / 100;
                odrDiscAmount = (float)taxTotAmt * catDisc;
            }
            if (cat.totalAmount == null)
            {
                cat.totalAmount = Math.Round(0.00, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }
            // Only $ and £ are stripped before Convert.ToDecimal, so a string in another currency
            // format throws FormatException.
            float Temp_SelltoDel = (float)Convert.ToDecimal(cat.totalAmount.Replace('$', ' ').Replace('£', ' '));
            if (seltodel.Price != null)
            {
                float seltodelPTot1 = (float)seltodel.Price * (float)seltodel.Quantity;
                float seltodelNTax = (float)newTax.Item1;
                // The category amount drops the line price, the tax and only the category-discount
                // share: 120 − 22 − 4.4 = 93.6.
                cat.totalAmount = (Temp_SelltoDel - (seltodelPTot1 + seltodelNTax) - odrDiscAmount).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }
            else
            {
                float seltodelPTot1 = 0;
                float seltodelNTax = 0;
                cat.totalAmount = (Temp_SelltoDel - (seltodelPTot1 + seltodelNTax) - odrDiscAmount).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }
            float Temp_CostToDel = (float)Convert.ToDecimal(CostTotal.Replace('$', ' ').Replace('£', ' '));
            if (seltodel.Cost != null)
            {
                // For stock type 4, the unit Cost is subtracted without Quantity, matching how
                // calctotals added it.
                float seltodelCost = (seltodel.StockID != null && seltodel.stockType == 4) ? (float)seltodel.Cost : (float)seltodel.Quantity * (float)seltodel.Cost;
                // Cost subtracts the unit Cost for stock of type 4 and Quantity times Cost for
                // other lines, as calctotals adds them.
                CostTotal = (Temp_CostToDel - seltodelCost).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                TempCTot = (decimal)(Temp_CostToDel - seltodelCost);
            }
            else
            {
                float seltodelCost = 0;
                CostTotal = (Temp_CostToDel - seltodelCost).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                TempCTot = (decimal)(Temp_CostToDel - seltodelCost);
            }
            float Temp_SellToDel = (float)Convert.ToDecimal(SellingTotal.Replace('$', ' ').Replace('£', ' '));
            if (seltodel.Price != null)
            {
                float seltodelPTot = (float)seltodel.Price * (float)seltodel.Quantity;
                float seltodelNTax1 = (float)newTax.Item1;
                // The selling total drops the line price and tax plus both discount shares: 132 −
                // 22 − 2.2 − 4.4 = 103.4.
                SellingTotal = (Temp_SellToDel - (seltodelPTot + seltodelNTax1) - catDiscAmount - odrDiscAmount).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                TempSTot = (decimal)(Temp_SellToDel - (seltodelPTot + seltodelNTax1) - catDiscAmount - odrDiscAmount);
            }
            else
            {
                float seltodelPTot = 0;
                float seltodelNTax1 = 0;
                SellingTotal = (Temp_SellToDel - (seltodelPTot + seltodelNTax1) - catDiscAmount - odrDiscAmount).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                TempSTot = (decimal)(Temp_SellToDel - (seltodelPTot + seltodelNTax1) - catDiscAmount - odrDiscAmount);
            }
            // Each Discount percentage is applied to the bare line tax and the results are added,
            // not compounded: 2 + 0.2 + 0.4 = 2.6 is removed from the tax total.
            float temp3 = 0;
            if (oo.Discount != null)
            {
                float ordDisc = (float)oo.Discount / 100;
                temp3 = (float)((float)newtax * ordDisc);
            }
            float catTemp3 = 0;
            if (cat.Discount != null)
            {
                float catDisc = (float)cat.Discount / 100;
                catTemp3 = (float)((float)newtax * catDisc);
            }
            float Temp_TaxToDel = (float)Convert.ToDecimal(TaxTotal.Replace('$', ' ').Replace('£', ' '));
            float newtotaltax = (float)newtax + temp3 + catTemp3;
            // Only the tax result is rounded to two places before formatting; cost and selling are
            // formatted straight from float.
            decimal number = Math.Round(Convert.ToDecimal(Temp_TaxToDel - newtotaltax), 2);
            TaxTotal = number.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            // Only the cost, selling, tax and profit strings are set. VarianceTotal and the float
            // fields are not filled here.
            var returnData = new miniCalcRetData { CostTotal = CostTotal, SellingTotal = SellingTotal, TaxTotal = TaxTotal };

            // Profit is the new selling total minus the new cost, both taken from unrounded
            // figures.
            returnData.Profit = (TempSTot - TempCTot).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            return returnData;
        }
    }
}
