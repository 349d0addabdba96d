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
        public string UserDefinedID { get; set; }
        public string UserDefinedReference { get; set; }
        public DateTime OrderDate { get; set; }
        public Nullable<DateTime> InvoiceDate { get; set; }
        public Nullable<int> ProjectID { get; set; }
        public string FullBillingAddress { get; set; }
        public string FullDeliveryAddress { get; set; }
        public string Spare1 { get; set; }
        public decimal VAT2 { get; set; }
        public decimal GROSS2 { get; set; }
        public Nullable<bool> PostedToERP { get; set; }
        public Nullable<Guid> ERPRef { get; set; }
        public virtual Customers Customer { get; set; }
        public virtual ICollection<Orders_Items> Orders_Items { get; set; } = new List<Orders_Items>();
        public string OrderName { get; set; }
        public string Address1 { get; set; }
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
    }
}
