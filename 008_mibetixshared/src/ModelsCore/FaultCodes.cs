/*
 * Defines a fault code lookup entry with a code, name and details. It also holds the activity
 * items that reference it through four separate fault slots, plus a mapping collection.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class FaultCodes
    {
        public int FaultCodeID { get; set; }
        public string Name { get; set; }
        public string Details { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// Builds a display label from the code, then the name. For example, Code "F12" and Name
        /// "Leak" give "F12 - Leak", and a null Code gives " - Leak".
        /// </summary>
        public string RecentFormatString => $"{Code} - {Name}";

        public virtual ICollection<Activities_Items> Activities_ItemsFault1 { get; set; } = new List<Activities_Items>();
        public virtual ICollection<Activities_Items> Activities_ItemsFault2 { get; set; } = new List<Activities_Items>();
        public virtual ICollection<Activities_Items> Activities_ItemsFault3 { get; set; } = new List<Activities_Items>();
        public virtual ICollection<Activities_Items> Activities_ItemsFault4 { get; set; } = new List<Activities_Items>();
        public virtual ICollection<Activities_Items_FaultCodes_Mapping> Activities_Items_FaultCodes_Mapping { get; set; } = new List<Activities_Items_FaultCodes_Mapping>();
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
    }
}
