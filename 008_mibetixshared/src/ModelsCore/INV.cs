/*
 * Holds a flat invoice record: date, status, creator, customer id and name, payment state and
 * payment terms. It also has a set of generic spare fields for text, dates, times, numbers, flags
 * and drop-down choices. It has no navigation properties, so related records are reached only
 * through the raw keys it stores.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class INV
    {
        #region Properties

        public Int64 InvoiceID { get; set; }

        public Nullable<System.DateTime> InvoiceDate { get; set; }

        /// <summary>
        /// Status is a non-nullable int, separate from the nullable byte IStatus further down.
        /// </summary>
        public int Status { get; set; }

        public string CreatedBy { get; set; }

        public string Spare1 { get; set; }

        public string Spare2 { get; set; }

        public string Spare3 { get; set; }

        public string Spare4 { get; set; }

        public string Spare5 { get; set; }

        public Nullable<int> CustomerID { get; set; }
        /// <summary>
        /// IsPaid and AmountReceived are stored independently; nothing in this class keeps one in
        /// line with the other.
        /// </summary>
        public bool IsPaid { get; set; }

        public decimal AmountReceived { get; set; }

        
         public Nullable<bool> IsComplete { get; set; }

        public Nullable<System.DateTime> SpareDate2 { get; set; }

        public Nullable<System.DateTime> SpareDate1 { get; set; }

        public Nullable<System.DateTime> SpareDatetime2 { get; set; }

        public Nullable<System.DateTime> SpareDatetime1 { get; set; }

        public Nullable<System.DateTime> SpareTime1 { get; set; }

        public Nullable<System.DateTime> SpareTime2 { get; set; }

        public Nullable<Int64> SpareNum1 { get; set; }

        public Nullable<Int64> SpareNum2 { get; set; }

        public Nullable<bool> SpareBool1 { get; set; }

        public Nullable<bool> SpareBool2 { get; set; }

        public Nullable<bool> SpareBool3 { get; set; }

        public Nullable<bool> SpareBool4 { get; set; }

        /// <summary>
        /// The drop-down spares hold int values, not text.
        /// </summary>
        public Nullable<int> SpareDropDown1 { get; set; }

        public Nullable<int> SpareDropDown2 { get; set; }

        public Nullable<int> SpareDropDown3 { get; set; }

        public Nullable<int> SpareDropDown4 { get; set; }

        public Nullable<Int64> SpareNum3 { get; set; }

        public Nullable<Int64> SpareNum4 { get; set; }

        public string TaxNumber { get; set; }

        /// <summary>
        /// There are two payment-term day counts: PaymentTermDays is a non-nullable int, and
        /// Pay_term_DueDays further down is nullable and sits next to the text field Pay_term.
        /// </summary>
        public int PaymentTermDays { get; set; }

        public string InvoiceTakenBy { get; set; }

        public string MessageDisplayed { get; set; }

        public Nullable<Int64> PaymentTermID { get; set; }

        public string Pay_term { get; set; }

        public Nullable<int> Pay_term_DueDays { get; set; }

        public string IHN { get; set; }

        public Nullable<bool> InActive { get; set; }

        public string II { get; set; }

        public Nullable<int> ProjectID { get; set; }

        public Nullable<Int64> PaymentTypeID { get; set; }

        public string CustomerName { get; set; }

        public Nullable<byte> IStatus { get; set; }

        /// <summary>
        /// Payments is a single string, not a collection of payment records.
        /// </summary>
        public string Payments { get; set; }

        #endregion Properties
    }
}
