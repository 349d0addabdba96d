/*
 * Handles document actions on the estimate parts page: designing, previewing and emailing proposal
 * or quote documents built from templates, loading the template dropdown lists, and several dialog
 * callbacks. Most server calls refresh the auth token with httpService.setToken and then call
 * relative endpoints on _httpClient. The shared field stringChecked picks the proposal or quote
 * path, and the template comes from PageData.TemplateIDRef or PageData.TemplateQuoteIDRef. Dialogs
 * open in two steps: a visibility flag is set and the component re-rendered so the dialog
 * reference exists, then, after a delay off iOS and Android, its openDialog is called. Outgoing
 * email goes through ProcessAlertEmail or ProcessAlertEmailSign, which turn any exception into
 * false.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json;
using System.Threading;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using mibetix.Global;
using mibetix.Administration.AdminPages;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Admin.Emailers;
using System.Net.Http.Json; 

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage
    {
        /// <summary>
        /// Opens the design dialog for the template that matches stringChecked. On iOS or Android
        /// it first fetches the user name from /GetUserNameAsync and passes it to the scoped
        /// IFireBaseService; any error there is caught so the dialog still opens.
        /// </summary>
        public async void designClient(PageGen args)
        {
            if (stringChecked == "proposal")
            {
                try
                {
                    // Only mobile builds send this report, and an exception in it is swallowed by
                    // the empty catch below.
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        CancellationToken cts6 = new CancellationToken();
                        JsonSerializerOptions x = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                        string x_strFromKey = await _httpClient.GetStringAsync("/GetUserNameAsync", cts6);
                        // A new DI scope resolves IFireBaseService, and the scope is disposed when
                        // this if block ends.
                        using var scope2 = ServiceProvider.CreateScope();
                        var firebaseService2 = scope2.ServiceProvider.GetService<IFireBaseService>();
                        firebaseService2.callEditProposal(x_strFromKey);
                    }
                }
                catch (Exception ex)
                {

                }

                // With no proposal template selected, the user gets an alert instead of the
                // designer.
                if (PageData.TemplateIDRef != null)
                {
                    // Opens the selected proposal template for editing against the current order.
                    // The send path in diagConfirmClosedSaveSendAlert calls the same method with
                    // different flags plus an address.
                    estimatesDesignPage.openDialog(PageData.TemplateIDRef, true, false, false, null, PageData.OrderID, false, false, false, false, null, false, null, null, false, false);
                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }
            }

            // This is a separate if, not an else if. stringChecked holds one value, so at most one
            // of the two blocks runs.
            if (stringChecked == "quote")
            {
                try
                {
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        CancellationToken cts61 = new CancellationToken();
                        JsonSerializerOptions y = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                        string y_strFromKey = await _httpClient.GetStringAsync("/GetUserNameAsync", cts61);
                        using var scope2 = ServiceProvider.CreateScope();
                        var firebaseService2 = scope2.ServiceProvider.GetService<IFireBaseService>();
                        firebaseService2.callEditQuote(y_strFromKey);
                    }
                }
                catch (Exception ex)
                {

                }

                if (PageData.TemplateQuoteIDRef != null)
                {
                    // Opens the quote template in the same edit mode as the proposal call above.
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, true, false, false, null, PageData.OrderID, false, false, false, false, null, false, null, null, false, false);
                }
                else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
                }
            }
        }

        /// <summary>
        /// Starts the quote email flow. It returns early when checkemptyQuote reports true, sends
        /// the mobile report, then calls saveSendQuoteSign.
        /// </summary>
        public async void emailClient(PageGen args)
        {

            // The check runs first, so when it returns true neither the mobile report nor
            // saveSendQuoteSign happens.
            if (await checkemptyQuote())
                return;
            try
            {
                if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                {
                    await httpService.setToken();
                    CancellationToken cts61 = new CancellationToken();
                    JsonSerializerOptions y = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                    string y_strFromKey = await _httpClient.GetStringAsync("/GetUserNameAsync", cts61);
                    using var scope2 = ServiceProvider.CreateScope();
                    var firebaseService2 = scope2.ServiceProvider.GetService<IFireBaseService>();
                    firebaseService2.callEmailQuotetoClient(y_strFromKey);
                }
            }
            catch (Exception ex)
            {

            }

            // Runs even when the mobile report above threw, because that exception is caught.
            saveSendQuoteSign();
        }

        /// <summary>
        /// Dialog callback. The null check covers an alert that was never made visible and so never
        /// rendered.
        /// </summary>
        public async void closePdfEmailAlert(bool arg)
        {
            if (pdfEmailAlert != null)
                pdfEmailAlert.closeDialog();
        }
        /// <summary>
        /// Hides the page spinner. On mobile it pauses 200 ms first, while most other methods here
        /// pause only on desktop.
        /// </summary>
        public async void canReopen(bool refresht)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                await Task.Delay(200);
            }
            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();
        }


        /// <summary>
        /// Posts the current order to /GetAISuggestedQuoteDesc as a full, non-letter request. The
        /// cleaned response goes into prePageGen.DescriptionSummary. Returns true on completion;
        /// request errors are not caught and reach the caller.
        /// </summary>
        public async Task<bool> getDescription(PageGen prePageGen)
        {
            StateHasChanged();
            await httpService.setToken();
            CancellationToken cts6 = new CancellationToken();
            JsonSerializerOptions x = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            getDescriptionDataAI newtest = new getDescriptionDataAI();
            newtest.full = true;
            newtest.orderID = PageData.OrderID;
            newtest.isLetter = false;
            var result = await _httpClient.PostAsJsonAsync<getDescriptionDataAI>("/GetAISuggestedQuoteDesc", newtest, x, cts6);
            string strFromKey = await result.Content.ReadAsStringAsync(cts6);
            // Strips literal backslash-n sequences plus a leading quote-and-<p> and a trailing
            // </p>-and-quote from the raw JSON text. Example: the raw body "<p>Roof
            // repair\n\nGutters</p>", quotes included, becomes Roof repairGutters.
            prePageGen.DescriptionSummary = strFromKey.Replace("\\n\\n", "").Replace("\\n", "").Replace("\"<p>", "").Replace("</p>\"", "");
            return true;
        }

        /// <summary>
        /// Closes the PDF email alert and re-renders. It expects pdfEmailAlert to be rendered
        /// already.
        /// </summary>
        public async void diagClosedAlertNT(bool args)
        {
            pdfEmailAlert.closeDialog();
            StateHasChanged();
        }

        /// <summary>
        /// Stores the proposal and quote template counts in QLDataCount and QLQuoteDataCount.
        /// Returns false on any error; if the second request fails, QLDataCount is already updated
        /// while QLQuoteDataCount keeps its old value.
        /// </summary>
        private async Task<bool> countTemplateItemsList()
        {
            try
            {
                await httpService.setToken();
                CancellationToken cts9 = new CancellationToken();
                JsonSerializerOptions y = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                int res2 = await _httpClient.GetFromJsonAsync<int>("/GetTemplatesCount", y, cts9);
                QLDataCount = res2;
                // The token is set again before the second request.
                await httpService.setToken();
                CancellationToken cts10 = new CancellationToken();
                JsonSerializerOptions y2 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                int res21 = await _httpClient.GetFromJsonAsync<int>("/GetQuoteTemplatesCount", y2, cts10);
                QLQuoteDataCount = res21;
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Rebuilds the proposal list QLData from /GetTemplates and the quote list QLQuoteData from
        /// /GetQuoteTemplates while the spinner shows. Each list has action entries with negative
        /// ids, followed by one entry per template with isTemp true. Example: two templates on
        /// desktop give Preview, Email, PDF, Edit, New and then the two templates, seven entries in
        /// all; on mobile there are six.
        /// </summary>
        private async Task<bool> loadTemplateItemsList()
        {
            if (SpinnerObj != null) await SpinnerObj.ShowAsync();
            await Task.Delay(300);
            try
            {
                // Cleared before refilling so repeated loads do not duplicate entries.
                QLData.Clear();
                await httpService.setToken();
                CancellationToken cts9 = new CancellationToken();
                JsonSerializerOptions y = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                var res = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetTemplates", y, cts9);
                // Preview, email, print and edit entries appear only when at least one template
                // exists. The New entry (-4) is added every time.
                if (res != null && res.Count > 0)
                {
                    QLData.Add(new QLListData { Text = "Preview Document", Id = "-1", isTemp = false });
                    QLData.Add(new QLListData { Text = "Email to Client", Id = "-6", isTemp = false });
                    // PDF for Print (-2) is offered only off iOS and Android.
                    if (!OperatingSystem.IsIOS() && !OperatingSystem.IsAndroid())
                    {
                        QLData.Add(new QLListData { Text = "PDF for Print", Id = "-2", isTemp = false });
                    }
                    QLData.Add(new QLListData { Text = "Edit Current", Id = "-3", isTemp = false });

                }
                QLData.Add(new QLListData { Text = "New Proposal Document", Id = "-4", isTemp = false });
                foreach (var itm in res.ToList())
                {
                    // An entry is marked Selected when its id matches either the proposal or the
                    // quote reference. A list can therefore show two selected templates.
                    if (itm.TemplateID == PageData.TemplateIDRef)
                    {
                        QLData.Add(new QLListData { Text = itm.TemplateName, Id = itm.TemplateID.ToString(), isTemp = true, Selected = true });
                    }
                    else if (itm.TemplateID == PageData.TemplateQuoteIDRef)
                    {
                        QLData.Add(new QLListData { Text = itm.TemplateName, Id = itm.TemplateID.ToString(), isTemp = true, Selected = true });
                    }
                    else
                    {
                        QLData.Add(new QLListData { Text = itm.TemplateName, Id = itm.TemplateID.ToString(), isTemp = true, Selected = false });
                    }
                }
                QLQuoteData.Clear();
                await httpService.setToken();
                CancellationToken cts92 = new CancellationToken();
                JsonSerializerOptions y2 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
                var res2 = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", y2, cts92);
                if (res2 != null && res2.Count > 0)
                {
                    QLQuoteData.Add(new QLListData { Text = "Preview Document", Id = "-1", isTemp = false });
                    QLQuoteData.Add(new QLListData { Text = "Email to Client", Id = "-6", isTemp = false });
                    if (!OperatingSystem.IsIOS() && !OperatingSystem.IsAndroid())
                    {
                        QLQuoteData.Add(new QLListData { Text = "PDF for Print", Id = "-2", isTemp = false });
                    }
                    QLQuoteData.Add(new QLListData { Text = "Edit Current", Id = "-3", isTemp = false });

                }
                // Lower-casing makes any casing of builder switch the label to Bid. The id stays
                // -4 either way.
                if (company.Industry.ToLower() == "builder")
                {
                    QLQuoteData.Add(new QLListData { Text = "New Bid Document", Id = "-4", isTemp = false });
                }
                else
                {
                    QLQuoteData.Add(new QLListData { Text = "New Quote Document", Id = "-4", isTemp = false });
                }
                foreach (var itm in res2.ToList())
                {
                    if (itm.TemplateID == PageData.TemplateIDRef)
                    {
                        QLQuoteData.Add(new QLListData { Text = itm.TemplateName, Id = itm.TemplateID.ToString(), isTemp = true, Selected = true });
                    }
                    else if (itm.TemplateID == PageData.TemplateQuoteIDRef)
                    {
                        QLQuoteData.Add(new QLListData { Text = itm.TemplateName, Id = itm.TemplateID.ToString(), isTemp = true, Selected = true });
                    }
                    else
                    {
                        QLQuoteData.Add(new QLListData { Text = itm.TemplateName, Id = itm.TemplateID.ToString(), isTemp = true, Selected = false });
                    }
                }
                
                // On desktop there is a 200 ms pause before the lists are rendered.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(200);
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                if (SpinnerObj != null) await SpinnerObj.HideAsync();
            }
            if (SpinnerObj != null) await SpinnerObj.HideAsync();
            // Returns true whether loading succeeded or was caught above.
            return true;
        }

        /// <summary>
        /// Picks the recipient address, then opens the confirm-send dialog only when quote
        /// templates exist and one is selected. Otherwise an alert says what is missing.
        /// </summary>
        public async Task generatePreviewEmail(bool isProp=false)
        {
            // The contact's work email wins over the customer's billing email. When both are null,
            // emailToSend keeps its previous value.
            if (PageData.Contact != null)
            {
                emailToSend = PageData.Contact.WorkEmail;
            }
            else if (PageData.Customer != null)
            {
                emailToSend = PageData.Customer.BillingEmail;
            }

            await httpService.setToken();
            CancellationToken cts9 = new CancellationToken();
            JsonSerializerOptions y = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve, MaxDepth = 128 };
            // Fetches the full quote template list just to see whether any exist.
            var res2 = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", y, cts9);
            if (res2 != null && res2.Count > 0)
            {
                if (PageData.TemplateQuoteIDRef != null)
                {
                    if (SpinnerObj2 != null) await SpinnerObj2.ShowAsync();
                    // Setting the flag and rendering creates estimatesConfirmEmailSend, which is
                    // null until then. Desktop waits one second before using it.
                    EstimatesConfirmEmailSvisible = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    if (estimatesConfirmEmailSend != null)
                        estimatesConfirmEmailSend.openDialog(emailToSend, true,false);
                    if (SpinnerObj2 != null) await SpinnerObj2.HideAsync();
                }
                else
                {
                    AlertDialogs.openDialog("Select template", "Select a template using quote dropdown");
                }
            }
            else
            {
                AlertDialogs.openDialog("Create template", "Create a template using proposal dropdown");
            }

        }
        /// <summary>
        /// Shows the subscription dialog using the same visible-then-render-then-open pattern. On
        /// desktop it waits one second before wrapSub is used.
        /// </summary>
        public async void upgrade()
        {
            canshowSub = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            if (wrapSub != null)
                wrapSub.openDialog("", true, false);
        }

        /// <summary>
        /// Writes proAdvice as true to browser local storage and reads it back, so the field
        /// matches the stored value before re-rendering.
        /// </summary>
        public async void dismiss()
        {
            await localStorage.SetItemAsync<bool?>("proAdvice", true);
            proAdvice = await localStorage.GetItemAsync<bool?>("proAdvice");
            StateHasChanged();
        }

        /// <summary>
        /// Callback that writes AI coverage results into selection s and recomputes its price as
        /// Cost plus Discount percent of Cost. Example: Cost 200 and Discount 15 give 200 × 0.15 +
        /// 200 = 230. A null or zero Discount leaves Price equal to Cost, and a null Cost gives a
        /// null Price.
        /// </summary>
        public async void closeAICoverage(decimal? coverage, decimal? Cost, QuickEstimateItemSelection s, decimal? peritemCost, string newName)
        {

            s.coverage = coverage;
            s.Cost = Cost;
            if (s.Discount != null && s.Discount > 0)
            {
                s.Price = s.Cost * (s.Discount.Value / 100) + s.Cost;
            }
            else
            {
                s.Price = s.Cost;
            }
            s.peritemCost = peritemCost;
            s.Description = newName;
            StateHasChanged();
        }


        /// <summary>
        /// Runs when the confirm-send dialog closes. When args is true, it shows a generating
        /// alert, renders the designer, and opens the chosen template in send mode with emailadd
        /// and toSign. When args is false nothing happens.
        /// </summary>
        public async void diagConfirmClosedSaveSendAlert(bool args, string emailadd, bool toSign,bool isDraft)
        {
            if (args == true)
            {
                if (SpinnerObj2 != null) await SpinnerObj2.ShowAsync();
                PDFEmailAlertvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                if (pdfEmailAlert != null)
                    pdfEmailAlert.openDialog("Generating Email", "Generating proposal documents, please wait...");
                if (SpinnerObj2 != null) await SpinnerObj2.HideAsync();
                // Setting templatedesvisible renders the design component so estimatesDesignPage
                // exists. Desktop waits two seconds before calling it.
                templatedesvisible = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(2000);
                }

                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef != null)
                    {
                        // The proposal send passes true as the fifteenth argument, where the quote
                        // send below passes false.
                        estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, emailadd, toSign, null, null, true, false);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                    }
                }

                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef != null)
                    {
                        estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, emailadd, toSign, null, null, false, false);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
                    } 
                }
            }
        }

        /// <summary>
        /// Callback that receives the generated email body. A non-empty linkToPage sends a signing
        /// email with no attachment; otherwise the email goes out with PDFattachmentdata attached.
        /// Either way the PDF alert closes and MoreItems is reloaded.
        /// </summary>
        public async void emailGenerateds(string args, string subject, string email, string linkToPage)
        {
            string qrBody = args;
            string qrAttachment = PDFattachmentdata;
            bool res = false;
            // When email is null nothing is sent.
            if (email != null)
            {
                if (linkToPage != null && linkToPage != "")
                {
                    res = await ProcessAlertEmailSign(subject, qrBody, email, null);
                }
                else
                {
                    res = await ProcessAlertEmail(subject, qrBody, email, qrAttachment);
                }
            }
            // res starts false, so a null email address is also reported as a failed send.
            if (!res)
            {
                if (pdfEmailAlert != null)
                    pdfEmailAlert.closeDialog();
                AlertDialogs.openDialog("Failed to send", "Failed to send email message");
            }
            else
            {
                if (pdfEmailAlert != null)
                    pdfEmailAlert.closeDialog();
            }
            // MoreItems is emptied before loadMoreList refills it.
            MoreItems.Clear();
            await loadMoreList();
            StateHasChanged();
        }

        /// <summary>
        /// Builds EmailDetails from the subject and body and sends them with the attachment through
        /// SendEmailSignup. The username and password go in empty, and the no-reply and support
        /// mailboxes on glob.Domain go in as replyTo and fromEmail. Returns false on a false result
        /// or any exception.
        /// </summary>
        public async Task<bool> ProcessAlertEmail(string qrSubject, string qrBody, string emailTo, string attach)
        {
            try
            {

                EmailDetails emailDetails = new EmailDetails();
                emailDetails.Body = qrBody;
                emailDetails.Subject = qrSubject;

                var result11 = await SendEmailSignup("", "", emailDetails, "no-reply@" + glob.Domain, "support@" + glob.Domain, emailTo, attach);
                if (!result11)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Packs the arguments into an object array for sendMeth.SendQuoteEmailThreadAttachment.
        /// Only their position in the array ties each value to its meaning, so the order must be
        /// kept.
        /// </summary>
        private async Task<bool> SendEmailSignup(string username, string password, EmailDetails emailObject, string replyTo = null, string fromEmail = null, string toEmail = null, string attach = null)
        {
            return await sendMeth.SendQuoteEmailThreadAttachment(new object[] { username, password, emailObject, replyTo, fromEmail, toEmail, attach });
        }


        /// <summary>
        /// Same as ProcessAlertEmail but sends through SendEmailSign, which takes no attachment.
        /// </summary>
        public async Task<bool> ProcessAlertEmailSign(string qrSubject, string qrBody, string emailTo, string attach)
        {
            try
            {
                EmailDetails emailDetails = new EmailDetails();
                emailDetails.Body = qrBody;
                emailDetails.Subject = qrSubject;

                var result11 = await SendEmailSign("", "", emailDetails, "no-reply@" + glob.Domain, "support@" + glob.Domain, emailTo);
                if (!result11)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Six-element array in fixed order for sendMeth.SendSignEmailThread. This is the same
        /// layout as SendEmailSignup without the trailing attachment.
        /// </summary>
        private async Task<bool> SendEmailSign(string username, string password, EmailDetails emailObject, string replyTo = null, string fromEmail = null, string toEmail = null)
        {
            return await sendMeth.SendSignEmailThread(new object[] { username, password, emailObject, replyTo, fromEmail, toEmail });
        }

    }
}
