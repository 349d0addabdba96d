using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A sales order, and the sales invoices raised from it.
    /// </summary>
    public partial class Orders
    {
        public Int64 OrderID { get; set; }
        public Nullable<long> Discount { get; set; }
        public string CarriageConsignmentNumber { get; set; }
        public string State { get; set; }

        public virtual ICollection<Sales_Invoices> Sales_InvoiceNavigation { get; set; } = new List<Sales_Invoices>();
    }
}
