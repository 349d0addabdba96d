/*
 * Checks the totals that CalcTotals, CalcTotalsInvoice and CalcTotalsChangeOrder work out, plus
 * credit note tax, job durations, wastage quantities, server time and money rounding. The
 * calculators talk to the back end through an HttpClient whose handler is a fake in this class:
 * TaxApi sums line tax from the posted body, and FixedPriceApi answers as a fixed-price order. The
 * country-dependent tax tests write the company country into the shared static AppContext3 store
 * through InCountry, which restores it afterwards. Most calculator tests reuse the two lines from
 * Lines(), so their expected figures all come from 2 x 50 at 20% and 3 x 10 untaxed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests
{
    /// <summary>
    /// The totals of estimates, invoices, change orders and credit notes, and the job time and
    /// money rounding helpers of part 008.
    /// </summary>
    public class SharedTotalsTests
    {
        /// <summary>
        /// Answers the tax routes the calculators call: the tax of the lines sent is the sum of
        /// quantity * price * tax rate / 100.
        /// </summary>
        class TaxApi : HttpMessageHandler
        {
            /// <summary>
            /// Answers every request without a network: a POST is read as the tax request and
            /// answered with the summed tax, and any other request gets the body 1.
            /// </summary>
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Default reply for non-POST requests; only POSTs have their body read.
                string reply = "1";
                if (request.Method == HttpMethod.Post)
                {
                    using var doc = JsonDocument.Parse(await request.Content.ReadAsStringAsync(cancellationToken));
                    var lines = doc.RootElement.GetProperty("q");
                    // The lines may arrive either as a plain array or wrapped in an object under
                    // "$values", the shape System.Text.Json gives arrays when references are
                    // preserved, so both are accepted.
                    if (lines.ValueKind == JsonValueKind.Object) lines = lines.GetProperty("$values");
                    decimal tax = 0;
                    foreach (var line in lines.EnumerateArray())
                    {
                        // A line with a null Price or TaxCodeValue adds no tax; for Lines() only
                        // the first line counts, 2 x 50 x 20 / 100 = 20.
                        if (line.GetProperty("Price").ValueKind == JsonValueKind.Null || line.GetProperty("TaxCodeValue").ValueKind == JsonValueKind.Null) continue;
                        tax += line.GetProperty("Quantity").GetDecimal() * line.GetProperty("Price").GetDecimal() * line.GetProperty("TaxCodeValue").GetDecimal() / 100;
                    }
                    // The reply uses the calculators' own result type, with the tax cast to float
                    // and bo false, unlike FixedPriceApi's true.
                    reply = JsonSerializer.Serialize(new calcJustPartsRetuData { fl = (float)tax, bo = false });
                }
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") };
            }
        }

        /// <summary>
        /// Each test builds a fresh client over a new TaxApi; the base address is never contacted
        /// because the handler answers everything.
        /// </summary>
        static HttpClient Api() => new HttpClient(new TaxApi()) { BaseAddress = new Uri("http://api.test/") };

        /// <summary>
        /// Only the HttpClient is given; the other four HttpService constructor arguments are left
        /// null.
        /// </summary>
        static HttpService Service(HttpClient client) => new HttpService(client, null, null, null, null);

        /// <summary>
        /// A taxed line (2 x 50 at 20%, cost 30) and an untaxed stockType 4 line (3 x 10, cost 4,
        /// counted once): tax 20, selling 150, cost 64.
        /// </summary>
        static List<QuickEstimateItemSelection> Lines() => new List<QuickEstimateItemSelection>
        {
            new QuickEstimateItemSelection { Quantity = 2, Price = 50, Cost = 30, TaxCodeID = 1, TaxCodeValue = 20 },
            new QuickEstimateItemSelection { Quantity = 3, Price = 10, Cost = 4, StockID = 5, stockType = 4 },
        };

        /// <summary>
        /// Selling is 2 x 50 + 3 x 10 = 130 before tax, plus 20 tax = 150; cost is 2 x 30 + 4 = 64
        /// because the stockType 4 line's cost is not multiplied by its quantity of 3; profit is
        /// 150 - 64 = 86.
        /// </summary>
        [Fact]
        public async Task EstimateTotalsAddLineTaxAndCountAStockType4CostOnce()
        {
            var client = Api();
            var cat = new Orders_Items_Cats { QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(Lines()) };

            // calctotals takes the order and its categories, each carrying its lines in
            // QuoteItemsGridData.
            var totals = await new CalcTotals(null, Service(client), client).calctotals(new Orders { OrderID = 7 }, new List<Orders_Items_Cats> { cat });

            Assert.Equal(20f, totals.TaxTotalf);
            Assert.Equal(150f, totals.SellingTotalf);
            Assert.Equal(64f, totals.CostTotalf);
            Assert.Equal(86f, totals.Profitf);
            Assert.Equal(130f, totals.SellingTotalNoTaxf);
        }

        /// <summary>
        /// An invoice Discount of -10 takes 10% off both selling and tax: 150 becomes 135 and 20
        /// becomes 18.
        /// </summary>
        [Fact]
        public async Task InvoiceTotalsAddTheInvoiceDiscountPercentOnTopOfSellingAndTax()
        {
            var client = Api();
            var cat = new Invoices_Items_Cats { QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(Lines()) };

            var totals = await new CalcTotalsInvoice(null, Service(client), client).calctotals(new Sales_Invoices { InvoiceID = 9, Discount = -10 }, new List<Invoices_Items_Cats> { cat });

            // Float results are compared to 3 decimal places, since the 10% cut is not exact in
            // binary floating point.
            Assert.Equal(18f, totals.TaxTotalf, 3);
            Assert.Equal(135f, totals.SellingTotalf, 3);
            Assert.Equal(64f, totals.CostTotalf);
        }

        /// <summary>
        /// A category Discount of -10 with no invoice discount: tax 18, selling 135, and selling
        /// without tax 130 x 0.9 = 117.
        /// </summary>
        [Fact]
        public async Task InvoiceTotalsApplyACategoryDiscountToTheTaxTotalAndTheCategoryAmountWithoutAnInvoiceDiscount()
        {
            var client = Api();
            var cat = new Invoices_Items_Cats { Discount = -10, QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(Lines()) };

            var totals = await new CalcTotalsInvoice(null, Service(client), client).calctotals(new Sales_Invoices { InvoiceID = 9 }, new List<Invoices_Items_Cats> { cat });

            Assert.Equal(18f, totals.TaxTotalf, 3);
            Assert.Equal(135f, totals.SellingTotalf, 3);
            Assert.Equal(117f, totals.SellingTotalNoTaxf, 3);
            // The category's totalAmount is a currency string, so the expected value is formatted
            // with the same C2 format and current culture to keep the test independent of the
            // machine's locale.
            Assert.Equal(117.0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture), cat.totalAmount);
        }

        /// <summary>
        /// Same figures as the invoice case above, through the estimate calculator: 18 tax, 135
        /// selling, 117 without tax.
        /// </summary>
        [Fact]
        public async Task EstimateTotalsApplyACategoryDiscountToTheTaxTotalAndTheCategoryAmountWithoutAnEstimateDiscount()
        {
            var client = Api();
            var cat = new Orders_Items_Cats { Discount = -10, QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(Lines()) };

            var totals = await new CalcTotals(null, Service(client), client).calctotals(new Orders { OrderID = 7 }, new List<Orders_Items_Cats> { cat });

            Assert.Equal(18f, totals.TaxTotalf, 3);
            Assert.Equal(135f, totals.SellingTotalf, 3);
            Assert.Equal(117f, totals.SellingTotalNoTaxf, 3);
            Assert.Equal(117.0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture), cat.totalAmount);
        }

        /// <summary>
        /// Change orders take their categories as an ObservableCollection and the order carries
        /// InvoiceIDRef; the category discount gives the same 18, 135 and 117 as the other
        /// calculators, with cost unaffected at 64.
        /// </summary>
        [Fact]
        public async Task ChangeOrderTotalsApplyACategoryDiscountToSellingAndToTheTaxTotal()
        {
            var client = Api();
            var cat = new Change_Orders_Cats { Discount = -10, QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(Lines()) };

            var totals = await new CalcTotalsChangeOrder(null, Service(client), client).calctotals(new Change_Orders { ChangeID = 3, InvoiceIDRef = 9 }, new ObservableCollection<Change_Orders_Cats> { cat });

            Assert.Equal(18f, totals.TaxTotalf, 3);
            Assert.Equal(135f, totals.SellingTotalf, 3);
            Assert.Equal(64f, totals.CostTotalf);
            Assert.Equal(117.0.ToString("C2", System.Globalization.CultureInfo.CurrentCulture), cat.totalAmount);
        }

        /// <summary>Answers an order on a fixed price: no tax on any category, and the order's fixed price of 250.</summary>
        class FixedPriceApi : HttpMessageHandler
        {
            /// <summary>
            /// POSTs get fl 0, bo true and intt 1, and every other request gets 250, the fixed
            /// price the asserts expect.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                string reply = request.Method == HttpMethod.Post ? "{\"fl\":0,\"bo\":true,\"intt\":1}" : "250";
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply, Encoding.UTF8, "application/json") });
            }
        }

        /// <summary>
        /// Two categories each hold Lines(), so cost is 2 x 64 = 128, yet selling is the fixed 250
        /// once and not once per category.
        /// </summary>
        [Fact]
        public async Task AFixedPriceEstimateWithTwoCategoriesSellsForItsFixedPriceOnce()
        {
            var client = new HttpClient(new FixedPriceApi()) { BaseAddress = new Uri("http://api.test/") };
            // A local function gives each calculator call its own fresh categories, since
            // calctotals writes results such as totalAmount back onto the category objects.
            List<Orders_Items_Cats> Cats() => new List<Orders_Items_Cats>
            {
                new Orders_Items_Cats { QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(Lines()) },
                new Orders_Items_Cats { QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(Lines()) },
            };
            var calc = new CalcTotals(null, Service(client), client);

            // calctotals and calctotalsMini share one calculator and client; the mini form takes a
            // MiniOrder with the same OrderID.
            var totals = await calc.calctotals(new Orders { OrderID = 7 }, Cats());
            var mini = await calc.calctotalsMini(new MiniOrder { OrderID = 7 }, Cats());

            Assert.Equal(250f, totals.SellingTotalf);
            Assert.Equal(0f, totals.TaxTotalf);
            // Profit is the fixed price less the summed cost of both categories: 250 - 128 = 122.
            Assert.Equal(250f - 128f, totals.Profitf);
            Assert.Equal(250f, mini.SellingTotalf);
        }

        [Fact]
        public void AShownQuantityWrittenBackKeepsTheLinesQuantityUnderWastage()
        {
            // With 15% wastage the shown quantity is 10 x 1.15 = 11.5.
            var line = new QuickEstimateItemSelection { Quantity = 10, WastagePercentage = 15 };

            // Writing the shown value back twice proves the setter removes the wastage again, so
            // Quantity stays 10 rather than growing each round trip.
            line.DisplayQuantity = line.DisplayQuantity;
            line.DisplayQuantity = line.DisplayQuantity;
            Assert.Equal(10m, line.Quantity);
            Assert.Equal(11.5m, line.DisplayQuantity);

            // A shown 23 is 20 before the 15% wastage.
            line.DisplayQuantity = 23;
            // Setting the shown quantity to 23 stores 23 / 1.15 = 20.
            Assert.Equal(20m, line.Quantity);
        }

        /// <summary>
        /// Runs the body with the company country set in the session store, then clears it.
        /// </summary>
        static async Task InCountry(long countryID, Func<Task> body)
        {
            // isBlazor is saved first so the finally block can put it back after Configure(true)
            // changes it.
            var wasBlazor = mibetix.shared.Helpers.AppContext3.isBlazor;
            mibetix.shared.Helpers.AppContext3.Configure(true);
            // The country is stored as UTF-8 bytes of a small XML fragment holding only CountryID.
            mibetix.shared.Helpers.AppContext3.Current["CompanyCountry"] = Encoding.UTF8.GetBytes("<Countries><CountryID>" + countryID + "</CountryID></Countries>");
            try
            {
                await body();
            }
            finally
            {
                // The finally block clears the country and restores isBlazor even when an
                // assertion in the body throws, so later tests do not see this country.
                mibetix.shared.Helpers.AppContext3.Current["CompanyCountry"] = null;
                mibetix.shared.Helpers.AppContext3.isBlazor = wasBlazor;
            }
        }

        [Fact]
        public async Task UkTaxIsEachTaxedLineAtItsRateOrAtTheJobTypeRateInEveryCalculator()
        {
            // The third line has no tax code, so under the UK rules below it adds no tax.
            var lines = new List<calcJustPartsSendData>
            {
                new calcJustPartsSendData { Price = 50, Quantity = 2, TaxCodeID = 1, TaxCodeValue = 20 },
                new calcJustPartsSendData { Price = 10, Quantity = 3, TaxCodeID = 2, TaxCodeValue = 5 },
                new calcJustPartsSendData { Price = 99, Quantity = 1 },
            };
            // The job type code's TaxCodeID 9 matches the 9 passed to the calculators in the
            // job-type case.
            var jobTypeCode = new List<MiniTaxCodesCalc> { new MiniTaxCodesCalc { TaxCodeID = 9, value = 10 } };
            // Country 4 is the case this test's name calls the UK.
            await InCountry(4, async () =>
            {
                // Own rates: 100 x 20% + 30 x 5%; the line with no tax code adds nothing.
                Assert.Equal(21.5f, (await new CalcTotals(null, null, null).caluclateJustPartsTaxOrd(lines, 1, 1, null, false, false, null, null, null, new Orders(), null)).Item1, 3);
                Assert.Equal(21.5f, (await new CalcTotalsInvoice(null, null, null).caluclateJustPartsTaxInv(lines, 1, 1, null, false, false, null, null, null, new Sales_Invoices(), null)).Item1, 3);
                Assert.Equal(21.5f, (await new CalcTotalsChangeOrder(null, null, null).caluclateJustPartsTaxChange(lines, 1, 1, null, false, false, null, null, null, new Change_Orders(), null, null)).Item1, 3);
                // Job type sets the tax: the job type's 10% on both taxed lines (130 x 10%).
                Assert.Equal(13f, (await new CalcTotals(null, null, null).caluclateJustPartsTaxOrd(lines, 1, 1, null, false, true, null, 9, jobTypeCode, new Orders(), null)).Item1, 3);
                Assert.Equal(13f, (await new CalcTotalsInvoice(null, null, null).caluclateJustPartsTaxInv(lines, 1, 1, null, false, true, null, 9, jobTypeCode, new Sales_Invoices(), null)).Item1, 3);
                Assert.Equal(13f, (await new CalcTotalsChangeOrder(null, null, null).caluclateJustPartsTaxChange(lines, 1, 1, null, false, true, null, 9, jobTypeCode, new Change_Orders(), null, null)).Item1, 3);
            });
        }

        [Fact]
        public async Task CanadaTaxIsTheCompanyRateOnEachTaxedLinesPriceTimesQuantityInEveryCalculator()
        {
            var lines = new List<calcJustPartsSendData>
            {
                new calcJustPartsSendData { Price = 10, Quantity = 2, TaxCodeID = 1, TaxCodeValue = 20 },
                new calcJustPartsSendData { Price = 5, Quantity = 3, TaxCodeID = 2, TaxCodeValue = 5 },
                new calcJustPartsSendData { Price = 99, Quantity = 1 },
            };
            // Country 2 is the case this test's name calls Canada; the lines' own 20% and 5% are
            // ignored in favour of code 9's 10%.
            var companyCode = new List<MiniTaxCodesCalc> { new MiniTaxCodesCalc { TaxCodeID = 9, value = 10 } };
            await InCountry(2, async () =>
            {
                // The company's 10% on the taxed lines' 10 x 2 + 5 x 3 = 35.
                Assert.Equal(3.5f, (await new CalcTotals(null, null, null).caluclateJustPartsTaxOrd(lines, 1, 1, null, false, false, null, 9, companyCode, new Orders(), null)).Item1, 3);
                Assert.Equal(3.5f, (await new CalcTotalsInvoice(null, null, null).caluclateJustPartsTaxInv(lines, 1, 1, null, false, false, null, 9, companyCode, new Sales_Invoices(), null)).Item1, 3);
                Assert.Equal(3.5f, (await new CalcTotalsChangeOrder(null, null, null).caluclateJustPartsTaxChange(lines, 1, 1, null, false, false, null, 9, companyCode, new Change_Orders(), null, null)).Item1, 3);
            });
        }

        [Fact]
        public async Task UsSalesTaxUsesTheOrderRateOutOfStateTheCompanyRateInStateAndSkipsTasksWhenFlaggedN()
        {
            var lines = new List<calcJustPartsSendData>
            {
                new calcJustPartsSendData { Price = 100, Quantity = 1, isTask = true },
                new calcJustPartsSendData { Price = 50, Quantity = 2 },
            };
            // The order's CarriageConsignmentNumber holds pipe-separated values that the comments
            // below read as rate 0.08, flag N and state TX; with N the task line of 100 is
            // skipped.
            var order = new Orders { OrderID = 7, CarriageConsignmentNumber = "0.08|N|TX", State = "TX" };
            var calc = new CalcTotals(null, null, null);
            // Country 3 is the case this test's name calls the US.
            await InCountry(3, async () =>
            {
                // Company in another state: the order's 8% on the part line only (100 x 8%).
                var outOfState = await calc.caluclateJustPartsTaxOrd(lines, 7, 7, null, false, false, null, null, null, order, new compDetailsData { State = "CA", itemUnspecified = "0.05||O" });
                // Company in the same state with the "O" switch: the company's 5% (100 x 5%).
                var inState = await calc.caluclateJustPartsTaxOrd(lines, 7, 7, null, false, false, null, null, null, order, new compDetailsData { State = "TX", itemUnspecified = "0.05||O" });

                // Out of state, 8% on the part line's 2 x 50 = 100 gives 8; in state with the
                // company's 0.05 and O switch, 5% of the same 100 gives 5.
                Assert.Equal(8f, outOfState.Item1, 3);
                Assert.Equal(5f, inState.Item1, 3);
            });
        }

        [Fact]
        public void CreditNoteTaxSkipsUntaxedLabourInTexasAndTaxesOtherUntaxedLinesAtTheCustomerRate()
        {
            // The carriage of 15 at 20% adds 3 of tax; the customer's own code gives 10% for lines
            // with no tax code.
            var note = new Credit_Notes
            {
                CustomerID = 1,
                Customer = new Customers { CustomerID = 1, TaxCodeID = 2, TaxCode = new TaxCodes { value = 10 } },
                CarriageNet = 15,
                CarriageTaxCodeID = 1,
                CarriageTaxCode = new TaxCodes { value = 20 },
            };
            note.Credit_Note_Items.Add(new Credit_Note_Items { Quantity = 2, ItemPrice = 50, TaxCodesID = 1, TaxCodes = new TaxCodes { value = 20 } });
            // The 40.00 StockType 1 line has no tax code and is the labour line that Texas rules
            // skip unless EnableTexasTax is set.
            note.Credit_Note_Items.Add(new Credit_Note_Items { Quantity = 1, ItemPrice = 40, Stock = new Stock { StockType = 1 } });
            note.Credit_Note_Items.Add(new Credit_Note_Items { Quantity = 1, ItemPrice = 10, Stock = new Stock { StockType = 0 } });
            var texas = new Companies { CountryID = 3, EnableTexasTax = false };

            // 20 on the taxed line, 1 on the 10.00 line at the customer's 10%, 3 on the carriage.
            Assert.Equal(24m, note.GetVAT2(texas));
            Assert.Equal(24m + 150m + 15m, note.GetGROSS2(texas));
            // With Texas tax on, the 40.00 labour line is taxed at the customer's rate too.
            Assert.Equal(28m, note.GetVAT2(new Companies { CountryID = 3, EnableTexasTax = true }));
        }

        [Fact]
        public void JobTimesheetAndVisitTimeIsBoundedByTheJobStartAndEnd()
        {
            // The job runs from 08:30 on the 4th to 17:00 on the 5th; timesheet entries missing a
            // time take it from these bounds.
            var job = new Activities_Items { ScheduledDate = new DateTime(2024, 3, 4, 8, 30, 0), ActivityItemEndDateTime = new DateTime(2024, 3, 5, 17, 0, 0) };
            // Only an end on the first day: from the job start, 08:30 to 12:00.
            job.Activities_Items_Timesheet.Add(new Activities_Items_Timesheet { TimesheetItemDate = new DateOnly(2024, 3, 4), EndTime = new TimeOnly(12, 0) });
            // Both times: 13:00 to 15:15.
            job.Activities_Items_Timesheet.Add(new Activities_Items_Timesheet { TimesheetItemDate = new DateOnly(2024, 3, 4), StartTime = new TimeOnly(13, 0), EndTime = new TimeOnly(15, 15) });
            // Only a start on the last day: to the job end, 09:00 to 17:00.
            job.Activities_Items_Timesheet.Add(new Activities_Items_Timesheet { TimesheetItemDate = new DateOnly(2024, 3, 5), StartTime = new TimeOnly(9, 0) });

            // 3h30 + 2h15 + 8h = 13h45.
            Assert.Equal(new TimeSpan(13, 45, 0), job.CalcDurationTS);

            // Visit days with no times: the first runs from the job start to 23:59:59, the last
            // from midnight to the job end.
            job.Activities_Items_Day.Add(new Activities_Items_Day { DayItemDate = new DateOnly(2024, 3, 4) });
            // Visit days and timesheets are summed separately: CalcDuration uses only the day
            // entries.
            job.Activities_Items_Day.Add(new Activities_Items_Day { DayItemDate = new DateOnly(2024, 3, 5) });
            // First day 08:30 to 23:59:59 is 15:29:59; last day 00:00 to 17:00 is 17 hours.
            Assert.Equal(new TimeSpan(15, 29, 59) + new TimeSpan(17, 0, 0), job.CalcDuration);
        }

        [Fact]
        public void ServerTimeCarriesNoKindSoItIsSentWithoutAnOffset()
        {
            // The allowed window runs from one second before the call to one second after it, so
            // clock movement during the test does not fail it.
            var before = DateTime.Now.AddSeconds(-1);
            var now = DateTimeProvider.Now;
            // An Unspecified kind means serialising the value adds no UTC or local offset.
            Assert.Equal(DateTimeKind.Unspecified, now.Kind);
            Assert.InRange(now, DateTime.SpecifyKind(before, DateTimeKind.Unspecified), DateTime.SpecifyKind(DateTime.Now.AddSeconds(1), DateTimeKind.Unspecified));
        }

        [Fact]
        public void MoneyRoundsHalfAwayFromZeroOrToEvenAsAsked()
        {
            // 2.345 rounds to 2.35 when halves go away from zero.
            Assert.Equal(2.35m, mibetix.shared.Extensions.RoundingExtension.Round(2.345m, 2, global::MidpointRounding.AwayFromZero));
            // Away from zero on a negative half goes down: -2.5 becomes -3.
            Assert.Equal(-3m, mibetix.shared.Extensions.RoundingExtension.Round(-2.5m, global::MidpointRounding.AwayFromZero));
            // Banker's rounding sends 2.5 to the even neighbour 2.
            Assert.Equal(2m, mibetix.shared.Extensions.RoundingExtension.Round(2.5m, global::MidpointRounding.ToEven));
        }
    }
}
