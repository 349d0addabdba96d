// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>A row is about to be selected; Cancel keeps the selection as it was.</summary>
    public class RowSelectingEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
        public bool IsCtrlPressed { get; set; }
        public bool IsShiftPressed { get; set; }
        public bool Cancel { get; set; }
    }
}
