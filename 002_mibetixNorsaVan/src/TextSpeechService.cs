/*
 * Uses CommunityToolkit.Maui's SpeechToText to capture one spoken phrase in a culture named by the
 * caller. Each method first requests microphone and speech permission, which may show a prompt,
 * and then listens once. textToSpeech reports the outcome as a tuple: the text with 1, or a
 * message with -1. textToSpeech2 returns a single string, prefixed on success and a bare message
 * on failure.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using CommunityToolkit.Maui.Media;
using mibetix.shared;

namespace mibetix.NorsaVan
{

    public class TextSpeechService : ITextSpeechServiceInterface
    {
        public async Task<Tuple<string, int>> textToSpeech(string language)
        {
            try
            {
                // A default CancellationToken can never be cancelled, so listening ends only when
                // the recognizer finishes or fails.
                var token = new CancellationToken();
                // if permissions are not here then there will be a pop-up
                var isGranted = await SpeechToText.Default.RequestPermissions(token);
                if (!isGranted)
                {
                    // The second item is the status: -1 means the first item is a message, not
                    // recognized speech.
                    return new Tuple<string, int>("Permission not granted", -1);
                }

                string RecognitionText = "";
                // GetCultureInfo throws for an unknown or null name, for example "xx-NOPE". The
                // catch below turns that into the exception message with -1.
                var recognitionResult = await SpeechToText.Default.ListenAsync(
                                CultureInfo.GetCultureInfo(language),
                                 new Progress<string>(partialText =>
                                {
                                    // Builds a running transcript with a trailing space per
                                    // partial result; on success it is replaced by the final text.
                                    RecognitionText += partialText + " ";
                                    // Handle streaming
                                }), token);
                if (recognitionResult.IsSuccessful)
                {
                    RecognitionText = recognitionResult.Text;
                    return new Tuple<string, int>(RecognitionText, 1);
                }
                else
                {
                    // Exception can be tracked from this too
                    return new Tuple<string, int>(recognitionResult.Exception?.Message ?? "Unable to recognize speech", -1);

                }
            }
            catch (Exception ex)
            {
                // Any thrown exception, including one from the permission request, becomes its
                // message paired with -1.
                return new Tuple<string, int>(ex.Message, -1);
            }
        }


        public async Task<string> textToSpeech2(string language)
        {
            try
            {
                var token = new CancellationToken();
                // if permissions are not here then there will be a pop-up
                var isGranted = await SpeechToText.Default.RequestPermissions(token);
                if (!isGranted)
                {
                    return "Permission not granted";
                }

                // An empty Progress instance discards partial results; only the final text is
                // used.
                var recognitionResult = await SpeechToText.Default.ListenAsync(
                                CultureInfo.GetCultureInfo(language),
                                 new Progress<string>(), token);


                // will throw if non-successful
                recognitionResult.EnsureSuccess();

                // A result of "hello" returns "RecognizedText: hello"; callers tell success from
                // failure by this prefix.
                return "RecognizedText: " + recognitionResult.Text;
            }
            catch (Exception ex)
            {

                // Failures return only the exception message, with no marker separating them from
                // recognized text.
                return ex.Message;
            }
        }


    }



}
