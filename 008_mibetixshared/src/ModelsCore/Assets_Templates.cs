/*
 * A service-date template tied to a required asset type, with an optional sub-type and service
 * type, three numbered tracked-field slots each paired with a condition string, and scheduling
 * numbers such as Interval, Period, DurationInMonths and VisibleDaysBefore.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_Templates
    {
        /// <summary>
        /// Initialises the three collections as empty lists, so a new template never starts with a
        /// null collection.
        /// </summary>
        public Assets_Templates()
        {
            this.Assets_Templates_PicklistItems = new List<Assets_Templates_PicklistItems>();
            this.Customers_ServiceDates = new List<Customers_ServiceDates>();
            this.Task_Templates = new List<Task_Templates>();
        }
    
        public int ServiceDateTemplateId { get; set; }
        /// <summary>
        /// TrackedField1 to 3 line up by number with ConditionOfTF1 to 3; each value and its
        /// condition are nullable on their own, so either can be set without the other.
        /// </summary>
        public Nullable<int> TrackedField1 { get; set; }
        public Nullable<int> TrackedField2 { get; set; }
        public Nullable<int> TrackedField3 { get; set; }
        public string ConditionOfTF1 { get; set; }
        public string ConditionOfTF2 { get; set; }
        public string ConditionOfTF3 { get; set; }
        public Nullable<System.DateTime> ProposeScheduleDate { get; set; }
        /// <summary>
        /// AssetTypeId is a plain int, so every template holds an asset type value, while
        /// AssetSubTypeId and ServiceTypeId may be null.
        /// </summary>
        public int AssetTypeId { get; set; }
        public Nullable<int> VisibleDaysBefore { get; set; }
        public Nullable<int> DurationInMonths { get; set; }
        public Nullable<int> Used { get; set; }
        public Nullable<System.DateTime> LastUsedDate { get; set; }
        public Nullable<bool> IsAssetType { get; set; }
        public Nullable<int> AssetSubTypeId { get; set; }
        public Nullable<int> ServiceTypeId { get; set; }
        public string Description { get; set; }
        public Nullable<int> Interval { get; set; }
        public Nullable<int> Period { get; set; }
    
        public virtual Assets_SubTypes AssetSubType { get; set; }
        public virtual Assets_Types AssetType { get; set; }
        public virtual ICollection<Assets_Templates_PicklistItems> Assets_Templates_PicklistItems { get; set; }
        public virtual ICollection<Customers_ServiceDates> Customers_ServiceDates { get; set; }
        public virtual ServiceDates_Types ServiceType { get; set; }
        public virtual ICollection<Task_Templates> Task_Templates { get; set; }
    }
}
