// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>How the filter inputs of the grid look.</summary>
    public enum FilterType
    {
        Menu,
        Excel
    }
}
