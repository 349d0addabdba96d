// Stand-in for Plugin.Fingerprint (not served here): written from this project's callers.
namespace Plugin.Fingerprint.Abstractions
{
    /// <summary>
    /// The outcome of a fingerprint request.
    /// </summary>
    public class FingerprintAuthenticationResult
    {
        public FingerprintAuthenticationResultStatus Status { get; set; }

        /// <summary>
        /// Why the request did not succeed; empty when it did.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;

        public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;
    }
}
