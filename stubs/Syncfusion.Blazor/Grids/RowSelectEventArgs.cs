// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>A row was selected.</summary>
    public class RowSelectEventArgs<T>
    {
        public T Data { get; set; }
        public int RowIndex { get; set; }
    }
}
