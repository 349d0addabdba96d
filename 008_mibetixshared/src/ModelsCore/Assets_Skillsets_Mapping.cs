/*
 * Maps one asset to one skillset: a Guid AssetID and an int SkillsetID with their object
 * references, under a long mapping key.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_Skillsets_Mapping
    {
        public long AssetSkillsetMappingID { get; set; }
        public int SkillsetID { get; set; }
        public System.Guid AssetID { get; set; }
    
        public virtual Assets Asset { get; set; }
        public virtual Users_Skillsets Skillset { get; set; }
    }
}
