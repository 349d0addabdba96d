/*
 * Extends Blazor's ErrorBoundary so that a caught rendering exception is reported to the API. Its
 * message and stack trace, empty when missing, are posted to /StoreNewLogMessage on the host given
 * by GlobalVariable.ApiDomain. TestOnErrorAsync starts the same reporting by hand, and
 * ProcessAlertEmail sends a message through EmailerService with a sender address built from
 * GlobalVariable.Domain.
 */
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using mibetix.Global;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;

namespace mibetix.Tools
{
    public class CustomErrorBoundary : ErrorBoundary
    {
        /// <summary>
        /// An exception that was never thrown has a null StackTrace, and it is sent as an empty
        /// string.
        /// </summary>
        protected override Task OnErrorAsync(Exception exception)
        {
            if(exception.StackTrace !=null) { processLogMessage(exception.Message, exception.StackTrace); }
            if(exception.StackTrace == null) { processLogMessage(exception.Message, ""); }
            return Task.CompletedTask;
        }
        public async Task<bool> TestOnErrorAsync(string Message, string StackTrace)
        {
            if (StackTrace != null) { processLogMessage(Message, StackTrace); }
            if (StackTrace == null) { processLogMessage(Message, ""); }
            return true;
        }
        /// <summary>
        /// Builds a new HttpClient for each report, posts the message and stack as logMessageData,
        /// and reads the reply as a bool.
        /// </summary>
        public async Task processLogMessage(string message, string stack)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                var usr = new logMessageData
                {
                    errorMessage = message,
                    stack = stack
                };
                int env = 1;
                GlobalVariable srv = new GlobalVariable();
                if (env != 0)
                {
                    httpClient.BaseAddress = new Uri(srv.ApiDomain);
                }
                else
                {
                    httpClient.BaseAddress = new Uri(srv.ApiDomain);
                }
                CancellationToken cancellationToken = new CancellationToken();
                System.Text.Json.JsonSerializerOptions serializationOptions = new System.Text.Json.JsonSerializerOptions();
                serializationOptions.PropertyNameCaseInsensitive = false;
                // ReferenceHandler.Preserve adds $id metadata to the posted JSON and accepts
                // $id/$ref metadata when reading the reply; one options object is used for both.
                serializationOptions.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
                // Allows nesting up to 128 levels, twice the serializer's default limit of 64.
                serializationOptions.MaxDepth = 128;
                var response = await httpClient.PostAsJsonAsync("/StoreNewLogMessage", usr, serializationOptions, cancellationToken);
                var res = await response.Content.ReadFromJsonAsync<bool>(serializationOptions);

            }
        }
        /// <summary>
        /// Returns false when building or sending the email throws, and true otherwise.
        /// </summary>
        public async Task<bool> ProcessAlertEmail(string qrSubject,
                                                   string qrBody,
                                                   string emailTo)
        {
            try
            {
                EmailDetails emailDet = new EmailDetails();
                emailDet.Body = qrBody;
                emailDet.Subject = qrSubject;
                var g = new GlobalVariable();
                // By position, the address starting error@ lands in fromEmail and the one starting
                // no-reply@ in replyTo; SendErrorEmail passes fromEmail on to EmailerService as
                // the sender.
                await SendErrorEmail("", "", emailDet, "no-reply@" + g.Domain, "error@" + g.Domain, emailTo);
                return true;
            }
            catch (Exception _)
            {
                return false;
            }
        }
        private async Task<bool> SendErrorEmail(string username, string password, EmailDetails emailObject, string? replyTo = null, string? fromEmail = null, string? toEmail = null)
        {

            // The arguments follow EmailerService.SendAsync's order: sender, subject, recipient,
            // body, then the fixed text "Error Reporting".
            await EmailerService.SendAsync(fromEmail,
                                emailObject.Subject,
                                toEmail,
                                emailObject.Body, "Error Reporting");
            return true;
        }
    }
}
