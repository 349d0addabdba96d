// Stand-in for Plugin.Fingerprint (not served here): written from this project's callers.
using System.Threading.Tasks;

namespace Plugin.Fingerprint.Abstractions
{
    /// <summary>
    /// The device's biometric check.
    /// </summary>
    public interface IFingerprint
    {
        /// <summary>
        /// Whether the device can check a fingerprint.
        /// </summary>
        Task<bool> IsAvailableAsync();

        /// <summary>
        /// Asks the user to confirm with a fingerprint, showing the request's title and reason.
        /// </summary>
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig);
    }
}
