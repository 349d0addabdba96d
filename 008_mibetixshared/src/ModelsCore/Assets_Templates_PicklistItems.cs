/*
 * A template picklist line carrying the same item members as Assets_PicklistItems, except that its
 * AssetID is nullable and it adds optional asset type, sub-type and template keys.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_Templates_PicklistItems : IAsset_Item_Template
    {
        public long PicklistItemID { get; set; }
        /// <summary>
        /// A null AssetID is allowed here, unlike in Assets_PicklistItems; all four owner keys are
        /// nullable, so the type permits a row with none of them set.
        /// </summary>
        public Nullable<System.Guid> AssetID { get; set; }
        public Nullable<long> StockID { get; set; }
        public string Description { get; set; }
        public Nullable<decimal> ItemPrice { get; set; }
        public bool PriceOverride { get; set; }
        public decimal Quantity { get; set; }
        public Nullable<int> TaxCodeID { get; set; }
        public Nullable<long> BinID { get; set; }
        public string PartNumber { get; set; }
        public string UnitOfMeasureString { get; set; }
        public Nullable<decimal> OriginalItemPrice { get; set; }
        /// <summary>
        /// Each of these keys sits beside a virtual reference below: AssetType, AssetSubType and
        /// AssetTemplate.
        /// </summary>
        public Nullable<int> AssetTypeId { get; set; }
        public Nullable<int> AssetSubTypeId { get; set; }
        public Nullable<int> AssetTemplateId { get; set; }
        public Nullable<long> TraceableItemId { get; set; }
        public string SerialNumber { get; set; }
        public string Barcode { get; set; }
    
        public virtual Assets_SubTypes AssetSubType { get; set; }
        public virtual Assets_Templates AssetTemplate { get; set; }
        public virtual Assets_Types AssetType { get; set; }
        public virtual Warehouse_BinItems Bin { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual TaxCodes TaxCode { get; set; }
    }
}
