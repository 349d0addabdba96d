/*
 * Builds and sends single-recipient emails through the SendGrid client. Each public send method
 * takes one object array holding client, user, email details, reply-to, sender and recipient; the
 * attachment variant also takes a PDF data URI. Every method replaces an empty subject or body
 * with a fixed default and sends once. On an error status it mails a support address at the
 * configured domain from the same sender: any status of 400 or above in the two Task methods, only
 * 400 in the two Task<bool> methods. The Task methods log exceptions to the console, while the
 * Task<bool> methods turn the outcome into true or false.
 */
using SendGrid.Helpers.Mail;
using SendGrid;
using Microsoft.Extensions.Configuration;
using SendGrid.Helpers.Reliability;
using Syncfusion.Blazor.Inputs;
using mibetix.shared.ModelsEx;
using System.Net;
using Microsoft.JSInterop;
using System.Dynamic;
using System.IO;
using System.Collections.Generic;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.WebUtilities;
using System.Text.Json;
using mibetix.Global;
using BlazorTemplater;


namespace mibetix.MelbeVik.Pages.Admin.Emailers
{
    public class sendMethod : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Read only for its "SendGridHost" entry when each client is created.
        /// </summary>
        private readonly IConfiguration configuration;
        /// <summary>
        /// Set by the constructor, but the send methods declare their own local glob and never read
        /// this field.
        /// </summary>
        public GlobalVariable glob;
        

        public async ValueTask DisposeAsync() { }

        public async void Dispose() { }


        public sendMethod(IConfiguration _configuration, GlobalVariable _glob)
        {
            glob = _glob;
            configuration = _configuration;
        }
        

