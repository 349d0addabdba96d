// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>A command button of a row was clicked.</summary>
    public class CommandClickEventArgs<T>
    {
        public GridCommandColumn CommandColumn { get; set; }
        public T RowData { get; set; }
    }
}
