/*
 * Carries a list of estimate stages together with an order ID and an invoice ID.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsCore
{
    public class invstageData
    {
        public List<InvoiceEstimateStages> stages { get; set; }
        public long orderID { get; set; }
        public long invoiceID { get; set; }
    }
}
