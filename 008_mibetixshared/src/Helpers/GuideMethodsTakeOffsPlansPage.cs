/*
 * Wraps calls to a guide-popup web API and steps through guide popups held in memory. Each network
 * method copies its arguments into a guideMessageData, opens its own HttpClient against
 * GlobalVariable.ApiDomain, posts the object as JSON to one route and reads the JSON reply with
 * the same serializer settings. getAllGuidePopups and getGuidePopup return what the server sends,
 * while the update methods read a bool reply and return nothing. getNextGuidePopup makes no
 * request and works only on guidesLocal, which a caller has to fill first because nothing in this
 * class writes to it.
 */
using mibetix.Global;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
    public class GuideMethodsTakeOffsPlansPage
    {
        /// <summary>
        /// getNextGuidePopup reads and changes this list in place. Entries are matched by their
        /// string id against idint.ToString(), so the previous and next lookups only find ids
        /// stored as plain integers such as "5", not "05".
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        public List<guideMessageData> guides
        {
            get;
            set;
        } = new List<guideMessageData>();

        /// <summary>
        /// Sends only the company id, asking the server to update every guide popup for that
        /// company. The long becomes decimal digits, so ToUpper leaves it unchanged: 42 gives "42".
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // The client is disposed when the method returns, after the reply has been read.
            using var httpClient = new HttpClient();
            var data = new guideMessageData();
            data.companyIDStr = companyIDs.ToString().ToUpper();

            int isLocal = 1;
            GlobalVariable GlobalVars = new GlobalVariable();
            // Both branches assign the same GlobalVariable.ApiDomain, so the target host does not
            // depend on isLocal. The leading slash in each route makes it resolve from the root of
            // that address.
            if (isLocal == 0)
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }
            else
            {
                httpClient.BaseAddress = new Uri(GlobalVars.ApiDomain);
            }

            // A default token is never cancelled, so the call ends only when the server replies or
            // HttpClient's own timeout fires.
            CancellationToken cancellationToken = new CancellationToken();
            // ReferenceHandler.Preserve makes the serializer add $id metadata to the posted
            // object. The status code is not checked before the body is parsed, so an error reply
            // whose body is not JSON surfaces as a JsonException from the read below.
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
        /// Posts a full popup record for the server to store: message, id, completion flag, wait
        /// flag and table name are sent as given. companyIDs is upper-cased with the current
        /// culture and throws NullReferenceException if it is null.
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
        /// Works like updateGuidePopups but without the wait flag or table name, and posts to the
        /// uncomplete route. hasCompleted is passed through unchanged, so the caller supplies the
        /// value the server should record.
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
        /// Sends the message, id, wait flag and company only, so hasCompleted and tableName keep
        /// whatever guideMessageData defaults to.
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
        /// Asks /getGuidePopups for the company's popups filtered by tableNames and returns the
        /// parsed list. A JSON null body gives null, not an empty list. Case-insensitive matching
        /// is off, so reply property names must match guideMessageData exactly.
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
        /// Fetches one popup by id and company. The result is whatever the server returns for that
        /// pair, and it is null if the body is JSON null.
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
        /// Runs synchronously despite async. It updates show flags on the guidesLocal entries
        /// around id and returns the entry for id, or null if none matches.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id,string companyID)
        {
            // Convert.ToInt32 throws FormatException for non-numeric text and turns a null id into
            // 0. For id "5" the neighbours are "4" (previous) and "6" (next).
            int idint = Convert.ToInt32(id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;
            guideMessageData guidePrev = new guideMessageData();
            guidePrev.id = idint.ToString();
            guidePrev.companyIDStr = companyID.ToString().ToUpper();
            // test is the previous entry, test2 the next and test3 the current one. Each lookup is
            // FirstOrDefault, so when ids are duplicated only the first match is used.
            var test = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            var test2 = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            guideMessageData guideCurr = new guideMessageData();
            guideCurr.id = id;
            guideCurr.companyIDStr = companyID.ToString().ToUpper();
            var test3 = guidesLocal.FirstOrDefault(x => x.id == id);
            // Nothing changes when there is no previous entry. For the first step (id "1" with no
            // "0"), the current entry is returned with show as it was. This braceless if governs
            // the whole if/else below.
            if(test!=null)
            if (test.hasCompleted == "1" && test3?.hasCompleted == "0")
            {
                if(test3!=null)
                test3.show = true;
            }
            else
            {
                // Any other case with a previous entry hides the current one. If the current one
                // is already completed, the next is shown instead: 4 and 5 both "1" hides 5 and
                // shows 6. The next-entry step runs even when the current entry is missing, but
                // its null-conditional check is then false.
                if (test3 != null)
                    test3.show = false;
                    if (test2 != null && test3?.hasCompleted == "1")
                    test2.show = true;
            }
            return test3;
        }
    }
}
