/*
 * Exposes one static read-only string holding the address of an SMS HTTP API.
 */
namespace mibetix.shared.Services.SMS
{
    public static class Twilio
    {
        public static readonly string APIAddress = "http://api.clickatell.com/http/sendmsg";
    }
}
