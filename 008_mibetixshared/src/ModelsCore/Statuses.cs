/*
 * A named status, keyed by StatusId, that links to many HierarchyCompanyLookup and Projects
 * records.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Statuses
    {
        public int StatusId { get; set; }
        public string Name { get; set; }


        /// <summary>
        /// Both collections start as empty lists rather than null.
        /// </summary>
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();

        public virtual ICollection<Projects> Projects { get; set; } = new List<Projects>();
    }

}
