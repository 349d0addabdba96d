/*
 * Holds access and refresh token strings, both null until set.
 */
namespace mibetix.shared.ModelsCore
{
    public class InitialApplicationState
    {
        public string? AccessToken { get; set; } = null;
        public string? RefreshToken { get; set; } = null;
    }
}
