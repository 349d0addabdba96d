// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>A command button of a row, named by Title.</summary>
    public class GridCommandColumn
    {
        public string Title { get; set; }
    }
}
