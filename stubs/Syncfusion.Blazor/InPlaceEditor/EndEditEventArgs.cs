// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.InPlaceEditor
{
    /// <summary>Sent when editing ends; Cancel keeps the editor open.</summary>
    public class EndEditEventArgs
    {
        public bool Cancel { get; set; }
        public string Action { get; set; }
    }
}
