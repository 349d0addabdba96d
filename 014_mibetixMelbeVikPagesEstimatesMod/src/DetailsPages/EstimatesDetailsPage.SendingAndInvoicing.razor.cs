/*
 * Runs the estimate page's send and invoicing actions. The send methods pick a recipient address
 * from the contact or customer and check that templates exist and that the template for the kind
 * in stringChecked is set. They then open the send confirmation with flags that the signing
 * variants set to true. Invoicing menu clicks lead to an invoice confirmation, the invoice list or
 * the payment schedule, and on Android or iOS each first hands the server's user name to the
 * IFireBaseService. diagConfClosedAlert, given true, reprices the payment stages against the
 * calculator's selling total, posts the order with its parts and labor cost, then loads the new
 * invoice and opens its details dialog. Every request is preceded by httpService.setToken(), and
 * dialogs behind render flags are opened only after a re-render and, off mobile, a delay.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.MelbeVik.Pages.Admin.Emailers;
using mibetix.MelbeVik.Pages.Billing.InvoicesPages;
using Microsoft.Extensions.DependencyInjection;

using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using mibetix.Administration.AdminPages;
using Syncfusion.XlsIO;


namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesDetailsPage : EstimatesBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Looks up templates from /GetTemplates and, when the list has at least one entry, opens
        /// the send confirmation without signing for the kind in stringChecked, but only if that
        /// kind's template id is set. A stringChecked value other than "proposal" or "quote" opens
        /// nothing. A null or empty list shows the create-template alert instead.
        /// </summary>
        public async void saveSend()
        {
            // The contact's work email takes precedence over the customer's billing email. With
            // neither present, emailToSend keeps the value left by an earlier call.
            if (PageData.Contact != null)
            {
                emailToSend = PageData.Contact.WorkEmail;
            }
            else if (PageData.Customer != null)
            {
                emailToSend = PageData.Customer.BillingEmail;
            }

            // The token is set before the request so the call carries the current credentials;
            // every request in this file repeats this step.
            await httpService.setToken();
            // Preserve reads $id/$ref metadata, so objects that the server's JSON repeats or
            // references cyclically map back to single instances. MaxDepth 128 allows deep graphs.
            // The same options are rebuilt before each request in this file.
            var jss = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // GetFromJsonAsync throws on a non-success status and returns null for a JSON null
            // body, which the check below treats like an empty list.
            List<PageGen> allpage = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetTemplates", jss);

            if (allpage != null && allpage.Count > 0)
            {
                // The proposal kind checks TemplateIDRef and the quote kind checks
                // TemplateQuoteIDRef. The two ifs are not chained, but stringChecked holds one
                // value, so at most one of them runs.
                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef.HasValue)
                    {
                        // Both flags are false here; saveSendSign and saveSendQuoteSign pass true
                        // for the second one.
                        estimatesConfirmEmailSend.openDialog(emailToSend, false, false);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Select template", "Select a template using proposal dropdown");
                    }
                }
                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef.HasValue)
                    {
                        estimatesConfirmEmailSend.openDialog(emailToSend, false, false);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Select template", "Select a template using quote dropdown");
                    }
                }

            }
            else
            {
                // The message names the proposal dropdown whatever kind is selected.
                AlertDialogs.openDialog("Create template", "Create a template using proposal dropdown");
            }
        }

        /// <summary>
        /// Follows saveSend step for step, except that the existence check uses the list from
        /// /GetQuoteTemplates. The per-kind template id checks are unchanged.
        /// </summary>
        public async void saveSendQuote()
        {
            if (PageData.Contact != null)
            {
                emailToSend = PageData.Contact.WorkEmail;
            }
            else if (PageData.Customer != null)
            {
                emailToSend = PageData.Customer.BillingEmail;
            }

            await httpService.setToken();
            var jss = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // Only the non-empty test below uses this list; its entries are not read.
            List<PageGen> allpage = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", jss);

            if (allpage != null && allpage.Count > 0)
            {
                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef.HasValue)
                    {
                        estimatesConfirmEmailSend.openDialog(emailToSend, false, false);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Select template", "Select a template using proposal dropdown");
                    }
                }
                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef.HasValue)
                    {
                        estimatesConfirmEmailSend.openDialog(emailToSend, false, false);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Select template", "Select a template using quote dropdown");
                    }
                }

            }
            else
            {
                // Shown when the quote template list is null or empty.
                AlertDialogs.openDialog("Create template", "Create a template using quote dropdown");
            }
        }
        /// <summary>
        /// Clears canshowSub and re-renders, which hides the region that saveSendSign shows before
        /// opening wrapSub. The args value is not read.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();
        }

        /// <summary>
        /// Fetches the company record first. Any subscription status other than TrialExpired runs
        /// the saveSend flow with the second confirmation flag set to true. TrialExpired shows the
        /// subscription dialog instead.
        /// </summary>
        public async void saveSendSign()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            var js1 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            // The company record is used only for its subscription status.
            Companies allCompany = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", js1);
            if (allCompany.SubscriptionStatus != SubscriptionStatus.TrialExpired)
            {
                if (PageData.Contact != null)
                {
                    emailToSend = PageData.Contact.WorkEmail;
                }
                else if (PageData.Customer != null)
                {
                    emailToSend = PageData.Customer.BillingEmail;
                }

                await httpService.setToken();
                var jss = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                List<PageGen> allpage = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetTemplates", jss);

                if (allpage != null && allpage.Count > 0)
                {
                    if (stringChecked == "proposal")
                    {
                        if (PageData.TemplateIDRef.HasValue)
                        {
                            estimatesConfirmEmailSend.openDialog(emailToSend, true, false);
                        }
                        else
                        {
                            AlertDialogs.openDialog("Select template", "Select a template using proposal dropdown");
                        }
                    }

                    if (stringChecked == "quote")
                    {
                        if (PageData.TemplateQuoteIDRef.HasValue)
                        {
                            estimatesConfirmEmailSend.openDialog(emailToSend, true, false);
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
                // canshowSub has to be rendered before wrapSub is used. Off mobile, the one-second
                // delay gives the render time to finish; on Android and iOS the dialog opens
                // straight after the render request.
                canshowSub = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                wrapSub.openDialog("Subscription Required to Email & Capture Signatures", true, false);
            }
        }

        /// <summary>
        /// Uses the quote template list like saveSendQuote, but with the signing flag set. It
        /// passes (true, true) for the proposal kind and (true, false) for the quote kind. It makes
        /// no subscription check before sending.
        /// </summary>
        public async void saveSendQuoteSign()
        {
            if (PageData.Contact != null)
            {
                emailToSend = PageData.Contact.WorkEmail;
            }
            else if (PageData.Customer != null)
            {
                emailToSend = PageData.Customer.BillingEmail;
            }

            await httpService.setToken();
            var jss = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            List<PageGen> allpage = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", jss);

            if (allpage != null && allpage.Count > 0)
            {
                if (stringChecked == "proposal")
                {
                    if (PageData.TemplateIDRef.HasValue)
                    {
                        // This is the only call in the file that sets the third flag to true.
                        estimatesConfirmEmailSend.openDialog(emailToSend, true, true);
                    }
                    else
                    {
                        AlertDialogs.openDialog("Select template", "Select a template using proposal dropdown");
                    }
                }
                if (stringChecked == "quote")
                {
                    if (PageData.TemplateQuoteIDRef.HasValue)
                    {
                        estimatesConfirmEmailSend.openDialog(emailToSend, true, false);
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
        /// Packs the arguments positionally into an object array for
        /// sendMeth.SendQuoteEmailThreadAttachment. The order, ending with attach, is the only
        /// thing that identifies each value to the callee.
        /// </summary>
        private async Task<bool> SendEmailSignup(string username, string password, EmailDetails emailObject, string replyTo = null, string fromEmail = null, string toEmail = null, string attach = null)
        {
            return await sendMeth.SendQuoteEmailThreadAttachment(new object[] { username, password, emailObject, replyTo, fromEmail, toEmail, attach });
        }


        /// <summary>
        /// Same packing as SendEmailSignup without the attachment slot, sent through
        /// sendMeth.SendSignEmailThread.
        /// </summary>
        private async Task<bool> SendEmailSign(string username, string password, EmailDetails emailObject, string replyTo = null, string fromEmail = null, string toEmail = null)
        {
            return await sendMeth.SendSignEmailThread(new object[] { username, password, emailObject, replyTo, fromEmail, toEmail });
        }

        /// <summary>
        /// Wraps the subject and body in an EmailDetails object and sends it through SendEmailSign
        /// with empty username and password strings. Any exception becomes false, so callers see a
        /// failed send and a thrown error the same way.
        /// </summary>
        public async Task<bool> ProcessAlertEmailSign(string qrSubject, string qrBody, string emailTo, string attach)
        {
            try
            {


                var emailDet = new EmailDetails();
                emailDet.Body = qrBody;
                emailDet.Subject = qrSubject;
                // The reply-to is no-reply@ and the sender is support@, both at glob.Domain, and
                // emailTo is the recipient.
                return await SendEmailSign("", "", emailDet, "no-reply@" + glob.Domain, "support@" + glob.Domain, emailTo);
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Same as ProcessAlertEmailSign, but it sends through SendEmailSignup and passes attach
        /// along.
        /// </summary>
        public async Task<bool> ProcessAlertEmail(string qrSubject, string qrBody, string emailTo, string attach)
        {
            try
            {


                var emailDet = new EmailDetails();
                emailDet.Body = qrBody;
                emailDet.Subject = qrSubject;
                return await SendEmailSignup("", "", emailDet, "no-reply@" + glob.Domain, "support@" + glob.Domain, emailTo, attach);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Dispatches on the clicked item's Text, which must exactly match the strings added in
        /// loadInvoicingList. An unknown text does nothing.
        /// </summary>
        public async void InvoicingItemsClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
            if (args.Item.Text == "Create Invoice")
            {
                // SpinnerObj2 can be null before the spinner has rendered, so every show and hide
                // is guarded.
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }
                try
                {
                    // Only on iOS or Android: fetches the user name as a raw string and passes it
                    // to the IFireBaseService resolved from a new DI scope. That scope is disposed
                    // as soon as the using block ends.
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        CancellationToken cancellationToken = new CancellationToken();

                        var js4 = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };

                        var responseArea = await _httpClient.GetStringAsync("/GetUserNameAsync", cancellationToken);
                        using (var scope = ServiceProvider.CreateScope())
                        {
                            var service = scope.ServiceProvider.GetRequiredService<IFireBaseService>();
                            service.callCreateInvoiceFromQuote(responseArea);
                        }
                    }
                }

                catch (Exception ex)
                {
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }
                }
                // No invoice is created here; this only opens the confirmation. An exception above
                // hides the spinner but still reaches this line.
                confirmDialog.openDialog("Generate Invoice", "Are you sure you want to create an invoice?");

                // Keeps the spinner up for about a second after the dialog opens. If the catch
                // already hid it, HideAsync is called a second time.
                await Task.Delay(1000);
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }

            }
            // Also notifies the IFireBaseService on mobile, and swallows any failure so that the
            // invoice list still opens.
            if (args.Item.Text == "View Invoices")
            {
                try
                {
                    if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                    {
                        await httpService.setToken();
                        CancellationToken cancellationToken = new CancellationToken();

                        var js4 = new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                            MaxDepth = 128,
                        };

                        var responseArea = await _httpClient.GetStringAsync("/GetUserNameAsync", cancellationToken);
                        using (var scope = ServiceProvider.CreateScope())
                        {
                            var service = scope.ServiceProvider.GetRequiredService<IFireBaseService>();
                            service.callViewInvoiceFromQuote(responseArea);
                        }
                    }
                }

                catch (Exception ex)
                {
                }
                // renderpropret must be rendered before estimatesInvoices is used, hence the
                // render request and the desktop delay before the permission check.
                renderpropret = true;

                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }
                // The permission check comes after the render flag is set. A user without
                // EditInvoices still has renderpropret true but gets only the denial alert.
                if (permMethods.Permission.EditInvoices)
                {
                    await estimatesInvoices.openDialog(PageData.OrderID);
                }
                else
                {
                    AlertDialogs.openDialog("Permission Denied", "You do not have permission to view invoices");
                }
            }
            // Shows the spinner, renders the invoice-stage region and notifies the
            // IFireBaseService on mobile. It then opens the stage dialog with the order's selling
            // total.
            if (args.Item.Text == "Payment Schedule")
            {
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }
                try
                {
                    // renderinvstage is set before the dialog reference is used, for the same
                    // render-then-open reason as the branches above.
                    renderinvstage = true;
                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    try
                    {
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            await httpService.setToken();
                            CancellationToken cancellationToken = new CancellationToken();

                            var js4 = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                                MaxDepth = 128,
                            };

                            var responseArea = await _httpClient.GetStringAsync("/GetUserNameAsync", cancellationToken);
                            using (var scope = ServiceProvider.CreateScope())
                            {
                                var service = scope.ServiceProvider.GetRequiredService<IFireBaseService>();
                                service.callViewPaymentSchedFromQuote(responseArea);
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                    }
                    // Without calculator totals no stage dialog opens, and the spinner is still
                    // hidden below. gross is SellingTotalf converted to decimal.
                    if (_calcTotals != null && _calcTotals.minCalc != null)
                    {
                        decimal gross = Convert.ToDecimal(_calcTotals.minCalc.SellingTotalf);
                        invoiceStagesEstimateDDDialog.openDialog(PageData.OrderID, gross, PageData.OrdersItemTypeID);
                    }
                    StateHasChanged();
                }
                catch (Exception ex)
                {
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }
                }
                // Runs whether or not the try failed, so the spinner always clears after about a
                // second.
                await Task.Delay(1000);
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }

            }
        }


        /// <summary>
        /// Does nothing unless args is true. Otherwise it loads the order's stages and reprices
        /// them against the selling total. It then fetches the parts and labor costs, posts the
        /// order for invoicing with oneLItem passed through, and opens the created invoice.
        /// </summary>
        public async void diagConfClosedAlert(bool args, bool oneLItem)
        {
            if (args)
            {
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.ShowAsync();
                }
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                var js1 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                // If the server returns null, the ObservableCollection constructor below throws
                // ArgumentNullException, before the calculator-totals check.
                var memberst = await _httpClient.GetFromJsonAsync<List<InvoiceEstimateStages>>($"/GetInvoiceEstimateStagesForOrder?orderID={PageData.OrderID}", js1);
                var InvEstStagesli = new ObservableCollection<InvoiceEstimateStages>(memberst);
                // calcmin is null without calculator totals or their minCalc. As in the payment
                // schedule branch, nothing goes on without calculator totals.
                var calcmin = _calcTotals?.minCalc;
                if (calcmin == null)
                {
                    if (SpinnerObj2 != null)
                    {
                        await SpinnerObj2.HideAsync();
                    }
                    return;
                }
                decimal gross = Convert.ToDecimal(calcmin.SellingTotalf);
                decimal ycent = 0;
                decimal ydoll = 0;
                // Example with gross 2000: a stage with Percentage 25 gets Amount 25 × 20 =
                // 500.00, then Percentage (int)(50000 / 2000) = 25. A stage with only Amount
                // 333.33 gets Percentage (int)16.6665 = 16, because the cast truncates. That gives
                // ycent 41 and ydoll 833.33.
                foreach (var packg in InvEstStagesli.ToList())
                {
                    if (packg.Percentage.HasValue)
                    {
                        // The percentage takes precedence. When it is set, the amount is
                        // recomputed from it and any stored amount is overwritten.
                        packg.Amount = Math.Round((packg.Percentage.Value * (gross / 100)), 2);
                    }
                    if (packg.Amount.HasValue)
                    {
                        // A zero or negative gross would make the division fail or give a
                        // meaningless ratio, so only a positive gross is divided and anything else
                        // gives 0.
                        if (gross > 0)
                        {
                            packg.Percentage = (int)((100 * packg.Amount) / gross);
                        }
                        else
                        {
                            packg.Percentage = 0;
                        }
                    }
                    if (packg.Percentage.HasValue)
                    {
                        ycent = ycent + packg.Percentage.Value;
                    }
                    if (packg.Amount.HasValue)
                    {
                        ydoll = ydoll + packg.Amount.Value;
                    }
                }

                // Continuing the example, remainder is 100 − 41 = 59 and remainderDollar is 2000 −
                // 833.33 = 1166.67. Because percentages are truncated, they can sum below 100 even
                // when the amounts cover gross.
                int remainder = Convert.ToInt32(Math.Round(100 - ycent, 2));
                var remainderDollar = Convert.ToDecimal(Math.Round(gross - ydoll, 2));


                await httpService.setToken();
                CancellationToken cancellationToken3 = new CancellationToken();
                var js3 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                // Parts cost and parts-labor cost come back as floats from two calls and are
                // summed as decimals. For example, 1200.5 + 300 = 1500.5. Convert.ToDecimal(float)
                // keeps at most seven significant digits.
                var totLaboppparts = await _httpClient.GetFromJsonAsync<float>($"/calculateEstimatePartsCost?orderid={PageData.OrderID}", js3);
                var totopp = Convert.ToDecimal(totLaboppparts);
                await httpService.setToken();
                CancellationToken cancellationToken2 = new CancellationToken();
                var js2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };
                var totLabopp = await _httpClient.GetFromJsonAsync<float>($"/calculateEstimatePartsLaborCost?orderid={PageData.OrderID}", js2);
                var totoppReal = Convert.ToDecimal(totLabopp) + totopp;




                // cost is the parts-plus-labor sum, gross is the calculator selling total, and
                // invoiceReadyToPost is always true on this path.
                orderInvoiceToPost invpost = new orderInvoiceToPost
                {
                    oneLItem = oneLItem,
                    cost = totoppReal,
                    gross = gross,
                    invoiceReadyToPost = true,
                    orderID = PageData.OrderID
                };

                await httpService.setToken();
                var jss = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };


                var res4 = await _httpClient.PostAsJsonAsync("/ProcessOrderToInvoices", invpost, jss);

                // The server answers with the new invoice id, and -1 means it made no invoice, as
                // does an error status. Only then is the error alert shown and the invoice dialog
                // skipped.
                long invoiceID = res4.IsSuccessStatusCode ? await res4.Content.ReadFromJsonAsync<long>(jss) : -1;
                if (invoiceID != -1)
                {
                    await httpService.setToken();
                    CancellationToken cancellationToken18 = new CancellationToken();
                    var js2333 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // Stores the layout list for the fixed panel id in
                    // currentInvoiceCompanyLayoutInfo before the invoice details dialog opens.
                    currentInvoiceCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>($"/GetLayouts?panelID={18}", js2333);


                    // Overwrites the stored currentInvoiceExpanded entry with null before the new
                    // invoice is shown.
                    await localStorage.SetItemAsync<trackExp>("currentInvoiceExpanded", null);



                    await httpService.setToken();
                    CancellationToken cancellationToken1 = new CancellationToken();
                    var js121 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // The invoice's InvoiceID and UserDefinedReference are passed to the details
                    // dialog. A null response would throw there.
                    Sales_Invoices selectedConts = await _httpClient.GetFromJsonAsync<Sales_Invoices>($"/GetSpecificInvoice?invoiceID={invoiceID}", js121);
                    // invoicedetailsvisible has to be true and rendered before
                    // InvoicesDetailsDialog is used, so it is set before the render request below.
                    invoicedetailsvisible = true;
                    await httpService.setToken();
                    CancellationToken cancellationToken2323 = new CancellationToken();
                    var js22323 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    // isSub and the integer from /GetSubStatus become the last two arguments of
                    // the details dialog.
                    var isSub = await _httpClient.GetFromJsonAsync<bool>($"/GetisSub", js22323);



                    await httpService.setToken();
                    CancellationToken cancellationToken112 = new CancellationToken();
                    var js12212 = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };
                    var createnewcont = await _httpClient.GetFromJsonAsync<int>($"/GetSubStatus", js12212);


                    await InvokeAsync(StateHasChanged);
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        await Task.Delay(1000);
                    }
                    // Opens the invoice details with the fetched id and reference, false as the
                    // third flag, and the two subscription values.
                    await InvoicesDetailsDialog.openDialog(selectedConts.InvoiceID, selectedConts.UserDefinedReference, false, createnewcont, isSub);

                }
                else
                {
                    // Reached when the post fails or the server returns -1. The spinner still
                    // hides below.
                    AlertDialogs.openDialog("Error", "Failed to create Invoice.");
                }
                // Whichever branch ran, the spinner hides after about a second and the page
                // re-renders.
                await Task.Delay(1000);
                if (SpinnerObj2 != null)
                {
                    await SpinnerObj2.HideAsync();
                }
                StateHasChanged();
            }
        }

        /// <summary>
        /// Repeats the invoice-opening tail of diagConfClosedAlert for an existing invoice id: it
        /// loads layouts, the invoice and the subscription values, renders, then opens the details
        /// dialog. selectedConts is not null-checked.
        /// </summary>
        public async void estpropDialogClosed(long invoiceID)
        {
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.ShowAsync();
            }
            await httpService.setToken();
            CancellationToken cancellationToken18 = new CancellationToken();
            var js2333 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            // Same fixed panel id as in diagConfClosedAlert, so both paths give the details dialog
            // the same layout list.
            currentInvoiceCompanyLayoutInfo = await _httpClient.GetFromJsonAsync<List<Companies_LayoutInfo>>($"/GetLayouts?panelID={18}", js2333);

            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            var js1 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            Sales_Invoices selectedConts = await _httpClient.GetFromJsonAsync<Sales_Invoices>($"/GetSpecificInvoice?invoiceID={invoiceID}", js1);
            invoicedetailsvisible = true;
            await httpService.setToken();
            CancellationToken cancellationToken2 = new CancellationToken();
            var js2 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var isSub = await _httpClient.GetFromJsonAsync<bool>($"/GetisSub", js2);



            await httpService.setToken();
            CancellationToken cancellationToken12 = new CancellationToken();
            var js122 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            var createnewcont = await _httpClient.GetFromJsonAsync<int>($"/GetSubStatus", js122);


            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            await InvoicesDetailsDialog.openDialog(selectedConts.InvoiceID, selectedConts.UserDefinedReference, false, createnewcont, isSub);
            await Task.Delay(1000);
            if (SpinnerObj2 != null)
            {
                await SpinnerObj2.HideAsync();
            }
        }
        /// <summary>
        /// Adds the three menu entries whose Text values InvoicingItemsClick matches. The list is
        /// not cleared first, so a second call duplicates them. There is nothing to await, so it
        /// completes synchronously.
        /// </summary>
        private async Task loadInvoicingList()
        {
            InvoicingItems.Add(new DropDownMenuItem() { Text = "Create Invoice" });
            InvoicingItems.Add(new DropDownMenuItem() { Text = "View Invoices" });
            InvoicingItems.Add(new DropDownMenuItem() { Text = "Payment Schedule" });
            StateHasChanged();
        }
        /// <summary>
        /// Sets popCont when the quote-letter menu is about to open or close. printPrintQuality
        /// clears it again.
        /// </summary>
        public async Task QuoteLetterItemsDDClick(BeforeOpenCloseMenuEventArgs args)
        {
            popCont = true;
        }

        /// <summary>
        /// Shows a wait alert, clears popCont and renders the template designer. It waits two
        /// seconds off mobile, then opens estimatesDesignPage with the selected kind's template and
        /// the order id, and isProp as the last argument.
        /// </summary>
        public async Task printPrintQuality(bool isProp = true)
        {
            pdfEmailAlert.openDialog("Generating Print Quality", "Generating quote documents, please wait...");
            popCont = false;
            templatedesvisible = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(2000);
            }
            // Like the send methods, it chooses TemplateIDRef for "proposal" and
            // TemplateQuoteIDRef for "quote". Any other value opens nothing.
            if (stringChecked == "proposal")
            {
                if (PageData.TemplateIDRef.HasValue)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateIDRef, false, false, true, null, PageData.OrderID, false, true, false, true, null, false, null, null, isProp);
                }
                else
                {
                    AlertDialogsNoTemplate.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }
            }

            if (stringChecked == "quote")
            {
                if (PageData.TemplateQuoteIDRef.HasValue)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, false, true, false, true, null, false, null, null, isProp);
                }
                else
                {
                    // The quote kind shows the same proposal-worded message.
                    AlertDialogsNoTemplate.openDialog("Nothing selected", "There is currently no proposal template selected.");
                }

            }
        }
    }
}
