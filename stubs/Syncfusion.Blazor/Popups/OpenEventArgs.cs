// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Popups
{
    /// <summary>Sent after a dialog opened.</summary>
    public class OpenEventArgs
    {
        /// <summary>Set by a handler so that the dialog does not take the focus.</summary>
        public bool PreventFocus { get; set; }
    }
}
