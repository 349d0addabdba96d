/*
 * Declares asynchronous calls per language that return either a string with an integer or a string
 * alone.
 */
using System;
using System.Threading.Tasks;

namespace mibetix.shared
{
    public interface ITextSpeechServiceInterface
    {
        Task<Tuple<string,int>> textToSpeech(string language);
        Task<string> textToSpeech2(string language);
    }
}
