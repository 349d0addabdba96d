/*
 * Links one user Guid to one team by TeamID, exposing that team as Team.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class User_Teams
    {
        public int UserTeamsID { get; set; }
        public Guid UserID { get; set; }
        public long TeamID { get; set; }

        public virtual Users_Teams Team { get; set; }
    }
}
