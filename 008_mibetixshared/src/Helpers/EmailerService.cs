/*
 * Sends mail through SendGrid with the shared apiKey, either to a list or to one recipient. Each
 * method creates a client, sends, and checks the response status. A 400 triggers an alert mail to
 * support on GlobalVariable.Domain, and the original response is still returned. Any exception in
 * the send path also triggers an alert that quotes its message, and the exception is then
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using SendGrid;
using SendGrid.Helpers.Mail;
using mibetix.Global;

namespace mibetix.shared.Helpers
{
    public static class EmailerService
    {
        /// <summary>
        /// This is read each time a method creates its SendGridClient, so assigning a new value
        /// changes the key for every later send in the process.
        /// </summary>
        public static string apiKey = "YOUR_SENDGRID_API_KEY";
        

        #region Send Multiple emails

        /// <summary>
        /// Failures are reported by sending a second mail to support@ the GlobalVariable domain.
        /// The caller receives the response for the original mail, and an exception is rethrown
        /// after the alert is sent. ToName is unused here.
        /// </summary>
        public static async Task<Response> SendMultipleAsync(string from, string subject, List<string> toList, string htmlContent, string fromName = null, string ToName = null)
        {
            var client = new SendGridClient(apiKey);
            var msg = new SendGridMessage();

            var msgFrom = new EmailAddress(from, fromName);

            try
            {
                //create my send grid list form the string list
                var toMulti = new List<EmailAddress>();

                // A null toList throws here, inside the try, so the catch sends the alert and
                // rethrows.
                foreach (string to in toList)
                {
                    toMulti.Add(new EmailAddress(to));
                }

                //add the message and params to the envelope object and send ot off
                msg = MailHelper.CreateSingleEmailToMultipleRecipients(msgFrom, toMulti, subject, htmlContent, htmlContent);
                // The message built just above uses htmlContent as both its plain-text body and
                // its HTML body; the returned Response carries the HTTP status that the branch
                // below checks.
                Response response = await client.SendEmailAsync(msg);

                // Only 400 counts as a failure here; a 401 or a 500 is returned to the caller with
                // no alert.
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    var toMulti2 = new List<EmailAddress>();
                    var globalVar = new GlobalVariable();

                    EmailAddress to2 = new EmailAddress("support@" + globalVar.Domain, "Support");

                    toMulti2.Add(to2);

                    // The alert uses the caller's own from address, has no plain-text part and has
                    // an HTML body stamped with the UTC time. Its response is not checked. If this
                    // send throws, the catch below sends a second alert and rethrows.
                    msg = MailHelper.CreateSingleEmailToMultipleRecipients(msgFrom, toMulti2, $"Error when sending email :Bad Request", null, $"Error when sending email at : {DateTime.UtcNow}");
                    await client.SendEmailAsync(msg);
                    return response;

                }
                else
                {
                    return response;
                }



            }
            catch (Exception ex)
            {
                var toMulti2 = new List<EmailAddress>();

                var globalVar = new GlobalVariable();

                EmailAddress to2 = new EmailAddress("support@" + globalVar.Domain, "Support");

                toMulti2.Add(to2);

                // If this alert send throws, its exception replaces the original one, because the
                // rethrow below is never reached.
                msg = MailHelper.CreateSingleEmailToMultipleRecipients(msgFrom, toMulti2, $"Error when sending email :" + ex.Message.ToString(), null, $"Error when sending email at : {DateTime.UtcNow}");
                await client.SendEmailAsync(msg);
                // A bare throw keeps the original exception's stack trace.
                throw;

            }
            #endregion

        }
        #region send asynchronous send email
        #region SendGridStandardVersion
        /// <summary>
        /// Follows the same flow as SendMultipleAsync for a single recipient, except that ToName
        /// labels the recipient and both alert bodies include the target address.
        /// </summary>
        public static async Task<Response> SendAsync(string from, string subject, string to, string htmlContent, string fromName = null, string ToName = null)
        {
            var client = new SendGridClient(apiKey);
            var msg = new SendGridMessage();

            var msgFrom = new EmailAddress(from, fromName);
            try
            {
                var recipient = new EmailAddress(to, ToName);

                //add the message and params to the envelope object and send ot off
                msg = MailHelper.CreateSingleEmail(msgFrom, recipient, subject, htmlContent, htmlContent);
                Response response = await client.SendEmailAsync(msg);

                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    var toMulti2 = new List<EmailAddress>();

                    var globalVar = new GlobalVariable();

                    EmailAddress to2 = new EmailAddress("support@" + globalVar.Domain, "Support");

                    toMulti2.Add(to2);

                    msg = MailHelper.CreateSingleEmailToMultipleRecipients(msgFrom, toMulti2, $"Error when sending email :Bad Request", null, $"Error when sending email to {to} at : {DateTime.UtcNow}");
                    await client.SendEmailAsync(msg);
                    return response;

                }
                else
                {
                    return response;
                }
            }
            catch (Exception ex)
            {
                var toMulti2 = new List<EmailAddress>();

                var globalVar = new GlobalVariable();

                EmailAddress to2 = new EmailAddress("support@" + globalVar.Domain, "Support");

                toMulti2.Add(to2);

                msg = MailHelper.CreateSingleEmailToMultipleRecipients(msgFrom, toMulti2, $"Error when sending email :" + ex.Message.ToString(), null, $"Error when sending email to {to} at : {DateTime.UtcNow}");
                await client.SendEmailAsync(msg);
                throw;

            }

        }
        #endregion
    }
    #endregion
}
