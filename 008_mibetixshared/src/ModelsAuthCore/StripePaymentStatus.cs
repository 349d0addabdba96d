namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// The values of a company's SubscriptionStatus that the pages test for: 0 is a company without an active
    /// subscription.
    /// </summary>
    public static class StripePaymentStatus
    {
        public const int Inactive = 0;
    }
}
