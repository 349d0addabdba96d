/*
 * Wraps a guide-popup web API for company-scoped guide records and also decides, from a local
 * list, which of those guides should be visible. Each network method follows the same path: it
 * builds a guideMessageData request with the company ID upper-cased, creates a new HttpClient
 * based at GlobalVariable.ApiDomain, POSTs the request as JSON to a fixed relative route and
 * parses the JSON reply. The network calls share no state. getNextGuidePopup makes no request; it
 * works only on guidesLocal and sets show flags on those entries in place.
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
	public class GuideMethodsLogProductCosting
	{
		/// <summary>
		/// Sends only the company ID, so the server works out which records to update. Upper-casing
		/// a long's digits changes nothing: 42 is sent as "42".
		/// </summary>
		public async Task updateAllGuidePopups(long companyIDs)
		{
			// A new client is created and disposed on every call, so nothing carries over between
			// requests.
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
					// The relative route passed to PostAsJsonAsync resolves against this base. new
					// Uri throws UriFormatException if ApiDomain is not an absolute URI.
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}
				else
				{
					client.BaseAddress = new Uri(globalVariable.ApiDomain);
				}

				// A default token can never be cancelled, so the request runs until HttpClient's
				// own timeout.
				CancellationToken cancellationToken = new CancellationToken();


				// Names must match the server's JSON exactly because case-insensitive matching is
				// off. Preserve writes and expects $id/$ref metadata, so the server must use the
				// same convention.
				System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
				{
					PropertyNameCaseInsensitive = false,
					ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
					MaxDepth = 128

				};

				// PostAsJsonAsync does not throw on an error status. If the body is then not a
				// JSON bool, ReadFromJsonAsync throws and the exception reaches the caller.
				var responseGuideMessageData = await client.PostAsJsonAsync("/updateAllGuidePopups", guideMessageDataWeb, options, cancellationToken);
				var contentsGuideMessageData = await responseGuideMessageData.Content.ReadFromJsonAsync<bool>(options);



			}
		}
		/// <summary>
		/// Sends every editable field of one guide. Unlike the other senders, it also includes
		/// waitflag and tableName.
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
		/// Sends message, id and hasCompleted. waitflag and tableName keep their defaults in the
		/// request.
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
		/// Same request shape as uncompleteGuidePopups, except that it carries waitflag instead of
		/// hasCompleted.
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
		/// getNextGuidePopup searches this list, matching entries by exact id string. It starts
		/// empty, and with no entries that method returns null.
		/// </summary>
		public List<guideMessageData> guidesLocal = new List<guideMessageData>();
		public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();

		/// <summary>
		/// Posts to the plural /getGuidePopups route. tableNames is forwarded unchanged. The result
		/// is whatever the body deserializes to, which is null for a JSON null.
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
		/// Fetches one guide by id and company from the server, bypassing guidesLocal.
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
		/// Looks at three neighbouring ids: id "5" leads to lookups of "4", "5" and "6". A
		/// non-numeric id makes Convert.ToInt32 throw FormatException. A null id converts to 0, so
		/// the lookups become "-1", null and "1".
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

			// The neighbours are found by string equality on the formatted numbers, so ids stored
			// with leading zeros such as "04" are never matched as neighbours. With duplicate ids
			// the first entry wins.
			var guideBack1 = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
			var guideNext1 = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

			var theGuide2 = new guideMessageData();
			theGuide2.id = id;
			theGuide2.companyIDStr = companyID.ToString().ToUpper();

			var guide1 = guidesLocal.FirstOrDefault(x => x.id == id);
			// With no previous entry, for example the first guide in a sequence, no flags change
			// and the current entry is returned as it is.
			if (guideBack1 != null)
			{
				// The current guide is shown only when the previous guide has hasCompleted "1" and
				// this one has "0". In every other case this guide is hidden and the next one is
				// shown, if it exists and this guide is completed.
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
					// Example: previous "1", current "1", next present gives current hidden and
					// next shown. Previous "0", current "0" hides the current guide and leaves the
					// next one untouched.
					if (guideNext1 != null && guide1?.hasCompleted == "1")
					{
						guideNext1.show = true;
					}

				}

			}
			// Returns the same object held in guidesLocal, so the show changes are visible through
			// the list. Returns null if no entry has this id.
			return guide1;

		}


	}
}
