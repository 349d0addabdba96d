/*
 * Records one scheduled service entry for an asset part, keyed by a long AssetPartScheduleID and
 * holding the part's long AssetPartID beside an AssetPart reference, with optional activity item
 * and activity type keys and a collection of priced line items.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_Parts_ServiceDates
    {
        /// <summary>
        /// A new schedule starts with an empty, non-null list of items.
        /// </summary>
        public Assets_Parts_ServiceDates()
        {
            this.Assets_Parts_ServiceDates_Items = new List<Assets_Parts_ServiceDates_Items>();
        }
    
        public long AssetPartScheduleID { get; set; }
        public System.DateTime ScheduleDate { get; set; }
        public long AssetPartID { get; set; }
        public string Details { get; set; }
        public bool Scheduled { get; set; }
        public Nullable<long> ActivityItemID { get; set; }
        public Nullable<System.DateTime> ProposedDuration { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public string ServiceName { get; set; }
    
        public virtual Activities_Items ActivityItem { get; set; }
        public virtual Activities_Items_Types ActivityItemType { get; set; }
        public virtual Assets_Parts AssetPart { get; set; }
        public virtual ICollection<Assets_Parts_ServiceDates_Items> Assets_Parts_ServiceDates_Items { get; set; }
    }
}
