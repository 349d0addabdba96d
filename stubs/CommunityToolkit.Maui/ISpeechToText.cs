// Stand-in for CommunityToolkit.Maui (not served here): written from this project's callers.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace CommunityToolkit.Maui.Media
{
    /// <summary>
    /// Turns what the user says into text.
    /// </summary>
    public interface ISpeechToText
    {
        /// <summary>
        /// Asks for the microphone and speech permissions; true when they are granted.
        /// </summary>
        Task<bool> RequestPermissions(CancellationToken cancellationToken);

        /// <summary>
        /// Listens in the given language until the speaker stops, reporting partial text as it comes.
        /// </summary>
        Task<SpeechToTextResult> ListenAsync(CultureInfo culture, IProgress<string> recognitionResult, CancellationToken cancellationToken);
    }
}
