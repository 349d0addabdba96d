using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A supplier that an inventory item can be bought from. Its members come with the code that uses them.
    /// </summary>
    public partial class Stock_Supplier
    {
        // Used by the inventory alternate-suppliers pages (016): the row's id, the item and the supplier.
        public Nullable<long> AlternateSupplierID { get; set; }
        public Nullable<long> StockID { get; set; }
        public virtual Stock Stock { get; set; }
        public Nullable<int> SupplierID { get; set; }
        public virtual Customers Supplier { get; set; }
    }
}
