/*
 * Calls a set of guide-popup endpoints on the API whose base address comes from
 * GlobalVariable.ApiDomain, and works out which step of a local guide list should be shown. Each
 * network method fills a guideMessageData request, posts it as JSON, and reads back either a bool
 * or guide data. Every call creates and disposes its own HttpClient and serializer options, so no
 * connection or options object is shared between calls. getNextGuidePopup makes no request: it
 * works only on guidesLocal, which a caller has to fill first, and it changes show flags on the
 * entries it finds there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsEx;
using static System.Net.Mime.MediaTypeNames;

namespace mibetix.shared.Helpers
{
    public class GuideMethodsLogCustomerCreate  
    {
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// In-memory steps that getNextGuidePopup searches by id. It starts empty, so until a
        /// caller fills it every lookup misses and that method returns null.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// Sends only the company ID. A long's decimal text has no letters, so ToUpper leaves it
        /// unchanged. The bool reply is read but not returned, so a caller notices a problem only
        /// if the read throws, for example when the body is not a JSON boolean.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // The using declaration disposes the client when the method ends, after the reply has
            // been read.
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                companyIDStr = companyIDs.ToString().ToUpper()
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            // Preserve adds $id metadata to the request body and expects the same form when
            // reading. Because PropertyNameCaseInsensitive is false, reply property names must
            // match guideMessageData's exactly or those fields stay unset.
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(JsonSerialOption, cancellationToken);
        }
        /// <summary>
        /// Sends the step text, id, completion value, wait flag and table name together. companyIDs
        /// is upper-cased, and a null companyIDs throws NullReferenceException before any request
        /// is made.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs , string tableName  )
        {

            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyIDs.ToString().ToUpper() ,
                waitflag = waitflag,
                tableName = tableName
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(JsonSerialOption, cancellationToken);
        }
        /// <summary>
        /// Sends the same fields as updateGuidePopups except waitflag and tableName, which keep the
        /// default values of guideMessageData.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted,  string companyID)
        {
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyID.ToString().ToUpper()
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(JsonSerialOption, cancellationToken);
        }
        /// <summary>
        /// Sends the wait flag but no hasCompleted value, so that field keeps its default in the
        /// request.
        /// </summary>
        public async Task waitflagGuidePopups(string message, string id , string waitFlag , string companyID)
        {
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                guideMessage = message,
                id = id,
                waitflag = waitFlag,
                companyIDStr = companyID.ToString().ToUpper()
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(JsonSerialOption, cancellationToken);
        }


        /// <summary>
        /// Posts to /getGuidePopups. The result goes only to the caller and is not stored in guides
        /// or guidesLocal. A caller that wants getNextGuidePopup to see these steps has to copy
        /// them into guidesLocal.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                companyIDStr = companyID.ToString().ToUpper(),
                tableName = tableNames
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/getGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            // Returns null if the reply body is the JSON literal null.
            return await response.Content.ReadFromJsonAsync<List<guideMessageData>>(JsonSerialOption, cancellationToken);
        }


        /// <summary>
        /// Fetches a single step by id and company, and returns null if the body is JSON null.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                id = id,
                companyIDStr = companyID.ToString().ToUpper()
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/getGuidePopup", getWCList, JsonSerialOption, cancellationToken);
            return await response.Content.ReadFromJsonAsync<guideMessageData>(JsonSerialOption, cancellationToken);
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException for non-numeric text and returns 0 for null. With
        /// id "3", it looks up "2" as the previous step and "4" as the next one.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            int idint = Convert.ToInt32(id);
            idint = idint - 1;

            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;

            guideMessageData guide = new guideMessageData();
            guide.id = idint.ToString();
            guide.companyIDStr = companyID.ToString().ToUpper();


            // Ids are matched as exact strings. An id given as "03" gives a previous key of "2"
            // but a current key of "03", so stored ids need the plain decimal form that
            // int.ToString produces.
            guideMessageData guidePrev = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            guideMessageData guideNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

            guideMessageData guide1 = new guideMessageData();
            guide1.id = id;
            guide1.companyIDStr = companyID.ToString().ToUpper();

            guideMessageData guideCurrent = guidesLocal.FirstOrDefault(x => x.id == id);
            // If no previous step exists, for example the first step, no show flag changes and the
            // current entry is returned as it is.
            if (guidePrev != null)
            {
                // The null-conditional means a missing current step fails this test and goes to
                // the else branch. Example: previous "1", current "0" sets current.show to true.
                if (guidePrev.hasCompleted == "1" && guideCurrent?.hasCompleted == "0")
                {
                    if (guideCurrent != null)
                    {
                        guideCurrent.show = true;
                    }
                }
                else
                {
                    // Otherwise the current step is hidden, and the next step is shown only when
                    // the current step is completed.
                    if (guideCurrent != null)
                    {
                        guideCurrent.show = false;
                    }
                    // Example: previous "1" and current "1" hides the current step and shows step
                    // id+1. Previous "0" and current "1" does the same. Previous "0" and current
                    // "0" only hides the current step.
                    if (guideNext != null && guideCurrent?.hasCompleted == "1")
                    {
                        guideNext.show = true;
                    }
                }
            }

            // This is the object held in guidesLocal, not a copy, so the show changes are visible
            // through that list. If no entry has this id, the result is null.
            return guideCurrent;
        }

    }
}
