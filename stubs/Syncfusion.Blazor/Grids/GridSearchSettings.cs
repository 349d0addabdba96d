// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>How the toolbar search matches rows.</summary>
    public class GridSearchSettings : GridChild
    {
        [Parameter] public Operator Operator { get; set; } = Operator.Contains;
        [Parameter] public bool IgnoreCase { get; set; } = true;
    }
}
