/*
 * Describes a layout keyed by a Guid: default size, a state value, minimise and stretch options,
 * cost, popup, external and public flags, a quick-link icon and five free string parameters.
 * Layouts link to each other through Users_Modules_LinkedLayouts, and each link sits in one of the
 * two link collections depending on whether this layout is the primary or the linked side. Tab
 * placements refer to it through Users_Modules_Tabs_Layouts.LayoutID.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Users_Modules_Layouts
    {
        public Users_Modules_Layouts() {
            Users_Modules_LinkedLayoutsLinkedLayout = new List<Users_Modules_LinkedLayouts>();
            Users_Modules_LinkedLayoutsPrimaryLayout = new List<Users_Modules_LinkedLayouts>();
            Users_Modules_Tabs_Layouts = new List<Users_Modules_Tabs_Layouts>();
        
        }

        public Guid UserModuleLayoutID { get; set; }
        public string LayoutName { get; set; }
        public string LayoutClassName { get; set; }
        public string LayoutSummary { get; set; }
        public string LayoutDescription { get; set; }
        public decimal? DefaultWidth { get; set; }
        public decimal? DefaultHeight { get; set; }
        public int state { get; set; }
        public bool canMinimise { get; set; }
        public bool canStretchHalf { get; set; }
        public bool canStretchFull { get; set; }
        /// <summary>
        /// DefaultWidth and DefaultHeight are nullable decimals but Cost is not, so an unset cost
        /// reads as 0 rather than null.
        /// </summary>
        public decimal Cost { get; set; }
        public bool isPopup { get; set; }
        public bool isExternal { get; set; }
        public bool isPublic { get; set; }
        public string QuickLinkIcon { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
        public virtual ICollection<Users_Modules_LinkedLayouts> Users_Modules_LinkedLayoutsLinkedLayout { get; set; }
        public virtual ICollection<Users_Modules_LinkedLayouts> Users_Modules_LinkedLayoutsPrimaryLayout { get; set; }
        public virtual ICollection<Users_Modules_Tabs_Layouts> Users_Modules_Tabs_Layouts { get; set; }
    }
}
