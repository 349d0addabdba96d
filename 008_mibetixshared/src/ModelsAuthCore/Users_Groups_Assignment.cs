/*
 * Join row placing one ProfileData in one Users_GroupsAuth group, holding both foreign keys and
 * both navigations under a long key.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class Users_Groups_Assignment
    {
        public long UserGroupAssignmentID { get; set; }
        public int UserGroupID { get; set; }
        public int ProfileDataID { get; set; }
        public virtual ProfileData ProfileData { get; set; }
        public virtual Users_GroupsAuth UserGroup { get; set; }
    }
}
