// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>Whether rows may be added, edited and deleted, and how edits are kept (Mode).</summary>
    public class GridEditSettings : GridChild
    {
        [Parameter] public bool AllowAdding { get; set; }
        [Parameter] public bool AllowEditing { get; set; }
        [Parameter] public bool AllowDeleting { get; set; }
        [Parameter] public EditMode Mode { get; set; }
        [Parameter] public bool ShowConfirmDialog { get; set; } = true;
        [Parameter] public bool ShowDeleteConfirmDialog { get; set; }
    }
}
