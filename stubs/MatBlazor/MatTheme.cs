// Stand-in for the MatBlazor library (not served here): written from this project's callers.
namespace MatBlazor
{
    /// <summary>Colours a MatThemeProvider hands to the buttons inside it (CSS colour strings).</summary>
    public class MatTheme
    {
        public string Primary { get; set; }
        public string Secondary { get; set; }
        public string OnSecondary { get; set; }
    }
}
