/*
 * Client-side helpers for guide popups. Each network method opens its own HttpClient, wraps its
 * arguments in a guideMessageData, POSTs it as JSON to one endpoint under GlobalVariable.ApiDomain
 * and reads a JSON reply. The four update-style methods read a bool reply and return nothing,
 * while getAllGuidePopups and getGuidePopup return what the server sent. getNextGuidePopup makes
 * no request: it works only on the guidesLocal list, which the caller must fill first, and sets
 * show flags on the entries it finds there. Apart from the two public lists, nothing is shared
 * between calls.
 */
using System.Net.Http.Json;
using SixLabors.ImageSharp;
using mibetix.Global;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
    /// <summary>
    /// Each request method builds its client, base address and serializer options afresh, so the
    /// only instance state is the two lists below.
    /// </summary>
    public class GuideMethods
    {

        /// <summary>
        /// Starts empty. getNextGuidePopup reads guidesLocal rather than this list, so filling only
        /// this one leaves that method finding nothing.
        /// </summary>
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// getNextGuidePopup searches this list by id and changes its entries' show flags in place.
        /// No method in this class adds to it, so the caller loads it, for instance from
        /// getAllGuidePopups.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// companyIDs is a long, so ToUpper leaves its digits unchanged. The server receives the
        /// number as text in companyIDStr, and every other field stays at its default.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // A new client is made for each call and disposed when the method returns, because of
            // the using declaration.
            using var httpClient = new HttpClient();
            guideMessageData iHRGCReviewEx = new guideMessageData
            {
                companyIDStr = companyIDs.ToString().ToUpper()
            };

            bool isRelease = true;
            GlobalVariable gv = new GlobalVariable();
            if (isRelease)

            {
                // new Uri throws UriFormatException unless ApiDomain is an absolute URI. The
                // request path below starts with a slash, so it resolves from the host root, and
                // any path segment in ApiDomain is dropped.
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            else

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            } var ct = new CancellationToken(); // for used within blazor

            // Preserve makes the serializer write and expect $id and $ref metadata. Case-sensitive
            // matching means reply property names must match guideMessageData exactly, so the
            // server has to use the same conventions.
            var options = new System.Text.Json.JsonSerializerOptions

            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128, // increase from 64 which is the default
            };

            // The status code is not checked. If the reply body is not valid JSON for a bool, the
            // next line throws JsonException.
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", iHRGCReviewEx, options, ct);
            var Issave = await response.Content.ReadFromJsonAsync<bool>(options, ct); // Read to single

            return;

        }
        public async Task updateGuidePopups(string message,string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using var httpClient = new HttpClient();
            // companyIDs is already a string here, so ToString returns it unchanged and ToUpper
            // applies the current culture. A null companyIDs throws NullReferenceException before
            // any request is made.
            guideMessageData iHRGCReviewEx = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyIDs.ToString().ToUpper(),
                waitflag = waitflag,
                tableName = tableName,
            };

            bool isRelease = true;
            GlobalVariable gv = new GlobalVariable();
            if (isRelease)

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            else

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            } var ct = new CancellationToken(); // for used within blazor

            var options = new System.Text.Json.JsonSerializerOptions

            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128, // increase from 64 which is the default
            };

            var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", iHRGCReviewEx, options, ct);
            var Issave = await response.Content.ReadFromJsonAsync<bool>(options, ct); // Read to single

            return;

        }
        /// <summary>
        /// Sends message, id, hasCompleted and companyID but leaves waitflag and tableName unset,
        /// so the endpoint sees their defaults.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {
            using var httpClient = new HttpClient();
            guideMessageData iHRGCReviewEx = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyID.ToString().ToUpper()
            };

            bool isRelease = true;
            GlobalVariable gv = new GlobalVariable();
            if (isRelease)

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            else

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            } var ct = new CancellationToken(); // for used within blazor

            var options = new System.Text.Json.JsonSerializerOptions

            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128, // increase from 64 which is the default
            };

            var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", iHRGCReviewEx, options, ct);
            var Issave = await response.Content.ReadFromJsonAsync<bool>(options, ct); // Read to single

            return;

        }
        /// <summary>
        /// Same request shape as uncompleteGuidePopups, but it carries waitFlag in place of
        /// hasCompleted.
        /// </summary>
        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {
            using var httpClient = new HttpClient();
            guideMessageData iHRGCReviewEx = new guideMessageData
            {
                guideMessage = message,
                id = id,
                waitflag = waitFlag,
                companyIDStr = companyID.ToString().ToUpper(),
            };

            bool isRelease = true;
            GlobalVariable gv = new GlobalVariable();
            if (isRelease)

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            else

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            } var ct = new CancellationToken(); // for used within blazor

            var options = new System.Text.Json.JsonSerializerOptions

            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128, // increase from 64 which is the default
            };

            var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", iHRGCReviewEx, options, ct);
            var Issave = await response.Content.ReadFromJsonAsync<bool>(options, ct); // Read to single

            return;

        }
        /// <summary>
        /// Only companyIDStr and tableName are sent.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {
            using var httpClient = new HttpClient();
            guideMessageData iHRGCReviewEx = new guideMessageData
            {
                companyIDStr = companyID.ToString().ToUpper(),
                tableName = tableNames,
            };

            bool isRelease = true;
            GlobalVariable gv = new GlobalVariable();
            if (isRelease)

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            else

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            } var ct = new CancellationToken(); // for used within blazor

            var options = new System.Text.Json.JsonSerializerOptions

            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128, // increase from 64 which is the default
            };

            var response = await httpClient.PostAsJsonAsync("/getGuidePopups", iHRGCReviewEx, options, ct);
            // The list is returned exactly as deserialised. A JSON null body yields null rather
            // than an empty list, so a caller storing the result in guidesLocal has to allow for
            // that.
            List<guideMessageData> iHRGCReviewExReturn = await response.Content.ReadFromJsonAsync<List<guideMessageData>>(options, ct);

            return iHRGCReviewExReturn;

        }
        /// <summary>
        /// Sends only id and companyIDStr, and returns null if the server answers with a JSON null.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using var httpClient = new HttpClient();
            guideMessageData iHRGCReviewEx = new guideMessageData
            {
                id = id,
                companyIDStr = companyID.ToString().ToUpper()
            };

            bool isRelease = true;
            GlobalVariable gv = new GlobalVariable();
            if (isRelease)

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            else

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            } var ct = new CancellationToken(); // for used within blazor

            var options = new System.Text.Json.JsonSerializerOptions

            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128, // increase from 64 which is the default
            };

            var response = await httpClient.PostAsJsonAsync("/getGuidePopup", iHRGCReviewEx, options, ct);
            guideMessageData iHRGCReviewExReturn = await response.Content.ReadFromJsonAsync<guideMessageData>(options, ct); // Read to single

            return iHRGCReviewExReturn;

        }

        /// <summary>
        /// Decides locally whether guide id should show, based on the guide numbered one below it.
        /// id must parse as an int, or Convert.ToInt32 throws; a null id gives 0. For example, id
        /// "5" checks "4" and "6": if 4 is completed ("1") and 5 is not ("0"), 5 shows. Otherwise 5
        /// is hidden, and 6 is shown once 5 is completed.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // Convert.ToInt32 parses with the current culture. idint becomes the previous guide's
            // number, and the next number is parsed again separately.
            int idint = Convert.ToInt32(id);
            idint  = idint - 1;

            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;
            var model1 = new guideMessageData();

            model1.id = idint.ToString();
            model1.companyIDStr = companyID.ToString().ToUpper();

           
            // Lookups compare id strings exactly. The neighbours' ids come from int.ToString and
            // the current guide's from the raw id, so id "05" finds "4" and "6" but matches itself
            // only if it is stored as "05".
            guideMessageData guidemessageData1 = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            guideMessageData guidemessageData2 = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            guideMessageData guidemessageData3 = new guideMessageData();
            guidemessageData3.id = id;
            guidemessageData3.companyIDStr = companyID.ToString().ToUpper();
            // If no entry has this exact id, this is null: no flag changes and null is returned.
            guideMessageData guideMessageData =  guidesLocal.FirstOrDefault(x => x.id == id);


            // With no previous guide in the list (say id "1" and no "0"), no show flag changes and
            // the current entry comes back as it was.
            if (guidemessageData1 != null)
            {
                if(guidemessageData1.hasCompleted =="1" && guideMessageData?.hasCompleted =="0")
                {
                    if (guideMessageData != null)
                    {
                        guideMessageData.show = true;
                    }
                    
                }
                else
                {
                    if (guideMessageData != null)
                    {
                        guideMessageData.show = false;
                    }
                    // Reached when the previous guide is not completed or this one is not "0". The
                    // next guide is revealed only when this one is "1", and no code here ever sets
                    // its flag back to false.
                    if (guidemessageData2 != null && guideMessageData?.hasCompleted == "1")
                    {
                        guidemessageData2.show = true;
                    }
                   

                 }
            }


            // This is the same instance held in guidesLocal, so changes made to it also change the
            // cached list entry.
            return guideMessageData;
        }

    }
}
