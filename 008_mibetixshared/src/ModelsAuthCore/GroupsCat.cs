/*
 * Names one group category by an int GroupID and lists its links to companies and to contractor
 * leads, in collections that start empty.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class GroupsCat
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; } = null!;

        public virtual ICollection<Companies_GroupsCat> Companies_GroupsCat { get; set; } = new List<Companies_GroupsCat>();

        public virtual ICollection<ContractorLeads_GroupsCat> ContractorLeads_GroupsCat { get; set; } = new List<ContractorLeads_GroupsCat>();
    }
}
