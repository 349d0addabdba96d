/*
 * A picklist line tied to exactly one asset through a non-nullable Guid AssetID; it shares most of
 * its members with Assets_Templates_PicklistItems, and both types implement IAsset_Item_Template.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_PicklistItems : IAsset_Item_Template
    {
        public long PicklistItemID { get; set; }
        public System.Guid AssetID { get; set; }
        public Nullable<long> StockID { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ItemPrice and OriginalItemPrice are both nullable decimals held side by side, unlike the
        /// service-date items, whose ItemPrice is required.
        /// </summary>
        public Nullable<decimal> ItemPrice { get; set; }
        public bool PriceOverride { get; set; }
        public decimal Quantity { get; set; }
        public Nullable<int> TaxCodeID { get; set; }
        public Nullable<long> BinID { get; set; }
        public string PartNumber { get; set; }
        public string UnitOfMeasureString { get; set; }
        public Nullable<decimal> OriginalItemPrice { get; set; }
        public Nullable<long> TraceableItemId { get; set; }
        public string SerialNumber { get; set; }
        public string Barcode { get; set; }
    
        public virtual Assets Asset { get; set; }
        public virtual Warehouse_BinItems Bin { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual TaxCodes TaxCode { get; set; }
    }
}
