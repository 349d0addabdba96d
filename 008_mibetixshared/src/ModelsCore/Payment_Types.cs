/*
 * Holds a payment type: its name, an ERPRef GUID, ERPTypeNumber text and a last-updated time. Five
 * collections list the change orders, customers, company lookups, received payments and sales
 * invoices that use it. Each collection is created empty per instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class Payment_Types
    {

        public long PaymentTypeID { get; set; }

        public string Name { get; set; }

        public Nullable<System.Guid> ERPRef { get; set; }

        public Nullable<System.DateTime> LastUpdated { get; set; }

        /// <summary>
        /// Text kept separate from the ERPRef GUID, so a type can carry both identifiers.
        /// </summary>
        public string ERPTypeNumber { get; set; }

        public virtual ICollection<Change_Orders> Change_Orders { get; set; } = new List<Change_Orders>();

        public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();

        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

        public virtual ICollection<Received_Payments> Received_Payments { get; set; } = new List<Received_Payments>();

        public virtual ICollection<Sales_Invoices> Sales_Invoices { get; set; } = new List<Sales_Invoices>();
    }
}
