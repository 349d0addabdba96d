// Stand-in for Android (not served here): written from this project's callers.
using System;
using System.Linq;

namespace Android.OS
{
    /// <summary>
    /// What is known of the platform the app runs on.
    /// </summary>
    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The API level of the platform: the newest level these stand-in types provide.
            /// </summary>
            public static BuildVersionCodes SdkInt => Enum.GetValues<BuildVersionCodes>().Max();
        }
    }
}
