/*
 * Posts guide-popup requests to the API at GlobalVariable.ApiDomain and decides locally which step
 * of a guide should be visible. The update, uncomplete and waitflag methods send a
 * guideMessageData with the company ID upper-cased and read a bool reply they do not return. The
 * get methods return the deserialized step or list. getNextGuidePopup uses only the guidesLocal
 * list and sets show on the current step and the following step. Because that list is never filled
 * here, a caller has to load it, for example from getAllGuidePopups, before asking for a step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsEx;
using static System.Net.Mime.MediaTypeNames;

namespace mibetix.shared.Helpers
{
    public class GuideMethodsLogQR  
    {
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
        /// <summary>
        /// Steps searched by getNextGuidePopup. Entries are changed in place, and an empty list
        /// makes every lookup there return null.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// Posts the numeric company ID as text to /updateAllGuidePopups. ToUpper has no effect on
        /// digits. The reply is parsed as a bool and then discarded.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // A fresh client per call is disposed when the method returns, so requests do not
            // share a connection object.
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                companyIDStr = companyIDs.ToString().ToUpper()
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            // With Preserve, the request carries $id metadata and the reply is read expecting that
            // form. With case-sensitive names, a reply field whose casing differs from
            // guideMessageData is not set.
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(JsonSerialOption, cancellationToken);
        }
        /// <summary>
        /// Packs the step text, id, completion value, wait flag, table name and upper-cased company
        /// into one request. A null company string throws NullReferenceException before the request
        /// is built.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs , string tableName  )
        {

            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyIDs.ToString().ToUpper() ,
                waitflag = waitflag,
                tableName = tableName
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(JsonSerialOption, cancellationToken);
        }
        /// <summary>
        /// Like updateGuidePopups but without waitflag or tableName, so those go out with their
        /// default values.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted,  string companyID)
        {
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyID.ToString().ToUpper()
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(JsonSerialOption, cancellationToken);
        }
        /// <summary>
        /// Only the wait flag changes compared with uncompleteGuidePopups. hasCompleted is not set
        /// on the request.
        /// </summary>
        public async Task waitflagGuidePopups(string message, string id , string waitFlag , string companyID)
        {
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                guideMessage = message,
                id = id,
                waitflag = waitFlag,
                companyIDStr = companyID.ToString().ToUpper()
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(JsonSerialOption, cancellationToken);
        }


        /// <summary>
        /// The returned list is not copied into guides or guidesLocal. It can be null if the server
        /// replies with JSON null.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                companyIDStr = companyID.ToString().ToUpper(),
                tableName = tableNames
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/getGuidePopups", getWCList, JsonSerialOption, cancellationToken);
            return await response.Content.ReadFromJsonAsync<List<guideMessageData>>(JsonSerialOption, cancellationToken);
        }


        /// <summary>
        /// Returns one step for an id and company, or null when the body is the JSON null literal.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using var httpClient = new HttpClient();
            var getWCList = new guideMessageData
            {
                id = id,
                companyIDStr = companyID.ToString().ToUpper()
            };
            bool useRelativePath = true;
            GlobalVariable gvarbl = new GlobalVariable();
            if (useRelativePath)
            {
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }
            else
            {
                // Use absolute path for other scenarios
                httpClient.BaseAddress = new Uri(gvarbl.ApiDomain);
            }

            CancellationToken cancellationToken = default(CancellationToken);

            var JsonSerialOption = new System.Text.Json.JsonSerializerOptions();
            JsonSerialOption.PropertyNameCaseInsensitive = false;
            JsonSerialOption.ReferenceHandler = ReferenceHandler.Preserve;
            JsonSerialOption.MaxDepth = 128;
            var response = await httpClient.PostAsJsonAsync("/getGuidePopup", getWCList, JsonSerialOption, cancellationToken);
            return await response.Content.ReadFromJsonAsync<guideMessageData>(JsonSerialOption, cancellationToken);
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric text and treats null as 0. With id
        /// "5", the previous key is "4" and the next key is "6".
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            int idint = Convert.ToInt32(id);
            idint = idint - 1;

            int idintnext = Convert.ToInt32(id);
            idintnext = idintnext + 1;

            guideMessageData guide = new guideMessageData();
            guide.id = idint.ToString();
            guide.companyIDStr = companyID.ToString().ToUpper();


            // Lookups compare strings exactly, so an id such as "05" finds previous "4" but
            // searches for current under "05".
            guideMessageData guidePrev = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            guideMessageData guideNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

            guideMessageData guide1 = new guideMessageData();
            guide1.id = id;
            guide1.companyIDStr = companyID.ToString().ToUpper();

            guideMessageData guideCurrent = guidesLocal.FirstOrDefault(x => x.id == id);
            // If there is no step with id-1, every flag stays unchanged and the current entry is
            // returned unmodified.
            if (guidePrev != null)
            {
                // The current step is shown only if the previous step is "1" and the current one
                // is "0". Otherwise the current step is hidden, and the next one is shown only
                // when the previous step is "1".
                if (guidePrev.hasCompleted == "1" && guideCurrent?.hasCompleted == "0")
                {
                    // The null-conditional test above already fails when the current step is
                    // missing, so this check only guards the assignment.
                    if (guideCurrent != null)
                    {
                        guideCurrent.show = true;
                    }
                }
                else
                {
                    if (guideCurrent != null)
                    {
                        guideCurrent.show = false;
                    }
                    // Example: previous "1" and current "1" hides the current step and shows the
                    // next one. Previous "1" with the current step missing from guidesLocal still
                    // shows the next step. Previous "0" only hides the current step.
                    if (guideNext != null && guidePrev.hasCompleted == "1")
                    {
                        guideNext.show = true;
                    }
                }
            }

            // The returned object is the guidesLocal entry itself, so its new show value is
            // visible through the list. The result is null when no entry matches the id.
            return guideCurrent;
        }

    }
}
