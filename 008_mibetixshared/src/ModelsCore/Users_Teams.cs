/*
 * Team record with a name, a description and four int colour components named A, R, G and B. It
 * also holds collections of company lookups and of both kinds of user-team link rows, User_Teams
 * and Users_Teams_Mapping. The constructor starts each collection as an empty list.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class Users_Teams
    {
        public Users_Teams()
        {
            HierarchyCompanyLookup = new List<HierarchyCompanyLookup>();
            User_Teams = new List<User_Teams>();
            Users_Teams_Mapping = new List<Users_Teams_Mapping>();
        }

        public long TeamID { get; set; }
        public string TeamName { get; set; }
        public int A { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
        public string Description { get; set; }

        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; }
        public virtual ICollection<User_Teams> User_Teams { get; set; }
        public virtual ICollection<Users_Teams_Mapping> Users_Teams_Mapping { get; set; }
    }
}
