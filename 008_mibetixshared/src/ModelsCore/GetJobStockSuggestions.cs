/*
 * Describes one stock line suggested for purchase to cover a job, carrying stock levels, supplier
 * choices, job and billing addresses, and values derived for display. Requirement works out how
 * much must be ordered from the in-stock, soft-allocated, on-order and minimum-level figures, less
 * quantities already claimed by other suggestions. Those other suggestions only count after
 * SetOtherResults has stored them, so callers must call it before reading Requirement. WorkDate,
 * DeliveryDate, UserDefinedID and ActualSupplierID each pick or compute a value from nullable
 * fields with fixed fallbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace mibetix.shared.ModelsCore
{
    public class GetJobStockSuggestions
    {
        private static string name;

        /// <summary>
        /// Set only through SetOtherResults; Requirement reads it to find other suggestions for the
        /// same stock item, and while it is null no others are counted.
        /// </summary>
        private GetSDStockSuggestions[] results;
        private IEnumerable<GetJobStockSuggestions> results1;

        public string Description { get; set; }
        public long? StockID { get; set; }
        public decimal Quantity { get; set; }

        public decimal? SoftAllocated { get; set; }

        public decimal? InStock { get; set; }
        public decimal? OnOrder { get; set; }

        public string SiteName { get; set; }
        public string CustomerName { get; set; }

        public DateTime? ProposedDate { get; set; }
        public DateTime? ScheduledDate { get; set; }

        public int? DefaultSupplierID { get; set; }
        public string StockSupplierName { get; set; }
        public string JobItemSupplierName { get; set; }
        public int? OverrideSupplierID { get; set; }

        public string WorkToBeDone { get; set; }
        public string WorkDone { get; set; }
        public string ActivityPostalName { get; set; }
        public string ActivityAddress1 { get; set; }
        public string ActivityAddress2 { get; set; }
        public string ActivityAddress3 { get; set; }
        public string ActivityAddress4 { get; set; }
        public string ActivityCity { get; set; }
        public string ActivityState { get; set; }
        public string ActivityCountry { get; set; }
        public string ActivityPostcode { get; set; }
        public long ActivityItemID { get; set; }
        public string UserDefinedReference { get; set; }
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
        public string OverrideBillingPostalName { get; set; }
        public string OverrideBillingAddress1 { get; set; }
        public string OverrideBillingAddress2 { get; set; }
        public string OverrideBillingAddress3 { get; set; }
        public string OverrideBillingAddress4 { get; set; }
        public string OverrideBillingCity { get; set; }
        public string OverrideBillingState { get; set; }
        public string OverrideBillingZipCode { get; set; }
        public string OverrideBillingCountry { get; set; }
        public string AlternateStock1 { get; set; }
        public string AlternateStock2 { get; set; }
        public string AlternateStock3 { get; set; }
        public decimal? OverallMinimumLevel { get; set; }
        public long? PurchaseNominalCodeID { get; set; }
        public decimal? SupplierLeadTimeDays { get; set; }
        public decimal? ReorderQuantity { get; set; }
        public long? BinID { get; set; }
        public bool? IsQuote { get; set; }
        public bool PriceOverride { get; set; }
        public string UnitOfMeasureString { get; set; }
        public int? TaxCodesID { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event into a local before the null check, so the handler that passes the
        /// check is the one invoked.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Non-null form of SoftAllocated, giving 0 when it is unset.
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
        /// Picks a label in order: a non-empty UserDefinedReference wins. Otherwise a negative
        /// ActivityItemID shows "New", zero shows an empty string, and a positive ID such as 1234
        /// shows "1234".
        /// </summary>
        public string UserDefinedID
        {
            get
            {
                if (!string.IsNullOrEmpty(UserDefinedReference))
                    return UserDefinedReference;

                if (ActivityItemID < 0)
                    return "New";

                if (ActivityItemID == 0)
                    return "";

                return ActivityItemID.ToString();
            }
        }

        /// <summary>
        /// Uses ScheduledDate when it is set, else ProposedDate; the result is null if both are
        /// unset.
        /// </summary>
        public DateTime? WorkDate
        {
            get
            {
                if (ScheduledDate == null)
                    return ProposedDate;

                return ScheduledDate;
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
        /// Takes the date part of DateTimeProvider.Now and adds the supplier lead time in days,
        /// which defaults to 7 when unset. A lead time of 2.5 lands at noon two days ahead.
        /// </summary>
        public DateTime DeliveryDate
        {
            get
            {
                decimal leatimetime = SupplierLeadTimeDays == null ? Convert.ToInt32(7) : (decimal)SupplierLeadTimeDays;
                return DateTimeProvider.Now.Date.AddDays(Convert.ToDouble(leatimetime));
            }
        }

        /// <summary>
        /// Treats null stock figures as 0. It subtracts soft-allocated stock and other suggestions'
        /// quantities from in-stock plus on-order, and adds back any gap below OverallMinimumLevel.
        /// A negative result is returned as a positive shortfall, otherwise 0. Example: in stock
        /// 10, soft-allocated 4, on order 2 and others 12 give -4, so 4. With a minimum level of
        /// 15, the gap of 5 is added, giving 1, so 0.
        /// </summary>
        public decimal Requirement
        {
            get
            {
                decimal inStock = InStock == null ? 0 : (decimal)InStock;
                decimal softAllocated = SoftAllocated == null ? 0 : (decimal)SoftAllocated;
                decimal onOrder = OnOrder == null ? 0 : (decimal)OnOrder;

                decimal otherResults = 0;
                if (results != null)
                {
                    // Skips entries equal to this object, then sums Quantity over those sharing
                    // this StockID. A null StockID matches only other null StockIDs.
                    otherResults = results
                       .Where(x => !x.Equals(this) && x.StockID == StockID)
                       .Sum(x => x.Quantity);
                }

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
        /// Prefers OverrideSupplierID, then DefaultSupplierID, and returns null when neither is
        /// set.
        /// </summary>
        public int? ActualSupplierID
        {
            get
            {
                if (OverrideSupplierID != null)
                    return OverrideSupplierID;
                if (DefaultSupplierID != null)
                    return DefaultSupplierID;

                return null;
            }
        }

        /// <summary>
        /// Keeps the given references, so later changes to the array's elements are seen the next
        /// time Requirement is read.
        /// </summary>
        internal void SetOtherResults(GetSDStockSuggestions[] results, IEnumerable<GetJobStockSuggestions> results1)
        {
            this.results = results;
            this.results1 = results1;
        }
    }
}
