// Stand-in for Plugin.Fingerprint (not served here): written from this project's callers.
using System;
using System.Threading.Tasks;
using Android.App;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    /// <summary>
    /// The fingerprint check of this machine. It has no fingerprint sensor, so the check is not available
    /// and no request is authenticated.
    /// </summary>
    internal sealed class DeviceFingerprint : IFingerprint
    {
        /// <summary>
        /// The activity a prompt would be shown in.
        /// </summary>
        internal Func<Activity> ActivityResolver { get; set; }

        public Task<bool> IsAvailableAsync()
        {
            // No fingerprint sensor is present on this machine.
            return Task.FromResult(false);
        }

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig)
        {
            return Task.FromResult(new FingerprintAuthenticationResult
            {
                Status = FingerprintAuthenticationResultStatus.NotAvailable,
                ErrorMessage = "No fingerprint sensor on this device."
            });
        }
    }
}
