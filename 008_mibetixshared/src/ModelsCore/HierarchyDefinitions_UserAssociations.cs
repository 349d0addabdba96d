/*
 * Links one hierarchy definition to one user, storing both the user's Guid and a user name next to
 * the HierarchyDefinitions navigation.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class HierarchyDefinitions_UserAssociations
    {
        public Int64 HierarchyDefinitionsUserAssociationID { get; set; }

        public Nullable<int> HierarchyDefinitionsID { get; set; }

        public Nullable<Guid> UserId { get; set; }
        public string UserName { get; set; }
        public virtual HierarchyDefinitions HierarchyDefinitions { get; set; }
    }
}
