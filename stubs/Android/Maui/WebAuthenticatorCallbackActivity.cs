// Stand-in for Microsoft.Maui's Android-side types (not served for net10.0 here): written from this project's callers.
using Android.App;

namespace Microsoft.Maui.Authentication
{
    /// <summary>
    /// The activity a browser starts with the web authenticator's callback URI; apps derive from it to
    /// declare the URI scheme it answers.
    /// </summary>
    public class WebAuthenticatorCallbackActivity : Activity
    {
    }
}
