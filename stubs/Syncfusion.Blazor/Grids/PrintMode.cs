// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Print every page of rows, or only the page shown.</summary>
    public enum PrintMode
    {
        AllPages,
        CurrentPage
    }
}
