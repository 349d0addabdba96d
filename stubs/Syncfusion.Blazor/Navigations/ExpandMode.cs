// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Navigations
{
    /// <summary>Whether several accordion items may be open at once.</summary>
    public enum ExpandMode
    {
        Multiple,
        Single
    }
}
