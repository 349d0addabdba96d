/*
 * Computes the cost, selling, tax, variance and profit totals of a change order, as
 * current-culture currency strings plus float copies. calctotals walks every category, gets each
 * category's tax from a server endpoint through taxtotal and each line's cost through costtotal,
 * and writes per-category strings back onto the category objects. calctotalsdel instead adjusts
 * already formatted totals when one item is removed. It computes that item's tax locally through
 * taxtotalsingle, which reads company settings from the Blazor context or the session and calls
 * caluclateJustPartsTaxChange for the country-specific rules.
 */
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class CalcTotalsChangeOrder
    {
        /// <summary>
        /// Used by taxtotal to set the token before each post.
        /// </summary>
        private HttpService httpService;

        /// <summary>
        /// Sends the category items to the tax endpoint in taxtotal.
        /// </summary>
        private HttpClient httpClient;

        /// <summary>
        /// Keeps the two HTTP helpers that taxtotal needs.
        /// </summary>
        public CalcTotalsChangeOrder(IServiceProvider SP, HttpService _httpService, HttpClient _httpClient)
        {
            this.httpService = _httpService;
            this.httpClient = _httpClient;
        }

        /// <summary>
        /// Returns the item's Cost unchanged, which may be null; costtotal turns a null result into
        /// a zero line cost.
        /// </summary>
        public async Task<decimal?> costforcalctotal(QuickEstimateItemSelection q)
        {
            return q.Cost;
        }

        /// <summary>
        /// Line cost is Quantity × Cost, e.g. Quantity 3 and Cost 4.50 give 13.50. Items without a
        /// StockID and with a positive Cost take the first branch; any other item with a non-null
        /// Cost gets the same product through costforcalctotal, and a null Cost gives 0.
        /// </summary>
        public async Task<decimal> costtotal(QuickEstimateItemSelection q)
        {
            if (!q.StockID.HasValue && q.Cost > 0)
            {
                return q.Quantity * q.Cost.Value;
            }
            else if (await this.costforcalctotal(q) != null)
            {
                return q.Quantity * (await this.costforcalctotal(q)).Value;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts one category's items with the change order's ChangeID and InvoiceIDRef to the
        /// server, and maps the reply's fl, bo and intt fields to Item1, Item2 and Item3.
        /// InvoiceIDRef.Value throws InvalidOperationException when InvoiceIDRef is null.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotal(List<QuickEstimateItemSelection> q, Change_Orders oo)
        {
            // JUST PARTS
            calcJustPartsInvoiceData args = new calcJustPartsInvoiceData()
            {
                invoiceid = oo.ChangeID,
                actinvoiceid = oo.InvoiceIDRef.Value,
                q = q
            };

            // Awaited before the request is built, so the token step completes before the post
            // starts.
            await httpService.setToken();

            var options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            // Preserve writes $id/$ref metadata into the JSON, and the same options are used to
            // read the reply so those markers resolve. MaxDepth 128 allows deeper nesting than the
            // default limit of 64.
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            var result = await httpClient.PostAsJsonAsync<calcJustPartsInvoiceData>("/calculateJustPartsChangeTotalTaxChangeOrder", args, options, default(CancellationToken));

            // A JSON null body gives a null ret, and reading ret.bo then throws
            // NullReferenceException.
            calcJustPartsRetuData ret = await result.Content.ReadFromJsonAsync<calcJustPartsRetuData>(options);
            // Both branches build the same tuple, with bo passed through as the flag.
            if (ret.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), true, ret.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), false, ret.intt);
            }
        }

        /// <summary>
        /// For each category, calctotals sums variance, fetches tax from the server, and applies
        /// the category discount and then the order discount. It builds the selling amount from the
        /// line totals plus tax, and the cost from the line costs. A copy of the collection is
        /// iterated, so changes to it during the awaits do not break the loop. includeTaxOnTotals
        /// only changes each category's totalAmount string, never the summary totals.
        /// </summary>
        public async Task<miniCalcRetData> calctotals(Change_Orders oo, ObservableCollection<Change_Orders_Cats> _ordercats, bool includeTaxOnTotals = false)
        {
            // Sums are kept in float and only rounded to two decimals when formatted.
            float tempCosttotal = 0f;
            float tempSellingtotal = 0f;
            float tempTaxtotal = 0f;
            float tempVarianceTotal = 0f;

            foreach (var cat in _ordercats.ToList())
            {
                // Null and zero variances add nothing.
                if (cat.catVarTotal != null)
                {
                    if (cat.catVarTotal != 0)
                    {
                        tempVarianceTotal += (float)cat.catVarTotal.Value;
                    }
                }
                decimal taxtotalcat = 0;
                // One server round trip per category, awaited in turn.
                var xx = await taxtotal(cat.QuoteItemsGridData.ToList(), oo);
                if (xx.Item2)
                {
                    long? TaxCodeID = xx.Item3;
                }
                // Item1 is the category tax before any discount, and it is reused below when the
                // line totals are built.
                taxtotalcat = xx.Item1;

                float? taxtotalcatfloat = new float?((float)taxtotalcat);
                // A discount is applied as x × d / 100 + x, which raises the value by d percent: a
                // tax of 50 with discount 10 becomes 55, and with discount -10 it becomes 45.
                if (cat.Discount.HasValue && cat.Discount.Value != 0)
                    taxtotalcatfloat = taxtotalcatfloat * cat.Discount.Value / 100 + taxtotalcatfloat;

                float? totalCat = new float?((float)taxtotalcatfloat.Value);
                // The order discount is applied on top of the category-discounted tax. Without an
                // order discount the category-discounted tax is used as it is.
                if (oo.Discount.HasValue && oo.Discount.Value != 0)
                    totalCat = totalCat * oo.Discount.Value / 100 + totalCat;
                else
                    totalCat = taxtotalcatfloat;

                // The displayed category tax carries the category discount only, while
                // tempTaxtotal receives the value that also carries the order discount.
                cat.totalTax = Convert.ToDecimal(taxtotalcatfloat).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                tempTaxtotal += totalCat.Value;
                // TOTAL PER CAT
                if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                {
                    tempSellingtotal += 0;
                    cat.totalAmount = Math.Round(0.0, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                    
                }
                else
                {
                    float? totalcat = new float?(0);
                    float? totalcatexcltax = new float?(0);
                    if (cat.Discount.HasValue && cat.Discount.Value != 0)
                    {
                        var catTotalLine = cat.QuoteItemsGridData.Sum(q => (q.Quantity * q.Price));
                        var taxtotalcatnodiscount = taxtotalcat;
                        totalcatexcltax = (float)(catTotalLine + taxtotalcatnodiscount);
                        float num1 = 0;
                        num1 = totalcatexcltax.Value;
                        num1 = num1 * cat.Discount.Value / 100 + num1;
                        totalcatexcltax = num1;
                    }
                    else
                    {
                        var catTotalLine = cat.QuoteItemsGridData.Sum(q => (q.Quantity * q.Price));
                        var taxtotalcatnodiscount = taxtotalcat;
                        totalcatexcltax = (float)(catTotalLine + taxtotalcatnodiscount);
                    }
                    // The order discount compounds on the category-adjusted value, and only the
                    // result goes into the selling total.
                    if (oo.Discount.HasValue && oo.Discount.Value != 0)
                    {
                        float num2 = 0;
                        num2 = totalcatexcltax.Value;
                        num2 = num2 * oo.Discount.Value / 100 + num2;
                        totalcat = num2;
                    }
                    else
                    {
                        totalcat = totalcatexcltax;
                    }
                    // per cat
                    if (totalcatexcltax != null)
                    {
                        tempSellingtotal += totalcat.Value;
                        // The category amount never includes the order discount. Without
                        // includeTaxOnTotals, the category-discounted tax is taken back out.
                        if (includeTaxOnTotals)
                        {
                            cat.totalAmount = Math.Round(totalcatexcltax.Value, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture); 
                        }
                        else
                        {
                            // Continuing the example: 30.25 minus the category-discounted tax of
                            // 2.75 leaves 27.50, which is the line total of 25 with the 10 percent
                            // category discount.
                            cat.totalAmount = Math.Round(totalcatexcltax.Value - taxtotalcatfloat.Value, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                        }
                    }
                }

                if (cat.QuoteItemsGridData == null || !cat.QuoteItemsGridData.Any())
                {
                    cat.totalCost = "0";
                    tempCosttotal += 0;
                }

                float net = 0;
                // Net cost is rebuilt from the lines for every category, so totalCost is
                // overwritten below even when the category is empty.
                foreach (var q in cat.QuoteItemsGridData.ToList())
                {
                    // Items with a StockID and stockType 4 add their Cost once, not multiplied by
                    // Quantity; all other items use costtotal. Zero costs are skipped, which
                    // leaves the sum unchanged.
                    if (q.StockID != null && q.stockType == 4)
                    {
                        if (q.Cost != null && q.Cost != 0)
                            net += (float)q.Cost.Value;
                    }
                    else
                    {
                        if (await costtotal(q) != 0)
                            net += (float)await costtotal(q);
                    }
                }
                // Math.Round works on the float widened to double and rounds midpoints to even.
                cat.totalCost = Math.Round(net, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
                tempCosttotal += net;
            }

            // SUMMARY
            miniCalcRetData dt = new miniCalcRetData();
            dt.CostTotal = tempCosttotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            dt.SellingTotal = tempSellingtotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            dt.TaxTotal = tempTaxtotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            dt.VarianceTotal = tempVarianceTotal.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            // Example: selling 110, tax 10 and cost 60 give 100 without tax and a profit of 50.
            float tt = tempSellingtotal - tempTaxtotal;
            dt.SellingTotalNoTax = tt.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            tt = tempSellingtotal - tempCosttotal;
            dt.Profit = tt.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            // The float copies let callers reuse the numbers without parsing the currency strings.
            dt.CostTotalf = tempCosttotal;
            dt.SellingTotalf = tempSellingtotal;
            dt.TaxTotalf = tempTaxtotal;
            dt.VarianceTotalf = tempVarianceTotal;

            dt.SellingTotalNoTaxf = tempSellingtotal - tempTaxtotal;

            dt.Profitf = tempSellingtotal - tempCosttotal;
            return dt;
        }

        /// <summary>
        /// Computes the tax for one item locally rather than through the server. When
        /// EnableFPriceForCustomer reads as false, the tax comes from caluclateJustPartsTaxChange;
        /// when it reads as true, the result is 0 with the flag set. Any exception inside the try,
        /// from reading settings or from the tax calculation, yields (0, false, null). FPtype is
        /// never assigned, so Item3 is always null.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingle(QuickEstimateItemSelection q, Change_Orders oo, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, ModelsAuthCore.compDetailsData comp, string invoiceState)
        {
            // JUST PARTS
            List<calcJustPartsSendData> model = new List<calcJustPartsSendData>();
            calcJustPartsSendData jp1 = new calcJustPartsSendData()
            {
                Price = q.Price,
                Quantity = q.Quantity,
                TaxCodeID = q.TaxCodeID,
                TaxCodeValue = q.TaxCodeValue,
                isTask = q.IsTask
            };
            model.Add(jp1);
            calcJustPartsRetuData ret = null;
            try
            {
                int? FPtype = null;
                decimal? fPrice_decimal = null;
                bool jobTypeTAXSettemp = false;
                bool? enableFPforCust = null;

                string companycatalogStr = "";
                // TryGetValue replaces these arrays through its out parameter, so their size has
                // no effect; a failed read or decode throws inside the try.
                byte[] b = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("CompanyCatalog", out b);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("CompanyCatalog", out b);
                }
                companycatalogStr = Convert.ToString(System.Text.Encoding.UTF8.GetString(b));

                byte[] g = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue("EnableFPriceForCustomer", out g);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue("EnableFPriceForCustomer", out g);
                }
                // Convert.ToBoolean accepts "True" or "False" in any case, throws FormatException
                // for other text, and returns false for a null string.
                enableFPforCust = Convert.ToBoolean(System.Text.Encoding.UTF8.GetString(g));
                if (!(bool)enableFPforCust)
                {
                    // ChangeID is passed as both the quote and job id. A null tax value and
                    // jobTypeTAXSet false mean the GB/AU branch uses each line's own TaxCodeValue.
                    Tuple<float, bool> caltax = await caluclateJustPartsTaxChange(model, oo.ChangeID, oo.ChangeID, fPrice_decimal, enableFPforCust, jobTypeTAXSettemp, companycatalogStr, CompanyTaxCodeId, tcList, oo, comp, invoiceState);
                    ret = new calcJustPartsRetuData()
                    {
                        bo = false,
                        fl = caltax.Item1,
                        intt = FPtype
                    };
                }
                else
                {
                    ret = new calcJustPartsRetuData()
                    {
                        bo = true,
                        fl = 0,
                        intt = FPtype
                    };
                }
            }
            catch (Exception)
            {
                ret = new calcJustPartsRetuData()
                {
                    bo = false,
                    fl = 0,
                    intt = null
                };
            }
            if (ret.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), true, ret.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(ret.fl), false, ret.intt);
            }
        }

        // JUST PARTS
        public async Task<Tuple<float, bool>> caluclateJustPartsTaxChange(List<calcJustPartsSendData> q, long quoteid, long jobid, decimal? taxValue, bool? compEnFixPrice, bool jobTypeTAXSet, string companycat, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, Change_Orders oo, ModelsAuthCore.compDetailsData comp, string invoiceState)
        {
            // Tax per line is price × quantity × rate / 100, so rates are whole-number percents:
            // price 20, quantity 3 and rate 20 give 12. The method is chosen from the company
            // country read from CompanyCountry. Item2 is always true, and exceptions propagate to
            // the caller.
            int to = 100;
            decimal fPrice_decimal = 0;
            decimal quantity_decimal = 0;

            float totalResult = 0;

            byte[] b = new byte[500];
            if (AppContext3.isBlazor)
            {
                AppContext3.Current.TryGetValue("CompanyCountry", out b);
            }
            else
            {
                AppContext2.Current.Session.TryGetValue("CompanyCountry", out b);
            }
            var a = await CountryXMLHelper.deserializeCountriesAsync(System.Text.Encoding.UTF8.GetString(b));
            long countryId = a.CountryID;
            // Country IDs 1, 2 and 4 select AU, CA and GB; any other ID, including 3, keeps the US
            // method.
            string calcMethod = "US";
            if (countryId == 4)
            {
                calcMethod = "GB";
            }
            if (countryId == 1)
            {
                calcMethod = "AU";
            }
            if (countryId == 2)
            {
                calcMethod = "CA";
            }
            if (countryId == 3)
            {
                calcMethod = "US";
            }

            // GB and AU tax only lines that have a TaxCodeID, and each line uses its own
            // TaxCodeValue unless jobTypeTAXSet is set. A null price counts as 0, and a null rate
            // makes the product null, which Convert.ToSingle turns into 0.
            if (calcMethod == "GB" || calcMethod == "AU")
            {
                decimal taxValueTemp = 0;
                decimal? result = taxValueTemp;
                foreach (var prod in q.Where(x => x.TaxCodeID != null).ToList())
                {
                    if (prod.Price != null)
                    {
                        fPrice_decimal = prod.Price.Value;
                    }
                    else
                    {
                        fPrice_decimal = 0;
                    }
                    quantity_decimal = prod.Quantity;
                    result = prod.TaxCodeValue;
                    if (jobTypeTAXSet)
                    {
                        // set taxcode from job type
                        if (CompanyTaxCodeId != null)
                        {
                            // The company tax code's value from tcList replaces taxValue when it
                            // is non-null; otherwise the value passed in is kept.
                            var value = tcList.FirstOrDefault(x => x.TaxCodeID == CompanyTaxCodeId.Value).value;
                            if (value != null)
                            {
                                taxValue = value;
                            }
                        }
                        totalResult += Convert.ToSingle((fPrice_decimal * quantity_decimal * taxValue) / to);
                    }
                    else
                    {
                        totalResult += Convert.ToSingle((fPrice_decimal * quantity_decimal * result) / to);
                    }
                }
            }
            else 
            {
                decimal uaTaxSum = 0;
                // Canada sums price × quantity over taxed, priced lines and applies the company
                // rate once: lines of 100 and 50 at rate 13 give 19.50. If taxValue stays null,
                // the product is null and converts to 0.
                if (calcMethod == "CA")
                {
                    // Just Parts For Canada
                    uaTaxSum = q.Where(x => x.TaxCodeID != null && x.Price != null).Sum(x => x.Price.Value * x.Quantity);
                    if (CompanyTaxCodeId != null)
                    {
                        var value = tcList.FirstOrDefault(x => x.TaxCodeID == CompanyTaxCodeId.Value).value;
                        if (value != null)
                        {
                            taxValue = value;
                        }
                    }
                    totalResult = Convert.ToSingle((uaTaxSum * taxValue) / to); //Taxcode
                }
                else
                {
                    // Just Parts For RoW
                    if (calcMethod == "US")
                    {
                        // For the US method, CarriageConsignmentNumber holds a '|'-separated
                        // string: the first field is a fractional rate parsed with the current
                        // culture, and the second is a flag compared with "N". A non-empty string
                        // needs at least three fields; fewer make the indexing throw.
                        taxInfoOrds ret = new taxInfoOrds();
                        ret.taxInfo = oo.CarriageConsignmentNumber;
                        ret.state = invoiceState;
                        List<string> outPointArr = new List<string>();
                        string ONFlipp = "";
                        decimal taxValueRate = 0;
                        if (ret.taxInfo != "" && ret.taxInfo != null)
                        {
                            outPointArr = ret.taxInfo.Split('|').ToList();

                            if (outPointArr[0] != null)
                            {
                                taxValueRate = Convert.ToDecimal(outPointArr[0]);
                            }
                            if (outPointArr[1] != null)
                            {
                                ONFlipp = outPointArr[1];
                            }
                            if (outPointArr[2] != null)
                            {
                            }
                        }

                        // result is 0, never null, so each result != null check below passes.
                        decimal? taxValueTemp = 0;
                        decimal? result = taxValueTemp;

                        byte[] bb = new byte[500];
                        if (AppContext3.isBlazor)
                        {
                            AppContext3.Current.TryGetValue("CompanyCatalog", out bb);
                        }
                        else
                        {
                            AppContext2.Current.Session.TryGetValue("CompanyCatalog", out bb);
                        }
                        var compcattemp = Convert.ToString(System.Text.Encoding.UTF8.GetString(bb));

                        // The company's itemUnspecified uses the same '|' layout, with a third
                        // field that selects "O" or "D" below.
                        taxInfoComps retComp = new taxInfoComps();
                        retComp.taxInfo = comp.itemUnspecified;
                        retComp.state = comp.State;

                        // NEW METHOD STATE CHANGE
                        if (retComp.state != ret.state)
                        {
                            if (result != null)
                            {
                                taxValue = taxValueRate * 100;
                            }
                            // With flag "N", lines whose isTask is true are left out; a null
                            // isTask still counts. Other flags tax every priced line.
                            if (ONFlipp == "N")
                            {
                                foreach (var prod in q.Where(x => x.Price != null && x.isTask != true))
                                {
                                    if (prod.Price != null)
                                    {
                                        fPrice_decimal = prod.Price.Value;
                                    }
                                    else
                                    {
                                        fPrice_decimal = 0;
                                    }
                                    quantity_decimal = prod.Quantity;
                                    totalResult += Convert.ToSingle((fPrice_decimal * quantity_decimal * taxValue) / to);
                                }
                            }
                            else
                            {
                                foreach (var prod in q.Where(x => x.Price != null))
                                {
                                    if (prod.Price != null)
                                    {
                                        fPrice_decimal = prod.Price.Value;
                                    }
                                    else
                                    {
                                        fPrice_decimal = 0;
                                    }
                                    quantity_decimal = prod.Quantity;
                                    totalResult += Convert.ToSingle((fPrice_decimal * quantity_decimal * taxValue) / to);
                                }
                            }
                        }
                        else
                        {
                            // With the same state, the company's third field decides the rate. "O"
                            // uses the company's own rate and "D" uses the change order's rate;
                            // any other value, including the empty default, adds no tax.
                            List<string> outPointArrO = new List<string>();
                            decimal retOUnspecified = 0;
                            string retOFlipp = "";
                            string retOLocal = "";
                            if (retComp.taxInfo != null && retComp.taxInfo != "")
                            {
                                outPointArrO = retComp.taxInfo.Split('|').ToList();

                                if (outPointArrO[0] != null)
                                {
                                    retOUnspecified = Convert.ToDecimal(outPointArrO[0]);
                                }
                                if (outPointArrO[1] != null)
                                {
                                    retOFlipp = outPointArrO[1];
                                }
                                if (outPointArrO[2] != null)
                                {
                                    retOLocal = outPointArrO[2];
                                }
                            }

                            // Uses the company's fractional rate times 100 with the same task
                            // filter as above.
                            if (retOLocal == "O")
                            {
                                if (result != null)
                                {
                                    taxValue = retOUnspecified * 100;
                                }
                                if (ONFlipp == "N")
                                {
                                    foreach (var prod in q.Where(x => x.Price != null && x.isTask != true))
                                    {
                                        if (prod.Price != null)
                                        {
                                            fPrice_decimal = prod.Price.Value;
                                        }
                                        else
                                        {
                                            fPrice_decimal = 0;
                                        }
                                        quantity_decimal = prod.Quantity;
                                        totalResult += Convert.ToSingle((fPrice_decimal * quantity_decimal * taxValue) / to);
                                    }
                                }
                                else
                                {
                                    foreach (var prod in q.Where(x => x.Price != null))
                                    {
                                        if (prod.Price != null)
                                        {
                                            fPrice_decimal = prod.Price.Value;
                                        }
                                        else
                                        {
                                            fPrice_decimal = 0;
                                        }
                                        quantity_decimal = prod.Quantity;
                                        totalResult += Convert.ToSingle((fPrice_decimal * quantity_decimal * taxValue) / to);
                                    }
                                }
                            }
                            // Uses the change order's rate, as in the differing-state case.
                            if (retOLocal == "D")
                            {
                                if (result != null)
                                {
                                    taxValue = taxValueRate * 100;
                                }

                                if (ONFlipp == "N")
                                {
                                    foreach (var prod in q.Where(x => x.Price != null && x.isTask != true))
                                    {
                                        if (prod.Price != null)
                                        {
                                            fPrice_decimal = prod.Price.Value;
                                        }
                                        else
                                        {
                                            fPrice_decimal = 0;
                                        }
                                        quantity_decimal = prod.Quantity;
                                        totalResult += Convert.ToSingle((fPrice_decimal * quantity_decimal * taxValue) / to);
                                    }
                                }
                                else
                                {
                                    foreach (var prod in q.Where(x => x.Price != null))
                                    {
                                        if (prod.Price != null)
                                        {
                                            fPrice_decimal = prod.Price.Value;
                                        }
                                        else
                                        {
                                            fPrice_decimal = 0;
                                        }
                                        quantity_decimal = prod.Quantity;
                                        totalResult += Convert.ToSingle((fPrice_decimal * quantity_decimal * taxValue) / to);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return new Tuple<float, bool>(Convert.ToSingle(totalResult), true);
        }

        /// <summary>
        /// Adjusts totals already shown as currency strings to remove one item from category catID
        /// without recalculating the other items. The item's tax comes from taxtotalsingle, and
        /// order and category discount shares are taken as percentages of the item's gross amount.
        /// Only CostTotal, SellingTotal and TaxTotal are set on the result; its other fields keep
        /// their defaults.
        /// </summary>
        public async Task<miniCalcRetData> calctotalsdel(long catID, QuickEstimateItemSelection seltodel, Change_Orders oo, ObservableCollection<Change_Orders_Cats> _ordercats, string _CostTotal, string _SellingTotal, string _TaxTotal, int? CompanyTaxCodeId, List<MiniTaxCodesCalc> tcList, ModelsAuthCore.compDetailsData comp, string invoiceState)
        {
            decimal VarianceTotalNew = 0;

            var CostTotal = _CostTotal;
            var SellingTotal = _SellingTotal;
            var TaxTotal = _TaxTotal;

            var cat = _ordercats.FirstOrDefault(x => x.ChangeCatID == catID);

            if (cat.catVarTotal != null)
            {
                if (cat.catVarTotal != 0)
                {
                    VarianceTotalNew += cat.catVarTotal.Value;
                }
            }
            var taxtotalSing = await taxtotalsingle(seltodel, oo, CompanyTaxCodeId, tcList, comp, invoiceState);

            // Gross is Price × Quantity plus the item's tax, e.g. price 10, quantity 2 and tax 4
            // give 24. An order discount of 5 gives a share of 1.20, and a category discount of 10
            // gives 2.40.
            decimal _SellingTotalSingleFirst = Convert.ToDecimal(seltodel.Price * seltodel.Quantity) + taxtotalSing.Item1;
            float PercentageGrandTotalF = 0.0f;
            float PercentageTotalF = 0.0f;
            if (oo.Discount != null)
            {
                float PercentageGrandTotalx = oo.Discount.Value / 100f;
                PercentageGrandTotalF = (float)_SellingTotalSingleFirst * (float)PercentageGrandTotalx;
            }
            decimal _SellingTotalSingleSecond = Convert.ToDecimal(seltodel.Price * seltodel.Quantity) + taxtotalSing.Item1;
            if (cat.Discount != null)
            {
                float PercentageGrandTotalx = cat.Discount.Value / 100f;
                PercentageTotalF = (float)_SellingTotalSingleSecond * (float)PercentageGrandTotalx;
            }
            // TOTAL
            if (cat.totalAmount == null)
            {
                cat.totalAmount = Math.Round(0.0, 2).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }
            // Only '$' and '£' are stripped before parsing with current-culture number rules, so
            // the string must otherwise be a plain number.
            float totalAmountF = (float)Convert.ToDecimal(cat.totalAmount.Replace('$', ' ').Replace('£', ' '));

            if (seltodel.Price != null)
            {
                float _SellingTotalSingleF = (float)seltodel.Price.Value * (float)seltodel.Quantity;
                float taxTotalSingF = (float)taxtotalSing.Item1;
                // The category amount loses the item's gross and its category-discount share but
                // not the order share: 24 + 2.40 = 26.40 in the example.
                cat.totalAmount = (totalAmountF - (_SellingTotalSingleF + taxTotalSingF) - PercentageTotalF).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }
            else
            {
                float _SellingTotalSingleF = 0;
                float taxTotalSingF = 0;
                cat.totalAmount = (totalAmountF - (_SellingTotalSingleF + taxTotalSingF) - PercentageTotalF).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }

            // COST

            // TOTAL
            float cost_decimal = (float)Convert.ToDecimal(CostTotal.Replace('$', ' ').Replace('£', ' '));
            if (seltodel.Cost != null)
            {
                // For stockType 4 items the Cost is taken off once; other items use Quantity * Cost,
                // matching the full recalculation.
                float cost2_decimal = (seltodel.StockID != null && seltodel.stockType == 4) ? (float)seltodel.Cost.Value : (float)seltodel.Cost.Value * (float)seltodel.Quantity;
                // Example: Cost 8 and Quantity 3 on an item that is not stockType 4 take 24 off
                // the cost total.
                CostTotal = (cost_decimal - cost2_decimal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }
            else
            {
                float cost2_decimal = 0;
                CostTotal = (cost_decimal - cost2_decimal).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }

            // SELLING

            // TOTAL
            float selling_decimal = (float)Convert.ToDecimal(SellingTotal.Replace('$', ' ').Replace('£', ' '));
            if (seltodel.Price != null)
            {
                float _SellingTotalF = (float)seltodel.Price.Value * (float)seltodel.Quantity;
                float taxTotalF = (float)taxtotalSing.Item1;
                // Selling loses the gross plus both discount shares: 24 + 1.20 + 2.40 = 27.60 in
                // the example.
                SellingTotal = (selling_decimal - (_SellingTotalF + taxTotalF) - PercentageGrandTotalF - PercentageTotalF).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }
            else
            {
                float _SellingTotalF = 0;
                float taxTotalF = 0;
                SellingTotal = (selling_decimal - (_SellingTotalF + taxTotalF) - PercentageGrandTotalF - PercentageTotalF).ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            }

            // TAX
            // TOTAL
            float taxtotalsingleOriGrand = 0;
            // not add other tax same cat.
            if (oo.Discount != null)
            {
                float PercentageGrandTotal = oo.Discount.Value / 100f;
                taxtotalsingleOriGrand = (float)taxtotalSing.Item1 * PercentageGrandTotal;
            }
            float taxtotalsingleOri = 0;
            if (cat.Discount != null)
            {
                float PercentageTotal = cat.Discount.Value / 100f;
                taxtotalsingleOri = (float)taxtotalSing.Item1 * PercentageTotal;
            }

            float tax_decimal = (float)Convert.ToDecimal(TaxTotal.Replace('$', ' ').Replace('£', ' '));
            float taxtotalSing2 = (float)taxtotalSing.Item1 + taxtotalsingleOriGrand + taxtotalsingleOri;
            // Rounded to two decimals, with midpoints going to even, before formatting.
            decimal rettax = Math.Round(Convert.ToDecimal((tax_decimal - taxtotalSing2)), 2);
            TaxTotal = rettax.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

            miniCalcRetData dt = new miniCalcRetData();
            dt.CostTotal = CostTotal;
            dt.SellingTotal = SellingTotal;
            dt.TaxTotal = TaxTotal;
            return dt;
        }
    }
}
