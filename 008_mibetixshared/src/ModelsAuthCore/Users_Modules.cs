/*
 * Defines one module owned by a group through UsersGroupID, with a name, icon, description, domain
 * context, Guid and ModuleIndex. Its tabs are Users_Modules_Tabs rows, which the constructor
 * starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Users_Modules
    {
        public Users_Modules() {
            Users_Modules_Tabs = new List<Users_Modules_Tabs>();
        
        }

        public long UserModuleID { get; set; }
        public string ModuleName { get; set; }
        public string ModuleIcon { get; set; }
        public string ModuleDescription { get; set; }
        public string ModuleDomainContext { get; set; }
        public bool isReadOnly { get; set; }
        public bool isEnabled { get; set; }
        public int UsersGroupID { get; set; }
        public Guid ModuleUUID { get; set; }
        public int ModuleIndex { get; set; }
        /// <summary>
        /// isHomeModule is nullable, unlike isReadOnly and isEnabled, so null must be handled apart
        /// from false.
        /// </summary>
        public bool? isHomeModule { get; set; }
        public virtual Users_GroupsAuth UsersGroup { get; set; }
        public virtual ICollection<Users_Modules_Tabs> Users_Modules_Tabs { get; set; }
    }
}
