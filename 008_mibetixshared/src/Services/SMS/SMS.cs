/*
 * Sends text messages for one of three named providers. SendSMS throws for ClickATell and Twilio
 * and sends only for TextMarketer, skipping a null, empty or "0000" recipient. The recipient
 * string is split on semicolons and handed to TextMarketer.SendSMS, which starts a background
 * thread and returns at once. That thread sends to each non-empty number through RestClient and
 * writes any per-recipient failure to Trace instead of reporting it to the caller.
 */
using System;
using System.IO;
using System.Net;

namespace mibetix.shared.Services.SMS
{
    public static class SMSService
    {
        public enum ServiceProvider { ClickATell, Twilio, TextMarketer };
        /// <summary>
        /// recipientNumber may carry several numbers separated by ';', and all of them go out in
        /// one call.
        /// </summary>
        public static void SendSMS(string username, string password, string apiKey, string recipientNumber, SMSMessage message, ServiceProvider provider, DateTime? scheduledDate = null, string tag = "MYS")
        {
            if (provider == ServiceProvider.ClickATell)
                throw new Exception("Only TextMarketer is currently supported");
            if (provider == ServiceProvider.Twilio)
                throw new Exception("Only TextMarketer is currently supported");
            if (provider == ServiceProvider.TextMarketer)
                if (!(string.IsNullOrEmpty(recipientNumber) || recipientNumber == "0000"))
                {
                    SendTMMessage(username, password, apiKey, recipientNumber, message, scheduledDate, tag);
                }

        }

        private static void SendClickATellMessage(string username, string password, string apiKey, string recipientNumber, SMSMessage message)
        {
            var wearenotmadeofstring = new WebClient
            {

                Headers =
                {
                        { "user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR1.0.3705;)" }
                    },
                QueryString =
                {
                        { "user", username },
                        { "password", password },
                        { "api_id", apiKey },
                        { "to", recipientNumber },
                        { "text", message.Text }
                    }
            }
            .OpenRead(ClickaTell.APIAddress);
            var wearestring = new StreamReader(wearenotmadeofstring);
            wearestring.ReadToEnd();
            wearenotmadeofstring.Close();
            wearestring.Close();
        }

        private static void SendTMMessage(string username, string password, string apiKey, string recipientNumber, SMSMessage message, DateTime? scheduledDate, string tag = "MYS")
        {
            // Splitting "A;B;" gives three pieces, the last one empty; SendSMSThread skips empty
            // pieces, so a trailing ';' does no harm.
            TextMarketer.SendSMS(username, password, recipientNumber.Split(';'), message.Text, scheduledDate, tag);
        }
    }

    /// <summary>
    /// Carries the message text; the sending path reads only Text.
    /// </summary>
    public class SMSMessage
    {
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        string text = "";
        bool limitChars = true;

        public SMSMessage(string text, bool limitChars = true)
        {
            this.text = text;
            this.limitChars = limitChars;
        }
    }

    public static class ClickaTell
    {
        public static readonly string APIAddress = "http://api.clickatell.com/http/sendmsg";
    }

    public static class TextMarketer
    {
        public static readonly string APIAddress = "http://www.textmarketer.biz/services/rest/sms";

        /// <summary>
        /// Send SMS Multithreaded
        /// </summary>
        /// <param name="apiUsername"></param>
        /// <param name="apiPassword"></param>
        /// <param name="recipients"></param>
        /// <param name="message"></param>
        /// <param name="scheduleTime"></param>
        /// <param name="tag">Tag to be used in the history so we know what sent the message</param>
        public static void SendSMS(string apiUsername, string apiPassword, string[] recipients, string message, DateTime? scheduleTime, string tag = "MYS")
        {
            // The call returns as soon as the thread starts, so the caller never sees send results
            // or exceptions. The arguments travel as one object array because a parameterized
            // thread start takes a single object.
            System.Threading.Thread senderThread = new System.Threading.Thread(SendSMSThread);
            senderThread.Start(new object[] { apiUsername, apiPassword, recipients, message, scheduleTime, tag });
        }

        static void SendSMSThread(object obj)
        {
            // The unpacking order must match the array built in SendSMS: username, password,
            // recipients, message, schedule time, tag.
            var p = obj as object[];
            var apiUsername = p[0] as string;
            var apiPassword = p[1] as string;
            var recipients = p[2] as string[];
            var message = p[3] as string;
            // A boxed DateTime comes out through 'as DateTime?', and a null slot stays null.
            DateTime? scheduleTime = p[4] as DateTime?;
            string tag = p[5] as string;
            var client = new RestClient(apiUsername, apiPassword, true);
            foreach (string recipient in recipients)
                if (!string.IsNullOrEmpty(recipient))
                    try
                    {
                        // Without a schedule time the current local time is passed. The sender
                        // argument is the literal "MYS" whatever tag holds, and tag goes in its
                        // own argument.
                        client.sendSMS(message, recipient, "MYS", 24, null, tag, scheduleTime == null ? DateTime.Now : (DateTime)scheduleTime);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one recipient is recorded and the loop goes on to the next.
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                    }
        }
    }

    /// <summary>
    /// Pairs a numeric error code with its error text.
    /// </summary>
    public class TextMarketerError
    {
        public int errorCode;
        public string errorText;

        public TextMarketerError(int errorCode, string errorText)
        {
            this.errorCode = errorCode;
            this.errorText = errorText;
        }
    }
}
