/*
 * Represents one selectable estimate line, with stock, price, tax, job, asset and quote-request
 * fields. Children nest in an ObservableCollection, so additions and removals raise change
 * notifications to whatever listens. Quantity is stored without wastage. DisplayQuantity and
 * CoverageQuantity derive from Quantity and WastagePercentage, so a change to either of those
 * shifts both derived values. The quote-request counters and the text label over
 * quoteRequestStatusCount give summary status for the line.
 */
using System.Collections.ObjectModel;

namespace mibetix.shared.ModelsCore
{
    public class QuickEstimateItemSelection
    {
        public bool isSelected { get; set; }
        public long OrderItemID { get; set; }
        public long? reqRecID { get; set; }
        public int? indexPosition { get; set; }
        /// <summary>
        /// The same type nests recursively, so a parent line can hold child lines of its own.
        /// </summary>
        public ObservableCollection<QuickEstimateItemSelection>? Child { get; set; }
        public long TQuoteItemsEditId { get; set; }
        public bool isEdited { get; set; } = false;
        public bool isEven { get; set; }
        public bool use { set; get; } = true;
        public bool istempN { get; set; } = true;
        /// <summary>
        /// Holds the base amount without wastage; DisplayQuantity adds the wastage on read and
        /// removes it on write.
        /// </summary>
        public decimal Quantity { get; set; }
        public decimal? coverage { get; set; }
        public bool includeTO { get; set; }
        /// <summary>
        /// Starts at 0, so quoteRequestStatusCountStr shows "0 Requests" until the count is set to
        /// null.
        /// </summary>
        public int? quoteRequestStatusCount { get; set; } = 0;
        public bool hasQR { get; set; } = false;
        public long qrID { get; set; } = 0;
        /// <summary>
        /// These counters default to 0 and are ints rather than flags, so they can hold counts.
        /// </summary>
        public int hasQRanyaccept { get; set; } = 0;
        public int hasQRanysubmit { get; set; } = 0;
        public int hasQRanywon { get; set; } = 0;
        public int hasQRanylost { get; set; } = 0;
        public int hasQRanydecline { get; set; } = 0;
        /// <summary>
        /// Gives "N Requests" for any value, including 0, and returns "" only when the count is
        /// null.
        /// </summary>
        public string quoteRequestStatusCountStr
        {
            get
            {
                if (quoteRequestStatusCount.HasValue)
                    return quoteRequestStatusCount.Value.ToString() + " Requests";
                else
                    return "";
            }
        }

        /// <summary>
        /// With Quantity 10 and WastagePercentage 15, the getter returns 10 + 0.15 × 10 = 11.5. A
        /// null or zero percentage returns Quantity unchanged.
        /// </summary>
        public decimal DisplayQuantity
        {
            get
            {
                decimal quan = Quantity;

                if (WastagePercentage != null && WastagePercentage != 0)
                {
                    // The cast to decimal comes before dividing by 100. Integer division would
                    // turn 15 / 100 into 0 and drop the wastage.
                    decimal amount = ((decimal)WastagePercentage.Value / 100) * Quantity;

                    quan = quan + amount;
                }

                return quan;
            }
            // The setter takes the shown value, wastage included, and stores it without wastage in
            // Quantity: 11.5 with WastagePercentage 15 stores 10, so a round trip keeps Quantity.
            set
            {
                Quantity = WastagePercentage != null && WastagePercentage != 0 ? value * 100 / (100 + WastagePercentage.Value) : value;
            }
        }

        /// <summary>
        /// Read-only. It returns null when coverage is null. Otherwise it multiplies Quantity by
        /// coverage and adds wastage taken as a percentage of Quantity. With Quantity 10, coverage
        /// 2 and WastagePercentage 15, that is 20 + 1.5 = 21.5.
        /// </summary>
        public decimal? CoverageQuantity
        {
            get
            {
                if (coverage != null)
                {
                    decimal quan = Quantity * coverage.Value;

                    if (WastagePercentage != null && WastagePercentage != 0)
                    {
                        decimal amount = ((decimal)WastagePercentage.Value / 100) * Quantity;

                        quan = quan + amount;
                    }

                    return quan;
                }
                else
                    return null;
            }
        }

