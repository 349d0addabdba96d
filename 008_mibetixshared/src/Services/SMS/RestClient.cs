using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;

namespace mibetix.shared.Services.SMS
{
    /// <summary>
    /// Sends text messages to the TextMarketer REST address with the account's user name and
    /// password. A failed send raises RestClientException with the reply text.
    /// </summary>
    public class RestClient
    {
        string username;
        string password;
        bool secure;

        /// <param name="secure">true sends over https, false over the address's plain http</param>
        public RestClient(string username, string password, bool secure)
        {
            this.username = username;
            this.password = password;
            this.secure = secure;
        }

        string Address
        {
            get { return secure ? TextMarketer.APIAddress.Replace("http://", "https://") : TextMarketer.APIAddress; }
        }

        /// <summary>
        /// Sends one message to one number; validity is in hours, schedule is when it goes out.
        /// </summary>
        public void sendSMS(string message, string mobileNumber, string originator, int validity, string email, string customTag, DateTime schedule)
        {
            var fields = new Dictionary<string, string>
            {
                { "username", username },
                { "password", password },
                { "message", message },
                { "mobile_number", mobileNumber },
                { "originator", originator },
                { "validity", validity.ToString(CultureInfo.InvariantCulture) },
                { "schedule", schedule.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) }
            };
            if (!string.IsNullOrEmpty(email))
                fields.Add("email", email);
            if (!string.IsNullOrEmpty(customTag))
                fields.Add("custom", customTag);

            using (var http = new HttpClient())
            using (var response = http.PostAsync(Address, new FormUrlEncodedContent(fields)).GetAwaiter().GetResult())
            {
                if (!response.IsSuccessStatusCode)
                    throw new RestClientException(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }
        }
    }
}
