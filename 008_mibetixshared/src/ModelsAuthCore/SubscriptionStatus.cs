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
        public const int Forever = 2;
    }
}
