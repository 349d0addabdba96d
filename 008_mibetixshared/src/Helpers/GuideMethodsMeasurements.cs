/*
 * Sends guide-popup requests for a company to the web API, and picks locally which of the loaded
 * guide steps to display. The API methods differ only in the route and in which guideMessageData
 * fields they fill. Each one posts JSON to the domain from a new GlobalVariable through a
 * short-lived HttpClient and parses the reply with the same options. getNextGuidePopup uses no
 * network: it changes show flags on objects in guidesLocal, which the caller must load first, and
 * it shows the next step whenever the current one is complete.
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

public class GuideMethodsMeasurements
{
    public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();
    /// <summary>
    /// These are the steps getNextGuidePopup looks up and whose show flags it changes. This class
    /// never adds to the list, so that method returns null until the caller fills it.
    /// </summary>
    public List<guideMessageData> guidesLocal = new List<guideMessageData>();


    /// <summary>
    /// The long is sent as its decimal text; upper-casing has no effect on digits, so -7 is sent as
    /// "-7".
    /// </summary>
    public async Task updateAllGuidePopups(long companyIDs)
    {
        // The client lives only for this call and is disposed once the reply is read.
        using var httpClient = new HttpClient();

        var guide = new guideMessageData
        {
            companyIDStr = companyIDs.ToString().ToUpper()
        };
        GlobalVariable globalVariable = new GlobalVariable();
        // Because the routes start with "/", they resolve from the host root and any path segment
        // in ApiDomain is dropped.
        httpClient.BaseAddress = new Uri(globalVariable.ApiDomain);

        CancellationToken none = default(CancellationToken);
        // Property names must match case exactly. Preserve adds $id metadata to the object written
        // to the request body.
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        };

        HttpResponseMessage httpResponseMessage = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guide, options, none);
        // The body is parsed as a boolean without checking the status code, so a failed request
        // with a non-boolean body ends in an exception.
        bool output = await httpResponseMessage.Content.ReadFromJsonAsync<bool>(options);
    }


    /// <summary>
    /// A string id passes through ToString unchanged and has its letters upper-cased by the current
    /// culture, e.g. "x9" becomes "X9"; a null id throws a NullReferenceException before anything
    /// is sent.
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
    /// Carries message, id and hasCompleted but no waitflag or tableName. The new completion state
    /// is whatever the caller passes in hasCompleted.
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
    /// Only waitFlag changes relative to the base payload; hasCompleted and tableName are left at
    /// their defaults.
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
    /// Posts to /getGuidePopups. It returns null for a JSON null body and an empty list for an
    /// empty array.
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
    /// Fetches one step by id and company; a JSON null body becomes null.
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
    /// Derives visibility purely from guidesLocal and the steps numbered one below and one above
    /// id. The Task it returns is already complete, since the body never awaits.
    /// </summary>
    public async Task<guideMessageData?> getNextGuidePopup(string id, string companyID)
    {
        // Text that is not a number makes Convert.ToInt32 throw, and null becomes 0. For id "3"
        // the neighbours are "2" and "4".
        int idint = Convert.ToInt32(id);
        idint = idint - 1;

        int idintnext = Convert.ToInt32(id);
        idintnext = idintnext + 1;

        var guides = new guideMessageData();
        guides.id = idint.ToString();
        guides.companyIDStr = companyID.ToString().ToUpper();

        // Lookups compare strings exactly, so a padded id such as "03" still finds neighbours "2"
        // and "4" but looks for the current step under "03".
        var guideBack = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());
        var guide = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());

        var curguides = new guideMessageData();
        curguides.id = id;
        curguides.companyIDStr = companyID.ToString().ToUpper();

        // Stays null when no step in guidesLocal has exactly this id string.
        var curguide = guidesLocal.FirstOrDefault(x => x.id == id);

        // If the previous step is missing, for example for the first step, nothing is changed.
        if (guideBack != null)
        {
            // Example: previous "1" and current "0" shows the current step. A hasCompleted value
            // other than "1" or "0" always goes to the else branch.
            if (guideBack.hasCompleted == "1" && curguide != null && curguide.hasCompleted == "0")
            {
                if (curguide != null) curguide.show = true;
            }
            else
            {
                // In any other case the current step is hidden, and the next step, if present, is
                // marked to show when the current step is "1".
                if (curguide != null) curguide.show = false;
                // Unlike the previous-step check above, this needs only the current step done.
                // Example: previous "0" and current "1" hide the current step and still show the
                // next. The next flag is never cleared here.
                if (guide != null && curguide?.hasCompleted == "1") guide.show = true;
            }
        }

        // Returns the object held in guidesLocal, so the show flag set above is seen through the
        // list as well.
        return curguide;
    }
}
