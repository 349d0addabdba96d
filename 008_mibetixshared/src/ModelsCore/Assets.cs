/*
 * Describes one asset: its name, serial number and GUID, its type and subtype, and the customers
 * it belongs to, is with now and came from. It also holds the site address, two warranty periods,
 * network details, active and location flags, spare fields, and linked skillset, hierarchy and
 * custom form rows. It carries data only. Its three collections start empty on construction, so a
 * new asset can be filled without null checks, but assigning null to one replaces the list.
 */
using System;
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets
    {
        public virtual ICollection<Assets_Skillsets_Mapping> Assets_Skillsets_Mapping { get; set; } = new List<Assets_Skillsets_Mapping>();
        public virtual Assets_Types AssetType { get; set; }
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public Guid AssetID { get; set; }
        public virtual Customers_Addresses CustomerAddress { get; set; }
        /// <summary>
        /// Three Customers links. BelongsToCref and CurrentClientCref hold the keys for the first
        /// two, with BelongsToYourID and CurrentClientYourID kept beside them as text. Nothing here
        /// keeps key, text and object in step.
        /// </summary>
        public virtual Customers BelongsToCrefNavigation { get; set; }
        public virtual Customers CurrentClientCrefNavigation { get; set; }
        public virtual Customers OriginatorCrefNavigation { get; set; }
        public Nullable<bool> Active { get; set; }
        public Nullable<DateTime> LastUpdatedDate { get; set; }
        public string BelongsToYourID { get; set; }
        public Nullable<int> BelongsToCref { get; set; }
        public string CurrentClientYourID { get; set; }
        public Nullable<int> CurrentClientCref { get; set; }
        public Nullable<int> AssetTypeID { get; set; }
        public Nullable<int> AssetSubTypeID { get; set; }
        public virtual Assets_SubTypes AssetSubType { get; set; }
        public Nullable<int> CustomerAddressID { get; set; }
        public string Details { get; set; }
        /// <summary>
        /// Each warranty is a start/end pair of independent nullables. Either end may be set alone,
        /// and nothing checks that the start comes before the end.
        /// </summary>
        public Nullable<DateTime> Warranty1Start { get; set; }
        public Nullable<DateTime> Warranty1End { get; set; }
        public Nullable<DateTime> Warranty2Start { get; set; }
        public Nullable<DateTime> Warranty2End { get; set; }
        public Nullable<int> VisitsPerYear { get; set; }
        /// <summary>
        /// OnSite and OnRepair are separate flags, so both can be true at once.
        /// </summary>
        public Nullable<bool> OnSite { get; set; }
        public Nullable<bool> OnRepair { get; set; }
        public Nullable<bool> IsVehicle { get; set; }
        public Nullable<bool> IsEquipment { get; set; }
        public Nullable<bool> DisallowMobile { get; set; }
        /// <summary>
        /// IP and Port are plain strings, so no address format or port range is checked here.
        /// </summary>
        public string IP { get; set; }
        public string Port { get; set; }
        public string URL1 { get; set; }
        public string IOTKey { get; set; }
        public string SpareText1 { get; set; }
        public string SpareText2 { get; set; }
        public string SpareText3 { get; set; }
        public string SpareText4 { get; set; }
        public string SpareText5 { get; set; }
        public string SpareText6 { get; set; }
        public Nullable<long> SpareNum1 { get; set; }
        public Nullable<long> SpareNum2 { get; set; }
        public Nullable<long> SpareNum3 { get; set; }
        public Nullable<long> SpareNum4 { get; set; }
        public Nullable<DateTime> SpareDate1 { get; set; }
        public Nullable<DateTime> SpareDate2 { get; set; }
        public Nullable<DateTime> SpareTime1 { get; set; }
        public Nullable<DateTime> SpareTime2 { get; set; }
        public Nullable<int> SpareDropDown1 { get; set; }
        public Nullable<int> SpareDropDown2 { get; set; }
        public Nullable<int> SpareDropDown3 { get; set; }
        public Nullable<int> SpareDropDown4 { get; set; }
        public Nullable<bool> SpareBool1 { get; set; }
        public Nullable<bool> SpareBool2 { get; set; }
        public Nullable<bool> SpareBool3 { get; set; }
        public Nullable<bool> SpareBool4 { get; set; }
        /// <summary>
        /// Starts as an empty list like Assets_Skillsets_Mapping, so rows can be added to a new
        /// asset straight away.
        /// </summary>
        public virtual ICollection<HierarchyCompanyLookup> HierarchyCompanyLookup { get; set; } = new List<HierarchyCompanyLookup>();
        public virtual ICollection<Asset_CustomForm_Association> Asset_CustomForm_Association { get; set; } = new List<Asset_CustomForm_Association>();
    }
}
