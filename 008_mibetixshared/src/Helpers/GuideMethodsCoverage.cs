/*
 * Client calls for guide popup endpoints. Each request method builds a guideMessageData from its
 * arguments, posts it as JSON to a path under GlobalVariable.ApiDomain through a short-lived
 * HttpClient and deserialises the reply. getAllGuidePopups and getGuidePopup return the server's
 * data, while the other four posting methods read a bool and return nothing to the caller.
 * getNextGuidePopup sends nothing: it reads guidesLocal, which callers populate beforehand, and
 * sets show flags on the current and next entries. The two public lists are the only state kept
 * between calls.
 */
using System.Net.Http.Json;
using SixLabors.ImageSharp;
using mibetix.Global;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
    /// <summary>
    /// Holds no client or settings of its own, because every request method creates its HttpClient,
    /// GlobalVariable and JsonSerializerOptions inside the call.
    /// </summary>
    public class GuideMethodsCoverage
    {

        /// <summary>
        /// Public list that starts empty. getNextGuidePopup searches guidesLocal, not this one.
        /// </summary>
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// Searched by id in getNextGuidePopup, whose show changes land on these entries. Nothing
        /// in this class fills it, so loading it is up to the caller.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// Only companyIDStr is set. For a long, ToString yields digits and an optional minus sign,
        /// which ToUpper leaves as they are.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // The using declaration disposes this client when the method ends, after the reply has
            // been read.
            using var httpClient = new HttpClient();
            guideMessageData iHRGCReviewEx = new guideMessageData
            {
                companyIDStr = companyIDs.ToString().ToUpper()
            };

            bool isRelease = true;
            GlobalVariable gv = new GlobalVariable();
            if (isRelease)

            {
                // ApiDomain must be an absolute URI or new Uri throws. Because the request path
                // starts with "/", a base such as a host plus "/api/" loses the "/api" part when
                // the path is resolved.
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            }

            else

            {
                httpClient.BaseAddress = new Uri(gv.ApiDomain);
            } var ct = new CancellationToken(); // for used within blazor

            // Case-sensitive names and Preserve reference metadata apply both to the body sent and
            // to the reply read. MaxDepth 128 lets replies nest deeper before JsonException is
            // thrown.
            var options = new System.Text.Json.JsonSerializerOptions

            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128, // increase from 64 which is the default
            };

            // Any HTTP status is accepted here. Only the body matters, and it must parse as a JSON
            // bool or the next read throws.
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", iHRGCReviewEx, options, ct);
            var Issave = await response.Content.ReadFromJsonAsync<bool>(options, ct); // Read to single

            return;

        }
        public async Task updateGuidePopups(string message,string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using var httpClient = new HttpClient();
            // All six fields are set. Passing a null companyIDs fails on ToString with
            // NullReferenceException, so nothing is sent.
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
        /// waitflag and tableName stay at their defaults, because only the four arguments are
        /// copied into the request.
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
        /// Note that the argument is waitFlag and the field is waitflag; hasCompleted and tableName
        /// are not sent.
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
        /// The request carries companyIDStr and tableName only.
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
            // A JSON null body gives back null instead of an empty list, which matters if the
            // result is placed straight into guidesLocal.
            List<guideMessageData> iHRGCReviewExReturn = await response.Content.ReadFromJsonAsync<List<guideMessageData>>(options, ct);

            return iHRGCReviewExReturn;

        }
        /// <summary>
        /// Returns whatever single object the server sends for this id and company, or null for a
        /// JSON null body.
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
        /// id must parse as an int, or Convert.ToInt32 throws. Example: id "3" looks at "2" and
        /// "4". If 2 has hasCompleted "1" and 3 has "0", 3 shows; otherwise 3 is hidden, and 4 is
        /// shown once 3 is completed.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // A non-numeric id throws FormatException here, and a null id parses as 0, giving
            // neighbours "-1" and "1".
            int idint = Convert.ToInt32(id);
            idint  = idint - 1;

            // The id is parsed a second time to get the number of the following guide.
            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;
            var model1 = new guideMessageData();

            model1.id = idint.ToString();
            model1.companyIDStr = companyID.ToString().ToUpper();

           
            // Neighbour ids are formatted by int.ToString, while the current guide is matched on
            // the raw id, so an id such as "03" finds "2" and "4" only if those are stored without
            // leading zeros.
            guideMessageData guidemessageData1 = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            guideMessageData guidemessageData2 = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
            guideMessageData guidemessageData3 = new guideMessageData();
            guidemessageData3.id = id;
            guidemessageData3.companyIDStr = companyID.ToString().ToUpper();
            // If several entries share an id, FirstOrDefault picks the earliest one, and the
            // others keep their flags.
            guideMessageData guideMessageData =  guidesLocal.FirstOrDefault(x => x.id == id);


            // When the previous guide is missing from guidesLocal, nothing is changed at all.
            if (guidemessageData1 != null)
            {
                // The null-conditional operator turns a missing current guide into a failed test,
                // so the else branch runs; the next guide is shown only once this one is completed.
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
                    // The next guide is only ever switched on, never off. For example, with "2"
                    // complete and "3" marked "1", guide 3 is hidden and 4 is shown.
                    if (guidemessageData2 != null && guideMessageData?.hasCompleted == "1")
                    {
                        guidemessageData2.show = true;
                    }
                   

                 }
            }


            // Returns the list's own object, or null, so show changes on it are visible through
            // guidesLocal as well.
            return guideMessageData;
        }

    }
}
