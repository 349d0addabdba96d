/*
 * Holds one payment stage of an estimate or invoice: a name, an optional percentage and amount,
 * optional links to an activity type, order or invoice, and a deposit flag.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniInvoiceEstimateStages
    {
        public int StageID { get; set; }
        /// <summary>
        /// Percentage and Amount are both optional and independent; nothing here fills one from the
        /// other.
        /// </summary>
        public int? Percentage { get; set; }
        public decimal? Amount { get; set; }
        public string Name { get; set; }

        public int? ActivityTypeID { get; set; }

        public long? OrderID { get; set; }

        public long? InvoiceID { get; set; }

        public bool Deposit { get; set; }
    }
}
