/*
 * Holds one contact method lookup entry, an integer ID and its text, plus the customers, contacts,
 * hierarchy lookups and suppliers that refer to it. Each collection starts as an empty list rather
 * than null.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class DefaultContactMethods
    {
        public int ContactMethodID { get; set; }
        public string ContactMethod { get; set; }
        public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();
        public virtual ICollection<Customers_Contacts> Customers_Contacts { get; set; } = new List<Customers_Contacts>();
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public virtual ICollection<Suppliers> Suppliers { get; set; } = new List<Suppliers>();
    }
}
