/*
 * Wraps the guide-popup API. Each async method builds a guideMessageData holding only the fields
 * its endpoint needs, posts it as JSON with a fresh HttpClient to a path under
 * GlobalVariable.ApiDomain, and parses the reply. The update, uncomplete and waitflag calls await
 * a boolean reply but return nothing, while the two get calls return the parsed popup or list.
 * getNextGuidePopup sends no request and only changes show flags on entries in guidesLocal.
 * Nothing in this class fills that list, so a caller must load it first.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using mibetix.Global;
using Newtonsoft.Json;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
using System.Text.Json;

namespace mibetix.shared.Helpers
{
    /// <summary>
    /// Apart from the two public lists there is no shared state, so the network methods do not
    /// depend on each other and can be called in any order.
    /// </summary>
    public class GuideMethodsQuotePreview
    {
        /// <summary>
        /// Only companyIDStr is filled. For a long, ToUpper leaves the digits unchanged, so 42 is
        /// sent as "42".
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // Each call creates its own client and disposes it when the using block ends, so no
            // connection or header state carries over between methods.
            using (var httpClient = new HttpClient())
            {
                var obj = new guideMessageData
                {
                    companyIDStr = companyIDs.ToString().ToUpper()
                };

                bool env = true;
                GlobalVariable globalVariable = new GlobalVariable();
                if (env)
                {
                    // new Uri throws UriFormatException if ApiDomain is not an absolute URI,
                    // before any request is sent.
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }
                else
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }

                // The default token never cancels, so an unanswered request waits until
                // HttpClient's own timeout, which is 100 seconds unless changed.
                CancellationToken cancellationToken = default;

                // No naming policy is set, so request properties keep their C# names, such as
                // companyIDStr. Preserve adds "$id" metadata to the written object. Because
                // case-insensitive matching is off, response property names must match exactly.
                // Nesting deeper than 128 levels throws.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // The path starts with a slash, so it replaces any path already present in
                // ApiDomain rather than being appended to it.
                var resp = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", obj, options, cancellationToken);
                // The status code is not inspected, and the body is parsed as a JSON boolean
                // either way. Any other body makes this await throw a JsonException, which reaches
                // the caller.
                var data = await resp.Content.ReadFromJsonAsync<bool>(options);
            }
        }
        /// <summary>
        /// companyIDs is a string here, so ToUpper applies current-culture upper-casing. A null
        /// value throws NullReferenceException before any request is made.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using (var httpClient = new HttpClient())
            {
                var obj = new guideMessageData
                {
                    guideMessage = message,
                    id = id,
                    hasCompleted = hasCompleted,
                    companyIDStr = companyIDs.ToString().ToUpper(),
                    waitflag = waitflag,
                    tableName = tableName
                };

                bool env = true;
                GlobalVariable globalVariable = new GlobalVariable();
                if (env)
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }
                else
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }


                CancellationToken cancellationToken = default;

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var resp = await httpClient.PostAsJsonAsync("/updateGuidePopups", obj, options, cancellationToken);
                var data = await resp.Content.ReadFromJsonAsync<bool>(options);
            }
        }
        /// <summary>
        /// Unlike updateGuidePopups, waitflag and tableName are not set, so they go out with
        /// whatever defaults guideMessageData gives them.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {
            using (var httpClient = new HttpClient())
            {
                var obj = new guideMessageData
                {
                    guideMessage = message,
                    id = id,
                    hasCompleted = hasCompleted,
                    companyIDStr = companyID.ToString().ToUpper()
                };

                bool env = true;
                GlobalVariable globalVariable = new GlobalVariable();
                if (env)
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }
                else
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }


                CancellationToken cancellationToken = default;

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var resp = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", obj, options, cancellationToken);
                var data = await resp.Content.ReadFromJsonAsync<bool>(options);
            }
        }
        /// <summary>
        /// Sends waitFlag with the message and id but no hasCompleted, so the request carries only
        /// the wait state for this popup.
        /// </summary>
        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {
            using (var httpClient = new HttpClient())
            {
                var obj = new guideMessageData
                {
                    guideMessage = message,
                    id = id,
                    waitflag = waitFlag,
                    companyIDStr = companyID.ToString().ToUpper()
                };

                bool env = true;
                GlobalVariable globalVariable = new GlobalVariable();
                if (env)
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }
                else
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }


                CancellationToken cancellationToken = default;

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var resp = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", obj, options, cancellationToken);
                var data = await resp.Content.ReadFromJsonAsync<bool>(options);
            }
        }
        /// <summary>
        /// getNextGuidePopup reads this list and changes show flags on its entries in place. Since
        /// nothing here adds items, an empty list makes every lookup there return null.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// tableNames is sent in the single tableName field alongside the upper-cased company id.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {
            using (var httpClient = new HttpClient())
            {
                var obj = new guideMessageData
                {
                    companyIDStr = companyID.ToString().ToUpper(),
                    tableName = tableNames
                };

                bool env = true;
                GlobalVariable globalVariable = new GlobalVariable();
                if (env)
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }
                else
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }

                CancellationToken cancellationToken = default;

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var resp = await httpClient.PostAsJsonAsync("/getGuidePopups", obj, options, cancellationToken);
                // The reply is read as a JSON array into a new list. It is not stored in
                // guidesLocal or guides.
                var data = await resp.Content.ReadFromJsonAsync<List<guideMessageData>>(options);
                // The null-forgiving operator only silences the compiler, so a JSON null body
                // still gives the caller null.
                return data!;
            }
        }
        /// <summary>
        /// Fetches one popup by id and company from the server. It neither reads nor changes
        /// guidesLocal.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using (var httpClient = new HttpClient())
            {
                var obj = new guideMessageData
                {
                    id = id,
                    companyIDStr = companyID.ToString().ToUpper()
                };

                bool env = true;
                GlobalVariable globalVariable = new GlobalVariable();
                if (env)
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }
                else
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }

                CancellationToken cancellationToken = default;

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var resp = await httpClient.PostAsJsonAsync("/getGuidePopup", obj, options, cancellationToken);
                var data = await resp.Content.ReadFromJsonAsync<guideMessageData>(options);
                return data!;
            }
        }
        /// <summary>
        /// Decides visibility from the local list only, treating ids as consecutive integers: for
        /// id "5" it checks "4" as the previous popup and "6" as the next. Convert.ToInt32 throws
        /// FormatException for a non-numeric id and OverflowException outside the Int32 range. A
        /// null id converts to 0, so the neighbours looked up are "-1" and "1".
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            int idint = Convert.ToInt32(id);
            idint -= 1;

            int idintnext = Convert.ToInt32(id);
            idintnext += 1;

            var objprieview = new guideMessageData
            {
                id = idint.ToString(),
                companyIDStr = companyID.ToString().ToUpper()
            };

            // Matching compares strings, so an entry stored as "04" is not found when the previous
            // id is computed as "4".
            var guidePreview = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());

            var guideNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

            var obj = new guideMessageData
            {
                id = id,
                companyIDStr = companyID.ToString().ToUpper()
            };

            var guide = guidesLocal.FirstOrDefault(x => x.id == id);

            // If no previous entry exists, for example id "1" with no "0" in the list, nothing is
            // changed and the current popup keeps whatever show value it already had.
            if (guidePreview != null)
            {
                // Only the pair previous "1" and current "0" turns the current popup on. Any other
                // values, including null, reach the else branch.
                if (guidePreview.hasCompleted == "1" && guide != null && guide.hasCompleted == "0")
                {
                    if (guide != null)
                    {
                        guide.show = true;
                    }
                }
                else
                {
                    // Otherwise the current popup is hidden, and the next one is turned on once the current one is "1". The
                    // next popup's own hasCompleted is not checked, so an already completed one
                    // can still be shown.
                    if (guide != null)
                    {
                        guide.show = false;
                    }

                    if (guideNext != null && guide?.hasCompleted == "1")
                    {
                        guideNext.show = true;
                    }
                }
            }
            // Returns the same list entry whose flag may have just changed, or null when id is not
            // present in guidesLocal.
            return guide!;
        }
    }
}
