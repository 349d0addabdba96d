// Stand-in for Plugin.Fingerprint (not served here): written from this project's callers.
namespace Plugin.Fingerprint.Abstractions
{
    /// <summary>
    /// How a fingerprint request ended.
    /// </summary>
    public enum FingerprintAuthenticationResultStatus
    {
        Unknown,
        Succeeded,
        Failed,
        NotAvailable
    }
}
