// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Data
{
    /// <summary>A sort request: field Name and Direction ("ascending" or "descending").</summary>
    public class Sort
    {
        public string Name { get; set; }
        public string Direction { get; set; } = "ascending";
    }
}
