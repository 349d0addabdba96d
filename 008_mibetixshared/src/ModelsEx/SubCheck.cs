/*
 * Bundles a company subscription plan with document storage capacity and usage figures.
 */
namespace mibetix.shared.ModelsEx
{
    public class SubCheck
    {
        public MYSSubscription CompanySubscriptionPlan { get; set; }

        public long? DocStorageCapacity { get; set; }

        public long? TotalUsedStorage { get; set; }
    }
}
