// Stand-in for Android (not served here): written from this project's callers.
using System.Reflection;

namespace Android.Content
{
    /// <summary>
    /// What an activity or the application knows of the app it runs in.
    /// </summary>
    public abstract class Context
    {
        /// <summary>
        /// The application's own context: the running application, or this one where it is the application.
        /// </summary>
        public Context ApplicationContext => Android.App.Application.Running ?? (this as Android.App.Application);

        /// <summary>
        /// The app's package name: here the name of the program that runs it.
        /// </summary>
        public string PackageName => Assembly.GetEntryAssembly()?.GetName().Name;
    }
}
