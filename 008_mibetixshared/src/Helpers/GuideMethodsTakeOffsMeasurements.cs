/*
 * Reads and updates guide popup records for a company through a remote API, and works out locally
 * which guide step is visible. Each remote method packs its arguments into a guideMessageData with
 * the company id upper-cased. It creates a short-lived HttpClient whose base address comes from a
 * new GlobalVariable, posts to one fixed path, and deserializes the reply with identical options.
 * getNextGuidePopup sends nothing. It reads guidesLocal, which callers must populate beforehand,
 * and flips show flags on the matched entries directly.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

using mibetix.shared.ModelsEx;
using System.Collections.Generic;

namespace mibetix.shared.Helpers;
public class GuideMethodsTakeOffsMeasurements
{

    /// <summary>
    /// Only the company id is sent. Its decimal digits are unaffected by ToUpper, so 7 is sent as
    /// "7".
    /// </summary>
    public async Task updateAllGuidePopups(long companyIDs)
    {
        // The client lives only for this call and is disposed when the using block ends.
        using (var httpClient = new HttpClient())
        {
            var modelFactories = new guideMessageData
            {                
                companyIDStr = companyIDs.ToString().ToUpper()
            };
            var gv = new mibetix.Global.GlobalVariable();
            // Paths below start with "/", so they resolve from the root of the ApiDomain host and
            // drop any path the base address carries.
            httpClient.BaseAddress = new Uri(gv.ApiDomain);
            // A default CancellationToken is never signalled, so only completion, failure or the
            // client timeout ends the request.
            CancellationToken cancellationToken = new CancellationToken();

            // Case-sensitive property matching and Preserve reference metadata ($id/$ref) must
            // agree with what the server emits.
            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", modelFactories, serializerOptions, cancellationToken);

            // Throws if the body is not a JSON boolean, regardless of the status code.
            bool data2 = await response.Content.ReadFromJsonAsync<bool>(serializerOptions);
        }
    }


    /// <summary>
    /// Sends all step fields, including waitflag and tableName. A null companyIDs fails at ToString
    /// before the request is built.
    /// </summary>
    public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag, string companyIDs, string tableName)
    {
        using (var httpClient = new HttpClient())
        {
            var modelFactories = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyIDs.ToString().ToUpper(),
                waitflag = waitflag,
                tableName = tableName
            };
            var gv = new mibetix.Global.GlobalVariable();
            httpClient.BaseAddress = new Uri(gv.ApiDomain);
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/updateGuidePopups", modelFactories, serializerOptions, cancellationToken);

            bool data2 = await response.Content.ReadFromJsonAsync<bool>(serializerOptions);
        }
    }

    /// <summary>
    /// Posts message, id and hasCompleted without waitflag or tableName. The caller chooses which
    /// hasCompleted value is written.
    /// </summary>
    public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
    {
        using (var httpClient = new HttpClient())
        {
            var modelFactories = new guideMessageData
            {
                guideMessage = message,
                id = id,
                hasCompleted = hasCompleted,
                companyIDStr = companyID.ToString().ToUpper()
            };
            var gv = new mibetix.Global.GlobalVariable();
            httpClient.BaseAddress = new Uri(gv.ApiDomain);
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", modelFactories, serializerOptions, cancellationToken);

            bool data2 = await response.Content.ReadFromJsonAsync<bool>(serializerOptions);
        }
    }

    /// <summary>
    /// Sends only the wait flag change for one step and leaves hasCompleted out of the request.
    /// </summary>
    public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
    {
        using (var httpClient = new HttpClient())
        {
            var modelFactories = new guideMessageData
            {
                guideMessage = message,
                id = id,
                waitflag = waitFlag,
                companyIDStr = companyID.ToString().ToUpper()
            };

            var gv = new mibetix.Global.GlobalVariable();
            httpClient.BaseAddress = new Uri(gv.ApiDomain);
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", modelFactories, serializerOptions, cancellationToken);

            bool data2 = await response.Content.ReadFromJsonAsync<bool>(serializerOptions);
        }
    }

    /// <summary>
    /// Posts to /getGuidePopups with company id and table name. A JSON null body returns null
    /// instead of an empty list.
    /// </summary>
    public async Task<List<guideMessageData>> getAllGuidePopups(string companyID, string tableNames)  
    {
        using (var httpClient = new HttpClient())
        {
            var modelFactories = new guideMessageData
            {
                companyIDStr = companyID.ToString().ToUpper(),
                tableName = tableNames
            };
            var gv = new mibetix.Global.GlobalVariable();
            httpClient.BaseAddress = new Uri(gv.ApiDomain);
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/getGuidePopups", modelFactories, serializerOptions, cancellationToken);

            return await response.Content.ReadFromJsonAsync<List<guideMessageData>>(serializerOptions);
        }
    }
    /// <summary>
    /// Retrieves a single step by id. A JSON null reply gives null even though the return type is
    /// not marked nullable.
    /// </summary>
    public async Task<guideMessageData> getGuidePopup(string id, string companyID)
    {
        using (var httpClient = new HttpClient())
        {
            var modelFactories = new guideMessageData
            {
                id = id,                
                companyIDStr = companyID.ToString().ToUpper()
            };
            var gv = new mibetix.Global.GlobalVariable();
            httpClient.BaseAddress = new Uri(gv.ApiDomain);
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/getGuidePopup", modelFactories, serializerOptions, cancellationToken);

            return await response.Content.ReadFromJsonAsync<guideMessageData>(serializerOptions);
        }



    }
    public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
    /// <summary>
    /// getNextGuidePopup searches this list and changes the show flags of its entries. This class
    /// never fills it, so callers load it before that call.
    /// </summary>
    public List<guideMessageData> guidesLocal = new List<guideMessageData>();

    /// <summary>
    /// Finds step id and its neighbours in guidesLocal, adjusts their show flags, and returns the
    /// step or null. There is no await, so the work runs synchronously.
    /// </summary>
    public async Task<guideMessageData?> getNextGuidePopup(string id, string companyID)
    {
        // A non-numeric or out-of-range id throws in Convert.ToInt32, and a null id parses as 0.
        // For id "3", the lookups use "2" and "4".
        var idint = Convert.ToInt32(id);
        idint = idint - 1;

        var idintnext = Convert.ToInt32(id);
        idintnext = idintnext + 1;

        guideMessageData guideM = new guideMessageData();
        guideM.id = idint.ToString();
        // ToString on companyID throws if it is null, so it must be supplied.
        guideM.companyIDStr = companyID.ToString().ToUpper();

        // Lookups compare against int.ToString text, so ids stored with padding or leading zeros
        // do not match. Among duplicates, the first entry wins.
        var data1 = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
        var data2 = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());





        guideMessageData guideM2 = new guideMessageData();
        guideM2.id = id;
        guideM2.companyIDStr = companyID.ToString().ToUpper();

        // The current step is found by the id text exactly as passed in.
        var data3 = guidesLocal.FirstOrDefault(x => x.id == id);

        // When no previous step exists, for example for the first id, every flag stays as it was.
        if (data1 != null)
        {
            // The current step shows only when the previous one is "1" and this one is "0".
            // Otherwise it is hidden, and the next step, if present, is shown once this one is done.
            if(data1.hasCompleted == "1" && data3?.hasCompleted == "0")
            {
                if (data3 != null)
                {
                    data3.show = true;
                }
            }
            else
            {
                if (data3 != null)
                {
                    data3.show = false;
                }
                // Example with id "3": if step 3 holds "1", step 4 becomes visible no matter what
                // step 2 holds. Nothing here ever resets step 4's flag to false.
                if (data2 != null && data3?.hasCompleted == "1")
                {
                    data2.show = true;
                }
            }
        }
       
        // The returned entry is the list's own object, so its changed show flag is visible through
        // guidesLocal too.
        return data3;
    }
}
