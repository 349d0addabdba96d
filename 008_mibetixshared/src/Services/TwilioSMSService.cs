/*
 * Sends a single text through the Twilio client library. SendSmsViaTwilioSMSService puts a
 * dialling code chosen from countryID in front of the number, initialises the shared Twilio
 * client, creates the message and writes its Sid to the console.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Twilio;
using Twilio.Rest.Api.V2010.Account;
using Twilio.Types;
using mibetix.shared.Services;

namespace mibetix.shared.Services
{
    public class TwilioSMSService
    {

        public static async Task<Tuple<bool, string>> SendSmsViaTwilioSMSService(string username, string password,
                                            string number, string text,
                                            string apiUrl, int countryID)
        {
            // countryID 4 gives +44, 1 gives +61, and 2 and 3 both give +1. Any other value leaves
            // the number without a prefix; for example countryID 4 with 7700 gives +447700.
            string countryCode = "";
            if(countryID == 4)
            {
                countryCode = "+44";
            }
            if (countryID == 1)
            {
                countryCode = "+61";
            }
            if (countryID == 2)
            {
                countryCode = "+1";
            }
            if (countryID == 3)
            {
                countryCode = "+1";
            }

            number = countryCode + number;

            var AccountSid = "YOUR_TWILIO_ACCOUNT_SID";
            var AuthToken = "YOUR_TWILIO_AUTH_TOKEN";

            // TwilioClient.Init sets the process-wide credentials that MessageResource.Create
            // uses, so it has to run before the message is created.
            TwilioClient.Init(AccountSid, AuthToken);

            var messageBody = text;
            var fromPhone = new PhoneNumber("+61491570156"); 
            var message = MessageResource.Create(
                to: new PhoneNumber(number),
                from: fromPhone,
                body: messageBody);

            Console.WriteLine(message.Sid);

            // The result is true with an empty string once Create returns; a failed send surfaces
            // as an exception from Create, not as a false result.
            return new Tuple<bool, string>(true,"");
        }
    }
}
