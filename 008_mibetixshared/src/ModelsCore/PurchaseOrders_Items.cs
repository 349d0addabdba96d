/*
 * Holds one purchase order line: the stock item by id and by navigation, a description, a decimal
 * quantity and a unit price, with no checks or totals.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// One line of a purchase order.
    /// </summary>
    public partial class PurchaseOrders_Items
    {
        public decimal ItemPrice { get; set; }

        public virtual Stock Stock { get; set; }
        public Nullable<long> StockID { get; set; }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
    }
}
