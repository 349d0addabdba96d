/*
 * One service schedule entry for a whole asset, shaped like Assets_Parts_ServiceDates except that
 * it refers to the asset by Guid AssetID rather than to a part by a long ID.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_ServiceDates
    {
        /// <summary>
        /// Gives each new schedule an empty item list, so items can be added straight away.
        /// </summary>
        public Assets_ServiceDates()
        {
            this.Assets_ServiceDates_Items = new List<Assets_ServiceDates_Items>();
        }
    
        public long AssetScheduleID { get; set; }
        public System.DateTime ScheduleDate { get; set; }
        public System.Guid AssetID { get; set; }
        public string Details { get; set; }
        public bool Scheduled { get; set; }
        public Nullable<long> ActivityItemID { get; set; }
        public Nullable<System.DateTime> ProposedDuration { get; set; }
        public Nullable<int> ActivityItemTypeID { get; set; }
        public string ServiceName { get; set; }
    
        public virtual Activities_Items ActivityItem { get; set; }
        public virtual Activities_Items_Types ActivityItemType { get; set; }
        public virtual Assets Asset { get; set; }
        public virtual ICollection<Assets_ServiceDates_Items> Assets_ServiceDates_Items { get; set; }
    }
}
