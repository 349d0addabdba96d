/*
 * Calls the guide-popup API for one company and decides locally which popup in a numbered sequence
 * to show. Each network method creates its own HttpClient against GlobalVariable.ApiDomain, fills
 * only the guideMessageData fields its endpoint needs, POSTs them as JSON and reads the reply with
 * the same serializer options. getAllGuidePopups and getGuidePopup return server data, while the
 * update methods read the boolean reply and drop it. getNextGuidePopup sends no request and works
 * only on guidesLocal, which the caller must fill first.
 */
using Blazored.LocalStorage;
using mibetix.Global;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace mibetix.shared.Helpers
{
    public class GuideMethodsEstimateDetails
    {
        /// <summary>
        /// Sends only companyIDStr, built from the numeric id (42 becomes "42", and ToUpper leaves
        /// digits unchanged). The boolean reply is read and dropped, so a caller learns of a
        /// failure only through an exception.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            using HttpClient client = new HttpClient();
            int inDebug = 1;
            GlobalVariable gb = new GlobalVariable();
            if (inDebug != 0)
            {
                // BaseAddress must be an absolute URI, or the Uri constructor throws. The leading
                // slash in each endpoint path resolves from the root of that address, so any path
                // part of ApiDomain is dropped.
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            else
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            // A default CancellationToken can never be cancelled, so the request runs until it
            // completes or HttpClient's own timeout fires.
            CancellationToken retVal = new CancellationToken();
            guideMessageData messageData = new guideMessageData();
            messageData.companyIDStr = companyIDs.ToString().ToUpper();
            JsonSerializerOptions options = new JsonSerializerOptions();
            // No naming policy is set and reading is case-sensitive, so JSON property names must
            // match the guideMessageData member names exactly, both when writing and when reading.
            options.PropertyNameCaseInsensitive = false;
            // Preserve makes the writer emit $id metadata and lets the reader resolve $id/$ref, so
            // object cycles do not throw.
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            HttpResponseMessage returnValue = await client.PostAsJsonAsync("/updateAllGuidePopups", messageData, options, retVal);
            // Throws JsonException if the body is not a JSON boolean, for example an error page
            // sent back with a failure status.
            var content = await returnValue.Content.ReadFromJsonAsync<bool>(options);
        }
        /// <summary>
        /// Sends every editable field of one popup. companyIDs is a string here, so ToUpper changes
        /// any letters, and a null value throws NullReferenceException before any request is made.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using HttpClient client = new HttpClient();
            int inDebug = 1;
            GlobalVariable gb = new GlobalVariable();
            if (inDebug != 0)
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            else
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }

            CancellationToken retVal = new CancellationToken();
            guideMessageData messageData = new guideMessageData();
            messageData.guideMessage = message;
            messageData.id = id;
            messageData.hasCompleted = hasCompleted;
            messageData.companyIDStr = companyIDs.ToString().ToUpper();
            messageData.waitflag = waitflag;
            messageData.tableName = tableName;
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            HttpResponseMessage returnValue = await client.PostAsJsonAsync("/updateGuidePopups", messageData, options, retVal);
            var content = await returnValue.Content.ReadFromJsonAsync<bool>(options);
        }
        /// <summary>
        /// Uses the same request shape as updateGuidePopups but without waitflag and tableName,
        /// which keep their guideMessageData defaults.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {
            using HttpClient client = new HttpClient();
            int inDebug = 1;
            GlobalVariable gb = new GlobalVariable();
            if (inDebug != 0)
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            else
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }

            CancellationToken retVal = new CancellationToken();
            guideMessageData messageData = new guideMessageData();
            messageData.guideMessage = message;
            messageData.id = id;
            messageData.hasCompleted = hasCompleted;
            messageData.companyIDStr = companyID.ToString().ToUpper();
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            HttpResponseMessage returnValue = await client.PostAsJsonAsync("/uncompleteGuidePopups", messageData, options, retVal);
            var content = await returnValue.Content.ReadFromJsonAsync<bool>(options);
        }
        /// <summary>
        /// Sends the wait flag in place of hasCompleted, and the other fields keep their defaults.
        /// </summary>
        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {
            using HttpClient client = new HttpClient();
            int inDebug = 1;
            GlobalVariable gb = new GlobalVariable();
            if (inDebug != 0)
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            else
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }

            CancellationToken retVal = new CancellationToken();
            guideMessageData messageData = new guideMessageData();
            messageData.guideMessage = message;
            messageData.id = id;
            messageData.waitflag = waitFlag;
            messageData.companyIDStr = companyID.ToString().ToUpper();
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            HttpResponseMessage returnValue = await client.PostAsJsonAsync("/waitflagGuidePopups", messageData, options, retVal);
            var content = await returnValue.Content.ReadFromJsonAsync<bool>(options);
        }
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// getNextGuidePopup searches this list by id and changes the show flag on its items in
        /// place. Nothing in this class fills it, so the caller must load it, for example from
        /// getAllGuidePopups, before moving between steps.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// tableNames is passed through unchanged as tableName. The decoded list is returned as it
        /// arrives and is null if the body is the JSON literal null.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {
            using HttpClient client = new HttpClient();
            int inDebug = 1;
            GlobalVariable gb = new GlobalVariable();
            if (inDebug != 0)
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            else
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            CancellationToken retVal = new CancellationToken();
            guideMessageData messageData = new guideMessageData();
            messageData.companyIDStr = companyID.ToString().ToUpper();
            messageData.tableName = tableNames;
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            HttpResponseMessage returnValue = await client.PostAsJsonAsync("/getGuidePopups", messageData, options, retVal);
            return await returnValue.Content.ReadFromJsonAsync<List<guideMessageData>>(options);
        }
        // The return type is nullable, because the query doesn't always return a value.
        public async Task<guideMessageData?> getGuidePopup(string id, string companyID)
        {
            using HttpClient client = new HttpClient();
            int inDebug = 1;
            GlobalVariable gb = new GlobalVariable();
            if (inDebug != 0)
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            else
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            CancellationToken retVal = new CancellationToken();
            guideMessageData messageData = new guideMessageData();
            messageData.id = id;
            messageData.companyIDStr = companyID.ToString().ToUpper();
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.PropertyNameCaseInsensitive = false;
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            HttpResponseMessage returnValue = await client.PostAsJsonAsync("/getGuidePopup", messageData, options, retVal);
            var content = await returnValue.Content.ReadFromJsonAsync<guideMessageData?>(options);
            // If the response contains content, we return it.
            return content;
        }
        /// <summary>
        /// Runs synchronously on guidesLocal even though it returns a Task. Convert.ToInt32 throws
        /// FormatException for a non-numeric id and turns null into 0.
        /// </summary>
        public async Task<guideMessageData?> getNextGuidePopup(string id, string companyID)
        {
            // For id "5", step "4" is treated as the previous step and "6" as the next one.
            int idint = Convert.ToInt32( id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;
            guideMessageData idm = new guideMessageData();
            idm.id = idint.ToString();
            idm.companyIDStr = companyID.ToString().ToUpper();
            // Lookups compare strings, so a neighbour stored as "04" is not found when "4" is
            // searched for.
            var guideThis = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            var gudieNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            guideMessageData cid = new guideMessageData();
            cid.id = id;
            cid.companyIDStr = companyID.ToString().ToUpper();
            var guideRetVal = guidesLocal.FirstOrDefault(x => x.id == id);
            // With no previous step, such as id "1" looking for "0", no show flag changes and the
            // current popup is returned untouched.
            if (guideThis != null)
            {
                // With step 4 at "1" and step 5 at "0", step 5 becomes visible. Only the exact
                // strings "1" and "0" take this path, and any other value goes to the else branch.
                if (guideThis.hasCompleted == "1" && guideRetVal != null && guideRetVal.hasCompleted == "0")
                {
                    if (guideRetVal != null)
                    {
                        guideRetVal.show = true;
                    }
                }
                else
                {
                    // In this branch the current popup is hidden, and the next one is shown only
                    // when the current step is completed.
                    if (guideRetVal != null)
                    {
                        guideRetVal.show = false;
                    }
                    // If step 5 is already "1", step 6 is shown while step 5 stays hidden. If step
                    // 6 is missing, only the hide takes place.
                    if (gudieNext != null && guideRetVal?.hasCompleted == "1")
                    {
                        gudieNext.show = true;
                    }
                }
            }
            // Returns the popup whose id equals the argument, or null when guidesLocal has no such
            // entry, with its show flag possibly changed.
            return guideRetVal;
        }
    }
}
