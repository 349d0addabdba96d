/*
 * Computes line totals, discounted prices, tax and payment-stage amounts for a quote or invoice
 * PDF template, and passes a loaded order or job to each child page component. Line items of type
 * QuickEstimateItemSelection are changed in place: the calLineT methods walk a category's grid
 * rows, the quanass methods set totals from quantity, and the discas methods rebuild the price
 * from cost and discount. Tax, units and stages come from server endpoints called through
 * _httpClient after httpService.setToken, using reference-preserving JSON options. setOrder drives
 * the order path: it fills shared state on tps, loads categories, recomputes payment stages and
 * totals, then hands the order to every child page that exists before signalling the browser.
 */
namespace mibetix.PDFQuoteTemplates
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;
    using System.Timers;

    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.JSInterop;

    using mibetix.PDFQuoteTemplates.Basic;
    using mibetix.PDFQuoteTemplates.Basic.ItemsTable;
    using mibetix.shared.ModelsAuthCore;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.ModelsEx;

    public partial class MasterBasic : PDFBase
    {
        #region Methods

        /// <summary>
        /// Asks the server for the tax on a single order line. The item is copied into a
        /// calcJustPartsSendData that keeps only price, quantity, tax code and task flag, wrapped
        /// in a one-element list with the order id, and posted. The result tuple holds the returned
        /// fl as a decimal, a flag equal to the response's bo, and the response's intt.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingle(QuickEstimateItemSelection q, Orders oo)
        {
            List<calcJustPartsSendData> x = new List<calcJustPartsSendData>();
            calcJustPartsSendData c = new calcJustPartsSendData
            {
                Price = q.Price,
                Quantity = q.Quantity,
                TaxCodeID = q.TaxCodeID,
                TaxCodeValue = q.TaxCodeValue,
                isTask = q.IsTask
            };
            x.Add(c);
            calcJustPartsData args = new calcJustPartsData() { orderid = oo.OrderID, q = x };
            // setToken is awaited before each request in this file, so every call goes out with a
            // freshly set token.
            await httpService.setToken();
            // Case-sensitive names and ReferenceHandler.Preserve apply to both the request body
            // and the reply, so $id/$ref metadata is written and expected. The same options are
            // rebuilt in every method here.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var retu = await (await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxOrder", args, options)).Content
                           .ReadFromJsonAsync<calcJustPartsRetuData>(options);
            // Both branches return the same amount and intt. Only the second element differs, and
            // it mirrors retu.bo.
            if (retu.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(retu.fl), true, retu.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(retu.fl), false, retu.intt);
            }
        }

        /// <summary>
        /// Recomputes totals for every row of an invoice category, but only when isex is true. Rows
        /// are read from a ToList snapshot of QuoteItemsGridData. Rows with positive quantity and
        /// non-zero price get their quantity totals first. A non-null, non-zero discount then
        /// replaces Price from Cost and recomputes the totals, so the discount step must come
        /// second. Other rows get totalPrice 0, while totalCost keeps its old value. calcstatus is
        /// cleared even when isex is false.
        /// </summary>
        public async Task<bool> calLineTInvoice(Invoices_Items_Cats cat, bool isex, Sales_Invoices oo)
        {
            if (isex)
            {
                foreach (QuickEstimateItemSelection qs in cat.QuoteItemsGridData.ToList())
                {
                    // Negative prices count, so credit lines are totalled. A zero price, or a zero
                    // or negative quantity, drops to the else branch.
                    if (qs.Quantity > 0 && (qs.Price > 0 || qs.Price < 0))
                    {
                        await quanassInvoice(qs, oo);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount != 0)

                            {
                                await discasInvoice(qs, oo);
                            }
                        }
                        
                    }
                    else
                    {
                        qs.totalPrice = 0;
                    }
                }
            }

            calcstatus = false;
            return true;
        }
        /// <summary>
        /// Same walk as the Sales_Invoices overload. Passing a MiniInvoice only selects the
        /// matching quanassInvoice and discasInvoice overloads.
        /// </summary>
        public async Task<bool> calLineTInvoice(Invoices_Items_Cats cat, bool isex, MiniInvoice oo)
        {
            if (isex)
            {
                foreach (QuickEstimateItemSelection qs in cat.QuoteItemsGridData.ToList())
                {
                    if (qs.Quantity > 0 && (qs.Price > 0 || qs.Price < 0))
                    {
                        await quanassInvoice(qs, oo);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount != 0)
                            {
                                await discasInvoice(qs, oo);
                            }
                        }
                       
                    }
                    else
                    {
                        qs.totalPrice = 0;
                    }
                }
            }

            calcstatus = false;
            return true;
        }
        /// <summary>
        /// Change-order variant. Rows qualify on a non-zero price alone, with no quantity test, and
        /// then follow the same total-then-discount order.
        /// </summary>
        public async Task<bool> calLineTChange(Change_Orders_Cats cat, bool isex)
        {
            if (isex)
            {
                foreach (QuickEstimateItemSelection qs in cat.QuoteItemsGridData.ToList())
                {
                    if (qs.Price > 0 || qs.Price < 0)
                    {
                        await quanassChange(qs);
                        if (qs.Discount != null)
                        {
                            if (qs.Discount != 0)
                            {
                                await discasChange(qs);
                            }
                        }
                        
                    }
                    else
                    {
                        qs.totalPrice = 0;
                    }
                }
            }

            calcstatus = false;
            return true;
        }

        /// <summary>
        /// Example: Quantity 3, Price 20 and Cost 12 give totalPrice 60 and totalCost 36.
        /// </summary>
        public async Task<bool> quanassChange(QuickEstimateItemSelection s)
        {
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;
            return true;
        }
        /// <summary>
        /// The invoice argument is not read; it only selects the overload.
        /// </summary>
        public async Task<bool> quanassInvoice(QuickEstimateItemSelection s, Sales_Invoices oo)
        {
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;
            return true;
        }
        public async Task<bool> quanassInvoice(QuickEstimateItemSelection s, MiniInvoice oo)
        {
            s.totalPrice = s.Quantity * s.Price;
            s.totalCost = s.Quantity * s.Cost;
            return true;
        }

        /// <summary>
        /// Marks the price up from cost by the Discount percentage. Cost 80 with Discount 25 gives
        /// Price 80 × 0.25 + 80 = 100. Unlike discasInvoice, it leaves totalPrice and totalCost as
        /// they were. A null Discount leaves Price unchanged.
        /// </summary>
        public async void discasminInvoice(QuickEstimateItemSelection s)
        {

            if (s.Discount != null)
            {
                s.Price = s.Cost * (s.Discount / 100) + s.Cost;



            }
        }
        /// <summary>
        /// Rebuilds Price as Cost plus Discount percent of Cost, then recomputes both totals from
        /// the new price. Example: Cost 40, Discount 50 and Quantity 2 give Price 60, totalPrice
        /// 120 and totalCost 80. The invoice argument only picks the overload.
        /// </summary>
        public async Task<bool> discasInvoice(QuickEstimateItemSelection s, Sales_Invoices oo)
        {
            if (s.Discount != null)
            {

                // With zero cost the price becomes Discount / 100 on its own, so Discount 25 gives
                // Price 0.25.
                if (s.Cost == 0)
                {
                    s.Price = 1 * (s.Discount.Value / 100) + 0;
                }
                else
                {
                    s.Price = s.Cost * (s.Discount / 100) + s.Cost;
                }

                s.totalPrice = s.Quantity * s.Price;
                s.totalCost = s.Quantity * s.Cost;

            



         
            }





            return true;
        }

        /// <summary>
        /// Same computation as the Sales_Invoices overload, with the MiniInvoice argument only
        /// picking the overload.
        /// </summary>
        public async Task<bool> discasInvoice(QuickEstimateItemSelection s, MiniInvoice oo)
        {
            if (s.Discount != null)
            {

                if (s.Cost == 0)
                {
                    s.Price = 1 * (s.Discount.Value / 100) + 0;
                }
                else
                {
                    s.Price = s.Cost * (s.Discount / 100) + s.Cost;
                }

                s.totalPrice = s.Quantity * s.Price;
                s.totalCost = s.Quantity * s.Cost;





            }





            return true;
        }
        /// <summary>
        /// Same pricing rule as discasInvoice, applied to change-order rows, including the Discount
        /// / 100 price when cost is zero.
        /// </summary>
        public async Task<bool> discasChange(QuickEstimateItemSelection s)
        {
            if (s.Discount != null)
            {

                if (s.Cost == 0)
                {
                    s.Price = 1 * (s.Discount.Value / 100) + 0;
                }
                else
                {
                    s.Price = s.Cost * (s.Discount / 100) + s.Cost;
                }

                s.totalPrice = s.Quantity * s.Price;
                s.totalCost = s.Quantity * s.Cost;
            }





            return true;
        }

        /// <summary>
        /// Invoice counterpart of taxtotalsingle. The item itself, not a trimmed copy, is sent in
        /// the one-element list with the invoice id, and the reply is unpacked the same way.
        /// </summary>
        public async Task<Tuple<decimal, bool, int?>> taxtotalsingleInvoice(QuickEstimateItemSelection q, Sales_Invoices oo)
        {
            List<QuickEstimateItemSelection> x = new List<QuickEstimateItemSelection>();
            x.Add(q);
            calcJustPartsInvoiceData args = new calcJustPartsInvoiceData() { invoiceid = oo.InvoiceID, q = x };
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var retu = await (await _httpClient.PostAsJsonAsync("/calculateJustPartsTotalTaxInvoice", args, options)).Content
                           .ReadFromJsonAsync<calcJustPartsRetuData>(options);
            if (retu.bo)
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(retu.fl), true, retu.intt);
            }
            else
            {
                return new Tuple<decimal, bool, int?>(Convert.ToDecimal(retu.fl), false, retu.intt);
            }
        }

        /// <summary>
        /// Loads the unit-of-measure list and stores a new List copy of it in tps._Measures.
        /// </summary>
        public async Task setUnits()
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var result = await _httpClient.GetFromJsonAsync<List<MiniUOM>>(
              "/GetUnitsofMeasureMini", options);
            tps._Measures = new List<MiniUOM>(result);
        }

        #endregion


        #region Properties

        public Countries compCountry { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Rebuilds the payment-stage list in tps.invStages, along with the remaining percentage
        /// and amount. The gross comes from the order totals when tps.isInvoice is false and from
        /// the invoice totals otherwise. A null IncludeTaxOnTotals counts as false. Stages are then
        /// fetched for that same order or invoice.
        /// </summary>
        public async Task<bool> calcremamount()
        {
            tps.invStages.Clear();
            ObservableCollection<MiniInvoiceEstimateStages>? all = null;
            decimal gross;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            if (!tps.isInvoice)
            {
                var r = await _calcTotals.calctotalsMini(tps.order, _ordercats,tps.thePage.IncludeTaxOnTotals.HasValue? tps.thePage.IncludeTaxOnTotals.Value:false);

                gross = Convert.ToDecimal(r.SellingTotalf);
                await httpService.setToken();

                all = new ObservableCollection<MiniInvoiceEstimateStages>(await _httpClient.GetFromJsonAsync<List<MiniInvoiceEstimateStages>>(
                      "/GetInvoiceEstimateStagesForOrderMini?orderID=" + tps.order.OrderID, options));
            }
            else
            {
                var r = await _calcTotalsInvoice.calctotals(tps.invoice, _invoicecats, tps.thePage.IncludeTaxOnTotals.HasValue? tps.thePage.IncludeTaxOnTotals.Value : false);

                gross = Convert.ToDecimal(r.SellingTotalf);
                await httpService.setToken();

                all = new ObservableCollection<MiniInvoiceEstimateStages>(await _httpClient.GetFromJsonAsync<List<MiniInvoiceEstimateStages>>(
                      "/GetInvoiceEstimateStagesForInvoiceMini?invoiceID=" + tps.invoice.InvoiceID, options));
            }
            decimal reaming = 0;
            decimal remainingAmount = 0;

            // A stage with a percentage gets its amount from it, rounded to two decimals. Any
            // stage with an amount then has its percentage recomputed from it, truncated by the
            // int cast. Example on gross 1000: Percentage 30 gives Amount 300 and then Percentage
            // 30 again, while Amount 125.5 with no percentage gives Percentage 12. When gross is 0
            // or less, the percentage is set to 0.
            foreach (var ce in all.ToList())
            {
                if (ce.Percentage != null)
                {
                    ce.Amount = Math.Round(ce.Percentage.Value * gross / 100, 2);
                }

                if (ce.Amount != null)
                {
                    if (gross > 0)
                    {
                        ce.Percentage = (int)(100 * ce.Amount.Value / gross);
                    }
                    else
                    {
                        ce.Percentage = 0;
                    }
                }

                if (ce.Percentage != null)
                {
                    reaming = reaming + ce.Percentage.Value;
                }

                if (ce.Amount != null)
                {
                    remainingAmount = remainingAmount + ce.Amount.Value;
                }

                tps.invStages.Add(ce);
            }

            // The remaining values are what the stages leave of 100 percent and of the gross. The
            // two stages above on gross 1000 sum to 42 percent and 425.5, leaving 58 percent and
            // 574.5.
            tps.percetageeRemaining = Convert.ToInt32(Math.Round(100 - reaming, 2));
            tps.amountRemaining = Convert.ToDecimal(Math.Round(gross - remainingAmount, 2));
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Loads everything the template needs for an order. tps.order is set first because
        /// calcremamount reads its OrderID. The stages fetched here are later cleared and refetched
        /// by calcremamount. setOrderCategories is awaited before calcremamount and calctotalsMini,
        /// which both read _ordercats. The totals are copied into tps before line totals are
        /// calculated for each category.
        /// </summary>
        public async Task<bool> setOrder(MiniOrder oo)
        {
            tps.order = oo;
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

#pragma warning disable CS8630 // Nullability in constraints for type parameter doesn't match overridden member. Nullability of type argument doesn't match 'class' constraint.
            await httpService.setToken();
          
            tps.compCountry = await _httpClient.GetFromJsonAsync<Countries>(
              "/GetCompanyCountry", options);
            await httpService.setToken();

            tps.isSub = await _httpClient.GetFromJsonAsync<bool>(
                          "/GetisSub", options);

            await httpService.setToken();

            tps.invStages = new List<MiniInvoiceEstimateStages>(await _httpClient.GetFromJsonAsync<List<MiniInvoiceEstimateStages>>(
              "/GetInvoiceEstimateStagesForOrderMini?orderID=" + tps.order.OrderID, options));
#pragma warning restore CS8630 // Nullability in constraints for type parameter doesn't match overridden member. Nullability of type argument doesn't match 'class' constraint.

            await setUnits();

            await setOrderCategories(oo);
            await calcremamount();
            var r = await _calcTotals.calctotalsMini(oo, _ordercats, tps.thePage.IncludeTaxOnTotals.HasValue 
                    ? tps.thePage.IncludeTaxOnTotals.Value 
                    : false);
            fixedTypeText = r.fixedTypeText;
            tps.SellingTotal = r.SellingTotal;
            tps.SellingTotalNoTax = r.SellingTotalNoTax;
            tps.CostTotal = r.CostTotal;
            tps.TaxTotal = r.TaxTotal;
            tps.VarianceTotal = r.VarianceTotal;


            foreach (var ce in _ordercats)
            {
                await calLineT(ce, true, oo);
            }

            // Each child page that is not null receives the order, and these calls run
            // concurrently. Pages that are null are skipped. WhenAll waits for all of them before
            // the browser is told that loading is finished.
            var tasks = new List<Task>();

            if (coverPage != null)
            {
                tasks.Add(coverPage.setOrder(oo));
            }

            if (letterPage != null)
            {
                tasks.Add(letterPage.setOrder(oo));
            }

            if (footerPage != null)
            {
                tasks.Add(footerPage.setOrder(oo));
            }

            if (FooterContactPage != null)
            {
                tasks.Add(FooterContactPage.setOrder(oo));
            }

            if (pagePaySummary != null)
            {
                tasks.Add(pagePaySummary.setOrder(oo));
            }

            if (validForPage != null)
            {
                tasks.Add(validForPage.setOrder(oo));
            }

            if (SummaryTablePage != null)
            {
                tasks.Add(
                    SummaryTablePage.setOrder(
                        oo,
                        _ordercats.ToList()));
            }

            if (ItemSummaryTotals != null)
            {
                tasks.Add(ItemSummaryTotals.setOrder(oo));
            }

            if (ItemsTablePage != null)
            {
                tasks.Add(
                    ItemsTablePage.setOrder(
                        oo,
                        _ordercats.ToList()));
            }

            await Task.WhenAll(tasks.ToArray());

            // Any exception from creating the interop wrapper or calling loadingDesignerFinish is
            // swallowed, so setOrder still re-renders and returns true.
            try
            {
                JS = new TemplateJsInterop(JsRuntime);

                await JS.loadingDesignerFinish("quote");
            }
            catch (Exception)
            {
                // The JS runtime is not available yet (e.g. during prerendering).
            }

            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Stores the job in tps and passes it to each existing child page one after another,
        /// unlike setOrder, which runs the page calls concurrently. The component re-renders once
        /// all pages are done.
        /// </summary>
        public async Task<bool> setJob(Activities_Items job)
        {
            tps.job = job;
            if (coverPage != null)
            {
                await coverPage.setJob(job);
            }

            if (letterPage != null)
            {
                await letterPage.setJob(job);
            }

            if (footerPage != null)
            {
                await footerPage.setJob(job);
            }

            if (FooterContactPage != null)
            {
                await FooterContactPage.setJob(job);
            }

            if (pagePaySummary != null)
            {
                await pagePaySummary.setJob(job);
            }

            if (validForPage != null)
            {
                await validForPage.setJob(job);
            }

            if (SummaryTablePage != null)
            {
                await SummaryTablePage.setJob(job);
            }

            if (ItemSummaryTotals != null)
            {
                await ItemSummaryTotals.setJob(job);
            }

            if (ItemsTablePage != null)
            {
                await ItemsTablePage.setJob(job);
            }

            StateHasChanged();
            return true;
        }

        #endregion
    }
}
