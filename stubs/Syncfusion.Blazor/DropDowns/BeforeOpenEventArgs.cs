// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Sent before the pop-up list opens; Cancel keeps it shut.</summary>
    public class BeforeOpenEventArgs
    {
        public bool Cancel { get; set; }
    }
}
