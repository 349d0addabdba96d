/*
 * A request payload pairing a company and its quick-estimate selections with a company ID and an
 * originating order item ID.
 */
using System.Collections.Generic;

namespace mibetix.shared.ModelsEx
{
    public class reopenCrossDbReq
    {
        public ModelsAuthCore.Companies c { get; set; }
        public List<ModelsCore.QuickEstimateItemSelection> qes { get; set; }
        public long compID { get; set; }
        public long originatingorderitemID { get; set; }
    }
}
