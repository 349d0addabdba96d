// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Grids
{
    /// <summary>Which cell borders are drawn.</summary>
    public enum GridLine
    {
        Both,
        None
    }
}