        public decimal? OriginalPrice { get; set; }
        public decimal? Price { get; set; }
        public decimal? Variance { get; set; }
        public decimal? Cost { get; set; }
        public decimal? peritemCost { get; set; }
        public decimal? Discount { get; set; }
        public decimal? totalPrice { get; set; }
        public decimal? totalCost { get; set; }
        public bool? OnOrder { get; set; }
        public bool? reOrd { get; set; }
        public decimal? TotalAmountLeftRec { get; set; }
        public bool? GoodsFullyReceived { get; set; }
        public bool OverriddenPrice { get; set; }
        public long? StockID { get; set; }
        public string? StockName { get; set; }
        public string? FormatTaxCodeValueOneLine { get; set; }
        public string? MeasureName { get; set; }
        public string? Description { get; set; }
        public int? SupplierID { get; set; }
        public string? UnitofMeasureString { get; set; }
        public string? UnitofMeasureStringM { get; set; }
        public int? UnitofMeasureID { get; set; }
        public int? UnitofMeasureType { get; set; }
        public int? UnitofMeasureUnit { get; set; }
        public string? panelID { get; set; } = null;
        public string? stockCode { get; set; } = null;
        public string? stockDescription { get; set; } = null;
        public string? stockName { get; set; } = null;
        /// <summary>
        /// Stored as the int value of StockType.Stock, not as the enum itself.
        /// </summary>
        public int stockType { get; set; } = (int)StockType.Stock;
        public string stockTypeT { get; set; } = ""; 
        public long? BinItemID { get; set; }
        public long? WHBinItemID { get; set; }
        public int? TaxCodeID { get; set; }
        public decimal? TaxCodeValue { get; set; }
        public bool PriceIncludesTax { get; set; }
        public bool IsComplete { get; set; }
        public long? InvoiceItemID { get; set; }
        public long? ChangeOrderItemID { get; set; }
        public string? tempImage { get; set; } = null;
        public long? JobAssetID { get; set; }
        public long? InstallPartAssetID { get; set; }
        public Guid? AssetID { get; set; }
        public bool isVis { get; set; }
        public Guid? BundleGroup { get; set; }
        public bool? BundleParent { get; set; }
        public Guid? TraceGroup { get; set; }
        public bool? TraceParent { get; set; }
        public long WhBinTraceableItemId { get; set; }
        public string? jobName { get; set; }
        public long? jobID { get; set; }
        public string? jobDesc { get; set; }
        public string? jobPhone { get; set; }
        public string? jobAddress { get; set; }
        public string? jobZip { get; set; }
        /// <summary>
        /// A whole-number percentage. Null and 0 are both treated as no wastage by the derived
        /// quantities.
        /// </summary>
        public int? WastagePercentage { get; set; }
        public string? Barcode { get; set; }
        public string? SerialNumber { get; set; }
        public long? TraceBinID { get; set; }
        public bool isPicked { get; set; }
        public bool? IsQuoteRequest { get; set; }
        public bool? AutoConvertToAsset { get; set; }
        public bool? AutoConvertToAssetPart { get; set; }
        public bool isEdit { get; set; }
        public string? editState { get; set; }
        public long? OrderCatID { get; set; }
        public long? ChangeOrderCatID { get; set; }
        public long? InvoiceCatID { get; set; }
        public long? QuoteItemID { get; set; }
        public long tempCatID { get; set; }
        public bool? PrimeCost { get; set; }
        public bool? ProvisionalSum { get; set; }
        public bool? IsTask { get; set; }
        public bool? AppearOnForm { get; set; }
        public long? OriginatingOrderItemID { get; set; }
        public string? itemIndexs { get; set; }
        public bool overrideRender { get; set; }
    }
}
