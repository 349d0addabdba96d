// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Settings of a column's editor (the project's own code only declares fields of this type).</summary>
    public interface IEditorSettings
    {
    }
}
