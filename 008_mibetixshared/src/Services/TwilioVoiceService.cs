/*
 * Places a voice call through the Twilio client library that speaks a fixed greeting from inline
 * TwiML. MakeCallViaTwilioService sets the static source and destination fields on every call,
 * initialises the shared client, creates the call to destinationNumber and writes its Sid to the
 * console.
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
    public class TwilioVoiceService
    {
        private static string sourceNumber = "";
        private static string destinationNumber = "";
        private static string TwilioNumber = "+61491570159";
        public static async Task<Tuple<bool, string>> MakeCallViaTwilioService(string number, string numbersource)
        {
            // These fields are static, so every caller shares them and each call writes them again
            // before using them.
            destinationNumber = "+61491570157"; // number from staff 
            sourceNumber = "+61491570158";
            var AccountSid = "YOUR_TWILIO_ACCOUNT_SID";
            var AuthToken = "YOUR_TWILIO_AUTH_TOKEN";

            TwilioClient.Init(AccountSid, AuthToken);

            // The TwiML is passed inline, so Twilio reads this markup when the call connects
            // instead of fetching instructions from a URL.
            var twiml = new Twiml("<Response><Say>Ahoy, World!</Say></Response>");

            var call = CallResource.Create(to: new PhoneNumber(destinationNumber),
                                                from: new PhoneNumber("+61491570156"),
                                                twiml: twiml);

            Console.WriteLine(call.Sid);

            // Success is reported once Create returns; failures show up as exceptions from Create.
            return new Tuple<bool, string>(true, "");
        }
    }
}
