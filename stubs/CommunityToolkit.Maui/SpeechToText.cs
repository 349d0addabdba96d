// Stand-in for CommunityToolkit.Maui (not served here): written from this project's callers.
namespace CommunityToolkit.Maui.Media
{
    /// <summary>
    /// The device's speech recognition.
    /// </summary>
    public static class SpeechToText
    {
        public static ISpeechToText Default { get; } = new DeviceSpeechToText();
    }
}
