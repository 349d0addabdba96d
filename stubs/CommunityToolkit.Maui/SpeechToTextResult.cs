// Stand-in for CommunityToolkit.Maui (not served here): written from this project's callers.
using System;

namespace CommunityToolkit.Maui.Media
{
    /// <summary>
    /// The text heard, or the exception that stopped listening.
    /// </summary>
    public class SpeechToTextResult
    {
        public SpeechToTextResult(string text, Exception exception)
        {
            Text = text;
            Exception = exception;
        }

        public string Text { get; }
        public Exception Exception { get; }
        public bool IsSuccessful => Exception == null;

        /// <summary>
        /// Throws the exception that stopped listening, if any.
        /// </summary>
        public void EnsureSuccess()
        {
            if (!IsSuccessful)
            {
                throw Exception;
            }
        }
    }
}
