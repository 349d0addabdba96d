/*
 * Lookup row pairing an integer ID with a name; its two navigation collections start as empty
 * lists, so they are never null on construction.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Activities_Types
    {
        public int ActivityTypeID { get; set; }
        public string Name { get; set; }
        public virtual ICollection<Activities> Activities { get; set; } = new List<Activities>();
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
    }
}
