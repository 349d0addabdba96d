/*
 * Holds the same guide-popup client logic as GuideMethodsEstimateDetails, as a separate class with
 * its own guidesLocal list. Every request method builds a fresh HttpClient on
 * GlobalVariable.ApiDomain and POSTs a partly filled guideMessageData to one endpoint, using
 * shared JSON options with reference preservation. The read methods return the decoded reply,
 * while the write methods discard the boolean result. getNextGuidePopup is purely local: it walks
 * guidesLocal by numeric id and switches show flags on the current and following step.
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
    public class GuideMethodsEstimateLocation
    {
        /// <summary>
        /// Only the company id goes out. A long has no letters, so ToUpper leaves its text as is,
        /// and the decoded boolean is not used.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            using HttpClient client = new HttpClient();
            int inDebug = 1;
            GlobalVariable gb = new GlobalVariable();
            if (inDebug != 0)
            {
                // The Uri constructor throws if ApiDomain is not an absolute address. Because
                // endpoint paths start with "/", they resolve from the host root.
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            else
            {
                client.BaseAddress = new Uri(gb.ApiDomain);
            }
            // This token never signals cancellation, so only the client's timeout limits how long
            // the call waits.
            CancellationToken retVal = new CancellationToken();
            guideMessageData messageData = new guideMessageData();
            messageData.companyIDStr = companyIDs.ToString().ToUpper();
            JsonSerializerOptions options = new JsonSerializerOptions();
            // Member names are written without a naming policy and must match exactly when read,
            // so server and client must use the same casing.
            options.PropertyNameCaseInsensitive = false;
            // Reference preservation adds $id metadata on write and resolves $id/$ref on read,
            // which stops cycles from throwing.
            options.ReferenceHandler = ReferenceHandler.Preserve;
            options.MaxDepth = 128;
            HttpResponseMessage returnValue = await client.PostAsJsonAsync("/updateAllGuidePopups", messageData, options, retVal);
            // A reply body that is not a JSON boolean makes this throw JsonException.
            var content = await returnValue.Content.ReadFromJsonAsync<bool>(options);
        }
        /// <summary>
        /// A null companyIDs throws NullReferenceException at ToUpper before the request starts.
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
        /// waitflag and tableName are not set and go out with their defaults.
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
        /// hasCompleted and tableName are left unset here.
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
        /// Must be filled by the caller before getNextGuidePopup is called. That method changes
        /// show on these objects directly and does not reload them.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// Returns null rather than an empty list if the server answers with JSON null.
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
        /// No await happens, so the Task is already complete when it is returned. A non-numeric id
        /// throws FormatException, and a null id counts as 0.
        /// </summary>
        public async Task<guideMessageData?> getNextGuidePopup(string id, string companyID)
        {
            // For id "8", the previous step is "7" and the next is "9", both matched as exact
            // strings.
            int idint = Convert.ToInt32( id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;
            guideMessageData idm = new guideMessageData();
            idm.id = idint.ToString();
            idm.companyIDStr = companyID.ToString().ToUpper();
            var guideThis = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            var gudieNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            guideMessageData cid = new guideMessageData();
            cid.id = id;
            cid.companyIDStr = companyID.ToString().ToUpper();
            var guideRetVal = guidesLocal.FirstOrDefault(x => x.id == id);
            // When no previous step exists, nothing changes. The first step, whose predecessor
            // would be "0", is returned as loaded.
            if (guideThis != null)
            {
                // Shows step 8 only when step 7 holds "1" and step 8 holds "0"; any other
                // combination falls through to the hiding branch.
                if (guideThis.hasCompleted == "1" && guideRetVal != null && guideRetVal.hasCompleted == "0")
                {
                    if (guideRetVal != null)
                    {
                        guideRetVal.show = true;
                    }
                }
                else
                {
                    // This branch hides the current popup, and shows the next only when the current
                    // step is completed.
                    if (guideRetVal != null)
                    {
                        guideRetVal.show = false;
                    }
                    // Step 9 is shown only after step 8 is "1". A missing step 8 leaves step 9
                    // unchanged because the null-conditional check fails.
                    if (gudieNext != null && guideRetVal?.hasCompleted == "1")
                    {
                        gudieNext.show = true;
                    }
                }
            }
            // Returns null if no popup has this id.
            return guideRetVal;
        }
    }
}
