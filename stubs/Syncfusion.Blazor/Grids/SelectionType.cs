// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>One row or many rows may be selected.</summary>
    public enum SelectionType
    {
        Single,
        Multiple
    }
}
