using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// An inventory item; StockType holds the stock type code (see ModelsEx.MiniEntities.StockType).
    /// </summary>
    public partial class Stock
    {
        public string StockName { get; set; }
        public string Barcode { get; set; }
        public int StockType { get; set; }
        public Nullable<decimal> Cost2 { get; set; }
        public Nullable<Int64> DefaultStockPriceID { get; set; }
        public decimal CountStockInWarehouses { get; set; }
        public Nullable<decimal> AverageTraceableCost { get; set; }

        public virtual TaxCodes PurchaseTaxCode { get; set; }
        public virtual ICollection<Stock_Prices> Stock_Prices { get; set; } = new List<Stock_Prices>();
    }
}
