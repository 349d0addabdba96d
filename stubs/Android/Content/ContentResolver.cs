// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Content
{
    /// <summary>
    /// Resolves content URIs; its scheme names the form of URI that points at a resource bundled with the app.
    /// </summary>
    public class ContentResolver
    {
        public const string SchemeAndroidResource = "android.resource";
    }
}
