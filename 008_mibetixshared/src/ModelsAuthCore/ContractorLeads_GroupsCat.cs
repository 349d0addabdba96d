/*
 * Links a contractor lead to a group category; its key values are nullable, unlike those in
 * Companies_GroupsCat.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class ContractorLeads_GroupsCat
    {
        public long ContractorGroupdID { get; set; }
        public long? ContractorID { get; set; }
        public int? GroupID { get; set; }

        public virtual ContractorLeads Contractor { get; set; } = null!;
        public virtual GroupsCat Group { get; set; } = null!;
    }
}
