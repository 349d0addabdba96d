/*
 * Holds an order ID, an optional ready-to-post flag, three line-item flags, and gross and cost
 * amounts as decimals.
 */
namespace mibetix.shared.ModelsCore
{
    public class orderInvoiceToPost
    {
        public long orderID { get; set; }
        public bool? invoiceReadyToPost { get; set; }
        public bool oneLItem { get; set; }
        public bool allLItem { get; set; }
        public bool categoryLItem { get; set; }
        public decimal gross { get; set; }
        public decimal cost { get; set; }
    }
}
