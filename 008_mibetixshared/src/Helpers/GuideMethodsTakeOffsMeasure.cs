/*
 * Reads and updates guide popup records for a company over HTTP, and decides locally which guide
 * step should be visible. Each remote method builds a guideMessageData request with the company id
 * upper-cased. It opens its own HttpClient against the API domain read from a new GlobalVariable,
 * posts JSON to a fixed endpoint, and parses the reply with identical serializer options.
 * getNextGuidePopup makes no request. It works only on guidesLocal, which the caller fills first,
 * and sets show flags on the matching steps in place.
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
public class GuideMethodsTakeOffsMeasure
{

    /// <summary>
    /// Sends only the company id. A long turns into decimal digits, so ToUpper leaves it unchanged;
    /// for example, 42 is sent as "42".
    /// </summary>
    public async Task updateAllGuidePopups(long companyIDs)
    {
        // Every call opens and disposes its own HttpClient, so no headers or base address carry
        // over from one call to the next.
        using (var httpClient = new HttpClient())
        {
            var modelFactories = new guideMessageData
            {                
                companyIDStr = companyIDs.ToString().ToUpper()
            };
            var gv = new mibetix.Global.GlobalVariable();
            // The endpoint paths below begin with "/", so they resolve from the host root of
            // ApiDomain and replace any path segment the base address holds.
            httpClient.BaseAddress = new Uri(gv.ApiDomain);
            // A default token can never be cancelled, so the request ends only on completion, on
            // error or at the client's timeout.
            CancellationToken cancellationToken = new CancellationToken();

            // Property names must match case exactly when reading. Preserve makes the serializer
            // write and read $id/$ref metadata, so the server side needs compatible JSON settings.
            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", modelFactories, serializerOptions, cancellationToken);

            // A reply body that is not a JSON boolean makes this throw, whatever the HTTP status
            // of the response.
            bool data2 = await response.Content.ReadFromJsonAsync<bool>(serializerOptions);
        }
    }


    /// <summary>
    /// Sends every field of one step, including waitflag and tableName. A null companyIDs throws at
    /// ToString before any request is made.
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
    /// Uses the same request shape as updateGuidePopups without waitflag and tableName. The caller
    /// supplies whatever hasCompleted value is sent.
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
    /// Sends the wait flag for one step and leaves hasCompleted unset in the request.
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
    /// Posts the company id and table name to /getGuidePopups and returns the parsed list. A JSON
    /// null body yields null, not an empty list.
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
    /// Fetches one step by id for the company. A JSON null body yields null despite the
    /// non-nullable return type.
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
    /// getNextGuidePopup searches this list and changes the show flags of its entries. Nothing in
    /// this class fills it, so the caller must load it before that call.
    /// </summary>
    public List<guideMessageData> guidesLocal = new List<guideMessageData>();

    /// <summary>
    /// Sets visibility from the neighbours of step id in guidesLocal and returns the step itself,
    /// or null when it is absent. The method has no await, so it completes synchronously.
    /// </summary>
    public async Task<guideMessageData?> getNextGuidePopup(string id, string companyID)
    {
        // id must be numeric text, or Convert.ToInt32 throws FormatException or OverflowException.
        // A null id becomes 0, giving a previous id of "-1". For id "5", the previous id is "4"
        // and the next is "6".
        var idint = Convert.ToInt32(id);
        idint = idint - 1;

        var idintnext = Convert.ToInt32(id);
        idintnext = idintnext + 1;

        guideMessageData guideM = new guideMessageData();
        guideM.id = idint.ToString();
        // companyID must be non-null because ToString is called on it here.
        guideM.companyIDStr = companyID.ToString().ToUpper();

        // Neighbours are matched by string equality against int.ToString output, so a stored id
        // such as "05" is never found. With duplicate ids, only the first match counts.
        var data1 = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
        var data2 = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());





        guideMessageData guideM2 = new guideMessageData();
        guideM2.id = id;
        guideM2.companyIDStr = companyID.ToString().ToUpper();

        // The current step is matched on the raw id text, not on the parsed number.
        var data3 = guidesLocal.FirstOrDefault(x => x.id == id);

        // With no previous step, as for the first id, no flag changes and the step is returned as
        // it was.
        if (data1 != null)
        {
            // The current step shows only when the previous one is done ("1") and this one is not
            // ("0"). Any other value, including null, falls to the else branch, which hides this
            // step and shows the next once this one is done.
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
                // Example with id "5": once step 5 holds "1", step 6 gets show = true whatever
                // step 4 holds. The next step's flag is only ever set here, never cleared.
                if (data2 != null && data3?.hasCompleted == "1")
                {
                    data2.show = true;
                }
            }
        }
       
        // This is the same instance held in guidesLocal, so the caller sees the show flag already
        // updated.
        return data3;
    }
}
