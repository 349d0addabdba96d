// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Sent around the pop-up list opening or closing; Cancel stops it.</summary>
    public class PopupEventArgs
    {
        public bool Cancel { get; set; }
    }
}
