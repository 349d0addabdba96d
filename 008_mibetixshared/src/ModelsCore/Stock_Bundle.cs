using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// One part of a bundle inventory item. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Bundle
    {
        public Int64 TBundleEditId { get; set; }
        public Nullable<long> StockID { get; set; }
        public string Description { get; set; }
        public Nullable<int> UnitOfMeasureID { get; set; }
        public Nullable<decimal> Quantity { get; set; }
        public Nullable<decimal> Price { get; set; }
        public Nullable<decimal> Cost { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<decimal> totalPrice { get; set; }
        public Nullable<decimal> totalCost { get; set; }
        public bool isEven { get; set; }
        public Nullable<bool> overrideRender { get; set; }
    }
}
