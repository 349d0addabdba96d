/*
 * Describes one billing stage, by percentage and/or amount, optionally tied to an order or a sales
 * invoice and marked as a deposit.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public partial class InvoiceEstimateStages
    {
        public int StageID { get; set; }
        public Nullable<int> Percentage { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public string Name { get; set; }
        public Nullable<int> ActivityTypeID { get; set; }
        public Nullable<Int64> OrderID { get; set; }
        public Nullable<Int64> InvoiceID { get; set; }
        public Nullable<bool> Deposit { get; set; }
        public virtual Sales_Invoices Invoice { get; set; }
        public virtual Orders Order { get; set; }
        /// <summary>
        /// TempStageID is a non-nullable Guid, kept alongside the int StageID.
        /// </summary>
        public Guid TempStageID { get; set; }
    }
}
