/*
 * Carries a company object together with a company ID and an originating order item ID.
 */
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsEx
{
    public class setStatusOfRequestCrossData
    {
        public Companies thiscomp { get; set; }
        public long compID { get; set; }
        public long originatingorderitemID { get; set; }
    }
}
