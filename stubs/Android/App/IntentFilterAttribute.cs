// Stand-in for Android (not served here): written from this project's callers.
using System;

namespace Android.App
{
    /// <summary>
    /// The intents an activity answers: its actions, categories and the URI scheme of their data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }
}
