using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// An alternate item for an inventory item. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Alternates
    {
        // Used by the inventory alternates pages (016): the row's id, the item it is an alternate of, and the
        // alternate item.
        public Nullable<long> AlternateStockID { get; set; }
        public Nullable<long> ParentStockID { get; set; }
        public Nullable<long> StockID { get; set; }
        public virtual Stock Stock { get; set; }
    }
}
