/*
 * Lookup of potential-status names keyed by an int, with the customers and company lookup rows
 * that carry each status. Both collections start empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class PotentialStatus
    {

        public int PotentialStatusID { get; set; }

        public string Name { get; set; }

        public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();

        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
    }
}
