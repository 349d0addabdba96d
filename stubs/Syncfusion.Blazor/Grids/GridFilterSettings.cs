// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>How the grid's filter inputs look.</summary>
    public class GridFilterSettings : GridChild
    {
        [Parameter] public FilterType Type { get; set; }
    }
}
