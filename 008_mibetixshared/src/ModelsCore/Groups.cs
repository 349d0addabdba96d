/*
 * Defines a group by ID and name, together with the customers, contacts, customer and user group
 * links, hierarchy lookups and suppliers that refer to it. Every collection starts as an empty
 * list rather than null.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Groups
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();
        public virtual ICollection<Customers_Contacts> Customers_Contacts { get; set; } = new List<Customers_Contacts>();
        public virtual ICollection<Customers_Groups> Customers_Groups { get; set; } = new List<Customers_Groups>();
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public virtual ICollection<Suppliers> Suppliers { get; set; } = new List<Suppliers>();
        public virtual ICollection<Users_Groups> Users_Groups { get; set; } = new List<Users_Groups>();
    }
}
