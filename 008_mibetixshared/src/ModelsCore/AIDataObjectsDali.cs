/*
 * Counterpart of AIDataObjects with the same three helpers and most of the same data shapes,
 * extended with a prompt-and-size request, messages whose content is a list of text or image-url
 * parts, and a reply listing urls with a revised prompt. Being nested in a different static class,
 * message, Choice and the rest here are distinct types from their AIDataObjects namesakes, so code
 * importing both with using static must qualify them.
 */
using static mibetix.shared.ModelsCore.AIDataObjectsDali;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsEx;
using System;

namespace mibetix.shared.ModelsCore;
public static class AIDataObjectsDali
{	
	/// <summary>
	/// Same rules as AIDataObjects.FirstCharToUpper: null and empty input throw, otherwise only the
	/// first character is upper-cased.
	/// </summary>
	public static string FirstCharToUpper(string input)
	{
		if (input is null) throw new ArgumentNullException(nameof(input));
		if (input == "") throw new ArgumentException($"{nameof(input)} cannot be empty", nameof(input));
		return input[0].ToString().ToUpper() + input.Substring(1);
	}
	/// <summary>
	/// Removes a backslash that sits before a real tab, newline or carriage return.
	/// </summary>
	public static string SanitizeReceivedJson(string uglyJson)
	{
		var message = new StringBuilder(uglyJson);
		message.Replace(@"\" + "\t", "\t");
		message.Replace(@"\" + "\n", "\n");
		message.Replace(@"\" + "\r", "\r");
		return message.ToString();
	}
	/// <summary>
	/// Lazily yields consecutive chunks of at most nSize items; 65 items give 30, 30 and 5.
	/// </summary>
	public static IEnumerable<List<T>> SplitList<T>(List<T> locations, int nSize = 30)
	{
		for (var i = 0; i < locations.Count; i += nSize)
		{
			yield return locations.GetRange(i, Math.Min(nSize, locations.Count - i));
		}
	}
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
	/// Request with a single prompt and a size string, unlike the message list in
	/// AIDataObjects.GPT4Request.
	/// </summary>
	public class GPT4RequestDali
	{
		public string model { get; set; }
		public string prompt { get; set; }
		public int n { get; set; }
		public string size { get; set; }
	}
	/// <summary>
	/// Unlike AIDataObjects.message, content is a list of parts, so one entry can hold several
	/// pieces.
	/// </summary>
	public class message
	{
		public string role { get; set; }
		public List<content> content { get; set; }
	}
	/// <summary>
	/// One content part: a type tag with text and an image_url wrapper around a url string.
	/// </summary>
	public class content
	{
		public string type { get; set; }
		public string text { get; set; }
		public urls image_url { get; set; }
	}
	public class urls
	{
		public string url { get; set; }
	}
	public class Choice
	{
		public string text { get; set; }
		public int index { get; set; }
		public object logprobs { get; set; }
		public string finish_reason { get; set; }
	}
	/// <summary>
	/// One reply item: a url and the revised_prompt returned with it.
	/// </summary>
	public class DataGTP4
	{
		public string revised_prompt { get; set; }
		public string url { get; set; }
	}
	/// <summary>
	/// Message with plain string content, in contrast to the list-based message above.
	/// </summary>
	public class messageret
	{
		public string role { get; set; }
		public string content { get; set; }
	}
	public class Usage
	{
		public int prompt_tokens { get; set; }
		public int completion_tokens { get; set; }
		public int total_tokens { get; set; }
	}
	/// <summary>
	/// Text reply shape: choices of plain text with token usage.
	/// </summary>
	public class RootObject
	{
		public string id { get; set; }
		public string @object { get; set; }
		public int created { get; set; }
		public string model { get; set; }
		public List<Choice> choices { get; set; }
		public Usage usage { get; set; }
	}
	/// <summary>
	/// Reply holding a created value and a list of url items rather than choices.
	/// </summary>
	public class RootObjectGPT4Dali
	{
		public int created { get; set; }
		public List<DataGTP4> data { get; set; }
	}
		
	/// <summary>
	/// tradesList through quansToPop match the AIDataObjects classes member for member; this copy
	/// has no coreImagesAI, isContMeasureReq or image description types.
	/// </summary>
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
	public class coreMaterialsAI
	{
		public string name { get; set; }
		public decimal quan { get; set; }
		public bool use { get; set; }
	}
	
	/// <summary>
	/// measurement, height and depth are nullable, so missing values stay distinct from zero.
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
