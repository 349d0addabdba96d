/*
 * Tests the estimate and invoice dialogs and pages against the stubbed back end. Dialogs that act
 * on a selection are hosted inside a CascadingValue named selectedConts that holds the selected
 * rows. Most tests open a dialog through openDialog and press its buttons. They then assert on the
 * callback, the markup, and the bodies or query strings of the recorded requests.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.Billing.InvoicesPages;
using mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages;
using mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.ChartsPages;
using mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.Tests.CRM;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace mibetix.Tests.EstimatesMods
{
    /// <summary>The estimate pages' dialogs: cloning estimates, an estimate's invoice, the "each" take-off warning, the charts, the proposal review.</summary>
    public class EstimatesDialogsTests
    {
        [Fact]
        public void EstimatesCloneSendsEachSelectedEstimateWithTheChosenOptions()
        {
            using var ctx = new CrmTestContext();
            // Every clone request gets order 90 back, so the test counts requests and inspects
            // their bodies instead of the results.
            ctx.Api.On("/CreateOrderClone", new Orders { OrderID = 90 });
            bool closed = false;
            var rows = new List<EstimateSimplified> { new() { OrderID = 41 }, new() { OrderID = 42 } };
            // The two rows, orders 41 and 42, are cascaded under the name selectedConts around the
            // clone dialog.
            var cut = ctx.Render<CascadingValue<List<EstimateSimplified>>>((ComponentParameterCollectionBuilder<CascadingValue<List<EstimateSimplified>>> p) => p
                .Add(x => x.Name, "selectedConts").Add(x => x.Value, rows)
                .AddChildContent(b =>
                {
                    b.OpenComponent<EstimatesClone>(0);
                    // dialogClosed is added by name at sequence 1 as an Action<bool>, so its type
                    // must match the dialog's parameter.
                    b.AddAttribute(1, "dialogClosed", (System.Action<bool>)(r => closed = r));
                    b.CloseComponent();
                }));
            var dialog = cut.FindComponent<EstimatesClone>();
            cut.InvokeAsync(() => dialog.Instance.openDialog());
            // Yes is clicked before Ok without any wait, so both buttons must already be in the
            // markup when they are looked up.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Ok").Click();

            cut.WaitForAssertion(() => Assert.True(closed), CrmTestContext.Wait);
            var sent = ctx.Api.Calls("/CreateOrderClone").Select(c => c.Body).ToList();
            // Two selected rows must give exactly two clone requests. Each body carries
            // CloneOrderItems true and one carries orderID 42, in the lower-case spelling the
            // clone body uses, unlike OrderID in the delete bodies below.
            Assert.Equal(2, sent.Count);
            Assert.Contains(sent, b => b.Contains("\"orderID\":42"));
            Assert.All(sent, b => Assert.Contains("\"CloneOrderItems\":true", b));
        }

        [Fact]
        public void InvoicesDetailsShowsTheInvoiceItLoads()
        {
            using var ctx = new CrmTestContext();
            // Net 100, VAT 20 and gross 120 are stubbed, so the markup is expected to show 120.00
            // with two decimals.
            ctx.Api.On("/GetSpecificInvoice", new Sales_Invoices
            {
                InvoiceID = 7, UserDefinedReference = "INV-7", Net = 100m, VAT = 20m, Gross = 120m,
                Invoice_Items = new List<Invoice_Items> { new() { Description = "Decking boards", Quantity = 12, ItemPrice = 8.5m } }
            });
            long closedId = 0;
            // Only the ID argument is recorded; closedId stays 0 until Close fires dialogClosed.
            var cut = ctx.Render<InvoicesDetails>(p => p.Add(x => x.dialogClosed, (id, edit) => closedId = id));
            cut.InvokeAsync(() => cut.Instance.openDialog(7, "INV-7", false, 1, false));

            cut.WaitForAssertion(() => Assert.Contains("Decking boards", cut.Markup), CrmTestContext.Wait);
            Assert.Contains("INV-7", cut.Markup);
            Assert.Contains("120.00", cut.Markup);
            // The request is matched on path and query, so the invoice ID must travel as invoiceID
            // in the query string.
            Assert.Contains("/GetSpecificInvoice?invoiceID=7", ctx.Api.Requests.Select(r => r.PathAndQuery));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Close").Click();
            Assert.Equal(7, closedId);
        }

        [Fact]
        public void EachWarningRemembersDontShowAgainAndHandsTheLineBack()
        {
            using var ctx = new CrmTestContext();
            QuickEstimateItemSelection handedBack = null;
            var line = new QuickEstimateItemSelection { Description = "Fence posts" };
            var cut = ctx.Render<AlertDialogEA>(p => p.Add(x => x.dialogClosed, q => handedBack = q));
            // The line passed to openDialog must come back as the same object, which Assert.Same
            // checks by reference.
            cut.InvokeAsync(() => cut.Instance.openDialog("Warning", "You have selected (ea - each) as a unit of measure.", line));
            // The checkbox is ticked before OK, which leads to the single localStorage.setItem
            // call checked below, with key showEAWarning and value false.
            cut.Find("input[type=checkbox]").Change(true);
            cut.FindAll("button").First(b => b.TextContent.Trim() == "OK").Click();

            cut.WaitForAssertion(() => Assert.Same(line, handedBack), CrmTestContext.Wait);
            // Single fails if the dialog writes local storage more than once.
            var saved = ctx.JSInterop.Invocations.Single(i => i.Identifier == "localStorage.setItem");
            Assert.Equal("showEAWarning", saved.Arguments[0]);
            Assert.Equal("false", saved.Arguments[1]);
        }

        [Fact]
        public void BillingAddressAndSiteTotalsComeFromTheirParts()
        {
            var order = new Orders { Address1 = "1 High St", City = "Leeds", ZipCode = "LS1 1AA", Country = "UK" };
            order.Orders_Items.Add(new Orders_Items { Quantity = 2, ItemPrice = 10m });
            // The arguments are name, city, an empty value, postcode, country and first address
            // line. The expected billing address has five lines, so the empty value adds no line.
            new EstimatesBase().SetActivityBilling(order, "Harbour Cafe", "Leeds", "", "LS1 1AA", "UK", "1 High St");
            Assert.Equal(string.Join(System.Environment.NewLine, "Harbour Cafe", "1 High St", "Leeds", "LS1 1AA", "UK"), order.FullBillingAddress);
            // The geo form joins address, city, postcode and country with a comma and a space, and
            // has no name line.
            Assert.Equal("1 High St, Leeds, LS1 1AA, UK", order.OrderFormatedSiteAddressGeo);
            // The total is compared with the sum of the items' SellingTotal values rather than a
            // fixed number; the only item is 2 at 10.
            Assert.Equal(order.Orders_Items.Sum(x => x.SellingTotal), order.AllItemsSellingTotal);
        }

        [Fact]
        public void EstimatesDeleteSendsTheSelectedEstimatesAndReportsThem()
        {
            using var ctx = new CrmTestContext();
            // One /DeleteOrders request carries both selected estimates, and its reply of true
            // leads to the rows being reported back.
            ctx.Api.On("/DeleteOrders", true);
            List<EstimateSimplified> reported = null;
            var rows = new List<EstimateSimplified> { new() { OrderID = 41 }, new() { OrderID = 42 } };
            var cut = ctx.Render<CascadingValue<List<EstimateSimplified>>>((ComponentParameterCollectionBuilder<CascadingValue<List<EstimateSimplified>>> p) => p
                .Add(x => x.Name, "selectedConts").Add(x => x.Value, rows)
                .AddChildContent(b =>
                {
                    b.OpenComponent<EstimatesDelete>(0);
                    b.AddAttribute(1, "dialogClosed", (System.Action<List<EstimateSimplified>>)(r => reported = r));
                    b.CloseComponent();
                }));
            var dialog = cut.FindComponent<EstimatesDelete>();
            cut.InvokeAsync(() => dialog.Instance.openDialog());
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            // Assert.Same requires the very list given to the cascade to be reported, not a copy
            // of it.
            cut.WaitForAssertion(() => Assert.Same(rows, reported), CrmTestContext.Wait);
            var sent = ctx.Api.Calls("/DeleteOrders").Single().Body;
            Assert.Contains("\"OrderID\":41", sent);
            Assert.Contains("\"OrderID\":42", sent);
        }

        [Fact]
        public void EstimatesDeleteAfterASingleDeleteDeletesTheSelectedEstimates()
        {
            using var ctx = new CrmTestContext();
            // /DeleteOrder answers the single delete with estimate 40, and /DeleteOrders answers
            // the batch.
            ctx.Api.On("/DeleteOrder", new EstimateSimplified { OrderID = 40 }).On("/DeleteOrders", true);
            var reported = new List<List<EstimateSimplified>>();
            var rows = new List<EstimateSimplified> { new() { OrderID = 41 }, new() { OrderID = 42 } };
            var cut = ctx.Render<CascadingValue<List<EstimateSimplified>>>((ComponentParameterCollectionBuilder<CascadingValue<List<EstimateSimplified>>> p) => p
                .Add(x => x.Name, "selectedConts").Add(x => x.Value, rows)
                .AddChildContent(b =>
                {
                    b.OpenComponent<EstimatesDelete>(0);
                    b.AddAttribute(1, "dialogClosed", (System.Action<List<EstimateSimplified>>)(r => reported.Add(r)));
                    b.CloseComponent();
                }));
            var dialog = cut.FindComponent<EstimatesDelete>();
            // Estimate 40 deleted from its row, then the two selected ones from the batch menu.
            cut.InvokeAsync(() => dialog.Instance.openDialog(40));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();
            // Waiting for the first report ensures the single delete has finished before the same
            // dialog instance is reopened without an ID.
            cut.WaitForAssertion(() => Assert.Single(reported), CrmTestContext.Wait);
            // Reopened without an ID, the dialog must act on the cascaded selection rather than on
            // estimate 40 from the earlier call.
            cut.InvokeAsync(() => dialog.Instance.openDialog());
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.Equal(2, reported.Count), CrmTestContext.Wait);
            // The second report is the cascaded list itself. Each endpoint is called exactly once,
            // so the batch did not go through the single delete path again.
            Assert.Same(rows, reported[1]);
            Assert.Single(ctx.Api.Calls("/DeleteOrder"));
            Assert.Single(ctx.Api.Calls("/DeleteOrders"));
        }

        [Fact]
        public void InvoicesListShowsTheBackEndsInvoicesAndOpensOne()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetInvoices", new salesInvoiceGetDataRet { invoices = new List<InvoiceSimplified> { new() { InvoiceID = 3, UserDefinedID = "INV-3" } } });
            // A subscription status of 1 and an invoicing status of true are stubbed. The last
            // test shows that /GetInvoices is not requested when the invoicing status is false.
            ctx.Api.On("/GetSubStatus", 1);
            ctx.Api.On("/GetInvoicingStatus", true);
            ctx.Api.On("/GetSpecificInvoice", new Sales_Invoices { InvoiceID = 3, Net = 36m, VAT = 3.6m, Gross = 39.6m });
            var cut = ctx.Render<InvoicesList>();

            cut.WaitForAssertion(() => Assert.Contains("INV-3", cut.Markup), CrmTestContext.Wait);
            // The single rendered row is clicked. With totals of 36, 3.6 and 39.6 stubbed, the
            // gross then shows as 39.60 once the invoice loads.
            cut.FindAll("#invoicesList tbody tr").Single().Click();
            cut.WaitForAssertion(() => Assert.Contains("39.60", cut.Markup), CrmTestContext.Wait);
            Assert.Contains("/GetSpecificInvoice?invoiceID=3", ctx.Api.Requests.Select(r => r.PathAndQuery));
        }

        [Fact]
        public void EstimateChartsShowTheBackEndsWinRateAndExpiringRequests()
        {
            using var ctx = new CrmTestContext();
            // The chart data is stubbed so the page can be checked for a win rate of 75 shown as
            // 75%, and for expired and expiring counts of 4 and 2.
            ctx.Api.On("/GetChartEstTotals", new getOrderTotalsChartData { estimatesWon = 3, estimatesPending = 1, estimatesDraft = 2 });
            ctx.Api.On("/GetChartEstWinRate", new getOrderWinRateChartData { ratewin = 75m });
            ctx.Api.On("/GetChartEstProfitable", new getOrderProfitChartData { profitable = 2, profitableA = 339m, totalProfit = 339m });
            ctx.Api.On("/GetJobRequestsExpire", new getReqExpireChartData { expired = 4, justexpired = 1, expiring = 2 });
            // An empty configuration is registered so that an IConfiguration service is available
            // to the page.
            ctx.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            var cut = ctx.Render<EstimatesChartsPage>();

            cut.WaitForAssertion(() => Assert.Contains("75%", cut.Markup), CrmTestContext.Wait);
            Assert.Contains("Expired: 4", cut.Markup);
            Assert.Contains("Expiring: 2", cut.Markup);
        }

        [Fact]
        public void ProposalReviewListsTheEstimatesSentVersionsNewestFirstWithoutItsInvoices()
        {
            using var ctx = new CrmTestContext();
            // Three versions of order 5 are stubbed: 17 is approved and not an invoice, 23 is an
            // invoice, and 31 has a null invoice flag. The review must show 31 and then 17, which
            // drops 23 and treats null as not an invoice.
            ctx.Api.On("/getProposalsList", new List<proposalsListDataRet>
            {
                new() { orderID = "5", versionNo = "17", isInv = "0", isApproved = "1", isViewed = "0", accesstimeticks = "", modtimeticks = "" },
                new() { orderID = "5", versionNo = "23", isInv = "1", isViewed = "0", accesstimeticks = "", modtimeticks = "" },
                new() { orderID = "5", versionNo = "31", isInv = null, isViewed = "0", accesstimeticks = "", modtimeticks = "" },
            });
            // A GlobalVariable singleton is added to the services before the review is rendered.
            ctx.Services.AddSingleton<mibetix.Global.GlobalVariable>();
            var cut = ctx.Render<EstimatesProposalReview>();
            cut.InvokeAsync(() => cut.Instance.openDialog(5));

            cut.WaitForAssertion(() => Assert.Equal(new[] { "31", "17" },
                cut.FindAll("table.est-styled-table tbody tr").Select(tr => tr.QuerySelector("td").TextContent.Trim())), CrmTestContext.Wait);
            Assert.Contains("\"orderID\":5", ctx.Api.Calls("/getProposalsList").Single().Body);
            // The second row is version 17, the approved one, and its second cell must hold the
            // check icon.
            Assert.NotNull(cut.FindAll("table.est-styled-table tbody tr")[1].QuerySelector("td:nth-child(2) .fa-square-check"));
        }

        [Fact]
        public void EstimatesCreateWithATypedClientStoresThatClient()
        {
            using var ctx = new CrmTestContext().WithCompany();
            ctx.Services.AddSingleton<mibetix.shared.Services.ZipTaxService>();
            // /CreateCustomerQuick replies with ID 0 and /CreateCustomer with ID 6. An estimate
            // ending up with customer 6 therefore shows the reply from /CreateCustomer was used.
            ctx.Api.On("/CreateCustomerQuick", new Customers { CustomerID = 0, IsCustomer = true, IsSite = false })
                   .On("/CreateCustomer", new Customers { CustomerID = 6, CustomerName = "Harbour Joinery", IsCustomer = true })
                   .On("/GetAllCompany", new Companies()).On("/GetUserForIDAsyncU", new ProfileData()).On("/GetEstItemTypes", new List<Orders_Item_Types>())
                   .On("/GetAllCompanyCatId", "1");
            ctx.Services.AddScoped<mibetix.shared.Helpers.GuideMethods>();
            long? closedWith = null;
            var cut = ctx.Render<EstimatesCreate>(p => p.Add(x => x.dialogClosed, (id, ai, single) => closedWith = id));
            // Opened as the list's New opens it.
            cut.InvokeAsync(() => cut.Instance.openDialog());
            // Waiting for the item types request makes sure opening has finished before the typed
            // text is set.
            cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/GetEstItemTypes")), CrmTestContext.Wait);
            // A client name typed in the customer box (not picked), then Start AI's step.
            cut.Instance.textChanged("Harbour Joinery");
            // /GetTypeAI has no stub; the test only needs the call recorded, after the typed
            // client has been saved through /CreateCustomer.
            cut.InvokeAsync(() => cut.Instance.saveSubmitAI(true, true));

            cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/GetTypeAI")), CrmTestContext.Wait);
            Assert.Equal(6, cut.Instance.PageData.CustomerID);
            Assert.Contains("Harbour Joinery", ctx.Api.Calls("/CreateCustomer").Single().Body);
            // The dialog stays open for the estimate the AI steps make: the list isn't told 0 (closed without one).
            Assert.Null(closedWith);
        }

        [Fact]
        public void InvoicesListOfAnUnpaidCompanyShowsNoInvoices()
        {
            using var ctx = new CrmTestContext();
            // With an invoicing status of false the list must not request invoices, even though
            // /GetInvoices has a stub.
            ctx.Api.On("/GetInvoicingStatus", false);
            ctx.Api.On("/GetInvoices", new salesInvoiceGetDataRet { invoices = new List<InvoiceSimplified> { new() { InvoiceID = 3, UserDefinedID = "INV-3" } } });
            var cut = ctx.Render<InvoicesList>();

            // Waiting for the status call first ensures the missing /GetInvoices request is
            // checked only after the list has loaded that status.
            cut.WaitForAssertion(() => Assert.Single(ctx.Api.Calls("/GetInvoicingStatus")), CrmTestContext.Wait);
            Assert.Empty(ctx.Api.Calls("/GetInvoices"));
            Assert.DoesNotContain("INV-3", cut.Markup);
        }
    }
}
