/*
 * Defines a user group with a name, colour, order, mobile, default and settings-visibility flags,
 * and an optional company and accordian set. Profiles join it through Users_Groups_Assignment
 * rows, and its Users_Modules list is the root of the module, tab and layout tree built by the
 * other classes. The constructor fills all four collections with empty lists.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Users_GroupsAuth
    {

        public Users_GroupsAuth() {
            Companies_GroupVocab = new List<Companies_GroupVocab>();
            ProfileData = new List<ProfileData>();
            Users_Groups_Assignment = new List<Users_Groups_Assignment>();
            Users_Modules = new List<Users_Modules>();
        
        }

        public int UserGroupID { get; set; }
        public string GroupName { get; set; }
        public bool isDefaultGroup { get; set; }
        public string bgColor { get; set; }
        public bool isMobile { get; set; }
        public Guid GroupUUID { get; set; }
        /// <summary>
        /// Both foreign keys are nullable, matching their nullable navigations, so a group can
        /// exist with no company and no accordian set.
        /// </summary>
        public long? ProfileCompanyID { get; set; }
        public int? AccordianSetID { get; set; }
        public int? GroupOrder { get; set; }
        public bool? VisibleInUserSettings { get; set; }
        public virtual ICollection<Companies_GroupVocab> Companies_GroupVocab { get; set; }
        public virtual ICollection<ProfileData> ProfileData { get; set; }
        public virtual Users_AccordianSet? AccordianSet { get; set; }
        public virtual Companies? ProfileCompany { get; set; }
        public virtual ICollection<Users_Groups_Assignment> Users_Groups_Assignment { get; set; }
        public virtual ICollection<Users_Modules> Users_Modules { get; set; }
    }
}
