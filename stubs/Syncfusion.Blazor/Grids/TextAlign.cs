// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Alignment of a column's cells.</summary>
    public enum TextAlign
    {
        Left,
        Right,
        Center
    }
}
