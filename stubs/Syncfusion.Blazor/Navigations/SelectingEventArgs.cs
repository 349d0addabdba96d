// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>A tab is about to be selected; Cancel keeps the current one.</summary>
    public class SelectingEventArgs
    {
        public int SelectingIndex { get; set; }
        public int SelectedIndex { get; set; }
        public bool IsSwiped { get; set; }
        public bool Cancel { get; set; }
    }
}
