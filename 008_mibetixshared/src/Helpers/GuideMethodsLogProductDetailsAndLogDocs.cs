/*
 * Two classes with identical members call an HTTP API for guide popups and decide which cached
 * guide step should be shown. Each request method builds a guideMessageData from its arguments
 * with the company id upper-cased. It opens its own HttpClient based on GlobalVariable.ApiDomain,
 * posts the object as JSON to a fixed path and reads the JSON reply, which is either a discarded
 * bool or guide data handed back to the caller. The request methods share no instance state.
 * getNextGuidePopup makes no request and only reads and changes show flags on entries of
 * guidesLocal, so that list must already hold the steps before it can find any.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
namespace mibetix.shared.Helpers
{
    /// <summary>
    /// Request client plus an in-memory step list. An instance keeps no connection, because every
    /// request method creates and disposes its own HttpClient.
    /// </summary>
    public class GuideMethodsLogProductDetails
    {
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// Step cache that getNextGuidePopup searches and whose entries it changes in place. No
        /// method here adds to it, so while it is empty every lookup returns null.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();

        //--------------POST-----------------
        public async Task updateAllGuidePopups(Int64 companyIDs)
        {
        
            using HttpClient httpClient = new HttpClient();

            // Int64.ToString yields only digits and maybe a minus sign, so ToUpper leaves it
            // unchanged: 42 is sent as "42".
            guideMessageData guide = new() { companyIDStr = companyIDs.ToString().ToUpper() };

            // Both branches assign the same base address, so runExternal does not change where the
            // request goes.
            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                // new Uri throws UriFormatException if ApiDomain is not an absolute URI. Because
                // every request path starts with "/", any path in the base address is replaced: a
                // base ending in "/api/" still posts to the root-level "/updateAllGuidePopups".
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            // Nothing here cancels this token, so a request is bounded only by HttpClient's own
            // timeout, which defaults to 100 seconds.
            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            // Property names are matched case-sensitively, so reply fields differing only in case
            // stay at their defaults. Preserve adds $id metadata to the posted object and accepts
            // $id/$ref in replies. MaxDepth 128 doubles the default nesting limit of 64.
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // A non-success status does not throw here. The read below throws JsonException if the
            // body is not a JSON bool.
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guide, options, cancellationToken);
            // The bool is awaited but dropped, so the task completes only after the whole reply is
            // read, and an exception is the only sign of failure.
            await response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }



        /// <summary>
        /// Posts text, id, completion flag, wait flag, company id and table name for one step in a
        /// single request.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using HttpClient httpClient = new HttpClient();

            // companyIDs is already a string, so ToString returns it and ToUpper applies
            // current-culture rules, turning "ab12" into "AB12". A null company id throws
            // NullReferenceException before anything is sent.
            guideMessageData guide = new() { guideMessage = message, id = id, hasCompleted = hasCompleted, companyIDStr = companyIDs.ToString().ToUpper(), waitflag = waitflag, tableName = tableName };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", guide, options, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);
        }

        /// <summary>
        /// Same request as updateGuidePopups, but waitflag and tableName stay unset on the posted
        /// object.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {

            using HttpClient httpClient = new HttpClient();

            guideMessageData guide = new() { guideMessage = message, id = id, hasCompleted = hasCompleted, companyIDStr = companyID.ToString().ToUpper() };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", guide, options, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }


        /// <summary>
        /// Sends only message, id, wait flag and company id; hasCompleted is left unset.
        /// </summary>
        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {

            using HttpClient httpClient = new HttpClient();
            guideMessageData guide = new() { guideMessage = message, id = id, waitflag = waitFlag, companyIDStr = companyID.ToString().ToUpper() };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", guide, options, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);
        }


        /// <summary>
        /// The list is only returned: neither guides nor guidesLocal is updated. A JSON null body
        /// yields null.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {

            using HttpClient httpClient = new HttpClient();
    
            guideMessageData guide = new() { companyIDStr = companyID.ToString().ToUpper(), tableName = tableNames };

            var runExternal = 1;

            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await httpClient.PostAsJsonAsync("/getGuidePopups", guide, options, cancellationToken);
            // With Preserve, the reply may wrap the array as an object with $id and $values, which
            // this read unwraps.
            var data = await response.Content.ReadFromJsonAsync<List<guideMessageData>>(options, cancellationToken);

            return data;

        }

        /// <summary>
        /// Fetches one step by id and company id. It returns null for a JSON null body and caches
        /// nothing.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {

            using HttpClient httpClient = new HttpClient();

            guideMessageData guide = new() { id = id, companyIDStr = companyID.ToString().ToUpper() };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();

            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();

            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await httpClient.PostAsJsonAsync("/getGuidePopup", guide, options, cancellationToken);
            var data = await response.Content.ReadFromJsonAsync<guideMessageData>(options, cancellationToken);

            return data;

        }

        /// <summary>
        /// Marked async but never awaits, so it completes synchronously. It finds the step with
        /// this id and its numeric neighbours in guidesLocal, adjusts their show flags and returns
        /// the current step.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {

            // Convert.ToInt32 turns null into 0, so the neighbours looked up become "-1" and "1".
            // Non-numeric text throws FormatException, and values outside the int range throw
            // OverflowException.
            int idint = Convert.ToInt32(id);
            idint -= 1;
            int idintnext = Convert.ToInt32(id);
            // With default unchecked arithmetic, id "2147483647" wraps the next id to
            // "-2147483648".
            idintnext += 1;
            guideMessageData guide1 = new guideMessageData();
            guide1.id = idint.ToString();
            guide1.companyIDStr = companyID.ToString().ToUpper();
            // Neighbour ids are rebuilt from the parsed number, while the current step below is
            // matched by the raw text. For id "05" the neighbours are "4" and "6", and the current
            // step must be "05". Matching is ordinal, and the first of any duplicates wins.
            var guide1s = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());

            var guide2s = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

            guideMessageData guide = new guideMessageData();
            guide.id = id;
            guide.companyIDStr = companyID.ToString().ToUpper();

            // This local shadows the guides property and refers to the list entry itself, so show
            // changes below land in guidesLocal.
            var guides = guidesLocal.FirstOrDefault(x => x.id == id);

            // Without a cached previous step nothing changes, so a step whose predecessor is
            // missing keeps its current show flag; id "1", for instance, needs an entry "0".
            if (guide1s != null)
            {

                // Flags are compared as exact strings, so "true" or " 1" do not count. Example: id
                // "5" with entry "4" at "1" and entry "5" at "0" shows step 5 and leaves step 6
                // alone.
                if ((guide1s.hasCompleted == "1") && (guides != null && guides.hasCompleted == "0"))
                    { if (guides != null) guides.show = true; }
                else
                {
                    // In that case the current step is hidden, and the next one, if it is cached,
                    // is shown once the current step is completed. Other entries keep their existing show flags.
                    if (guides != null) guides.show = false;
                    // Example: entries "4"="1", "5"="1", "6"="0" hide step 5 and set show on step
                    // 6. If entry "4" is "0" and entry "5" is "0", step 5 is hidden and step 6 is
                    // untouched.
                    if (guide2s != null && guides?.hasCompleted == "1") guide2s.show = true;
                }
            }

            // Returns the live cache entry, or null when the id is not cached. A neighbour's new
            // flag is visible only through guidesLocal.
            return guides;

        }


    }

    /// <summary>
    /// Has the same members and request paths as GuideMethodsLogProductDetails. Each instance keeps
    /// its own guidesLocal.
    /// </summary>
    public class GuideMethodsLogDocs
    {
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// Flags changed through this list affect only the entry objects it holds.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();

        //--------------POST-----------------
        public async Task updateAllGuidePopups(Int64 companyIDs)
        {

            using HttpClient httpClient = new HttpClient();

            // Digits only, so upper-casing leaves the id unchanged.
            guideMessageData guide = new() { companyIDStr = companyIDs.ToString().ToUpper() };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                // An ApiDomain that is null or relative makes the Uri constructor throw before any
                // request.
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // The status code is not inspected; only the body read below can surface a failure.
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guide, options, cancellationToken);

            await response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }


        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {

            using HttpClient httpClient = new HttpClient();

            // A null message or id is still posted and reaches the server as a JSON null for that
            // property.
            guideMessageData guide = new() { guideMessage = message, id = id, hasCompleted = hasCompleted, companyIDStr = companyIDs.ToString().ToUpper(), waitflag = waitflag, tableName = tableName };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // A fresh HttpClient per call means each request sets up its own connection.
            var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", guide, options, cancellationToken);

            await response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);
        }


        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {

            using HttpClient httpClient = new HttpClient();

            // Carries the given hasCompleted value as is; nothing here forces it to any particular
            // value.
            guideMessageData guide = new() { guideMessage = message, id = id, hasCompleted = hasCompleted, companyIDStr = companyID.ToString().ToUpper() };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
  
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // The reply must be a JSON bool or the read below throws JsonException.
            var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", guide, options, cancellationToken);

            await response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }


        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {

            using HttpClient httpClient = new HttpClient();
            // Only the wait flag changes here; the completion flag is not sent.
            guideMessageData guide = new() { guideMessage = message, id = id, waitflag = waitFlag, companyIDStr = companyID.ToString().ToUpper() };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
      
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            // The endpoint is shared with the other class, so both send identical request shapes.
            var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", guide, options, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);
        }


        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {

            using HttpClient httpClient = new HttpClient();

            // tableNames is passed through unchanged; only the company id is upper-cased.
            guideMessageData guide = new() { companyIDStr = companyID.ToString().ToUpper(), tableName = tableNames };

            var runExternal = 1;

            GlobalVariable _global = new GlobalVariable();
            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();
  
            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await httpClient.PostAsJsonAsync("/getGuidePopups", guide, options, cancellationToken);
            // The list is returned without caching; storing it in guidesLocal is up to the caller.
            var data = await response.Content.ReadFromJsonAsync<List<guideMessageData>>(options, cancellationToken);

            return data;

        }

        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {

            using HttpClient httpClient = new HttpClient();

            // A null id is sent as JSON null, while a null companyID throws before sending.
            guideMessageData guide = new() { id = id, companyIDStr = companyID.ToString().ToUpper() };

            var runExternal = 1;
            GlobalVariable _global = new GlobalVariable();

            if (runExternal != 0)
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(_global.ApiDomain);
            }

            var cts = new CancellationTokenSource();

            var cancellationToken = cts.Token;

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await httpClient.PostAsJsonAsync("/getGuidePopup", guide, options, cancellationToken);
            // Case-sensitive matching means reply fields must use the guideMessageData names
            // exactly.
            var data = await response.Content.ReadFromJsonAsync<guideMessageData>(options, cancellationToken);

            return data;

        }

        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {

            // Both parses use the same text, so one FormatException stops the method before any
            // flag changes.
            int idint = Convert.ToInt32(id);
            idint -= 1;
            int idintnext = Convert.ToInt32(id);
            // Id "-2147483648" wraps the previous id to "2147483647" under unchecked arithmetic.
            idintnext += 1;
            guideMessageData guide1 = new guideMessageData();
            guide1.id = idint.ToString();
            guide1.companyIDStr = companyID.ToString().ToUpper();
            var guide1s = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());

            var guide2s = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

            guideMessageData guide = new guideMessageData();
            guide.id = id;
            guide.companyIDStr = companyID.ToString().ToUpper();

            // Matched by the exact text passed in, so whitespace or leading zeros must match the
            // cached id.
            var guides = guidesLocal.FirstOrDefault(x => x.id == id);

            // A missing previous entry leaves every flag as it was.
            if (guide1s != null)
            {

                // The current step is shown only if the previous one is "1" and the current one is
                // "0". Every other combination hides the current step and shows the next once the current one is "1".
                if ((guide1s.hasCompleted == "1") && (guides != null && guides.hasCompleted == "0"))
                { if (guides != null) guides.show = true; }
                else
                {
                    // Example: entries "4"="0" and "5"="0" hide step 5. Step 6 keeps its flag
                    // because step 5 is not "1".
                    if (guides != null) guides.show = false;
                    // Example: entries "4"="1", "5"="1" and "6" cached set show on step 6.
                    if (guide2s != null && guides?.hasCompleted == "1") guide2s.show = true;
                }
            }

            // Null when the id is not cached, even if a neighbour's flag was changed above.
            return guides;

        }


    }

}
