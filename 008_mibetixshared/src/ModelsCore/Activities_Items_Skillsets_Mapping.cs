/*
 * Join row that links one activity item to one user skillset by their IDs, with navigations to
 * both.
 */
namespace mibetix.shared.ModelsCore;

public class Activities_Items_Skillsets_Mapping
{
    public long ActivitySkillsetMappingID { get; set; }

    public int SkillsetID { get; set; }

    public long ActivitiesItemID { get; set; }

    public virtual Activities_Items ActivitiesItem { get; set; }

    public virtual Users_Skillsets Skillset { get; set; }
}
