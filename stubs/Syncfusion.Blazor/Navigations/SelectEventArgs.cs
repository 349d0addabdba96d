// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A tab was selected.</summary>
    public class SelectEventArgs
    {
        public int SelectedIndex { get; set; }
        public int PreviousIndex { get; set; }
        public bool IsSwiped { get; set; }
        public bool Cancel { get; set; }
    }
}
