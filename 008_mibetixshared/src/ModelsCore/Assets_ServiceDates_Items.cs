/*
 * A priced line on an asset service schedule, shaped like Assets_Parts_ServiceDates_Items but with
 * its own key names and pointing at AssetScheduleID and an Assets_ServiceDates reference.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public partial class Assets_ServiceDates_Items
    {
        public long AssetSDItemID { get; set; }
        public long AssetScheduleID { get; set; }
        public Nullable<long> StockID { get; set; }
        public decimal ItemPrice { get; set; }
        public bool PriceOverride { get; set; }
        public decimal Quantity { get; set; }
        public string Description { get; set; }
        public Nullable<int> TaxCodesID { get; set; }
        public Nullable<long> BinID { get; set; }
        /// <summary>
        /// IsExpensesItem is nullable, so a row can hold true, false or no value at all.
        /// </summary>
        public Nullable<bool> IsExpensesItem { get; set; }
    
        public virtual Assets_ServiceDates AssetSchedule { get; set; }
        public virtual Warehouse_BinItems Bin { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual TaxCodes TaxCodes { get; set; }
    }
}
