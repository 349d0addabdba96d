// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Raised before (OnActionBegin, may Cancel) and after (OnActionComplete) a grid action.</summary>
    public class ActionEventArgs
    {
        public Action RequestType { get; set; }
        public string ColumnName { get; set; }
        public SortDirection Direction { get; set; }
        public string SearchString { get; set; }
        public int RowIndex { get; set; } = -1;
        public bool Cancel { get; set; }
    }
}
