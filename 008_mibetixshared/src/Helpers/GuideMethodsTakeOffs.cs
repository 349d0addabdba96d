/*
 * Talks to the guide-popup API and steps through a local list of guide popups to choose which one
 * is visible. The request methods each build a guideMessageData holding just the fields they send,
 * post it as JSON to a path under GlobalVariable.ApiDomain, and parse the reply with the same
 * serializer options. Update calls wait for a boolean reply they do not use, and the two get calls
 * hand back the parsed guide or list. getNextGuidePopup works offline on guidesLocal, which must
 * be loaded beforehand, and sets show flags on its entries directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using mibetix.Global;
using System.Net.Http.Json;
using mibetix.shared.ModelsEx;
namespace mibetix.shared.Helpers
{
    /// <summary>
    /// No client or options are kept between calls; guidesLocal and guides are the only state that
    /// outlives a method call.
    /// </summary>
    public class GuideMethodsTakeOffs
    {
        /// <summary>
        /// Only companyIDStr is filled, so the other fields go out at their defaults; a company id
        /// of 7 becomes "7" because upper-casing has no effect on digits.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs){
            // Disposal happens at the end of the block, after the reply has been parsed.
            using (HttpClient httpClient = new HttpClient())
        {
            guideMessageData guide = new guideMessageData();

            guide.companyIDStr = companyIDs.ToString().ToUpper();

         
           

            HttpResponseMessage response;

            GlobalVariable global = new GlobalVariable();
            httpClient.BaseAddress = new Uri(global.ApiDomain);

            // This token can never be cancelled, so the call lasts until it finishes or the client
            // times out.
            CancellationToken cancellationToken = new CancellationToken();

            // With Preserve the outgoing object gets a $id property, and case-sensitive matching
            // requires reply names to match member names exactly.
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Adjust this value as needed
            };



            response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guide, options, cancellationToken);
            // The parsed boolean is ignored, but parsing still runs, so a reply that is not a JSON
            // boolean raises an exception in the caller.
            await response.Content.ReadFromJsonAsync<bool>(options);
        }
        }
         /// <summary>
         /// Sends message, id, completion state, wait flag, company and table for one guide; only
         /// the company string is upper-cased, so "x9" is sent as "X9".
         /// </summary>
         public async Task updateGuidePopups(string message,string id, string hasCompleted,string waitflag,string companyIDs,string tableName){
            using (HttpClient httpClient = new HttpClient())
        {
            guideMessageData guide = new guideMessageData();

            guide.guideMessage = message;
            guide.id = id;
            guide.hasCompleted = hasCompleted;
            guide.companyIDStr = companyIDs.ToString().ToUpper();
            guide.waitflag = waitflag;
            guide.tableName = tableName;
         
           

            HttpResponseMessage response;

            GlobalVariable global = new GlobalVariable();
            httpClient.BaseAddress = new Uri(global.ApiDomain);

            CancellationToken cancellationToken = new CancellationToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Adjust this value as needed
            };



            response = await httpClient.PostAsJsonAsync("/updateGuidePopups", guide, options, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(options);
        }
        }
         /// <summary>
         /// hasCompleted is forwarded exactly as given, and waitflag and tableName are left at
         /// their defaults.
         /// </summary>
         public async Task uncompleteGuidePopups(string message,string id, string hasCompleted,string companyID){
            using (HttpClient httpClient = new HttpClient())
        {
            guideMessageData guide = new guideMessageData();

            guide.guideMessage = message;
            guide.id = id;
            guide.hasCompleted = hasCompleted;
            guide.companyIDStr = companyID.ToString().ToUpper();
         
         
           

            HttpResponseMessage response;

            GlobalVariable global = new GlobalVariable();
            httpClient.BaseAddress = new Uri(global.ApiDomain);

            CancellationToken cancellationToken = new CancellationToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Adjust this value as needed
            };



            response = await httpClient.PostAsJsonAsync("/uncompleteGuidePopups", guide, options, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(options);
        }
        }
        /// <summary>
        /// Sets the wait flag without hasCompleted or tableName, which keep their guideMessageData
        /// defaults.
        /// </summary>
        public async Task waitflagGuidePopups(string message,string id, string waitFlag,string companyID){
            using (HttpClient httpClient = new HttpClient())
        {
            guideMessageData guide = new guideMessageData();

            guide.guideMessage = message;
            guide.id = id;
            guide.waitflag = waitFlag;
            guide.companyIDStr = companyID.ToString().ToUpper();
         
         
           

            HttpResponseMessage response;

            GlobalVariable global = new GlobalVariable();
            httpClient.BaseAddress = new Uri(global.ApiDomain);

            CancellationToken cancellationToken = new CancellationToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Adjust this value as needed
            };



            response = await httpClient.PostAsJsonAsync("/waitflagGuidePopups", guide, options, cancellationToken);
            await response.Content.ReadFromJsonAsync<bool>(options);
        }
        }
         /// <summary>
         /// tableNames is copied as-is into tableName; a JSON null body yields a null list.
         /// </summary>
         public async Task<List<guideMessageData>> getAllGuidePopups(string companyID,string tableNames)
        {
            using (HttpClient httpClient = new HttpClient())
        {
            guideMessageData guide = new guideMessageData();

            guide.companyIDStr = companyID.ToString().ToUpper();
            guide.tableName = tableNames;
           

            HttpResponseMessage response;

            GlobalVariable global = new GlobalVariable();
            httpClient.BaseAddress = new Uri(global.ApiDomain);

            CancellationToken cancellationToken = new CancellationToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Adjust this value as needed
            };



            response = await httpClient.PostAsJsonAsync("/getGuidePopups", guide, options, cancellationToken);
            return await response.Content.ReadFromJsonAsync<List<guideMessageData>?>(options);
        }
        }
        /// <summary>
        /// Fetches a single guide for the id and company; a JSON null reply gives null.
        /// </summary>
        public async Task<guideMessageData> getGuidePopup(string id,string companyID)
        {
            using (HttpClient httpClient = new HttpClient())
        {
            guideMessageData guide = new guideMessageData();

            guide.id = id;
            guide.companyIDStr = companyID.ToString().ToUpper();

            HttpResponseMessage response;

            GlobalVariable global = new GlobalVariable();
            httpClient.BaseAddress = new Uri(global.ApiDomain);

            CancellationToken cancellationToken = new CancellationToken();

            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Adjust this value as needed
            };



            response = await httpClient.PostAsJsonAsync("/getGuidePopup", guide, options, cancellationToken);
            return await response.Content.ReadFromJsonAsync<guideMessageData?>(options);
        }
        }

        /// <summary>
        /// Entries here are found by string id and have their show flags changed in place by
        /// getNextGuidePopup, so this list must be filled before that call.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();

        /// <summary>
        /// Kept apart from guidesLocal; getNextGuidePopup does not touch it.
        /// </summary>
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();

        /// <summary>
        /// Looks at the guides before, at and after id in guidesLocal and sets show flags; it sends
        /// no request and completes before returning its task. Convert.ToInt32 throws
        /// FormatException for a non-numeric id and returns 0 for null. Lookups compare strings, so
        /// id "07" searches for "6", "07" and "8".
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
{
    // Convert id to an integer
    int idint = Convert.ToInt32(id);
    // For id "3" the previous guide is "2"; the following lines take the original value again to
    // get "4".
    idint = idint - 1;  // Decrement idint
    int idintnext = Convert.ToInt32(id);//increment idintnext
    idintnext = idintnext + 1;

    guideMessageData guideNext = new guideMessageData();
    guideNext.id = idint.ToString();
    guideNext.companyIDStr = companyID.ToString().ToUpper();

    // Find the guide in the guidesLocal list with the decremented id
    var guideCurrent = guidesLocal.FirstOrDefault(x => x.id == idint.ToString());

        // Find the guide in the guidesLocal list with the incremented id
    var guideCurrentNext = guidesLocal.FirstOrDefault(x => x.id == idintnext.ToString());
    

    guideMessageData guideOrig = new guideMessageData();
    guideOrig.id = id;
    guideOrig.companyIDStr = companyID.ToString().ToUpper();

    // Find the guide in the guidesLocal list with the original id
    var guideCall = guidesLocal.FirstOrDefault(x => x.id == id);

    // When no guide has the previous id, for example the first guide, nothing is changed and the
    // found guide, or null, is returned.
    if(guideCurrent != null)
    {
        // If guide 2 has hasCompleted "1" and guide 3 has "0", guide 3 is marked visible.
        if(guideCurrent.hasCompleted == "1" && guideCall?.hasCompleted == "0")
        {
            if(guideCall != null)
            {
                guideCall.show = true;
            }
        }
        else{
            // Set the show property of the found guide to false
            if(guideCall != null)
            {
                // Reached when the previous guide is not finished or this guide is not "0"; guide
                // 2 at "0" hides guide 3 regardless of its state.
                guideCall.show = false;
            }
            // Set the show property of the next guide to true once the found guide is completed
            if(guideCurrentNext != null && guideCall?.hasCompleted == "1")
            {
                // With guides 2 and 3 both at "1", guide 3 is hidden and guide 4 shown. No other
                // flags are cleared, so earlier true values remain.
                guideCurrentNext.show = true;
            }
        }
    }

    
    
    // Return the original guide
    return guideCall;
}
    }
}
