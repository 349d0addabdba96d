/*
 * A request payload carrying a company, quick-estimate selections, company and originating order
 * item IDs, an order ID, request notes and a selling total held as a string.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsEx
{
    public class submitCrossDbReq
    {
        public ModelsAuthCore.Companies c { get; set; }
        public List<ModelsCore.QuickEstimateItemSelection> qes { get; set; }
        public long compID { get; set; }
        public long originatingorderitemID { get; set; }

        public string SellingTotal { get; set; }
        public long orderID { get; set; }
        public string reqNotes { get; set; }
    }
}
