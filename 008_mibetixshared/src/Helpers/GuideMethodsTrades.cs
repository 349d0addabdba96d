/*
 * Calls a guide-popup web API and walks guide popups kept in memory. It has the same members,
 * routes and serializer settings as GuideMethodsTakeOffsPlansPage. Each request method fills a
 * fresh guideMessageData, opens a short-lived HttpClient on GlobalVariable.ApiDomain, posts JSON
 * and parses the JSON reply. The two getters return the parsed data, and the update methods read a
 * bool and return nothing. getNextGuidePopup stays local and only touches guidesLocal, which
 * callers must populate because this class never assigns to it.
 */
using mibetix.Global;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
    public class GuideMethodsTrades
    {
        /// <summary>
        /// getNextGuidePopup changes show on entries of this list directly. Ids are compared as
        /// strings built from int.ToString(), so "07" style ids are not found as neighbours.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        public List<guideMessageData> guides
        {
            get;
            set;
        } = new List<guideMessageData>();

        /// <summary>
        /// Posts only the company id so the server updates all of that company's guide popups. A
        /// long prints as digits, so ToUpper has no effect: 7 becomes "7".
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // Disposed at the end of the method, once the reply body has been read.
            using var httpClient = new HttpClient();
            var data = new guideMessageData();
            data.companyIDStr = companyIDs.ToString().ToUpper();

            int isLocal = 1;
            GlobalVariable GlobalVars = new GlobalVariable();
            // The same ApiDomain is set in both branches, so isLocal does not change where
            // requests go. Routes start with "/" and therefore resolve from the root of that base
            // address.
            if (isLocal == 0)
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }

            // A fresh CancellationToken can never be cancelled. Only a server reply or
            // HttpClient's timeout ends the wait.
            CancellationToken cancellationToken = new CancellationToken();
            // With Preserve, the serializer writes $id metadata into the posted JSON. The response
            // status is not checked first, so a non-JSON error body makes the read below throw
            // JsonException.
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", data, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            var result = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        }

        /// <summary>
        /// Sends a complete popup record (message, id, completion flag, wait flag, table name)
        /// unchanged. Only companyIDs is altered: it is upper-cased using the current culture, and
        /// a null value throws NullReferenceException.
        /// </summary>
        public async Task updateGuidePopups(string message,string id,string hasCompleted,string waitflag, string companyIDs,string tableName)
        {
            using var httpClient = new HttpClient();
            var data = new guideMessageData();
            data.guideMessage = message;
            data.id = id;
            data.hasCompleted = hasCompleted;
            data.companyIDStr = companyIDs.ToString().ToUpper();
            data.waitflag = waitflag;
            data.tableName = tableName;
            int isLocal = 1;
            GlobalVariable GlobalVars = new GlobalVariable();
            if (isLocal == 0)
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", data, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            var result = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        }
        /// <summary>
        /// Like updateGuidePopups minus the wait flag and table name, posted to the uncomplete
        /// route. The caller decides the hasCompleted value, which is sent as is.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {
            using var httpClient = new HttpClient();
            var data = new guideMessageData();
            data.guideMessage = message;
            data.id = id;
            data.hasCompleted = hasCompleted;
            data.companyIDStr = companyID.ToString().ToUpper();
            int isLocal = 1;
            GlobalVariable GlobalVars = new GlobalVariable();
            if (isLocal == 0)
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", data, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            var result = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        }
        
        /// <summary>
        /// Carries message, id, wait flag and company only. The other guideMessageData fields stay
        /// at their defaults.
        /// </summary>
        public async Task waitflagGuidePopups(string message,string id,string waitFlag, string companyID)
        {
            using var httpClient = new HttpClient();
            var data = new guideMessageData();
            data.guideMessage = message;
            data.id = id;
            data.waitflag = waitFlag;
            data.companyIDStr = companyID.ToString().ToUpper();
            int isLocal = 1;
            GlobalVariable GlobalVars = new GlobalVariable();
            if (isLocal == 0)
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", data, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            var result = await response.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            
        }

        /// <summary>
        /// Requests the company's popups for tableNames from /getGuidePopups and returns the parsed
        /// list, which is null if the body is JSON null. Property names in the reply must match
        /// exactly, since case-insensitive matching is off.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID,string tableNames)
        {
            using var httpClient = new HttpClient();
            var data = new guideMessageData();
            data.companyIDStr = companyID.ToString().ToUpper();
            data.tableName = tableNames;
            int isLocal = 1;
            GlobalVariable GlobalVars = new GlobalVariable();
            if (isLocal == 0)
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            var response = await httpClient.PostAsJsonAsync("/getGuidePopups", data, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            return await response.Content.ReadFromJsonAsync<List<guideMessageData>>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        }
        /// <summary>
        /// Retrieves a single popup for the given id and company as the server returns it. A JSON
        /// null body yields null.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id,string companyID)
        {
            using var httpClient = new HttpClient();
            var data = new guideMessageData();
            data.id = id;
            data.companyIDStr = companyID.ToString().ToUpper();
            int isLocal = 1;
            GlobalVariable GlobalVars = new GlobalVariable();
            if (isLocal == 0)
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }

            CancellationToken cancellationToken = new CancellationToken();
            var response = await httpClient.PostAsJsonAsync("/getGuidePopup", data, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            }, cancellationToken);
            return await response.Content.ReadFromJsonAsync<guideMessageData>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        }
        /// <summary>
        /// No await inside, so it completes synchronously. It adjusts show flags around id in
        /// guidesLocal and returns the current entry, or null when id is not present.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id,string companyID)
        {
            // Non-numeric text makes Convert.ToInt32 throw FormatException, and a null id becomes
            // 0. For id "3", previous is "2" and next is "4".
            int idint = Convert.ToInt32(id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;
            guideMessageData guidePrev = new guideMessageData();
            guidePrev.id = idint.ToString();
            guidePrev.companyIDStr = companyID.ToString().ToUpper();
            // test is the previous entry, test2 the next and test3 the current. With duplicate
            // ids, FirstOrDefault picks the first one.
            var test = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            var test2 = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            guideMessageData guideCurr = new guideMessageData();
            guideCurr.id = id;
            guideCurr.companyIDStr = companyID.ToString().ToUpper();
            var test3 = guidesLocal.FirstOrDefault(x => x.id == id);
            // With no previous entry nothing is changed. For id "1" with no "0" in the list, the
            // current entry comes back untouched. The braceless if covers the entire if/else that
            // follows.
            if(test!=null)
            if (test.hasCompleted == "1" && test3?.hasCompleted == "0")
            {
                if(test3!=null)
                test3.show = true;
            }
            else
            {
                // Otherwise the current entry is hidden. When it is itself completed, the next one
                // is shown instead: 2 and 3 both "1" hides 3 and shows 4. If the current entry is
                // missing, test3?.hasCompleted is null and the next stays as it was.
                if (test3 != null)
                    test3.show = false;
                    if (test2 != null && test3?.hasCompleted == "1")
                    test2.show = true;
            }
            return test3;
        }
    }
}
