/*
 * Describes one hierarchy entry by ID, name and description, with an optional franchise-level flag
 * and its definitions.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Hierarchy
    {
        public int HierarchyID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool? IsFranchiseLevel { get; set; }

        public virtual ICollection<HierarchyDefinitions> HierarchyDefinitions { get; set; } = new List<HierarchyDefinitions>();
    }
}
