/*
 * Handles the accept and decline buttons for a cross-company request, along with the page's save
 * buttons. Accept and decline each find the order item that carries an OriginatingOrderID and send
 * the request to the server with this company's record. Each then saves the parts through
 * savePartsOrig, looks up the requesting company and emails it. Both share PageData, curS and
 * _ordercats with the rest of the partial class, and decline also clears the grids and lookup
 * lists and reports to dialogClosed. The three save handlers only forward to savePartsOrig, with
 * the first argument false and the third true.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Net.Http; 
using System.Net.Http.Json; 
using System.Threading.Tasks; 
using System.Text.Json; 
using System.Text.Json.Serialization; 
using Microsoft.AspNetCore.Authorization; 
using Microsoft.AspNetCore.Components; 
using Microsoft.AspNetCore.Components.Routing; 
using Microsoft.AspNetCore.Components.Forms; 
using Microsoft.AspNetCore.Components.Rendering; 
using Microsoft.AspNetCore.Components.Web; 
using Microsoft.AspNetCore.WebUtilities; 
using Microsoft.JSInterop; 
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;

using Blazored.LocalStorage; 




using mibetix.shared.ModelsAuthCore;

using mibetix.shared.ModelsCore;

using mibetix.shared.ModelsEx;

using Syncfusion.Blazor.Data;

using Syncfusion.Blazor.Notifications;

using Syncfusion.Blazor.DropDowns;

using Syncfusion.Blazor.Buttons;






using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using Blazored.LocalStorage;
using mibetix.Global;
using Syncfusion.Blazor.Calendars;

#pragma warning disable 1591


namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage : ComponentBase
    {
        /// <summary>
        /// If there is no matching item or no categories are loaded, nothing is sent and only a
        /// re-render happens.
        /// </summary>
        public async void acceptq(MouseEventArgs args)
        {
            // Only the first item with an OriginatingOrderID is used, and its OrderItemID
            // identifies the request on the server.
            Orders_Items orditm = curS.Orders_Items.FirstOrDefault(x => x.OriginatingOrderID != null);

            if(orditm != null && _ordercats != null && _ordercats.Count() > 0)
            {
                // ReferenceHandler.Preserve writes and reads $id/$ref metadata, so the bodies
                // exchanged here use that format. MaxDepth 128 raises the default limit of 64 for
                // deep object graphs.
                JsonSerializerOptions jsonOptions = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // setToken is awaited before every call on _httpClient, here and at each later
                // request.
                await httpService.setToken();
                acceptCrossDbReq req = new acceptCrossDbReq()
                {
                    thiscomp = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", jsonOptions)
                };
                // .Value throws InvalidOperationException when RequesterCompanyID is null, after
                // the company lookup but before the accept request is sent.
                req.compID = curS.RequesterCompanyID.Value;

                req.originatingorderitemID = orditm.OrderItemID;
                req.reqNotes = PageData.RequestNotes;

                await httpService.setToken();

                // The response body is read as a long and passed on to sendEmailOut as its third
                // argument.
                var oridigalOrderID = await (await _httpClient.PutAsJsonAsync("/AcceptRequestCrossDb", req, jsonOptions)).Content.ReadFromJsonAsync<long>(jsonOptions);

                PageData.AcceptDeclineRequest = true;

                // Awaited, so the company lookup and the email proceed only after the parts save
                // has finished.
                await savePartsOrig(false, null, true);

                await httpService.setToken();

                // Looks up the requesting company by its ID, so the notice goes to that company's
                // email and contact first name.
                Companies oric = await (await _httpClient.PutAsJsonAsync("/OriginalCompanyCrossDb", curS.RequesterCompanyID.Value, jsonOptions)).Content.ReadFromJsonAsync<Companies>(jsonOptions);

                List<EmailData> emailDataList = new List<EmailData>();
                EmailData email = new EmailData();
                email.EmailTo = oric.Email;
                email.FullName = oric.ContactFirstname;
                // EmailToSub and CompanyNameSub carry this company's email and the requester's
                // company name alongside the main recipient.
                email.EmailToSub = req.thiscomp.Email;
                email.CompanyNameSub = oric.CompanyName;
                emailDataList.Add(email);
                // The second argument is 0 here and 1 in declineq, and that is the only argument
                // that differs between the two notices.
                sendEmailOut(emailDataList, 0, oridigalOrderID, null, null, PageData.OrderID);

            }

            StateHasChanged();
        }

        /// <summary>
        /// Unlike acceptq, this proceeds without checking _ordercats.
        /// </summary>
        public async void declineq(MouseEventArgs args)
        {
                        

            Orders_Items orditm = curS.Orders_Items.FirstOrDefault(x => x.OriginatingOrderID != null);

            if (orditm != null)
            {
                JsonSerializerOptions jsonOptions = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                await httpService.setToken();
                declineCrossDbReqReq req = new declineCrossDbReqReq()
                {
                    thiscomp = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", jsonOptions)
                };

                req.compID = curS.RequesterCompanyID.Value;

                req.originatingorderitemID = orditm.OrderItemID;

                req.reqNotes = PageData.RequestNotes;

                await httpService.setToken();

                var oridigalOrderID = await (await _httpClient.PutAsJsonAsync("/DeclineRequestCrossDb", req, jsonOptions)).Content.ReadFromJsonAsync<long>(jsonOptions);

                PageData.AcceptDeclineRequest = true;
                // Both flags are set for a decline, whereas acceptq sets only
                // AcceptDeclineRequest.
                PageData.DeclinedRequest = true;

                // Also awaited, so the grid clearing below runs only after this save has read the
                // category data.
                await savePartsOrig(false, null, true);


                await httpService.setToken();

                Companies oric = await (await _httpClient.PutAsJsonAsync("/OriginalCompanyCrossDb", curS.RequesterCompanyID.Value, jsonOptions)).Content.ReadFromJsonAsync<Companies>(jsonOptions);



                List<EmailData> emailDataList = new List<EmailData>();
                EmailData email = new EmailData();
                email.EmailTo = oric.Email;
                email.FullName = oric.ContactFirstname;
                email.EmailToSub = req.thiscomp.Email;
                email.CompanyNameSub = oric.CompanyName;
                emailDataList.Add(email);
                sendEmailOut(emailDataList, 1, oridigalOrderID, null, null, PageData.OrderID);

            }

            // Runs whether or not a request was found, and skips clearing if _ordercats is null.
            if (_ordercats != null)
            foreach (var v in _ordercats)
            {
                v.QuoteItemsGridData.Clear();
            }

            // The measure and tax code lists are emptied along with the grids, so they must be
            // reloaded before the page is used again.
            _Measures.Clear();

            _taxCodes.Clear();


            // The host is told true only after the lists are emptied, and the call is skipped when
            // nothing is subscribed.
            if (dialogClosed != null)
            {
                dialogClosed(true);
            }

            StateHasChanged();
        }

        public async Task savePartsAll(MouseEventArgs args)
        {
            await savePartsOrig(false, null, true);
        }

        /// <summary>
        /// Saves only the given category, where the other handlers pass null in its place.
        /// </summary>
        public async Task saveParts(MouseEventArgs args, mibetix.shared.ModelsCore.Orders_Items_Cats cat)
        {
            await savePartsOrig(false, cat, true);
        }

        /// <summary>
        /// Makes the same call as savePartsAll. Because it is async void, its caller cannot await
        /// it or observe its exceptions.
        /// </summary>
        public async void savePartsQR(MouseEventArgs args)
        {
            await savePartsOrig(false, null, true);
        }

    }


}
