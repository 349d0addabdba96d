/*
 * Maps one asset type to one skillset through int keys and their references, under a long
 * MappingID.
 */
namespace mibetix.shared.ModelsCore
{
    public partial class Assets_Types_Skillset_Mapping
    {
        public long MappingID { get; set; }
        public int AssetTypeID { get; set; }
        public int SkillsetID { get; set; }
    
        public virtual Assets_Types AssetType { get; set; }
        public virtual Users_Skillsets Skillset { get; set; }
    }
}
