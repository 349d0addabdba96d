/*
 * Calls the guide-popup web API for one company and, with no network call, works out which locally
 * held guide step should show. Each API method fills a guideMessageData with just the fields its
 * route needs. It posts that object as JSON to a fixed path on the domain read from a new
 * GlobalVariable, then reads back a bool or guide data using the same serializer options. No HTTP
 * state is shared, because every call opens and disposes its own HttpClient. getNextGuidePopup
 * only reads and changes show flags on items in guidesLocal, so that list must be filled before it
 * is called.
 */
namespace mibetix.shared.Helpers;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.ModelsEx;
public class GuideMethodsMatList
{
    public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
    /// <summary>
    /// getNextGuidePopup searches these steps by string id and sets their show flags. Nothing in
    /// this class adds to the list, so while it is empty that method returns null.
    /// </summary>
    public List<guideMessageData> guidesLocal = new List<guideMessageData>();


    /// <summary>
    /// Only the company id is sent, as the decimal text of the number. ToUpper leaves digits and a
    /// minus sign as they are, so 42 is sent as "42".
    /// </summary>
    public async Task updateAllGuidePopups(long companyIDs)
    {
        // The using declaration disposes the client when the method ends, after the response body
        // has been read.
        using var httpClient = new HttpClient();

        var guide = new guideMessageData
        {
            companyIDStr = companyIDs.ToString().ToUpper()
        };
        GlobalVariable globalVariable = new GlobalVariable();
        // Every route below starts with "/", so it replaces any path in ApiDomain instead of
        // extending it: a base whose path is /api still resolves to /updateAllGuidePopups at the
        // host root.
        httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);

