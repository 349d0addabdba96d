/*
 * Links one ProfileData row to a team by its integer TeamID; TeamID has no navigation property of
 * its own.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class User_TeamsAuth
    {
        public int UserTeamsID { get; set; }
        public int ProfileDataID { get; set; }
        public int TeamID { get; set; }
        public virtual ProfileData ProfileData { get; set; }
    }
}
