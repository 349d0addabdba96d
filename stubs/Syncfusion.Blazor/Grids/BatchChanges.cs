// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Grids
{
    /// <summary>The rows added, changed and deleted in batch mode and not yet ended by EndEdit.</summary>
    public class BatchChanges<T>
    {
        public List<T> AddedRecords { get; set; } = new List<T>();
        public List<T> ChangedRecords { get; set; } = new List<T>();
        public List<T> DeletedRecords { get; set; } = new List<T>();
    }
}