        CancellationToken none = default(CancellationToken);
        // Property names must match exactly. Preserve makes the serializer add $id reference
        // metadata to the posted object.
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        HttpResponseMessage httpResponseMessage = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guide, options, none);
        // The status code is not checked and the body is parsed as a JSON boolean whatever it
        // holds, so an error page or any other non-boolean body makes the call throw.
        bool output = await httpResponseMessage.Content.ReadFromJsonAsync<bool>(options);
    }


    /// <summary>
    /// companyIDs is already a string, so ToString returns it unchanged and ToUpper upper-cases its
    /// letters by the current culture, e.g. "ab12" becomes "AB12". A null companyIDs throws before
    /// any request is made.
    /// </summary>
    public async Task updateGuidePopups(string message, string id, string hasCompleted, string waitflag,
        string companyIDs, string tableName)
    {
        using var httpClient = new HttpClient();

        var guide = new guideMessageData
        {
            guideMessage = message,
            id = id,
            hasCompleted = hasCompleted,
            companyIDStr = companyIDs.ToString().ToUpper(),
            waitflag = waitflag,
            tableName = tableName


        };

        GlobalVariable globalVariable = new GlobalVariable();
        httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);

        CancellationToken none = default(CancellationToken);
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        HttpResponseMessage httpResponseMessage = await httpClient.PostAsJsonAsync("/updateGuidePopups", guide, options, none);
        bool output = await httpResponseMessage.Content.ReadFromJsonAsync<bool>(options);
    }


    /// <summary>
    /// Sends the same payload as updateGuidePopups minus waitflag and tableName. hasCompleted goes
    /// out exactly as passed, so the caller's value sets the step's new state.
    /// </summary>
    public async Task uncompleteGuidePopups(string message, string id, string hasCompleted, string companyID)
    {
        using var httpClient = new HttpClient();

        var guide = new guideMessageData
        {
            guideMessage = message,
            id = id,
            hasCompleted = hasCompleted,
            companyIDStr = companyID.ToString().ToUpper()
        };
        GlobalVariable globalVariable = new GlobalVariable();
        httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);

        CancellationToken none = default(CancellationToken);
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        HttpResponseMessage httpResponseMessage = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", guide, options, none);
        bool output = await httpResponseMessage.Content.ReadFromJsonAsync<bool>(options);
    }


    /// <summary>
    /// Sends waitFlag but no hasCompleted or tableName; those fields keep the defaults
    /// guideMessageData gives them.
    /// </summary>
    public async Task waitflagGuidePopups(string message, string id, string waitFlag, string companyID)
    {
        using var httpClient = new HttpClient();

        var guide = new guideMessageData
        {
            guideMessage = message,
            id = id,
            waitflag = waitFlag,
            companyIDStr = companyID.ToString().ToUpper()
        };
        GlobalVariable globalVariable = new GlobalVariable();
        httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);

        CancellationToken none = default(CancellationToken);
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        HttpResponseMessage httpResponseMessage = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", guide, options, none);
        bool output = await httpResponseMessage.Content.ReadFromJsonAsync<bool>(options);
    }


    /// <summary>
    /// Posts to /getGuidePopups, filtering by company and tableNames. The result is null when the
    /// body is JSON null, and an empty list when the server returns an empty array.
    /// </summary>
    public async Task<List<guideMessageData>?> getAllGuidePopups(string companyID, string tableNames)
    {
        using var httpClient = new HttpClient();

        var guide = new guideMessageData
        {
            companyIDStr = companyID.ToString().ToUpper(),
            tableName = tableNames
        };
        GlobalVariable globalVariable = new GlobalVariable();
        httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);

        CancellationToken none = default(CancellationToken);
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        HttpResponseMessage httpResponseMessage = await httpClient.PostAsJsonAsync("/getGuidePopups", guide, options, none);
        return await httpResponseMessage.Content.ReadFromJsonAsync<List<guideMessageData>?>(options);
    }


    /// <summary>
    /// Asks for one step by id and company; a JSON null body gives null.
    /// </summary>
    public async Task<guideMessageData?> getGuidePopup(string id, string companyID)
    {
        using var httpClient = new HttpClient();

        var guide = new guideMessageData
        {
            id = id,
            companyIDStr = companyID.ToString().ToUpper()
        };
        GlobalVariable globalVariable = new GlobalVariable();
        httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);

        CancellationToken none = default(CancellationToken);
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        HttpResponseMessage httpResponseMessage = await httpClient.PostAsJsonAsync("/getGuidePopup", guide, options, none);
        return await httpResponseMessage.Content.ReadFromJsonAsync<guideMessageData?>(options);
    }


    /// <summary>
    /// Works only from guidesLocal, using the steps whose ids are one below and one above id. There
    /// is no await inside, so the returned Task has already completed.
    /// </summary>
    public async Task<guideMessageData?> getNextGuidePopup(string id, string companyID)
    {
        // Convert.ToInt32 throws FormatException for text that is not a number and returns 0 for
        // null. For id "5" the previous step is "4" and the next is "6".
        int idint = Convert.ToInt32(id);
        idint = idint - 1;

        int idintnext = Convert.ToInt32(id);
        idintnext = idintnext + 1;

        var guides = new guideMessageData();
        guides.id = idint.ToString();
        guides.companyIDStr = companyID.ToString().ToUpper();

        // Ids are matched as exact strings, so padding breaks the lookups. With id "05" the
        // neighbours are found as "4" and "6", but the current step is searched as "05".
        var guideBack = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
        var guide = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

        var curguides = new guideMessageData();
        curguides.id = id;
        curguides.companyIDStr = companyID.ToString().ToUpper();

        var curguide = guidesLocal.FirstOrDefault(x => x.id == id);

        // With no previous step, as for the first step or a gap in the ids, no flag changes and
        // curguide is returned untouched.
        if (guideBack != null)
        {
            // Only the exact strings "1" and "0" count; any other hasCompleted value falls to the
            // else branch. Example: previous "1" and current "0" shows the current step.
            if (guideBack.hasCompleted == "1" && curguide != null && curguide.hasCompleted == "0")
            {
                if (curguide != null) curguide.show = true;
            }
            else
            {
                // Otherwise the current step is hidden, and the next is flagged to show only when
                // the previous and current steps are both done. The next
                // step's own completion is not checked.
                if (curguide != null) curguide.show = false;
                // Example: previous "1" and current "1" hide the current step and show the next.
                // Previous "0" hides the current step and leaves the next alone. This line can
                // only set the next flag to true, never clear it.
                if (guide != null && guideBack.hasCompleted == "1" && curguide != null && curguide.hasCompleted == "1") guide.show = true;
            }
        }

        // Returns null when no step has this id. Otherwise it returns the very object held in
        // guidesLocal, so the changed show flag is also seen through the list.
        return curguide;
    }
}
