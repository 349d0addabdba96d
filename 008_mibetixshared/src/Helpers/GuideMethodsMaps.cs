/*
 * Talks to the guide popup endpoints of the API at GlobalVariable.ApiDomain and decides locally
 * which guide to show next. Every HTTP method fills a guideMessageData with only the fields its
 * call needs. It then posts that object as JSON to a fixed path through its own HttpClient and
 * reads back a bool, one guide or a list. The update methods drop the returned bool, so a caller
 * only sees failure through exceptions. getNextGuidePopup makes no request: it works on
 * guidesLocal, which nothing here fills, so a caller must load it first (for example from
 * getAllGuidePopups) and then read the show flags it sets.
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
    /// <summary>
    /// Its only state is guidesLocal and guides, so the request methods are independent and can be
    /// called in any order.
    /// </summary>
    public class GuideMethodsMaps
    {
        /// <summary>
        /// getNextGuidePopup searches this working copy of the guides by id string and changes
        /// their show flags in place. The entries are shared references, so a view bound to this
        /// list sees the new flags without reloading.
        /// </summary>
        public  List<guideMessageData> guidesLocal = new List<guideMessageData>();

        /// <summary>
        /// Posts only the company ID, as a decimal string, to updateAllGuidePopups. Upper-casing a
        /// number's digits changes nothing, so 42 is sent as "42".
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guideData = new guideMessageData() { companyIDStr = companyIDs.ToString().ToUpper() };
            GlobalVariable globalVariable = new GlobalVariable();
            // The base address is ApiDomain either way. It must be an absolute URI or the Uri
            // constructor throws, and the relative paths below resolve against it.
            if (GlobalVariable.IsUsingHttpsProtocol == true)
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }

            // A default token is never cancelled, so the request runs until it completes or the
            // HttpClient timeout expires.
            var cancellationToken = new CancellationToken();
            // Used for both request and response. Preserve adds $id metadata to the posted object
            // and accepts $id or $ref in the reply. Property names must match case exactly when
            // reading, and nesting deeper than 128 levels throws a JsonException.
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The status code is not checked, so an error response is still handed to the JSON
            // reader below.
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guideData, serializeOptions, cancellationToken);
            // Throws JsonException when the body is not a JSON bool, such as an HTML error page.
            // The parsed value itself is not used.
            var data = await response.Content.ReadFromJsonAsync<bool>(options: serializeOptions);
        }
        /// <summary>
        /// Sends the message, id, completion and wait flags, company and table name in one object
        /// to updateGuidePopups. companyIDs is already a string, so ToString returns it and ToUpper
        /// folds letters: "ab12" is sent as "AB12". A null companyIDs throws NullReferenceException
        /// before any request is made.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guideData = new guideMessageData() { guideMessage = message, id = id, hasCompleted = hasCompleted, companyIDStr = companyIDs.ToString().ToUpper(), waitflag = waitflag, tableName = tableName };
            GlobalVariable globalVariable = new GlobalVariable();
            if (GlobalVariable.IsUsingHttpsProtocol == true)
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }

            var cancellationToken = new CancellationToken();
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", guideData, serializeOptions, cancellationToken);
            var data = await response.Content.ReadFromJsonAsync<bool>(options: serializeOptions);
        }
        /// <summary>
        /// Same request shape as updateGuidePopups but without waitflag and tableName, posted to
        /// uncompleteGuidePopups. Fields left unset go out with their default values.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guideData = new guideMessageData() { guideMessage = message, id = id, hasCompleted = hasCompleted, companyIDStr = companyID.ToString().ToUpper() };
            GlobalVariable globalVariable = new GlobalVariable();
            if (GlobalVariable.IsUsingHttpsProtocol == true)
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }

            var cancellationToken = new CancellationToken();
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", guideData, serializeOptions, cancellationToken);
            var data = await response.Content.ReadFromJsonAsync<bool>(options: serializeOptions);
        }
        /// <summary>
        /// Carries the wait flag instead of hasCompleted and posts it to waitflagGuidePopups.
        /// </summary>
        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guideData = new guideMessageData() { guideMessage = message, id = id, waitflag = waitFlag, companyIDStr = companyID.ToString().ToUpper() };
            GlobalVariable globalVariable = new GlobalVariable();
            if (GlobalVariable.IsUsingHttpsProtocol == true)
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }

            var cancellationToken = new CancellationToken();
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", guideData, serializeOptions, cancellationToken);
            var data = await response.Content.ReadFromJsonAsync<bool>(options: serializeOptions);
        }

        /// <summary>
        /// Asks getGuidePopups for all guides of one company, filtered by tableNames, and returns
        /// the deserialized list. A literal null body yields null, so a caller filling guidesLocal
        /// with it should guard against that.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID,string tableNames)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guideData = new guideMessageData() { companyIDStr = companyID.ToString().ToUpper(), tableName = tableNames };
            GlobalVariable globalVariable = new GlobalVariable();
            if (GlobalVariable.IsUsingHttpsProtocol == true)
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }

            var cancellationToken = new CancellationToken();
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/getGuidePopups", guideData, serializeOptions, cancellationToken);
            // Under Preserve, both a plain JSON array and an object holding $id and $values
            // deserialize into the list.
            return await response.Content.ReadFromJsonAsync<List<guideMessageData>>(options: serializeOptions);
        }

        /// <summary>
        /// Fetches a single guide by id and company from getGuidePopup. The result is a new object,
        /// not an entry of guidesLocal, so changing it leaves the local show flags alone.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guideData = new guideMessageData() { id = id, companyIDStr = companyID.ToString().ToUpper() };
            GlobalVariable globalVariable = new GlobalVariable();
            if (GlobalVariable.IsUsingHttpsProtocol == true)
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }

            var cancellationToken = new CancellationToken();
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/getGuidePopup", guideData, serializeOptions, cancellationToken);
            return await response.Content.ReadFromJsonAsync<guideMessageData>(options: serializeOptions);
        }

        /// <summary>
        /// Runs synchronously despite async: it applies the show rule to guidesLocal around
        /// position id and returns the guide with that id, or null if there is none. Example: id
        /// "5" looks up "4" as previous and "6" as next; if "4" has hasCompleted "1" and "5" has
        /// "0", guide 5 gets show true.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // A non-numeric id throws FormatException. A null id converts to 0, so the neighbours
            // become "-1" and "1" and the current lookup matches only entries whose id is null.
            int idint = Convert.ToInt32(id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            // Arithmetic is unchecked, so int.MaxValue wraps to int.MinValue and simply finds no
            // next guide.
            idintnext = idintnext + 1;
            //Send next guide
            var model = new guideMessageData();
            model.id = idint.ToString();
            model.companyIDStr = companyID.ToString().ToUpper();
            // The neighbour lookups use the reformatted number but the current lookup uses the raw
            // id. Padded input such as "05" therefore finds "4" and "6" but not a stored "5".
            var guidelocalback = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            var guidelocalnext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            var modelcurrent = new guideMessageData();
            modelcurrent.id = id;
            modelcurrent.companyIDStr = companyID.ToString().ToUpper();
            var guidelocal = guidesLocal.FirstOrDefault(x => x.id == id);
            // If guidesLocal has no previous guide, such as the first id in a sequence, no show
            // flag changes.
            if (guidelocalback != null)
            {
            // The current guide is shown only when the previous one is "1" (completed) and the
            // current one is "0". Any other state, including a missing current guide, hides the
            // current guide; the next is shown only when the current one is completed.
            if (guidelocalback.hasCompleted == "1" && guidelocal?.hasCompleted == "0")
                {
                    if (guidelocal != null)
                    {
                        guidelocal.show = true;
                    }
                }
                else
                {
                    if (guidelocal != null)
                    {
                        guidelocal.show = false;
                    }
                    // Example: previous "1", current "1", next present hides the current guide and
                    // shows the next. If the current guide is missing, the next keeps its flag.
                    if (guidelocalnext != null && guidelocal?.hasCompleted == "1")
                    {
                        guidelocalnext.show = true;
                    }
                }
            }



            // The returned object is the same instance held in guidesLocal and carries the updated
            // show flag.
            return guidelocal;
        }

        /// <summary>
        /// This list is separate from guidesLocal and starts empty; getNextGuidePopup does not read
        /// it.
        /// </summary>
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
    }
}
