/*
 * Groups accordian items under one named set and lists the Users_GroupsAuth groups that point at
 * it; the constructor starts both collections empty so items and groups can be added at once.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Users_AccordianSet
    {

        public Users_AccordianSet()
        {
            Users_AccordianItems = new List<Users_AccordianItems>();
            Users_GroupsAuth = new List<Users_GroupsAuth>();
        }

        public int AccordianSetId { get; set; }
        public string AccordianSetName { get; set; }

        public virtual ICollection<Users_AccordianItems> Users_AccordianItems { get; set; }
        public virtual ICollection<Users_GroupsAuth> Users_GroupsAuth { get; set; }
    }
}
