// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Sent as filter text is typed; a handler that sets PreventDefaultAction supplies the list through FilterAsync.</summary>
    public class FilteringEventArgs
    {
        public string Text { get; set; }
        public bool Cancel { get; set; }
        public bool PreventDefaultAction { get; set; }
    }
}
