using mibetix.shared.ModelsCore;
using Xunit;

namespace mibetix.Tests.Inventory
{
    /// <summary>The selling price rule that the inventory pricing pages (part 016) show.</summary>
    public class InventoryPricingTests
    {
        [Fact]
        public void Selling_price_is_cost_plus_the_markup_else_the_fixed_price()
        {
            var stock = new Stock { Cost2 = 10 };
            Assert.Equal(12m, new Stock_Prices { UseMarkup = true, JobMarkup = 20, Price = 99 }.GetSellingPrice(stock));
            // A price band's markup comes before the price's own.
            Assert.Equal(15m, new Stock_Prices { UseMarkup = true, JobMarkup = 20, PriceBandIDRefNavigation = new PriceBands { UseMarkup = true, JobMarkup = 50 } }.GetSellingPrice(stock));
            Assert.Equal(3.5m, new Stock_Prices { UseMarkup = false, JobMarkup = 20, Price = 3.5m }.GetSellingPrice(stock));
        }
    }
}
