/*
 * Sends guide-popup requests for one company to a server API as JSON POSTs, and applies a local
 * show/hide rule to a cached list of guide steps. Each network method fills a guideMessageData
 * with only the fields its endpoint reads, opens its own HttpClient on GlobalVariable.ApiDomain,
 * and posts with the same serializer options it then uses to read the reply. The update,
 * uncomplete and waitflag calls read a bool reply and discard it, while the two get calls return
 * what the server sends. getNextGuidePopup makes no request; it only reads and mutates
 * guidesLocal, which the caller must fill beforehand.
 */
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using mibetix.Global;    // 添加全局变量引用

namespace mibetix.shared.Helpers
{
    public class GuideMethodsMaterials
    {
        /// <summary>
        /// Posts only the company id, so the server decides which popups are affected; the long is
        /// formatted as plain digits, so ToUpper has no effect on it.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs)
        {
            // A new client per call, disposed when the method returns because of the using
            // declaration; nothing is shared between calls or between methods.
            using var httpClient = new HttpClient();
            GlobalVariable gv = new GlobalVariable();      // 在方法级别创建GlobalVariable实例

            guideMessageData guideMessageDatas = new guideMessageData
            {
                companyIDStr = companyIDs.ToString().ToUpper(),
            };

            // The endpoint paths start with "/", so under standard URI resolution they replace any
            // path segment in ApiDomain and keep only its scheme, host and port.
            httpClient.BaseAddress = new Uri(gv.ApiDomain);     // 线上环境

            // A default token can never be cancelled, so the request runs until the client's own
            // timeout.
            CancellationToken cancellationToken = new CancellationToken();

            // Preserve makes the request body carry $id metadata and makes the reply be read in
            // that same format; case-sensitive names mean reply properties must match
            // guideMessageData's member names exactly.
            JsonSerializerOptions options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var Response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guideMessageDatas, options, cancellationToken);  // 调用Server项目对应的API

            // Awaiting the read makes the method finish only after the reply body arrives; a body
            // that is not a JSON boolean throws a JsonException here.
            await Response.Content.ReadFromJsonAsync<bool>(options, cancellationToken);

        }
        /// <summary>
        /// Sends the full set of step fields, including waitflag and tableName, which the
        /// uncomplete and waitflag calls leave unset; a null companyIDs throws
        /// NullReferenceException before any request is made.
        /// </summary>
        public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
        {
            using var httpClient = new HttpClient();
            GlobalVariable gv = new GlobalVariable();      // 在方法级别创建GlobalVariable实例


            // All values stay strings, so hasCompleted and waitflag reach the server exactly as
            // the caller wrote them, for example "1" or "0".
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
        /// Posts the same fields as updateGuidePopups but without waitflag and tableName, which are
        /// serialized with their default values.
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
        /// Sends only the wait flag with message, id and company, leaving hasCompleted and
        /// tableName at their defaults.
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
        /// The working list that getNextGuidePopup reads and changes; nothing in this class fills
        /// it except its empty initializer, so the caller must put steps here, such as the list
        /// getAllGuidePopups returns.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();
        /// <summary>
        /// Filters by company and tableName and returns the deserialized list, which is null if the
        /// reply body is JSON null; the result is not stored in guidesLocal.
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
        /// Fetches a single step by id and company from the server, bypassing guidesLocal.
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
        /// Runs synchronously even though it is declared async, and decides visibility from the
        /// step before and after id in guidesLocal, changing the show flag on those shared objects
        /// in place.
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
        {
            // A non-numeric id throws FormatException here; for id "5", idint is 4 and idintnext
            // is 6.
            int idint = Convert.ToInt32(id);
            idint -= 1;
            int idintnext = Convert.ToInt32(id);
            idintnext += 1;
            guideMessageData guideGetPre = new guideMessageData();
            guideGetPre.id = idint.ToString();
            guideGetPre.companyIDStr = companyID.ToString().ToUpper();


            // Neighbours are matched by string equality, so ids such as "05" or " 5" would not
            // match the formatted numbers.
            guideMessageData guideGetPreData = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
            guideMessageData guideGetNextData = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

            guideMessageData guideGet = new guideMessageData();
            guideGet.id = id;
            guideGet.companyIDStr = companyID.ToString().ToUpper();


            // result is null when id is not in guidesLocal, and null is then returned.
            guideMessageData result = guidesLocal.FirstOrDefault(x => x.id == id);


            // With no previous step, for example id "1" looking for "0", nothing is changed and
            // result is returned as it is.
            if (guideGetPreData != null)
            {
                // Shows this step only when the previous one is "1" and this one is "0"; for steps
                // 4 = "1" and 5 = "0", step 5 gets show = true. Any other value, including null,
                // falls to the else branch.
                if (guideGetPreData.hasCompleted == "1" && result?.hasCompleted == "0")
                {
                    if (result != null)
                    {

                        result.show = true;
                    }
                }
                else
                {
                    // Otherwise this step is hidden, and the next one is marked to show when this
                    // step is "1". The next step's own hasCompleted is not checked here.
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


            // Callers receive the same object held in guidesLocal, so any later change to it also
            // changes the list.
            return result;

        }

    }
}
