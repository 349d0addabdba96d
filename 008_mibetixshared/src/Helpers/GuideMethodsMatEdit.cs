/*
 * Calls the guide popup API at GlobalVariable.ApiDomain and keeps a local list that decides which
 * guide is shown. Each request method creates an HttpClient, fills a guideMessageData with the
 * fields its endpoint needs, posts it as JSON to a fixed relative path and deserializes the reply.
 * Replies to update, uncomplete and waitflag calls are parsed as bool and then dropped, so only
 * thrown exceptions reveal a failed call. getNextGuidePopup sends nothing; it reads guidesLocal,
 * which a caller has to fill beforehand (for instance from getAllGuidePopups), and changes the
 * show flags of guides in it.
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
    /// Holds no connection between calls; guidesLocal and guides are the only state kept across
    /// method calls.
    /// </summary>
    public class GuideMethodsMatEdit
    {
        /// <summary>
        /// These guides are matched against id strings by getNextGuidePopup, which sets their show
        /// flags directly. Because the list holds references, anything displaying it picks up those
        /// changes.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();

        /// <summary>
        /// The long company ID becomes its decimal text, so 7 is sent as "7"; upper-casing digits
        /// leaves them as they are.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guideData = new guideMessageData() { companyIDStr = companyIDs.ToString().ToUpper() };
            GlobalVariable globalVariable = new GlobalVariable();
            // Either branch sets ApiDomain as the base. A non-absolute value makes new Uri throw
            // before any request, and the endpoint paths below are relative to this base.
            if (GlobalVariable.IsUsingHttpsProtocol == true)
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
            }

            // This token can never be cancelled, so only the HttpClient timeout or completion ends
            // the call.
            var cancellationToken = new CancellationToken();
            // Serialization and deserialization share these options. Preserve writes $id into the
            // request and tolerates $id, $ref and $values in replies. Names are read
            // case-sensitively, and depth past 128 throws JsonException.
            var serializeOptions = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // No success check follows, so a failed status still reaches the reader below.
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guideData, serializeOptions, cancellationToken);
            // A body that is not a JSON bool, such as an error page, throws JsonException here;
            // otherwise the value is ignored.
            var data = await response.Content.ReadFromJsonAsync<bool>(options: serializeOptions);
        }
        /// <summary>
        /// Posts the message, id, hasCompleted, waitflag, table name and upper-cased company ID to
        /// updateGuidePopups. For example, "x9" becomes "X9"; a null companyIDs fails with
        /// NullReferenceException before the post.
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
        /// Posts message, id, hasCompleted and company to uncompleteGuidePopups; waitflag and
        /// tableName keep their defaults.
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
        /// Posts the waitFlag value with message, id and company to waitflagGuidePopups, leaving
        /// hasCompleted at its default.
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
        /// Requests every guide of the company for tableNames from getGuidePopups. A JSON null body
        /// returns null rather than an empty list.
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
            // Accepts either a plain array or a Preserve wrapper with $values.
            return await response.Content.ReadFromJsonAsync<List<guideMessageData>>(options: serializeOptions);
        }

        /// <summary>
        /// Returns one freshly deserialized guide from getGuidePopup. It is not linked to
        /// guidesLocal, so edits to it do not affect the local flags.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guideData = new guideMessageData() { id = id, companyIDStr= companyID.ToString().ToUpper()};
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
        /// No network call and no await: it sets show flags in guidesLocal around the given id and
        /// returns the current guide or null. Example: id "3" finds "2" and "4"; if "2" is "1" and
        /// "3" is "1", guide 3 is hidden and guide 4 shown.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // Non-numeric text throws FormatException, while null becomes 0 and makes the
            // neighbours "-1" and "1".
            int idint = Convert.ToInt32(id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            // Adding 1 to int.MaxValue wraps silently, so no next guide is found.
            idintnext = idintnext + 1;
            //Send next guide
            var model = new guideMessageData();
            model.id = idint.ToString();
            model.companyIDStr = companyID.ToString().ToUpper();
            // The previous and next guides are matched by the canonical number text, but the
            // current guide by the id exactly as passed. For example, "03" matches "2" and "4" but
            // not a stored "3".
            var guidelocalback = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            var guidelocalnext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            var modelcurrent = new guideMessageData();
            modelcurrent.id = id;
            modelcurrent.companyIDStr = companyID.ToString().ToUpper();
            var guidelocal = guidesLocal.FirstOrDefault(x => x.id == id);
            // Nothing changes when the previous guide is missing from guidesLocal.
            if (guidelocalback != null)
            {
            // Shows the current guide only if the previous one is "1" and the current one is "0".
            // Otherwise the current guide is hidden, and the next is shown only when the current
            // guide is completed.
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
                    // When the current guide is absent, the next guide's flag is left untouched.
                    if (guidelocalnext != null && guidelocal?.hasCompleted == "1")
                    {
                        guidelocalnext.show = true;
                    }
            }
            }



            // The result is the guidesLocal entry itself, already carrying its new show value.
            return guidelocal;
        }

        /// <summary>
        /// This list starts empty, independent of guidesLocal, and is not read by
        /// getNextGuidePopup.
        /// </summary>
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
    }
}
