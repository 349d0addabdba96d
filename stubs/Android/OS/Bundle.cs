// Stand-in for Android (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// A set of named values handed between the app's parts.
    /// </summary>
    public class Bundle
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Stores the string under the key, replacing any value it held.
        /// </summary>
        public void PutString(string key, string value)
        {
            values[key] = value;
        }

        /// <summary>
        /// The string stored under the key, or null when there is none.
        /// </summary>
        public string GetString(string key)
        {
            return values.TryGetValue(key, out var value) ? value as string : null;
        }

        /// <summary>
        /// The keys the bundle holds.
        /// </summary>
        public ICollection<string> KeySet()
        {
            return new List<string>(values.Keys);
        }
    }
}
