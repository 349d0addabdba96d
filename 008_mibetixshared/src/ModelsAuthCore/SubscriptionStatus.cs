namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Values of Companies.SubscriptionStatus that the pages name. 0 is a company on its trial (no subscription), which the
    /// trial checks elsewhere compare as 0; 1 is a paid subscription. Forever is a free plan with no end date, for which the
    /// lists offer an Upgrade.
    /// </summary>
    public static class SubscriptionStatus
    {
        public const int Trialling = 0;
        /// <summary>
        /// The status under which the list pages ask for a subscription before the column chooser opens (the
        /// supplier and purchase order lists test SubscriptionStatus 0 for the same message).
        /// </summary>
        public const int S_Sub_Required = 0;
        public const int Forever = 2;
        /// <summary>A company whose payments have been stopped; the quote request page then offers no saved contractors.</summary>
        public const int Disabled_Payments = 3;
        /// <summary>A company whose trial has ended without a subscription; the estimate pages then send no quotes.</summary>
        public const int TrialExpired = 4;
    }
}
