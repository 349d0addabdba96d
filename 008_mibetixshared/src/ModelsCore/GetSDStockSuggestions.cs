/*
 * Describes one stock line suggested for purchase to cover a customer schedule entry, with stock
 * levels, supplier data and billing address fields. Requirement computes the shortfall to order
 * from the stock figures and from the quantities of other suggestions stored by SetOtherResults,
 * which must be called first for those to count. UserDefinedID labels the line from
 * CustomerScheduleID, and FullSiteAddress joins the billing address into one string. WorkDate,
 * DeliveryDate, SuggestionType and WorkToBeDone give fixed or derived values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace mibetix.shared.ModelsCore
{
    public class GetSDStockSuggestions
    {
        private static string name;

        /// <summary>
        /// Filled by SetOtherResults; while it is null, Requirement adds nothing for other
        /// suggestions.
        /// </summary>
        private GetSDStockSuggestions[] results;
        private IEnumerable<GetJobStockSuggestions> results1;

        public string Description { get; set; }
        public long? StockID { get; set; }
        public decimal Quantity { get; set; }
        public decimal? SoftAllocated { get; set; }
        public decimal? OnOrder { get; set; }
        public decimal? InStock { get; set; }
        public string CustomerName { get; set; }
        public DateTime ScheduleDate { get; set; }
        public int? DefaultSupplierID { get; set; }
        public string StockSupplierName { get; set; }
        public string JobItemSupplierName { get; set; }
        public long? ActivityItemID { get; set; }
        public decimal? Cost { get; set; }
        public string StockCode { get; set; }
        public string BillingPostalName { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingAddress3 { get; set; }
        public string BillingAddress4 { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZipCode { get; set; }
        public string BillingCountry { get; set; }
        public string AlternateStock1 { get; set; }
        public string AlternateStock2 { get; set; }
        public string AlternateStock3 { get; set; }
        public decimal? OverallMinimumLevel { get; set; }
        public long? PurchaseNominalCodeID { get; set; }
        public decimal? SupplierLeadTimeDays { get; set; }
        public decimal? ReorderQuantity { get; set; }
        public long CustomerScheduleID { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Non-null form of SoftAllocated, 0 when unset.
        /// </summary>
        public decimal SoftAllocated1
        {
            get
            {
                if (SoftAllocated == null)
                    return 0;
                return (decimal)SoftAllocated;
            }
        }

        /// <summary>
        /// Takes in-stock minus soft-allocated plus on-order, less the other suggestions'
        /// quantities, and tops this up by any gap below OverallMinimumLevel. It reports a positive
        /// shortfall only when the total is negative. Example: in stock 3, soft-allocated 1, on
        /// order 0 and others 5 give -3, so 3.
        /// </summary>
        public decimal Requirement
        {
            get
            {
                decimal inStock = InStock == null ? 0 : (decimal)InStock;
                decimal softAllocated = SoftAllocated == null ? 0 : (decimal)SoftAllocated;

                decimal otherResults = 0;
                if (results != null)
                {
                    // Sums Quantity over every entry with the same StockID, skipping none, so if
                    // this object is in the array its own Quantity is included.
                    otherResults = results
                       .Where(x => x.StockID == StockID)
                       .Sum(x => x.Quantity);
                }

                decimal onOrder = OnOrder == null ? 0 : (decimal)OnOrder;
                decimal _local_currentStock = inStock;
                decimal _local_availableStock = _local_currentStock - softAllocated + onOrder - otherResults;
                if (OverallMinimumLevel != null)
                {
                    if (OverallMinimumLevel > _local_currentStock)
                        _local_availableStock += ((decimal)OverallMinimumLevel - _local_currentStock);
                }
                if (_local_availableStock < 0)
                    return _local_availableStock * -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// A negative CustomerScheduleID shows "New", zero shows an empty string, and any other
        /// value shows its digits, such as 57 giving "57".
        /// </summary>
        public string UserDefinedID
        {
            get
            {
                if (CustomerScheduleID < 0)
                    return "New";

                if (CustomerScheduleID == 0)
                    return "";

                return CustomerScheduleID.ToString();
            }
        }

        /// <summary>
        /// Wraps the non-nullable ScheduleDate, so it never returns null.
        /// </summary>
        public DateTime? WorkDate
        {
            get
            {
                return ScheduleDate;
            }
        }

        /// <summary>
        /// Date part of DateTimeProvider.Now plus SupplierLeadTimeDays, or plus 7 days when that is
        /// null.
        /// </summary>
        public DateTime DeliveryDate
        {
            get
            {
                decimal leatimetime = SupplierLeadTimeDays == null ? Convert.ToInt32(7) : (decimal)SupplierLeadTimeDays;
                return DateTimeProvider.Now.Date.AddDays(Convert.ToDouble(leatimetime));
            }
        }

        public string SuggestionType
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Appends each non-empty billing part followed by ", ", then trims the trailing space and
        /// comma. For example, postal name "Unit 4" and city "Leeds" alone give "Unit 4, Leeds",
        /// and all parts empty give an empty string.
        /// </summary>
        public string FullSiteAddress
        {
            get
            {
                return ((string.IsNullOrEmpty(BillingPostalName) ? "" : BillingPostalName + ", ")
                    + (string.IsNullOrEmpty(BillingAddress1) ? "" : BillingAddress1 + ", ")
                    + (string.IsNullOrEmpty(BillingAddress2) ? "" : BillingAddress2 + ", ")
                    + (string.IsNullOrEmpty(BillingAddress3) ? "" : BillingAddress3 + ", ")
                    + (string.IsNullOrEmpty(BillingAddress4) ? "" : BillingAddress4 + ", ")
                    + (string.IsNullOrEmpty(BillingCity) ? "" : BillingCity + ", ")
                    + (string.IsNullOrEmpty(BillingState) ? "" : BillingState + ", ")
                    + (string.IsNullOrEmpty(BillingZipCode) ? "" : BillingZipCode + ", ")
                    + (string.IsNullOrEmpty(BillingCountry) ? "" : BillingCountry + ", ")).Trim().TrimEnd(',');
            }
        }

        /// <summary>
        /// Always empty for schedule suggestions.
        /// </summary>
        public string WorkToBeDone
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Stores the sibling suggestion lists by reference, and Requirement reads them on each
        /// access.
        /// </summary>
        internal void SetOtherResults(GetSDStockSuggestions[] results, IEnumerable<GetJobStockSuggestions> results1)
        {
            this.results = results;
            this.results1 = results1;
        }

        public bool PriceOverride { get; set; }
        public TaxCodes TaxCode { get; set; }
        public string UnitOfMeasureString { get; set; }
    }
}
