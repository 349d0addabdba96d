// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>What a grid action event is about.</summary>
    public enum Action
    {
        Add,
        BeginEdit,
        Cancel,
        Delete,
        Save,
        Refresh,
        RefreshDataSource,
        DataReady,
        DataBound,
        Paging,
        Sorting,
        Filtering,
        Searching,
        SearchComplete,
        ColumnStateChanged,
        ColumnDragStop,
        AutoFitAll,
        InfiniteScroll
    }
}
