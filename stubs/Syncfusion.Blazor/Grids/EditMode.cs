// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Normal edits a whole row and saves it at once; Batch keeps cell edits pending until EndEdit.</summary>
    public enum EditMode
    {
        Normal,
        Batch
    }
}
