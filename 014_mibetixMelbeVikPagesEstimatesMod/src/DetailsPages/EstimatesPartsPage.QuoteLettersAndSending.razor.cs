/*
 * Drives the quote-letter dropdown on the estimates parts page and the request hand-off to the
 * originating company. A menu click is matched by its item text and routed to emailing,
 * print-quality PDF generation, preview, editing or creating a template, most of which end in
 * estimatesDesignPage.openDialog. Which template is used depends on stringChecked: "proposal"
 * reads PageData.TemplateIDRef and "quote" reads PageData.TemplateQuoteIDRef. Most handlers show a
 * spinner, set a visibility flag, re-render, wait on non-mobile platforms and only then call into
 * a child component. submitq and reopenq post cross-database requests, save the parts and then
 * email the requester company through sendEmailOut.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using System.Net.Http.Json;
using System.Net.Mime;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.Admin.Emailers;
using mibetix.MelbeVik.Pages.Requests;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using mibetix.DocDesigner;
using mibetix.MelbeVik.Pages.CRM;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Syncfusion.Blazor.Spinner;
using static System.Runtime.InteropServices.JavaScript.JSType;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.SplitButtons;
using mibetix.MelbeVik.Pages.Work;
using System.Threading.Tasks;
using Syncfusion.Blazor.ProgressBar;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.RichTextEditor;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Office2013.Excel;
using Syncfusion.Blazor.Calendars;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The item text is the only dispatch key. The first three checks are independent ifs,
        /// while "Preview Document", "Edit Current" and "New Proposal Document" form one if/else-if
        /// chain. Each label matches at most one branch, so one click runs one action, and an
        /// unknown label does nothing. Being async void, the handler's awaits are not observed by
        /// the caller.
        /// </summary>
        public async void QuoteLetterItemsClick(ClickEventArgs<QLListData> args)
        {
            if (args.ItemData.Text == "Email to Client")
            {
                // When checkemptyProp reports true, the handler returns before anything else, so
                // the dropdown stays open and nothing is sent.
                if (await checkemptyProp())
                    return;
                // The popup is toggled closed only when both the button reference and its
                // PopupContent exist, which avoids touching a dropdown that has not rendered.
                if (QLDDButProp != null && QLDDButProp.PopupContent != null)
                    QLDDButProp.Toggle();

                // Signed email goes through saveSendSign, while "Email PDF" below uses saveSend.
                // Both first pass the same empty check and popup close.
                saveSendSign();
            }
            if (args.ItemData.Text == "Email PDF")
            {
                if (await checkemptyProp())
                    return;
                if (QLDDButProp != null && QLDDButProp.PopupContent != null)
                    QLDDButProp.Toggle();

                saveSend();
            }
            if(args.ItemData.Text == "PDF for Print")
            {
                if (await checkemptyProp())
                    return;
                if (QLDDButProp != null && QLDDButProp.PopupContent != null)
                    QLDDButProp.Toggle();
                // Uses printPrintQuality's default isProp of true, which is forwarded to the
                // designer dialog as its second-to-last argument.
                await printPrintQuality();
            }
            if (args.ItemData.Text == "Preview Document")
            {
                if (await checkemptyProp())
                    return;
                if (QLDDButProp != null && QLDDButProp.PopupContent != null)
                    QLDDButProp.Toggle();

                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                // popCont is reset here and set back to true by QuoteLetterItemsDDClick whenever
                // the dropdown is about to open.
                popCont = false;
                // Setting templatedesvisible and re-rendering before the delay gives the designer
                // a render pass before openDialog is called on estimatesDesignPage.
                templatedesvisible = true;
                await this.InvokeAsync(StateHasChanged);
                // The wait is skipped on Android and iOS. On other platforms preview waits 2000
                // ms, while edit and new waits 1000 ms.
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(2000);

                // If stringChecked is neither "proposal" nor "quote", no dialog or alert opens,
                // and the spinner is simply hidden again.
                if (stringChecked == "proposal")
                {
                    // Preview passes the full positional argument list to openDialog, with true as
                    // the second argument in the edit branches but false here. If the proposal
                    // template id is null, an alert is shown instead.
                    if (PageData.TemplateIDRef != null)
                        estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, false, null, PageData.OrderID, true, false, false, true, null, false, null, null, true, false);
                    else
                        AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }
                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef != null)
                        estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, false, null, PageData.OrderID, true, false, false, true, null, false, null, null, true, false);
                    else
                        AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

            }
            else if (args.ItemData.Text == "Edit Current")
            {
                if (await checkemptyProp())
                    return;
                if (QLDDButProp != null && QLDDButProp.PopupContent != null)
                    QLDDButProp.Toggle();
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                popCont = false;
                templatedesvisible = true;
                await this.InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);

                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef != null)
                        estimatesDesignPage.openDialog(PageData.TemplateIDRef, true, false, false, null, PageData.OrderID);
                    else
                        AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }
                    
                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef != null)
                        estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, true, false, false, null, PageData.OrderID);
                    else
                        AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            else if (args.ItemData.Text == "New Proposal Document")
            {
                // Unlike the other document actions, this branch runs no checkemptyProp check and
                // shows the spinner before closing the popup. It opens the designer with a null
                // template id for the current order.
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                if (QLDDButProp != null && QLDDButProp.PopupContent != null)
                    QLDDButProp.Toggle();
                popCont = false;
                templatedesvisible = true;
                await this.InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);
                estimatesDesignPage.openDialog(null, true, false, false, null, PageData.OrderID);
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
        }

        /// <summary>
        /// Shows the pdfEmailAlert dialog as a progress message, hides SpinnerObj2, then opens the
        /// designer with the fourth argument set to true. The spinner is therefore gone before the
        /// designer starts generating. isProp is passed through unchanged.
        /// </summary>
        public async Task printPrintQuality(bool isProp = true)
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            PDFEmailAlertvisible = true;
            await this.InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);
            // pdfEmailAlert can exist only after the render triggered by PDFEmailAlertvisible,
            // which is why this check follows the re-render and delay.
            if (pdfEmailAlert != null)
            {
                pdfEmailAlert.openDialog("Generating Print Quality", "Generating quote documents, please wait...");
            }

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }

            popCont = false;
            templatedesvisible = true;
            await this.InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(2000);

            // A missing template id here is reported through AlertDialogsNoTemplate rather than
            // AlertDialogs, with the same message in both branches.
            if (stringChecked == "proposal")
            {
                if (PageData.TemplateIDRef != null)
                    estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, false, true, false, true, null, false, null, null, isProp, false);
                else
                    AlertDialogsNoTemplate.openDialog("Nothing selected", "There is currently no proposal template selected.");
            }
            if (stringChecked == "quote")
            {
                if (PageData.TemplateQuoteIDRef != null)
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, false, true, false, true, null, false, null, null, isProp, false);
                else
                    AlertDialogsNoTemplate.openDialog("Nothing selected", "There is currently no proposal template selected.");
            }
        }

        /// <summary>
        /// The recipient is chosen in order: the contact's work email, otherwise the customer's
        /// billing email. If both are null, emailToSend keeps whatever value it already had.
        /// </summary>
        public async void saveSend()
        {
            if (PageData.Contact != null)
                emailToSend = PageData.Contact.WorkEmail;
            else if (PageData.Customer != null)
                emailToSend = PageData.Customer.BillingEmail;
            await httpService.setToken();

            // ReferenceHandler.Preserve lets the JSON carry $id/$ref metadata so shared or cyclic
            // object graphs deserialize. The list is only tested for being non-empty, and none of
            // its contents are read.
            var response = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetTemplates", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            // A null or empty template list produces the "Create template" alert. Otherwise the
            // confirm-email dialog opens for whichever template kind stringChecked selects.
            if (response != null && response.Count > 0)
            {
                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef != null)
                    {
                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.ShowAsync();
                        }
                        // EstimatesConfirmEmailSvisible makes the confirm dialog render, and the
                        // delay precedes using estimatesConfirmEmailSend, whose null check covers
                        // the case where it still has not appeared.
                        EstimatesConfirmEmailSvisible = true;
                        await this.InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            await Task.Delay(1000);
                        if (estimatesConfirmEmailSend != null)
                        {
                            estimatesConfirmEmailSend.openDialog(emailToSend);
                        }

                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }
                    }
                    else
                        AlertDialogs.openDialog("Select template", "Select a template using proposal dropdown");
                }
                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef != null)
                    {
                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.ShowAsync();
                        }
                        EstimatesConfirmEmailSvisible = true;
                        await this.InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            await Task.Delay(1000);
                        if (estimatesConfirmEmailSend != null)
                        {
                            estimatesConfirmEmailSend.openDialog(emailToSend);
                        }

                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }
                    }
                    else
                        AlertDialogs.openDialog("Select template", "Select a template using quote dropdown");
                }
            }
            else
            {
                AlertDialogs.openDialog("Create template", "Create a template using proposal dropdown");
            }
        }

        /// <summary>
        /// Decides the selected proposal template from the checkbox event and persists it. With Id
        /// "42" and args.Checked true, TemplateIDRef becomes 42. A null args with a non-empty Id
        /// also selects, and an unchecked box or an empty Id clears it to null. Convert.ToInt64
        /// throws on a non-numeric Id.
        /// </summary>
        public async void selTemplateChange(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args, string Id, bool isProp)
        {
            if (Id != "" && args == null)
            {
                PageData.TemplateIDRef = Convert.ToInt64(Id);
            }
            else if (Id != "" && args.Checked)
            {
                PageData.TemplateIDRef = Convert.ToInt64(Id);
            }
            else
            {
                PageData.TemplateIDRef = null;
            }
            // Unchecks every other list entry so at most one QLData item is marked Selected after
            // any change.
            foreach(QLListData d in QLData.Where(x => x.Id != Id))
            {
                d.Selected = false;
            }

            await httpService.setToken();
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            // Sends the whole PageData object to /updateTemplateID, so any other unsaved edits in
            // PageData travel with the new template id.
            var result = await _httpClient.PutAsJsonAsync("/updateTemplateID", PageData, options);
            var re = await result.Content.ReadFromJsonAsync<bool>(options);
        }

        /// <summary>
        /// Runs before the dropdown menu opens and only flags popCont, which the menu actions clear
        /// again.
        /// </summary>
        public async Task QuoteLetterItemsDDClick(BeforeOpenCloseMenuEventArgs args)
        {
            popCont = true;
        }

        /// <summary>
        /// Identical in flow to saveSend, except that it checks /GetQuoteTemplates for existing
        /// templates and its "Create template" alert points at the quote dropdown.
        /// </summary>
        public async void saveSendQuote()
        {
            if (PageData.Contact != null)
                emailToSend = PageData.Contact.WorkEmail;
            else if (PageData.Customer != null)
                emailToSend = PageData.Customer.BillingEmail;
            await httpService.setToken();

            var response = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            if (response != null && response.Count > 0)
            {
                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef != null)
                    {
                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.ShowAsync();
                        }
                        EstimatesConfirmEmailSvisible = true;
                        await this.InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            await Task.Delay(1000);
                        if (estimatesConfirmEmailSend != null)
                        {
                            estimatesConfirmEmailSend.openDialog(emailToSend);
                        }

                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
                        }
                    }
                    else
                        AlertDialogs.openDialog("Select template", "Select a template using proposal dropdown");
                }
                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef != null)
                    {
                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.ShowAsync();
                        }
                        EstimatesConfirmEmailSvisible = true;
                        await this.InvokeAsync(StateHasChanged);
                        if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            await Task.Delay(1000);
                        if (estimatesConfirmEmailSend != null)
                        {
                            estimatesConfirmEmailSend.openDialog(emailToSend);
                        }

                        if (SpinnerObj2 != null)
                        {
                            await SpinnerObj2.HideAsync();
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

        /// <summary>
        /// Returns false only if building the email or starting the send throws. SendEmailSignup
        /// returns once the background send is started, so failures inside the send itself do not
        /// reach this catch.
        /// </summary>
        public async Task<bool> ProcessAlertEmail(string qrSubject, string qrBody, string emailTo)
        {
            try
            {
                EmailDetails EmailObj = new EmailDetails
                {
                    Body = qrBody,
                    Subject = qrSubject
                };
                // Empty username and password are passed. By SendEmailSignup's parameter order,
                // the no-reply address is the replyTo value and the support address is fromEmail,
                // both on glob.Domain.
                await SendEmailSignup("", "", EmailObj, "no-reply@" + glob.Domain, "support@" + glob.Domain, emailTo);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Always returns true without doing any work.
        /// </summary>
        public async Task<bool> LoadImage()
        {
            return true;
        }

        /// <summary>
        /// Packs the six arguments into an object array in parameter order and hands it to
        /// sendMeth.SendSignupEmailThread on a thread-pool task. The task is not awaited, so true
        /// is returned before the email is actually sent.
        /// </summary>
        private async Task<bool> SendEmailSignup(string username, string password, EmailDetails emailObject, string? replyTo = null, string? fromEmail = null, string? toEmail = null)
        {
            Task.Run(
                () => sendMeth.SendSignupEmailThread(new object[] { username, password, emailObject, replyTo, fromEmail, toEmail })
            );
            return true;

        }

        /// <summary>
        /// Acts only when some order item has an OriginatingOrderID and _ordercats has at least one
        /// entry. Otherwise it just re-renders. Only the first category's QuoteItemsGridData rows
        /// are sent to /ReopenRequestCrossDb, whose reply is read as the originating order id.
        /// </summary>
        public async void reopenq(MouseEventArgs args)
        {
            Orders_Items? orditm = curS.Orders_Items.FirstOrDefault(x => x.OriginatingOrderID != null);
            if (orditm != null && _ordercats != null && _ordercats.Count() > 0)
            {
                await httpService.setToken();
                Companies comp = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                reopenCrossDbReq cdb2 = new reopenCrossDbReq();
                cdb2.c = comp;
                cdb2.compID = (long)curS.RequesterCompanyID;
                cdb2.originatingorderitemID = orditm.OrderItemID;
                cdb2.qes = _ordercats.FirstOrDefault().QuoteItemsGridData.ToList();
                await httpService.setToken();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var result = await _httpClient.PutAsJsonAsync("/ReopenRequestCrossDb", cdb2, options);
                var oridigalOrderID = await result.Content.ReadFromJsonAsync<long>(options);

                // Clears SubmittedRequest before saving, so the saved record shows the request as
                // open again. savePartsOrig is not awaited here, so the save runs alongside the
                // company lookup that follows.
                PageData.SubmittedRequest = false;
                savePartsOrig(false);
                await httpService.setToken();
                var options2 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // Fetches the requester company's record from the other database. Its email and
                // contact first name address the notification, while the company from
                // /GetAllCompany supplies the EmailToSub address.
                var companyResult = await _httpClient.PutAsJsonAsync("/OriginalCompanyCrossDb", (long)curS.RequesterCompanyID, options2);
                Companies returnedc = await companyResult.Content.ReadFromJsonAsync<Companies>(options2);

                var emailsToSend = new List<EmailData>();
                EmailData ed = new EmailData();
                ed.EmailTo = returnedc.Email;
                ed.FullName = returnedc.ContactFirstname;
                ed.EmailToSub = comp.Email;
                ed.CompanyNameSub = returnedc.CompanyName;
                emailsToSend.Add(ed);
                // Reopen notifications pass 2 as the second argument and submit notifications pass
                // 3, together with the originating order id and this page's order id.
                sendEmailOut(emailsToSend, 2, oridigalOrderID, null, null, PageData.OrderID);
            }
            this.StateHasChanged();
        }

        /// <summary>
        /// Flips catInfovios and re-renders. Nothing is loaded or saved.
        /// </summary>
        public async void visInfo()
        {
            catInfovios = !catInfovios;
            StateHasChanged();
        }

        public async void openGetStarted()
        {
        }

        public async void openGetStarted(MouseEventArgs args)
        {
        }

        /// <summary>
        /// Saves the parts first, awaited with a save notification, so the server holds current
        /// data before the cross-database submit reads it. Any exception from the save, the HTTP
        /// calls or the replies shows a "Submit failed" alert, and the finally block always hides
        /// the spinner.
        /// </summary>
        public async void submitq(MouseEventArgs args)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            try
            {
                await savePartsOrig(false, showSaveNoti: true);
                Orders_Items? orditm = curS.Orders_Items.FirstOrDefault(x => x.OriginatingOrderID != null);
                if (orditm != null && _ordercats != null && _ordercats.Count() > 0)
                {
                    await httpService.setToken();
                    Companies comp = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    submitCrossDbReq cdb2 = new submitCrossDbReq();
                    cdb2.c = comp;
                    cdb2.compID = (long)curS.RequesterCompanyID;
                    cdb2.originatingorderitemID = orditm.OrderItemID;
                    // Like reopen, only the first category's grid rows are sent, but the current
                    // SellingTotal, order id and request notes are added.
                    cdb2.qes = _ordercats.FirstOrDefault().QuoteItemsGridData.ToList();
                    cdb2.SellingTotal = SellingTotal;
                    cdb2.orderID = PageData.OrderID;
                    cdb2.reqNotes = PageData.RequestNotes;

                    await httpService.setToken();
                    var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    var result = await _httpClient.PostAsJsonAsync("/SubmitRequestCrossDb", cdb2, options);
                    // The reply carries the originating order id, a total and a record id, and all
                    // three are forwarded to sendEmailOut.
                    var oridigalOrderIDandTotal = await result.Content.ReadFromJsonAsync<submitCrossDbReqRet>(options);

                    // SubmittedRequest is set and saved again even when the server answers with
                    // order id -1.
                    PageData.SubmittedRequest = true;
                    savePartsOrig(false);

                    // An orderID of -1 suppresses the requester lookup and the notification email.
                    if (oridigalOrderIDandTotal.orderID != -1)
                    {
                        await httpService.setToken();
                        var options2 = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                        var companyResult = await _httpClient.PutAsJsonAsync("/OriginalCompanyCrossDb", (long)curS.RequesterCompanyID, options2);
                        Companies returnedc = await companyResult.Content.ReadFromJsonAsync<Companies>(options2);
                        var emailsToSend = new List<EmailData>();
                        EmailData ed = new EmailData();
                        ed.EmailToSub = comp.Email;
                        ed.CompanyNameSub = returnedc.CompanyName;
                        ed.EmailTo = returnedc.Email;
                        ed.FullName = returnedc.ContactFirstname;
                        emailsToSend.Add(ed);
                        sendEmailOut(emailsToSend, 3, oridigalOrderIDandTotal.orderID, oridigalOrderIDandTotal.totaltoRet, oridigalOrderIDandTotal.recID, PageData.OrderID);
                    }
                }
            }
            catch (Exception ex)
            {
                AlertDialogs.openDialog("Submit failed", "The request could not be fully submitted: " + ex.Message);
            }
            finally
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            // Re-renders after the finally block so the page reflects the SubmittedRequest change
            // and the hidden spinner.
            this.StateHasChanged();
        }
    }
}
