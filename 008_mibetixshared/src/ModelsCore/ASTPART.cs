/*
 * Holds one part record as plain auto-properties with no logic. AssetPartID is a non-nullable
 * long, while every other member, including the sizes, weight and flags, is nullable.
 */
using System;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsCore
{
    public class ASTPART
    {
        public long AssetPartID { get; set; }
        /// <summary>
        /// A nullable Guid, so a part can be stored with no asset reference; nothing here checks
        /// that a referenced asset exists.
        /// </summary>
        public Nullable<System.Guid> AssetID { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public string? Barcode1 { get; set; }
        public string? Barcode2 { get; set; }
        public Nullable<double> Depth { get; set; }
        public Nullable<double> Width { get; set; }
        public Nullable<double> Height { get; set; }
        public Nullable<int> SpareInt1 { get; set; }
        public Nullable<int> SpareInt2 { get; set; }
        public Nullable<int> SpareInt3 { get; set; }
        public string? SpareText1 { get; set; }
        public string? SpareText2 { get; set; }
        public string? SpareText3 { get; set; }
        public Nullable<double> Weight { get; set; }
        public string? SerialNumber { get; set; }
        public string? RFID1 { get; set; }
        public string? RFID2 { get; set; }
        public Nullable<bool> DisallowMobile { get; set; }
        public Nullable<bool> InActive { get; set; }
    }
}
