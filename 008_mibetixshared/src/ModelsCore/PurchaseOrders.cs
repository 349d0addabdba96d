/*
 * Holds one supplier purchase order as plain settable values: its id and user references, order
 * date, addresses, second VAT and gross amounts, ERP posting flag and reference, its customer and
 * its lines. Nothing here computes or checks them.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// A purchase order to a supplier. Its members come with the code that uses them.
    /// </summary>
    public partial class PurchaseOrders
    {
        public Int64 PurchaseOrderID { get; set; }
        public string UserDefinedID { get; set; }
        public string UserDefinedReference { get; set; }
        public DateTime OrderDate { get; set; }
        public string SupplierAddress { get; set; }
        public string FullBillingAddress { get; set; }
        public string Spare1 { get; set; }
        public decimal VAT2 { get; set; }
        public decimal GROSS2 { get; set; }
        public Nullable<bool> PostedToERP { get; set; }
        public Nullable<Guid> ERPRef { get; set; }
        public virtual Customers Customer { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new order's lines can be added or counted without a null
        /// check.
        /// </summary>
        public virtual ICollection<PurchaseOrders_Items> PurchaseOrders_Items { get; set; } = new List<PurchaseOrders_Items>();
    }
}
