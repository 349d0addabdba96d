/*
 * Data shapes for exchanging prompts and replies with a text service, plus three helpers for the
 * data passed through them. Requests carry either one prompt string or a list of role and content
 * messages; replies carry a list of choices and token usage. The remaining classes hold trades,
 * materials, sizes, quantities, markup and image descriptions. Property names stand in lowercase
 * as written, so a serializer that keys on member names emits them unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using mibetix.shared.ModelsEx;
using static mibetix.shared.ModelsCore.AIDataObjects;

namespace mibetix.shared.ModelsCore;
public static class AIDataObjects
{
	public static string FirstCharToUpper(string input)
	{
		// Null raises ArgumentNullException and empty raises ArgumentException; otherwise "hello"
		// becomes "Hello" with the rest left unchanged, using the current culture's upper case.
		if (input is null) throw new ArgumentNullException(nameof(input));
		if (input == "") throw new ArgumentException($"{nameof(input)} cannot be empty", nameof(input));
		return input[0].ToString().ToUpper() + input.Substring(1);
	}
	public static string SanitizeReceivedJson(string uglyJson)
	{
		var message = new StringBuilder(uglyJson);
		// The verbatim "\" is one backslash, so each replacement removes a backslash that precedes
		// a real tab, newline or carriage return, not the two-character escape text such as \n.
		message.Replace(@"\" + "\t", "\t");
		message.Replace(@"\" + "\n", "\n");
		message.Replace(@"\" + "\r", "\r");
		return message.ToString();
	}
	public static IEnumerable<List<T>> SplitList<T>(List<T> locations, int nSize = 30)
	{
		// Yields chunks of nSize items in order, the last one shorter: 65 items with the default
		// 30 give 30, 30 and 5, and an empty list yields nothing. Chunks are produced lazily and
		// Count is read on each step.
		for (var i = 0; i < locations.Count; i += nSize)
		{
			yield return locations.GetRange(i, Math.Min(nSize, locations.Count - i));
		}
	}
	/// <summary>
	/// Request with a single prompt string and sampling settings.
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
	/// Request that sends a conversation as a list of message entries instead of one prompt.
	/// </summary>
	public class GPT4Request
	{
		public string model { get; set; }
		public List<message> messages { get; set; }
		public double temperature { get; set; }
		public int max_tokens { get; set; }
		public double top_p { get; set; }
		public double frequency_penalty { get; set; }
		public double presence_penalty { get; set; }
	}
	/// <summary>
	/// One conversation entry: a role and its text.
	/// </summary>
	public class message
	{
		public string role { get; set; }
		public string content { get; set; }
	}
	/// <summary>
	/// Reply choice carrying plain text; ChoiceGPT4 carries a message instead.
	/// </summary>
	public class Choice
	{
		public string text { get; set; }
		public int index { get; set; }
		public object logprobs { get; set; }
		public string finish_reason { get; set; }
	}
	public class ChoiceGPT4
	{
		public message message { get; set; }
		public int index { get; set; }
		public object logprobs { get; set; }
		public string finish_reason { get; set; }
	}
	/// <summary>
	/// Token counts reported with a reply.
	/// </summary>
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
		/// The @ prefix lets the C# keyword object serve as a property name, so it maps to a field
		/// called object.
		/// </summary>
		public string @object { get; set; }
		public int created { get; set; }
		public string model { get; set; }
		public List<Choice> choices { get; set; }
		public Usage usage { get; set; }
	}
	/// <summary>
	/// Same reply shape as RootObject, but its choices hold messages.
	/// </summary>
	public class RootObjectGPT4
	{
		public string id { get; set; }
		public string @object { get; set; }
		public int created { get; set; }
		public string model { get; set; }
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
		public string name { get; set; }
		public decimal quan { get; set; }
		public bool use { get; set; }
	}
	/// <summary>
	/// Same members as preMaterialsAI, yet a separate type, so one cannot be passed where the other
	/// is expected.
	/// </summary>
	public class coreMaterialsAI
	{
		public string name { get; set; }
		public decimal quan { get; set; }
		public bool use { get; set; }
	}
	/// <summary>
	/// streamContent holds raw image bytes, while imageDescToPush carries image data as Base64
	/// text.
	/// </summary>
	public class coreImagesAI
	{
		public string name { get; set; }
		public bool use { get; set; }
		public byte[] streamContent { get; set; }
	}	
	/// <summary>
	/// measurement, height and depth are nullable, so an absent value stays distinct from zero.
	/// </summary>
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
	public class isContMeasureReq
	{
		public bool requiresMeasure { get; set; }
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
		public mibetix.shared.ModelsEx.MiniBrowseStock ministock { get; set; }
	}
	public class materialReqRet
	{
		public string material { get; set; }
		public int? unit { get; set; }
	}
	public class markupReq
	{
		public int margin { get; set; }
	}
	/// <summary>
	/// Groups the material entries listed under one trade name.
	/// </summary>
	public class tradesToPop
	{
		public string name { get; set; }
		public List<materialReq> materials { get; set; }
	}
	public class imageDescToPop
	{
		public string desc { get; set; }
		/// <summary>
		/// summary starts as an empty string, so it is not null unless set to null.
		/// </summary>
		public string summary { get; set; } = "";
	}
	public class imageDescToPush
	{
		public string fileName { get; set; }
		public string base64Data { get; set; }
	}
	public class quansToPop
	{
		public string name { get; set; }
		public decimal quant { get; set; }
	}
}
