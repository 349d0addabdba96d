// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Data
{
    /// <summary>What a bound component asks an adaptor for: search, sort, filter and the page window.</summary>
    public class DataManagerRequest
    {
        public int Skip { get; set; }
        public int Take { get; set; }
        public bool RequiresCounts { get; set; }
        public List<SearchFilter> Search { get; set; }
        public List<Sort> Sorted { get; set; }
        public List<WhereFilter> Where { get; set; }
    }
}
