/*
 * Join row linking a primary layout to a linked layout; both Guid keys point at
 * Users_Modules_Layouts, so the same layout may appear on either side.
 */
using System;

namespace mibetix.shared.ModelsAuthCore
{
    public class Users_Modules_LinkedLayouts
    {
        public long UserLinkedLayoutID { get; set; }
        public Guid PrimaryLayoutID { get; set; }
        public Guid LinkedLayoutID { get; set; }
        public virtual Users_Modules_Layouts LinkedLayout { get; set; }
        public virtual Users_Modules_Layouts PrimaryLayout { get; set; }
    }
}
