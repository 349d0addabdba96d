/*
 * Holds static helpers that capitalise a string's first letter, strip a backslash placed before a
 * raw tab, newline or carriage return, and split a list into fixed-size chunks. It also nests
 * plain classes whose lowercase and snake_case property names mirror the JSON bodies of AI calls.
 * A text request sends one flat prompt string. A chat request with images nests messages, then
 * content parts, then urls. On the reply side, RootObject's choices carry plain text, while
 * RootObjectGPT4's choices carry a messageret whose content is one string. The rest are small
 * trade, material, size, markup and quantity records.
 */
using mibetix.shared.ModelsEx;

namespace mibetix.shared.ModelsCore
{
    public static class AIDataObjectsImage
    {
        /// <summary>
        /// Null throws ArgumentNullException and "" throws ArgumentException. Otherwise the first
        /// character is upper-cased with the current culture and the rest is kept, so "roof" gives
        /// "Roof" and "a" gives "A", because Substring(1) of a one-character string is "".
        /// </summary>
        public static string FirstCharToUpper(string input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            switch (input)
            {
                case "":
                    throw new ArgumentException($"{nameof(input)} cannot be empty", nameof(input));
                default:
                    return input[0].ToString().ToUpper() + input.Substring(1);          
            }
        }

        /// <summary>
        /// Each pattern is a backslash followed by a real control character, not the two-character
        /// escape text, so only the backslash is removed. The three replacements are independent,
        /// so their order does not matter. A null input builds an empty builder and returns "".
        /// </summary>
        public static string SanitizeReceivedJson(string uglyJson)
        {

            System.Text.StringBuilder builder = new System.Text.StringBuilder(uglyJson);

            builder.Replace(@"\" + "\t", "\t");
            builder.Replace(@"\" + "\n", "\n");
            builder.Replace(@"\" + "\r", "\r");
       
            return builder.ToString();
        }


        /// <summary>
        /// The loop is a lazy iterator that reads Count on each pass, so a change to the list
        /// between chunks affects the later chunks. With 65 items and nSize 30, it yields 30, 30
        /// and then Math.Min(30, 5) = 5. An empty list yields nothing. nSize must be positive,
        /// because i advances by nSize.
        /// </summary>
        public static IEnumerable<List<T>> SplitList<T>(List<T> locations, int nSize = 30)
        {
            for (int i = 0; i < locations.Count; i += nSize)
            {
                yield return locations.GetRange(i, Math.Min(nSize, locations.Count - i));
            }
        }

        /// <summary>
        /// Completion request: the whole input is the single prompt string, followed by the
        /// sampling settings.
        /// </summary>
        public class TextDavinciRequest
        {
            public string model { get; set; }
            public string prompt { get; set; }
            public double temperature { get; set; }
            public int max_tokens { get; set; }
            public double top_p { get; set; }
            public double frequency_penalty { get; set; }
            public double presence_penalty { get; set; }
        }

        /// <summary>
        /// Same settings as TextDavinciRequest, but the input is a list of messages instead of a
        /// prompt.
        /// </summary>
        public class GPT4RequestImage
        {
            public string model { get; set; }
            public List<message> messages { get; set; }
            public double temperature { get; set; }
            public int max_tokens { get; set; }
            public double top_p { get; set; }
            public double frequency_penalty { get; set; }
            public double presence_penalty { get; set; }
        }

        public class message
        {
            public string role { get; set; }
            /// <summary>
            /// Each message holds a list of parts, so one message can carry several text and image
            /// entries.
            /// </summary>
            public List<content> content { get; set; }
        }

        public class content
        {
            public string type { get; set; }
            public string text { get; set; }
            /// <summary>
            /// Has both text and image_url, so one class serves both kinds of part, with type as a
            /// free string beside them.
            /// </summary>
            public urls image_url { get; set; }
        }

        public class urls
        {
            /// <summary>
            /// Wrapping the URL in its own object nests it one level down under image_url in the
            /// JSON.
            /// </summary>
            public string url { get; set; }
        }

        // Data Classes to convert Json response of AI to C# types

        public class Choice
        {
            /// <summary>
            /// On the completion reply, the generated output is this plain text field.
            /// </summary>
            public string text { get; set; }
            public int index { get; set; }
            public object logprobs { get; set; }
            public string finish_reason { get; set; }
        }

        public class ChoiceGPT4
        {
            /// <summary>
            /// Here the output arrives as a role and content message, not as a text field.
            /// </summary>
            public messageret message { get; set; }
            public int index { get; set; }
            public object logprobs { get; set; }
            public string finish_reason { get; set; }
        }

        public class messageret
        {
            public string role { get; set; }
            /// <summary>
            /// A single string, unlike the request-side message, whose content is a list of parts.
            /// </summary>
            public string content { get; set; }
        }

        public class Usage
        {
            public int prompt_tokens { get; set; }
            public int completion_tokens { get; set; }
            public int total_tokens { get; set; }
        }

        public class RootObject
        {
            public string id { get; set; }
            /// <summary>
            /// The @ prefix allows the keyword "object" as a property name.
            /// </summary>
            public string @object { get; set; }
            public int created { get; set; }
            public string model { get; set; }
            public List<Choice> choices { get; set; }
            public Usage usage { get; set; }
        }

        public class RootObjectGPT4
        {
            public string id { get; set; }
            public string @object { get; set; }
            public int created { get; set; }
            public string model { get; set; }
            /// <summary>
            /// Same envelope as RootObject, with only the choice type differing.
            /// </summary>
            public List<ChoiceGPT4> choices { get; set; }
            public Usage usage { get; set; }
        }

        public class tradesList
        {
            public string name { get; set; }
            public string location { get; set; }
            public string email { get; set; }
        }

        public class tradesReq
        {
            public string trade { get; set; }
            public string role { get; set; }
            public bool tasks { get; set; }
            public bool tools { get; set; }
            public bool use { get; set; }
        }

        public class preMaterialsAI
        {       
            public string name{ get; set; }
            public decimal quan { get; set; }
            public bool use { get; set; }
        }

        public class coreMaterialsAI
        {
            public string name { get; set; }
            public decimal quan { get; set; }
            public bool use { get; set; }
        }

        public class sizesReq
        {
            public string areaName { get; set; }
            public int unit { get; set; }
            public int hasheightdepth { get; set; }
            public decimal? measurement { get; set; }
            public decimal? height { get; set; }
            public decimal? depth { get; set; }
        }

        public class isQuantReq
        {
            public bool requiresQuanS { get; set; }
        }

        public class materialReq
        {
            public string material { get; set; }
            public string productname { get; set; }
            public int unit { get; set; }
            public decimal quan { get; set; }
            public decimal cost { get; set; }
            public decimal coverage { get; set; }
            public List<string> tasks { get; set; }
            /// <summary>
            /// Attaches a stock entry to the requested material.
            /// </summary>
            public MiniBrowseStock ministock { get; set; }

        }

        public class materialReqRet
        {
            public string material { get; set; }
            /// <summary>
            /// Nullable here, unlike the int unit on materialReq, so a reply may leave it absent.
            /// </summary>
            public int? unit { get; set; }
        }

        public class markupReq
        {
            public int margin { get; set; }
        }

        public class tradesToPop
        {
            public string name { get; set; }
            public List<materialReq> materials { get; set; }
        }

        public class quansToPop
        {
            public string name { get; set; }
            public decimal quant { get; set; }
        }

    }
}
