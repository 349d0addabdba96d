// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>A cell edited in batch mode was saved into its row.</summary>
    public class CellSaveArgs<T>
    {
        public T Data { get; set; }
        public string ColumnName { get; set; }
        public object Value { get; set; }
        public object PreviousValue { get; set; }
    }
}
