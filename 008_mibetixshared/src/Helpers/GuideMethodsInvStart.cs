/*
 * Sends guide popup changes and lookups for one company to the API at GlobalVariable.ApiDomain,
 * and works out from a local cache which popup to show next. Each request method fills a
 * guideMessageData with only the fields its endpoint uses, opens and disposes its own HttpClient,
 * posts the object as JSON and parses the reply. getNextGuidePopup sends nothing: it reads
 * guidesLocal, which callers fill first, and sets show flags on the cached rows before, at and
 * after the given id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
    public class GuideMethodsInvStart
    {
        /// <summary>
        /// Only companyIDStr is set, so every other field of the posted object goes out at its
        /// default value.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guide = new guideMessageData()
            {
                companyIDStr = companyIDs.ToString().ToUpper()
            };

            // The condition is always true, and both branches set the same base address. The Uri
            // constructor throws if ApiDomain is not an absolute URI.
            if (1.Equals(1))
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);

            }
            else
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            // A default CancellationToken is never cancelled, so only HttpClient's own timeout
            // (100 seconds by default) ends a stalled request.
            CancellationToken cancellationToken = new CancellationToken();
            // No naming policy is set, so properties are written and matched under their C# names,
            // and a reply name that differs only in case is ignored. Preserve adds $id metadata to
            // the posted object, and MaxDepth 128 raises the default limit of 64.
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The leading slash resolves the path from the host root, so a path segment in
            // ApiDomain is dropped; a base ending in /api/ still posts to /updateAllGuidePopups at
            // the root.
            var httpResponseMessage = await httpClient.PostAsJsonAsync<guideMessageData>("/updateAllGuidePopups", guide, jsonSerializerOptions, cancellationToken);
            // The reply must be a JSON boolean, and its value is discarded. Failure reaches the
            // caller only as an exception, for example a JsonException when a non-JSON error body
            // comes back, because the status code is never read.
            await httpResponseMessage.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
        }

        /// <summary>
        /// hasCompleted travels as a string, and getNextGuidePopup reads "1" as done and "0" as
        /// open, so sending the same values keeps the two in step.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guide = new guideMessageData()
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyIDs.ToString().ToUpper(),
                waitflag = waitflag,
                tableName = tableName
            };

            if (1.Equals(1))
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);

            }
            else
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpResponseMessage = await httpClient.PostAsJsonAsync<guideMessageData>("/updateGuidePopups", guide, jsonSerializerOptions, cancellationToken);
            await httpResponseMessage.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
        }


        /// <summary>
        /// Same request shape as updateGuidePopups, but waitflag and tableName stay at their
        /// defaults.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guide = new guideMessageData()
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyID.ToString().ToUpper()
            };

            if (1.Equals(1))
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);

            }
            else
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpResponseMessage = await httpClient.PostAsJsonAsync<guideMessageData>("/uncompleteGuidePopups", guide, jsonSerializerOptions, cancellationToken);
            await httpResponseMessage.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
        }

        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guide = new guideMessageData()
            {
                guideMessage = message,
                id = id,
                waitflag = waitFlag,
                companyIDStr = companyID.ToString().ToUpper()
            };

            if (1.Equals(1))
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);

            }
            else
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpResponseMessage = await httpClient.PostAsJsonAsync<guideMessageData>("/waitflagGuidePopups", guide, jsonSerializerOptions, cancellationToken);
            await httpResponseMessage.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
        }


        /// <summary>
        /// Posts to /getGuidePopups, filtered by company and tableNames. The result is null if the
        /// reply body is JSON null.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guide = new guideMessageData()
            {
                companyIDStr = companyID.ToString().ToUpper(),
                tableName = tableNames
            };


            if (1.Equals(1))
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);

            }
            else
            {

                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpResponseMessage = await httpClient.PostAsJsonAsync<guideMessageData>("/getGuidePopups", guide, jsonSerializerOptions, cancellationToken);
            return await httpResponseMessage.Content.ReadFromJsonAsync<List<guideMessageData>>(jsonSerializerOptions);
        }


        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guide = new guideMessageData()
            {
                id = id,
                companyIDStr = companyID.ToString().ToUpper()
            };

            if (1.Equals(1))
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);

            }
            else
            {
                GlobalVariable gv = new GlobalVariable();
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var httpResponseMessage = await httpClient.PostAsJsonAsync<guideMessageData>("/getGuidePopup", guide, jsonSerializerOptions, cancellationToken);
            return await httpResponseMessage.Content.ReadFromJsonAsync<guideMessageData>(jsonSerializerOptions);
        }

        /// <summary>
        /// getNextGuidePopup reads and changes this cache. No method here fills it, so until a
        /// caller adds rows every lookup returns null.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// Worked case for id "5": if row "4" has hasCompleted "1" and row "5" has "0", row "5" is
        /// shown; otherwise row "5" is hidden, and row "6" is shown if row "5" is completed.
        /// Returns row "5" or null.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // Convert.ToInt32 gives 0 for a null id, throws FormatException for non-numeric text
            // and throws OverflowException outside the int range; "5" yields 4 and 6.
            int idint = Convert.ToInt32(id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;

            guideMessageData guideLast = new guideMessageData();
            guideLast.id = idint.ToString();
            guideLast.companyIDStr = companyID.ToString().ToUpper();
            // Lookups compare strings exactly, and the first match wins. An id of "05" finds
            // neighbours "4" and "6" but no current row unless one is stored as "05".
            guideMessageData guideHello = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            guideMessageData guideNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            guideMessageData guideNew = new guideMessageData();
            guideNew.id = id;
            guideNew.companyIDStr = companyID.ToString().ToUpper();
            guideMessageData guideName = guidesLocal.FirstOrDefault(x => x.id == id);

            // For id "1" the previous id is "0". Unless such a row is cached, no flag changes and
            // only the lookup result is returned.
            if (guideHello != null)
            {
                if (guideHello.hasCompleted == "1" && guideName?.hasCompleted == "0")
                {
                    if (guideName != null) guideName.show = true;
                }
                else
                {
                    // Otherwise this popup is hidden, and the next is shown once this popup is
                    // completed. The cached rows are changed in place.
                    if (guideName != null) guideName.show = false;
                    if (guideNext != null && guideName?.hasCompleted == "1") guideNext.show = true;
                }
            }

            // This is the cached row itself, so later changes to it also show in guidesLocal.
            return guideName;
        }

        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
    }
}
