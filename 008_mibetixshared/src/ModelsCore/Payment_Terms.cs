/*
 * Holds a payment term: its text, an optional due-day count, an ERPRef GUID and a last-updated
 * time. Seven collections list the change orders, credit notes, customers, company lookups,
 * purchase orders, purchase invoices and sales invoices that use the term. Each collection starts
 * as an empty list on every instance, so adding to a new term needs no null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class Payment_Terms
    {

        public long TermID { get; set; }

        public string TextValue { get; set; }

        public Nullable<System.Guid> ERPRef { get; set; }

        public Nullable<System.DateTime> LastUpdated { get; set; }

        /// <summary>
        /// Nullable, so a term can exist without a day count.
        /// </summary>
        public Nullable<int> DueDays { get; set; }

        public virtual ICollection<Change_Orders> Change_Orders { get; set; } = new List<Change_Orders>();

        public virtual ICollection<Credit_Notes> Credit_Notes { get; set; } = new List<Credit_Notes>();

        public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();

        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

        public virtual ICollection<PurchaseOrders> PurchaseOrders { get; set; } = new List<PurchaseOrders>();

        public virtual ICollection<Purchase_Invoices> Purchase_Invoices { get; set; } = new List<Purchase_Invoices>();

        public virtual ICollection<Sales_Invoices> Sales_Invoices { get; set; } = new List<Sales_Invoices>();
    }
}
