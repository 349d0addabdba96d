/*
 * Stores three tracked-field values, each with its own condition string, plus a description,
 * optionally tied to an asset by a nullable Guid AssetID, and lists the activity items and
 * customer service dates related to it.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_TrackedFields
    {
        /// <summary>
        /// Both collections start empty and non-null.
        /// </summary>
        public Assets_TrackedFields()
        {
            this.Activities_Items = new List<Activities_Items>();
            this.Customers_ServiceDates = new List<Customers_ServiceDates>();
        }
    
        public long AssetTrackedFieldsID { get; set; }
        public Nullable<int> TrackedField1 { get; set; }
        public Nullable<int> TrackedField2 { get; set; }
        public Nullable<int> TrackedField3 { get; set; }
        public string ConditionOfTF1 { get; set; }
        public string ConditionOfTF2 { get; set; }
        public string ConditionOfTF3 { get; set; }
        public string Description { get; set; }
        public Nullable<System.Guid> AssetID { get; set; }
    
        public virtual ICollection<Activities_Items> Activities_Items { get; set; }
        public virtual Assets Asset { get; set; }
        public virtual ICollection<Customers_ServiceDates> Customers_ServiceDates { get; set; }
    }
}
