using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A selling price of a stock item on one price band: either a fixed Price or, with UseMarkup,
    /// a JobMarkup percent on the item's cost.
    /// </summary>
    public partial class Stock_Prices
    {
        /// <summary>True when this is the given stock's default price: marked so, or named by the stock's DefaultStockPriceID.</summary>
        public bool GetIsDefaultStockPrice(Stock stock) => isDefaultStockPrice == true || (stock != null && stock.DefaultStockPriceID == StockPriceID);
        public Int64 StockPriceID { get; set; }
        public decimal Price { get; set; }
        public Nullable<bool> UseMarkup { get; set; }
        public Nullable<decimal> JobMarkup { get; set; }

        /// <summary>
        /// The selling price for the given stock item. A markup on the price band comes first, then
        /// a markup on this price, each as cost plus that percent of cost (cost 50 at 20 gives 60);
        /// otherwise the fixed Price.
        /// </summary>
        public Nullable<decimal> GetSellingPrice(Stock stock)
        {
            if (this.PriceBandIDRefNavigation != null && this.PriceBandIDRefNavigation.UseMarkup == true && this.PriceBandIDRefNavigation.JobMarkup != null)
            {
                return stock.Cost2 + stock.Cost2 * this.PriceBandIDRefNavigation.JobMarkup / 100;
            }
            if (this.UseMarkup == true && this.JobMarkup != null)
            {
                return stock.Cost2 + stock.Cost2 * this.JobMarkup / 100;
            }
            return this.Price;
        }

        public virtual PriceBands PriceBandIDRefNavigation { get; set; }
        public Nullable<long> PriceBandIDRef { get; set; }
        public Nullable<DateTime> LastUpdated { get; set; }
        public Nullable<bool> IncludesTax { get; set; }
        public Nullable<bool> isDefaultStockPrice { get; set; }

        // Used by the inventory pages (016): the item the price belongs to, the default flag under the name the
        // selling-price dialog binds, and the selling price that dialog edits.
        public Nullable<long> StockID { get; set; }
        public virtual Stock Stock { get; set; }
        [System.Text.Json.Serialization.JsonIgnore]
        public Nullable<bool> IsDefaultStockPrice { get => isDefaultStockPrice; set => isDefaultStockPrice = value; }
        public Nullable<decimal> SellingPrice { get; set; }
    }
}
