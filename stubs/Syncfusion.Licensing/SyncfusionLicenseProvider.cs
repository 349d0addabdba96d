// Stand-in for the Syncfusion Licensing library (not served here): written from this project's callers.
namespace Syncfusion.Licensing
{
    /// <summary>
    /// Takes the licence key that the app registers at start-up. The stand-in keeps the key as given and
    /// checks nothing: it holds no key of its own and grants nothing.
    /// </summary>
    public static class SyncfusionLicenseProvider
    {
        /// <summary>The key last registered, as given.</summary>
        internal static string RegisteredKey { get; private set; }

        public static void RegisterLicense(string licenseKey)
        {
            RegisteredKey = licenseKey;
        }
    }
}
