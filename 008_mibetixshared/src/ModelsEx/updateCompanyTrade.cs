/*
 * Pairs a trade name with a company ID for an update request.
 */
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.ModelsEx
{
    public class updateCompanyTrade
    {
        public string tradeName { get; set; }
        public long companyID { get; set; }
    }
}
