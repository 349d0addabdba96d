// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>Sent before a drop-down asks for its data; Cancel stops the request.</summary>
    public class ActionBeginEventArgs
    {
        public bool Cancel { get; set; }
        public bool PreventDefaultAction { get; set; }
        public string EventName { get; set; }
    }
}
