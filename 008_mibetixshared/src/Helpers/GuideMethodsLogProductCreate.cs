/*
 * Client-side wrapper for a guide-popup HTTP API, combined with local logic that picks which guide
 * in a numbered sequence is visible. Every network method builds a guideMessageData request
 * holding the upper-cased company ID plus some guide fields, opens its own HttpClient at
 * GlobalVariable.ApiDomain, POSTs the request as JSON to one route and reads the JSON reply. Calls
 * are independent and keep no shared state. getNextGuidePopup is the exception: it sends nothing
 * and only reads guidesLocal, changing the show flags of the entries it finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
	public class GuideMethodsLogProductCreate
	{
		/// <summary>
		/// Only the company ID goes in the request. ToUpper on a long's decimal text is a no-op: 7
		/// stays "7".
		/// </summary>
		public async Task updateAllGuidePopups(long companyIDs)
		{
			// The client lives only for this call and is disposed when the using block ends.
			using (var client = new HttpClient())
			{
				var guideMessageDataWeb = new guideMessageData()
				{
					companyIDStr = companyIDs.ToString().ToUpper(),
				};

				bool weblive = true;

				GlobalVariable globalVariable = new GlobalVariable();
				if (weblive == true)
				{
					// The route string below is relative, so this base address must be set before
					// posting. An ApiDomain that is not an absolute URI makes the Uri constructor
					// throw.
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}
				else
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}

				// default(CancellationToken) never fires, so only the HttpClient timeout can end a
				// stalled request.
				CancellationToken cancellationToken = new CancellationToken();


				// Case-sensitive property matching and Preserve reference metadata ($id/$ref) must
				// agree with how the server writes and reads JSON.
				System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128

				};

				// A non-success status does not throw here. The following read throws a
				// JsonException if the body is not a bool.
				var responseGuideMessageData = await client.PostAsJsonAsync("/updateAllGuidePopups", guideMessageDataWeb, options, cancellationToken);
				var contentsGuideMessageData = await responseGuideMessageData.Content.ReadFromJsonAsync<bool>(options);



			}
		}
		/// <summary>
		/// Carries the full set of guide fields, including waitflag and tableName.
		/// </summary>
		public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
		{
			using (var client = new HttpClient())
			{
				var guideMessageDataWeb = new guideMessageData()
				{
					guideMessage = message,
					id = id,
					hasCompleted = hasCompleted,
					companyIDStr = companyIDs.ToString().ToUpper(),
					waitflag = waitflag,
					tableName = tableName,

				};

				bool weblive = true;

				GlobalVariable globalVariable = new GlobalVariable();
				if (weblive == true)
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}
				else
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}


				CancellationToken cancellationToken = new CancellationToken();


				System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128

				};

				var responseguideMessageData = await client.PostAsJsonAsync("/updateGuidePopups", guideMessageDataWeb, options, cancellationToken);
				var contentsguideMessageData = await responseguideMessageData.Content.ReadFromJsonAsync<bool>(options);



			}
		}
		/// <summary>
		/// Sends message, id and hasCompleted. Fields not set here go out with their default
		/// values.
		/// </summary>
		public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
		{
			using (var client = new HttpClient())
			{
				var guideMessageDataWeb = new guideMessageData()
				{
					guideMessage = message,
					id = id,
					hasCompleted = hasCompleted,
					companyIDStr = companyID.ToString().ToUpper()

				};

				bool weblive = true;

				GlobalVariable globalVariable = new GlobalVariable();
				if (weblive == true)
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}
				else
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}

				CancellationToken cancellationToken = new CancellationToken();


				System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128

				};

				var responseguideMessageData = await client.PostAsJsonAsync("/uncompleteGuidePopups", guideMessageDataWeb, options, cancellationToken);
				var contentsguideMessageData = await responseguideMessageData.Content.ReadFromJsonAsync<bool>(options);

			}
		}
		/// <summary>
		/// Mirrors uncompleteGuidePopups but sets waitflag instead of hasCompleted.
		/// </summary>
		public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
		{
			using (var client = new HttpClient())
			{
				var guideMessageDataWeb = new guideMessageData()
				{
					guideMessage = message,
					id = id,
					waitflag = waitFlag,
					companyIDStr = companyID.ToString().ToUpper()


				};

				bool weblive = true;

				GlobalVariable globalVariable = new GlobalVariable();
				if (weblive == true)
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}
				else
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}


				CancellationToken cancellationToken = new CancellationToken();


				System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128

				};

				var responseguideMessageData = await client.PostAsJsonAsync("/waitflagGuidePopups", guideMessageDataWeb, options, cancellationToken);
				var contentsguideMessageData = await responseguideMessageData.Content.ReadFromJsonAsync<bool>(options);

			}
		}

		/// <summary>
		/// The list getNextGuidePopup reads and modifies, keyed by exact id strings. Nothing in
		/// this class fills it, so while it is empty every lookup yields null.
		/// </summary>
		public List<guideMessageData> guidesLocal = new List<guideMessageData>();
		public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();

		/// <summary>
		/// Uses the /getGuidePopups route, passing tableNames through as given. A JSON null body
		/// makes the method return null.
		/// </summary>
		public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
		{
			using (var client = new HttpClient())
			{
				var guideMessageDataWeb = new guideMessageData()
				{
					companyIDStr = companyID.ToString().ToUpper(),
					tableName = tableNames

				};

				bool weblive = true;

				GlobalVariable globalVariable = new GlobalVariable();
				if (weblive == true)
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}
				else
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}

				CancellationToken cancellationToken = new CancellationToken();


				System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128

				};

				var responseguideMessageData = await client.PostAsJsonAsync("/getGuidePopups", guideMessageDataWeb, options, cancellationToken);
				var contentsguideMessageData = await responseguideMessageData.Content.ReadFromJsonAsync<List<guideMessageData>>(options);



				return contentsguideMessageData;
			}
		}

		/// <summary>
		/// Reads a single guide straight from the server. guidesLocal is neither consulted nor
		/// updated.
		/// </summary>
		public async Task<guideMessageData> getGuidePopup(string id, string companyID)
		{

			using (var client = new HttpClient())
			{
				var guideMessageDataWeb = new guideMessageData()
				{
					id = id,
					companyIDStr = companyID.ToString().ToUpper()

				};

				bool weblive = true;

				GlobalVariable globalVariable = new GlobalVariable();
				if (weblive == true)
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}
				else
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}


				CancellationToken cancellationToken = new CancellationToken();


				System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128

				};

				var responseguideMessageData = await client.PostAsJsonAsync("/getGuidePopup", guideMessageDataWeb, options, cancellationToken);
				var contentsguideMessageData = await responseguideMessageData.Content.ReadFromJsonAsync<guideMessageData>(options);



				return contentsguideMessageData;

			}
		}

		/// <summary>
		/// Parses id to find its neighbours: "10" gives "9" before and "11" after. Convert.ToInt32
		/// throws on text that is not a number, and turns null into 0.
		/// </summary>
		public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
		{
			int idint = Convert.ToInt32(id);

			idint = idint - 1;

			int idintnext = Convert.ToInt32(id);
			idintnext = idintnext + 1;

			var theGuide = new guideMessageData();
			theGuide.id = idint.ToString();
			theGuide.companyIDStr = companyID.ToString().ToUpper();

			// The neighbour lookups compare against freshly formatted numbers, so a stored id like
			// "09" will not be found as the neighbour of "10". Duplicates resolve to the first
			// entry.
			var guideBack1 = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
			var guideNext1 = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

			var theGuide2 = new guideMessageData();
			theGuide2.id = id;
			theGuide2.companyIDStr = companyID.ToString().ToUpper();

			var guide1 = guidesLocal.FirstOrDefault(x => x.id == id);
			// A missing previous entry means no show flag is touched, whatever state the current
			// and next guides are in.
			if (guideBack1 != null)
			{
				// The current guide is shown only after the previous guide has hasCompleted "1"
				// while this one has "0". Otherwise this guide is hidden and the next one is
				// shown, when it exists in guidesLocal and this guide is completed.
				if (guideBack1.hasCompleted == "1" && guide1 != null && guide1.hasCompleted == "0")
				{
					if (guide1 != null)
					{
						guide1.show = true;
					}


				}
				else
				{

					if (guide1 != null)
					{
						guide1.show = false;
					}
					// Trace: previous "1", current "1" and next present hides the current guide
					// and shows the next. Previous "1" and current "0" take the first branch
					// instead and show the current guide.
					if (guideNext1 != null && guide1?.hasCompleted == "1")
					{
						guideNext1.show = true;
					}

				}

			}
			// The returned object is the list entry itself, not a copy, so later reads of
			// guidesLocal see the new show value. Null when id is absent.
			return guide1;

		}

	}
}
