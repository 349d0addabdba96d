/*
 * Places one layout on one tab, with LayoutID naming the Users_Modules_Layouts row and
 * UserModuleTabID naming the tab. It repeats the layout's size, stretch, summary, description and
 * parameter fields, so each placement holds its own values apart from the layout's. Favourites
 * tied to a placement are ProfileData_Favourites rows, started empty by the constructor.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsAuthCore
{
    public class Users_Modules_Tabs_Layouts
    {
        public Users_Modules_Tabs_Layouts() {
            ProfileData_Favourites = new List<ProfileData_Favourites>();
        
        }

        public long UserModuleTabLayoutID { get; set; }
        public Guid LayoutID { get; set; }
        /// <summary>
        /// LayoutOrder and LayoutIndex are two separate ints, and nothing here keeps them in step.
        /// </summary>
        public int LayoutOrder { get; set; }
        public bool isPopup { get; set; }
        public bool isEnabled { get; set; }
        public long UserModuleTabID { get; set; }
        public int LayoutIndex { get; set; }
        public decimal? DefaultWidth { get; set; }
        public decimal? DefaultHeight { get; set; }
        public bool canMinimise { get; set; }
        public bool canStretchHalf { get; set; }
        public bool canStretchFull { get; set; }
        public string LayoutSummary { get; set; }
        public string LayoutDescription { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
        /// <summary>
        /// Each of the three action buttons has a nullable Has flag, a name and a command string; a
        /// null flag is neither on nor off, so callers must choose how to read it.
        /// </summary>
        public bool? HasActionButton1 { get; set; }
        public string ActionButton1Name { get; set; }
        public string ActionButton1Command { get; set; }
        public bool? HasActionButton2 { get; set; }
        public string ActionButton2Name { get; set; }
        public string ActionButton2Command { get; set; }
        public bool? HasActionButton3 { get; set; }
        public string ActionButton3Name { get; set; }
        public string ActionButton3Command { get; set; }

        public virtual Users_Modules_Layouts Layout { get; set; }
        
        public virtual Users_Modules_Tabs UserModuleTab { get; set; }
        public virtual ICollection<ProfileData_Favourites> ProfileData_Favourites { get; set; }
    }
}
