/*
 * A named stage, keyed by StageID, that links to many Customers and HierarchyCompanyLookup
 * records.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Stage
        
    {
        public int StageID { get; set; }
        public string Name { get; set; }



        /// <summary>
        /// Starts empty, not null, so items can be added at once.
        /// </summary>
        public virtual ICollection<Customers> Customers { get; set; } = new List<Customers>();
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

    }

}
