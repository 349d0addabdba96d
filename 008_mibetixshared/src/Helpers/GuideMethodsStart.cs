/*
 * Calls the guide-popup endpoints under GlobalVariable.ApiDomain and manages popup visibility
 * locally. The network methods each post a partly filled guideMessageData with a new HttpClient
 * and shared serializer settings, then either discard a boolean reply or return a parsed popup or
 * list. getNextGuidePopup works only on guidesLocal. It shows the current popup, or the one after
 * it, based on the completion strings of neighbouring ids. Because this class never fills
 * guidesLocal, a caller must load it before asking for the next popup.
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
    /// Every network method builds its own client and options, so calls share nothing but the two
    /// public lists and need no particular order.
    /// </summary>
    public class GuideMethodsStart
    {
        /// <summary>
        /// Only the company id is sent. Converting the long to text and upper-casing it leaves the
        /// digits unchanged, so 7 is sent as "7".
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // Disposing the client at the end of the using block releases its connection, so each
            // method call opens a new one.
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
                    // An ApiDomain that is not an absolute URI makes new Uri throw here, before
                    // any request is sent.
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }
                else
                {
                    httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);
                }

                // A default token cannot be cancelled, so the call is bounded only by HttpClient's
                // own timeout, which is 100 seconds by default.
                CancellationToken cancellationToken = default;

                // Request property names are written as declared because no naming policy is set,
                // and Preserve adds an "$id" entry to the object. Response names must match case
                // exactly, and nesting beyond 128 levels throws.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // A leading slash makes this an absolute path, so any path part of ApiDomain is
                // dropped when the two are combined.
                var resp = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", obj, options, cancellationToken);
                // The body is parsed as a boolean regardless of the status code. A body that is
                // not a JSON boolean raises a JsonException, which reaches the caller.
                var data = await resp.Content.ReadFromJsonAsync<bool>(options);
            }
        }
        /// <summary>
        /// Sends every editable field at once. A null companyIDs throws NullReferenceException on
        /// ToString before the client is used.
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
        /// waitflag and tableName are not set here, so the server receives only the message, id,
        /// completion value and company.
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
        /// Carries the wait flag but no completion value or table name for the popup identified by
        /// id.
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
        /// getNextGuidePopup reads this list and sets show on its entries in place. It stays empty
        /// unless a caller fills it, and then every lookup there finds nothing.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// Filters by company and by the text given in tableNames, sent as the single tableName
        /// field.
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
                // The array reply becomes a new list. It is returned without being copied into
                // guidesLocal.
                var data = await resp.Content.ReadFromJsonAsync<List<guideMessageData>>(options);
                // A JSON null body comes back as null despite the null-forgiving operator.
                return data!;
            }
        }
        /// <summary>
        /// Fetches a single popup from the server by id and company. The local lists are untouched.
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
        /// Uses integer neighbours of id within guidesLocal: for id "3" the previous is "2" and the
        /// next is "4". A non-numeric id throws FormatException, and one outside the Int32 range
        /// throws OverflowException. A null id converts to 0, giving neighbours "-1" and "1" while
        /// the current lookup matches a null id.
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

            var guidePreview = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());

            // Ids are compared as strings, so a stored "02" would not match a computed "2".
            var guideNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

            var obj = new guideMessageData
            {
                id = id,
                companyIDStr = companyID.ToString().ToUpper()
            };

            var guide = guidesLocal.FirstOrDefault(x => x.id == id);

            // When no entry has id-1, such as the lowest id in the list, no flag changes and the
            // current entry's show keeps its earlier value.
            if (guidePreview != null)
            {
                // Shows this popup only when the previous one has hasCompleted "1" and this one
                // "0". Previous "1" with current "1" goes to the else branch instead.
                if (guidePreview.hasCompleted == "1" && guide != null && guide.hasCompleted == "0")
                {
                    if (guide != null)
                    {
                        guide.show = true;
                    }
                }
                else
                {
                    // In every other case this popup is hidden, and id+1 is shown once this popup is
                    // completed, even if id+1 is already completed.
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
            // Gives back the same list entry with its show flag possibly changed, or null when id
            // is not in guidesLocal.
            return guide!;
        }
    }
}
