// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>How many rows a page of the grid shows.</summary>
    public class GridPageSettings : GridChild
    {
        [Parameter] public int PageSize { get; set; } = 12;
    }
}
