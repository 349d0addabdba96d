
/*
 * Login response with tokens, display name, subscription flag and error text. success starts true,
 * so it reads true unless code clears it.
 */
namespace mibetix.shared.ModelsEx
{
    public class loginReturnData
    {
        public string token2 { get; set; }
        public string refreshToken { get; set; }
        public string displayName { get; set; }
        public bool subscriptionStatus { get; set; }
        public string error { get; set; }
        public bool success { get; set; } = true;
    }
}
