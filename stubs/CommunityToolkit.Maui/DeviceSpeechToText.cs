// Stand-in for CommunityToolkit.Maui (not served here): written from this project's callers.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace CommunityToolkit.Maui.Media
{
    /// <summary>
    /// Speech recognition on this machine. It has no microphone and no speech recognizer, so no
    /// permission is granted and listening ends unsuccessfully.
    /// </summary>
    internal sealed class DeviceSpeechToText : ISpeechToText
    {
        public Task<bool> RequestPermissions(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // No microphone is present to grant.
            return Task.FromResult(false);
        }

        public Task<SpeechToTextResult> ListenAsync(CultureInfo culture, IProgress<string> recognitionResult, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var error = new InvalidOperationException("No speech recognizer on this device for " + culture?.Name + ".");
            return Task.FromResult(new SpeechToTextResult(null, error));
        }
    }
}
