// Stand-in for Plugin.Fingerprint (not served here): written from this project's callers.
namespace Plugin.Fingerprint.Abstractions
{
    /// <summary>
    /// What the fingerprint prompt shows: its title and the reason it is asked for.
    /// </summary>
    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }
        public string Reason { get; }
    }
}
