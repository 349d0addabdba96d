// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Asked for each shown cell, so the page can add classes to it.</summary>
    public class QueryCellInfoEventArgs<T>
    {
        public T Data { get; set; }
        public GridColumn Column { get; set; }
        public CellDOM Cell { get; set; } = new CellDOM();
    }
}
