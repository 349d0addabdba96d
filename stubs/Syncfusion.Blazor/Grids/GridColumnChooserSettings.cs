// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>How the column chooser's search box matches column names.</summary>
    public class GridColumnChooserSettings : GridChild
    {
        [Parameter] public Operator Operator { get; set; } = Operator.StartsWith;
    }
}
