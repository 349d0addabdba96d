// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections;

namespace Syncfusion.Blazor.Data
{
    /// <summary>An adaptor's answer when counts are asked for: the rows and the total before paging.</summary>
    public class DataResult
    {
        public IEnumerable Result { get; set; }
        public int Count { get; set; }
    }
}
