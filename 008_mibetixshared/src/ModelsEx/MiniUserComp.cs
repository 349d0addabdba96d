/*
 * Pairs a company profile ID with a nullable subscription preference flag.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniUserComp
    {
        public long ProfileCompanyID { get; set; }
        public bool? IsMixedTypeOfSubscriptionPreferred { get; set; }
    }
}