        public async Task SendQuoteUpdateEmailThread(object obj)
        {
            // This local shadows the glob field, so the API key and domain come from a newly
            // constructed GlobalVariable rather than the injected one.
            GlobalVariable glob = new GlobalVariable();
            var apiKey = glob.SendGridKey;
            // The cast throws if obj is not an object[], and indexing throws if it has fewer than
            // six entries. Both happen outside the try, so the exception reaches the caller. An
            // entry of the wrong type becomes null through as.
            object[] arr = (object[])obj;
            var client = arr[0] as mibetix.shared.ModelsEx.Client;
            var user = arr[1] as mibetix.shared.ModelsEx.User;
            var emailDetails = arr[2] as mibetix.shared.ModelsEx.EmailDetails;
            // Slot 3 holds the reply-to address, slot 4 the sender and slot 5 the recipient.
            var from = arr[4] as string;
            var replyTo = arr[3] as string;
            var recipient = arr[5] as string;
            {
                EmailAddress fromEmail = null;
                EmailAddress cc = null;
                // The configured domain becomes the display name of both reply-to and sender. A
                // null string leaves that address null.
                if (replyTo != null)
                {
                    cc = new EmailAddress(replyTo, glob.Domain);
                }
                if (from != null)
                {
                    fromEmail = new EmailAddress(from, glob.Domain);
                }

                var dateTick = DateTime.UtcNow.Ticks.ToString();
                // Only an exact empty string triggers the default; a null subject or body passes
                // through unchanged. A null emailDetails throws here, outside the try.
                if (emailDetails.Subject == "")
                {
                    emailDetails.Subject = "Response to your quote";
                }

                if (emailDetails.Body == "")
                {
                    emailDetails.Body = "test welcome message";

                }

                // The body is passed as both the plain-text and the HTML content, so the two parts
                // are identical.
                var m = MailHelper.CreateSingleEmail(fromEmail, new EmailAddress(recipient), emailDetails.Subject, emailDetails.Body, emailDetails.Body);
                if (m != null)
                {
                    try
                    {
                        m.ReplyTo = cc;


                        // A new client is created per send. The null-conditional access means a
                        // null configuration passes a null host instead of throwing.
                        var SC = new SendGridClient(apiKey, configuration?["SendGridHost"]);
                        var response = await SC.SendEmailAsync(m);

                        // Any error status raises the support alert.
                        if ((int)response.StatusCode >= 400)
                        {
                            var EmailAddress = new List<EmailAddress>();

                            // The alert uses the same sender and client as the failed message. Its
                            // own response is ignored, and an exception from it falls into the
                            // catch below.
                            var emailAddress = new EmailAddress("support@" + glob.Domain, "Support");

                            EmailAddress.Add(emailAddress);
                            var messageFailed = await SC.SendEmailAsync(
                                    MailHelper.CreateSingleEmailToMultipleRecipients(
                                        fromEmail,
                                        EmailAddress,
                                        subject: $"Error when sending email :{response.StatusCode}",
                                        plainTextContent: null,
                                        htmlContent: $"Error when sending email at : {DateTime.UtcNow}"
                                        ));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged and swallowed, so the task completes normally and
                        // the caller cannot tell that the send failed.
                        Console.WriteLine($"Error when sending email at : {DateTime.UtcNow}: {ex}");
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same flow as SendQuoteUpdateEmailThread; only the default subject differs.
        /// For example, a domain of example.com gives "Welcome to example.com".
        /// </summary>
        public async Task SendSignupEmailThread(object obj)
        {
            GlobalVariable glob = new GlobalVariable();
            var apiKey = glob.SendGridKey;
            object[] arr = (object[])obj;
            var client = arr[0] as mibetix.shared.ModelsEx.Client;
            var user = arr[1] as mibetix.shared.ModelsEx.User;
            var emailDetails = arr[2] as mibetix.shared.ModelsEx.EmailDetails;
            var from = arr[4] as string;
            var replyTo = arr[3] as string;
            var recipient = arr[5] as string;
            {
                EmailAddress fromEmail = null;
                EmailAddress cc = null;
                if (replyTo != null)
                {
                    cc = new EmailAddress(replyTo, glob.Domain);
                }
                if (from != null)
                {
                    fromEmail = new EmailAddress(from, glob.Domain);
                }

                var dateTick = DateTime.UtcNow.Ticks.ToString();
                if (emailDetails.Subject == "")
                {
                    emailDetails.Subject = "Welcome to " + glob.Domain;
                }

                if (emailDetails.Body == "")
                {
                    emailDetails.Body = "test welcome message";

                }

                var m = MailHelper.CreateSingleEmail(fromEmail, new EmailAddress(recipient), emailDetails.Subject, emailDetails.Body, emailDetails.Body);
                if (m != null)
                {
                    try
                    {
                        m.ReplyTo = cc;


                        var SC = new SendGridClient(apiKey, configuration?["SendGridHost"]);
                        var response = await SC.SendEmailAsync(m);

                        // Any status of 400 or above sends the alert, with the status name in its
                        // subject. For example, 401 gives "Error when sending email
                        // :Unauthorized".
                        if ((int)response.StatusCode >= 400)
                        {
                            var EmailAddress = new List<EmailAddress>();

                            var emailAddress = new EmailAddress("support@" + glob.Domain, "Support");

                            EmailAddress.Add(emailAddress);
                            var messageFailed = await SC.SendEmailAsync(
                                    MailHelper.CreateSingleEmailToMultipleRecipients(
                                        fromEmail,
                                        EmailAddress,
                                        subject: $"Error when sending email :{response.StatusCode}",
                                        plainTextContent: null,
                                        htmlContent: $"Error when sending email at : {DateTime.UtcNow}"
                                        ));
                        }
                    }
                    catch (Exception ex)
                    {
                        // As in the quote-update sender, the failure is only written to the
                        // console and the task still completes normally.
                        Console.WriteLine($"Error when sending email at : {DateTime.UtcNow}: {ex}");
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only when SendGrid answers with a 2xx status. It returns false
        /// after a 400 (once the support alert is sent), after any other status, after any
        /// exception, or if message creation returns null.
        /// </summary>
        public async Task<bool> SendSignEmailThread(object obj)
        {
            // As in the other senders, the key and domain come from this fresh instance, not from
            // the injected glob field.
            GlobalVariable glob = new GlobalVariable();
            var apiKey = glob.SendGridKey;
            object[] arr = (object[])obj;
            var client = arr[0] as mibetix.shared.ModelsEx.Client;
            var user = arr[1] as mibetix.shared.ModelsEx.User;
            var emailDetails = arr[2] as mibetix.shared.ModelsEx.EmailDetails;
            var from = arr[4] as string;
            var replyTo = arr[3] as string;
            var recipient = arr[5] as string;

            {
                EmailAddress fromEmail = null;
                EmailAddress cc = null;    

                if (replyTo != null)
                {
                    cc = new EmailAddress(replyTo, glob.Domain);
                }

                if (from != null)
                {
                    fromEmail = new EmailAddress(from,glob.Domain);
                }

                var dateTick = DateTime.UtcNow.Ticks.ToString();
                if (emailDetails.Subject == "")
                {
                    emailDetails.Subject = "Welcome to " + glob.Domain;
                }

                if (emailDetails.Body == "")
                {
                    emailDetails.Body = "test welcome message";
                }

                var m = MailHelper.CreateSingleEmail(fromEmail, new EmailAddress(recipient), emailDetails.Subject, emailDetails.Body, emailDetails.Body);
                if (m != null)
                {
                    try
                    {
                        m.ReplyTo = cc;

                        var SC = new SendGridClient(apiKey, configuration?["SendGridHost"]);
                        var response = await SC.SendEmailAsync(m);

                        // Only 400 triggers the alert. A 401 or 500 skips it and reaches the range
                        // check below, which returns false.
                        if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                        {
                            var EmailAddress = new List<EmailAddress>();

                            var emailAddress = new EmailAddress("support@" + glob.Domain, "Support");
                     
                            EmailAddress.Add(emailAddress);
                            var messageFailed = await SC.SendEmailAsync(
                                    MailHelper.CreateSingleEmailToMultipleRecipients(
                                        fromEmail,
                                        EmailAddress,
                                        subject: $"Error when sending email :Bad Request",
                                        plainTextContent: null,
                                        htmlContent: $"Error when sending email at : {DateTime.UtcNow}"
                                        ));
                            return false;
                        }

                        // Only a 2xx status is reported as success.
                        return (int)response.StatusCode >= 200 && (int)response.StatusCode < 300;

                    }
                    catch (Exception ex)
                    {

                        // Any exception, including one thrown by the alert send, is swallowed and
                        // reported as false without logging.
                        return false;
                    }

                }
                return false;
            }
        }


        /// <summary>
        /// Works like SendSignEmailThread but also needs a seventh entry holding a PDF data URI,
        /// which it attaches as Quote.pdf. Its default subject is "Quote".
        /// </summary>
        public async Task<bool> SendQuoteEmailThreadAttachment(object obj)
        {
            GlobalVariable glob = new GlobalVariable();
            var apiKey = glob.SendGridKey;
            object[] arr = (object[])obj;
            var client = arr[0] as mibetix.shared.ModelsEx.Client;
            var user = arr[1] as mibetix.shared.ModelsEx.User;
            var emailDetails = arr[2] as mibetix.shared.ModelsEx.EmailDetails;
            var from = arr[4] as string;
            var replyTo = arr[3] as string;
            var recipient = arr[5] as string;
            // Reading slot 6 needs at least seven entries; a shorter array throws here, before the
            // try, and the exception reaches the caller.
            var attachment = arr[6] as string;

            {
                EmailAddress fromEmail = null;
                // Holds the reply-to address, built from slot 3 with the domain as display name.
                EmailAddress replyTo2 = null;
                if (replyTo != null)
                {
                    replyTo2 = new EmailAddress(replyTo, glob.Domain);
                }

                if (from != null)
                {
                    fromEmail = new EmailAddress(from, glob.Domain);
                }

                var dateTick = DateTime.UtcNow.Ticks.ToString();
                if (emailDetails.Subject == "")
                {
                    emailDetails.Subject = "Quote";
                }

                if (emailDetails.Body == "")
                {
                    emailDetails.Body = "test welcome message";

                }

                var m = MailHelper.CreateSingleEmail(fromEmail, new EmailAddress(recipient), emailDetails.Subject, emailDetails.Body, emailDetails.Body);
                // Decoding, attaching and sending all sit inside this try. A null attachment
                // string, a malformed base64 payload or a null message therefore all end as false.
                try
                {
                    // Only this exact prefix is removed. A URI with any other header keeps its
                    // colon and semicolons, which are not base64 characters, so FromBase64String
                    // throws and the method returns false.
                    byte[] fileBytes = System.Convert.FromBase64String(attachment.Replace("data:application/pdf;filename=generated.pdf;base64,", ""));

                    // The stream stays open until SendEmailAsync has completed, because the whole
                    // send happens inside this using block.
                    using (var contents = new MemoryStream(fileBytes))
                    {
                        await m.AddAttachmentAsync("Quote.pdf", contents, "application/pdf"); ;


                        if (m != null)
                        {
                            m.ReplyTo = replyTo2;

                            // As in the other methods, a new client is built per call with the
                            // host read from configuration.
                            var SC = new SendGridClient(apiKey, configuration?["SendGridHost"]);
                            var response = await SC.SendEmailAsync(m);

                            // After a 400 and its support alert, the method reports false.
                            if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
                            {
                                var EmailAddress = new List<EmailAddress>();

                                var emailAddress = new EmailAddress("support@" + glob.Domain, "Support");

                                EmailAddress.Add(emailAddress);
                                var messageFailed = await SC.SendEmailAsync(
                                        MailHelper.CreateSingleEmailToMultipleRecipients(
                                            fromEmail,
                                            EmailAddress,
                                            subject: $"Error when sending email :Bad Request",
                                            plainTextContent: null,
                                            htmlContent: $"Error when sending email at : {DateTime.UtcNow}"
                                            ));
                                return false;
                            }
                            else { return (int)response.StatusCode >= 200 && (int)response.StatusCode < 300; }

                        }

                    }
                }
                catch (Exception ex)
                {
                    // Decoding, attachment and send failures all map to false without logging.
                    return false;
                }






            }
            // Reached only when m is null.
            return true;
        }

        
    }
  



    /// <summary>
    /// Plain field holder with a public parameterless constructor. Strings start as empty rather
    /// than null and emailNo starts at zero; the send methods use EmailDetails instead.
    /// </summary>
    public class EmailMark
    {
        public EmailMark()
        {

        }
        public int emailNo;
        public string Subject = "";
        public string Body = "";
        public string UserEmail = "";
    }


}
