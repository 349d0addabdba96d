/*
 * Assigns one skillset, by SkillsetID, to one user Guid, with a nullable Pending flag and the
 * Skillset navigation object.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class Users_Skillsets_Mapping
    {
        public long Users_Skillsets_MappingID { get; set; }
        public Guid UserID { get; set; }
        public int SkillsetID { get; set; }
        public bool? Pending { get; set; }

        public virtual Users_Skillsets Skillset { get; set; }
    }
}
