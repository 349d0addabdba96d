// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Media
{
    /// <summary>
    /// How a sound is to be played: its usage and content type, made with a Builder.
    /// </summary>
    public class AudioAttributes
    {
        private AudioAttributes(AudioUsageKind usage, AudioContentType contentType)
        {
            Usage = usage;
            ContentType = contentType;
        }

        public AudioUsageKind Usage { get; }
        public AudioContentType ContentType { get; }

        public class Builder
        {
            private AudioUsageKind usage;
            private AudioContentType contentType;

            public Builder SetUsage(AudioUsageKind value)
            {
                usage = value;
                return this;
            }

            public Builder SetContentType(AudioContentType value)
            {
                contentType = value;
                return this;
            }

            public AudioAttributes Build()
            {
                return new AudioAttributes(usage, contentType);
            }
        }
    }
}
