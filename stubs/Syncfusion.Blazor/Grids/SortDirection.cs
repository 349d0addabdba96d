// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Direction of a column sort.</summary>
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
