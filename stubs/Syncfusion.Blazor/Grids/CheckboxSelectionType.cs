// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>ResetOnRowClick: a row click selects only that row; Default: a row click toggles it like its checkbox.</summary>
    public enum CheckboxSelectionType
    {
        Default,
        ResetOnRowClick
    }
}
