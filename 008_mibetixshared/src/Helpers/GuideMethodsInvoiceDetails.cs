/*
 * Mirrors the guide popup client in GuideMethodsInvStart. Its requests post a guideMessageData
 * built per call to endpoints under GlobalVariable.ApiDomain and read back a bool, one popup or a
 * list. getNextGuidePopup works only on guidesLocal, setting show flags on the rows around an id,
 * so callers must fill that list before stepping through popups. Each request uses a fresh
 * HttpClient and fresh serializer options, so calls share no connection or settings object.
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
    public class GuideMethodsInvoiceDetails
    {
        /// <summary>
        /// Resets one company's popups. The long id is turned into decimal digits, which ToUpper
        /// leaves unchanged, and no other field is set.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            using HttpClient httpClient = new HttpClient();
            guideMessageData guide = new guideMessageData()
            {
                companyIDStr = companyIDs.ToString().ToUpper()
            };

            // Both branches are identical, so the base address is always gv.ApiDomain, read from a
            // new GlobalVariable on each call.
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
            // Without case-insensitive matching or a naming policy, reply property names must
            // match the C# names exactly to be read. ReferenceHandler.Preserve writes $id into the
            // request and accepts $id/$ref metadata in replies.
            JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The leading slash makes this path replace any path already in ApiDomain rather than
            // add to it.
            var httpResponseMessage = await httpClient.PostAsJsonAsync<guideMessageData>("/updateAllGuidePopups", guide, jsonSerializerOptions, cancellationToken);
            // Any reply body other than a JSON boolean throws here. The value itself is dropped,
            // and the status code is not read, so callers learn of failure only through
            // exceptions.
            await httpResponseMessage.Content.ReadFromJsonAsync<bool>(jsonSerializerOptions);
        }

        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using HttpClient httpClient = new HttpClient();
            // companyIDs is already a string, so ToString returns it as is. A null value throws
            // NullReferenceException before the request is built.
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
        /// Leaves waitflag and tableName at their defaults. hasCompleted is whatever string the
        /// caller passes, and getNextGuidePopup treats only "1" and "0" as meaningful.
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

        /// <summary>
        /// Sends the wait flag with the message and id, and leaves hasCompleted unset.
        /// </summary>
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
        /// Note that the endpoint is /getGuidePopups, not a path containing "All". A JSON null body
        /// returns null rather than an empty list.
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


        /// <summary>
        /// Reads one popup by id and company. The result is null if the server replies with JSON
        /// null.
        /// </summary>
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
        /// getNextGuidePopup reads and mutates this shared cache, so rows a caller holds from it
        /// change with each step.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// Nothing is awaited and no request is sent; the result depends only on guidesLocal.
        /// Example with id "3": row "2" completed ("1") and row "3" open ("0") shows row "3". Any
        /// other state hides row "3", and if row "3" is completed, row "4" is shown.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // A null id becomes 0, giving neighbours "-1" and "1". Non-numeric text throws
            // FormatException before the cache is touched.
            int idint = Convert.ToInt32(id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;
            
            guideMessageData guideLast = new guideMessageData();
            guideLast.id = idint.ToString();
            guideLast.companyIDStr = companyID.ToString().ToUpper();
            // The neighbours are matched by the plain decimal form of the parsed number, but the
            // current row is matched by id exactly as given. Padded or signed forms such as "+3"
            // therefore find neighbours but no current row.
            guideMessageData guideHello = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            guideMessageData guideNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            guideMessageData guideNew = new guideMessageData();
            guideNew.id = id;
            guideNew.companyIDStr = companyID.ToString().ToUpper();
            guideMessageData guideName = guidesLocal.FirstOrDefault(x => x.id == id);
            
            if (guideHello != null)
            {
                // A missing current row makes guideName?.hasCompleted null, so this test fails and
                // the else branch runs, changing nothing for the current row.
                if (guideHello.hasCompleted == "1" && guideName?.hasCompleted == "0")
                {
                    if (guideName != null) guideName.show = true;
                }
                else
                {
                    if (guideName != null) guideName.show = false;
                    // The else branch hides this popup and moves on to the next one once this popup
                    // is completed. The flags change the cached objects in place, so callers
                    // holding those rows see the change.
                    if (guideNext != null && guideName?.hasCompleted == "1") guideNext.show = true;
                }
            }

            // May be null when no cached row has this id, even if neighbour flags were changed
            // above.
            return guideName;
        }

        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
    }
}
