/*
 * Renders ItemsTablePage with bUnit, hands it an order and its categories through setOrder, and
 * checks which lines reach the markup. Both tests share the Plumbing category and the same page
 * settings and differ only in orderItemsCount.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Bunit;
using mibetix.PDFQuoteTemplates.Basic.ItemsTable;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.Templates
{
    /// <summary>The quote document's items table, as MasterBasic fills it for the preview and the PDF.</summary>
    public class ItemsTableTests
    {
        /// <summary>
        /// Category 7 with two lines whose descriptions are unique strings the tests can search the
        /// markup for. Quantity, price and cost are filled in but never asserted.
        /// </summary>
        private static Orders_Items_Cats Plumbing() => new Orders_Items_Cats
        {
            OrderCatID = 7, Name = "Plumbing",
            QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>
            {
                new() { OrderItemID = 1, Description = "Copper pipe 15mm", Quantity = 3, Price = 10, Cost = 4 },
                new() { OrderItemID = 2, Description = "Fitting labour", Quantity = 2, Price = 50, Cost = 30 },
            },
        };

        private static IRenderedComponent<ItemsTablePage> Render(BunitContext ctx) =>
            ctx.Render<ItemsTablePage>(p => p
                .Add(x => x.tps, new TemplateParams { thePage = new PageGen { ShowItems = true, ShowDescriptionLine = true, ShowQuantities = true } })
                .Add(x => x.titleTextCol, "itemsTableCol1"));

        [Fact]
        public async Task AnEstimatesLinesAreListedUnderTheirTrade()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var table = Render(ctx);
            await table.InvokeAsync(() => table.Instance.setOrder(new MiniOrder { OrderID = 5, orderItemsCount = 2 }, new List<Orders_Items_Cats> { Plumbing() }));
            table.WaitForAssertion(() =>
            {
                Assert.Contains("Plumbing", table.Markup);
                Assert.Contains("Copper pipe 15mm", table.Markup);
                Assert.Contains("Fitting labour", table.Markup);
            }, System.TimeSpan.FromSeconds(5));
        }

        [Fact]
        public async Task AnOrderWithNoLinesShowsTheEmptyTable()
        {
            using var ctx = new BunitContext();
            ctx.JSInterop.Mode = JSRuntimeMode.Loose;
            var table = Render(ctx);
            // orderItemsCount is 0 while the category list is not empty, and neither the trade nor
            // its lines are expected. So the count, not the list, decides whether rows show.
            await table.InvokeAsync(() => table.Instance.setOrder(new MiniOrder { OrderID = 5, orderItemsCount = 0 }, new List<Orders_Items_Cats> { Plumbing() }));
            Assert.DoesNotContain("Copper pipe 15mm", table.Markup);
            Assert.DoesNotContain("Plumbing", table.Markup);
        }
    }
}
