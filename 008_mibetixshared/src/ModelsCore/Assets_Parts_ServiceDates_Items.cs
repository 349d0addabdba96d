/*
 * One priced line on an asset-part service schedule: AssetPartScheduleID is a required long, while
 * the stock, tax code, bin and expense flag are all optional.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_Parts_ServiceDates_Items
    {
        public long AssetPartSDItemID { get; set; }
        public long AssetPartScheduleID { get; set; }
        public Nullable<long> StockID { get; set; }
        /// <summary>
        /// ItemPrice and Quantity are non-nullable decimals, so every line carries both and an
        /// unset one reads as 0.
        /// </summary>
        public decimal ItemPrice { get; set; }
        public bool PriceOverride { get; set; }
        public decimal Quantity { get; set; }
        public string Description { get; set; }
        public Nullable<int> TaxCodesID { get; set; }
        public Nullable<long> BinID { get; set; }
        public Nullable<bool> IsExpensesItem { get; set; }
    
        public virtual Assets_Parts_ServiceDates AssetPartSchedule { get; set; }
        public virtual Warehouse_BinItems Bin { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual TaxCodes TaxCodes { get; set; }
    }
}
