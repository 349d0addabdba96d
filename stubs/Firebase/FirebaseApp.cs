// Stand-in for Firebase (not served here): written from this project's callers.
using Android.Content;

namespace Firebase
{
    /// <summary>
    /// The app's connection to the analytics and messaging service, set up once from the app's context.
    /// </summary>
    public class FirebaseApp
    {
        private static readonly object gate = new object();
        private static FirebaseApp instance;

        private FirebaseApp(Context context)
        {
            Context = context;
        }

        /// <summary>
        /// The context the app was set up with.
        /// </summary>
        public Context Context { get; }

        /// <summary>
        /// Sets the app up on the first call; later calls return the app already set up.
        /// </summary>
        public static FirebaseApp InitializeApp(Context context)
        {
            lock (gate)
            {
                return instance ??= new FirebaseApp(context?.ApplicationContext ?? context);
            }
        }
    }
}
