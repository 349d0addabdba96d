/*
 * Holds optional access and refresh tokens, with hasContext and canAccessJSInterop flags that both
 * start false.
 */
namespace mibetix.shared.ModelsCore
{
    public class TokenProvider
    {
        public string? AccessToken { get; set; }
        public string? RefreshToken { get; set; }
        public bool hasContext { get; set; } = false;
        public bool canAccessJSInterop { get; set; } = false;
    }
}
