/*
 * Stores one invoice's total for one nominal code, with non-nullable keys to both and navigations
 * to the Sales_Invoices and NominalCodes records.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public partial class Invoices_Nominals
    {
        public Int64 InvoiceNominalID { get; set; }
        public Int64 InvoiceID { get; set; }
        public Int64 NominalCodeID { get; set; }
        public decimal Total { get; set; }
        public virtual Sales_Invoices Invoice { get; set; }
        public virtual NominalCodes NominalCode { get; set; }
    }
}
