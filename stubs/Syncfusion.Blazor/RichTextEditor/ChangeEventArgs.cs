// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>Sent when the editor's value changes.</summary>
    public class ChangeEventArgs
    {
        public string Value { get; set; }
    }
}
