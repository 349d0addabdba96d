// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor
{
    /// <summary>How a search or column-chooser filter matches text.</summary>
    public enum Operator
    {
        None,
        Contains,
        StartsWith,
        EndsWith,
        Equal,
        NotEqual
    }
}
