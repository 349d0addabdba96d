// Stand-in for Android (not served here): written from this project's callers.
using System;
using Android.Content.PM;

namespace Android.App
{
    /// <summary>
    /// Declares a class as an activity of the app, with the settings its manifest entry takes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
    }
}
