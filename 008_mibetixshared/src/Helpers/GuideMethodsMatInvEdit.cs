/*
 * Wraps a set of guide-popup endpoints on the API host and adds a local rule for which guide step
 * is shown. Each remote method builds a guideMessageData request and posts it as JSON to a fixed
 * path under GlobalVariable().ApiDomain, using the same serializer options each time. It then
 * reads the JSON reply, which is either a bool acknowledgement or guide records. getNextGuidePopup
 * makes no request: it looks up the previous, current and next step by numeric id in guidesLocal
 * and sets their show flags in place.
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
using mibetix.shared;
using mibetix.Global;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
    #region GuideMethodsMatInvEdit
    public class GuideMethodsMatInvEdit
    {
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// getNextGuidePopup searches only this list, matches entries by their id string and
        /// changes show on the entries it finds; with an empty list it changes nothing and returns
        /// null.
        /// </summary>
        public List<guideMessageData> guidesLocal =  new List<guideMessageData>();

        /// <summary>
        /// Sends only the company id, so 42 goes out as "42". The bool reply is read but not
        /// returned, so a caller sees a failure only as an exception.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            using (var httpClient = new HttpClient())
            {
                var login = new guideMessageData
                {
                    companyIDStr = companyIDs.ToString().ToUpper()
                };
                httpClient.BaseAddress = new Uri(new GlobalVariable().ApiDomain);
                CancellationToken cancellationToken = new CancellationToken();

                // With ReferenceHandler.Preserve the request is written with "$id" metadata.
                // Because names are case-sensitive, reply properties must match the
                // guideMessageData property names exactly or they keep their defaults.
                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // PostAsJsonAsync does not throw on a non-success status. The body is still parsed
                // on the next line, so an error reply that is not a JSON bool ends in a
                // JsonException.
                var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", login, options, cancellationToken);
                bool _userdetails = await response.Content.ReadFromJsonAsync<bool>(options);
            }


        }


        /// <summary>
        /// Sends the full step record as strings. ToString on the string companyIDs returns it
        /// unchanged and ToUpper capitalises any letters; a null companyIDs throws
        /// NullReferenceException before any request is made.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using (var httpClient = new HttpClient())
            {
                var login = new guideMessageData
                {
                    guideMessage = message,
                    id = id,
                    hasCompleted = hasCompleted,
                    companyIDStr = companyIDs.ToString().ToUpper(),
                    waitflag = waitflag,
                    tableName = tableName
                };
                httpClient.BaseAddress = new Uri(new GlobalVariable().ApiDomain);
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", login, options, cancellationToken);
                bool _userdetails = await response.Content.ReadFromJsonAsync<bool>(options);
            }
        }


        /// <summary>
        /// The wait flag and table name are not set here, so they go out as the type's defaults.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {
            using (var httpClient = new HttpClient())
            {
                var login = new guideMessageData
                {
                    guideMessage = message,
                    id = id,
                    hasCompleted = hasCompleted,
                    companyIDStr = companyID.ToString().ToUpper()
                };
                httpClient.BaseAddress = new Uri(new GlobalVariable().ApiDomain);
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", login, options, cancellationToken);
                bool _userdetails = await response.Content.ReadFromJsonAsync<bool>(options);
            }
        }

        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {
            using (var httpClient = new HttpClient())
            {
                var login = new guideMessageData
                {
                    guideMessage = message,
                    id = id,
                    waitflag= waitFlag,
                    companyIDStr = companyID.ToString().ToUpper()
                };
                httpClient.BaseAddress = new Uri(new GlobalVariable().ApiDomain);
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", login, options, cancellationToken);
                bool _userdetails = await response.Content.ReadFromJsonAsync<bool>(options);
            }
        }

        /// <summary>
        /// Posts the company and table to the /getGuidePopups path and returns the list to the
        /// caller without storing it in guides or guidesLocal; a JSON null body yields null, not an
        /// empty list.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID,string tableNames)
        {
            using (var httpClient = new HttpClient())
            {
                var login = new guideMessageData
                {
                    companyIDStr = companyID.ToString().ToUpper(),
                    tableName=tableNames
                };
                httpClient.BaseAddress = new Uri(new GlobalVariable().ApiDomain);
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await httpClient.PostAsJsonAsync("/getGuidePopups", login, options, cancellationToken);
                return await response.Content.ReadFromJsonAsync<List<guideMessageData>>(options);
            }

        }

        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using (var httpClient = new HttpClient())
            {
                var login = new guideMessageData
                {
                    id = id,
                    companyIDStr = companyID.ToString().ToUpper()
                };
                httpClient.BaseAddress = new Uri(new GlobalVariable().ApiDomain);
                CancellationToken cancellationToken = new CancellationToken();

                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await httpClient.PostAsJsonAsync("/getGuidePopup", login, options, cancellationToken);
                return await response.Content.ReadFromJsonAsync<guideMessageData>(options);
            }
        }

        /// <summary>
        /// Sets visibility for step id from its neighbours in guidesLocal. For id "5" it reads
        /// steps "4", "5" and "6". If "4" has hasCompleted "1" and "5" has "0", step 5 is shown.
        /// Otherwise step 5 is hidden, and if 5 is "1" then step 6 is shown. Nothing is awaited.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // Convert.ToInt32 throws FormatException for non-numeric text. It returns 0 for null,
            // so a null id looks for neighbours "-1" and "1".
            int idint = Convert.ToInt32(id);
            idint = idint - 1;
            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;
            guideMessageData passing = new guideMessageData();
            passing.id = idint.ToString();
            passing.companyIDStr = companyID.ToString().ToUpper();
            // Neighbours are matched by the plain integer text, but the current step uses id
            // exactly as passed. So id "05" finds neighbours "4" and "6", and only an entry whose
            // id is literally "05".
            guideMessageData filter = guidesLocal.FirstOrDefault(x => x.id == (idint).ToString());

            guideMessageData filternext = guidesLocal.FirstOrDefault(x => x.id == (idintnext).ToString());
            guideMessageData passing1 = new guideMessageData();
            passing1.id = id;
            passing1.companyIDStr = companyID.ToString().ToUpper();
            guideMessageData filtercurrent = guidesLocal.FirstOrDefault(x => x.id == (id));
            // With no previous entry, for example step 1 when no step "0" exists, no flag changes
            // and the current entry is returned as it was.
            if (filter != null)
            {
                // Flags are compared as exact strings, so a value such as "true", " 1" or null
                // takes the else branch.
                if (filter.hasCompleted == "1" && filtercurrent != null && filtercurrent.hasCompleted == "0")
                {
                    if (filtercurrent != null) 
                    {
                        filtercurrent.show = true;
                    }
                }
                else
                {
                    // If the previous step is not complete, or the current one is already done or
                    // missing, the current step is hidden; the next step is shown only when the current one is done.
                    if (filtercurrent != null)
                    {
                        filtercurrent.show = false;
                    }
                    if (filternext != null && filtercurrent?.hasCompleted == "1")
                    {
                        filternext.show = true;
                    }
                }
            }
            // Returns the same object that guidesLocal holds, so the new show value is seen
            // through both the list and the result; the result is null when no entry has this id.
            return filtercurrent;
        }
    }
}

#endregion
