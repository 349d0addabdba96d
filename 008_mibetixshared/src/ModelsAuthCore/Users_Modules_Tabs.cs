/*
 * Defines one tab inside a module, joined by the long UserModuleID, with a name, a background
 * gradient held as four strings, an enabled flag, a Guid and a TabIndex. Its layout placements are
 * Users_Modules_Tabs_Layouts rows, which the constructor starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Users_Modules_Tabs
    {
        public Users_Modules_Tabs() {
            Users_Modules_Tabs_Layouts = new List<Users_Modules_Tabs_Layouts>();
        
        }

        public long UserModuleTabID { get; set; }
        public string TabName { get; set; }
        public long UserModuleID { get; set; }
        public string bGGradStartColor { get; set; }
        public string bGGradEndColor { get; set; }
        public string bGGradStartPoint { get; set; }
        public string bGGradEndPoint { get; set; }
        public bool isEnabled { get; set; }
        public Guid TabUUID { get; set; }
        public int TabIndex { get; set; }
        public virtual Users_Modules UserModule { get; set; }
        public virtual ICollection<Users_Modules_Tabs_Layouts> Users_Modules_Tabs_Layouts { get; set; }
    }
}
