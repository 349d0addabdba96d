/*
 * Receives browser redirects whose URI scheme is CALLBACK_SCHEME and lets the MAUI
 * WebAuthenticator base activity complete the pending sign-in; NoHistory keeps it off the back
 * stack.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Microsoft.Maui;
using Microsoft.Maui.Authentication;

namespace mibetix.NorsaVan;

[Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
[IntentFilter(new[] { Intent.ActionView },
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = CALLBACK_SCHEME)]
public class WebAuthenticationCallbackActivity : WebAuthenticatorCallbackActivity
{
    // This must match the scheme of the callback URL passed to WebAuthenticator.
    const string CALLBACK_SCHEME = "myapp";


}
