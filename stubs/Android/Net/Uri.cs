// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Net
{
    /// <summary>
    /// A URI kept as the text it was parsed from.
    /// </summary>
    public class Uri
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return text;
        }
    }
}
