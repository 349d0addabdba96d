/*
 * Links a user Guid to a team by TeamID, with a long key and Team navigation.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class Users_Teams_Mapping
    {
        public long TeamMappingID { get; set; }
        public Guid UserID { get; set; }
        public long TeamID { get; set; }

        public virtual Users_Teams Team { get; set; }
    }
}
