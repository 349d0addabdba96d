/*
 * Calls a set of server endpoints that read and update guide popups for a company, and computes
 * which step of a locally held list should be shown. Every network method builds a
 * guideMessageData with the fields its endpoint needs, creates a short-lived HttpClient rooted at
 * GlobalVariable.ApiDomain, posts it as JSON and reads the reply with the same options.
 * Update-style calls wait for a bool reply but return nothing, while getAllGuidePopups and
 * getGuidePopup hand back the deserialized data. getNextGuidePopup works only on guidesLocal, so
 * that list must be populated by the caller before it is used.
 */
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using mibetix.Global;    // 添加全局变量引用

namespace mibetix.shared.Helpers
{
    public class GuideMethodsMaterialsCost
    {
        /// <summary>
        /// Only the company id goes to the server, which determines which popups change; ToUpper
        /// leaves the digits of a long unchanged.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // Each call builds and disposes its own client at method exit, so no connection or
            // state carries over between calls.
            using var httpClient = new HttpClient();
            GlobalVariable gv = new GlobalVariable();      // 在方法级别创建GlobalVariable实例


            guideMessageData guideMessageDatas = new guideMessageData
            {
                companyIDStr = companyIDs.ToString().ToUpper(),
            };

            // Because every path below begins with "/", URI resolution drops any path in ApiDomain
            // and keeps only its scheme, host and port.
            httpClient.BaseAddress = new Uri(gv.ApiDomain);     // 线上环境

            // A default CancellationToken is never signalled, so only the client timeout can stop
            // the request.
            CancellationToken cancellationToken = new CancellationToken();

            // Preserve writes $id metadata into the request and expects the reply in the same
            // reference format; with case-sensitive matching, reply property names must match
            // guideMessageData exactly.
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var Response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guideMessageDatas, options, cancellationToken);  // 调用Server项目对应的API

