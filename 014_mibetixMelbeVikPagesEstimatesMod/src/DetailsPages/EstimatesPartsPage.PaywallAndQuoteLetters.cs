/*
 * Runs the document actions of an estimate's parts page: a server paywall check, choosing which
 * quote template belongs to the order, handling the quote drop-down menu (email, PDF, print,
 * preview, edit, new document), opening the document pickers, and starting the email-for-signature
 * flow. Most menu actions follow the same order: stop when checkemptyQuote reports true, close the
 * drop-down, save the parts, stop when checkPaywall returns true, then open a dialog. Dialogs are
 * shown by setting a visibility flag and calling StateHasChanged, with a delay on platforms other
 * than iOS and Android before the component reference is used. On iOS and Android, most actions
 * also fetch the user name and pass it to a Firebase service resolved from a new DI scope. The
 * methods share PageData (OrderID, TemplateIDRef, TemplateQuoteIDRef), stringChecked ("proposal"
 * or "quote") and the dialog flags.
 */
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using System.Data;
using System.Net.Http.Json;
using System.Runtime.InteropServices.JavaScript;
using System.Security.Claims;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.RichTextEditor;
using Accelist.FluentValidation.Blazor;
using FluentValidation;
using System.Reflection.Metadata;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.Administration.AdminPages;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage : ComponentBase
    {
        #region variables
        /// <summary>
        /// Returns true only when the paywall dialog has been opened, so callers return at once on
        /// true. The server is asked only when company.isSub is not true, so a null flag is treated
        /// like false. The server receives the order id and answers with a bool; false means no
        /// paywall applies. Subscribed companies get false without any request.
        /// </summary>
        public async Task<bool> checkPaywall()
        {
            if (company.isSub != true)
            {
                await httpService.setToken();

                // The body is only PageData.OrderID, so the server decides from the order alone.
                // The same serializer options are used for the request and for reading the bool
                // reply.
                var response = await _httpClient.PostAsJsonAsync("/CheckForPaywall", PageData.OrderID, new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });

                var result = await response.Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // A true reply means the order is over the paywall limit and the subscription
                // dialog must be shown instead of running the action.
                if (result == true)
                {
                    // canshowSub makes the subscription wrapper render. StateHasChanged is
                    // requested through InvokeAsync before wrapSub is used, because wrapSub is the
                    // component that this flag brings into the page.
                    canshowSub = true;
                    await InvokeAsync(StateHasChanged);
                    // Only platforms other than iOS and Android wait one second after the rerender
                    // before calling wrapSub; on mobile the dialog is opened right after the
                    // render request.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    { //system can run delay
                        await Task.Delay(1000);
                    }
                    wrapSub.openDialog("Subscription required for large bids", true, false);
                    return true;
                }
            }
            // Reached both for subscribed companies and when the server answers false, so the
            // caller goes on with its action.
            return false;
        }
        #endregion

        #region templateQuoteSelect
        /// <summary>
        /// selTemplateQuoteChange
        /// </summary>
        public async void selTemplateQuoteChange(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool> args, string Id,bool isProp)
        {
            // Picks the quote template from a checkbox row. With Id "42" and args null (a direct
            // call) or args.Checked true, TemplateQuoteIDRef becomes 42. An unchecked box, or an
            // empty Id, clears it to null. For an empty Id the && short-circuits, so args.Checked
            // is never read even when args is null.
            try
            {

                if (Id != "" && args == null)
                {
                    // Convert.ToInt64 throws for a non-numeric Id. The catch below then ends the
                    // handler, so other rows are not deselected and nothing is saved.
                    PageData.TemplateQuoteIDRef = Convert.ToInt64(Id);
                }
                else if (Id != "" && args.Checked)
                {
                    PageData.TemplateQuoteIDRef = Convert.ToInt64(Id);

                }
                else
                {
                    // Reached when the box is unchecked or Id is empty, so the order keeps no
                    // quote template.
                    PageData.TemplateQuoteIDRef = null;
                }
                // Every other row in QLQuoteData is unmarked, so at most one quote template looks
                // selected. The row with the matching Id is left as the checkbox set it.
                if (QLQuoteData != null)
                {
                    foreach (var data in QLQuoteData.Where(x => x.Id != Id))
                    {
                        data.Selected = false;
                    }
                }

                // Saves the new TemplateQuoteIDRef to the server. Because the method is async
                // void, any exception from here is caught by the empty catch and the caller is not
                // told.
                await setCheckbox();

            }
            catch (Exception E)
            {
            }
        }
        #endregion

        #region DD quote Letter
        /// <summary>
        /// Handles the chosen menu item by comparing its exact text. Each branch is a separate if,
        /// but the texts are all different, so only one branch runs per click. A text that matches
        /// none of them does nothing.
        /// </summary>
        public async void QuoteLetterQuoteItemsClick(Syncfusion.Blazor.Lists.ClickEventArgs<QLListData> args)
        {
            // Emails the quote to the client for signing. The empty-quote check runs first, so
            // nothing is saved or sent when it fails.
            if (args.ItemData.Text == "Email to Client")
            {

                if (await checkemptyQuote())
                {
                    return;
                }
                // Toggles the drop-down closed only when its popup content exists, so the toggle
                // is not called on a menu that has no popup.
                if (QLDDQuoteBut != null && QLDDQuoteBut.PopupContent != null)
                {
                    QLDDQuoteBut.Toggle();
                }
                //save part changes
                await savePartsOrig(false, null, true);
                // The paywall check comes after the save, so part changes are kept even when the
                // subscription dialog stops the email.
                if (await checkPaywall())
                {
                    return;
                }
                try
                {
                    // Mobile-only step: fetches the user name and sends it to the Firebase service
                    // from a short-lived DI scope. Any failure here is swallowed, so it never
                    // blocks the email that follows.
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        var response = await _httpClient.GetStringAsync("/GetUserNameAsync");
                        using (var scope = ServiceProvider.CreateScope())
                        {
                            var FirebaseService = scope.ServiceProvider.GetService<mibetix.shared.IFireBaseService>();
                            FirebaseService.callEmailQuotetoClient(response);
                        }
                    }
                }
                catch (Exception e) { }
                // Called without await, so this handler does not wait for the send flow to finish.
                saveSendQuoteSign();

            }

            // Same sequence as the client email (empty check, close menu, save, paywall), then
            // saveSendQuote instead of the signing flow, and with no mobile Firebase call.
            if (args.ItemData.Text == "Email PDF")
            {

                if (await checkemptyQuote())
                {
                    return;
                }
                if (QLDDQuoteBut != null && QLDDQuoteBut.PopupContent != null)
                {
                    QLDDQuoteBut.Toggle();
                }
                //save part changes
                await savePartsOrig(false, null, true);
                if (await checkPaywall())
                {
                    return;
                }
                saveSendQuote();

            }


            // Same guard sequence. After the mobile-only print call to the Firebase service,
            // printPrintQuality(false) is awaited, unlike the email branches.
            if (args.ItemData.Text == "PDF for Print")
            {

                if (await checkemptyQuote())
                {
                    return;
                }
                if (QLDDQuoteBut != null && QLDDQuoteBut.PopupContent != null)
                {
                    QLDDQuoteBut.Toggle();
                }
                //save part changes
                await savePartsOrig(false, null, true);
                if (await checkPaywall())
                {
                    return;
                }
                try
                {
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        var response = await _httpClient.GetStringAsync("/GetUserNameAsync");
                        using (var scope = ServiceProvider.CreateScope())
                        {
                            var FirebaseService = scope.ServiceProvider.GetService<mibetix.shared.IFireBaseService>();
                            FirebaseService.callPrintQuote(response);
                        }
                    }
                }
                catch (Exception e) { }
                await printPrintQuality(false);

            }


            // Preview shows the spinner before saving, so every exit after that point must hide it
            // again. The paywall return below therefore hides it first.
            if (args.ItemData.Text == "Preview Document")
            {

                if (await checkemptyQuote())
                {
                    return;
                }
                if (QLDDQuoteBut != null && QLDDQuoteBut.PopupContent != null)
                {
                    QLDDQuoteBut.Toggle();
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                //save part changes
                await savePartsOrig(false, null, true);
                if (await checkPaywall())
                {
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                    return;
                }
                // popCont false and templatedesvisible true make the designer render. Preview
                // waits two seconds on non-mobile platforms, while the other branches wait one,
                // before estimatesDesignPage is used.
                popCont = false;
                templatedesvisible = true;
                await InvokeAsync(StateHasChanged);

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                { //system can run delay
                    await Task.Delay(2000);
                }
                // stringChecked decides which template is previewed: "proposal" uses TemplateIDRef
                // and "quote" uses TemplateQuoteIDRef. Any other value opens nothing, and the
                // spinner is still hidden below.
                if (stringChecked == "proposal")
                {
                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            await httpService.setToken();
                            var response = await _httpClient.GetStringAsync("/GetUserNameAsync");
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var FirebaseService = scope.ServiceProvider.GetService<mibetix.shared.IFireBaseService>();
                                FirebaseService.callPreviewProposal(response);
                            }
                        }
                    }
                    catch (Exception e) { }
                    // A missing proposal template shows an alert instead of opening the designer.
                    if (PageData.TemplateIDRef != null)
                    {
                        estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, false, null,
                            PageData.OrderID, true, false, false, true);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                    }
                }
                // The quote template preview has the same shape as the proposal one, but reads
                // TemplateQuoteIDRef and shows a different alert text.
                if (stringChecked == "quote")
                {
                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            await httpService.setToken();
                            var response = await _httpClient.GetStringAsync("/GetUserNameAsync");
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var FirebaseService = scope.ServiceProvider.GetService<mibetix.shared.IFireBaseService>();
                                FirebaseService.callPreviewQuote(response);
                            }
                        }
                    }
                    catch (Exception e) { }
                    // Preview passes false as the second argument and adds the trailing flags;
                    // Edit Current passes true with fewer arguments.
                    if (PageData.TemplateQuoteIDRef != null)
                    {
                        estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, false, null,
                            PageData.OrderID, true, false, false, true);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
                    }
                }
                // Runs on every path after the spinner was shown, apart from the paywall return
                // handled above.
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }

            // Editing does not save the parts and does not check the paywall. It only needs
            // checkemptyQuote to pass before the designer opens on the selected template.
            if (args.ItemData.Text == "Edit Current")
            {

                if (await checkemptyQuote())
                {
                    return;
                }
                if (QLDDQuoteBut != null && QLDDQuoteBut.PopupContent != null)
                {
                    QLDDQuoteBut.Toggle();
                }

                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                // Same render-then-wait step as Preview, with a one-second delay.
                popCont = false;
                templatedesvisible = true;
                await InvokeAsync(StateHasChanged);

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                { //system can run delay
                    await Task.Delay(1000);
                }
                if (stringChecked == "proposal")
                {
                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            await httpService.setToken();
                            var response = await _httpClient.GetStringAsync("/GetUserNameAsync");
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var FirebaseService = scope.ServiceProvider.GetService<mibetix.shared.IFireBaseService>();
                                FirebaseService.callEditProposal(response);
                            }
                        }
                    }
                    catch (Exception e) { }
                    if (PageData.TemplateIDRef != null)
                    {
                        // Opens the proposal template in the designer with the second argument
                        // true, which is what separates it from Preview's call.
                        estimatesDesignPage.openDialog(PageData.TemplateIDRef, true, false, false, null,
                            PageData.OrderID, false);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected.");
                    }
                }
                if (stringChecked == "quote")
                {
                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            await httpService.setToken();
                            var response = await _httpClient.GetStringAsync("/GetUserNameAsync");
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var FirebaseService = scope.ServiceProvider.GetService<mibetix.shared.IFireBaseService>();
                                FirebaseService.callEditQuote(response);
                            }
                        }
                    }
                    catch (Exception e) { }
                    // The quote template is edited only when TemplateQuoteIDRef is set. Otherwise
                    // the alert text leaves out the word "proposal".
                    if (PageData.TemplateQuoteIDRef != null)
                    {
                        estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, true, false, false, null,
                            PageData.OrderID, false);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
                    }
                }
                // Hides the spinner on every path through Edit Current once the menu checks have
                // passed.
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }

            // A new document does not need a selected template, so there is no empty check, save
            // or paywall. The spinner is shown before the menu closes.
            if (args.ItemData.Text == "New Quote Document")
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                if (QLDDQuoteBut != null && QLDDQuoteBut.PopupContent != null)
                {
                    QLDDQuoteBut.Toggle();
                }
                try
                {
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        var response = await _httpClient.GetStringAsync("/GetUserNameAsync");
                        using (var scope = ServiceProvider.CreateScope())
                        {
                            var FirebaseService = scope.ServiceProvider.GetService<mibetix.shared.IFireBaseService>();
                            // Both "New" branches report callCreateTemplate to the Firebase
                            // service on mobile.
                            FirebaseService.callCreateTemplate(response);
                        }
                    }
                }
                catch (Exception e) { }
                popCont = false;
                templatedesvisible = true;
                await InvokeAsync(StateHasChanged);

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                { //system can run delay
                    await Task.Delay(1000);
                }
                // A null template id opens an empty designer for this order, with _isProp set to
                // false.
                estimatesDesignPage.openDialog(null, true, false, false, null,
                            PageData.OrderID, false, _isProp: false);
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }

            // Same steps and the same openDialog arguments as "New Quote Document", including
            // _isProp false, so both menu items open the designer the same way.
            if (args.ItemData.Text == "New Bid Document")
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                if (QLDDQuoteBut != null && QLDDQuoteBut.PopupContent != null)
                {
                    QLDDQuoteBut.Toggle();
                }
                try
                {
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        var response = await _httpClient.GetStringAsync("/GetUserNameAsync");
                        using (var scope = ServiceProvider.CreateScope())
                        {
                            var FirebaseService = scope.ServiceProvider.GetService<mibetix.shared.IFireBaseService>();
                            FirebaseService.callCreateTemplate(response);
                        }
                    }
                }
                catch (Exception e) { }
                popCont = false;
                templatedesvisible = true;
                await InvokeAsync(StateHasChanged);

                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                { //system can run delay
                    await Task.Delay(1000);
                }
                estimatesDesignPage.openDialog(null, true, false, false, null,
                            PageData.OrderID, false, _isProp: false);
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }

        }
        #endregion

        #region openDocs
        /// <summary>
        /// Loads the template list before showing the picker, so docL opens with current items.
        /// After openD returns there is a second one-second wait, on every platform, before the
        /// spinner is hidden.
        /// </summary>
        public async Task openDocsSelect()
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            await loadTemplateItemsList();
            showToolDocs = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            { //system can run delay
                await Task.Delay(1000);
            }
            // docL is expected to exist once showToolDocs has rendered it; openD is called after
            // the rerender and the optional wait.
            await docL.openD();

            await Task.Delay(1000);

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
        }
        /// <summary>
        /// Same steps as openDocsSelect, but it does not reload the template list and it opens the
        /// docLP picker instead of docL.
        /// </summary>
        public async Task openDocsSelectP()
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }

            showToolDocs = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            { //system can run delay
                await Task.Delay(1000);
            }
            await docLP.openD();

            await Task.Delay(1000);

            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
        }
        #endregion
        /// <summary>
        /// Saves the template choice by PUTting the whole PageData, including the
        /// TemplateQuoteIDRef set by selTemplateQuoteChange, to the server. The reply is read as a
        /// bool. Callers only await completion and get no result back.
        /// </summary>
        public async Task setCheckbox()
        {
            await httpService.setToken();

            var response = await _httpClient.PutAsJsonAsync("/updateTemplateQuoteID", PageData, new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            var result = await response.Content.ReadFromJsonAsync<bool>(new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        }

        /// <summary>
        /// Starts the email-for-signature flow. It fetches the company again through a local
        /// variable, which hides the company field that checkPaywall reads. A SubscriptionStatus of
        /// 0 opens the subscription dialog; any other value goes on to pick the address and
        /// template.
        /// </summary>
        public async void saveSendSign()
        {
            await httpService.setToken();
            var company = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            if (company!.SubscriptionStatus != 0)
            {
                // The contact's work email is preferred over the customer's billing email. If the
                // order has neither, emailToSend keeps whatever value it held before.
                if (PageData.Contact != null)
                {
                    emailToSend = PageData.Contact.WorkEmail;
                }
                else if (PageData.Customer != null)
                {
                    emailToSend = PageData.Customer.BillingEmail;
                }
                await httpService.setToken();
                //template list
                var pagesGen = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.PageGen>?>("/GetTemplates", new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                // An empty or null template list stops the flow with a prompt to create a
                // template, whatever stringChecked holds.
                if (pagesGen != null && pagesGen.Count > 0)
                {
                    // For proposals, a TemplateIDRef must be set. Then the confirm-email dialog is
                    // rendered, the code waits on non-mobile platforms, and the dialog opens with
                    // the chosen address.
                    if (stringChecked == "proposal")
                    {
                        if (PageData.TemplateIDRef != null)
                        {
                            if (SpinnerObj2 != null)
                            {
                                await SpinnerObj2.ShowAsync();
                            }
                            EstimatesConfirmEmailSvisible = true;
                            await InvokeAsync(StateHasChanged);

                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            { //system can run delay
                                await Task.Delay(1000);
                            }
                            // The dialog reference is checked for null because it only exists
                            // after EstimatesConfirmEmailSvisible has been rendered.
                            if (estimatesConfirmEmailSend != null)
                            {
                                estimatesConfirmEmailSend.openDialog(emailToSend, true, false);
                            }
                            if (SpinnerObj2 != null)
                            {
                                await SpinnerObj2.HideAsync();
                            }
                        }
                        else
                        {
                            AlertDialogs.openDialog("Select template", "Select a template using proposal dropdown");
                        }
                    }
                    // The quote path repeats the proposal steps but requires TemplateQuoteIDRef,
                    // and its alert points to the quote dropdown.
                    if (stringChecked == "quote")
                    {
                        if (PageData.TemplateQuoteIDRef != null)
                        {
                            if (SpinnerObj2 != null)
                            {
                                await SpinnerObj2.ShowAsync();
                            }
                            EstimatesConfirmEmailSvisible = true;
                            await InvokeAsync(StateHasChanged);

                            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                            { //system can run delay
                                await Task.Delay(1000);
                            }
                            if (estimatesConfirmEmailSend != null)
                            {
                                estimatesConfirmEmailSend.openDialog(emailToSend, true, false);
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
                    AlertDialogs.openDialog("Create template", "Create a template using proposal dropdown");
                }
            }
            else
            {
                // A status of 0 shows the same subscription wrapper as checkPaywall, with a
                // message about email and signatures.
                canshowSub = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                { //system can run delay
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required to Email & Capture Signatures", true, false);

            }
        }
        /// <summary>
        /// Follows checkPaywall's convention that true means stop: it returns true and shows an
        /// alert when no proposal template is selected, and false when TemplateIDRef is set.
        /// </summary>
        private async Task<bool> checkemptyProp()
        {
            if (PageData.TemplateIDRef != null)
            {
                return false;
            }
            else
            {
                AlertDialogs.openDialog("Nothing selected", "There is currently no proposal template selected. Select the checkbox next to the item in the previous list.");
                return true;
            }
        }

        /// <summary>
        /// Set to true by openDocsSelect and openDocsSelectP so that the document picker renders
        /// before its openD is called.
        /// </summary>
        public bool showToolDocs { get; set; } = false;
    }
}
