/*
 * Names one invoice payment type and exposes the change orders and sales invoices that use it,
 * both starting as empty lists.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Invoice_Payment_Types
    {
        public Invoice_Payment_Types()
        {
        }

        public long InvPaymentTypeID { get; set; }
        public string Name { get; set; }
        public virtual ICollection<Change_Orders> Change_Orders { get; set; } = new List<Change_Orders>();
        public virtual ICollection<Sales_Invoices> Sales_Invoices { get; set; } = new List<Sales_Invoices>();
    }
}
