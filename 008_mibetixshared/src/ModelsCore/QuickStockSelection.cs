/*
 * Represents one selectable stock line on a quote. It carries quantity, pricing, tax and supplier
 * defaults taken from the stock record, a bin item, chosen traceable items, an asset, and bundle
 * and trace grouping. All members are plain properties with no derived values, so every figure,
 * including totals, must be set by the code that fills it. Children nest in a plain List, which
 * raises no change notifications.
 */
namespace mibetix.shared.ModelsCore
{
    public class QuickStockSelection
    {
        public bool isSelected { get; set; }
        public long QuoteItemID { get; set; }
        public int? indexPosition { get; set; }
        /// <summary>
        /// Same type nested, letting a line hold child lines.
        /// </summary>
        public List<QuickStockSelection>? Child { get; set; }
        public long TQuoteItemsEditId { get; set; }
        public decimal Quantity { get; set; }
        public decimal? OriginalPrice { get; set; }
        public decimal? Price { get; set; }
        public decimal? Cost { get; set; }
        public decimal? Discount { get; set; }
        public decimal? totalPrice { get; set; }
        public decimal? totalCost { get; set; }
        public bool? OnOrder { get; set; }
        public decimal? TotalAmountLeftRec { get; set; }
        public bool? GoodsFullyReceived { get; set; }
        public bool OverriddenPrice { get; set; }
        public long? StockID { get; set; }
        public string? StockName { get; set; }
        public string? FormatTaxCodeValueOneLine { get; set; }
        public string? MeasureName { get; set; }
        public string? StockDescription { get; set; }
        public decimal? StockTaxCodeValue { get; set; }
        public int? StockDefaultSupplierID { get; set; }
        public int? StockTaxCodeID { get; set; }
        public long? StockNominalID { get; set; }
        public decimal? Cost2Average { get; set; }
        public decimal? Cost2 { get; set; }
        public string? Description { get; set; }
        public int? SupplierID { get; set; }
        public string? UnitofMeasureString { get; set; }
        public int? UnitofMeasureID { get; set; }
        /// <summary>
        /// BinItem and BinItemID are separate properties, and nothing here keeps them in step.
        /// </summary>
        public Warehouse_BinItems? BinItem { get; set; }
        /// <summary>
        /// Defaults to the int value of StockType.Stock.
        /// </summary>
        public int stockType { get; set; } = (int)StockType.Stock;
        public string stockTypeT { get; set; } = "";
        public long? BinItemID { get; set; }
        public decimal? TaxCodeValue { get; set; }
        public int? TaxCodeID { get; set; }
        public bool PriceIncludesTax { get; set; }
        /// <summary>
        /// Holds the traceable bin items picked for this line, or null when none are set.
        /// </summary>
        public List<Warehouse_Bin_TraceableItems>? SelectedTraceableItems { get; set; }
        public bool IsComplete { get; set; }
        public long? InvoiceItemID { get; set; }
        public string? tempImage { get; set; } = null;
        public long? JobAssetID { get; set; }
        public long? InstallPartAssetID { get; set; }
        /// <summary>
        /// Asset and AssetID are set independently; the class does not derive one from the other.
        /// </summary>
        public Assets? Asset { get; set; }
        public Guid? AssetID { get; set; }
        public Guid? BundleGroup { get; set; }
        public bool? BundleParent { get; set; }
        public Guid? TraceGroup { get; set; }
        public bool? TraceParent { get; set; }
        public long WhBinTraceableItemId { get; set; }
        public string? Barcode { get; set; }
        public string? SerialNumber { get; set; }
        public long? TraceBinID { get; set; }
        public bool isPicked { get; set; }
        public bool? AutoConvertToAsset { get; set; }
        public bool? AutoConvertToAssetPart { get; set; }
        public bool? IsTask { get; set; }
        public bool isEdit { get; set; }
        public string? editState { get; set; }
    }
}
