// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>How rows are selected: one or many, by checkbox only or by row click too.</summary>
    public class GridSelectionSettings : GridChild
    {
        [Parameter] public SelectionType Type { get; set; }
        [Parameter] public CheckboxSelectionType CheckboxMode { get; set; }
        [Parameter] public bool CheckboxOnly { get; set; }
        [Parameter] public bool PersistSelection { get; set; }
    }
}
