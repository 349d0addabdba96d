/*
 * Describes a stock item held in a warehouse bin, with its levels, supplier and billing details.
 * It works out a reorder quantity and an expected delivery date from them.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class GetWarehouseBinSuggestions
    {
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public decimal? MinLevel { get; set; }
        public decimal? MaxLevel { get; set; }
        public bool? InActive { get; set; }
        public decimal? ReorderLevel { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? SoftAllocated { get; set; }
        public long BinID { get; set; }
        public long StockID { get; set; }
        public string BinName { get; set; }
        public string WarehouseName { get; set; }
        public long WarehouseID { get; set; }
        public decimal? OnOrder { get; set; }
        public int? TaxCodesID { get; set; }
        public int? DefaultSupplierID { get; set; }
        public long? PurchaseNominalCodeID { get; set; }
        public decimal? SupplierLeadTimeDays { get; set; }
        public decimal? Cost { get; set; }
        public string StockDescription { get; set; }
        public string CustomerName { get; set; }
        public string BillingPostalName { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingAddress3 { get; set; }
        public string BillingAddress4 { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZipCode { get; set; }
        public string BillingCountry { get; set; }
        public string CustomerRef { get; set; }
        public string AlternateStock2 { get; set; }
        public string AlternateStock3 { get; set; }
        public string AlternateStock1 { get; set; }

        /// <summary>
        /// Available stock is Quantity minus SoftAllocated plus OnOrder, with nulls taken as 0. At
        /// or below ReorderLevel, the result orders one unit past that level: Quantity 5,
        /// soft-allocated 2 and on order 1 give 4, and ReorderLevel 6 gives 6 + 1 - 4 = 3. A null
        /// ReorderLevel makes the comparison false, so the result is 0.
        /// </summary>
        public decimal Requirement
        {
            get
            {
                decimal quantity = Quantity ?? 0;
                decimal softAllocated = SoftAllocated ?? 0;
                decimal onOrder = OnOrder ?? 0;
                decimal availableStock = quantity - softAllocated + onOrder;
                if (availableStock <= ReorderLevel)
                    return (decimal)ReorderLevel + 1 - availableStock;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Date part of DateTimeProvider.Now plus the lead time, 7 days when unset. Though typed as
        /// nullable, it always has a value.
        /// </summary>
        public DateTime? DeliveryDate
        {
            get
            {
                decimal leatimetime = SupplierLeadTimeDays == null ? Convert.ToInt32(7) : (decimal)SupplierLeadTimeDays;
                return DateTimeProvider.Now.Date.AddDays(Convert.ToDouble(leatimetime));
            }

        }
    }
}