            // The method completes only once the reply body is read; a reply that is not a JSON
            // boolean makes this read throw JsonException.
            await Response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }
        /// <summary>
        /// This is the one update call that carries waitflag and tableName together with the
        /// completion state; a null companyIDs fails with NullReferenceException before sending.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using var httpClient = new HttpClient();
            GlobalVariable gv = new GlobalVariable();      // 在方法级别创建GlobalVariable实例


            guideMessageData guideMessageDatas = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyIDs.ToString().ToUpper(),
                waitflag = waitflag,
                tableName = tableName,
            };


            httpClient.BaseAddress = new Uri(gv.ApiDomain);     // 线上环境

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var Response = await httpClient.PostAsJsonAsync("/updateGuidePopups", guideMessageDatas, options, cancellationToken);  // 调用Server项目对应的API

            await Response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }
        /// <summary>
        /// Like updateGuidePopups but omits waitflag and tableName, which go out as default values.
        /// </summary>
        public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
        {
            using var httpClient = new HttpClient();
            GlobalVariable gv = new GlobalVariable();      // 在方法级别创建GlobalVariable实例


            guideMessageData guideMessageDatas = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyID.ToString().ToUpper()
            };

            httpClient.BaseAddress = new Uri(gv.ApiDomain);     // 线上环境

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var Response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", guideMessageDatas, options, cancellationToken);  // 调用Server项目对应的API

            await Response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }

        /// <summary>
        /// Only the wait flag, message, id and company are set; hasCompleted and tableName stay at
        /// their defaults.
        /// </summary>
        public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
        {
            using var httpClient = new HttpClient();
            GlobalVariable gv = new GlobalVariable();      // 在方法级别创建GlobalVariable实例

            guideMessageData guideMessageDatas = new guideMessageData
            {
                guideMessage = message,
                id = id,
                waitflag = waitFlag,
                companyIDStr = companyID.ToString().ToUpper()
            };

            httpClient.BaseAddress = new Uri(gv.ApiDomain);     // 线上环境

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var Response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", guideMessageDatas, options, cancellationToken);  // 调用Server项目对应的API

            await Response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }

        /// <summary>
        /// State used by getNextGuidePopup; this class never fills it beyond the empty initializer,
        /// so callers must add the steps themselves, for example from getAllGuidePopups.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// Returns the server's list for the company and tableNames without caching it in
        /// guidesLocal; a JSON null reply yields null.
        /// </summary>
        public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)
        {
            using var httpClient = new HttpClient();
            GlobalVariable gv = new GlobalVariable();      // 在方法级别创建GlobalVariable实例

            guideMessageData guideMessageDatas = new guideMessageData
            {
                companyIDStr = companyID.ToString().ToUpper(),
                tableName=tableNames,
            };


            httpClient.BaseAddress = new Uri(gv.ApiDomain);     // 线上环境

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var Response = await httpClient.PostAsJsonAsync("/getGuidePopups", guideMessageDatas, options, cancellationToken);  // 调用Server项目对应的API

            return await Response.Content.ReadFromJsonAsync<List<guideMessageData>>(options, cancellationToken);
        }
        /// <summary>
        /// Asks the server for one step by id and company, independent of guidesLocal.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id, string companyID)
        {
            using var httpClient = new HttpClient();
            GlobalVariable gv = new GlobalVariable();      // 在方法级别创建GlobalVariable实例

            guideMessageData guideMessageDatas = new guideMessageData
            {
                id=id,
                companyIDStr = companyID.ToString().ToUpper(),
            };

            httpClient.BaseAddress = new Uri(gv.ApiDomain);     // 线上环境

            CancellationToken cancellationToken = new CancellationToken();

            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var Response = await httpClient.PostAsJsonAsync("/getGuidePopup", guideMessageDatas, options, cancellationToken);  // 调用Server项目对应的API

            return await Response.Content.ReadFromJsonAsync<guideMessageData>(options, cancellationToken);
        }
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();

        /// <summary>
        /// Completes synchronously despite async and uses the steps numbered one below and one
        /// above id in guidesLocal, setting their show flags directly on the listed objects.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // Non-numeric input throws FormatException; for id "3" the neighbours are "2" and "4".
            int idint = Convert.ToInt32(id);
            idint -= 1;
            int idintnext = Convert.ToInt32(id);
            idintnext += 1;
            guideMessageData guideGetPre = new guideMessageData();
            guideGetPre.id = idint.ToString();
            guideGetPre.companyIDStr = companyID.ToString().ToUpper();


            // Lookups compare strings exactly, so a stored id like "03" is not found as step 3.
            guideMessageData guideGetPreData = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            guideMessageData guideGetNextData = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

            guideMessageData guideGet = new guideMessageData();
            guideGet.id = id;
            guideGet.companyIDStr = companyID.ToString().ToUpper();


            // If id is absent from guidesLocal, result is null and that null is returned.
            guideMessageData result = guidesLocal.FirstOrDefault(x => x.id == id);


            // When there is no previous step, for example id "1" with no "0", no show flag
            // changes.
            if (guideGetPreData != null)
            {
                // Only a completed previous step ("1") plus an uncompleted current one ("0") shows
                // the current step; with 2 = "1" and 3 = "0", step 3 gets show = true. Other
                // strings or null take the else branch.
                if (guideGetPreData.hasCompleted == "1" && result?.hasCompleted == "0")
                {
                    if (result != null)
                    {

                        result.show = true;
                    }
                }
                else
                {
                    // Hides this step and marks the next one to show when this step is "1", without
                    // checking whether the next step is already completed.
                    if (result != null)
                    {

                        result.show = false;
                    }
                    if (guideGetNextData != null && result?.hasCompleted == "1")
                    {

                        guideGetNextData.show = true;
                    }
                }
            }


            // The returned object is the instance stored in guidesLocal, not a copy.
            return result;

        }

    }
}
