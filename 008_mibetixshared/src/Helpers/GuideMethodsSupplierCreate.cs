/*
 * Sends guide-popup records to an API, reads them back, and decides which locally held guide popup
 * should be shown next. Each network method fills a fresh guideMessageData with only the fields it
 * needs and posts it as JSON to one endpoint under GlobalVariable.ApiDomain. It then reads the
 * reply with the same serializer options. The update-style methods await a boolean reply and
 * discard it, while the two get methods return the parsed guide or list. getNextGuidePopup makes
 * no request: it works only on guidesLocal, which a caller has to fill first, and changes the show
 * flags of entries in that list in place.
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
    /// Each request method builds its own client and options, so only guidesLocal and guides keep
    /// state between calls.
    /// </summary>
    public class GuideMethodsSupplierCreate
    {
        /// <summary>
        /// Sends only the company identifier, so every other guideMessageData field keeps its
        /// default; for 42 the body carries companyIDStr "42", since ToUpper leaves digits
        /// unchanged.
        /// </summary>
        public async Task updateAllGuidePopups(long companyIDs){
            // The client is disposed when this block ends, which is after the reply body has been
            // read below.
            using (HttpClient httpClient = new HttpClient())
        {
            guideMessageData guide = new guideMessageData();

            guide.companyIDStr = companyIDs.ToString().ToUpper();

         
           

            HttpResponseMessage response;

            GlobalVariable global = new GlobalVariable();
            httpClient.BaseAddress = new Uri(global.ApiDomain);

            // A default CancellationToken never signals, so the post and the read run until they
            // complete or the client's own timeout ends them.
            CancellationToken cancellationToken = new CancellationToken();

            // Preserve adds $id metadata to the serialized guide, and case-sensitive reading means
            // reply property names must match the member names exactly.
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128 // Adjust this value as needed
            };



            response = await httpClient.PostAsJsonAsync("/updateAllGuidePopups", guide, options, cancellationToken);
            // The boolean is awaited and dropped; a body that is not a JSON boolean makes this
            // throw, so the caller sees an exception rather than a false result.
            await response.Content.ReadFromJsonAsync<bool>(options);
        }
        }
         /// <summary>
         /// Posts the full set of editable fields for one guide; companyIDs is upper-cased, so
         /// "ab12" goes out as "AB12", while the other strings are sent exactly as passed.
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
         /// Sends hasCompleted as the caller passes it rather than forcing a value, and leaves
         /// waitflag and tableName at their defaults.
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
        /// Carries the wait flag but not hasCompleted or tableName, so those go out with whatever
        /// defaults guideMessageData has.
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
         /// The tableNames argument goes into the single tableName field unchanged; the result is
         /// null when the reply body is JSON null.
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
        /// Looks up one guide by id and company; returns null when the reply body is JSON null.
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
        /// Working copy of the guides that getNextGuidePopup searches by string id and whose show
        /// flags it changes in place; it must be populated before that method is called.
        /// </summary>
        public List<guideMessageData> guidesLocal = new List<guideMessageData>();

        /// <summary>
        /// A separate list from guidesLocal; getNextGuidePopup neither reads nor updates it.
        /// </summary>
        public List<guideMessageData> guides { get; set; } = new List<guideMessageData>();

        /// <summary>
        /// Decides visibility from the guides at id-1, id and id+1 in guidesLocal; nothing is
        /// fetched, so although marked async it finishes before its task is returned. A non-numeric
        /// id makes Convert.ToInt32 throw FormatException, and a null id converts to 0. Ids are
        /// compared as strings, so for id "05" the neighbours looked up are "4" and "6" while the
        /// guide itself must have id "05".
        /// </summary>
        public async Task<guideMessageData> getNextGuidePopup(string id, string companyID)
{
    // Convert id to an integer
    int idint = Convert.ToInt32(id);
    // For id "5" this gives the previous guide "4"; the next line starts again from the original
    // value to reach "6".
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

    // With no previous guide, such as id "1" when no guide "0" exists, no show flag changes and
    // the guide is returned as found.
    if(guideCurrent != null)
    {
        // Previous guide done and this one not done makes this guide visible, e.g. guide 4 with
        // hasCompleted "1" and guide 5 with "0" sets guide 5 show to true.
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
                // Reached when the previous guide is unfinished or this guide is not "0"; e.g.
                // guide 4 at "0" hides guide 5 whatever its own state.
                guideCall.show = false;
            }
            // Set the show property of the found guide to true
            if(guideCurrentNext != null && guideCall?.hasCompleted == "1")
            {
                // Only when the current guide is also finished does the following one appear, e.g.
                // guides 4 and 5 both "1" hide 5 and show 6. Flags on other entries are never
                // reset here, so an earlier true stays true.
                guideCurrentNext.show = true;
            }
        }
    }

    
    
    // Return the original guide
    return guideCall;
}
    }
}
