// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Context given to the EmptyRecordTemplate when the grid has no rows to show.</summary>
    public class EmptyRecordTemplateContext
    {
    }
}
