/*
 * Drives the estimate page's editing and quote-signing actions: AI costing prompts, pricing for
 * selected items, quote-request and plans dialogs, status emails and the choice of proposal or
 * quote template before sending for signature. Most actions follow the same order: show a spinner,
 * set a flag that makes the page render a dialog component, call StateHasChanged, wait on
 * non-mobile platforms, then call openDialog on that component's reference if it is set. The
 * methods share the page's state: _ordercats with each category's QuoteItemsGridData and its
 * isSelected flags, PageData for the order, contact, customer and template references, the two
 * spinners, and the render flags canRenderQR, canRenderPlans, canshowSub and
 * EstimatesConfirmEmailSvisible. Emails are built by rendering Razor email templates to HTML
 * strings with ComponentRenderer and passing the result to ProcessAlertEmail.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Blazored.LocalStorage;
using BlazorTemplater;
using MatBlazor;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using System.Net.Http.Headers;
using Syncfusion.Blazor.Grids;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Notifications;
using System.Linq.Expressions;
using System.Net.Http.Json;
using mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages;
using Syncfusion.XlsIO;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using Syncfusion.Blazor.Spinner;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Asks for confirmation before AI costing of zero-value items, choosing the currency
        /// symbol from countryID: 4 gives the £ wording and any other value, including 0, gives the
        /// $ wording. The method is async void, so callers cannot await it, and exceptions thrown
        /// after its first await do not return to the caller.
        /// </summary>
        public async void costClient(bool args)
        {

             // The spinner is optional; each step checks the reference so the method still works
             // when it has not been rendered.
             if (SpinnerObj2 != null)
                {
                await SpinnerObj2.ShowAsync();
            }

         
            if (countryID == 4) //UK
            {
                // openDialog is not awaited, so the steps below run without waiting for the user's
                // answer.
                ConfirmDialogsCost.openDialog("Automatic AI Costing",  "The system will use AI to cost & apply markup to all £0 value items, based on your locality?");
            }
            else
            {
                ConfirmDialogsCost.openDialog("Automatic AI Costing", "The system will use AI to cost & apply markup to all $0 value items, based on your locality?");
            }

       



        // Keeps the current category list in _tempordCats.
        _tempordCats = _ordercats;

        // Fixed one-second pause, so the spinner is visible for at least that long whatever the
        // dialog is doing.
        await Task.Delay(1000);


                if (SpinnerObj2 != null)
                {
                await SpinnerObj2.HideAsync(); // Complete the hide operation
            }
        
          


        }

        /// <summary>
        /// Click handler that passes straight to editGPAs; the mouse event is not used.
        /// </summary>
        public async Task editGPA(MouseEventArgs args)
        {
            await editGPAs();
        }

        /// <summary>
        /// Generates pricing only for categories with at least one selected item. A category whose
        /// items are all unselected is left out of the list, and if nothing is selected anywhere an
        /// empty list is passed. Always returns true.
        /// </summary>
        public async Task<bool> editGPAs()
        {

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }

            // No click event exists on this path, so a null MouseEventArgs is passed in its place.
            MouseEventArgs mouseEventArgs0 = null;
            GeneratePricingAll(mouseEventArgs0, _ordercats.Where(x => x.QuoteItemsGridData.Any(y => y.isSelected)).ToList(), true);


            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync(); // Complete the hide operation
            }

            return true;
        }

        /// <summary>
        /// Saves every category that has a selected item, then opens the quote-request dialog with
        /// all selected items from all categories.
        /// </summary>
        public async Task<bool> editQRs()
        {

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }


            // ToList takes a snapshot of the filtered categories, and they are saved one at a time
            // because each savePartsOrig call is awaited before the next starts.
            foreach (var _cats in _ordercats.Where(x => x.QuoteItemsGridData.Any(y => y.isSelected)).ToList())
            {
                await savePartsOrig(true, _cats, true);
            }


            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync(); // Complete the hide operation
            }


            // Setting canRenderQR and re-rendering makes the page output the quote request
            // component, so quoteRequestPage can be assigned before it is used below.
            canRenderQR = true;

            await InvokeAsync(StateHasChanged);

            // The two-second wait runs only off Android and iOS; on those platforms the dialog is
            // opened straight after the render call.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(2000);
            }


            // Only selected items are collected, but every category name is added to ordername,
            // including categories with no selection.
            List<QuickEstimateItemSelection> _partsOrig = new();
            string ordername = "";

            foreach (var _cats in _ordercats)
            {

                foreach (var _quote in _cats.QuoteItemsGridData.Where(x => x.isSelected))
                {
                    _partsOrig.Add(_quote);

                }

                // Each name is followed by a space, so categories "Roof" and "Walls" give "Roof
                // Walls ", with a trailing space.
                ordername = ordername + _cats.Name + " ";
            }


            quoteRequestPage.openDialog(_partsOrig, PageData, null, ordername);


            return true;

        }



        /// <summary>
        /// Single-category version of editQRs. It saves only the given category and sends all of
        /// its items to the dialog, not only the selected ones.
        /// </summary>
        public async Task<bool> editQRs(Orders_Items_Cats _cats)
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }

            await savePartsOrig(true, _cats, true);



            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync(); // Complete the hide operation
            }

            canRenderQR = true;

            await InvokeAsync(StateHasChanged);

            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(2000);
            }

            // If the quote request component has still not been rendered after the wait, the
            // method returns true without opening anything.
            if (quoteRequestPage == null)
            {
                return true;
            }


            List<QuickEstimateItemSelection> _partsOrig = new();
            string ordername = ""; 
               

                foreach (var _quote in _cats.QuoteItemsGridData)
                {
                    _partsOrig.Add(_quote);

                }

                // With one category, ordername is its name plus a space; for "Kitchen" it becomes
                // "Kitchen ".
                ordername = ordername + _cats.Name + " ";

        


            quoteRequestPage.openDialog(_partsOrig, PageData, null, ordername);


            return true;

        }



        /// <summary>
        /// Opens the larger plans dialog for the current order. When company.isSub is false or
        /// null, it first counts the order's plan documents and opens the dialog only if the count
        /// is below 6. With 5 documents the dialog opens; with 6 or more the subscription prompt
        /// appears instead. When isSub is true, no count is made and the dialog always opens.
        /// Returns true on every path.
        /// </summary>
        public async Task<bool> editMPlans(bool isFromStart, long? quoteItemID)
        {
            if (company.isSub != true)
            {
                // Counts documents with ParentID set to the order and isImage false, so image
                // documents are not counted. MaxResults is sent as 1000.
                getOrdersPlanDocumentsModel args = new() { ParentID = PageData.OrderID, MaxResults = 1000, isImage = false };
                await httpService.setToken();
                // ReferenceHandler.Preserve makes the serializer write and read $id/$ref metadata,
                // and the server's JSON is expected in that shape.
                JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                HttpResponseMessage countobj = await _httpClient.PostAsJsonAsync<getOrdersPlanDocumentsModel>("/CountOrderPlanDocuments", args, options);

                // The response body is read as a bare integer count; a non-numeric body makes this
                // call throw.
                int number = await countobj.Content.ReadFromJsonAsync<int>(options);

                if (number < 6)
                {


                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.ShowAsync();
                    }
                    // The plans component is rendered only after this flag is set; the delay below
                    // gives plansLarger time to be assigned before openDialog.
                    canRenderPlans = true;

                    await InvokeAsync(StateHasChanged);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(2000);
                    }

                    if (plansLarger != null)
                    {
                        plansLarger.openDialog(PageData.OrderID, isFromStart, quoteItemID, true, false, false);
                    }
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync(); // Complete the hide operation
                    }



                }
                else
                {
                    // canshowSub makes the page render the subscription wrapper that wrapSub
                    // refers to, which is then opened after the short wait.
                    canshowSub = true;
                    await InvokeAsync(StateHasChanged);

                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    //maximmum reached
                    wrapSub.openDialog("Subscription required for more than 3 .", true, false);
                }




            }
            else
            {
                // Sub companies skip the document count entirely and take the same show, render,
                // wait and open sequence as the branch above.
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                canRenderPlans = true;

                await InvokeAsync(StateHasChanged);

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(2000);
                }

                if (plansLarger != null)
                {
                    plansLarger.openDialog(PageData.OrderID, isFromStart, quoteItemID, true, false, false);
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync(); // Complete the hide operation
                }
            }

            return true;

        }

        /// <summary>
        /// Click handler for plans; it starts with isFromStart false and passes -1 as the quote
        /// item ID rather than null.
        /// </summary>
        public async void editPlans(MouseEventArgs args)
        {

            await editMPlans(false, -1);


        }

        /// <summary>
        /// Sends a notification email for each EmailData entry. The status selects the template
        /// type: 0 accepted, 1 declined, 2 reopened, 3 submitted. Any other value sends nothing,
        /// and an empty list also sends nothing; the method returns true in every case. Each branch
        /// fetches the company and reloads the logo once per entry, not once per call.
        /// </summary>
        public async Task<bool> sendEmailOut(List<EmailData> newList, int status, long oridigalOrderID, string quoteTotal = "0", long? reponseID = 0, long? currentQuoteID = 0)
        {


            foreach (var emd in newList)
            {
                if (status == 0)
                {
                    await httpService.setToken();

                    // The company record supplies the sender name in the main email. The
                    // sub-company email uses emd.CompanyNameSub instead.
                    var compdetailModel1 = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });





                    await LoadImage();

                    bool isProd = true;
                    isProd = true;




                    // The main email goes to emd.EmailTo and carries the original order ID. The
                    // second email, built below, goes to emd.EmailToSub and carries
                    // currentQuoteID.
                    var emailCont = new ComponentRenderer<mibetix.EmailTemplatesMethods.AcceptSubs>()
                     .Set(c => c.CompanyName, compdetailModel1.CompanyName)
                   .Set(c => c.oridigalOrderID, oridigalOrderID.ToString())
                   .Set(c => c.LogoImage, LogoImage)
                     .Set(c => c.SystemName, glob.Name)
                     .Set(c => c.StorageName, glob.StorageName)
                     .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                     .Set(c => c.domains, glob.Domain)
                     .Set(c => c.emailType, mibetix.EmailTemplatesMethods.EmailerTypes.AcceptedSub)
                   .Set(c => c.isProd, isProd).Render();

                    ProcessAlertEmail(glob.Domain + " Quote Request - Accepted", emailCont, emd.EmailTo);



                    var emailContsub = new ComponentRenderer<mibetix.EmailTemplatesMethods.AcceptSubsForSub>()
                        .Set(c => c.CompanyName, emd.CompanyNameSub)
                      .Set(c => c.oridigalOrderID, currentQuoteID.ToString())
                      .Set(c => c.LogoImage, LogoImage)
                     .Set(c => c.SystemName, glob.Name)
                     .Set(c => c.StorageName, glob.StorageName)
                     .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                     .Set(c => c.domains, glob.Domain)
                        .Set(c => c.emailType, mibetix.EmailTemplatesMethods.EmailerTypesSubSub.AcceptedSub)
                      .Set(c => c.isProd, isProd).Render();

                    ProcessAlertEmail(glob.Domain + " Quote Request - Accepted", emailContsub, emd.EmailToSub);


                }
                // Declined uses the same two emails as accepted; only the template types and the
                // subject word change.
                if (status == 1)
                {
                    await httpService.setToken();

                    var compdetailModel1 = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });





                    await LoadImage();

                    bool isProd = true;

                    isProd = true;

                    var emailCont = new ComponentRenderer<mibetix.EmailTemplatesMethods.AcceptSubs>()
                     .Set(c => c.CompanyName, compdetailModel1.CompanyName)
                   .Set(c => c.oridigalOrderID, oridigalOrderID.ToString())
                    .Set(c => c.LogoImage, LogoImage)
                     .Set(c => c.SystemName, glob.Name)
                     .Set(c => c.StorageName, glob.StorageName)
                     .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                     .Set(c => c.domains, glob.Domain)
                     .Set(c => c.emailType, mibetix.EmailTemplatesMethods.EmailerTypes.DeclinedSub)
                   .Set(c => c.isProd, isProd).Render();

                    ProcessAlertEmail(glob.Domain + " Quote Request - Declined", emailCont, emd.EmailTo);



                    var emailContSub = new ComponentRenderer<mibetix.EmailTemplatesMethods.AcceptSubsForSub>()
                        .Set(c => c.CompanyName, emd.CompanyNameSub)
                      .Set(c => c.oridigalOrderID, currentQuoteID.ToString())
                      .Set(c => c.LogoImage, LogoImage)
                     .Set(c => c.SystemName, glob.Name)
                     .Set(c => c.StorageName, glob.StorageName)
                     .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                     .Set(c => c.domains, glob.Domain)
                        .Set(c => c.emailType, mibetix.EmailTemplatesMethods.EmailerTypesSubSub.DeclinedSub)
                      .Set(c => c.isProd, isProd).Render();

                    ProcessAlertEmail(glob.Domain + " Quote Request - Declined", emailContSub, emd.EmailToSub);


                }

                // Reopened sends only the main email to emd.EmailTo; no email is rendered or sent
                // to emd.EmailToSub.
                if (status == 2)
                {
                    await httpService.setToken();

                    var compdetailModel1 = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

                    await LoadImage();


                    bool isProd = true;
                    isProd = true;


                    var emailCont = new ComponentRenderer<mibetix.EmailTemplatesMethods.AcceptSubs>()
                      .Set(c => c.CompanyName, compdetailModel1.CompanyName)
                    .Set(c => c.oridigalOrderID, oridigalOrderID.ToString())
                    .Set(c => c.LogoImage, LogoImage)
                     .Set(c => c.SystemName, glob.Name)
                     .Set(c => c.StorageName, glob.StorageName)
                     .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                     .Set(c => c.domains, glob.Domain)
                     .Set(c => c.emailType, mibetix.EmailTemplatesMethods.EmailerTypes.ReopenedSub)
                     .Set(c => c.isProd, isProd).Render();

                    ProcessAlertEmail(glob.Domain + " Quote Request - Reopened", emailCont, emd.EmailTo);




                }

                // Submitted is the only status that adds the response ID and the quote total to
                // both emails. The defaults "0" for quoteTotal and 0 for reponseID are rendered as
                // "0" when callers leave them out.
                if (status == 3)
                {

                    await httpService.setToken();

                    var compdetailModel1 = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });



                    await LoadImage();


                    bool isProd = true;
                    isProd = true;



                    var emailCont = new ComponentRenderer<mibetix.EmailTemplatesMethods.AcceptSubs>()
                      .Set(c => c.CompanyName, compdetailModel1.CompanyName)
                    .Set(c => c.oridigalOrderID, oridigalOrderID.ToString())
                    .Set(c => c.LogoImage, LogoImage)
                     .Set(c => c.SystemName, glob.Name)
                     .Set(c => c.StorageName, glob.StorageName)
                     .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                     .Set(c => c.domains, glob.Domain)
                     .Set(c => c.emailType, mibetix.EmailTemplatesMethods.EmailerTypes.SubmittedSub)
                    .Set(c => c.isProd, isProd)
                    .Set(x => x.quoteResID, reponseID.ToString())
                    .Set(c => c.Total, quoteTotal).Render();

                    ProcessAlertEmail(glob.Domain + " Quote Request - Submitted", emailCont, emd.EmailTo);



                    var emailContsub = new ComponentRenderer<mibetix.EmailTemplatesMethods.AcceptSubsForSub>()
                        .Set(c => c.CompanyName, emd.CompanyNameSub)
                      .Set(c => c.oridigalOrderID, currentQuoteID.ToString())
                      .Set(c => c.LogoImage, LogoImage)
                     .Set(c => c.SystemName, glob.Name)
                     .Set(c => c.StorageName, glob.StorageName)
                     .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
                     .Set(c => c.domains, glob.Domain)
                        .Set(c => c.emailType, mibetix.EmailTemplatesMethods.EmailerTypesSubSub.SubmittedSub)
                      .Set(c => c.isProd, isProd)
                      .Set(x => x.quoteResID, reponseID.ToString())
                      .Set(c => c.Total, quoteTotal).Render();


                    ProcessAlertEmail(glob.Domain + " Quote Request - Submitted", emailContsub, emd.EmailToSub);




                }

            }

            return true;
        }

        /// <summary>
        /// Radio handler for the quote option; it always sets IsProp to false and ignores its
        /// argument.
        /// </summary>
        public async void selRadioTemplateQChange(bool isProp)
        {

            PageData.IsProp = false;

        }

        /// <summary>
        /// Radio handler for the proposal option; it always sets IsProp to true and ignores its
        /// argument.
        /// </summary>
        public async void selRadioTemplatePChange(bool isProp)
        {

            PageData.IsProp = true;

        }

        /// <summary>
        /// Prepares to send the selected proposal or quote for signing. It picks the recipient,
        /// checks that quote templates exist on the server, and then, depending on stringChecked,
        /// requires the matching template reference before opening the confirm-email dialog.
        /// </summary>
        public async void saveSendQuoteSign()
        {

            // The contact's work email wins over the customer's billing email. If neither a
            // contact nor a customer is set, emailToSend keeps whatever value it held before.
            if (PageData.Contact != null)
            {
                emailToSend = PageData.Contact.WorkEmail;
            }
            else if (PageData.Customer != null)
            {
                emailToSend = PageData.Customer.BillingEmail;
            }


            await httpService.setToken();
            //and make sure there is a PageData.TemplateIDRef or PageData.TemplateQuoteIDRef - usual from estimates page
            List<PageGen> _pagegens2 = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            // A null or empty template list both lead to the same "Create template" alert.
            if (_pagegens2 != null)
            {
                if (_pagegens2.Count > 0)
                {


                    // Only "proposal" and "quote" are handled; any other stringChecked value ends
                    // the method silently after the template fetch.
                    if (stringChecked == "proposal")
                    {
                        if (PageData.TemplateIDRef.HasValue)
                        {


                            if (SpinnerObj2 != null)
                            {
                                await SpinnerObj2.ShowAsync();
                            }
                            EstimatesConfirmEmailSvisible = true;

                            await InvokeAsync(StateHasChanged);

                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(1000);
                            }




                            if (estimatesConfirmEmailSend != null)
                            {
                                // The third argument tells the dialog which kind is being sent:
                                // true for proposal, false for quote in the branch below.
                                estimatesConfirmEmailSend.openDialog(emailToSend, true, true);
                            }
                            if (SpinnerObj2 != null)
                            {
                                await SpinnerObj2.HideAsync(); // Complete the hide operation
                            }


                        }
                        else
                        {
                            AlertDialogs.openDialog("Select template", "Select a template using proposal dropdown");
                        }
                    }

                    if (stringChecked == "quote")
                    {
                        // Quote sending is checked against TemplateQuoteIDRef, whereas the
                        // proposal branch checks TemplateIDRef.
                        if (PageData.TemplateQuoteIDRef.HasValue)
                        {


                            if (SpinnerObj2 != null)
                            {
                                await SpinnerObj2.ShowAsync();
                            }
                            EstimatesConfirmEmailSvisible = true;

                            await InvokeAsync(StateHasChanged);

                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            {
                                await Task.Delay(1000);
                            }



                            if (estimatesConfirmEmailSend != null)
                            {
                                estimatesConfirmEmailSend.openDialog(emailToSend, true, false);
                            }
                            if (SpinnerObj2 != null)
                            {
                                await SpinnerObj2.HideAsync(); // Complete the hide operation
                            }

                        }
                        else
                        {
                            AlertDialogs.openDialog("Select template", "Select a template using quote dropdown");
                        }
                    }

                }
                else
                {
                    AlertDialogs.openDialog("Create template", "Create a template using quote dropdown");
                }
            }
            else
            {
                AlertDialogs.openDialog("Create template", "Create a template using quote dropdown");
            }








        }

        /// <summary>
        /// Returns true when no quote template is selected, after showing an alert, and false
        /// otherwise. A true result therefore means the selection is empty and the caller should
        /// stop.
        /// </summary>
        public async Task<bool> checkemptyQuote()
        {
            if (PageData.TemplateQuoteIDRef == null)
            {
                AlertDialogs.openDialog("Nothing selected", "There is currently no template selected. Select the checkbox next to the item in the previous list.");

                return true;
            }
            else
            {

                return false;
            }
        }
    }


}
